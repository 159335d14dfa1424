/*
 * Declares a thermistor view interface that has no members.
 */
namespace FileViewer.Views
{
    public interface IThermistorViewer
    {
    }
}

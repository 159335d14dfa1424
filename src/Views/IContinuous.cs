/*
 * Declares an interface for continuous data that has no members.
 */
namespace FileViewer.Views
{
    public interface IContinuous
    {
    }
}

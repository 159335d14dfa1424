/*
 * Declares an altimeter model interface that has no members.
 */
namespace FileViewer.Models
{
    public interface IAltimeterModel
    {
    }
}

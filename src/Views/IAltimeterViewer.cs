/*
 * Declares an altimeter view interface that has no members.
 */
namespace FileViewer.Views
{
    public interface IAltimeterViewer
    {
    }
}

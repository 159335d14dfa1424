/*
 * Declares a viewer interface that has no members.
 */
namespace FileViewer.Views
{
    public interface IViewerClass
    {
    }
}

/*
 * Declares an audio view interface that has no members.
 */
namespace FileViewer.Views
{
    public interface IAudioViewer
    {
    }
}

/*
 * Declares a motion sensor view interface that has no members.
 */
namespace FileViewer.Views
{
    public interface IMotionSensorViewer
    {
    }
}

/*
 * Declares delegate types for mouse scroll and click-drag events.
 */
namespace FileViewer
{
    public delegate void ScrollMouseEventHandler(object sender, ScrollMouseEventArgs e);

    public delegate void ClickDragMouseEventHandler(object sender, ClickDragMouseEventArgs e);
}

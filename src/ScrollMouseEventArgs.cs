using System.Windows.Forms;

namespace FileViewer
{
    /// <summary>
    /// A mouse wheel event over a plot, with the cursor position as a fraction of the view width.
    /// </summary>
    public class ScrollMouseEventArgs : MouseEventArgs
    {
        /// <summary>
        /// The cursor position as a fraction (0 to 1) of the visible span, from the left edge.
        /// </summary>
        public float LocationAsPercent { get; private set; }

        public ScrollMouseEventArgs(int viewWidth, int viewLocationX, MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
        {
            var percent = viewWidth > 0 ? (float)(x - viewLocationX) / viewWidth : 0;
            LocationAsPercent = (float)StaticMethods.Clamp(percent, 0, 1);
        }
    }
}

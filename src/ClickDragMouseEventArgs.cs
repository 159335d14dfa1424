using System;
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer
{
    public class ClickDragMouseEventArgs : MouseEventArgs
    {
        /// <summary>
        /// The width of the selected area as percentage of the total width.
        /// </summary>
        public float WidthAsPercent { get; private set; }

        /// <summary>
        /// The start of the selected area as percentage of the total bounds of the control.
        /// </summary>
        public float XStartAsPercent { get; private set; }
        
        /// <summary>
        /// The height of the selected area as percentage of the total height.
        /// </summary>
        public float HeightAsPercent { get; private set; }
       
        /// <summary>
        /// The start height of the selected area as percentage of the total height.
        /// </summary>
        public float YStartAsPercent { get; private set; }

        /// <summary>
        /// Converts a drag rectangle in pixels into fractions of the view size, so the selection
        /// stays valid whatever the view's pixel size.
        /// </summary>
        internal ClickDragMouseEventArgs(Rectangle rectangle, Size mainViewSize, MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
        {
            // Clips the left and top edges at zero and shrinks the size by the amount cut off, so
            // the far edge stays where it was dragged.
            var left = Math.Max(rectangle.Left, 0);
            var clippedWidth = rectangle.Width - (left - rectangle.Left);
            var top = Math.Max(rectangle.Top, 0);
            var clippedHeight = rectangle.Height - (top - rectangle.Top);
            rectangle = new Rectangle(left, top, clippedWidth, clippedHeight);

            // A rectangle from x 50 to 250 in a 1000 wide view gives start 0.05 and width 0.2.
            XStartAsPercent = Math.Max(0, (float)rectangle.Location.X / mainViewSize.Width);
            var width = (float)rectangle.Width / mainViewSize.Width;
            // Caps the width so start plus width never passes 1, keeping a drag past the right
            // edge inside the view.
            WidthAsPercent = (XStartAsPercent + width) <= 1 ? width : (1 - XStartAsPercent);

            YStartAsPercent = Math.Max(0, (float)rectangle.Location.Y / mainViewSize.Height);
            var height = (float)rectangle.Height / mainViewSize.Height;
            // Caps the height the same way, so start plus height never passes 1.
            HeightAsPercent = (YStartAsPercent + height) <= 1 ? height : (1 - YStartAsPercent);

        }

    }
}

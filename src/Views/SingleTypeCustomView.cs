/*
 * Adds the paint wiring and resize redraw shared by single-format zoom views, leaving colour
 * choice, point preparation and main drawing to subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FileViewer.ViewerTools;

namespace FileViewer.Views
{
    /// <summary>
    /// This class plots a type of data that contains multiple channels in one format, such as audio or continuous.
    /// </summary>
    public abstract class SingleTypeCustomView: CustomZoomView
    {
        protected abstract Color GetPenColour(int chanId);
        protected abstract void PrepareForPlotting();
        protected abstract void MainView_Paint(object sender, PaintEventArgs e);
        public SingleTypeCustomView()
        {
            MainView.Paint += MainView_Paint;
            YAxisView.Paint += YAxisView_Paint;
        }
        protected void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, false, XAxisView.Height);
        }
        /// <summary>
        /// Order matters: axes are rescaled and points rebuilt at the new size, the form repaints,
        /// and only then do the current sizes become the baseline for the next resize ratio.
        /// </summary>
        protected override void CustomZoomView_Resize(object sender, EventArgs e)
        {
            base.CustomZoomView_Resize(sender, e);
            PrepareForPlotting();
            this.Refresh();
            OldXSize = new Size(XAxisView.Width, XAxisView.Height);
            OldYSize = new Size(YAxisView.Width, YAxisView.Height);
        }
    }
}

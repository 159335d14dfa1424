/*
 * Draws one audio waveform in a view docked at the bottom. UpdateDataInView reduces the first data
 * channel to one point per pixel of MainView width and scales it to the view height. It stores the
 * result as UnscaledPointsToPlot, then calls ScalePointsToViewRange, which stretches the points
 * vertically about the middle line into ScaledPointsToPlot. MainView_Paint draws from
 * ScaledPointsToPlot, adding optional gridlines, a centre line, an optional selection rectangle
 * and a playback cursor. ScalePointsToViewRange reads UnscaledPointsToPlot, so UpdateDataInView
 * must have run before it is called directly.
 */
using FileViewer.ViewerTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static FileViewer.Constants.ConstantValues.Audio;
using static FileViewer.Constants.ConstantValues.Graph;
using static FileViewer.Constants.ConstantValues.OtherData;
using static FileViewer.Constants.ConstantValues.Debug;

namespace FileViewer.Views
{
    public class AudioViewer : ViewerClass, IAudioViewer
    {
        #region variables
        /// <summary>
        /// The points are kept before the ViewRange stretch, so a new ViewRange can be applied
        /// again without downsampling the data a second time.
        /// </summary>
        private PointF[] UnscaledPointsToPlot { get; set; }
        private PointF[] ScaledPointsToPlot { get; set; }
        private float[] RawData { get; set; }

        public bool IsAudioInViewPlaying { get; set; }
        /// <summary>
        /// The paint handler multiplies this by the view width, so it is treated as a fraction from
        /// 0 to 1 rather than as a percentage.
        /// </summary>
        public float AudioPlayPercentage { get; set; }
        /// <summary>
        /// A value of 1 leaves the points unchanged, values below 1 enlarge the waveform and values
        /// above 1 shrink it.
        /// </summary>
        public decimal ViewRange { get; set; }

        public decimal Volume { get; set; }

        #endregion

        #region initializing
        public AudioViewer()
        {
            InitializeComponent();
            Name = "Audio data";
            this.Text = "Audio view";
            this.Icon = Properties.Resources.dtsymbol3_rNd_icon;

            Gridlines = false;
            ViewRange = 1;
            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            Refresh();
        }

        #endregion

        #region new code when range control method chosen

        /// <summary>
        /// Each Y value is scaled by 1/ViewRange about the middle row, and X is copied unchanged.
        /// For a height of 200 and a point at y=60, ViewRange 0.5 gives 100+(−40)*2=20, and
        /// ViewRange 2 gives 100+(−40)*0.5=80. A ViewRange of zero throws DivideByZeroException in
        /// the decimal division.
        /// </summary>
        public void ScalePointsToViewRange()
        {
            ScaledPointsToPlot = new PointF[UnscaledPointsToPlot.Length];
            for (int i = 0; i < UnscaledPointsToPlot.Length; i++)
            {
                ScaledPointsToPlot[i].X = UnscaledPointsToPlot[i].X;

                // MainView.Height / 2 is integer division, so for an odd height the centre row
                // rounds down.
                ScaledPointsToPlot[i].Y = (MainView.Height / 2) + (UnscaledPointsToPlot[i].Y - (MainView.Height / 2)) * (float)((decimal)1 / ViewRange);
            }
        }

        #endregion


        #region event handling

        /// <summary>
        /// The view is cleared, the gridlines and centre line are drawn, and then the waveform is
        /// drawn, so the waveform lies on top of the lines.
        /// </summary>
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(Color.Black);
            if (Gridlines)
            {
                using (Pen p = new Pen(Color.White))
                {
                    List<float> yTicks = YAxis.yAxisTickLocations;
                    List<PointF> xTicks = XAxis.TickLocationsTop;
                    for (int i = 0; i < yTicks.Count; i++)
                    {
                        float location = yTicks[i];

                        g.DrawLine(p, new PointF(0, location), new PointF(MainView.Width, location));                                   
                    }
                    for (int i = 0; i < xTicks.Count; i++)
                    {
                        float location = xTicks[i].X;
                        g.DrawLine(p, new PointF(location, 0), new PointF(location, MainView.Height));
                    }
                }
            }
            using (Pen pen =new Pen(Color.White))
            {
                g.DrawLine(pen, new Point(0,MainView.Height/2), new Point(MainView.Width, MainView.Height / 2));
            }
            // Returning here still leaves the grid and centre line on an empty view, but it also
            // skips the selection rectangle and the playback cursor.
            if (ScaledPointsToPlot == null) { return; }

            using (Pen zeroTickPen = new Pen(DrawingTools.AudioColor))
            {
                g.DrawLines(zeroTickPen, ScaledPointsToPlot.ToArray());
            }

            if (DrawRectangle)
            {
                using (Pen p = new Pen(Color.White))
                {
                    g.DrawRectangle(p, Rectangle);
                }
            }

            if (IsAudioInViewPlaying)
            {
                
                // For example, 0.25 on an 800-pixel-wide view puts the cursor at x=200.
                float linePosition = AudioPlayPercentage * MainView.Width;
                using (Pen p = new Pen(Color.White))
                {
                    g.DrawLine(p, new PointF(linePosition, 0), new PointF(linePosition, MainView.Height));
                }
            }
        }

        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawXAxis(this.XAxis, XAxisView.Width, e);
        }

        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, true, XAxisView.Height);

            AxisDrawing.DrawXUnitLabels(e.Graphics, YAxisView.Size, XAxisView.Height, "time (s)");
        }

        /// <summary>
        /// OnFormResize subscribers are notified first, and then the view is repainted.
        /// </summary>
        public override void Form_OnResize(object sender, EventArgs e)
        {
            OnFormResize?.Invoke(this, new EventArgs());
            Refresh();
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Nothing happens when the list or its first array is null. Every channel is downsampled
        /// and scaled, but only channel 0 becomes plot points.
        /// </summary>
        public void UpdateDataInView(List<float[]> dataToDisplay, int numberOfNullPoints, float maxValueInRange = 1)
        {

            if (dataToDisplay == null || dataToDisplay[0] == null) return;

            // this process determines the N data points (where N is the number of pixels wide the PictureBox is) which will 
            // be used when plotting the data. The scaling process is handled on a pixel-by-pixel basis.
            List<int> indexes = PlotScaling.DownsampleXData(MainView.Width, numberOfNullPoints, dataToDisplay[0].Length);
            // The channel length passed here is taken from channel 0 for every channel.
            List<List<float>> downsampledYData = PlotScaling.DownsampleYData(MainView.Width, dataToDisplay, dataToDisplay[0].Length);

            // this function scales the y data so that nothing falls outside the visual range
            List<List<float>> scaledYData = PlotScaling.ScaleYData(downsampledYData, MainView.Height);

            // The number of X indexes sets the point count, so scaledYData[0] must have at least
            // that many values.
            int length = indexes.Count;
            UnscaledPointsToPlot = new PointF[length];
            for (int i = 0; i < length; i++)
            {
                // X is the pixel column returned by the X downsampling, not a sample index.
                UnscaledPointsToPlot[i].X = indexes[i];
                UnscaledPointsToPlot[i].Y = scaledYData[0][i];
            }


            // The current ViewRange is applied again, so new data appears at the zoom already
            // chosen.
            ScalePointsToViewRange();

            return;
        }

        #endregion

        #region default

        #region element declaration

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "AudioViewer";
        }

        #endregion

        #endregion
    }
}

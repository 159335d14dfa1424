/*
 * Base form for zoomed plot windows: a black main drawing area with an x-axis strip below and a
 * y-axis strip on the left. It keeps the axes, colour list, selection rectangle and
 * visible-channel list that subclasses fill in, maps source axis tick positions into the zoomed
 * range, and on resize rescales tick positions by the ratio of new to old strip sizes. OldXSize
 * and OldYSize are the baseline for those ratios, so they must be reset after each resize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using FileViewer.ViewerTools;
using System.Collections.Generic;

namespace FileViewer.Views
{
    public abstract class CustomZoomView : Form
    {
        private IContainer components;
        protected Color[] ColorList { get; set; }
        protected XAxis XAxis { get; set; }
        protected YAxis YAxis { get; set; }
        protected PictureBox XAxisView { get; set; }
        protected PictureBox YAxisView { get; set; }
        protected PictureBox MainView { get; set; }
        protected Size OldYSize { get; set; }
        protected Size OldXSize { get; set; }
        protected ClickDragMouseEventArgs RectangleEventArgs { get; set; }
        protected List<int> ListOfChannelsInView { get; set; }
        public CustomZoomView()
        {
            InitializeComponent();
            Name = "Custom zoom";
            Text = "Zoomed view";
            Icon = FileViewer.Properties.Resources.dtsymbol3_rNd_icon;

            // initialize MainView
            MainView = new PictureBox();
            // Added before the docked strips, so it is laid out last and fills only the space they
            // leave.
            MainView.Dock = DockStyle.Fill;
            MainView.BackColor = Color.Black;
            Controls.Add(MainView);

            // initialize XAxisView
            XAxisView = new PictureBox();
            XAxisView.Dock = DockStyle.Bottom;
            XAxisView.Height = 30;
            XAxisView.BackColor = Color.Black;
            XAxisView.Paint += XAxisView_Paint;
            Controls.Add(XAxisView);

            // initialize YAxisView
            YAxisView = new PictureBox();
            // Added last, so it is laid out first and spans the full form height; the plotting
            // height is therefore its height minus the x strip's.
            YAxisView.Dock = DockStyle.Left;
            YAxisView.Width = 50;
            YAxisView.BackColor = Color.Black;
            Controls.Add(YAxisView);

            OldXSize = new Size(XAxisView.Width, XAxisView.Height);
            OldYSize = new Size(YAxisView.Width, YAxisView.Height);

            // A minimized window has zero-size strips, so the resize work waits for the restore
            // and no tick or point is scaled by zero.
            Resize += (sender, e) => { if (WindowState != FormWindowState.Minimized) CustomZoomView_Resize(sender, e); };

        }
        
        protected virtual void CustomZoomView_Resize(object sender, EventArgs e)
        {
            ResizeYAxis();
            ResizeXAxis();
        }
        /// <summary>
        /// Scales each x tick by new width over old width, e.g. 400 to 600 px moves a tick at 100
        /// to 150; positions change in place, so the ratio must be taken against the size they were
        /// last scaled to.
        /// </summary>
        private void ResizeXAxis()
        {
            float ratio = (float)XAxisView.Width / (float)OldXSize.Width;
            for (int i = 0; i < XAxis.TickLocationsTop.Count; i++)
            {
                float newX = XAxis.TickLocationsTop[i].X * ratio;
                XAxis.TickLocationsTop[i] = new PointF( newX, XAxis.TickLocationsTop[i].Y );
                XAxis.LabelLocations[i] = new PointF( newX, XAxis.LabelLocations[i].Y );
            }
        }
        /// <summary>
        /// Uses the plotting height, y strip minus x strip, for both old and new sizes, matching
        /// how the ticks were laid out.
        /// </summary>
        protected virtual void ResizeYAxis()
        {
            int numberOfYTicksLabels = YAxis.yAxisTickLabels.Count;
            float ratio = (float)(YAxisView.Height - XAxisView.Height) / (float)(OldYSize.Height - OldXSize.Height);
            for (int i = 0; i < numberOfYTicksLabels; i++)
            {
                YAxis.yAxisTickLocations[i] *= ratio;
            }
        }
        private void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }
        /// <summary>
        /// Creates a fresh axis for the time range, then moves each tick to where the source axis's
        /// tick lands after zooming. Example: source width 1000, label at 600, widthInPercent 0.5,
        /// offsetInPercent 0.4 and a 500 px strip give scaled width 1000, offset 400 and newX 200.
        /// </summary>
        public void SetXAxis(XAxis xAxis, int originalViewWidth, float startTime, float timeSpan, float widthInPercent, float offsetInPercent)
        {
            XAxis = new XAxisScrollable(startTime, timeSpan);
            ((XAxisScrollable)XAxis).SetTicksAndLabels(timeSpan, startTime, XAxisView.Width);
            
            float XWidthAfterScaling = XAxisView.Width / widthInPercent;
            float XOffset = XWidthAfterScaling * offsetInPercent;
            for (int i = 0; i < xAxis.LabelLocations.Count; i++)
            {
                float newX = xAxis.LabelLocations[i].X / (float)originalViewWidth * XWidthAfterScaling - XOffset;
                XAxis.LabelLocations[i] = new PointF(newX, xAxis.LabelLocations[i].Y);
                XAxis.TickLocationsTop[i] = new PointF(newX, xAxis.TickLocationsTop[i].Y);
            }

            XAxisView.Refresh();
        }
        /// <summary>
        /// The height counterpart of SetXAxis: each source tick over the original plotting height,
        /// times the zoomed full height, minus the offset, written into the YAxis built just
        /// before.
        /// </summary>
        protected void ScaleYAxisValues(YAxis yAxis, int yMinusXOriginalViewHeight, float heightInPercent, float offsetInPercent)
        {
            float yHeightAfterScaling = (YAxisView.Height - XAxisView.Height) / heightInPercent;
            float yOffset = yHeightAfterScaling * offsetInPercent;
            
            for (int i = 0; i < yAxis.yAxisTickLocations.Count; i++)
            {
                YAxis.yAxisTickLocations[i] = yAxis.yAxisTickLocations[i] / yMinusXOriginalViewHeight * yHeightAfterScaling - yOffset;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "CustomZoom";
        }
    }
}

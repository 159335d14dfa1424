/*
 * Draws a raster plot in which each spike becomes a short vertical tick in its channel's row,
 * placed across the plot by the spike's sample offset within the window. UpdateDataInView turns
 * per-channel spike lists into pairs of endpoints stored in PointsToPlot, and MainView_Paint draws
 * them in the color of each channel in view. The vertical scroll bar picks which slice of
 * ChannelList is in view: moving it rebuilds the channel Y axis through UpdateYAxis, raises
 * VerticalScrollChanged and repaints the axis panel. ChannelList and NumberOfChannelsInView must
 * be set before SetVScrollBar, UpdateYAxis or UpdateDataInView run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using FileViewer.Models;
using FileViewer.Properties;

namespace FileViewer.Views
{
    public class SpikeTemporalViewer : ViewerClass, IVerticalScrollable
    {
        private System.ComponentModel.IContainer components;

        #region Events
        public event System.EventHandler VerticalScrollChanged;
        #endregion
        public SpikeTemporalViewer()
        {
            InitializeComponent();
            Name = "Raster plot";
            Text = "Raster plot";
            Icon = Resources.dtsymbol3_rNd_icon;

            //Vertical scrollbar
            VScrollBar = new VScrollBar();
            VScrollBar.Dock = DockStyle.Left;
            // With Maximum 1 and LargeChange 2 the highest value a user can scroll to is 1 - 2 + 1
            // = 0, so the bar stays put until SetVScrollBar sizes it to the channel list.
            VScrollBar.Maximum = 1;
            VScrollBar.LargeChange = 2;
            VScrollBar.SmallChange = 1;

            SubscribeToEvents();

            DefaultDockState = DockState.DockBottom;
            // The scroll bar lives in the Y axis panel rather than in the plot area.
            YAxisView.Controls.Add(VScrollBar);
        }

        #region properties

        //pass through data

        public List<int> ChannelList { get; set; }
        public List<int> ListOfNeuralChannels { get; set; }
        /// <summary>
        /// Two-point vertical segments in MainView pixel coordinates, one list per entry of the
        /// spike input.
        /// </summary>
        List<List<PointF[]>> PointsToPlot { get; set; }
        public int NumberOfChannelsInView { get; set; }
        public List<int> ListOfChannelsInView { get; set; }
        public Color[] ColorList { get; set; }
        public VScrollBar VScrollBar { get; set; }

        #endregion
        #region Events

        private void SubscribeToEvents()
        {
            VScrollBar.ValueChanged += VScrollBar_ValueChanged;
        }

        /// <summary>
        /// UpdateYAxis recomputes ListOfChannelsInView before VerticalScrollChanged fires, so a
        /// handler reading ListOfChannelsInView already sees the new slice.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateYAxis();
            VerticalScrollChanged?.Invoke(sender, e);
            YAxisView.Refresh();
        }
        /// <summary>
        /// Setting the current value again is skipped, so such a call raises no ValueChanged event
        /// and no repaint.
        /// </summary>
        public void UpdateVScrollBar(int scrollBarValue)
        {
            if (VScrollBar.Value != scrollBarValue)
            {
                VScrollBar.Value = scrollBarValue;
            }
        }
        /// <summary>
        /// Maximum is the last index of ChannelList and LargeChange the number of rows shown, so
        /// the highest value a user can reach is Count - NumberOfChannelsInView; with 32 channels
        /// and 16 in view that is 31 - 16 + 1 = 16.
        /// </summary>
        public void SetVScrollBar()
        {
            VScrollBar.Maximum = ChannelList.Count - 1;
            VScrollBar.LargeChange = NumberOfChannelsInView;
            VScrollBar.SmallChange = 1;
        }

        #endregion
        #region Axis handling
        /// <summary>
        /// A new channel axis is built on every call. The start index is capped at Maximum -
        /// NumberOfChannelsInView + 1 so GetRange stays inside the list: with 32 channels, 16 in
        /// view and a value of 20, the range starts at 16 and covers indices 16 to 31.
        /// </summary>
        public void UpdateYAxis()
        {
            YAxis = new FileViewer.ViewerTools.YAxisChannels(NumberOfChannelsInView);
            ListOfChannelsInView = ChannelList.GetRange(
                Math.Min(VScrollBar.Value, VScrollBar.Maximum - NumberOfChannelsInView + 1),
                NumberOfChannelsInView);
            (YAxis as ViewerTools.YAxisChannels).UpdateYAxis(ListOfChannelsInView, YAxisView.Width, YAxisView.Height - XAxisView.Height);
        }

        #endregion

        #region Paint events
        /// <summary>
        /// Each of the first NumberOfChannelsInView entries of PointsToPlot is drawn in the color
        /// of the channel at the same position in ListOfChannelsInView, since ColorList is indexed
        /// by channel number. Gridlines are vertical only, at the top tick positions of the X axis.
        /// </summary>
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            if (PointsToPlot == null || PointsToPlot.Count == 0)
            {
                return;
            }


            float heightPerChannel = (float)MainView.Height / (float)(NumberOfChannelsInView);

            if (Gridlines)
            {
                using(Pen pen = new Pen(Color.White))
                {
                    for (var i = 0; i < XAxis.TickLocationsTop.Count; i++)
                    {
                        var pointX = XAxis.TickLocationsTop[i].X;
                        g.DrawLine(pen, new PointF(pointX, 0), new PointF(pointX, MainView.Height));
                    }
                }
                
            }

            for (int i = 0; i < NumberOfChannelsInView; ++i)
            {
                using (Pen pen = new Pen((ColorList[ListOfChannelsInView[i]])))
                {
                    for (int j = 0; j < PointsToPlot[i].Count; j++)
                    {
                        g.DrawLine(pen, PointsToPlot[i][j][0], PointsToPlot[i][j][1]);
                    }
                }
            }

            if (DrawRectangle)
            {
                using (Pen rectanglePen = new Pen(Color.White))
                {
                    g.DrawRectangle(rectanglePen, Rectangle);
                }
            }

        }

        #endregion
        #region Data handling

        /// <summary>
        /// A spike's x is its offset as a fraction of pointsPerChannelInView, scaled to MainView
        /// width: offset 500 of 1000 points on an 800-pixel view gives x = 400. Every input entry
        /// gets a list, even when it holds no spikes, so list positions line up with ChannelList
        /// positions.
        /// </summary>
        public void UpdateDataInView(List<List<Spike>> spikesToDisplay, int pointsPerChannelInView)
        {
            if (spikesToDisplay == null) return;

            PointsToPlot = new List<List<PointF[]>>(ChannelList.Count);

            float heightPerChannel = (float)MainView.Height / (float)(NumberOfChannelsInView);

            for (int i = 0; i < spikesToDisplay.Count; i++)
            {
                var channel = ChannelList[i]; //get current channel

                PointsToPlot.Add(new List<PointF[]>(100));
                if (spikesToDisplay[i].Count > 0) //looping via index, so channel identities come from ChannelList
                {
                    for (int j = 0; j < spikesToDisplay[i].Count; j++)
                    {
                        float pointX = ((float)spikesToDisplay[i][j].SpikeOffsetInPoints / pointsPerChannelInView) * MainView.Width;

                        // Rows are heightPerChannel tall and stacked by ChannelList index: with
                        // 20-pixel rows, the channel at index 3 starts at y 60.
                        float pointStartY = heightPerChannel * ChannelList.IndexOf(channel);
                        // Rows of 20 pixels give 19-pixel ticks, leaving a one-pixel gap between
                        // rows, while 0.5-pixel rows still get ticks 1 pixel long.
                        float pointEndY = pointStartY + Math.Max(heightPerChannel - 1, 1); //set minimum line length of 1 to not miss quiet channels

                        PointsToPlot[ChannelList.IndexOf(channel)].Add(//plotting lists are as long as the number of channels going into the view
                            new PointF[] {
                        new PointF(pointX, pointStartY),
                        new PointF(pointX, pointEndY) });
                    }
                }
            }
        }
        #endregion

        #region AxisPaint

        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            ViewerTools.AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }
        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn until UpdateYAxis has built a Y axis.
            if (YAxis == null) return;
            ViewerTools.AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, true, XAxisView.Height);


            // The channel label is shifted by the scroll bar width because the bar sits in this
            // panel.
            ViewerTools.AxisDrawing.DrawYUnitLabel(e.Graphics, YAxisView.Size, XAxisView.Height, "channel", VScrollBar.Width);
            ViewerTools.AxisDrawing.DrawXUnitLabels(e.Graphics, YAxisView.Size, XAxisView.Height, "time (s)");

        }
        #endregion

        #region Form events
        public override void Form_OnResize(object sender, System.EventArgs e)
        {
            OnFormResize?.Invoke(this, new System.EventArgs());
        }
        #endregion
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
            this.Text = "SpikeViewer";
        }
    }
}

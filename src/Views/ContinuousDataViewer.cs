using FileViewer.ViewerTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MoreLinq;
using System.Drawing;

namespace FileViewer.Views
{
    /// <summary>
    /// ContinuousDataViewer is a control that is used to view continuous data, i.e. LFP or spiking band power
    /// </summary>
    public partial class ContinuousDataViewer : ViewerClass, IVerticalScrollable
    {
        /// <summary>
        /// All Continuous viewers must be able to provide a list of all possible channels they can view
        /// </summary>
        public List<int> ChannelList { get; set; }

        public List<int> ListOfNeuralChannels { get; set; }

        private List<PointF[]> PointsToPlot { get; set; }

        /// <summary>
        /// Numer of channels to view at oncem,e
        /// </summary>
        public int NumberOfChannelsInView { get; set; }

        /// <summary>
        /// List of the numbers of each corresponding Neural Channels 
        /// </summary>
        public List<int> ListOfChannelsInView { get; set; }
        public Color[] ColorList { get; set; }

        /// <summary>
        /// Scroll bar display the current channels that are in view and which ones aren't
        /// </summary>
        public VScrollBar VScrollBar { get; set; }

        /// <summary>
        /// Custom Events that are raised when a deligate is fired
        /// </summary>
        public event EventHandler VerticalScrollChanged;


        /// <summary>
        /// ContinuousDataViewer constructor
        /// </summary>
        public ContinuousDataViewer()
        {
            InitializeComponent();
            Name = "LFP data";
            Text = "Continuous neural data";
            Icon = FileViewer.Properties.Resources.dtsymbol3_rNd_icon;
            VScrollBar = new VScrollBar();
            VScrollBar.Dock = DockStyle.Left;
            // These placeholder limits hold until SetVScrollBar sizes the bar from ChannelList.
            VScrollBar.Maximum = 1;
            VScrollBar.LargeChange = 2;
            VScrollBar.SmallChange = 1;
            VScrollBar.ValueChanged += VScrollBar_ValueChanged;
            YAxisView.Controls.Add(VScrollBar);
            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.Document;
        }

        /// <summary>
        /// Fires when the value of the scroll bar changes. The Y axis must then be redrawn
        /// and buble a new custom event up to the main viewer which draws all channels quickly with the Draw method
        /// </summary>
        /// <param name="sender">sender of call</param>
        /// <param name="e">vent arguments</param>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The Y axis is rebuilt before the event is raised so listeners see an up-to-date
            // ListOfChannelsInView.
            UpdateYAxis();

            //invokes the event that bubbys ups to the top
            VerticalScrollChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Tells the scroll bar to go to specifc location
        /// </summary>
        /// <param name="scrollBarValue">The value of the scroll bar that the nect view will be loaded at</param>
        public void UpdateVScrollBar(int scrollBarValue)
        {
            // Setting Value only when it differs avoids firing ValueChanged, which would redraw
            // the Y axis and raise VerticalScrollChanged again for no change.
            if(VScrollBar.Value != scrollBarValue)
            {
                VScrollBar.Value = scrollBarValue;
            }
        }

        /// <summary>
        /// Sets the scroll bar based on the file info and the NextView info
        /// These should be set upstream otherwise you will get an error
        /// </summary>
        public void SetVScrollBar()
        {
            // Maximum is the last valid index, so with LargeChange equal to the channels in view,
            // the scroll bar's reachable value stops at Count - NumberOfChannelsInView. Both
            // ChannelList and NumberOfChannelsInView must be set before this call.
            VScrollBar.Maximum = ChannelList.Count - 1;
            VScrollBar.LargeChange = NumberOfChannelsInView;
            VScrollBar.SmallChange = 1;
        }

        /// <summary>
        /// Updates the Y axis with the channels that are currently in view
        /// </summary>
        public void UpdateYAxis()
        {
            // A fresh axis object is built on every scroll, so the tick count always follows
            // NumberOfChannelsInView.
            YAxis = new ViewerTools.YAxisChannels(NumberOfChannelsInView);

            // updates the list of channels
            ListOfChannelsInView = ChannelList.GetRange(Math.Min(VScrollBar.Value, VScrollBar.Maximum - NumberOfChannelsInView + 1), NumberOfChannelsInView);
            ((ViewerTools.YAxisChannels)YAxis).UpdateYAxis(ListOfChannelsInView, YAxisView.Width, YAxisView.Height - XAxisView.Height);
        }

        /// <summary>
        /// Paints the main view OO style
        /// </summary>
        /// <param name="sender">sender of the PaintEvent</param>
        /// <param name="e">Object that do all the drawning</param>
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            // Any drawing failure, such as PointsToPlot holding fewer arrays than channels in
            // view, leaves a black view instead of throwing out of the paint handler.
            try
            {
                var g = e.Graphics;

                g.Clear(Color.Black);


                /// Equally spaced channles
                float channelHeightInPixels = MainView.Height / (float)NumberOfChannelsInView;
                /// 0  case

                if (PointsToPlot == null || PointsToPlot.Count == 0)
                {
                    return;
                }

                if (Gridlines)
                {
                    using (Pen p = new Pen(Color.White))
                    {
                        for (int i = 0; i < XAxis.TickLocationsTop.Count; i++)
                        {
                            float xCoord = XAxis.TickLocationsTop[i].X;
                            g.DrawLine(p, new PointF(xCoord, 0), new PointF(xCoord, MainView.Height));
                        }
                    }
                }


                /// Main Loop to plot everything
                for (int j = 0; j < NumberOfChannelsInView; j++)
                {
                    /// Y value corresponding to the neural channels according to mapping.Number that 
                    /// will appear on the Y axis as well

                    int neuralChan = ListOfChannelsInView[j];

                    using (Pen p = new Pen(Color.White))
                    { // Draws the light grey line between the channels
                        // The separator sits in the middle of channel j's band; with 50 pixel
                        // bands, channel 2's line is at 125.
                        float lineHeight = (channelHeightInPixels / 2) + j * channelHeightInPixels;
                        g.DrawLine(p, new PointF(0, lineHeight), new PointF(MainView.Width, lineHeight));
                    }

                    // Colours cycle by channel number rather than by position in view, so a
                    // channel keeps its colour while scrolling.
                    using (Pen p = new Pen(ColorList[neuralChan % ColorList.Length]))
                    { // make each LFP line and color and position based on the number
                        // An array of fewer than two points is skipped because DrawLines needs at
                        // least two points.
                        if (PointsToPlot[j].Length < 2)
                        {
                            continue;
                        }

                        g.DrawLines(p, PointsToPlot[j].ToArray());
                    }
                }

                if (DrawRectangle)
                {
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawRectangle(p, Rectangle);
                    }
                }
            }
            catch
            {
                e.Graphics.Clear(Color.Black);
            }
        }

        /// <summary>
        /// Divides every sample by the chosen range into new lists, so the caller's data is left
        /// untouched; a value equal to the range maps to 1.
        /// </summary>
        private List<List<float>> ScaleYDataVoltageRange(List<List<float>> yValues, float maxValueInRangeV)
        {

            /// So that we don't preserve the pointer of the copy
            List<List<float>> newData = new List<List<float>>(yValues.Count);

            for (int i = 0; i < yValues.Count; i++)
            {
                float[] temp = new float[yValues[i].Count];
                for (int j = 0; j < yValues[i].Count; j++)
                {
                    temp[j] = yValues[i][j] / maxValueInRangeV;
                }

                newData.Add(temp.ToList());
            }

            return newData;
        }

        /// <summary>
        /// Updates the Data that we are going to plot to the screen based on num
        /// </summary>
        /// <param name="dataToDisplay">Neural data lines to display on the screen</param>
        /// <param name="numberOfNullPoints">Number of null points to display before the neural data</param>
        /// <param name="maxValueInRange">Neural data value that corresponds to the full height of the Y axis</param>
        public void UpdateDataInView(List<float[]> dataToDisplay, int numberOfNullPoints, float maxValueInRange = 1)
        {
            // PointsToPlot is reset first, so a null input or a length mismatch below leaves
            // nothing to draw.
            PointsToPlot = new List<PointF[]>();
            if (dataToDisplay == null)
            {
                return;
            }
            
            /// x value data for each of the points. Every channel has the same amount of points but each point value is diferent
            List<int> xValues = PlotScaling.DownsampleXData(MainView.Width, numberOfNullPoints, dataToDisplay[0].Length);

            List<List<float>> downsampledData = PlotScaling.DownsampleYData(MainView.Width, dataToDisplay, dataToDisplay[0].Length);


            /// Changed according to the maximum value that is desired to be plotted
            List<List<float>> scaledData = PlotScaling.ScaleYData(
                ScaleYDataVoltageRange(downsampledData, maxValueInRange),
                MainView.Height);


            /// zero case
            /// If theyre equal, proceeed. If the downsampldata is greater there's an issue
            /// if the downsampldata is less there's an issue
            for (int i = 0; i < downsampledData.Count; i++)
            {
                // Channels longer than the X positions are trimmed to match, but if any channel is
                // shorter the update stops, leaving the channels already added to PointsToPlot as
                // they are.
                if (xValues.Count < downsampledData[i].Count)
                {
                    downsampledData[i] = downsampledData[i].ToArray().SubArray(0, xValues.Count).ToList();
                }
                else if(xValues.Count > downsampledData[i].Count)
                {
                    return;
                }
            }

            /// Iterate through each of the channels
            int maxNumberOfPointsToPlot = xValues.Count;

            for(int i = 0; i < downsampledData.Count; i++)
            { 
                PointF[] points = new PointF[downsampledData[i].Count];

                // Points are indexed from scaledData, which was built before trimming, so only the
                // first xValues.Count entries are used.
                for (int j = 0; j < maxNumberOfPointsToPlot; j++)
                {
                    /// The LFP data has been downsamled in an OOD fashion to prevent normailizd overload
                    points[j].X = xValues[j];
                    points[j].Y = scaledData[i][j];
                }

                PointsToPlot.Add(points);
            }
        }

        /// <summary>
        /// Paints the x axis OO style
        /// </summary>
        /// <param name="sender">sender of the PaintEvent</param>
        /// <param name="e">Object that do all the drawning</param>
        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            if(XAxis == null)
            {
                return;
            }

            // Call Draw for this object
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        /// <summary>
        /// Draws the YAxis for the LFP viewer OO style, which is a lot more involved
        /// because of the need to draw the channels and individual Y axis
        /// </summary>
        /// <param name="sender">sender of the PaintEvent</param>
        /// <param name="e">Object that do all the drawning</param>
        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            if(YAxis == null)
            {
                return;
            }

            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, false, XAxisView.Height);
            /// We only call this once to put the text on the bottom
            AxisDrawing.DrawYUnitLabel(e.Graphics, YAxisView.Size, XAxisView.Height, "channel", VScrollBar.Width);
            AxisDrawing.DrawXUnitLabels(e.Graphics, YAxisView.Size, XAxisView.Height, "time (s)");
        }


        /// <summary>
        /// The resize is forwarded to listeners first so the axes can be recomputed before the main
        /// view repaints.
        /// </summary>
        public override void Form_OnResize(object sender, EventArgs e)
        {
            OnFormResize?.Invoke(this, new EventArgs());
            MainView.Refresh();
        }
    }
}

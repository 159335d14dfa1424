/*
 * Shows accelerometer, gyroscope and magnetometer data as three stacked plots, each with its own
 * y-axis, arranged in two TableLayoutPanels. One panel fills MainView; the other fills YAxisView
 * and ends in a fixed row as tall as the x-axis. Each row belongs to a nested
 * SingleMotionSensorCustom. It cuts its channels to the horizontal zoom window, downsamples them
 * to the pixel width, scales and shifts them by the stored vertical zoom, and paints them as red,
 * green and blue lines. PrepareData, SetYAxes and resizing all read the height and offset stored
 * by SetScalingValues, so that call comes first. On resize, the kept zoomed data is processed
 * again and the y tick positions are scaled by the change in plot height.
 */
using FileViewer.Constants;
using FileViewer.ViewerTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static FileViewer.Constants.ConstantValues.MotionSensor;
using static FileViewer.Properties.Resources;

namespace FileViewer.Views
{
    public class MotionSensorCustom : CustomZoomView
    {
        #region constants

        /// <summary>
        /// Each of the three sensor objects is built from the enum value equal to its array index.
        /// </summary>
        private const int numberOfDataTypes = 3;
        #endregion

        #region variables

        private TableLayoutPanel TableLayoutPanelMain { get; set; }
        private TableLayoutPanel TableLayoutPanelY { get; set; }
        private SingleMotionSensorCustom[] SingleMotionSensorCustomArray { get; set; }

        private float HeightAsPercent { get; set; }
        private float YOffsetAsPercent { get; set; }

        #endregion

        #region element handling

        public MotionSensorCustom() : base()
        {
            TableLayoutPanelMain = new TableLayoutPanel();
            TableLayoutPanelY = new TableLayoutPanel();

            MainView.Controls.Add(TableLayoutPanelMain);
            YAxisView.Controls.Add(TableLayoutPanelY);

            TableLayoutPanelMain.Dock = DockStyle.Fill;
            TableLayoutPanelY.Dock = DockStyle.Fill;

            TableLayoutPanelMain.BackColor = Color.White;
            TableLayoutPanelY.BackColor = Color.White;

            TableLayoutPanelY.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, YAxisView.Width));

            SingleMotionSensorCustomArray = new SingleMotionSensorCustom[numberOfDataTypes];

            float xAxisHeightInPercent = (float)XAxisView.Height / TableLayoutPanelMain.Height;

            for(int i = 0; i < numberOfDataTypes; i++)
            {
                // Every sensor row gets the same percentage. In the y panel, these rows share
                // whatever space is left after the fixed x-axis row added below.
                TableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, (100f - xAxisHeightInPercent) / numberOfDataTypes)); 
                TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Percent, (100f - xAxisHeightInPercent) / numberOfDataTypes));

                // Each sensor constructor adds its PictureBoxes to both panels, so the order of
                // creation sets the row order. Index 0 is given the variant that draws a legend.
                if(i == 0)
                {
                    SingleMotionSensorCustomArray[i] = new AccelerometerMotionSensorCustom((MotionSensorDataTypes) i, TableLayoutPanelMain, TableLayoutPanelY);
                } else
                {
                    SingleMotionSensorCustomArray[i] = new SingleMotionSensorCustom((MotionSensorDataTypes) i, TableLayoutPanelMain, TableLayoutPanelY);
                }
            }

            // A black filler box fills the last y-panel row beside the x-axis, so the three y-axis
            // rows line up with the plots above it.
            TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Absolute, XAxisView.Height));
            PictureBox xLabelOffsetView = new PictureBox();
            xLabelOffsetView.BackColor = Color.Black;
            xLabelOffsetView.Dock = DockStyle.Fill;
            xLabelOffsetView.Margin = new Padding(1, 2, 0, 0);
            TableLayoutPanelY.Controls.Add(xLabelOffsetView);
        }

        /// <summary>
        /// The factor is the new plotting height divided by the old one, where each plotting height
        /// is the y-axis height minus the x-axis height. For example, an old size of 400−50=350 and
        /// a new size of 750−50=700 give 2, which doubles every tick position. This relies on
        /// OldYSize and OldXSize holding the previous sizes.
        /// </summary>
        protected override void ResizeYAxis()
        {
            float resizeFactor = (float)(YAxisView.Height - XAxisView.Height) / (OldYSize.Height - OldXSize.Height);
            for (int i = 0; i < SingleMotionSensorCustomArray.Length; i++)
            {
                SingleMotionSensorCustomArray[i].ResizeYAxis(resizeFactor);
            }
        }

        /// <summary>
        /// The sensors are processed one after another, and the method returns false at the first
        /// failure. Sensors processed before the failure keep their new data, and later ones keep
        /// their old data.
        /// </summary>
        internal bool PrepareData(List<float[]> AccelerometerData, List<float[]> GyroscopeData, List<float[]> MagnetometerData, 
            int nullPointsAccelerometer, int nullPointsGyroscope, int nullPointsMagnetometer, float widthAsPercent, float xOffsetInPercent)
        {
            // Sensors are looked up by DataType, so this works whatever order the array is in.
            int accelerometerIndex = Array.FindIndex(SingleMotionSensorCustomArray, (x => x.DataType == MotionSensorDataTypes.Accelerometer));
            bool success;

            success = SingleMotionSensorCustomArray[accelerometerIndex].PrepareForPlotting(AccelerometerData, nullPointsAccelerometer, 
                widthAsPercent, xOffsetInPercent, HeightAsPercent, YOffsetAsPercent);

            if (!success) { return false; }

            int gyroscopeIndex = Array.FindIndex(SingleMotionSensorCustomArray, (x => x.DataType == MotionSensorDataTypes.Gyroscope));

            success = SingleMotionSensorCustomArray[gyroscopeIndex].PrepareForPlotting(GyroscopeData, nullPointsGyroscope, 
                widthAsPercent, xOffsetInPercent, HeightAsPercent, YOffsetAsPercent);

            if (!success) { return false; }

            int magnetometerIndex = Array.FindIndex(SingleMotionSensorCustomArray, (x => x.DataType == MotionSensorDataTypes.Magnetometer));

            success = SingleMotionSensorCustomArray[magnetometerIndex].PrepareForPlotting(MagnetometerData, nullPointsGyroscope, 
                widthAsPercent, xOffsetInPercent, HeightAsPercent, YOffsetAsPercent);

            if (!success) { return false; }


            return true;
        }

        /// <summary>
        /// After the base resize, each sensor rebuilds its points from its kept zoomed data using
        /// the stored vertical zoom.
        /// </summary>
        protected override void CustomZoomView_Resize(object sender, EventArgs e)
        {
            base.CustomZoomView_Resize(sender, e);
            for (int i = 0; i < SingleMotionSensorCustomArray.Length; i++)
            {
                SingleMotionSensorCustomArray[i].OnResize(HeightAsPercent, YOffsetAsPercent);
            }
            Refresh();
            

            
            // The sizes are recorded last, so the next ResizeYAxis compares against this resize
            // and not an earlier one.
            OldXSize = new Size(XAxisView.Width, XAxisView.Height);
            OldYSize = new Size(YAxisView.Width, YAxisView.Height);
        }

        /// <summary>
        /// Both values are fractions. heightAsPercent is the share of the full range that is
        /// visible, and the offset moves the plot vertically.
        /// </summary>
        public void SetScalingValues(float heightAsPercent, float yOffsetAsPercent)
        {
            HeightAsPercent = heightAsPercent;
            YOffsetAsPercent = yOffsetAsPercent;
        }

        /// <summary>
        /// maximumValues[i] goes to the sensor at index i, so the array must follow the enum order.
        /// </summary>
        public void SetYAxes(float[] maximumValues)
        {
            for (int i = 0; i < maximumValues.Length; i++)
            {
                SingleMotionSensorCustomArray[i].SetIndividualYAxis(HeightAsPercent, YOffsetAsPercent, maximumValues[i]);
            }
        }
        #endregion

        #region class declarations

        /// <summary>
        /// Holds one sensor's plot and y-axis PictureBoxes, together with the zoomed channel data
        /// and the points built from it.
        /// </summary>
        private class SingleMotionSensorCustom
        {
            internal MotionSensorDataTypes DataType { get; set; }
            YAxisValues YAxis { get; set; }

            PictureBox YAxisView { get; set; }
            protected PictureBox MainView { get; set; }

            /// <summary>
            /// The cut-out window of every channel is kept, so OnResize can downsample again
            /// without new input.
            /// </summary>
            private List<float[]> ZoomedRawData { get; set; }
            private List<PointF[]> PointsToPlot { get; set; }

            /// <summary>
            /// The number of requested samples that lie beyond the end of the data, which is passed
            /// to the X downsampling.
            /// </summary>
            private int NumberOfNullPoints { get; set; }

            protected Color[] Colors { get; set; }

            public SingleMotionSensorCustom(MotionSensorDataTypes dataType, TableLayoutPanel tlpMain, TableLayoutPanel tlpYAxis)
            {
                DataType = dataType;
                InitializeYView(tlpYAxis);
                InitializeMainView(tlpMain);


                // Colors[i] paints channel i, so the paint handler supports at most three
                // channels.
                Colors = new Color[] { Color.Red, Color.LawnGreen, Color.DodgerBlue };
            }

            private void InitializeMainView(TableLayoutPanel tlpMain)
            {
                MainView = new PictureBox();
                
                MainView.Dock = DockStyle.Fill;
                MainView.Margin = new Padding(1, 0, 0, 2);
                MainView.Paint += MainView_Paint;
                tlpMain.Controls.Add(MainView);
            }

            /// <summary>
            /// Each channel is drawn as its own polyline over a black background.
            /// </summary>
            private void MainView_Paint(object sender, PaintEventArgs e)
            { 
                Graphics g = e.Graphics;
                g.Clear(Color.Black);

                for (int i = 0; i < PointsToPlot.Count; i++)
                {
                    using (Pen p = new Pen(Colors[i]))
                    {
                        g.DrawLines(p, PointsToPlot[i]);
                    }
                }
            }

            /// <summary>
            /// For example, 1000 samples with an offset of 0.9 and a width of 0.2 give a start of
            /// 900 and a width of 200. That overruns by 100, so NumberOfNullPoints becomes 100 and
            /// the width is clipped to 100. The method returns false if any channel's slice is
            /// empty, for instance with an offset of 1.0.
            /// </summary>
            public bool PrepareForPlotting(List<float[]> rawData, int nullPoints, float widthAsPercent, float xOffsetPercent, float heightAsPercent, float yOffsetInPercent)
            {
                ZoomedRawData = new List<float[]>(rawData.Count);
                int dataLength = rawData[0].Length;
                // Both offset and width are fractions of channel 0's length, and every channel is
                // assumed to have that length.
                int xOffsetAbsolute = (int)Math.Round(xOffsetPercent * dataLength);
                int widthAbsolute = (int)Math.Round(widthAsPercent * dataLength);
                NumberOfNullPoints = Math.Max(0, xOffsetAbsolute + widthAbsolute - rawData[0].Length);
                // The width is clipped so that SubArray never reads past the end of the data.
                widthAbsolute = (xOffsetAbsolute + widthAbsolute > dataLength) ? dataLength - xOffsetAbsolute : widthAbsolute;


                for (int i = 0; i < rawData.Count; i++)
                {
                    float[] temp = rawData[i];
                    ZoomedRawData.Add(temp.SubArray(xOffsetAbsolute, widthAbsolute));
                    if (ZoomedRawData[i].Length == 0) { return false; }
                }
                
                (List<int> downsampledX, List<List<float>> downsampledY) = DownsampleData();

                // The channels are scaled to the virtual full height and shifted by the offset, so
                // only the zoomed band falls inside the view.
                List<List<float>> offsetData = ScaleData(downsampledY, heightAsPercent, yOffsetInPercent);

                ZipValues(downsampledX, offsetData);
                return true;
            }

            /// <summary>
            /// Uses the stored ZoomedRawData, so it needs an earlier successful PrepareForPlotting.
            /// </summary>
            public void OnResize(float heightAsPercent, float yOffsetInPercent)
            {
                (List<int> downsampledX, List<List<float>> downsampledY) = DownsampleData();

                List<List<float>> offsetData = ScaleData(downsampledY, heightAsPercent, yOffsetInPercent);

                ZipValues(downsampledX, offsetData);
            }

            /// <summary>
            /// The pixel width is read at call time, so after a resize the point count follows the
            /// new width.
            /// </summary>
            private (List<int>, List<List<float>>) DownsampleData()
            {
                List<int> downsampledX = PlotScaling.DownsampleXData(MainView.Width, NumberOfNullPoints, ZoomedRawData[0].Length);
                List<List<float>> downsampledY = PlotScaling.DownsampleYData(MainView.Width, ZoomedRawData, ZoomedRawData[0].Length);

                return (downsampledX, downsampledY);
            }

            private List<List<float>> ScaleData(List<List<float>> downsampledY, float heightAsPercent, float yOffsetInPercent)
            {
                // For example, a 150-pixel view with heightAsPercent 0.5 gives a virtual height of
                // 300.
                float VirtualHeight = (float)MainView.Height / heightAsPercent; // the amount that "would" be displayed if the heightAsPercent were 100%
                List<List<float>> scaledData = new List<List<float>>(downsampledY.Count);

                for (int i = 0; i < downsampledY.Count; i++)
                {
                    // Each channel is passed to ScaleYData separately, wrapped in a list with one
                    // element.
                    List<List<float>> temp = PlotScaling.ScaleYData(new List<List<float>> { downsampledY[i] }, (int)VirtualHeight);
                    scaledData.Add(temp[0]); // address is 0 because it's only one element in this list
                }

                return OffsetScaledData(VirtualHeight, yOffsetInPercent, scaledData);
            }

            /// <summary>
            /// Every channel is paired with the same list of X pixel positions, so each Y list
            /// needs at least as many values as there are X positions.
            /// </summary>
            private void ZipValues(List<int> downsampledX, List<List<float>> offsetYData)
            {
                PointsToPlot = new List<PointF[]>(offsetYData.Count);
                for (int i = 0; i < offsetYData.Count; i++)
                {
                    int downSampledDataLength = downsampledX.Count;
                    PointF[] pointsToPlot = new PointF[downSampledDataLength];
                    for (int j = 0; j < downSampledDataLength; j++)
                    {
                        pointsToPlot[j] = new PointF(downsampledX[j], offsetYData[i][j]);
                    }
                    PointsToPlot.Add(pointsToPlot);
                }
            }

            /// <summary>
            /// Subtracting offset times virtual height moves the plot up on screen. A virtual
            /// height of 300 with an offset of 0.25 subtracts 75 pixels.
            /// </summary>
            private List<List<float>> OffsetScaledData(float virtualHeight, float yOffsetInPercent, List<List<float>> scaledYData)
            {
                int lists = scaledYData.Count;
                List<List<float>> OffsetScaledData = new List<List<float>>(lists);

                for (int i = 0; i < lists; i++)
                {
                    int downSampledDataLength = scaledYData[i].Count;
                    OffsetScaledData.Add(new List<float>(downSampledDataLength));

                    for (int j = 0; j < downSampledDataLength; j++)
                    {
                        OffsetScaledData[i].Add(scaledYData[i][j] - yOffsetInPercent * virtualHeight);
                    }

                }

                return OffsetScaledData;
            }

            public void InitializeYView(TableLayoutPanel tlpYAxis)
            {
                YAxisView = new PictureBox();

                YAxisView.Dock = DockStyle.Fill;

                // The top two rows keep a 2-pixel bottom gap like their plot boxes. The
                // magnetometer row sits directly on the x-axis filler.
                switch (DataType)
                {
                    case MotionSensorDataTypes.Accelerometer:
                    case MotionSensorDataTypes.Gyroscope:
                        YAxisView.Margin = new Padding(1, 0, 0, 2); break;

                    case MotionSensorDataTypes.Magnetometer:
                        YAxisView.Margin = new Padding(1, 0, 0, 0); break;
                }

                YAxisView.Paint += YAxisView_Paint;
                tlpYAxis.Controls.Add(YAxisView);

            }

            /// <summary>
            /// The unit label is chosen from DataType and drawn at half the axis height.
            /// </summary>
            private void YAxisView_Paint(object sender, PaintEventArgs e)
            {
                AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, false);
                float labelFontSize = 6f;

                string unit = "";
                switch (DataType)
                {
                    case MotionSensorDataTypes.Accelerometer: unit = "m/s^2"; break;
                    case MotionSensorDataTypes.Gyroscope: unit = "deg/s"; break;
                    case MotionSensorDataTypes.Magnetometer: unit = "uT"; break;
                }

                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    AxisDrawing.DrawYLabel(e.Graphics, sb, unit, 0, (float)YAxisView.Height / 2, labelFontSize);
                }
            }

            /// <summary>
            /// Tick positions are multiplied in place, so each factor must be relative to the size
            /// at the previous resize.
            /// </summary>
            public void ResizeYAxis(float resizeFactor)
            {
                for (int i = 0; i < YAxis.yAxisTickLocations.Count; i++)
                {
                    YAxis.yAxisTickLocations[i] *= resizeFactor;
                }
            }

            /// <summary>
            /// A new seven-tick axis is built at the full view height and then mapped into the
            /// current vertical zoom before repainting.
            /// </summary>
            public void SetIndividualYAxis(float heightInPercent, float offsetInPercent, float maximumValue)
            {
                int ticks = 7;

                YAxis = new YAxisValues(ticks);

                int decimals = 0;

                // The accelerometer shows two decimals, while the gyroscope and magnetometer show
                // whole numbers.
                if (DataType == MotionSensorDataTypes.Accelerometer) { decimals = 2; }

                YAxis.UpdateYAxis(maximumValue, YAxisView.Width, YAxisView.Height, decimals);
                ScaleYAxisValues(YAxis, heightInPercent, offsetInPercent);
                YAxisView.Refresh();
            }

            protected void ScaleYAxisValues(YAxis yAxis, float heightInPercent, float offsetInPercent)
            {

                // A tick at t moves to t/H*V − V*offset. With H 150, height 0.5 (so V is 300) and
                // offset 0.25, a tick at 60 moves to 45, which matches the shift applied to the
                // data.
                float VirtualHeight = (1 / heightInPercent) * YAxisView.Height;
                float virtualOffset = VirtualHeight * offsetInPercent;
                for (int i = 0; i < yAxis.yAxisTickLocations.Count; i++)
                {
                    this.YAxis.yAxisTickLocations[i] = yAxis.yAxisTickLocations[i] / YAxisView.Height * VirtualHeight - virtualOffset;
                }
            }
        }

        /// <summary>
        /// The accelerometer row additionally shows a 40×45 legend box anchored to the top-left of
        /// its plot.
        /// </summary>
        private class AccelerometerMotionSensorCustom : SingleMotionSensorCustom
        {
            internal PictureBox LegendView { get; set; }

            public AccelerometerMotionSensorCustom(MotionSensorDataTypes dataType, TableLayoutPanel tlpMain, TableLayoutPanel tlpYAxis)
                : base(dataType, tlpMain, tlpYAxis)
            {
                SetUpLegendPBox();
                MainView.Controls.Add(LegendView);
            }

            private void SetUpLegendPBox()
            {
                LegendView = new PictureBox();
                LegendView.Width = 40;
                LegendView.Height = 45;
                LegendView.Location = new Point(5, 0);
                LegendView.SizeMode = PictureBoxSizeMode.Normal;
                LegendView.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                LegendView.Paint += LegendView_Paint;
            }

            /// <summary>
            /// The labels X, Y and Z match Colors in order: red, green, blue.
            /// </summary>
            private void LegendView_Paint(object sender, PaintEventArgs e)
            {
                string[] strings = new string[] { "X", "Y", "Z" };
                Legend.PaintLegend(e, Colors, LegendView.Size, strings);
            }
        }
        #endregion
    }
}

/*
 * Shows accelerometer, gyroscope and magnetometer readings as stacked plots, one row per sensor
 * type, with an axis strip on the left and a time label beneath it. The constructor builds a
 * nested MotionSensorDataSingleType for each of the three sensor types. Each one adds its own plot
 * box to TableLayoutPanelMain and its own axis box to TableLayoutPanelY, so both panels must exist
 * before that loop runs. UpdateDataInView downsamples the raw samples, divides them by the
 * per-type scale and turns each x, y and z series into pixel points before the plots repaint.
 * Range and scale setters change a plot's y-axis maximum or divisor, and mouse events from every
 * plot are forwarded to the base viewer's zoom handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FileViewer.Constants;
using FileViewer.Presenters;
using FileViewer.Properties;
using FileViewer.ViewerTools;
using static FileViewer.Constants.ConstantValues.MotionSensor;

namespace FileViewer.Views
{
    /// <summary>
    /// The MotionSensorView is the motionSensorView for accelerometer, gyroscope, and magnetometer data
    /// </summary>
    public class MotionSensorViewer : ViewerClass, IMotionSensorViewer
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose; it stays null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> The Motion Sensor View's table layout panel (strip at the far left of the screen which displays the
        /// values from the plot in the main view) </summary>
        internal TableLayoutPanel TableLayoutPanelMain { get; set; }

        /// <summary> Table layout panel for the Y axis </summary>
        TableLayoutPanel TableLayoutPanelY { get; set; }
        /// <summary> Picture boxes for the acceleration data </summary>
        private MotionSensorDataSingleType[] MotionSensorDataSingleTypeArray { get; set; }
        /// <summary> Sets the scaling value for the accelerometer data </summary>
        float AccelerometerScale { get; set; }
        /// <summary> Sets the scaling value for the gyroscope data </summary>
        float GyroscopeScale { get; set; }
        /// <summary> Sets the scaling value for the magnetometer data </summary>
        float MagnetometerScale { get; set; }

        /// <summary>
        /// Constructor for MotionSensorView: creates tab, sets up axes, creates plots
        /// </summary>
        public MotionSensorViewer(float gyroscopeRange, float accelerometerRange, float magnetometerRange)
        {
            InitializeComponent();

            //Set up general display controls in panel
            this.Name = "Motion sensor data";
            // Replaces the Text assigned in InitializeComponent, because that call ran first.
            Text = "Motion sensor";
            Icon = Resources.dtsymbol3_rNd_icon;
            // The window docks along the bottom by default.
            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            // A scale of 1 leaves values unchanged in ScaleToChosenRange until one of the
            // Update*Scale methods sets another divisor.
            AccelerometerScale = 1;
            GyroscopeScale = 1;
            MagnetometerScale = 1;

            //Create skeleton of display controls
            int numberOfMSDataTypes = (int)Enum.GetValues(typeof(MotionSensorDataTypes))
                .Cast<MotionSensorDataTypes>().Last() + 1;
            // Both panels must exist before the loop below, because each
            // MotionSensorDataSingleType constructor adds its plot and axis boxes to them.
            TableLayoutPanelMain = new TableLayoutPanel();
            TableLayoutPanelY = new TableLayoutPanel();

            MainView.Controls.Add(TableLayoutPanelMain);
            YAxisView.Controls.Add(TableLayoutPanelY);

            // The array length is the last enum value plus one, so values 0, 1 and 2 give three
            // slots. The loop below casts each index back to the enum, which relies on the values
            // running from zero without gaps.
            MotionSensorDataSingleTypeArray = new MotionSensorDataSingleType[numberOfMSDataTypes];

            //Create a graph and y axis for each MS data type
            Array MSTypes = Enum.GetValues(typeof(MotionSensorDataTypes));
            for (int MSType = 0; MSType < MSTypes.Length; MSType++)
            {
                // Only the three named sensor types get a plot, and any other value leaves its
                // slot null. Each type passes its own starting range, which becomes that plot's
                // y-axis maximum.
                switch ((MotionSensorDataTypes)MSType)
                {
                    case MotionSensorDataTypes.Gyroscope:
                        MotionSensorDataSingleTypeArray[MSType] =
                            new MotionSensorDataSingleType((MotionSensorDataTypes)MSType, this, gyroscopeRange);
                        break;
                    case MotionSensorDataTypes.Magnetometer:
                        MotionSensorDataSingleTypeArray[MSType] =
                            new MotionSensorDataSingleType((MotionSensorDataTypes)MSType, this, magnetometerRange);
                        break;
                    case MotionSensorDataTypes.Accelerometer:
                        MotionSensorDataSingleTypeArray[MSType] =
                            new MotionSensorDataSingleType((MotionSensorDataTypes)MSType, this, accelerometerRange);
                        break;
                    default:
                        break;
                }
            }

            //Set up picture box for filling bottom left of panel
            PictureBox BottomLeftPicture = new PictureBox();
            BottomLeftPicture.BackColor = Color.Black;
            BottomLeftPicture.Dock = DockStyle.Fill; //make the picture fill the entire panel
            BottomLeftPicture.Margin = new Padding(1, 2, 0, 0);
            // The picture paints itself with this viewer's YAxisView_Paint override, which draws
            // the time label.
            BottomLeftPicture.Paint += YAxisView_Paint;
            // Added after the loop, so it is always the last control in TableLayoutPanelY.
            // YAxisView_Paint and UpdateYAxis find it through Controls[Count - 1], so adding
            // another control to this panel later would change what they find.
            TableLayoutPanelY.Controls.Add(BottomLeftPicture);

            //Set up both the main table layout panel and the y axis table layout panel
            TableLayoutPanelMain.Dock = DockStyle.Fill;
            TableLayoutPanelY.Dock = DockStyle.Fill;

            TableLayoutPanelMain.BackColor = Color.White;
            TableLayoutPanelY.BackColor = Color.White;

            // A fixed-width column as wide as the YAxisView is at construction time.
            TableLayoutPanelY.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, YAxisView.Width));

            for (int CurrentRow = 0; CurrentRow < numberOfMSDataTypes; CurrentRow++)
            {
                // Rows are split evenly, so with three sensor types each row takes 100/3, about
                // 33.3 percent. Both panels use the same split so each axis box lines up beside
                // its plot.
                TableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / numberOfMSDataTypes));
                TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / numberOfMSDataTypes));
            }
            // This extra fixed row exists in the Y panel only. It is as tall as the x-axis strip
            // and holds the bottom-left picture beside that strip.
            TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Absolute, XAxisView.Height));
        }

        /// <summary>
        /// Index 0 is taken to be the accelerometer plot, following the enum order used to fill the
        /// array; UpdateRangeValues looks plots up by type instead. Setting MaximumValue recomputes
        /// and repaints that plot's y axis at once. The new divisor takes effect only the next time
        /// UpdateDataInView processes data.
        /// </summary>
        public void UpdateAccelerometerScale(float maxAccelerometer, float accelerometerScale)
        {
            MotionSensorDataSingleTypeArray[0].MaximumValue = maxAccelerometer;
            AccelerometerScale = accelerometerScale;
        }

        /// <summary>
        /// Same pattern as the accelerometer: index 1 is taken to be the gyroscope plot, and the
        /// divisor applies from the next data update.
        /// </summary>
        public void UpdateGyroscopeScale(float maxGyroscope, float gyroscopeScale)
        {
            MotionSensorDataSingleTypeArray[1].MaximumValue = maxGyroscope;
            GyroscopeScale = gyroscopeScale;
        }

        /// <summary>
        /// Same pattern again: index 2 is taken to be the magnetometer plot.
        /// </summary>
        public void UpdateMagnetometerScale(float maxMagnetometer, float magnetometerScale)
        {
            MotionSensorDataSingleTypeArray[2].MaximumValue = maxMagnetometer;
            MagnetometerScale = magnetometerScale;
        }

        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            // Draws the time label sized to the last control in the Y panel, which is the
            // bottom-left picture added in the constructor.
            AxisDrawing.DrawXUnitLabels(e.Graphics, TableLayoutPanelY.Controls[TableLayoutPanelY.Controls.Count - 1].Size, 0, "time (s)");
        }

        /// <summary>
        /// Updates the Y axis 
        /// </summary>
        public void UpdateYAxis()
        {
            //Update value displayed next to each mouse-over point
            TableLayoutPanelY.Controls[TableLayoutPanelY.Controls.Count - 1].Refresh(); // remake x labels at bottom

            // Recomputes each plot's tick values from its current MaximumValue and axis box size.
            // This loop does not repaint the axis boxes themselves.
            for (int currentDataType = 0; currentDataType < MotionSensorDataSingleTypeArray.Length; currentDataType++)
            {
                MotionSensorDataSingleTypeArray[currentDataType].SetUpYAxis();
            }
        }

        /// <summary>
        /// Looks plots up by type rather than by fixed index, and leaves the magnetometer maximum
        /// unchanged. A type with no plot gives -1, and indexing the array with it throws.
        /// </summary>
        public void UpdateRangeValues(float accelerometerRange, float gyroscopeRange)
        {
            int accelerometerIndex = FindIndexOfDataType(MotionSensorDataSingleTypeArray, MotionSensorDataTypes.Accelerometer);
            MotionSensorDataSingleTypeArray[accelerometerIndex].MaximumValue = accelerometerRange;

            int gyroscopeIndex = FindIndexOfDataType(MotionSensorDataSingleTypeArray, MotionSensorDataTypes.Gyroscope);
            MotionSensorDataSingleTypeArray[gyroscopeIndex].MaximumValue = gyroscopeRange;
        }

        /// <summary>
        /// Translates rectangle created by user into scaling values 
        /// </summary>
        /// <param name="e"> Rectangle </param>
        /// <returns> scaling values in % of the main view </returns>
        public (float yScale, float y, float xScale, float x) GetScalingValues(ClickDragMouseEventArgs e)
        {
            // Every row has the same percentage height, so the first plot's height stands for all
            // of them.
            int currentViewHeight = MotionSensorDataSingleTypeArray[0].MainViewType.Height;
            float heightRatio = currentViewHeight / (float)MainView.Height;
            float yStart = e.YStartAsPercent;
            // The event's values are treated as fractions of the MainView height. The modulo turns
            // a start in any row into an offset inside that row. For example, a 300 px MainView
            // with 100 px plots gives a ratio of 0.333, and a start of 0.5 becomes 0.1667 inside
            // the second plot.
            yStart %= currentViewHeight / (float)MainView.Height;

            float currentHeight = e.HeightAsPercent;
            // Clips the drag so it cannot run past the bottom of the row it started in. In the
            // example, a height of 0.3 becomes min(0.333 - 0.1667, 0.3) = 0.1667.
            currentHeight = Math.Min(heightRatio - yStart, currentHeight);
            currentHeight *= MainView.Height / (float)currentViewHeight;
            // Both values are rescaled from fractions of MainView to fractions of one plot by
            // multiplying by 300/100 = 3. In the example this gives a height and a start of 0.5
            // each.
            yStart *= MainView.Height / (float)currentViewHeight;
            // Negative results are clamped to zero. The x values pass through unchanged because
            // every plot spans the full width.
            return (Math.Max(currentHeight, 0), Math.Max(yStart, 0), e.WidthAsPercent, e.XStartAsPercent);
        }

        protected static int FindIndexOfDataType(MotionSensorDataSingleType[] msTypeArray, MotionSensorDataTypes dataType)
        {
            // Returns -1 when no plot has the requested type.
            return msTypeArray.ToList().FindIndex(x => x.DataType == dataType);
        }

        /// <summary> Redraws the main view </summary>
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            // Painting the main view repaints the plot table so every sub-plot redraws together.
            TableLayoutPanelMain.Refresh();
        }

        /// <summary>
        /// Paint event: paints x axis
        /// </summary>
        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            // Draws the shared XAxis; the sub-plots also draw their gridlines at this axis's tick
            // positions.
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        /// <summary>
        /// Updates data in the motionSensorView
        /// </summary>
        /// <param name="motionSensorData">The data for the motionSensorView (acceleration, gyroscope, and magnetometer)</param>
        public void UpdateDataInView(List<MotionSensorType> motionSensorData)
        {
            // Each plot's data comes from the entry in motionSensorData with the same DataType.
            // The list must hold an entry for every plotted type, because FindIndex returns -1 for
            // a missing one and the indexer then throws.
            for (int dataType = 0; dataType < MotionSensorDataSingleTypeArray.Length; dataType++)
            {
                MotionSensorDataSingleType CurrentMSDataSingleType = MotionSensorDataSingleTypeArray[dataType];
                // Capacity three, one point array each for the x, y and z series, in the same
                // order as the plot's Colors and legend labels. If the plot's type matches no
                // case, the list stays empty and the plot draws no lines.
                List<PointF[]> newYValues = new List<PointF[]>(3);

                switch (CurrentMSDataSingleType.DataType)
                {
                    case MotionSensorDataTypes.Accelerometer:
                        for (int currentVector=0; currentVector<3; currentVector++) {//get values for x, y, and z
                            //Pull instances of accelerometer data from the list
                            int indexOfAccelerometerData = motionSensorData.FindIndex(x => x.DataType == MotionSensorDataTypes.Accelerometer);

                            // Data[0], Data[1] and Data[2] are the x, y and z series, and each is
                            // converted to pixel points at the plot's current height.
                            newYValues.Add(
                                ProcessDataForView(motionSensorData[indexOfAccelerometerData].Data[currentVector],
                                               motionSensorData[indexOfAccelerometerData].NumberOfNullPoints,
                                               CurrentMSDataSingleType.MainViewType.Height, MotionSensorDataTypes.Accelerometer)
                                               );
                        }
                        break;
                    case MotionSensorDataTypes.Gyroscope:
                        for (int currentVector=0; currentVector<3; currentVector++){//get values for x, y, and z
                            //Pull instances of gyroscope data from the list
                            int indexOfGyroscopeData = motionSensorData.FindIndex(x => x.DataType == MotionSensorDataTypes.Gyroscope);

                            newYValues.Add(
                                ProcessDataForView(motionSensorData[indexOfGyroscopeData].Data[currentVector],
                                               motionSensorData[indexOfGyroscopeData].NumberOfNullPoints,
                                               CurrentMSDataSingleType.MainViewType.Height, MotionSensorDataTypes.Gyroscope)
                                               );
                        }
                        break;
                    case MotionSensorDataTypes.Magnetometer:
                        for (int currentVector=0; currentVector<3; currentVector++) {//get values for x, y, and z
                            //Pull instances of magnetometer data from the list
                            int indexOfMagnetometerData = motionSensorData.FindIndex(x => x.DataType == MotionSensorDataTypes.Magnetometer);

                            newYValues.Add(
                                ProcessDataForView(motionSensorData[indexOfMagnetometerData].Data[currentVector],
                                               motionSensorData[indexOfMagnetometerData].NumberOfNullPoints,
                                               CurrentMSDataSingleType.MainViewType.Height, MotionSensorDataTypes.Magnetometer)
                                               );
                        }
                        break;
                }

                // Replaces the plot's previous points. The next line repaints after each sensor
                // type, and because MainView_Paint refreshes the whole table, every row redraws
                // each time.
                CurrentMSDataSingleType.SetData(newYValues);
                MainView.Refresh();
            }
        }

        /// <summary>
        /// Raises the form resize event so plotted data can be recalculated
        /// </summary>
        public override void Form_OnResize(object sender, EventArgs e)
        {
            // Nothing is raised when no handler is subscribed, and the event carries no data of
            // its own.
            OnFormResize?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// Process new data for viewing
        /// </summary>
        /// <param name="dataToDisplay">Original data</param>
        /// <param name="numberOfNullPoints">Number of original Y points</param>
        /// <param name="heightOfView">View height</param>
        /// <param name="dataType">The type of data (acceleration, gyroscope, or magnetometer)</param>
        /// <returns>PointF array for scaled data</returns>
        public PointF[] ProcessDataForView(float[] dataToDisplay, int numberOfNullPoints, int heightOfView, MotionSensorDataTypes dataType)
        {
            //Take data to plot and scale to be square
            List<int> xToDisplay = PlotScaling.DownsampleXData(TableLayoutPanelMain.Width, numberOfNullPoints, dataToDisplay.Length);
            // Both downsampling calls use the plot table's current width, so the x positions and y
            // values they return can be paired by index. The single series is wrapped in a list
            // because the helper takes a list of series.
            List<List<float>> downsampledData = PlotScaling.DownsampleYData(TableLayoutPanelMain.Width, new List<float[]> { dataToDisplay }, dataToDisplay.Length);
            // Values are divided by the sensor's scale before ScaleYData maps them to
            // heightOfView.
            List<List<float>> yDataToDisplay = PlotScaling.ScaleYData(ScaleToChosenRange(downsampledData, dataType), heightOfView);

            // Uses the shorter of the two lists so every point has both an x and a y value, and
            // any extra entries are dropped.
            var pointsToDisplay = new PointF[Math.Min(yDataToDisplay[0].Count, xToDisplay.Count)];
            for (int pointNumber = 0; pointNumber < pointsToDisplay.Length; pointNumber++)
            {
                pointsToDisplay[pointNumber] = new PointF(xToDisplay[pointNumber], yDataToDisplay[0][pointNumber]);
            }
            return pointsToDisplay;
        }

        /// <summary>
        /// Scales acceleration data to match chosen range
        /// </summary>
        private List<List<float>> ScaleToChosenRange(List<List<float>> yValues, MotionSensorDataTypes dataType)
        {
            // Builds new lists for the results and leaves the input lists as they were.
            List<List<float>> yScaled = new List<List<float>>(yValues.Count);
            // Stays 1 for a type not in the switch, so its values pass through unscaled.
            float scalingValue = 1;

            switch (dataType)
            {
                case MotionSensorDataTypes.Accelerometer:
                    scalingValue = AccelerometerScale;
                    break;
                case MotionSensorDataTypes.Gyroscope:
                    scalingValue = GyroscopeScale;
                    break;
                case MotionSensorDataTypes.Magnetometer:
                    scalingValue = MagnetometerScale;
                    break;
            }

            for (int vector = 0; vector < yValues.Count; vector++) //0 = x, 1 = y, 2 = z
            {
                yScaled.Add(new List<float>());

                float[] tempYValues = new float[yValues[vector].Count];

                for (int pointNumber = 0; pointNumber < tempYValues.Length; pointNumber++)
                {
                    // Divides rather than multiplies, so a scale of 2 turns 9.8 into 4.9. Under
                    // float rules, a scale of 0 gives infinity or NaN rather than an exception.
                    tempYValues[pointNumber] = yValues[vector][pointNumber] * 1f / scalingValue;
                }

                yScaled[vector].AddRange(tempYValues.ToList());
            }

            return yScaled;
        }

        /// <summary>
        /// The three zoom methods forward a sub-plot's mouse events to the base viewer's handlers.
        /// e.Location is relative to the sub-plot box that raised the event, not to MainView.
        /// </summary>
        internal void OnMouseDownZoom(object sender, MouseEventArgs e)
        {
            MainView_MouseDown(sender, e);
        }

        internal void OnMouseMoveZoom(object sender, MouseEventArgs e)
        {
            MainView_MouseMove(sender, e);
        }

        internal void OnMouseUpZoom(object sender, MouseEventArgs e)
        {
            MainView_MouseUp(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, and the base class then
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets defaults, some of which the constructor overrides afterwards, such as Text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "MotionSensorViewer";
        }

        /// <summary>
        /// Represents one sensor row: a plot box in the main table and an axis box in the Y table,
        /// both added during construction, plus the points drawn in the plot.
        /// </summary>
        protected class MotionSensorDataSingleType
        {
            /// <summary>
            /// Backing field, written only through MaximumValue so the axis updates with it.
            /// </summary>
            float maximumValue;
            /// <summary>
            /// Fixed tick count passed to YAxisValues.
            /// </summary>
            const int numberOfYTicks = 3;
            /// <summary>
            /// Null until SetData is first called; painting draws only the background, zero line
            /// and gridlines while it is null.
            /// </summary>
            internal List<PointF[]> DataToPlot { get; private set; }
            int NumberOfDecimalsToDisplayY { get; set; }
            internal PictureBox LegendView { get; set; }
            public float MaximumValue
            {
                get => maximumValue;
                // Each assignment recomputes the ticks and repaints the axis box. YAxisViewType
                // must therefore exist before the first assignment, which the constructor ensures
                // by calling InitializeYView earlier.
                set
                {
                    maximumValue = value;
                    SetUpYAxis();
                    YAxisViewType.Refresh();
                }
            }
            internal YAxisValues YAxisType { get; set; }
            /// <summary>
            /// Red, green and blue stand for x, y and z; the index matches the series order in
            /// DataToPlot and the legend labels.
            /// </summary>
            protected Color[] Colors { get; set; }
            internal ConstantValues.MotionSensor.MotionSensorDataTypes DataType { get; set; } //tells us which data is being depicted
            internal PictureBox MainViewType { get; set; }
            PictureBox YAxisViewType { get; set; }
            MotionSensorViewer MotionSensorView { get; set; }
            public MotionSensorDataSingleType(MotionSensorDataTypes dataType, MotionSensorViewer motionSensorView, float defaultRange)
            {
                DataType = dataType;
                MotionSensorView = motionSensorView;
                // Both boxes must exist before MaximumValue is set below, because its setter
                // repaints the axis box.
                InitializeMainView(motionSensorView.TableLayoutPanelMain);
                InitializeYView(motionSensorView.TableLayoutPanelY);

                // YAxisType is still null at this point, so SetUpYAxis does nothing through its
                // null-conditional call. The ticks are first computed by the SetUpYAxis call after
                // the decimals are set.
                MaximumValue = defaultRange;
                YAxisType = new YAxisValues(numberOfYTicks);
                Colors = new[] { Color.Red, Color.LawnGreen, Color.DodgerBlue };
                // Only the accelerometer row, or an unknown type, gets the X, Y, Z legend.
                // Gyroscope and magnetometer labels show whole numbers, while accelerometer labels
                // show two decimals.
                switch (dataType)
                {
                    case MotionSensorDataTypes.Gyroscope:
                    case MotionSensorDataTypes.Magnetometer:
                        NumberOfDecimalsToDisplayY = 0;
                        break;
                    case MotionSensorDataTypes.Accelerometer:
                    default:
                        SetUpLegendPBox();
                        MainViewType.Controls.Add(LegendView);
                        NumberOfDecimalsToDisplayY = 2;
                        break;
                }
                SetUpYAxis();

                //Event listeners for passing mouse events from a MS data type to the MS viewer
                MainViewType.MouseDown += MainViewType_MouseDown;
                MainViewType.MouseMove += MainViewType_MouseMove;
                MainViewType.MouseUp += MainViewType_MouseUp;
            }

            private void MainViewType_MouseUp(object sender, MouseEventArgs e)
            {
                MotionSensorView.OnMouseUpZoom(sender, e);
            }

            private void MainViewType_MouseMove(object sender, MouseEventArgs e)
            {
                MotionSensorView.OnMouseMoveZoom(sender, e);
            }

            private void MainViewType_MouseDown(object sender, MouseEventArgs e)
            {
                MotionSensorView.OnMouseDownZoom(sender, e);
            }

            /// <summary>
            /// Sets DataToPlotList
            /// </summary>
            /// <param name="data">The data (such as from the .bin file)</param>
            public void SetData(List<PointF[]> data)
            {
                // Keeps the given list reference, which is drawn on the next paint.
                DataToPlot = data;
            }

            private void InitializeYView(TableLayoutPanel tlpYAxis)
            {
                YAxisViewType = new PictureBox();

                YAxisViewType.Dock = DockStyle.Fill;
                // Accelerometer and gyroscope axis boxes keep a 2-pixel bottom gap like the plot
                // boxes, while the magnetometer box has none.
                switch (DataType)
                {
                    case MotionSensorDataTypes.Accelerometer:
                    case MotionSensorDataTypes.Gyroscope:
                        YAxisViewType.Margin = new Padding(1, 0, 0, 2);
                        break;
                    case MotionSensorDataTypes.Magnetometer:
                        YAxisViewType.Margin = new Padding(1, 0, 0, 0);
                        break;
                }
                YAxisViewType.Paint += YAxisViewType_Paint;

                tlpYAxis.Controls.Add(YAxisViewType);
            }

            private void InitializeMainView(TableLayoutPanel tlpMain)
            {
                MainViewType = new PictureBox();
                MainViewType.Dock = DockStyle.Fill;
                MainViewType.Margin = new Padding(1, 0, 0, 2);
                MainViewType.Paint += MainViewType_Paint;
                tlpMain.Controls.Add(MainViewType);
            }

            /// <summary>
            /// Paint event: paints Y axis
            /// </summary>
            private void YAxisViewType_Paint(object sender, PaintEventArgs e)
            {
                // Draws the ticks from YAxisType first, then the unit label at the left edge,
                // centred vertically, with a label size of 6.
                AxisDrawing.DrawYAxis(YAxisType, YAxisViewType.Width, YAxisViewType.Height, e,
                    false, 0);
                float labelSize = 6;
                string yLabelUnits = "";
                switch (DataType)
                {
                    case MotionSensorDataTypes.Accelerometer:
                        yLabelUnits = "m/s^2";
                        break;
                    case MotionSensorDataTypes.Gyroscope:
                        yLabelUnits = "deg/s";
                        break;
                    case MotionSensorDataTypes.Magnetometer:
                        yLabelUnits = "uT";
                        break;
                }
                using (var b = new SolidBrush(Color.White))
                {
                    AxisDrawing.DrawYLabel(e.Graphics, b, yLabelUnits, 0, YAxisViewType.Height / 2f, labelSize);
                }
            }

            /// <summary>
            /// Paint event: paints axis and data
            /// </summary>
            private void MainViewType_Paint(object sender, PaintEventArgs e)
            {
                // The background, zero line and gridlines are drawn before the null check, so a
                // plot with no data still shows them.
                PrePaint(e);
                var g = e.Graphics;
                if (DataToPlot == null)
                {
                    return;
                }
                using (var font = new SolidBrush(Color.White))
                {
                    string title;
                    switch (DataType)
                    {
                        case MotionSensorDataTypes.Gyroscope:
                            title = "Gyroscope";
                            break;
                        case MotionSensorDataTypes.Magnetometer:
                            title = "Magnetometer";
                            break;
                        case MotionSensorDataTypes.Accelerometer:
                        default:
                            title = "Accelerometer";
                            break;
                    }
                    // Right-aligns the title by measuring its width in the default control font.
                    var length = g.MeasureString(title, Control.DefaultFont).Width;
                    g.DrawString(title, Control.DefaultFont, font, new PointF(MainViewType.Width - length, 0));
                }
                // Draws one line per series in its matching colour. Colors has three entries, so a
                // fourth series would index past it.
                for (int i = 0; i < DataToPlot.Count; i++)
                {
                    using (var pen = new Pen(Colors[i]))
                    {
                        g.DrawLines(pen, DataToPlot[i]);
                    }
                }

                //Draw white rectangle that user drew (for zooming)
                if (MotionSensorView.DrawRectangle)
                {
                    // The viewer's Rectangle is drawn in every sub-plot, each time in that
                    // sub-plot's own coordinates.
                    using (var pen = new Pen(Color.White))
                    {
                        g.DrawRectangle(pen, MotionSensorView.Rectangle);
                    }
                }
            }

            public void SetUpYAxis() {
                // The null-conditional skips the update while the constructor is still running and
                // YAxisType has not been created.
                YAxisType?.UpdateYAxis(MaximumValue, YAxisViewType.Width, YAxisViewType.Height,
                    NumberOfDecimalsToDisplayY);
            }

            private void SetUpLegendPBox()
            {
                // Fixed size, anchored at the top-left inside the accelerometer plot box.
                LegendView = new PictureBox
                {
                    Width = 40, //this is dependent on the font
                    Height = 45, //this is dependent on the font
                    Location = new Point(5, 0),
                    SizeMode = PictureBoxSizeMode.Normal,
                    Anchor = AnchorStyles.Left | AnchorStyles.Top
                };
                LegendView.Paint += LegendView_Paint;
            }

            private void LegendView_Paint(object sender, PaintEventArgs e)
            {
                string[] labels = { "X", "Y", "Z" };
                // Labels pair with Colors by index: X is red, Y is green and Z is blue.
                Legend.PaintLegend(e, Colors, LegendView.Size, labels);
            }

            /// <summary>
            /// Draws the x and y axes as pictures over the data
            /// </summary>
            /// <param name="e"></param>
            void PrePaint(PaintEventArgs e)
            {
                var g = e.Graphics;

                // Clears to black on each paint; everything else in the plot is drawn over it.
                g.Clear(Color.Black);
                using (var zeroLine = new Pen(Color.LightGray))
                {
                    // Draws a reference line at half the plot's height.
                    var zeroLineY = MainViewType.Height / 2f;
                    g.DrawLine(zeroLine, new PointF(0, zeroLineY)
                        , new PointF(MainViewType.Width, zeroLineY));
                }

                using (Pen pen = new Pen(Color.White))
                {
                    // Gridlines follow the shared x-axis ticks, so every row draws its vertical
                    // lines at the same x positions as the axis below.
                    if (MotionSensorView.Gridlines)
                    {
                        for (int i = 0; i < MotionSensorView.XAxis.TickLocationsTop.Count; i++)
                        {
                            var x = MotionSensorView.XAxis.TickLocationsTop[i].X;
                            g.DrawLine(pen, new PointF(x, 0), new PointF(x, MainViewType.Height));
                        }
                    }
                }
            }
        }
    }

}

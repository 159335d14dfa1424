using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FileViewer.ViewerTools;

namespace FileViewer.Views
{
    public partial class MultipleMagnetometerView : ViewerClass, IMultipleMagnetometerView
    {
        /// <summary>
        /// Number of sensors to plot
        /// </summary>
        private int NumberOfSensors { get; set; }


        /// -----------------------------------------------------
        /// Main View object and
        /// -----------------------------------------------------
        internal TableLayoutPanel TableLayoutPanelMain { get; set; }
        private TableLayoutPanel TableLayoutPanelY { get; set; }


        public decimal[] ViewRange { get; set; }

        /// <summary>
        /// Multiplier used only in the Y label, so a MaximumValue of 1 is shown as +/-1200uT.
        /// </summary>
        private const int maxValue = 1200;

        /// <summary>
        /// Single motion sensor data. List: Sensor > XYZ > values in sensor.
        /// </summary>
        internal List<List<List<float>>> RawMotionSensorData { get; private set; }
        private MultipleMagnetometerSensor[] MultipleMagnetometerSingleSensor { get; set; }

        private int nullPoints { get; set; }


        /// <summary>
        /// Multiple Magnetometer View Constructor
        /// </summary>
        public MultipleMagnetometerView()
        {
            InitializeComponent();
            // One view range per sensor, and these must exist before the sensors are built below.
            ViewRange = new decimal[] { 1, 1, 1};
            Name = "Multiple Magnetometer data";
            Text = "Multiple Magnetometer";
            Icon = FileViewer.Properties.Resources.dtsymbol3_rNd_icon;

            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;

            
            NumberOfSensors = 3;
            
            TableLayoutPanelMain = new TableLayoutPanel();
            TableLayoutPanelY = new TableLayoutPanel();

            MainView.Controls.Add(TableLayoutPanelMain);
            YAxisView.Controls.Add(TableLayoutPanelY);

            TableLayoutPanelMain.Dock = DockStyle.Fill;
            TableLayoutPanelY.Dock = DockStyle.Fill;

            TableLayoutPanelMain.BackColor = Color.White;
            TableLayoutPanelY.BackColor = Color.White;

            for (int i = 0; i < NumberOfSensors; i++)
            {
                // Rows are split evenly, so each of the three sensors takes a third of the height.
                TableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / NumberOfSensors));
                TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / NumberOfSensors));
            }

            ///Makes a PictureBox that will be placed in the y axis panel that will act as a filler
            var fillerPictureBox = new PictureBox();
            fillerPictureBox.BackColor = Color.Black;
            fillerPictureBox.Dock = DockStyle.Fill;
            fillerPictureBox.Height = XAxisView.Height;
            fillerPictureBox.Margin = new Padding(1, 2, 0, 0); 

            fillerPictureBox.Paint += YAxisView_Paint;

            // Extra absolute row under the sensor Y axes that holds the filler box carrying the
            // "time (s)" label, aligned with the X axis strip.
            TableLayoutPanelY.RowStyles.Add(new RowStyle(SizeType.Absolute, TableLayoutPanelY.Height - TableLayoutPanelMain.Height));
            // Each sensor adds its own main and Y picture boxes to the table panels, so these are
            // created after the row styles and before the filler box is added last.
            MultipleMagnetometerSingleSensor = new MultipleMagnetometerSensor[3];
            
            for (int i = 0; i < MultipleMagnetometerSingleSensor.Length; i++)
            {
                MultipleMagnetometerSingleSensor[i] = new MultipleMagnetometerSensor(
                    i, this, (float)ViewRange[i]);
            }
            YAxisView.Refresh();

            // The filler must be the last control in TableLayoutPanelY, because UpdateYAxis and
            // YAxisView_Paint find it by taking the last index.
            TableLayoutPanelY.Controls.Add(fillerPictureBox);
        }


        /// <summary>
        /// Paints the main view OO style
        /// </summary>
        /// <param name="sender">sender of the PaintEvent</param>
        /// <param name="e">Object that do all the drawning</param>
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            ((PictureBox)sender).BackColor = Color.Black;
        }

        /// <summary>
        /// Updates the Y axis for one of the motion sensors
        /// </summary>
        public void UpdateYAxis()
        {
            TableLayoutPanelY.Controls[TableLayoutPanelY.Controls.Count - 1].Refresh();
            for (int controlIndex = 0; controlIndex < MultipleMagnetometerSingleSensor.Length; controlIndex++)
            {
                MultipleMagnetometerSingleSensor[controlIndex].UpdateYAxis();
            }
        }

        /// <summary>
        /// Updates the Data that we are going to plot to the screen based on num
        /// </summary>
        /// <param name="multipleMagnetometerData">Magnetometer data lines to display on the screen</param>
        /// <param name="nullPoints">Number of null points to display before the data</param>
        public void UpdateDataInView(List< List<List<float>>> multipleMagnetometerData, int nullPoints)
        {
            // nullPoints is kept so a later range change can reprocess the same data with the same
            // offset.
            this.nullPoints = nullPoints;
            RawMotionSensorData = new List<List<List<float>>>();

            // Exactly three sensors with three axes each are expected; shorter input lists will
            // throw.
            for (int sensorIndex = 0; sensorIndex < 3; sensorIndex++)
            {
                var singleSensorView = MultipleMagnetometerSingleSensor[sensorIndex];

                RawMotionSensorData.Add(multipleMagnetometerData[sensorIndex]);

                var processedSensorXYZ = new List<PointF[]>();

                for (int xyz = 0; xyz < 3; xyz++)
                {
                    processedSensorXYZ.Add(
                        ProcessDataForView(
                        RawMotionSensorData[sensorIndex][xyz].ToArray(),
                        sensorIndex,
                        nullPoints,
                     singleSensorView.MainView.Height));
                }

                singleSensorView.SetData(processedSensorXYZ);
            }

            MainView.Refresh();
        }

        public PointF[] ProcessDataForView(float[] dataToDisplay, int sensorIndex, int numberOfNullPoints, int heightOfView)
        {
            /// X values for each of the points. Every channel has the same amount of points but each point value is different
            List<int> xValues = PlotScaling.DownsampleXData(TableLayoutPanelMain.Width, numberOfNullPoints, dataToDisplay.Length);
            // A null array is returned when there are no X positions; the sensor paint code skips
            // null traces.
            if (xValues.Count == 0)
            {
                return null;
            }

            List<List<float>> downsampledData =
                PlotScaling.DownsampleYData(
                    TableLayoutPanelMain.Width,
                    new List<float[]>() { dataToDisplay },
                    dataToDisplay.Length);

            List<List<float>> scaledData = PlotScaling.ScaleYData(
                ScaleToChosenRange(downsampledData, sensorIndex),
                heightOfView);

            // The point count is the shorter of the X positions and the downsampled samples, so a
            // length mismatch trims rather than fails.
            PointF[] points = new PointF[Math.Min(scaledData[0].Count, xValues.Count)];

            /// Fills in list of points for one direction
            for (int pointIndex = 0; pointIndex < points.Length; pointIndex++)
            {
                /// The  data has been downsamled in an OOD fashion to prevent normalized overload
                points[pointIndex] = new PointF(xValues[pointIndex], scaledData[0][pointIndex]);
            }
            return points;
        }

        /// <summary>
        /// Scales data to fit the yBounds of the view.
        /// </summary>
        /// <param name="yValues">List of Points contains values to be scaled.</param>
        /// <param name="sensorIndex">Boundry constant for scaling is present in one of controled pictureBoxes</param>
        private List<List<float>> ScaleToChosenRange(List<List<float>> yValues, int sensorIndex)
        {
            /// So that we don't preserve the pointer of the copy
            List<List<float>> newScaledData = new List<List<float>>(yValues.Count);

            // This local shadows the class constant maxValue, so the divisor here is the sensor's
            // chosen range and not 1200.
            float maxValue = MultipleMagnetometerSingleSensor[sensorIndex].MaximumValue;

            for (int xyz = 0; xyz < yValues.Count; xyz++)
            {
                newScaledData.Add(new List<float>());
                float[] temp = new float[yValues[xyz].Count];

                for (int pointIndex = 0; pointIndex < temp.Length; pointIndex++)
                {
                    // A sample equal to the sensor's MaximumValue scales to 1, the full half
                    // height of the view.
                    temp[pointIndex] = yValues[xyz][pointIndex] * 1f / maxValue;
                }

                newScaledData[xyz].AddRange(temp.ToList());
            }

            return newScaledData;
        }

        /// <summary>
        /// Paints the x axis OO style
        /// </summary>
        /// <param name="sender">sender of the PaintEvent</param>
        /// <param name="e">Object that do all the drawning</param>
        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        public override void Form_OnResize(object sender, EventArgs e)
        {
            OnFormResize?.Invoke(this, new EventArgs());
        }

        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            /// Only call once to draw the text at the axis
            AxisDrawing.DrawXUnitLabels(e.Graphics, TableLayoutPanelY.Controls[TableLayoutPanelY.Controls.Count - 1].Size, 0, "time (s)");
        }



        /// <summary>
        /// Changing the range sets MaximumValue, which updates and repaints the Y axis, then
        /// rebuilds all three traces from the stored raw data. UpdateDataInView must have run
        /// first, or RawMotionSensorData is null.
        /// </summary>
        public void ScalePointsToViewRange(int sensorIdx, decimal newRange)
        {
            var sensor = MultipleMagnetometerSingleSensor[sensorIdx];
            sensor.MaximumValue = (float)newRange;

            var processedSensorXYZ = new List<PointF[]>();

            for (int xyz = 0; xyz < 3; xyz++)
            {
                processedSensorXYZ.Add(
                    ProcessDataForView(
                    RawMotionSensorData[sensorIdx][xyz].ToArray(),
                    sensorIdx,
                    nullPoints,
                 sensor.MainView.Height));
            }

            sensor.SetData(processedSensorXYZ);

            sensor.MainView.Refresh();
        }



        // Each sensor must have own X axis because there are 3 muli mags but they should
        // have the same Y range
        public class MultipleMagnetometerSensor
        {
            #region Private variables
            private float maximumValue;
            private const int numberOfYTicks = 5;

            private int sensorIndex;
            #endregion

            #region Properties

            internal List<PointF[]> DataToPlot { get; private set; }
            private int NumberOfDecimalsToDisplayY { get; set; }
            internal PictureBox LegendView { get; set; }


            /// <summary>
            /// Property for the maximum value of a MagnetometerSensor view.
            /// </summary>
            public float MaximumValue 
            { 
                get
                {
                    return maximumValue;
                }
                // Setting the value refreshes the axis at once, so the Y view must already exist;
                // the constructor builds the views before setting this.
                set
                {
                    maximumValue = value;
                    UpdateYAxis();
                    YAxisView.Refresh();
                }
            }
            internal YAxisValues YAxis { get; set; }
            protected Color[] Colors { get; set; }

            internal PictureBox MainView { get; set; }
            private PictureBox YAxisView { get; set; }
            private MultipleMagnetometerView MultipleMagnetometerView { get; set; }
            
            #endregion

            #region Methods
            public MultipleMagnetometerSensor(int sensorIndex, MultipleMagnetometerView multipleMagnetometerView, float defaultRange)
            {
                this.sensorIndex = sensorIndex;

                MultipleMagnetometerView = multipleMagnetometerView;
                
                InitializeMainView(multipleMagnetometerView.TableLayoutPanelMain);
                InitializeYView(multipleMagnetometerView.TableLayoutPanelY, sensorIndex);

                // YAxis is still null here, so the UpdateYAxis call inside the setter does nothing
                // until YAxis is created on the next line.
                MaximumValue = defaultRange;
                YAxis = new YAxisValues(numberOfYTicks);

                // This may need to be configurable in future
                Colors = new[] { Color.Red, Color.LawnGreen, Color.DodgerBlue};
                SetUpLegendPBox();
                MainView.Controls.Add(LegendView);

                NumberOfDecimalsToDisplayY = 2;

                // This second call is the one that actually lays out the ticks once YAxis and the
                // decimal count are set.
                UpdateYAxis();
            }

            private void InitializeYView(TableLayoutPanel tlpY, int sensorIndex)
            {

            YAxisView = new PictureBox();
            YAxisView.Dock = DockStyle.Fill;
            // Only sensors after the first get a bottom margin here, while the filler gets its own
            // margin.
            if (sensorIndex > 0)
            {
                YAxisView.Margin = new Padding(1, 0, 0, 2);
                }
            
            YAxisView.Paint += YAxisView_Paint;
            tlpY.Controls.Add(YAxisView);
            }

            /// <summary>
            /// Writes the string respresntation of the channel and the amplitude corresponding to the Y axis 
            /// </summary>
            /// <param name="sender">sender of the call</param>
            /// <param name="e">Event args</param>
            private void YAxisView_Paint(object sender, PaintEventArgs e)
            {
                PictureBox pictureBox = (PictureBox)sender;
                pictureBox.BackColor = Color.Black;

                float fontSize = 6f;
                // The label shows the range times 1200; for example, a range of 0.5 reads
                // +/-600uT.
                string label = "+/-" + (MultipleMagnetometerView.maxValue * maximumValue).ToString() + "uT";

                AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e);

                using (var solidBrush = new SolidBrush(Color.White))
                {
                    AxisDrawing.DrawYLabel(e.Graphics, solidBrush, label, 0, pictureBox.Height / 2f, fontSize);
                }
            }

            /// <summary>
            /// Updates the Y axis for one of the motion sensors
            /// </summary>
            public void UpdateYAxis()
            {
                
                // The null check covers the call made through the MaximumValue setter before YAxis
                // exists.
                YAxis?.UpdateYAxis(MaximumValue, YAxisView.Width, YAxisView.Height, NumberOfDecimalsToDisplayY);
            }

            private void SetUpLegendPBox()
            {
                LegendView = new PictureBox();
                LegendView.Width = 40;
                LegendView.Height = 45;
                LegendView.Location = new Point(5, 0);
                LegendView.SizeMode = PictureBoxSizeMode.Normal;
                LegendView.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                LegendView.Paint += LegendView_Paint;
            }

            private void LegendView_Paint(object sender, PaintEventArgs e)
            {
                string[] labels = new[] { "X", "Y", "Z" };
                Legend.PaintLegend(e, Colors, LegendView.Size, labels);
            }

            public void SetData(List<PointF[]> data)
            {
                DataToPlot = data;
            }

            private void InitializeMainView(TableLayoutPanel tplMain)
            {
                MainView = new PictureBox();
                MainView.Dock = DockStyle.Fill;

                MainView.Margin = new Padding(1, 0, 0, 2);

                MainView.Paint += MainView_Paint;
                // The sensor plots cover the view's main plot, so they hand their mouse events to
                // its drag zoom, as the motion sensor plots do.
                MainView.MouseDown += (sender, e) => MultipleMagnetometerView.MainView_MouseDown(sender, e);
                MainView.MouseMove += (sender, e) => MultipleMagnetometerView.MainView_MouseMove(sender, e);
                MainView.MouseUp += (sender, e) => MultipleMagnetometerView.MainView_MouseUp(sender, e);
                tplMain.Controls.Add(MainView);
            }

            private void MainView_Paint(object sender, PaintEventArgs e)
            {
                PrePaint(e);

                var g = e.Graphics;

                if (DataToPlot == null)
                {
                    return;
                }

                using (SolidBrush brush = new SolidBrush(Color.White))
                {
                    string idxString = "Sensor " + sensorIndex.ToString();
                    float strWidth = g.MeasureString(idxString, Control.DefaultFont).Width;
                    g.DrawString(idxString, Control.DefaultFont, brush, new PointF(MainView.Width - strWidth, 0));
                }

                for (int i = 0; i < DataToPlot.Count; i++)
                {
                    if (DataToPlot[i] != null)
                    {
                        // Trace i takes colour i, so X, Y and Z map to red, green and blue,
                        // matching the legend order.
                        using (Pen p = new Pen(Colors[i]))
                        {
                            e.Graphics.DrawLines(p, DataToPlot[i]);
                        }
                    }
                }
            }


            private void PrePaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.Clear(Color.Black);

                using (Pen p = new Pen(Color.LightGray))
                {
                    // The zero line is drawn at mid height because the scaled data is symmetric
                    // around zero.
                    float zeroOrigin = MainView.Height / 2f;
                    g.DrawLine(p, new PointF(0, zeroOrigin), new PointF(MainView.Width, zeroOrigin));
                    
                }

                using (Pen p = new Pen(Color.White))
                {
                    if (MultipleMagnetometerView.Gridlines)
                    {
                        for (int i = 0; i < MultipleMagnetometerView.XAxis.TickLocationsTop.Count; i++)
                        {
                            ///Vertical lines 
                            float xCoord = MultipleMagnetometerView.XAxis.TickLocationsTop[i].X;
                            g.DrawLine(p, new PointF(xCoord, 0), new PointF(xCoord, MainView.Height));
                        }
                    }
                }
            }

            #endregion
        }
    }
}

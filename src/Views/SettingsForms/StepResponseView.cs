using FileViewer.ViewerTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{
    /// <summary>
    /// Builds the step response tab: a black plot area with grid lines, an x axis strip below, a y
    /// axis strip on the left and a legend in the top right corner of the plot.
    /// </summary>
    internal class StepResponseView : IViewerClass
    {
        private FilterPlotPreview FilterPlotPreview;
        public PictureBox XAxisView { get; set; }
        public PictureBox YAxisView { get; set; }
        public PictureBox MainView { get; set; }
        public PictureBox LegendView { get; set; }
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }
        private PointF[] InputPointsToPlot { get; set; }
        private PointF[] OutputPointsToPlot { get; set; }
        private readonly Color InputColor = Color.Red;
        private readonly Color OutputColor = Color.GreenYellow;

        public StepResponseView(FilterPlotPreview filterPlotView)
        {
            this.FilterPlotPreview = filterPlotView;
            this.MainView = new PictureBox();
            this.MainView.Dock = DockStyle.Fill;
            // The plot box is added before the two axis boxes; since docking takes controls in
            // reverse order of addition, the Fill box then takes only the space the Bottom and
            // Left strips leave over.
            this.FilterPlotPreview.tab_StepResponse.Controls.Add(this.MainView);

            this.XAxisView = new PictureBox();
            this.XAxisView.Height = 30;
            this.XAxisView.Dock = DockStyle.Bottom;
            this.FilterPlotPreview.tab_StepResponse.Controls.Add(this.XAxisView);

            this.YAxisView = new PictureBox();
            this.YAxisView.Width = 50;
            this.YAxisView.Dock = DockStyle.Left;
            this.FilterPlotPreview.tab_StepResponse.Controls.Add(this.YAxisView);

            this.LegendView = new PictureBox();
            this.LegendView.Width = 55;
            this.LegendView.Height = 30;
            // MainView has not been laid out yet, so this position comes from its default width;
            // the Top and Right anchor then keeps the legend against the right edge as the plot
            // resizes.
            this.LegendView.Location = new Point(this.MainView.Width - this.LegendView.Width, 0);
            this.LegendView.SizeMode = PictureBoxSizeMode.Normal;
            this.LegendView.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            // The legend is a child of the plot box, so it is drawn over the signal lines rather
            // than beside them.
            this.MainView.Controls.Add(this.LegendView);

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            this.MainView.Paint += new System.Windows.Forms.PaintEventHandler(MainView_Paint);
            this.XAxisView.Paint += new System.Windows.Forms.PaintEventHandler(XAxisView_Paint);
            this.YAxisView.Paint += new System.Windows.Forms.PaintEventHandler(YAxisView_Paint);
            this.LegendView.Paint += new System.Windows.Forms.PaintEventHandler(LegendView_Paint);
            // Only the plot box's resize triggers recomputation; the points are built for its
            // width and height, so they must be rebuilt whenever it changes size.
            this.MainView.SizeChanged += new System.EventHandler(ResizeForm);
        }

        private void UnsubscribeToEvents()
        {
            // Removing a newly created delegate works because delegate equality compares the
            // target and method, not the instance.
            this.MainView.Paint -= new System.Windows.Forms.PaintEventHandler(MainView_Paint);
            this.XAxisView.Paint -= new System.Windows.Forms.PaintEventHandler(XAxisView_Paint);
            this.YAxisView.Paint -= new System.Windows.Forms.PaintEventHandler(YAxisView_Paint);
            this.LegendView.Paint -= new System.Windows.Forms.PaintEventHandler(LegendView_Paint);
            this.MainView.SizeChanged -= new System.EventHandler(ResizeForm);
        }

        public void Dispose()
        {
            UnsubscribeToEvents();
            this.MainView.Dispose();
            this.YAxisView.Dispose();
            this.XAxisView.Dispose();
            this.LegendView.Dispose();
        }

        /// <summary>
        /// Checks if the form is minimized and resize according to the objects
        /// current size
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ResizeForm(object sender, EventArgs e)
        {
            // A zero axis width is taken as the minimized state; downsampling to zero pixels would
            // divide by zero when working out points per pixel.
            if (this.XAxisView.Width == 0)
            {
                // do not process - the form is minimized
                return;
            }
            // Every resize rescales the signals and rebuilds both axes, so paint handlers always
            // read values that match the current sizes.
            ProcessStepData(FilterPlotPreview.InputSignal, FilterPlotPreview.OutputSignal,
                FilterPlotPreview.MaxIndexToDisplay, FilterPlotPreview.FilterToPreview.SampleRate);
        }

        /// <summary>
        /// Paints the legend displayed on the portion of the MainView in StepPlotView 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LegendView_Paint(object sender, PaintEventArgs e)
        {
            Color[] colors = { InputColor, OutputColor };
            string[] labels = { "Input", "Output" };

            Legend.PaintLegend(e, colors, LegendView.Size, labels);
        }

        /// <summary>
        /// Draws the grid lines and the input and output signals
        /// </summary>
        /// <param name="sender"> Window object being drawn on</param>
        /// <param name="e"> Object containing graphics to be drawn</param>
        public void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            using (Pen pen = new Pen(Color.Gray))
            {
                // Vertical grid lines reuse the x tick positions, which are computed for the x
                // axis strip width; that matches the plot only while both share a width.
                for (int i = 0; i < XAxis.TickLocationsTop.Count; i++)
                {
                    int x = (int)Math.Round(XAxis.TickLocationsTop[i].X);
                    g.DrawLine(pen, new Point(x, 0), new Point(x, MainView.Height));
                }

                for (int i = 0; i < YAxis.yAxisTickLocations.Count; i++)
                {
                    int y = (int)Math.Round(YAxis.yAxisTickLocations[i]);
                    g.DrawLine(pen, new Point(0, y), new Point(MainView.Width, y));
                }
            }

            // DrawLines needs at least two points, which the downsampling guarantees by padding a
            // single sample.
            using (Pen pen = new Pen(InputColor))
            {
                g.DrawLines(pen, InputPointsToPlot);
            }

            using (Pen pen = new Pen(OutputColor))
            {
                g.DrawLines(pen, OutputPointsToPlot);
            }
        }

        /// <summary>
        /// Paints the data points of the XAxis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);

            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        /// <summary>
        /// Paints the data points of the YAxis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            AxisDrawing.DrawYBorder(g, YAxisView.Size);
            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, false, XAxisView.Height);
            AxisDrawing.DrawYUnitLabel(g, YAxisView.Size, XAxisView.Height, "value");
            AxisDrawing.DrawXUnitLabels(g, YAxisView.Size, XAxisView.Height, "time(ms)");
        }

        /// <summary>
        /// Scales the input and the output signals for plotting and sets up plot axes
        /// </summary>
        /// <param name="inputSignal"> Input signal for step response</param>
        /// <param name="outputSignal"> Output signal for step response</param>
        /// <param name="maxIndexToDisplay"> End of the signal to display</param>
        /// <param name="samplingFrequency"> Sampling frequency of the signal</param>
        internal void ProcessStepData(double[] inputSignal, double[] outputSignal, int maxIndexToDisplay,
            double samplingFrequency)
        {
            // Input impulse starts with zeroes followed by the actual value of the response
            int minIndexWithoutZeroValuesPreceding =
                Array.FindIndex(inputSignal, IsNonZero) - 1;

            // Both signals are cut with the same start and length so their samples stay aligned in
            // time. Example: first positive at 10 and maxIndexToDisplay 200 gives start 9 and
            // length 191.
            double[] inputSignalToPlot =
                inputSignal.SubArray(minIndexWithoutZeroValuesPreceding,
                maxIndexToDisplay - minIndexWithoutZeroValuesPreceding);

            double[] outputSignalToPlot =
                outputSignal.SubArray(minIndexWithoutZeroValuesPreceding,
                maxIndexToDisplay - minIndexWithoutZeroValuesPreceding);

            // Y limits come from both signals together, so input and output share one vertical
            // scale.
            Tuple<double, double> maxMinValue = SetYStepAxis(inputSignalToPlot, outputSignalToPlot);
            SetXStepAxis(samplingFrequency, maxIndexToDisplay, minIndexWithoutZeroValuesPreceding);

            // X pixel positions are computed once and used for both signals; this holds because
            // both cut signals have the same length.
            List<int> xValuesOfInput =
                PlotScaling.DownsampleXData(MainView.Width, 0, inputSignalToPlot.Length);

            float[] inputSignalToDownsample = Array.ConvertAll(inputSignalToPlot, x => (float)x);
            float[] outputSignalToDownsample = Array.ConvertAll(outputSignalToPlot, x => (float)x);

            List<List<float>> min_MaxPairOfInput
                = PlotScaling.DownsampleYData(MainView.Width,
                new List<float[]>() { inputSignalToDownsample }, inputSignalToPlot.Length);
            List<List<float>> min_MaxPairOfOutput
                = PlotScaling.DownsampleYData(MainView.Width,
                new List<float[]>() { outputSignalToDownsample }, inputSignalToPlot.Length);

            // Item1 is the upper limit and Item2 the lower, matching ScaleYValue's argument order.
            double[] yValuesOfInput =
                Array.ConvertAll(min_MaxPairOfInput[0].ToArray(),
                x => ScaleYValue(x, maxMinValue.Item1, maxMinValue.Item2));

            double[] yValuesOfOutput =
                Array.ConvertAll(min_MaxPairOfOutput[0].ToArray(),
                x => ScaleYValue(x, maxMinValue.Item1, maxMinValue.Item2));

            InputPointsToPlot = ZipXYValues(xValuesOfInput, yValuesOfInput);
            OutputPointsToPlot = ZipXYValues(xValuesOfInput, yValuesOfOutput);
        }

        private double ScaleYValue(float value, double maxValue, double minValue)
        {
            // Screen y grows downward, so the upper limit maps to 0 and the lower limit to the
            // full height. Example: limits 1.5 and 0 on a 300 px plot put 0.75 at 150. Equal
            // limits divide by zero.
            return this.MainView.Height - ((value - minValue) / (maxValue - minValue) * this.MainView.Height);
        }

        /// <summary>
        /// Makes a set of points to be plot
        /// </summary>
        /// <param name="xValues"> X data points </param>
        /// <param name="yValues"> Y data points </param>
        /// <returns></returns>
        private PointF[] ZipXYValues(List<int> xValues, double[] yValues)
        {
            // The x list sets the point count; the y array must be at least as long.
            int numberOfPoints = xValues.Count;
            PointF[] points = new PointF[numberOfPoints];

            for (int i = 0; i < numberOfPoints; i++)
            {
                points[i] = new PointF(xValues[i], (float)yValues[i]);
            }
            return points;
        }

        /// <summary>
        /// Checks if the value in the parameter is positive
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsNonZero(double value)
        {
            return (value > 0);
        }

        /// <summary>
        /// Sets the x axis for the step plot
        /// </summary>
        /// <param name="samplingFrequency"> Sampling frequency of the signal</param>
        /// <param name="maxIndexToDisplay"> End of the signal to display</param>
        /// <param name="minIndexToDisplay"> Start of the signal to display</param>
        private void SetXStepAxis(double samplingFrequency, int maxIndexToDisplay, int minIndexToDisplay)
        {
            int XMaxInMs = FindXMaximumInMs(samplingFrequency, maxIndexToDisplay, minIndexToDisplay);

            // The axis spans the displayed sample range in milliseconds and is laid out on the x
            // axis strip's width.
            XAxis = new XAxisBasic(XMaxInMs);
            ((XAxisBasic)this.XAxis).UpdateXAxis(XMaxInMs, XAxisView.Width);
        }

        private int FindXMaximumInMs(double samplingFrequency, int maxIndexToDisplay, int minIndexToDisplay)
        {
            // Example: 191 samples at 1000 Hz gives 191 ms; the result is rounded to whole ms.
            return (int)Math.Round((double)(maxIndexToDisplay - minIndexToDisplay) / samplingFrequency * 1000.0);
        }

        /// <summary>
        /// Sets the y axis for the step plot
        /// </summary>
        /// <param name="inputSignalToPlot"> Data portion of the input signal to be displayed</param>
        /// <param name="outputSignalToPlot"> Data portion of the output signal to be displayed</param>
        private Tuple<double, double> SetYStepAxis(double[] inputSignalToPlot, double[] outputSignalToPlot)
        {
            int NoOfYTicks = 7;
            Tuple<double, double> MaxMinValue = FindYLimit(inputSignalToPlot, outputSignalToPlot);
            YAxis = new YAxisValues(NoOfYTicks);
            // With rounding step 2 the limits here are on half units, matching FindYLimit.
            const int roundingStep = 2;
            ((YAxisValues)this.YAxis).UpdateYAxis((float)MaxMinValue.Item1,
                YAxisView.Width, YAxisView.Height - XAxisView.Height, roundingStep, (float)MaxMinValue.Item2);
            return MaxMinValue;
        }

        private Tuple<double, double> FindYLimit(double[] inputSignalToPlot, double[] outputSignalToPlot)
        {
            double maxValueOfSignal = Math.Max(inputSignalToPlot.Max(), outputSignalToPlot.Max());
            // Zero is always inside the range, so the baseline stays on screen even when every
            // sample is positive.
            double minValueOfSignal = Math.Min(Math.Min(inputSignalToPlot.Min(), outputSignalToPlot.Min()), 0);

            const double roundingStep = 2.0;
            // Multiplying by 2 before rounding snaps the limits outward to the nearest 0.5.
            // Example: max 1.23 becomes 1.5, min -0.1 becomes -0.5.
            double upperLimit = Math.Ceiling(maxValueOfSignal * roundingStep) / roundingStep;
            double lowerLimit = Math.Floor(minValueOfSignal * roundingStep) / roundingStep;

            return new Tuple<double, double>(upperLimit, lowerLimit);
        }
    }
}

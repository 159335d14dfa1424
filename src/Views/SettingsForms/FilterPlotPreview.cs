/*
 * Plots a filter's step response and frequency response on two tabs of a preview window. The form
 * stores the filter and the given input and output signals, then builds a StepResponseView and a
 * FrequencyResponseView that place their picture boxes on its tab pages through a back reference.
 * InitializeGraphs asks each view to compute its plot data, then repaints. FrequencyResponseView
 * rebuilds everything from the filter whenever its main box changes size: a logarithmic frequency
 * scale, the filter's gain at each pixel column, both axes, and the pixel points its Paint
 * handlers draw.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using FileViewer.ViewerTools;
using FileViewer.Filters;

namespace FileViewer.Views.SettingsForms
{
    public partial class FilterPlotPreview : Form
    {
        internal readonly double[] InputSignal;
        internal readonly double[] OutputSignal;
        internal readonly int MaxIndexToDisplay;
        
        private StepResponseView StepResponse { get; set; }
        internal FrequencyResponseView FrequencyResponse { get; set; }

        private XAxis XAxis { get; set; }
        private YAxisValues YAxis { get; set; }

        internal Filter FilterToPreview { get; set; }

        /// <summary>
        /// InitializeComponent must run first so the tab pages exist, and the fields must be set
        /// before the views are built, because the views read FilterToPreview and the tab pages
        /// from this form.
        /// </summary>
        public FilterPlotPreview(Filter filter, double[] inputSignal, double[] outputSignal, int maxIndexToDisplay)
        {
            InitializeComponent();

            this.MaxIndexToDisplay = maxIndexToDisplay;
            this.InputSignal = inputSignal;
            this.OutputSignal = outputSignal;
            this.FilterToPreview = filter;

            this.StepResponse = new StepResponseView(this);
            this.FrequencyResponse = new FrequencyResponseView(this);

            InitializeGraphs();
        }

        public void InitializeGraphs()
        {
            // The step plot is built from the stored signals, cut at MaxIndexToDisplay and timed
            // with the filter's sample rate.
            StepResponse.ProcessStepData(InputSignal, OutputSignal, MaxIndexToDisplay, FilterToPreview.SampleRate);
            FrequencyResponse.ProcessFrequencyData();

            this.Refresh();
        }

        /// <summary>
        /// This hides Component.Dispose, so it runs only when called through a FilterPlotPreview
        /// reference. It releases the two views, then the form.
        /// </summary>
        public void Dispose()
        {
            StepResponse.Dispose();
            FrequencyResponse.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// Draws gain in dB against logarithmic frequency on the frequency tab. It keeps the arrays
    /// from the last ProcessFrequencyData call so the Paint handlers can draw them without
    /// recomputing.
    /// </summary>
    class FrequencyResponseView : IViewerClass
    {
        private FilterPlotPreview FilterPlotPreview { get; set; }

        public PictureBox XAxisView { get; set; }
        public PictureBox YAxisView { get; set; }
        public PictureBox MainView { get; set; }
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }

        private PointF[] PointsToPlot { get; set; }

        private double[] FrequencyResponseValues { get; set; }
        private double[] XLogValues { get; set; }

        public FrequencyResponseView(FilterPlotPreview filterPlotPreview)
        {
            this.FilterPlotPreview = filterPlotPreview;

            // -----------------------------------------
            // ADD VIEW ELEMENTS
            // -----------------------------------------
            this.MainView = new PictureBox();
            // The main box fills the tab, with a 30 px strip at the bottom for the X axis and a 50
            // px strip at the left for the Y axis.
            this.MainView.Dock = DockStyle.Fill;
            this.FilterPlotPreview.tab_FrequencyResponse.Controls.Add(this.MainView);

            this.XAxisView = new PictureBox();
            this.XAxisView.Dock = DockStyle.Bottom;
            this.XAxisView.Height = 30;
            this.FilterPlotPreview.tab_FrequencyResponse.Controls.Add(this.XAxisView);

            this.YAxisView = new PictureBox();
            this.YAxisView.Dock = DockStyle.Left;
            this.YAxisView.Width = 50;
            this.FilterPlotPreview.tab_FrequencyResponse.Controls.Add(this.YAxisView);

            // -----------------------------------------
            // SUBSCRIBE TO EVENTS
            // -----------------------------------------
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            this.MainView.Paint += MainView_Paint;
            this.XAxisView.Paint += XAxisView_Paint;
            this.YAxisView.Paint += YAxisView_Paint;
            // All plot arrays are sized to MainView.Width, so a size change has to rebuild them
            // before the next paint.
            this.MainView.SizeChanged += ResizeForm;
        }

        private void UnsubscribeToEvents()
        {
            this.MainView.Paint -= MainView_Paint;
            this.XAxisView.Paint -= XAxisView_Paint;
            this.YAxisView.Paint -= YAxisView_Paint;
            this.MainView.SizeChanged -= ResizeForm;
        }

        public void Dispose()
        {
            // Handlers are removed before the boxes are disposed, so no paint or resize reaches a
            // disposed box.
            UnsubscribeToEvents();
            this.MainView.Dispose();
            this.XAxisView.Dispose();
            this.YAxisView.Dispose();
        }

        public void ResizeForm(object sender, EventArgs e)
        {
            // A minimized window leaves too little room for a plot
            if (MainView.Width < 2) { return; }

            // The width check above keeps at least two columns, which BuildLogarithmicScaleX needs
            // because it divides by the column count minus one.
            ProcessFrequencyData();

            this.MainView.Refresh();
            this.XAxisView.Refresh();
            this.YAxisView.Refresh();
        }

        /// <summary>
        /// Runs in a set order: frequencies for each column, then the filter's response at those
        /// frequencies, then the axes, which read XLogValues, and last the pixel points, which read
        /// FrequencyResponseValues.
        /// </summary>
        public void ProcessFrequencyData()
        {
            Filter currentFilter = FilterPlotPreview.FilterToPreview;

            double[] xAxisScale = BuildLogarithmicScaleX(currentFilter.SampleRate);

            // The array holds one value per pixel column and is handed, with the log frequencies,
            // to the filter's GetFrequencyResponse.
            FrequencyResponseValues = new double[MainView.Width];
            currentFilter.GetFrequencyResponse(currentFilter.CutoffFrequency, currentFilter.Bandwidth, MainView.Width, FrequencyResponseValues, xAxisScale);

            var xPointValues = PlotScaling.DownsampleXData(MainView.Width, 0, FrequencyResponseValues.Length);

            // The gain axis is fixed from +12 dB down to -72 dB, an 84 dB span, whatever the
            // filter returns.
            var maxValue = 12;
            var minValue = -72;

            PrepareYAxis(maxValue, minValue);
            PrepareXAxis();

            // Gains are mapped to pixel rows with -72 dB at the bottom edge and +12 dB at the top.
            // Values outside the range land outside the box.
            var yPointValues = ScaleYValues(maxValue, minValue);

            PointsToPlot = ZipXYValues(xPointValues, yPointValues);
        }

        private PointF[] ZipXYValues(System.Collections.Generic.List<int> xValues, double[] yValues)
        {
            int pointsCount = xValues.Count;
            PointF[] points = new PointF[pointsCount];

            for (int currentPoint = 0; currentPoint < pointsCount; currentPoint++)
            {
                points[currentPoint] = new PointF(xValues[currentPoint], (float)yValues[currentPoint]);
            }

            return points;
        }

        private double[] ScaleYValues(int maxYValue, int minYValue)
        {
            int pointsCount = FrequencyResponseValues.Length;
            double[] values = new double[pointsCount];

            for (int currentPoint = 0; currentPoint < pointsCount; currentPoint++)
            {
                // For a box 400 px high, 0 dB gives 400 - (0 + 72) / 84 * 400 = 57.1, and -72 dB
                // gives 400.
                values[currentPoint] = MainView.Height - (FrequencyResponseValues[currentPoint] - minYValue) /
                                        (maxYValue - minYValue) * MainView.Height;
            }

            return values;
        }

        /// <summary>
        /// Specialized method for preparing the X axis
        /// </summary>
        private void PrepareXAxis()
        {
            // For a scale from 0.1 Hz to 10000 Hz, the exponents are -1 and 4, which gives 6
            // decade intervals.
            var maxExponent = (int)(Math.Floor(Math.Log10(XLogValues.Max())));
            var minExponent = (int)(Math.Floor(Math.Log10(XLogValues.Min())));
            var numIntervals = maxExponent - minExponent + 1;

            // The cast happens before the division, so a 44100 Hz rate gives 22050 by integer
            // division.
            XAxis = new XAxisBasic((int)FilterPlotPreview.FilterToPreview.SampleRate / 2);
            ((XAxisBasic)XAxis).SetXLogarithmicAxis(XLogValues, numIntervals);
        }

        /// <summary>
        /// Specialized method for preparing the Y axis
        /// </summary>
        private void PrepareYAxis(int maxYValue, int minYValue)
        {
            // The tick range is the Y strip's height less the X strip's height, so the 15 marks
            // span only the rows next to the main plot.
            var nMarks = 15;
            var offsetY = 0;

            YAxis = new YAxisValues(nMarks);
            ((YAxisValues)YAxis).UpdateYAxis(maxYValue, YAxisView.Width, YAxisView.Height - XAxisView.Height, offsetY, minYValue);
        }

        private double[] BuildLogarithmicScaleX(double sampleRate)
        {
            int pointsCount = MainView.Width;
            XLogValues = new double[pointsCount];

            double maxFreq = sampleRate / 2;

            // The lowest plotted frequency is about 0.1 Hz.
            double minOctave = 0.1f;

            for (int currentPoint = 0; currentPoint < pointsCount; currentPoint++)
            {
                // Each column is spaced evenly in log10 between 0.1 Hz and half the sample rate.
                // At 20000 Hz that spans 5 decades, so column 0 is 0.1 Hz, the middle column is
                // about 31.6 Hz and the last is 10000 Hz.
                XLogValues[currentPoint] = (minOctave * Math.Pow(10, (currentPoint / (pointsCount - 1.0)) * (Math.Log10(maxFreq) - Math.Log10(minOctave))));
            }

            return XLogValues;
        }
        #region Paint methods

        public void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            graphics.Clear(Color.Black);

            // -------------------------------------
            // GRIDLINES
            // -------------------------------------
            using (Pen whitePen = new Pen(Color.Gray))
            {
                // Vertical lines
                for (int current = 0; current < XAxis.TickLocationsTop.Count; current++)
                {
                    // Vertical gridlines sit at the X axis tick positions and horizontal ones at
                    // the Y tick rows; both are drawn before the curve so the curve stays on top.
                    int x = (int)Math.Round((XAxis.TickLocationsTop[current]).X);
                    graphics.DrawLine(whitePen, new Point(x, 0), new Point(x, this.MainView.Height));
                }

                // Horizontal lines
                for (int current = 0; current < YAxis.yAxisTickLocations.Count; current++)
                {
                    int y = (int)Math.Round(YAxis.yAxisTickLocations[current]);
                    graphics.DrawLine(whitePen, new Point(0, y), new Point(this.MainView.Width, y));
                }

            }

            // -------------------------------------
            // PLOT ACTUAL SIGNAL
            // -------------------------------------
            using (Pen whitePen = new Pen(Color.White))
            {
                // Joins the points from ProcessFrequencyData into one polyline.
                graphics.DrawLines(whitePen, this.PointsToPlot);
            }

        }

        public void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        public void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.Clear(Color.Black);

            AxisDrawing.DrawYBorder(graphics, YAxisView.Size);
            // The X strip's height is passed so the Y labels line up with the main plot and not
            // with the corner beside the X axis.
            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, true, XAxisView.Height);
            AxisDrawing.DrawXUnitLabels(graphics, YAxisView.Size, XAxisView.Height, "Freq (Hz)");
            AxisDrawing.DrawYUnitLabel(graphics, YAxisView.Size, XAxisView.Height, "Gain (dB)", 0);
        }

        #endregion
    }
}

/*
 * Plots altimeter readings as a line graph on a black panel. UpdateDataInView copies the model's
 * readings, mean and timestamps into fields, then ScaleDataInView turns each sample into a pixel
 * point and repaints the plot and Y-axis panels. MainView_Paint draws optional gridlines, a
 * mid-height line, an optional rectangle and the stored points. The axis panels are drawn through
 * AxisDrawing, and resizes are passed on through OnFormResize.
 */
using FileViewer.Models;
using FileViewer.ViewerTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer.Views
{

    public partial class AltimeterViewer : ViewerClass, IAltimeterViewer
    {
        List<float> altimeterData;
        List<UInt32> timestamps;
        int numberOfNullPoints;
        PointF[] pointsToPlot;

        public float defaultRange { get; set; }
        float meanValue;

        public AltimeterViewer()
        {
            InitializeComponent();

            Name = "Altimeter data";
            Text = "Altimeter";
            Icon = Properties.Resources.dtsymbol3_rNd_icon;

            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;

            defaultRange = 6f;
        }

        public void UpdateDataInView(AltimeterModel altimeterModel, float relativeRange, float startTime, float timespan)
        {
            altimeterData = altimeterModel.AltimeterDataMeters;
            meanValue = altimeterModel.AverageAltimeterValue;
            numberOfNullPoints = altimeterModel.NumberOfNullPoints;
            timestamps = altimeterModel.AltimeterDataStruct.timestamps;

            // ScaleDataInView reads altimeterData, so it runs only when the model supplied
            // readings; otherwise the previously computed points stay on screen.
            if(altimeterData != null)
            {
                ScaleDataInView(relativeRange, startTime, timespan);
            }
        }

        /// <summary>
        /// Can be called again to rescale without a new model, but only after UpdateDataInView has
        /// stored non-null readings; timestamps must have at least as many entries as
        /// altimeterData.
        /// </summary>
        public void ScaleDataInView(float relativeRangeValue, float startTime, float timespan)
        {
            List<PointF> pointList = new List<PointF>(altimeterData.Count);
            float maxValue = meanValue + relativeRangeValue;
            float minValue = meanValue - relativeRangeValue;
            for (int i = 0; i < altimeterData.Count; i++)
            {
                // The band mean ± range fills the panel height, top to bottom. With mean 10 and
                // range 6, max is 16 and min is 4, so 10 maps to Height/2 (the pivot line), 16
                // maps to 0 and 4 maps to Height.
                float yLocation = (maxValue - (float)altimeterData[i]) / (maxValue - minValue) * MainView.Height;
                // Timestamps are divided by timespan × 1000. With timespan 10 and timestamp 5000,
                // the point lands at Width/2.
                float xLocation = (((float)timestamps[i]) / (timespan * 1000)) * MainView.Width;
                pointList.Add(new PointF(xLocation, yLocation));
            }
            pointsToPlot = pointList.ToArray();

            MainView.Refresh();
            YAxisView.Refresh();
        }

        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            if (Gridlines)
            {
                using (Pen gridLinePen = new Pen(Color.White))
                {
                    // Gridlines reuse the axis tick positions so they line up with the axis
                    // labels.
                    List<float> ticksY = YAxis.yAxisTickLocations;
                    List<PointF> ticksX = XAxis.TickLocationsTop;

                    for (int i = 0; i < ticksY.Count; i++)
                    {
                        float yLoc = ticksY[i];

                        g.DrawLine(gridLinePen, new PointF(0, yLoc), new PointF(MainView.Width, yLoc));
                    }

                    for (int i = 0; i < ticksX.Count; i++)
                    {
                        float xLoc = ticksX[i].X;
                        g.DrawLine(gridLinePen, new PointF(xLoc, 0), new PointF(xLoc, MainView.Height));
                    }
                }
            }

            // draw pivot line
            using (Pen pivotLinePen = new Pen(Color.White))
            {
                g.DrawLine(pivotLinePen, new Point(0, MainView.Height / 2), new Point(MainView.Width, MainView.Height / 2));
            }

            //return if there is no valid altimeter data
            if (pointsToPlot == null || pointsToPlot.Length < 2) return;

            if (DrawRectangle)
            {
                using (Pen rectPen = new Pen(Color.White))
                {
                    g.DrawRectangle(rectPen, Rectangle);
                }
            }

            using (Pen altimeterPen = new Pen(DrawingTools.AltimeterColor))
            {
                g.DrawLines(altimeterPen, pointsToPlot);
            }
        }

        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }

        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, true, XAxisView.Height);

            // The time unit label is drawn on the Y-axis panel, offset by the X-axis panel height.
            AxisDrawing.DrawXUnitLabels(e.Graphics, YAxisView.Size, XAxisView.Height, "time (s)");
        }

        public override void Form_OnResize(object sender, EventArgs e)
        {
            // The null-conditional call makes a resize with no subscribers do nothing.
            OnFormResize?.Invoke(this, new EventArgs());
        }
    }
}

/*
 * Plots four thermistor traces against time. UpdateDataInView copies the data, first values and
 * timestamps from a thermistor model, then calls ScaleDataInView, which turns each sample into
 * MainView pixel coordinates and repaints the plot and Y axis. MainView_Paint draws optional
 * gridlines, a horizontal line where a value of zero falls, each trace as joined segments in its
 * own color, and the selection rectangle. ScaleDataInView reads ThermistorData, MeanValues and
 * Timestamps, so it must not run before UpdateDataInView has filled them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using FileViewer.Properties;
using static FileViewer.ViewerTools.DrawingTools;

namespace FileViewer.Views
{
    public class ThermistorViewer : ViewerClass, IThermistorViewer
    {
        private System.ComponentModel.IContainer components;

        #region Data fields

        List<List<float>> ThermistorData { get; set; }
        List<uint> Timestamps { get; set; }
        private int NumberOfNullPoints { get; set; }
        List<PointF[]> PointsToPlot { get; set; }
        /// <summary>
        /// Filled from the model's first values; their largest entry centers the vertical range in
        /// ScaleDataInView.
        /// </summary>
        private float[] MeanValues { get; set; }
        #endregion

        public float DefaultRange { get; set; }
        /// <summary>
        /// Pixel row at which a value of zero would be drawn, set in ScaleDataInView and read in
        /// MainView_Paint.
        /// </summary>
        int ZeroLine { get; set; }
        public ThermistorViewer()
        {
            // Initialize new viewer.
            InitializeComponent();

            // Customize this viewer.
            Name = "Thermistor data";
            Text = "Thermistor view";
            Icon = Resources.dtsymbol3_rNd_icon;
            DefaultRange = 5;
            DefaultDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
        }

        #region Form events

        public override void Form_OnResize(object sender, System.EventArgs e)
        {
            OnFormResize?.Invoke(this, new System.EventArgs());
        }


        #endregion
        #region Paint

        public override void XAxisView_Paint(object sender, PaintEventArgs e)
        {
            ViewerTools.AxisDrawing.DrawXAxis(XAxis, XAxisView.Width, e);
        }
        public override void YAxisView_Paint(object sender, PaintEventArgs e)
        {
            ViewerTools.AxisDrawing.DrawYAxis(YAxis, YAxisView.Width, YAxisView.Height, e, true, XAxisView.Height);
            ViewerTools.AxisDrawing.DrawXUnitLabels(e.Graphics, YAxisView.Size, XAxisView.Height, "time (s)");


        }
    
        #region Data

        internal void UpdateDataInView(FileViewer.Models.IThermistorModel thermistorModel, float range, float startTime, float timeSpan)
        {
            // With no thermistor data in the model the method returns and the previous plot is
            // kept.
            if (thermistorModel.ThermistorStruct.thermistorData == null) return;

            ThermistorData = thermistorModel.DataToPlot;

            // The four entries added here are the same list object, so each of the four sensor
            // loops in ScaleDataInView finds NumberOfNullPoints zeros at its index.
            if(ThermistorData.Count == 0)
            {
                //make sure there are not null data points if the thermistors have been turned off
                List<float> zeroList = new List<float>(new float[thermistorModel.NumberOfNullPoints]);
                for(int i = 0; i < 4; i++)
                {
                    ThermistorData.Add(zeroList);
                }
            }

            MeanValues = thermistorModel.ThermistorStruct.firstValues.ToArray();

            NumberOfNullPoints = thermistorModel.NumberOfNullPoints;
            Timestamps = thermistorModel.ThermistorStruct.timestamps;
            ScaleDataInView(range, startTime, timeSpan);
        }
        /// <summary>
        /// Timestamps must have at least as many entries as each sensor's data, since both are
        /// indexed by j. A timestamp of 500 with a timespan of 2 on an 800-pixel view gives x = 500
        /// / 2000 * 800 = 200.
        /// </summary>
        public void ScaleDataInView(float relativeRangeValue, float startTime, float timespan)
        {
            PointsToPlot = new List<PointF[]>(4);

            for (int i = 0; i < 4; i++)
            {
                var scaledTemperatureData = new List<PointF>(ThermistorData[i].Count);

                // max and min do not depend on i, so all four sensors share one scale. With a
                // largest first value of 30 and a range of 5, max is 35 and min 25, and a sample
                // of 30 on a 200-pixel view lands at y = (35 - 30) / 10 * 200 = 100.
                var max = MeanValues.ToList().Max() + relativeRangeValue;
                var min = MeanValues.ToList().Max() - relativeRangeValue;

                // For those numbers ZeroLine is 35 / 10 * 200 = 700, below the 200-pixel view, so
                // the zero line is then not visible.
                ZeroLine = (int)Math.Round(((max) / (max - min)) * MainView.Height);

                for (int j = 0; j < ThermistorData[i].Count; j++)
                {
                    float pointY = ((max - ThermistorData[i][j]) / (max - min))  * MainView.Height;
                    float pointX = (((float)Timestamps[j]) / (timespan * 1000)) * MainView.Width;
                    scaledTemperatureData.Add(new PointF(pointX, pointY));
                }
                PointsToPlot.Add(scaledTemperatureData.ToArray());
            }
            // Both panels repaint here, so callers that rescale need not refresh them.
            MainView.Refresh();
            YAxisView.Refresh();
        }
        public override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);
            
            // Horizontal gridlines follow the Y axis ticks and vertical ones the top X axis ticks.
            if (Gridlines)
            {
                using(Pen pen = new Pen(Color.White))
                {
                    var ticksY = YAxis.yAxisTickLocations;
                    var ticksX = XAxis.TickLocationsTop;
                    for (var i = 0; i < ticksY.Count; i++)
                    {
                        var pointY = ticksY[i];
                        g.DrawLine(pen, new PointF(0, pointY), new PointF(MainView.Width, pointY));
                    }
                    for (var i = 0; i < ticksX.Count; i++)
                    {
                        var pointX = ticksX[i].X;
                        g.DrawLine(pen, new PointF(pointX, 0), new PointF(pointX, MainView.Height));
                    }
                }
            }

            using (Pen pen = new Pen(Color.White))
            {
                g.DrawLine(pen, 0, ZeroLine, MainView.Width, ZeroLine);
            }
            //draw thermistor traces
            for(int i = 0; i < 4; ++i)
            {
                // Drawing stops at the first sensor with no points, so later sensors are not drawn
                // either; the selection rectangle still is.
                if(PointsToPlot == null || PointsToPlot[i].Length ==0)
                {
                    break;
                }
                using (Pen pen = new Pen(ThermistorColors[i]))
                {
                    // Segments join neighboring points, so a sensor holding a single point draws
                    // nothing.
                    for (int j = 1; j < PointsToPlot[i].Length; j++)
                    {
                        g.DrawLine(pen, PointsToPlot[i][j - 1], PointsToPlot[i][j]);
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
            this.Text = "ThermisterViewer";
        }
    }
}

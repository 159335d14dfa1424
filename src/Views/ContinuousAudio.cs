/*
 * Turns a rectangular selection over multichannel sampled data into a zoomed line plot. Plot
 * stores the selection, channel list and full-scale value, ExtractZoomedData cuts the selected
 * time range out of each channel in view, and PrepareForPlotting downsamples, normalises, scales
 * and offsets those samples into pixel points and per-channel zero lines. MainView_Paint then
 * draws from PointsToPlot and ZeroLineValues, so both must be built before the view paints; a
 * resize reruns PrepareForPlotting from the stored zoomed data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FileViewer.ViewerTools;

namespace FileViewer.Views
{
    /// <summary>
    /// This class plots a type of data that contains multiple channels in one format, such as audio or continuous.
    /// </summary>
    public abstract class ContinuousAudio : SingleTypeCustomView
    {
        protected List<PointF[]> PointsToPlot { get; set; }
        protected List<float> ZeroLineValues { get; set; }
        private List<float[]> ZoomedData { get; set; }
        private int ZoomedNumberOfNullPoints { get; set; }
        private float MaximumValueInRangeV { get; set; }
        private int NumberOfPointsInView { get; set; }

        /// <summary>
        /// Returns false without repainting when the selection holds no samples or downsampling
        /// leaves fewer than two points; true means PointsToPlot was rebuilt and the view
        /// repainted. The rectangle is given as fractions of the source view.
        /// </summary>
        public bool Plot(ClickDragMouseEventArgs e, float startTime, float timeSpan, float frequency, int numberOfNullPoints, List<float[]> dataToPlot, List<int> listOfChannelsInView, float maximumValueInRangeV)
        {
            InitializeValues(e, listOfChannelsInView, maximumValueInRangeV);

            ExtractZoomedData(dataToPlot, startTime, timeSpan, frequency, numberOfNullPoints);
            if (ZoomedData[0].Length == 0)
            {
                return false;
            }
            PrepareForPlotting();
            if (PointsToPlot[0].Length <= 1)
            {
                // bypass the error thrown when radially downsampling a single point
                // and also catches data that doesn't overlap the view
                return false;
            }
            MainView.Refresh();
            return true;
        }
        private void InitializeValues(ClickDragMouseEventArgs e, List<int> listOfChannelsInView, float maxValueInRangeV)
        {
            RectangleEventArgs = e;
            ListOfChannelsInView = listOfChannelsInView;
            MaximumValueInRangeV = maxValueInRangeV;
        }
        private void ExtractZoomedData(List<float[]> dataToPlot, float startTime, float timeSpan, float frequency, int numberOfNullPoints)
        {
            int originalNumberOfChannels = dataToPlot.Count;
            // Example: startTime 0, timeSpan 10 s, frequency 100 Hz, XStartAsPercent 0.2 and
            // WidthAsPercent 0.5 give newStartTime 2 s, newTimeSpan 5 s, startIndex 200 and up to
            // 500 points in view.
            float newStartTime = startTime + RectangleEventArgs.XStartAsPercent * timeSpan;
            float newTimeSpan = timeSpan * RectangleEventArgs.WidthAsPercent;
            int startIndex = (int)Math.Round((newStartTime - startTime) * frequency);
            // Clamped so the copy stops at the end of the data; the first channel's length is used
            // for every channel.
            NumberOfPointsInView = Math.Min((int)Math.Round(newTimeSpan * frequency), dataToPlot[0].Length - startIndex);
            ZoomedData = new List<float[]>(originalNumberOfChannels);
            for (int i = 0; i < originalNumberOfChannels; i++)
            {
                // Only channels in view are copied, in ascending channel order, so ZoomedData
                // index i is the i-th visible channel, not channel i.
                if (ListOfChannelsInView.Contains(i))
                {
                    ZoomedData.Add(dataToPlot[i].SubArray(startIndex, NumberOfPointsInView));
                }
            }
            // Number of trailing null points that fall inside the selection; zero when the
            // selection ends before them, and at most the points in view.
            ZoomedNumberOfNullPoints = Math.Min(Math.Max(startIndex + NumberOfPointsInView - (dataToPlot[0].Length - numberOfNullPoints), 0), NumberOfPointsInView);
        }
        /// <summary>
        /// Rebuilds ZeroLineValues and PointsToPlot at the current view size; y values pass through
        /// normalising by the full-scale value, scaling to the unzoomed full height, then shifting
        /// by the selection's top.
        /// </summary>
        protected override void PrepareForPlotting()
        {
            // get the y values for the zero lines passing through each channel
            GetZeroLineValues(RectangleEventArgs, ListOfChannelsInView.Count);

            // get downsampled x values
            List<int> downSampledX = PlotScaling.DownsampleXData(MainView.Width, ZoomedNumberOfNullPoints, NumberOfPointsInView);

            // get downsampled y values
            List<List<float>> downSampledY = PlotScaling.DownsampleYData(MainView.Width, ZoomedData, NumberOfPointsInView);

            // scale the signal so that it's yFullRange encompases all values across all channels, and each channel occupies the same number of y pixels
            List<List<float>> yScaledDataVoltageRange = ScaleYDataVoltageRange(downSampledY, MaximumValueInRangeV);
            // The full height is the view height divided by the selected height fraction, e.g. 400
            // px at HeightAsPercent 0.5 treats the data as 800 px tall so the selected half fills
            // the view.
            List<List<float>> yScaledData = PlotScaling.ScaleYData(yScaledDataVoltageRange, (int)(MainView.Height / RectangleEventArgs.HeightAsPercent));
            List<List<float>> offsettedScaledYData = OffsetScaledData(RectangleEventArgs, yScaledData);

            ZipValues(downSampledX, offsettedScaledYData);
        }

        /// <summary>
        /// Returns new lists and leaves yValues untouched; a full-scale value of zero makes every
        /// result infinite or NaN under float division.
        /// </summary>
        private List<List<float>> ScaleYDataVoltageRange(List<List<float>> yValues, float maxValueInRangeV)
        {
            List<List<float>> yDataVoltageRangeScaled = new List<List<float>>(yValues.Count);
            for (int i = 0; i < yValues.Count; i++)
            {
                // scale results
                float[] temp = new float[yValues[i].Count];
                for (int j = 0; j < yValues[i].Count; j++)
                {
                    // y / max gives a value between (-1, 1)
                    temp[j] = (yValues[i][j] / maxValueInRangeV);
                }
                yDataVoltageRangeScaled.Add(temp.ToList());
            }

            return yDataVoltageRangeScaled;
        }
        /// <summary>
        /// Shifts every value up by the part of the full height above the selection, e.g.
        /// YStartAsPercent 0.25 of an 800 px full height subtracts 200, so points in that band get
        /// negative y and fall off the top.
        /// </summary>
        private List<List<float>> OffsetScaledData(ClickDragMouseEventArgs e, List<List<float>> yScaledData)
        {
            float newFullHeight = MainView.Height / e.HeightAsPercent;
            int numberOfChannels = yScaledData.Count;
            List<List<float>> offsettedScaledYData = new List<List<float>>(numberOfChannels);
            for (int i = 0; i < numberOfChannels; i++)
            {
                // scale results
                int numberOfYValues = yScaledData[i].Count;
                offsettedScaledYData.Add(new List<float>(numberOfYValues));
                for (int j = 0; j < numberOfYValues; j++)
                {
                    offsettedScaledYData[i].Add(yScaledData[i][j] - e.YStartAsPercent * newFullHeight);
                }
            }

            return offsettedScaledYData;
        }

        /// <summary>
        /// Maps values given in view-height pixels onto the zoomed full height and shifts them by
        /// the selection's top offset.
        /// </summary>
        private List<List<float>> ScaleYData(ClickDragMouseEventArgs e, List<List<float>> downSampledY)
        {
            float newFullHeight = MainView.Height / e.HeightAsPercent;
            float yOffset = newFullHeight * e.YStartAsPercent;
            List<List<float>> yScaledData = new List<List<float>>(downSampledY.Count);
            for (int i = 0; i < downSampledY.Count; i++)
            {
                // scale results
                yScaledData.Add(new List<float>(10000));
                for (int j = 0; j < downSampledY[i].Count; j++)
                {
                    yScaledData[i].Add(downSampledY[i][j] / MainView.Height * newFullHeight - yOffset);
                }
            }

            return yScaledData;
        }
        /// <summary>
        /// Pairs the j-th x value with the j-th y value of each channel, so xValues must hold at
        /// least as many entries as every channel's y list.
        /// </summary>
        private void ZipValues(List<int> xValues, List<List<float>> yScaledValues)
        {
            int numberOfChannels = yScaledValues.Count;
            PointsToPlot = new List<PointF[]>(numberOfChannels);
            for (int i = 0; i < numberOfChannels; i++)
            {
                int numberOfElements = yScaledValues[i].Count;
                PointsToPlot.Add(new PointF[numberOfElements]);
                for (int j = 0; j < numberOfElements; j++)
                {
                    PointsToPlot[i][j] = new PointF(xValues[j], yScaledValues[i][j]);
                }
            }
        }

        /// <summary>
        /// Places each zero line at the centre of its channel's equal band of the full height,
        /// minus the selection offset. Example: view 400 px, HeightAsPercent 0.5, YStartAsPercent
        /// 0.25 and two channels give full height 800, bands of 400, offset 200 and lines at 0 and
        /// 400.
        /// </summary>
        private void GetZeroLineValues(ClickDragMouseEventArgs e, int numberOfLines)
        {
            float newFullHeight = MainView.Height / e.HeightAsPercent;
            float yOffset = newFullHeight * e.YStartAsPercent;
            // Holds one whole band height; it is halved where the line positions are computed.
            float halfChannelHeightOffset = newFullHeight / numberOfLines;

            ZeroLineValues = new List<float>(numberOfLines);
            for (int i = 0; i < numberOfLines; i++)
            {
                ZeroLineValues.Add(newFullHeight / numberOfLines * i + (halfChannelHeightOffset / 2) - yOffset);
            }
        }
        /// <summary>
        /// Draws one zero line and one trace per channel, indexed by position in the view; the zero
        /// line goes first so the trace stays visible over it, and DrawLines needs the two or more
        /// points Plot checked for.
        /// </summary>
        protected override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);
            int numberOfYZeroLines = ZeroLineValues.Count;
            for (int i = 0; i < numberOfYZeroLines; i++)
            {
                // first draw zero line to indicate the reference for this channel
                using (Pen zeroLinePen = new Pen(Color.White))
                {
                    g.DrawLine(zeroLinePen, new PointF(0, ZeroLineValues[i]), new PointF(MainView.Width, ZeroLineValues[i]));
                }
                // second, draw channel plot
                Color penColour = GetPenColour(i);
                using (Pen pen = new Pen(penColour))
                {
                    g.DrawLines(pen, PointsToPlot[i]);
                }
            }
        }

        protected ContinuousAudio()
        {
        }
    }
}

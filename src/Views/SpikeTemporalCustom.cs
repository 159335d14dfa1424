/*
 * Zoomed view of spike times: each spike inside the selected time window becomes a vertical line
 * filling its channel's band. Plot stores the selection and visible channels, ExtractZoomedData
 * turns spike offsets into x pixels, and ZipValues turns those into segments whose y comes from
 * the channel's band; MainView_Paint draws each segment in the channel's colour. Colours are
 * looked up with FirstChannelInViewIndex added, so the palette covers all channels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.ViewerTools;

namespace FileViewer.Views
{
    public class SpikeTemporalCustom : SingleTypeCustomView, IContinuous
    {
        public int FirstChannelInViewIndex { get; set; }
        private List<List<PointF[]>> DataToPlot { get; set; }
        private List<List<float>> ZoomedData { get; set; }

        public void SetColorList(Color[] colorList)
        {
            ColorList = colorList;
        }
        public void SetFirstChannelInViewIndex(int firstChannelInViewIndex)
        {
            FirstChannelInViewIndex = firstChannelInViewIndex;
        }
        protected override Color GetPenColour(int chanId)
        {
            return ColorList[chanId + FirstChannelInViewIndex];
        }
        public void SetYAxis(YAxisChannels yAxis, int yMinusXOriginalViewHeight, float heightInPercent, float offsetInPercent, List<int> listOfChannels)
        {
            YAxis = new YAxisChannels(yAxis.yAxisTickLabels.Count);
            ((YAxisChannels)YAxis).UpdateYAxis(listOfChannels, YAxisView.Width, (YAxisView.Height - XAxisView.Height));
            ScaleYAxisValues(yAxis, yMinusXOriginalViewHeight, heightInPercent, offsetInPercent);
            YAxisView.Refresh();
        }

        /// <summary>
        /// Each channel's segments share one pen; the loop index is the visible position, shifted
        /// into the palette by GetPenColour.
        /// </summary>
        protected override void MainView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);
            for (int i = 0; i < DataToPlot.Count; i++)
            {
                // draw channel spikes
                Color penColour = GetPenColour(i);
                using (Pen pen = new Pen(penColour))
                {
                    for (int j = 0; j < DataToPlot[i].Count; j++)
                    {
                        g.DrawLine(pen, DataToPlot[i][j][0], DataToPlot[i][j][1]);
                    }
                }
            }
        }
        /// <summary>
        /// Returns false without plotting when the selection width or the points per channel is
        /// zero, since both are divisors in ExtractZoomedData.
        /// </summary>
        public bool Plot(ClickDragMouseEventArgs e, float startTime, float timeSpan, List<List<Spike>> dataToPlot, List<int> listOfChannelsInView, int numberOfPointsPerChannel)
        {
            InitializeValues(e, listOfChannelsInView);
            if (e.WidthAsPercent * numberOfPointsPerChannel == 0)
            {
                return false;
            }
            ExtractZoomedData(dataToPlot, startTime, timeSpan, numberOfPointsPerChannel);
            PrepareForPlotting();
            MainView.Refresh();
            return true;
        }

        private void ExtractZoomedData(List<List<Spike>> dataToPlot, float startTime, float timeSpan, int numberOfPointsPerChannel)
        {
            int originalNumberOfChannels = dataToPlot.Count;
            // B is the selection's right edge as a fraction of the source width; the window is
            // half-open, so a spike exactly at B is left out.
            float B = RectangleEventArgs.XStartAsPercent + RectangleEventArgs.WidthAsPercent;

            ZoomedData = new List<List<float>>(originalNumberOfChannels);
            // extract data to plot while paying attention to selected channels
            for (int i = 0; i < originalNumberOfChannels; i++)
            {
                // Only visible channels get a list, so ZoomedData index i is the i-th visible
                // channel.
                if (ListOfChannelsInView.Contains(i))
                {
                    List<Spike> channelData = dataToPlot[i];
                    ZoomedData.Add(new List<float>(channelData.Count)); // one-to-one mapping with dataToPlot[i]
                    List<float> zoomedChannelData = ZoomedData[ZoomedData.Count - 1];
                    for (int j = 0; j < channelData.Count; j++)
                    {
                        // Example: 1000 points per channel, a spike at offset 300, selection 0.2
                        // to 0.6 and an 800 px view give fraction 0.3 and x = (0.3 - 0.2) / 0.4 *
                        // 800 = 200.
                        float currentXPosInPercent = (float)channelData[j].SpikeOffsetInPoints / (float)numberOfPointsPerChannel;
                        if (currentXPosInPercent >= RectangleEventArgs.XStartAsPercent && currentXPosInPercent < B)
                        {
                            zoomedChannelData.Add((currentXPosInPercent - RectangleEventArgs.XStartAsPercent) / RectangleEventArgs.WidthAsPercent * MainView.Width);
                        }
                    }
                }
            }
        }

        private void InitializeValues(ClickDragMouseEventArgs e, List<int> listOfChannelsInView)
        {
            RectangleEventArgs = e;
            ListOfChannelsInView = listOfChannelsInView;
        }

        protected override void PrepareForPlotting()
        {
            ZipValues();
        }
        /// <summary>
        /// Each channel band is the full height divided by the visible-channel count, recomputed
        /// from the current view height every time this runs.
        /// </summary>
        private void ZipValues()
        {
            int numberOfChannels = ZoomedData.Count;
            DataToPlot = new List<List<PointF[]>>(numberOfChannels);
            float yFullHeight = MainView.Height / RectangleEventArgs.HeightAsPercent;
            float yChannelHeight = yFullHeight / ListOfChannelsInView.Count;
            for (int i = 0; i < numberOfChannels; i++)
            {
                List<float> channelData = new List<float>(ZoomedData[i]); // copy list so we don't mess up user's data
                DataToPlot.Add(new List<PointF[]>(channelData.Count));
                for (int j = 0; j < channelData.Count; j++)
                {
                    // Example: view 300 px, HeightAsPercent 0.5, YStartAsPercent 0.25 and three
                    // channels give full height 600, bands of 200 and offset 150, so the second
                    // channel's lines run from 50 to 250.
                    float yPixel = yChannelHeight * i - RectangleEventArgs.YStartAsPercent * yFullHeight;
                    float yPixelBottom = yPixel + yChannelHeight;
                    PointF bottom = new PointF(channelData[j], yPixel);
                    PointF top = new PointF(channelData[j], yPixelBottom);
                    DataToPlot[i].Add(new PointF[] { bottom, top });
                }
            }
        }
    }
}

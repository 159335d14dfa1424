/*
 * Zoomed continuous-data view that colours each visible channel from a palette covering all
 * channels and builds a channel-labelled y axis aligned with the source view.
 */
using System.Collections.Generic;
using System.Drawing;
using FileViewer.ViewerTools;

namespace FileViewer.Views
{
    public class ContinuousCustomZoom : ContinuousAudio, IContinuous
    {
        public int FirstChannelInViewIndex { get; set; }
        public void SetColorList(Color[] colorList)
        {
            ColorList = colorList;
        }
        public void SetFirstChannelInViewIndex(int firstChannelInViewIndex)
        {
            FirstChannelInViewIndex = firstChannelInViewIndex;
        }
        /// <summary>
        /// The palette spans all channels, so the view position is shifted by the first visible
        /// channel, e.g. FirstChannelInViewIndex 3 draws position 0 with ColorList[3].
        /// </summary>
        protected override Color GetPenColour(int chanId)
        {
            return ColorList[chanId + FirstChannelInViewIndex];
        }
        /// <summary>
        /// Builds an axis for the given channels over the plotting height, then overwrites its tick
        /// positions with the source axis's ticks mapped into the zoom.
        /// </summary>
        public void SetYAxis(YAxisChannels yAxis, int yMinusXOriginalViewHeight, float heightInPercent, float offsetInPercent, List<int> listOfChannels)
        {
            YAxis = new YAxisChannels(yAxis.yAxisTickLabels.Count);
            ((YAxisChannels)YAxis).UpdateYAxis(listOfChannels, YAxisView.Width, (YAxisView.Height - XAxisView.Height));
            ScaleYAxisValues(yAxis, yMinusXOriginalViewHeight, heightInPercent, offsetInPercent);
            YAxisView.Refresh();
        }
    }
}

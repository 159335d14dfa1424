/*
 * Zoomed audio view that draws every channel in one audio colour and builds its own value-labelled
 * y axis. SetColorList must run before painting, and because the palette holds one colour,
 * GetPenColour only succeeds for channel index 0.
 */
using FileViewer.ViewerTools;
using System.Drawing;

namespace FileViewer.Views
{
    public class AudioCustomZoom : ContinuousAudio
    {
        public void SetColorList()
        {
            ColorList = new Color[] { DrawingTools.AudioColor };
        }
        protected override Color GetPenColour(int chanId)
        {
            return ColorList[chanId];
        }
        /// <summary>
        /// Builds a two-tick axis up to the maximum value, then overwrites its tick positions with
        /// the source axis's ticks mapped into the zoomed range.
        /// </summary>
        public void SetYAxis(YAxisValues yAxis, int yMinusXOriginalViewHeight, float heightInPercent, float offsetInPercent, float maximumValue)
        {
            YAxis = new YAxisValues(yAxis.yAxisTickLabels.Count);
            int numberOfTicks = 2;
            ((YAxisValues)YAxis).UpdateYAxis(maximumValue, YAxisView.Width, (YAxisView.Height - XAxisView.Height), numberOfTicks);
            ScaleYAxisValues(yAxis, yMinusXOriginalViewHeight, heightInPercent, offsetInPercent);
            YAxisView.Refresh();
        }
    }
}

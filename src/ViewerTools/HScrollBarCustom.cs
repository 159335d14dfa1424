using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Custom scrollbar.
    /// </summary>
    public class HScrollBarCustom : HScrollBar
    {
        /// <summary>
        /// Ratio of LargeChange to SmallChange.
        /// </summary>
        internal const int LargeToSmallRatioChange = 20;

        /// <summary>
        /// Event signaling that scrollbar value has changed.
        /// </summary>
        internal event EventHandler OnScrollBarChange;
        
        /// <summary>
        /// Default constructor for a custom scroll bar.
        /// </summary>
        public HScrollBarCustom()
        {
            // Placeholder limits until SetScrollBar is given the real recording length.
            Maximum = 1;
            LargeChange = 2;
            SmallChange = 1;
            ValueChanged += new EventHandler(HScrollBar1_ValueChanged);
        }

        /// <summary>
        /// Set scroll bar to correct maximum value, large change, and small change values.
        /// </summary>
        public void SetScrollBar(float totalTimeInMs, float fSample, float timeSpanInS)
        {
            // Units are milliseconds. The Value stays at or below Maximum - LargeChange + 1, so
            // the thumb's width equals the visible time span.
            Maximum = ((int)totalTimeInMs);
            LargeChange = (int)(timeSpanInS * 1000);
            // SmallChange is 1/20 of the visible span, with a floor of 1 ms. Example: a 2 s span
            // gives LargeChange 2000 and SmallChange 100.
            SmallChange = Math.Max((LargeChange / LargeToSmallRatioChange), 1);
            Value = 0;
        }
        
        /// <summary>
        /// Set scroll bar values, after zoom location has changed.
        /// </summary>
        public void AdjustScrollBarToZoom(float fSample, float timeSpanInS)
        {
            // Ceiling keeps a sub-millisecond span from truncating to a LargeChange of 0.
            LargeChange = (int)Math.Ceiling((timeSpanInS * 1000));
            SmallChange = Math.Max((LargeChange / LargeToSmallRatioChange), 1);
        }

        /// <summary>
        /// Event handler for changes in Scroll bar value.
        /// Pass it onto custom ScrollBar Event handler.
        /// </summary>
        private void HScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            // Raised for every Value change, including programmatic ones such as the reset in
            // SetScrollBar.
            OnScrollBarChange?.Invoke(this, new EventArgs());
        }
    }
}

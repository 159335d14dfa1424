/*
 * Stores the spike window before and after a spike, in milliseconds, and a hysteresis value,
 * starting at 1, 2 and 0.2, and validates new values before accepting them.
 */
using System.Windows.Forms;

namespace FileViewer.Models
{
    internal class SpikeParametersModel : ISpikeParametersModel
    {
        public int PreSpikeMs { get; set; }
        public int PostSpikeMs { get; set; }
        public double Hysteresis { get; set; }

        private int MaxWindowValue
        {
            get { return 5; }
        }
        private int MinWindowValue
        {
            get { return 1; }
        }
        private double MaxHysteresisValue
        {
            get { return .5; }
        }
        private double MinHysteresisValue
        {
            get { return 0; }
        }

        public SpikeParametersModel()
        {
            this.PreSpikeMs = 1;
            this.PostSpikeMs = 2;
            this.Hysteresis = 0.2;
        }

        /// <summary>
        /// Checks pre-spike, post-spike and hysteresis in that order. The first value out of range
        /// shows an error dialog and returns false with no property changed, so this method stores
        /// the three values together or not at all.
        /// </summary>
        public bool CheckValues(int prespike, int postspike, float hysteresis)
        {

            // Bounds are inclusive, so windows of 1 to 5 pass and 0 or 6 fail.
            if (prespike < MinWindowValue || prespike > MaxWindowValue)
            {
                MessageBox.Show(string.Format("Please enter a pre spike value between {0} and {1}.",
                    MinWindowValue, MaxWindowValue),
                "Invalid entry",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return false;
            }

            if (postspike < MinWindowValue || postspike > MaxWindowValue)
            {
                MessageBox.Show(string.Format("Please enter a post spike value between {0} and {1}.",
                    MinWindowValue, MaxWindowValue),
                 "Invalid entry",
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Error);

                return false;
            }

            // The float argument is widened to double for the comparison and for storage, so 0.2f
            // is stored as about 0.20000000298.
            if (hysteresis < MinHysteresisValue || hysteresis > MaxHysteresisValue)
            {
                MessageBox.Show(string.Format("Please enter a hysteresis value between {0} and {1}.",
                    MinHysteresisValue, MaxHysteresisValue),
                 "Invalid entry",
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Error);

                return false;
            }
            this.PreSpikeMs = prespike;
            this.PostSpikeMs = postspike;
            this.Hysteresis = hysteresis;
            return true;
        }
    }
}

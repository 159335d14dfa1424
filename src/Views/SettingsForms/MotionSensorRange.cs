/*
 * Shows one radio button per accelerometer and gyroscope range option, checks the buttons equal to
 * the ranges passed in, and on Apply raises MsRangeUpdate with the chosen pair before closing. The
 * constructor writes each option into a button's text, and the Apply handler reads the number back
 * out of that text. That text format is the only link between the two steps.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace FileViewer.Views.SettingsForms
{
    public partial class MotionSensorRange : Form
    {

        #region Delegates

        /// <summary>
        /// Signature for MsRangeUpdate handlers; the arguments carry the gyroscope and
        /// accelerometer ranges as floats.
        /// </summary>
        public delegate void MsRangeEventHandler(object sender, MsRangeEventArgs e);

        #endregion

        /// <summary>
        /// Event to send the selected motion sensor ranges
        /// </summary>
        public MsRangeEventHandler MsRangeUpdate;

        /// <summary>
        /// The ranges the form opened with, kept for a group where no option is checked.
        /// </summary>
        private readonly float CurrentAccelerometerRange, CurrentGyroscopeRange;

        public MotionSensorRange(float accelerometerRange, float gyroscopeRange, float[] accelerometerRangeOptions, float[] gyroscopeRangeOptions)
        {
            InitializeComponent();
            CurrentAccelerometerRange = accelerometerRange;
            CurrentGyroscopeRange = gyroscopeRange;

            // Each button's name ends in one digit, 0 to 3, which is its index into the options
            // array, so each options array needs at least four entries.
            for (int i = 0; i < grp_Accelerometer.Controls.Count; i++)
            {
                RadioButton r = (RadioButton)grp_Accelerometer.Controls[i];
                int index = int.Parse(r.Name[r.Name.Length - 1].ToString());
                r.Text = accelerometerRangeOptions[index].ToString() + " m/s^2";
                // Exact float comparison: if no option equals the current range, no button in the
                // group is checked.
                if (accelerometerRangeOptions[index] == accelerometerRange)
                    r.Checked = true;
            }
            for (int i = 0; i < grp_Gyroscope.Controls.Count; i++)
            {
                RadioButton r = (RadioButton)grp_Gyroscope.Controls[i];
                int index = int.Parse(r.Name[r.Name.Length - 1].ToString());
                r.Text = gyroscopeRangeOptions[index].ToString() + " deg/s";
                if (gyroscopeRangeOptions[index] == gyroscopeRange)
                    r.Checked = true;
            }
        }
        private void btn_Apply_Click(object sender, EventArgs e)
        {
            // FirstOrDefault returns null when nothing is checked; that group keeps its current
            // range.
            var selectedGyroscopeRange = grp_Gyroscope.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            var selectedAccelerometerRange = grp_Accelerometer.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            // The regex takes the first number in the text, so "16 m/s^2" yields 16 and the
            // exponent digit after it is ignored.
            float gyroRange = selectedGyroscopeRange == null ? CurrentGyroscopeRange : float.Parse(Regex.Match(selectedGyroscopeRange.Text, @"([-+]?[0-9]*\.?[0-9]+)").ToString());
            float accelerometerRange = selectedAccelerometerRange == null ? CurrentAccelerometerRange : float.Parse(Regex.Match(selectedAccelerometerRange.Text, @"([-+]?[0-9]*\.?[0-9]+)").ToString());
            // Arguments go gyroscope first, matching the MsRangeEventArgs constructor.
            MsRangeUpdate?.Invoke(sender, new MsRangeEventArgs(gyroRange, accelerometerRange));

            Close();
        }
    }

    /// <summary>
    /// Event arguments for passing the selected gyroscope and accelerometer ranges
    /// </summary>
    public class MsRangeEventArgs : EventArgs
    {

        #region Public Properties

        public float GyroscopeRange { get;  private set; }

        public float AccelerometerRange { get; private set;}

        #endregion

        public MsRangeEventArgs(float gyroscopeRange, float accelerometerRange)
        {
            this.GyroscopeRange = gyroscopeRange;
            this.AccelerometerRange = accelerometerRange;
        }
    }
}

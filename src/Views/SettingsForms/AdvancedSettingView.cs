/*
 * Shows three filter buffer sizes in a small tool window and turns a click on Apply into an
 * OnApplyAdvancedSettings event that carries the parsed values. The constructor fills the boxes
 * from its arguments. SetContinuousDataStatus and SetAudioDataStatus enable the boxes once the
 * matching data is available. A close by the user only hides the window, so the same instance and
 * its event subscribers stay alive and can be shown again.
 */
using System.Windows.Forms;
namespace FileViewer.Views.SettingsForms
{
    public partial class AdvancedSettingView : Form, IAdvancedSettingView
    {
        public event CustomEventsHandler OnApplyAdvancedSettings;

        public AdvancedSettingView(int nBackContinuous, int nBackSpike, int nBackAudio)
        {
            InitializeComponent();
            SetTextValues(nBackAudio, nBackContinuous, nBackSpike);

            // Without this handler a user close would dispose the form, and later Show calls on
            // this instance would fail.
            this.FormClosing += AdvancedSettingView_FormClosing;
        }

        private void AdvancedSettingView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are turned into a hide; closes for other reasons, such as the
            // application shutting down, go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        #region Public methods
        /// <summary>
        /// The continuous and spike buffers share one switch, while audio has its own in
        /// SetAudioDataStatus.
        /// </summary>
        public void SetContinuousDataStatus(bool status)
        {
            this.txt_NBackContinuous.Enabled = status;
            this.txt_NBackSpike.Enabled = status;
        }

        public void SetAudioDataStatus(bool status)
        {
            this.txt_NBackAudio.Enabled = status;
        }

        private void btn_ApplyNBack_Click(object sender, System.EventArgs e)
        {
            bool parseSuccessAudio, parseSuccessContinuous, parseSuccessSpike;

            int returnInt;

            // All three boxes are parsed even when disabled; a disabled box still holds the text
            // written by SetTextValues, so it parses back to its last value.
            parseSuccessAudio = int.TryParse(this.txt_NBackAudio.Text, out returnInt);
            int newBackAudio = returnInt;

            parseSuccessContinuous = int.TryParse(this.txt_NBackContinuous.Text, out returnInt);
            int newBackContinuous = returnInt;

            parseSuccessSpike = int.TryParse(this.txt_NBackSpike.Text, out returnInt);
            int newBackSpike = returnInt;

            // int.TryParse fails on empty text, decimals such as "2.5" and values beyond the int
            // range, but accepts surrounding spaces, zero and negative numbers. One bad box blocks
            // all three values.
            if ((!parseSuccessAudio) || (!parseSuccessContinuous) || (!parseSuccessSpike))
            {
                MessageBox.Show("Please enter an integer number of data points as a buffer.", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
          
            // With no subscriber the null-conditional call does nothing, and the new sizes are
            // dropped.
            OnApplyAdvancedSettings?.Invoke(this, new AdvancedSettingsEventArgs(
                                                            nBackAudio: newBackAudio,
                                                            nBackContinuous: newBackContinuous,
                                                            nBackSpike: newBackSpike
                                                            ));
        }
        #endregion

        #region View tools
        /// <summary>
        /// Used to initialize the text fields of the advanced setting window.
        /// </summary>
        /// <param name="nBackAudio"></param>
        /// <param name="nBackContinuous"></param>
        /// <param name="nBackSpike"></param>
        public void SetTextValues(int nBackAudio, int nBackContinuous, int nBackSpike)
        {
            this.txt_NBackContinuous.Text = nBackContinuous.ToString();
            this.txt_NBackSpike.Text = nBackSpike.ToString();
            this.txt_NBackAudio.Text = nBackAudio.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Carries the filter buffer sizes chosen in the advanced settings window.
    /// </summary>
    public class AdvancedSettingsEventArgs : System.EventArgs
    {
        public int NBackAudio { get; set; }
        public int NBackContinuous { get; set; }
        public int NBackSpike { get; set; }

        public AdvancedSettingsEventArgs(int nBackAudio, int nBackContinuous, int nBackSpike)
        {
            NBackAudio = nBackAudio;
            NBackContinuous = nBackContinuous;
            NBackSpike = nBackSpike;
        }
    }
}

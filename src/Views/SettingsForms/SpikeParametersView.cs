/*
 * Shows a small fixed-size window for editing the pre-spike and post-spike times in milliseconds
 * and a hysteresis fraction. When Apply is clicked, it hands the typed values back as raw text.
 * The constructor fills the boxes through UpdateText, which a caller can also use later to refresh
 * them. Parsing and range checks are left to whoever handles the Apply event. When the user closes
 * the window it is hidden, not disposed.
 */
using System;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{ 
    public partial class SpikeParametersView : Form, ISpikeParametersView
    {
        public delegate void SpikeParametersEventHandler(object sender, SpikeParametersEventArgs e);

        /// <summary>
        /// Listeners get the three boxes' text unparsed, so they must deal with empty or
        /// non-numeric input themselves.
        /// </summary>
        public event SpikeParametersEventHandler Apply;
        public SpikeParametersView(int preSpikeMs, int postSpikeMs, double hysteresis)
        {
            InitializeComponent();
            ToolTip Spiketip = new ToolTip();
            Spiketip.ToolTipIcon = ToolTipIcon.Info;
            Spiketip.IsBalloon = true;
            Spiketip.AutoPopDelay = 5000;
            Spiketip.InitialDelay = 1000;
            Spiketip.ReshowDelay = 500;
            // The tooltip only states the 0 to 0.5 range; nothing in this form checks it.
            Spiketip.SetToolTip(this.pBox_Help, "The width of the hysteresis as a fraction of the threshold. This must be a value between 0 and 0.5");
            this.UpdateText(preSpikeMs, postSpikeMs, hysteresis);
        }

        public void UpdateText(int preSpikeMs, int postSpikeMs, double hysteresis)
        {
            this.txt_preSpikeMs.Text = preSpikeMs.ToString();
            this.txt_postSpikeMs.Text = postSpikeMs.ToString();
            // Shows two decimals, so 0.2 appears as 0.20. ToString uses the current culture, so
            // the decimal separator can differ between machines.
            this.txt_Hysteresis.Text = hysteresis.ToString("0.00");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Apply?.Invoke(this, new SpikeParametersEventArgs(this.txt_preSpikeMs.Text, this.txt_postSpikeMs.Text, this.txt_Hysteresis.Text));
        }

        /// <summary>
        /// Spike parameters form closing event.
        /// </summary>
        private void SpikeParametersView_FormClosing(object sender,
            FormClosingEventArgs e)
        {
            // Only hide form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the entered values for the next Show.
                e.Cancel = true;
                this.Hide();
            }
        }

        void ISpikeParametersView.Show() => Show();
    }

    /// <summary>
    /// Arguments for the window when arguments must be returned
    /// </summary>
    public class SpikeParametersEventArgs : EventArgs
    {
        public string Prespike { get; set; }
        public string Postspike { get; set; }
        public string Hysteresis { get; set; }
        
        public SpikeParametersEventArgs(string preSpike, string postSpike, string hysteresis)
        {
            this.Prespike = preSpike;
            this.Postspike = postSpike;
            this.Hysteresis = hysteresis;
        }
        
    }

}

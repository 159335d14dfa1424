/*
 * Dialog that collects recording metadata from the user and exposes it through read-only
 * properties. The constructor builds the controls and preselects a range in each combo box. On
 * Submit, btn_submit_Click parses the fields in a fixed order and stops at the first invalid one
 * with a message. Only after every check passes does it set DialogResult to OK and close, so
 * callers should read the properties only after that result.
 */
using System;
using System.Windows.Forms;

namespace FileViewer.FileParser
{
    public partial class MetadataManualEntry : Form
    {
        public MetadataManualEntry()
        {
            InitializeComponent();

            // set defaults
            cbox_gyroRange.SelectedIndex = 0;
            // Index 0 is "2" g here and "250" deg/s on the line above, the same values the
            // designer already gives each box as Text.
            cbox_acclRange.SelectedIndex = 0;
        }

        /// <summary>
        /// A failed check returns early and leaves the form open; any property set before that
        /// check keeps its new value.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            // check values, for validity
            if (!int.TryParse(txt_num_channels.Text, out int n)) { MessageBox.Show("Number of channels must be an integer."); return; }
            numChannels = n;

            if (!float.TryParse(txt_samplePeriod.Text, out float per)) { MessageBox.Show("Sample period must be a float."); return; }
            samplePeriod = per;

            if (!float.TryParse(txt_adcResolution.Text, out float res)) { MessageBox.Show("ADC Resolution must be a float."); return; }
            adcResolution = res;

            neuralSigned = chk_neuralSigned.Checked;

            if (!int.TryParse(txt_numNeuralBits.Text, out int b)) { MessageBox.Show("Number of neural bits must be an integer."); return; }
            numNeuralBits = b;

            // audio data is present
            if (chk_audioPresent.Checked)
            {
                if (!int.TryParse(txt_AudioNumBits.Text, out int an)) { MessageBox.Show("Audio data is indicated to be present but the number of bits is not valid."); return; }
                numAudioBits = an;
                
                if (!int.TryParse(txt_audioSampleRate.Text, out int af)) { MessageBox.Show("Audio data is indicated to be present but the audio sample rate is not valid."); return; }
                audioSampleRate = af;

                audioSigned = chk_audioSigned.Checked;
            }
            else
            {
                // With audio off, all three audio values are reset to null, which clears any left
                // over from an earlier submit.
                numAudioBits = null;
                audioSampleRate = null;
                audioSigned = null;
            }
            
            // The text is read, so a range the user types that is not in the list counts too.
            if (!float.TryParse(cbox_acclRange.Text, out float accl)) { MessageBox.Show("Accelerometer range must be a number."); return; }
            accelerometerRange = accl;
            if (!float.TryParse(cbox_gyroRange.Text, out float gyro)) { MessageBox.Show("Gyroscope range must be a number."); return; }
            gyroscopeRange = gyro;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

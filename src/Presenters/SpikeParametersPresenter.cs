/*
 * Builds a spike-parameter model with its starting values and a settings view filled from them,
 * then handles the view's Apply by parsing the three text fields and passing the numbers to the
 * model for checking. Text that fails to parse shows an error and puts the model's current values
 * back in the view, and no update event is raised. Parsed values go to CheckValues; when it
 * reports them valid, the view is refilled from the model.
 */
using System;
using System.Windows.Forms; 
using FileViewer.Models;
using FileViewer.Views.SettingsForms; 

namespace FileViewer.Presenters
{
    class SpikeParametersPresenter
    {
        public event EventHandler SpikeParametersUpdated; 
        
        private ISpikeParametersView SpikeParametersView { get; set; }

        public ISpikeParametersModel SpikeParametersModel { get; set; }

        public SpikeParametersPresenter()
        {
            SpikeParametersModel = new SpikeParametersModel(); 
            SpikeParametersView = new SpikeParametersView(SpikeParametersModel.PreSpikeMs, SpikeParametersModel.PostSpikeMs, SpikeParametersModel.Hysteresis); 
            SubscribeToViewEvents(); 
        }

        private void SubscribeToViewEvents()
        {
            SpikeParametersView.Apply += SpikeParametersView_Apply;
        }

        private void SpikeParametersView_Apply(object sender, SpikeParametersEventArgs e)
        {
            // Int32.TryParse accepts a leading minus sign, so "-5" parses here; any range limits
            // are left to CheckValues.
            bool preSpikeIsInt = Int32.TryParse(e.Prespike, out int prespike);
            bool postSpikeIsInt = Int32.TryParse(e.Postspike, out int postspike);
            bool hysteresisIsFloat = float.TryParse(e.Hysteresis, out float hysteresis); 
            // One unparsable field is enough to reject all three.
            if (!preSpikeIsInt || !postSpikeIsInt || !hysteresisIsFloat)
            {
                MessageBox.Show("Please ensure all your values are legal. \n The pre- and post-spike values should be a positive integer and the hysteresis a float.", "Invalid entry", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                SpikeParametersView.UpdateText(SpikeParametersModel.PreSpikeMs, SpikeParametersModel.PostSpikeMs, SpikeParametersModel.Hysteresis); 
                return;
            }

            bool valuesAreValid = SpikeParametersModel.CheckValues(prespike, postspike, hysteresis);
            if (valuesAreValid)
            {
                SpikeParametersView.UpdateText(SpikeParametersModel.PreSpikeMs, SpikeParametersModel.PostSpikeMs, SpikeParametersModel.Hysteresis);
            }

            // Raised after every parsed Apply, whether or not CheckValues accepted the values.
            SpikeParametersUpdated?.Invoke(this, new EventArgs());
        }

        public void ShowForm()
        {
            SpikeParametersView.Show(); 
        }
    }
}

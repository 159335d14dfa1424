using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer.Filters
{
    public class FilterDisplay : Form
    {
        private System.ComponentModel.IContainer components;

        TabControl FilterTabControl { get; set; }

        public FilterDisplay(Filter[] filterCollection, FilterDataTypes dataType)
        {
            InitializeComponent();
            InitializeTabs(filterCollection);

            switch (dataType)
            {
                case FilterDataTypes.Continuous:
                    Text = "Continuous data applied filters";
                    break;
                case FilterDataTypes.Spike:
                    Text = "Spike data applied filters";
                    break;
                case FilterDataTypes.Audio:
                    Text = "Audio data applied filters";
                    break;
            }
        }

        private void InitializeTabs(Filter[] filterCollection)
        {
            // create parent tab control 
            // each tab has a tablayoutpanel storing filter properties
            FilterTabControl = new TabControl();
            FilterTabControl.Dock = DockStyle.Fill;
            Controls.Add(FilterTabControl);

            for (int i = 0; i < filterCollection.Length; i++)
            {
                Filter f = filterCollection[i];
                if (f.FilterName != "None")
                    AddFilterTab(f);
            }
        }

        public void AddFilterTab(Filter thisFilter)
        {
            TabPage filterTabPage = new TabPage(thisFilter.FilterName);
            FilterTabControl.TabPages.Add(filterTabPage);
            
            TableLayoutPanel tlp = new TableLayoutPanel();
            tlp.Dock = DockStyle.Fill;
            tlp.ColumnCount = 2;
            filterTabPage.Controls.Add(tlp);

            FilterType filterType = thisFilter.Type;

            FilterPassType filterPassType = thisFilter.FilterPassType;

            // add info to table layout panel (tlp)
            AddRowToTable(tlp, "Filter name:", thisFilter.FilterName);
            AddRowToTable(tlp, "Filter type:", filterType.ToString());
            AddRowToTable(tlp, "Filter pass type:", filterPassType.ToString());
            AddRowToTable(tlp, "Order:", thisFilter.Order.ToString());

            switch (filterPassType)
            {
                case FilterPassType.LowPass:
                case FilterPassType.HighPass:
                    AddRowToTable(tlp, "Cut-off frequency (Hz):", thisFilter.UserRequestedCutoffFrequency.ToString());
                    break;
                case FilterPassType.BandPass:
                case FilterPassType.BandStop:
                    AddRowToTable(tlp, "Center frequency (Hz):", thisFilter.UserRequestedCenterFrequency.ToString());
                    AddRowToTable(tlp, "Bandwidth (Hz):", thisFilter.UserRequestedBandwidth.ToString());
                    break;
            }
            
            switch (filterType)
            {
                case FilterType.ChebyshevI:
                    AddRowToTable(tlp, "Ripple (dB):", ((Chebyshev1)thisFilter).PassBandRipple.ToString());
                    break;
                case FilterType.ChebyshevII:
                    AddRowToTable(tlp, "Stopband attenuation (dB):", ((Chebyshev2)thisFilter).StopBandAttenuationDb.ToString());
                    break;
                case FilterType.Elliptic:
                    AddRowToTable(tlp, "Ripple (dB):", ((Elliptic1)thisFilter).PassBandRipple.ToString());
                    AddRowToTable(tlp, "Roll-off (dB)", ((Elliptic1)thisFilter).RollOff.ToString());
                    break;
            }
        }

        private void AddRowToTable(TableLayoutPanel tlp, string label, string value)
        {
            Label lblLabel = new Label();
            lblLabel.Dock = DockStyle.Right;
            lblLabel.Text = label;
            lblLabel.AutoSize = true;

            Label lblValue = new Label();
            lblValue.Dock = DockStyle.Left;
            lblValue.Text = value;
            lblValue.AutoSize = true;

            tlp.Controls.Add(lblLabel);
            tlp.Controls.Add(lblValue);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDisplay));
            this.SuspendLayout();
            // 
            // FilterDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(271, 277);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FilterDisplay";
            this.Text = "Applied filters";
            this.ResumeLayout(false);

        }

        #endregion
    }
}

namespace FileViewer.Views.SettingsForms
{
    partial class FilterParameterForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox grpBox_BasicFilterParams;

        private System.Windows.Forms.Label lbl_FilterType;
        private System.Windows.Forms.Label lbl_FilterName;

        private System.Windows.Forms.TextBox txt_FilterName;

        private System.Windows.Forms.ComboBox cBox_FilterPassType;
        private System.Windows.Forms.ComboBox cBox_FilterType;

        private System.Windows.Forms.Label lbl_FilterPassType;
        private System.Windows.Forms.ComboBox cBox_Order;
        private System.Windows.Forms.Label lbl_Order;

        private System.Windows.Forms.GroupBox grpBox_AdvancedFilterOptions;
        private System.Windows.Forms.Label lbl_StopBandAttenuationDb;
        private System.Windows.Forms.Label lbl_PassbandRipple;
        private System.Windows.Forms.Label lbl_Bandwidth;
        private System.Windows.Forms.Label lbl_CenterFrequency;
        private System.Windows.Forms.Label lbl_CutoffFrequency;
        private System.Windows.Forms.TextBox txt_StopBandAttenuationDb;
        private System.Windows.Forms.TextBox txt_PassbandRipple;
        private System.Windows.Forms.TextBox txt_Bandwidth;
        private System.Windows.Forms.TextBox txt_CenterFrequency;
        private System.Windows.Forms.TextBox txt_CutoffFrequency;

        private System.Windows.Forms.Button btn_DisplayFilter;
        private System.Windows.Forms.Button btn_CreateFilter;
        private System.Windows.Forms.TextBox txt_Rolloff;
        private System.Windows.Forms.Label lbl_Rolloff;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterParameterForm));
            this.grpBox_BasicFilterParams = new System.Windows.Forms.GroupBox();
            this.cBox_Order = new System.Windows.Forms.ComboBox();
            this.lbl_Order = new System.Windows.Forms.Label();
            this.cBox_FilterPassType = new System.Windows.Forms.ComboBox();
            this.cBox_FilterType = new System.Windows.Forms.ComboBox();
            this.lbl_FilterPassType = new System.Windows.Forms.Label();
            this.txt_FilterName = new System.Windows.Forms.TextBox();
            this.lbl_FilterType = new System.Windows.Forms.Label();
            this.lbl_FilterName = new System.Windows.Forms.Label();
            this.grpBox_AdvancedFilterOptions = new System.Windows.Forms.GroupBox();
            this.txt_Rolloff = new System.Windows.Forms.TextBox();
            this.lbl_Rolloff = new System.Windows.Forms.Label();
            this.txt_StopBandAttenuationDb = new System.Windows.Forms.TextBox();
            this.txt_PassbandRipple = new System.Windows.Forms.TextBox();
            this.txt_Bandwidth = new System.Windows.Forms.TextBox();
            this.txt_CenterFrequency = new System.Windows.Forms.TextBox();
            this.txt_CutoffFrequency = new System.Windows.Forms.TextBox();
            this.lbl_StopBandAttenuationDb = new System.Windows.Forms.Label();
            this.lbl_PassbandRipple = new System.Windows.Forms.Label();
            this.lbl_Bandwidth = new System.Windows.Forms.Label();
            this.lbl_CenterFrequency = new System.Windows.Forms.Label();
            this.lbl_CutoffFrequency = new System.Windows.Forms.Label();
            this.btn_DisplayFilter = new System.Windows.Forms.Button();
            this.btn_CreateFilter = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.grpBox_BasicFilterParams.SuspendLayout();
            this.grpBox_AdvancedFilterOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBox_BasicFilterParams
            // 
            this.grpBox_BasicFilterParams.Controls.Add(this.cBox_Order);
            this.grpBox_BasicFilterParams.Controls.Add(this.lbl_Order);
            this.grpBox_BasicFilterParams.Controls.Add(this.cBox_FilterPassType);
            this.grpBox_BasicFilterParams.Controls.Add(this.cBox_FilterType);
            this.grpBox_BasicFilterParams.Controls.Add(this.lbl_FilterPassType);
            this.grpBox_BasicFilterParams.Controls.Add(this.txt_FilterName);
            this.grpBox_BasicFilterParams.Controls.Add(this.lbl_FilterType);
            this.grpBox_BasicFilterParams.Controls.Add(this.lbl_FilterName);
            this.grpBox_BasicFilterParams.Location = new System.Drawing.Point(4, 12);
            this.grpBox_BasicFilterParams.Name = "grpBox_BasicFilterParams";
            this.grpBox_BasicFilterParams.Size = new System.Drawing.Size(276, 144);
            this.grpBox_BasicFilterParams.TabIndex = 0;
            this.grpBox_BasicFilterParams.TabStop = false;
            this.grpBox_BasicFilterParams.Text = "Basic filter parameters";
            // 
            // cBox_Order
            // 
            this.cBox_Order.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_Order.FormattingEnabled = true;
            this.cBox_Order.Items.AddRange(new object[] {
            "2",
            "4",
            "6",
            "8",
            "10",
            "12"});
            this.cBox_Order.Location = new System.Drawing.Point(97, 117);
            this.cBox_Order.Name = "cBox_Order";
            this.cBox_Order.Size = new System.Drawing.Size(96, 21);
            this.cBox_Order.TabIndex = 7;
            // 
            // lbl_Order
            // 
            this.lbl_Order.AutoSize = true;
            this.lbl_Order.Location = new System.Drawing.Point(32, 116);
            this.lbl_Order.Name = "lbl_Order";
            this.lbl_Order.Size = new System.Drawing.Size(36, 13);
            this.lbl_Order.TabIndex = 6;
            this.lbl_Order.Text = "Order:";
            // 
            // cBox_FilterPassType
            // 
            this.cBox_FilterPassType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_FilterPassType.FormattingEnabled = true;
            this.cBox_FilterPassType.Items.AddRange(new object[] {
            "Lowpass",
            "Highpass",
            "Bandpass",
            "Bandstop"});
            this.cBox_FilterPassType.Location = new System.Drawing.Point(98, 87);
            this.cBox_FilterPassType.Name = "cBox_FilterPassType";
            this.cBox_FilterPassType.Size = new System.Drawing.Size(96, 21);
            this.cBox_FilterPassType.TabIndex = 5;
            this.cBox_FilterPassType.SelectedIndexChanged += new System.EventHandler(this.cBox_FilterPassType_SelectedIndexChanged);
            // 
            // cBox_FilterType
            // 
            this.cBox_FilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBox_FilterType.FormattingEnabled = true;
            this.cBox_FilterType.Items.AddRange(new object[] {
            "Bessel",
            "Butterworth",
            "Chebyshev Type I",
            "Chebyshev Type II"});
            this.cBox_FilterType.Location = new System.Drawing.Point(97, 58);
            this.cBox_FilterType.Name = "cBox_FilterType";
            this.cBox_FilterType.Size = new System.Drawing.Size(96, 21);
            this.cBox_FilterType.TabIndex = 4;
            this.cBox_FilterType.SelectedIndexChanged += new System.EventHandler(this.cBox_FilterType_SelectedIndexChanged);
            // 
            // lbl_FilterPassType
            // 
            this.lbl_FilterPassType.AutoSize = true;
            this.lbl_FilterPassType.Location = new System.Drawing.Point(7, 91);
            this.lbl_FilterPassType.Name = "lbl_FilterPassType";
            this.lbl_FilterPassType.Size = new System.Drawing.Size(80, 13);
            this.lbl_FilterPassType.TabIndex = 3;
            this.lbl_FilterPassType.Text = "Filter pass type:";
            // 
            // txt_FilterName
            // 
            this.txt_FilterName.Location = new System.Drawing.Point(97, 29);
            this.txt_FilterName.Name = "txt_FilterName";
            this.txt_FilterName.Size = new System.Drawing.Size(97, 20);
            this.txt_FilterName.TabIndex = 2;
            // 
            // lbl_FilterType
            // 
            this.lbl_FilterType.AutoSize = true;
            this.lbl_FilterType.Location = new System.Drawing.Point(23, 64);
            this.lbl_FilterType.Name = "lbl_FilterType";
            this.lbl_FilterType.Size = new System.Drawing.Size(55, 13);
            this.lbl_FilterType.TabIndex = 1;
            this.lbl_FilterType.Text = "Filter type:";
            // 
            // lbl_FilterName
            // 
            this.lbl_FilterName.AutoSize = true;
            this.lbl_FilterName.Location = new System.Drawing.Point(19, 32);
            this.lbl_FilterName.Name = "lbl_FilterName";
            this.lbl_FilterName.Size = new System.Drawing.Size(61, 13);
            this.lbl_FilterName.TabIndex = 0;
            this.lbl_FilterName.Text = "Filter name:";
            // 
            // grpBox_AdvancedFilterOptions
            // 
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_Rolloff);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_Rolloff);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_StopBandAttenuationDb);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_PassbandRipple);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_Bandwidth);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_CenterFrequency);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.txt_CutoffFrequency);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_StopBandAttenuationDb);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_PassbandRipple);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_Bandwidth);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_CenterFrequency);
            this.grpBox_AdvancedFilterOptions.Controls.Add(this.lbl_CutoffFrequency);
            this.grpBox_AdvancedFilterOptions.Location = new System.Drawing.Point(5, 160);
            this.grpBox_AdvancedFilterOptions.Name = "grpBox_AdvancedFilterOptions";
            this.grpBox_AdvancedFilterOptions.Size = new System.Drawing.Size(274, 195);
            this.grpBox_AdvancedFilterOptions.TabIndex = 1;
            this.grpBox_AdvancedFilterOptions.TabStop = false;
            this.grpBox_AdvancedFilterOptions.Text = "Advanced filter options";
            // 
            // txt_Rolloff
            // 
            this.txt_Rolloff.Location = new System.Drawing.Point(142, 161);
            this.txt_Rolloff.Name = "txt_Rolloff";
            this.txt_Rolloff.Size = new System.Drawing.Size(97, 20);
            this.txt_Rolloff.TabIndex = 11;
            // 
            // lbl_Rolloff
            // 
            this.lbl_Rolloff.AutoSize = true;
            this.lbl_Rolloff.Location = new System.Drawing.Point(42, 168);
            this.lbl_Rolloff.Name = "lbl_Rolloff";
            this.lbl_Rolloff.Size = new System.Drawing.Size(37, 13);
            this.lbl_Rolloff.TabIndex = 10;
            this.lbl_Rolloff.Text = "Rolloff";
            // 
            // txt_StopBandAttenuationDb
            // 
            this.txt_StopBandAttenuationDb.Location = new System.Drawing.Point(142, 136);
            this.txt_StopBandAttenuationDb.Name = "txt_StopBandAttenuationDb";
            this.txt_StopBandAttenuationDb.Size = new System.Drawing.Size(97, 20);
            this.txt_StopBandAttenuationDb.TabIndex = 9;
            // 
            // txt_PassbandRipple
            // 
            this.txt_PassbandRipple.Location = new System.Drawing.Point(142, 107);
            this.txt_PassbandRipple.Name = "txt_PassbandRipple";
            this.txt_PassbandRipple.Size = new System.Drawing.Size(97, 20);
            this.txt_PassbandRipple.TabIndex = 8;
            // 
            // txt_Bandwidth
            // 
            this.txt_Bandwidth.Location = new System.Drawing.Point(142, 81);
            this.txt_Bandwidth.Name = "txt_Bandwidth";
            this.txt_Bandwidth.Size = new System.Drawing.Size(97, 20);
            this.txt_Bandwidth.TabIndex = 7;
            // 
            // txt_CenterFrequency
            // 
            this.txt_CenterFrequency.Location = new System.Drawing.Point(142, 51);
            this.txt_CenterFrequency.Name = "txt_CenterFrequency";
            this.txt_CenterFrequency.Size = new System.Drawing.Size(97, 20);
            this.txt_CenterFrequency.TabIndex = 6;
            // 
            // txt_CutoffFrequency
            // 
            this.txt_CutoffFrequency.Location = new System.Drawing.Point(142, 24);
            this.txt_CutoffFrequency.Name = "txt_CutoffFrequency";
            this.txt_CutoffFrequency.Size = new System.Drawing.Size(97, 20);
            this.txt_CutoffFrequency.TabIndex = 5;
            // 
            // lbl_StopBandAttenuationDb
            // 
            this.lbl_StopBandAttenuationDb.AutoSize = true;
            this.lbl_StopBandAttenuationDb.Location = new System.Drawing.Point(14, 139);
            this.lbl_StopBandAttenuationDb.Name = "lbl_StopBandAttenuationDb";
            this.lbl_StopBandAttenuationDb.Size = new System.Drawing.Size(106, 13);
            this.lbl_StopBandAttenuationDb.TabIndex = 4;
            this.lbl_StopBandAttenuationDb.Text = "Stopband attenuation (dB):";
            // 
            // lbl_PassbandRipple
            // 
            this.lbl_PassbandRipple.AutoSize = true;
            this.lbl_PassbandRipple.Location = new System.Drawing.Point(14, 110);
            this.lbl_PassbandRipple.Name = "lbl_PassbandRipple";
            this.lbl_PassbandRipple.Size = new System.Drawing.Size(107, 13);
            this.lbl_PassbandRipple.TabIndex = 3;
            this.lbl_PassbandRipple.Text = "Passband ripple (dB):";
            // 
            // lbl_Bandwidth
            // 
            this.lbl_Bandwidth.AutoSize = true;
            this.lbl_Bandwidth.Location = new System.Drawing.Point(26, 83);
            this.lbl_Bandwidth.Name = "lbl_Bandwidth";
            this.lbl_Bandwidth.Size = new System.Drawing.Size(82, 13);
            this.lbl_Bandwidth.TabIndex = 2;
            this.lbl_Bandwidth.Text = "Bandwidth (Hz):";
            // 
            // lbl_CenterFrequency
            // 
            this.lbl_CenterFrequency.AutoSize = true;
            this.lbl_CenterFrequency.Location = new System.Drawing.Point(14, 54);
            this.lbl_CenterFrequency.Name = "lbl_CenterFrequency";
            this.lbl_CenterFrequency.Size = new System.Drawing.Size(113, 13);
            this.lbl_CenterFrequency.TabIndex = 1;
            this.lbl_CenterFrequency.Text = "Center frequency (Hz):";
            // 
            // lbl_CutoffFrequency
            // 
            this.lbl_CutoffFrequency.AutoSize = true;
            this.lbl_CutoffFrequency.Location = new System.Drawing.Point(17, 27);
            this.lbl_CutoffFrequency.Name = "lbl_CutoffFrequency";
            this.lbl_CutoffFrequency.Size = new System.Drawing.Size(110, 13);
            this.lbl_CutoffFrequency.TabIndex = 0;
            this.lbl_CutoffFrequency.Text = "Cutoff frequency (Hz):";
            // 
            // btn_DisplayFilter
            // 
            this.btn_DisplayFilter.Location = new System.Drawing.Point(31, 364);
            this.btn_DisplayFilter.Name = "btn_DisplayFilter";
            this.btn_DisplayFilter.Size = new System.Drawing.Size(82, 26);
            this.btn_DisplayFilter.TabIndex = 2;
            this.btn_DisplayFilter.Text = "Display filter";
            this.btn_DisplayFilter.UseVisualStyleBackColor = true;
            this.btn_DisplayFilter.Click += new System.EventHandler(this.btn_DisplayFilter_Click);
            // 
            // btn_CreateFilter
            // 
            this.btn_CreateFilter.Location = new System.Drawing.Point(156, 364);
            this.btn_CreateFilter.Name = "btn_CreateFilter";
            this.btn_CreateFilter.Size = new System.Drawing.Size(75, 26);
            this.btn_CreateFilter.TabIndex = 3;
            this.btn_CreateFilter.Text = "Create filter";
            this.btn_CreateFilter.UseVisualStyleBackColor = true;
            this.btn_CreateFilter.Click += new System.EventHandler(this.btn_CreateFilter_Click);
            // 
            // FilterParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 407);
            this.Controls.Add(this.btn_CreateFilter);
            this.Controls.Add(this.btn_DisplayFilter);
            this.Controls.Add(this.grpBox_AdvancedFilterOptions);
            this.Controls.Add(this.grpBox_BasicFilterParams);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FilterParameterForm";
            this.Text = "Design custom filter";
            this.grpBox_BasicFilterParams.ResumeLayout(false);
            this.grpBox_BasicFilterParams.PerformLayout();
            this.grpBox_AdvancedFilterOptions.ResumeLayout(false);
            this.grpBox_AdvancedFilterOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        System.Windows.Forms.DialogResult IFilterParameterForm.ShowDialog()
        {
            return ShowDialog();
        }
    }
}

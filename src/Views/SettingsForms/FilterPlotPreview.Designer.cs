namespace FileViewer.Views.SettingsForms
{
    partial class FilterPlotPreview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterPlotPreview));
            this.tab_FilterResponse = new System.Windows.Forms.TabControl();
            this.tab_StepResponse = new System.Windows.Forms.TabPage();
            this.tab_FrequencyResponse = new System.Windows.Forms.TabPage();
            this.tab_FilterResponse.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_FilterResponse
            // 
            this.tab_FilterResponse.Controls.Add(this.tab_StepResponse);
            this.tab_FilterResponse.Controls.Add(this.tab_FrequencyResponse);
            this.tab_FilterResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_FilterResponse.Location = new System.Drawing.Point(0, 0);
            this.tab_FilterResponse.Name = "tab_FilterResponse";
            this.tab_FilterResponse.SelectedIndex = 0;
            this.tab_FilterResponse.Size = new System.Drawing.Size(800, 450);
            this.tab_FilterResponse.TabIndex = 0;
            // 
            // tab_StepResponse
            // 
            this.tab_StepResponse.Location = new System.Drawing.Point(4, 22);
            this.tab_StepResponse.Name = "tab_StepResponse";
            this.tab_StepResponse.Padding = new System.Windows.Forms.Padding(3);
            this.tab_StepResponse.Size = new System.Drawing.Size(792, 424);
            this.tab_StepResponse.TabIndex = 0;
            this.tab_StepResponse.Text = "Step response";
            this.tab_StepResponse.UseVisualStyleBackColor = true;
            // 
            // tab_FrequencyResponse
            // 
            this.tab_FrequencyResponse.Location = new System.Drawing.Point(4, 22);
            this.tab_FrequencyResponse.Name = "tab_FrequencyResponse";
            this.tab_FrequencyResponse.Padding = new System.Windows.Forms.Padding(3);
            this.tab_FrequencyResponse.Size = new System.Drawing.Size(792, 424);
            this.tab_FrequencyResponse.TabIndex = 1;
            this.tab_FrequencyResponse.Text = "Frequency response";
            this.tab_FrequencyResponse.UseVisualStyleBackColor = true;
            // 
            // FilterPlotPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.tab_FilterResponse);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FilterPlotPreview";
            this.Text = "Filter response";
            this.tab_FilterResponse.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tab_FilterResponse;
        internal System.Windows.Forms.TabPage tab_StepResponse;
        internal System.Windows.Forms.TabPage tab_FrequencyResponse;
    }
}

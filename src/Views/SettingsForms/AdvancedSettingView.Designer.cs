namespace FileViewer.Views.SettingsForms
{
    partial class AdvancedSettingView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSettingView));
            this.lbl_continuousFilterBuffer = new System.Windows.Forms.Label();
            this.grp_filterSettings = new System.Windows.Forms.GroupBox();
            this.txt_NBackAudio = new System.Windows.Forms.TextBox();
            this.lbl_NBackAudio = new System.Windows.Forms.Label();
            this.txt_NBackSpike = new System.Windows.Forms.TextBox();
            this.lbl_NBackSpike = new System.Windows.Forms.Label();
            this.btn_ApplyNBack = new System.Windows.Forms.Button();
            this.txt_NBackContinuous = new System.Windows.Forms.TextBox();
            this.lbl_NBackContinuous = new System.Windows.Forms.Label();
            this.grp_filterSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_continuousFilterBuffer
            // 
            this.lbl_continuousFilterBuffer.AutoSize = true;
            this.lbl_continuousFilterBuffer.Location = new System.Drawing.Point(41, 28);
            this.lbl_continuousFilterBuffer.Name = "lbl_continuousFilterBuffer";
            this.lbl_continuousFilterBuffer.Size = new System.Drawing.Size(0, 13);
            this.lbl_continuousFilterBuffer.TabIndex = 0;
            // 
            // grp_filterSettings
            // 
            this.grp_filterSettings.Controls.Add(this.txt_NBackAudio);
            this.grp_filterSettings.Controls.Add(this.lbl_NBackAudio);
            this.grp_filterSettings.Controls.Add(this.txt_NBackSpike);
            this.grp_filterSettings.Controls.Add(this.lbl_NBackSpike);
            this.grp_filterSettings.Controls.Add(this.btn_ApplyNBack);
            this.grp_filterSettings.Controls.Add(this.txt_NBackContinuous);
            this.grp_filterSettings.Controls.Add(this.lbl_NBackContinuous);
            this.grp_filterSettings.Location = new System.Drawing.Point(12, 28);
            this.grp_filterSettings.Name = "grp_filterSettings";
            this.grp_filterSettings.Size = new System.Drawing.Size(307, 148);
            this.grp_filterSettings.TabIndex = 11;
            this.grp_filterSettings.TabStop = false;
            this.grp_filterSettings.Text = "Filter settings";
            // 
            // txt_NBackAudio
            // 
            this.txt_NBackAudio.Enabled = false;
            this.txt_NBackAudio.Location = new System.Drawing.Point(162, 98);
            this.txt_NBackAudio.Name = "txt_NBackAudio";
            this.txt_NBackAudio.Size = new System.Drawing.Size(61, 20);
            this.txt_NBackAudio.TabIndex = 6;
            // 
            // lbl_NBackAudio
            // 
            this.lbl_NBackAudio.AutoSize = true;
            this.lbl_NBackAudio.Location = new System.Drawing.Point(27, 101);
            this.lbl_NBackAudio.Name = "lbl_NBackAudio";
            this.lbl_NBackAudio.Size = new System.Drawing.Size(123, 13);
            this.lbl_NBackAudio.TabIndex = 5;
            this.lbl_NBackAudio.Text = "Size of audio filter buffer:";
            // 
            // txt_NBackSpike
            // 
            this.txt_NBackSpike.Enabled = false;
            this.txt_NBackSpike.Location = new System.Drawing.Point(162, 57);
            this.txt_NBackSpike.Name = "txt_NBackSpike";
            this.txt_NBackSpike.Size = new System.Drawing.Size(61, 20);
            this.txt_NBackSpike.TabIndex = 4;
            // 
            // lbl_NBackSpike
            // 
            this.lbl_NBackSpike.AutoSize = true;
            this.lbl_NBackSpike.Location = new System.Drawing.Point(30, 62);
            this.lbl_NBackSpike.Name = "lbl_NBackSpike";
            this.lbl_NBackSpike.Size = new System.Drawing.Size(122, 13);
            this.lbl_NBackSpike.TabIndex = 3;
            this.lbl_NBackSpike.Text = "Size of spike filter buffer:";
            // 
            // btn_ApplyNBack
            // 
            this.btn_ApplyNBack.Location = new System.Drawing.Point(237, 53);
            this.btn_ApplyNBack.Name = "btn_ApplyNBack";
            this.btn_ApplyNBack.Size = new System.Drawing.Size(60, 26);
            this.btn_ApplyNBack.TabIndex = 2;
            this.btn_ApplyNBack.Text = "Apply";
            this.btn_ApplyNBack.UseVisualStyleBackColor = true;
            this.btn_ApplyNBack.Click += new System.EventHandler(this.btn_ApplyNBack_Click);
            // 
            // txt_NBackContinuous
            // 
            this.txt_NBackContinuous.Enabled = false;
            this.txt_NBackContinuous.Location = new System.Drawing.Point(162, 21);
            this.txt_NBackContinuous.Name = "txt_NBackContinuous";
            this.txt_NBackContinuous.Size = new System.Drawing.Size(61, 20);
            this.txt_NBackContinuous.TabIndex = 1;
            // 
            // lbl_NBackContinuous
            // 
            this.lbl_NBackContinuous.AutoSize = true;
            this.lbl_NBackContinuous.Location = new System.Drawing.Point(7, 24);
            this.lbl_NBackContinuous.Name = "lbl_NBackContinuous";
            this.lbl_NBackContinuous.Size = new System.Drawing.Size(149, 13);
            this.lbl_NBackContinuous.TabIndex = 0;
            this.lbl_NBackContinuous.Text = "Size of continuous filter buffer:";
            // 
            // AdvancedSettingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 204);
            this.Controls.Add(this.grp_filterSettings);
            this.Controls.Add(this.lbl_continuousFilterBuffer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AdvancedSettingView";
            this.Text = "Advanced settings";
            this.grp_filterSettings.ResumeLayout(false);
            this.grp_filterSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lbl_continuousFilterBuffer;
        private System.Windows.Forms.GroupBox grp_filterSettings;
        private System.Windows.Forms.Label lbl_NBackAudio;
        private System.Windows.Forms.Label lbl_NBackSpike;
        private System.Windows.Forms.Button btn_ApplyNBack;
        private System.Windows.Forms.Label lbl_NBackContinuous;
        public System.Windows.Forms.TextBox txt_NBackAudio;
        public System.Windows.Forms.TextBox txt_NBackSpike;
        public System.Windows.Forms.TextBox txt_NBackContinuous;
    }
}

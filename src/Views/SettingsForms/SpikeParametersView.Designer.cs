namespace FileViewer.Views.SettingsForms
{
    partial class SpikeParametersView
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpikeParametersView));
            this.lbl_preSpike = new System.Windows.Forms.Label();
            this.lbl_postSpike = new System.Windows.Forms.Label();
            this.txt_preSpikeMs = new System.Windows.Forms.TextBox();
            this.txt_postSpikeMs = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lbl_hysteresis = new System.Windows.Forms.Label();
            this.txt_Hysteresis = new System.Windows.Forms.TextBox();
            this.pBox_Help = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pBox_Help)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_preSpike
            // 
            this.lbl_preSpike.AutoSize = true;
            this.lbl_preSpike.Location = new System.Drawing.Point(32, 51);
            this.lbl_preSpike.Name = "lbl_preSpike";
            this.lbl_preSpike.Size = new System.Drawing.Size(73, 13);
            this.lbl_preSpike.TabIndex = 0;
            this.lbl_preSpike.Text = "Pre-spike (ms)";
            // 
            // lbl_postSpike
            // 
            this.lbl_postSpike.AutoSize = true;
            this.lbl_postSpike.Location = new System.Drawing.Point(27, 88);
            this.lbl_postSpike.Name = "lbl_postSpike";
            this.lbl_postSpike.Size = new System.Drawing.Size(78, 13);
            this.lbl_postSpike.TabIndex = 1;
            this.lbl_postSpike.Text = "Post-spike (ms)";
            // 
            // txt_preSpikeMs
            // 
            this.txt_preSpikeMs.Location = new System.Drawing.Point(138, 48);
            this.txt_preSpikeMs.Name = "txt_preSpikeMs";
            this.txt_preSpikeMs.Size = new System.Drawing.Size(84, 20);
            this.txt_preSpikeMs.TabIndex = 2;
            this.txt_preSpikeMs.Text = "1";
            // 
            // txt_postSpikeMs
            // 
            this.txt_postSpikeMs.Location = new System.Drawing.Point(138, 85);
            this.txt_postSpikeMs.Name = "txt_postSpikeMs";
            this.txt_postSpikeMs.Size = new System.Drawing.Size(84, 20);
            this.txt_postSpikeMs.TabIndex = 3;
            this.txt_postSpikeMs.Text = "2";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(88, 157);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(109, 25);
            this.button1.TabIndex = 4;
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbl_hysteresis
            // 
            this.lbl_hysteresis.AutoSize = true;
            this.lbl_hysteresis.Location = new System.Drawing.Point(50, 124);
            this.lbl_hysteresis.Name = "lbl_hysteresis";
            this.lbl_hysteresis.Size = new System.Drawing.Size(55, 13);
            this.lbl_hysteresis.TabIndex = 5;
            this.lbl_hysteresis.Text = "Hysteresis";
            // 
            // txt_Hysteresis
            // 
            this.txt_Hysteresis.Location = new System.Drawing.Point(138, 121);
            this.txt_Hysteresis.Name = "txt_Hysteresis";
            this.txt_Hysteresis.Size = new System.Drawing.Size(84, 20);
            this.txt_Hysteresis.TabIndex = 6;
            this.txt_Hysteresis.Text = "0.2";
            // 
            // pBox_Help
            // 
            this.pBox_Help.ErrorImage = null;
            this.pBox_Help.Image = global::FileViewer.Properties.Resources.HelpIcon2;
            this.pBox_Help.Location = new System.Drawing.Point(103, 117);
            this.pBox_Help.Name = "pBox_Help";
            this.pBox_Help.Size = new System.Drawing.Size(27, 30);
            this.pBox_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBox_Help.TabIndex = 7;
            this.pBox_Help.TabStop = false;
            // 
            // SpikeParametersView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.pBox_Help);
            this.Controls.Add(this.txt_Hysteresis);
            this.Controls.Add(this.lbl_hysteresis);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txt_postSpikeMs);
            this.Controls.Add(this.txt_preSpikeMs);
            this.Controls.Add(this.lbl_postSpike);
            this.Controls.Add(this.lbl_preSpike);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SpikeParametersView";
            this.Text = "Spike parameter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SpikeParametersView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pBox_Help)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_preSpike;
        private System.Windows.Forms.Label lbl_postSpike;
        private System.Windows.Forms.TextBox txt_preSpikeMs;
        private System.Windows.Forms.TextBox txt_postSpikeMs;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbl_hysteresis;
        private System.Windows.Forms.TextBox txt_Hysteresis;
        private System.Windows.Forms.PictureBox pBox_Help;
    }
}

namespace FileViewer.FileParser
{
    partial class MetadataManualEntry
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chk_neuralSigned;
        private System.Windows.Forms.TextBox txt_num_channels;
        private System.Windows.Forms.TextBox txt_samplePeriod;
        private System.Windows.Forms.TextBox txt_adcResolution;
        private System.Windows.Forms.TextBox txt_numNeuralBits;
        private System.Windows.Forms.Button btn_submit;
        private System.Windows.Forms.ComboBox cbox_acclRange;
        private System.Windows.Forms.ComboBox cbox_gyroRange;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txt_audioSampleRate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_AudioNumBits;
        private System.Windows.Forms.CheckBox chk_audioSigned;
        private System.Windows.Forms.CheckBox chk_audioPresent;
        public int numChannels { get; private set; }
        public float samplePeriod { get; private set; }
        public float adcResolution { get; private set; }
        public bool neuralSigned { get; private set; }
        public int numNeuralBits { get; private set; }

        public float accelerometerRange { get; private set; }
        public float gyroscopeRange { get; private set; }
        public int? numAudioBits { get; private set; }
        public int? audioSampleRate { get; private set; }
        public bool? audioSigned { get; private set; }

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chk_neuralSigned = new System.Windows.Forms.CheckBox();
            this.txt_num_channels = new System.Windows.Forms.TextBox();
            this.txt_samplePeriod = new System.Windows.Forms.TextBox();
            this.txt_adcResolution = new System.Windows.Forms.TextBox();
            this.txt_numNeuralBits = new System.Windows.Forms.TextBox();
            this.btn_submit = new System.Windows.Forms.Button();
            this.cbox_acclRange = new System.Windows.Forms.ComboBox();
            this.cbox_gyroRange = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_audioSampleRate = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_AudioNumBits = new System.Windows.Forms.TextBox();
            this.chk_audioSigned = new System.Windows.Forms.CheckBox();
            this.chk_audioPresent = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Number of channels:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(64, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Sampling period (μs):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(64, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "ADC resolution (μV):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(64, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Number of neural bits:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(37, 154);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Accelerometer range (g):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 179);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(128, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Gyroscope range (deg/s):";
            // 
            // chk_neuralSigned
            // 
            this.chk_neuralSigned.AutoSize = true;
            this.chk_neuralSigned.Location = new System.Drawing.Point(237, 128);
            this.chk_neuralSigned.Name = "chk_neuralSigned";
            this.chk_neuralSigned.Size = new System.Drawing.Size(115, 17);
            this.chk_neuralSigned.TabIndex = 7;
            this.chk_neuralSigned.Text = "Neural data signed";
            this.chk_neuralSigned.UseVisualStyleBackColor = true;
            // 
            // txt_num_channels
            // 
            this.txt_num_channels.Location = new System.Drawing.Point(172, 30);
            this.txt_num_channels.Name = "txt_num_channels";
            this.txt_num_channels.Size = new System.Drawing.Size(59, 20);
            this.txt_num_channels.TabIndex = 8;
            // 
            // txt_samplePeriod
            // 
            this.txt_samplePeriod.Location = new System.Drawing.Point(172, 64);
            this.txt_samplePeriod.Name = "txt_samplePeriod";
            this.txt_samplePeriod.Size = new System.Drawing.Size(59, 20);
            this.txt_samplePeriod.TabIndex = 9;
            // 
            // txt_adcResolution
            // 
            this.txt_adcResolution.Location = new System.Drawing.Point(172, 97);
            this.txt_adcResolution.Name = "txt_adcResolution";
            this.txt_adcResolution.Size = new System.Drawing.Size(59, 20);
            this.txt_adcResolution.TabIndex = 10;
            // 
            // txt_numNeuralBits
            // 
            this.txt_numNeuralBits.Location = new System.Drawing.Point(172, 124);
            this.txt_numNeuralBits.Name = "txt_numNeuralBits";
            this.txt_numNeuralBits.Size = new System.Drawing.Size(59, 20);
            this.txt_numNeuralBits.TabIndex = 11;
            // 
            // btn_submit
            // 
            this.btn_submit.Location = new System.Drawing.Point(116, 306);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(115, 45);
            this.btn_submit.TabIndex = 14;
            this.btn_submit.Text = "Submit";
            this.btn_submit.UseVisualStyleBackColor = true;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // cbox_acclRange
            // 
            this.cbox_acclRange.FormattingEnabled = true;
            this.cbox_acclRange.Items.AddRange(new object[] {
            "2",
            "4",
            "8",
            "16"});
            this.cbox_acclRange.Location = new System.Drawing.Point(172, 151);
            this.cbox_acclRange.Name = "cbox_acclRange";
            this.cbox_acclRange.Size = new System.Drawing.Size(63, 21);
            this.cbox_acclRange.TabIndex = 15;
            this.cbox_acclRange.Text = "2";
            // 
            // cbox_gyroRange
            // 
            this.cbox_gyroRange.FormattingEnabled = true;
            this.cbox_gyroRange.Items.AddRange(new object[] {
            "250",
            "500",
            "1000",
            "2000"});
            this.cbox_gyroRange.Location = new System.Drawing.Point(172, 176);
            this.cbox_gyroRange.Name = "cbox_gyroRange";
            this.cbox_gyroRange.Size = new System.Drawing.Size(63, 21);
            this.cbox_gyroRange.TabIndex = 16;
            this.cbox_gyroRange.Text = "250";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(40, 241);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(124, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Audio sampling rate (Hz):";
            // 
            // txt_audioSampleRate
            // 
            this.txt_audioSampleRate.Location = new System.Drawing.Point(172, 234);
            this.txt_audioSampleRate.Name = "txt_audioSampleRate";
            this.txt_audioSampleRate.Size = new System.Drawing.Size(59, 20);
            this.txt_audioSampleRate.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(54, 270);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(106, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "Audio number of bits:";
            // 
            // txt_AudioNumBits
            // 
            this.txt_AudioNumBits.Location = new System.Drawing.Point(172, 267);
            this.txt_AudioNumBits.Name = "txt_AudioNumBits";
            this.txt_AudioNumBits.Size = new System.Drawing.Size(59, 20);
            this.txt_AudioNumBits.TabIndex = 20;
            // 
            // chk_audioSigned
            // 
            this.chk_audioSigned.AutoSize = true;
            this.chk_audioSigned.Location = new System.Drawing.Point(237, 269);
            this.chk_audioSigned.Name = "chk_audioSigned";
            this.chk_audioSigned.Size = new System.Drawing.Size(111, 17);
            this.chk_audioSigned.TabIndex = 21;
            this.chk_audioSigned.Text = "Audio data signed";
            this.chk_audioSigned.UseVisualStyleBackColor = true;
            // 
            // chk_audioPresent
            // 
            this.chk_audioPresent.AutoSize = true;
            this.chk_audioPresent.Location = new System.Drawing.Point(136, 212);
            this.chk_audioPresent.Name = "chk_audioPresent";
            this.chk_audioPresent.Size = new System.Drawing.Size(91, 17);
            this.chk_audioPresent.TabIndex = 22;
            this.chk_audioPresent.Text = "Audio present";
            this.chk_audioPresent.UseVisualStyleBackColor = true;
            // 
            // MetadataManualEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 389);
            this.Controls.Add(this.chk_audioPresent);
            this.Controls.Add(this.chk_audioSigned);
            this.Controls.Add(this.txt_AudioNumBits);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txt_audioSampleRate);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbox_gyroRange);
            this.Controls.Add(this.cbox_acclRange);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.txt_numNeuralBits);
            this.Controls.Add(this.txt_adcResolution);
            this.Controls.Add(this.txt_samplePeriod);
            this.Controls.Add(this.txt_num_channels);
            this.Controls.Add(this.chk_neuralSigned);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MetadataManualEntry";
            this.Text = "Enter Metadata";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

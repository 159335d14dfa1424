using System.ComponentModel;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{
    partial class MotionSensorRange
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotionSensorRange));
            this.grp_Accelerometer = new System.Windows.Forms.GroupBox();
            this.accel3 = new System.Windows.Forms.RadioButton();
            this.accel2 = new System.Windows.Forms.RadioButton();
            this.accel1 = new System.Windows.Forms.RadioButton();
            this.accel0 = new System.Windows.Forms.RadioButton();
            this.grp_Gyroscope = new System.Windows.Forms.GroupBox();
            this.gyro3 = new System.Windows.Forms.RadioButton();
            this.gyro2 = new System.Windows.Forms.RadioButton();
            this.gyro1 = new System.Windows.Forms.RadioButton();
            this.gyro0 = new System.Windows.Forms.RadioButton();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.grp_Accelerometer.SuspendLayout();
            this.grp_Gyroscope.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Accelerometer
            // 
            this.grp_Accelerometer.Controls.Add(this.accel3);
            this.grp_Accelerometer.Controls.Add(this.accel2);
            this.grp_Accelerometer.Controls.Add(this.accel1);
            this.grp_Accelerometer.Controls.Add(this.accel0);
            this.grp_Accelerometer.Location = new System.Drawing.Point(30, 29);
            this.grp_Accelerometer.Name = "grp_Accelerometer";
            this.grp_Accelerometer.Size = new System.Drawing.Size(172, 167);
            this.grp_Accelerometer.TabIndex = 2;
            this.grp_Accelerometer.TabStop = false;
            this.grp_Accelerometer.Text = "Accelerometer range";
            // 
            // accel3
            // 
            this.accel3.AutoSize = true;
            this.accel3.Location = new System.Drawing.Point(44, 135);
            this.accel3.Name = "accel3";
            this.accel3.Size = new System.Drawing.Size(85, 17);
            this.accel3.TabIndex = 3;
            this.accel3.TabStop = true;
            this.accel3.Text = "radioButton3";
            this.accel3.UseVisualStyleBackColor = true;
            // 
            // accel2
            // 
            this.accel2.AutoSize = true;
            this.accel2.Location = new System.Drawing.Point(44, 98);
            this.accel2.Name = "accel2";
            this.accel2.Size = new System.Drawing.Size(85, 17);
            this.accel2.TabIndex = 2;
            this.accel2.TabStop = true;
            this.accel2.Text = "radioButton3";
            this.accel2.UseVisualStyleBackColor = true;
            // 
            // accel1
            // 
            this.accel1.AutoSize = true;
            this.accel1.Location = new System.Drawing.Point(44, 64);
            this.accel1.Name = "accel1";
            this.accel1.Size = new System.Drawing.Size(85, 17);
            this.accel1.TabIndex = 1;
            this.accel1.TabStop = true;
            this.accel1.Text = "radioButton2";
            this.accel1.UseVisualStyleBackColor = true;
            // 
            // accel0
            // 
            this.accel0.AutoSize = true;
            this.accel0.Location = new System.Drawing.Point(44, 30);
            this.accel0.Name = "accel0";
            this.accel0.Size = new System.Drawing.Size(85, 17);
            this.accel0.TabIndex = 0;
            this.accel0.TabStop = true;
            this.accel0.Text = "radioButton1";
            this.accel0.UseVisualStyleBackColor = true;
            // 
            // grp_Gyroscope
            // 
            this.grp_Gyroscope.Controls.Add(this.gyro3);
            this.grp_Gyroscope.Controls.Add(this.gyro2);
            this.grp_Gyroscope.Controls.Add(this.gyro1);
            this.grp_Gyroscope.Controls.Add(this.gyro0);
            this.grp_Gyroscope.Location = new System.Drawing.Point(29, 202);
            this.grp_Gyroscope.Name = "grp_Gyroscope";
            this.grp_Gyroscope.Size = new System.Drawing.Size(173, 193);
            this.grp_Gyroscope.TabIndex = 3;
            this.grp_Gyroscope.TabStop = false;
            this.grp_Gyroscope.Text = "Gyroscope range";

            this.gyro3.AutoSize = true;
            this.gyro3.Location = new System.Drawing.Point(45, 141);
            this.gyro3.Name = "gyro3";
            this.gyro3.Size = new System.Drawing.Size(85, 17);
            this.gyro3.TabIndex = 3;
            this.gyro3.TabStop = true;
            this.gyro3.Text = "radioButton7";
            this.gyro3.UseVisualStyleBackColor = true;

            this.gyro2.AutoSize = true;
            this.gyro2.Location = new System.Drawing.Point(45, 109);
            this.gyro2.Name = "gyro2";
            this.gyro2.Size = new System.Drawing.Size(85, 17);
            this.gyro2.TabIndex = 2;
            this.gyro2.TabStop = true;
            this.gyro2.Text = "radioButton6";
            this.gyro2.UseVisualStyleBackColor = true;
            // 
            // gyro1
            // 
            this.gyro1.AutoSize = true;
            this.gyro1.Location = new System.Drawing.Point(45, 78);
            this.gyro1.Name = "gyro1";
            this.gyro1.Size = new System.Drawing.Size(85, 17);
            this.gyro1.TabIndex = 1;
            this.gyro1.TabStop = true;
            this.gyro1.Text = "radioButton5";
            this.gyro1.UseVisualStyleBackColor = true;
            // 
            // gyro0
            // 
            this.gyro0.AutoSize = true;
            this.gyro0.Location = new System.Drawing.Point(45, 49);
            this.gyro0.Name = "gyro0";
            this.gyro0.Size = new System.Drawing.Size(85, 17);
            this.gyro0.TabIndex = 0;
            this.gyro0.TabStop = true;
            this.gyro0.Text = "radioButton4";
            this.gyro0.UseVisualStyleBackColor = true;
            // 
            // btn_Apply
            // 
            this.btn_Apply.Location = new System.Drawing.Point(62, 410);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(121, 43);
            this.btn_Apply.TabIndex = 4;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // MotionSensorRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 478);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.grp_Gyroscope);
            this.Controls.Add(this.grp_Accelerometer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MotionSensorRange";
            this.Text = "Motion sensor settings";
            this.grp_Accelerometer.ResumeLayout(false);
            this.grp_Accelerometer.PerformLayout();
            this.grp_Gyroscope.ResumeLayout(false);
            this.grp_Gyroscope.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox grp_Accelerometer;
        private RadioButton accel2;
        private RadioButton accel1;
        private RadioButton accel0;
        private GroupBox grp_Gyroscope;
        private RadioButton gyro3;
        private RadioButton gyro2;
        private RadioButton gyro1;
        private RadioButton gyro0;
        private Button btn_Apply;
        private RadioButton accel3;
    }
}

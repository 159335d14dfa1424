using System.ComponentModel;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{
    partial class MultipleFilterSelection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleFilterSelection));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbox_FilterSelection0 = new System.Windows.Forms.ComboBox();
            this.cbox_FilterSelection1 = new System.Windows.Forms.ComboBox();
            this.cbox_FilterSelection2 = new System.Windows.Forms.ComboBox();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(69, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter 1:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(69, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Filter 2:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(69, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Filter 3:";
            // 
            // cbox_FilterSelection0
            // 
            this.cbox_FilterSelection0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_FilterSelection0.FormattingEnabled = true;
            this.cbox_FilterSelection0.Location = new System.Drawing.Point(116, 64);
            this.cbox_FilterSelection0.Name = "cbox_FilterSelection0";
            this.cbox_FilterSelection0.Size = new System.Drawing.Size(158, 21);
            this.cbox_FilterSelection0.TabIndex = 3;
            // 
            // cbox_FilterSelection1
            // 
            this.cbox_FilterSelection1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_FilterSelection1.FormattingEnabled = true;
            this.cbox_FilterSelection1.Location = new System.Drawing.Point(116, 104);
            this.cbox_FilterSelection1.Name = "cbox_FilterSelection1";
            this.cbox_FilterSelection1.Size = new System.Drawing.Size(158, 21);
            this.cbox_FilterSelection1.TabIndex = 4;
            // 
            // cbox_FilterSelection2
            // 
            this.cbox_FilterSelection2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_FilterSelection2.FormattingEnabled = true;
            this.cbox_FilterSelection2.Location = new System.Drawing.Point(116, 144);
            this.cbox_FilterSelection2.Name = "cbox_FilterSelection2";
            this.cbox_FilterSelection2.Size = new System.Drawing.Size(158, 21);
            this.cbox_FilterSelection2.TabIndex = 5;
            // 
            // btn_Apply
            // 
            this.btn_Apply.Location = new System.Drawing.Point(116, 193);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(124, 28);
            this.btn_Apply.TabIndex = 6;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // MultipleFilterSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 282);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.cbox_FilterSelection2);
            this.Controls.Add(this.cbox_FilterSelection1);
            this.Controls.Add(this.cbox_FilterSelection0);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MultipleFilterSelection";
            this.Text = "Filter selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultipleFilterSelection_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cbox_FilterSelection0;
        private ComboBox cbox_FilterSelection1;
        private ComboBox cbox_FilterSelection2;
        private Button btn_Apply;
    }
}

/*
 * Floating window for the docking panel that always uses a sizable border, so undocked content can
 * be resized by dragging its edges; CustomFloatWindowFactory produces it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{

    public class CustomFloatWindow : FloatWindow
    {
        private IContainer components;
        public CustomFloatWindow(DockPanel dockPanel, DockPane pane) : base(dockPanel, pane)
        {
            this.FormBorderStyle = FormBorderStyle.Sizable;
        }
        public CustomFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) : base(dockPanel, pane, bounds)
        {
            this.FormBorderStyle = FormBorderStyle.Sizable;
        }
        /// <summary>
        /// Disposes the component container only on an explicit Dispose, not from the finaliser,
        /// then lets the base release the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "CustomFloatWindow";
        }
    }
}

/*
 * Base window for the dockable signal viewers. It lays out a black main plot box with an X axis
 * strip below it, a Y axis strip to its left and a custom horizontal scroll bar, and leaves
 * painting and resizing to subclasses through abstract handlers wired in the constructor. Mouse
 * handlers on the main box turn press, drag and release into Rectangle, either a full-height band
 * or a free box when IsCustomZoomSelected is set, and raise ClickDragMouse or CustomZoom on
 * release. A user close only hides the window so RestoreForm can dock it again, and TakeSnapshot
 * copies the plot and axes to the clipboard.
 */
using FileViewer.ViewerTools;
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public abstract class ViewerClass : DockContent, IViewerClass
    {
        // View references
        public PictureBox XAxisView { get; set; }
        public PictureBox YAxisView { get; set; }
        public PictureBox MainView { get; set; }
        public HScrollBarCustom ScrollBar { get; set; }

        // Actions
        public Action<object, EventArgs> OnFormResize { get; internal set;}

        // Axis
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }

        // Viewer state properties
        public DockState DefaultDockState { get; protected set; }

        // Default control settings
        public bool Gridlines { get; set; }

        // Handling missed events
        public bool IsCustomZoomSelected { get; set; }
        public bool IsMouseDown { get; set; }
        /// <summary>
        /// Current selection in main-box pixels. In click-drag mode it always runs from row 0 to
        /// the full MainView height.
        /// </summary>
        public Rectangle Rectangle { get; set; }
        public Point MouseDownLocation { get; set; }
        /// <summary>
        /// Set on every press and cleared on release only in click-drag mode.
        /// </summary>
        public bool DrawRectangle { get; set; }

        // Delegates
        public event ClickDragMouseEventHandler ClickDragMouse;
        public event ClickDragMouseEventHandler CustomZoom;

        #region Abstract members
        public abstract void Form_OnResize(object sender, EventArgs e);
        public abstract void MainView_Paint(object sender, PaintEventArgs e);
        public abstract void XAxisView_Paint(object sender, PaintEventArgs e);
        public abstract void YAxisView_Paint(object sender, PaintEventArgs e);
        #endregion

        public ViewerClass()
        {
            // Double buffering is turned on for the window, and the 100 by 100 minimum keeps room
            // for the plot beside the two axis strips.
            DoubleBuffered = true;
            this.MinimumSize = new Size(100, 100);

            // -----------------------------------------
            // ADD VIEW ELEMENTS
            // -----------------------------------------
            this.MainView = new PictureBox();
            this.MainView.Dock = DockStyle.Fill;
            this.MainView.BackColor = Color.Black;
            this.Controls.Add(this.MainView);

            this.XAxisView = new PictureBox();
            this.XAxisView.Dock = DockStyle.Bottom;
            this.XAxisView.Height = 30;
            this.XAxisView.BackColor = Color.Black;
            this.Controls.Add(this.XAxisView);

            this.YAxisView = new PictureBox();
            this.YAxisView.Dock = DockStyle.Left;
            this.YAxisView.Width = 50;
            this.YAxisView.BackColor = Color.Black;
            this.Controls.Add(this.YAxisView);

            this.ScrollBar = new HScrollBarCustom();
            this.ScrollBar.Dock = DockStyle.Bottom;
            this.Controls.Add(this.ScrollBar);

            // -----------------------------------------
            // DEFINE PAINT ACTIONS
            // -----------------------------------------
            this.YAxisView.Paint += YAxisView_Paint;
            this.XAxisView.Paint += XAxisView_Paint;
            this.MainView.Paint += MainView_Paint;

            // -----------------------------------------
            // SUBSCRIBE TO EVENTS
            // -----------------------------------------
            SubscribeToEvents();

            // -----------------------------------------
            // DEFINE DELEGATES
            // -----------------------------------------
            // Figure out if the mouse button is pressed down
            this.IsMouseDown = false;

            // Define if we have chosen the custom zoom option for the mouse
            this.IsCustomZoomSelected = false;

            this.MainView.MouseDown += MainView_MouseDown;
            this.MainView.MouseMove += MainView_MouseMove;
            this.MainView.MouseUp += MainView_MouseUp;
        }

        #region Events
        private void SubscribeToEvents()
        {
            // Resizes go to the subclass's Form_OnResize, and closing goes to Viewer_FormClosing,
            // which hides the window.
            this.Resize += Form_OnResize;
            this.FormClosing += Viewer_FormClosing;
        }
        #endregion

        #region Mouse tools
        /// <summary>
        /// Release ends the drag and picks the event from the current mouse tool. In both branches
        /// the box repaints before the size check, so the view is redrawn even when no event is
        /// raised.
        /// </summary>
        protected void MainView_MouseUp(object sender, MouseEventArgs e)
        {
            this.IsMouseDown = false;

            // the chosen mouse tool is CUSTOM ZOOM
            if (this.IsCustomZoomSelected)
            {
                this.MainView.Refresh();

                // A custom zoom needs both width and height, so a click, or a purely horizontal or
                // vertical drag, raises nothing.
                if ((this.Rectangle.Width == 0) || (this.Rectangle.Height == 0)) { return; }

                this.CustomZoom?.Invoke(sender, new ClickDragMouseEventArgs(
                                                                            this.Rectangle,
                                                                            this.MainView.Size,
                                                                            e.Button,
                                                                            e.Clicks,
                                                                            e.Location.X,
                                                                            e.Location.Y,
                                                                            e.Delta));

            }

            // the chosen mouse tool is CLICK-DRAG
            else
            {
                // The band flag is cleared before the refresh, so the repaint no longer shows the
                // band.
                this.DrawRectangle = false;

                this.MainView.Refresh();

                // Only width counts here, because the band always has full height.
                if (this.Rectangle.Width == 0) { return; }

                this.ClickDragMouse?.Invoke(sender, new ClickDragMouseEventArgs(
                                                                                this.Rectangle,
                                                                                this.MainView.Size,
                                                                                e.Button,
                                                                                e.Clicks,
                                                                                e.Location.X,
                                                                                e.Location.Y,
                                                                                e.Delta));

            }
        }

        protected void MainView_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without a pressed button leave Rectangle unchanged.
            if (this.IsMouseDown)
            {
                int startX = this.MouseDownLocation.X;
                int startY = this.MouseDownLocation.Y;
                int endX = e.Location.X;
                int endY = e.Location.Y;

                // Min and Abs give the same rectangle for a drag in any direction: from (50, 60)
                // to (20, 100) gives X 20, Y 60, width 30, height 40.
                if (this.IsCustomZoomSelected) this.Rectangle = new Rectangle(Math.Min(startX, endX), Math.Min(endY, startY), Math.Abs(endX - startX), Math.Abs(endY - startY));
                else
                {
                    // Dragging from X 120 back to X 80 gives a band at X 80, 40 px wide, covering
                    // the full height.
                    this.Rectangle = new Rectangle(Math.Min(endX, startX), 0, Math.Abs(endX - startX), this.MainView.Height);
                }

                this.MainView.Refresh();
            }
        }

        /// <summary>
        /// Each selection starts at zero size, so a click with no drag is dropped on release. In
        /// click-drag mode the Y of the press is ignored.
        /// </summary>
        protected void MainView_MouseDown(object sender, MouseEventArgs e)
        {
            this.IsMouseDown = true;
            this.DrawRectangle = true;

            if (this.IsCustomZoomSelected)
            {
                this.MouseDownLocation = new Point(e.Location.X, e.Location.Y);
                this.Rectangle = new Rectangle(this.MouseDownLocation.X, this.MouseDownLocation.Y, 0, 0);
            }

            else
            {
                this.MouseDownLocation = new Point(e.Location.X, 0);
                this.Rectangle = new Rectangle(e.Location.X, 0, 0, this.MainView.Height);
            }

            this.MainView.Refresh();
        }
        #endregion

        #region Screenshot tools
        public void ChangeGridlinesStatus(bool status)
        {
            // The main box is refreshed so the next paint uses the new gridline setting.
            Gridlines = status;
            this.MainView.Refresh();
        }
        #endregion

        #region Form initialization tools
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ViewerClass
            // 
            this.ClientSize = new System.Drawing.Size(445, 322);
            this.Name = "ViewerClass";
            this.ResumeLayout(false);
        }

        private void Viewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are cancelled, so the viewer stays alive to be shown again through
            // RestoreForm, while other close reasons go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        internal void RestoreForm(DockPanel dockPanel, DockState defaultDockState)
        {
            // Shows the window again in the given dock panel, in the given dock state.
            this.Show(dockPanel, defaultDockState);
        }
        #endregion

        #region Save to clipboard
        public void TakeSnapshot()
        {
            // The image is as wide as the Y strip plus the main box, and as tall as the main box
            // plus the X strip, so it takes in the plot and both axes.
            Image screenShot = new Bitmap(this.MainView.Width + this.YAxisView.Width, this.MainView.Height + this.XAxisView.Height);

            // CopyFromScreen takes screen pixels starting at the Y strip's top-left corner, so
            // anything covering the window at that moment is captured too.
            Graphics graphic = Graphics.FromImage(screenShot);
            // ... Scan position of form.
            graphic.CopyFromScreen(this.PointToScreen(YAxisView.Location), new Point(0, 0), new Size(screenShot.Width, screenShot.Height));

            Clipboard.SetImage(screenShot);
            graphic.Dispose();
        }
        #endregion
    }
}

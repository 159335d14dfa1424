// Stand-in for a DockPanelSuite theme package (none is served). DockPanelSuite shows no docked
// content until DockPanel.Theme is set, and ThemeBase.ApplyTo demands all thirteen Extender
// factories. This plain theme draws a pane caption with the pane's title and a close button, a
// tab strip with each content's title that activates it on click, and an auto-hide strip that
// keeps a zero size (under Mono it would otherwise paint over the docked windows).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase
    {
        private const int CaptionHeight = 21;

        public PlainTheme()
        {
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockPaneFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.FloatWindowFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
        }

        private class Factory : DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockPaneFactory, DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IDockPaneStripFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IFloatWindowFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IWindowSplitterControlFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockOutlineBase CreateDockOutline() => new Outline();
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
            public DockPane CreateDockPane(IDockContent content, DockState visibleState, bool show) => new Pane(content, visibleState, show);
            public DockPane CreateDockPane(IDockContent content, FloatWindow floatWindow, bool show) => new Pane(content, floatWindow, show);
            public DockPane CreateDockPane(IDockContent content, DockPane previousPane, DockAlignment alignment, double proportion, bool show) => new Pane(content, previousPane, alignment, proportion, show);
            public DockPane CreateDockPane(IDockContent content, Rectangle floatWindowBounds, bool show) => new Pane(content, floatWindowBounds, show);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
            public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane) => new Float(dockPanel, pane);
            public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) => new Float(dockPanel, pane, bounds);
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new Indicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new Indicator();
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new SplitterBase();
        }

        private class Pane : DockPane
        {
            public Pane(IDockContent content, DockState visibleState, bool show) : base(content, visibleState, show) { }
            public Pane(IDockContent content, FloatWindow floatWindow, bool show) : base(content, floatWindow, show) { }
            public Pane(IDockContent content, DockPane previousPane, DockAlignment alignment, double proportion, bool show) : base(content, previousPane, alignment, proportion, show) { }
            public Pane(IDockContent content, Rectangle floatWindowBounds, bool show) : base(content, floatWindowBounds, show) { }
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        private class Float : FloatWindow
        {
            public Float(DockPanel dockPanel, DockPane pane) : base(dockPanel, pane) { }
            public Float(DockPanel dockPanel, DockPane pane, Rectangle bounds) : base(dockPanel, pane, bounds) { }
        }

        /// <summary>
        /// Auto-hidden content gets no tabs: this strip stays zero-sized and hits nothing. The
        /// DockPanelSuite themes, by contrast, show a tab for each auto-hidden content.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { }
            protected override Rectangle GetTabBounds(Tab tab) => Rectangle.Empty;
            protected override IDockContent HitTest(Point point) => null;
            protected override int MeasureHeight() => 0;
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) => base.SetBoundsCore(x, y, 0, 0, specified);
        }

        private class Outline : DockOutlineBase
        {
            /// <summary>
            /// Showing and closing the drag outline do nothing here. The DockPanelSuite themes
            /// instead mark where a dragged pane would dock.
            /// </summary>
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        /// <summary>
        /// A drag target that accepts no docking position, so a dragged pane floats.
        /// </summary>
        private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator, DockPanel.IHitTest
        {
            public GraphicsPath DisplayingGraphicsPath { get; } = new GraphicsPath();
            public DockStyle Status { get; set; }
            public DockStyle HitTest(Point pt) => DockStyle.None;
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            /// <summary>
            /// Only a close button is drawn. The DockPanelSuite themes' captions also carry
            /// auto-hide and options buttons.
            /// </summary>
            private Rectangle CloseBounds => new Rectangle(Width - Height, 0, Height, Height);

            protected override int MeasureHeight() => CaptionHeight;

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.ControlDark);
                TextRenderer.DrawText(e.Graphics, DockPane.ActiveContent?.DockHandler.TabText, Font,
                    new Rectangle(4, 0, Width - Height - 4, Height), SystemColors.ControlLightLight,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(e.Graphics, "X", Font, CloseBounds, SystemColors.ControlLightLight,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left && CloseBounds.Contains(e.Location))
                    DockPane.CloseActiveContent();
            }

            protected override void OnRefreshChanges() => Invalidate();
        }

        private class Strip : DockPaneStripBase
        {
            private const int Padding = 8;

            public Strip(DockPane pane) : base(pane) { }

            protected override int MeasureHeight() =>
                Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1 ? 0 : CaptionHeight;

            /// <summary>
            /// This does nothing, and tabs never scroll, so tabs laid out past the strip's width
            /// stay clipped. The DockPanelSuite themes instead let the user reach overflowing tabs.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                var bounds = RectangleToScreen(GetTabBounds(Tabs[index]));
                path.AddRectangle(DockPane.RectangleToClient(bounds));
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText ?? "", Font).Width + 2 * Padding;
                    if (Tabs[i] == tab)
                        return new Rectangle(x, 0, width, Height);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (var tab in Tabs)
                {
                    var bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    using (var brush = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlDark))
                        e.Graphics.FillRectangle(brush, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }

            protected override void OnRefreshChanges() => Invalidate();
        }
    }
}

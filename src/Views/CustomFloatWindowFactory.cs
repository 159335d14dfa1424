/*
 * Hands the docking panel a CustomFloatWindow in place of its default floating window, on both the
 * default-bounds and explicit-bounds creation paths.
 */
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public class CustomFloatWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
        {
            return new CustomFloatWindow(dockPanel, pane, bounds);
        }

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
        {
            return new CustomFloatWindow(dockPanel, pane);
        }
    }
}

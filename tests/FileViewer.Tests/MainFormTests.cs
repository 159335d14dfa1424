/*
 * Builds the main window with an empty argument array and checks that its single dock panel holds
 * a ControllerView and a ContinuousDataViewer docked left, and a SpikeTemporalViewer docked at the
 * bottom.
 */
using System.Linq;
using FileViewer.Views;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace FileViewer.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainWindowDocksSettingsContinuousAndRasterViews()
        {
            using (var form = new MainForm(new string[0]))
            {
                var dockPanel = form.Controls.OfType<DockPanel>().Single();

                // OfType keeps only the DockContent entries, so DockState can be read on each one.
                var contents = dockPanel.Contents.OfType<DockContent>().ToList();
                Assert.Contains(contents, c => c is ControllerView && c.DockState == DockState.DockLeft);
                Assert.Contains(contents, c => c is ContinuousDataViewer && c.DockState == DockState.DockLeft);
                Assert.Contains(contents, c => c is SpikeTemporalViewer && c.DockState == DockState.DockBottom);
            }
        }
    }
}

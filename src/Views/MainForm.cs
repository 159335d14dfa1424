/*
 * Acts as the main window: it turns menu and toolbar clicks into events and offers methods that
 * other code calls to enable, show or hide controls. The constructor builds the dock panel,
 * creates a MainModel and a MainProcessor that receives this form, and starts with data-dependent
 * controls disabled. Handlers mostly raise an event without doing the work themselves. Toggle
 * buttons flip their own Checked state before raising, so listeners read the new state. Filter
 * menus for the three data kinds share four events and are told apart by a FilterDataTypes value.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public partial class MainForm : Form, IMainViewer
    {
        /// <summary>
        /// Every event is raised with the null-conditional operator, so a click with no subscriber
        /// does nothing.
        /// </summary>
        public event EventHandler SetMotionSensorRange; 
        public event LoadFilesEventHandler LoadFiles;
        public event EventHandler ChooseChannelsToDisplay;
        public event EventHandler OpenSpikeSettings;
        public event EventHandler RestoreView;
        public event EventHandler TakeSnapshot;
        public event EventHandler UpdateGridlines;
        public event EventHandler OpenAdvancedSettings;
        public event EventHandler ZoomButtonStatusChange;
        public event EventHandler CustomZoomStatusChange;
        public event EventHandler PlayAudioInView;
        public event EventHandler StopAudioInView;
        public event EventHandler OnFormClose;
        public event PlaySpeedEventHandler OnPlayspeedChange;
        /// <summary>
        /// The four filter events are shared by the Continuous, Spike and Audio menus;
        /// FiltersEventArgs carries which kind was clicked.
        /// </summary>
        public event OnFilterEventHandler OnUpdateFilters;
        public event OnFilterEventHandler OnDisplayFilters;
        public event OnFilterEventHandler OnSaveFilters;
        public event OnFilterEventHandler OnImportFilters;
        
        /// <summary>
        /// args holds file paths; when given, they are loaded at startup as if chosen through Load
        /// Files.
        /// </summary>
        public MainForm(string[] args = null)
        {
            InitializeComponent();
            // Docked child windows need the form to be an MDI container; this is set before the
            // DockPanel is configured.
            IsMdiContainer = true;

            DockPanel.Theme = new PlainTheme();
            // DockLeftPortion above 1 is read as pixels, so the left dock area starts 220 pixels
            // wide.
            DockPanel.DockLeftPortion = 220;
            DockPanel.UpdateDockWindowZOrder(DockStyle.Left, true);

            // setting up Mainmodel and Mainview
            var model = new Models.MainModel();
            // The processor is created before LoadFiles can be raised below, so anything it
            // subscribes in its constructor is in place for command-line files.
            var processor = new MainProcessor(this, DockPanel, new ControllerView(DockPanel), model);

            SubscribeToEvents();
            // Toolbar actions, the Data and Options menus and both audio buttons start disabled or
            // hidden until data is loaded.
            SetButtonStatus(false);
            SetMenuStripStatus(false);
            toolStrip_PlayAudioInView.Visible = false;            
            toolStrip_StopAudioInView.Visible = false;
            dataToolStripMenuItem.Enabled = false;
            optionsToolStripMenuItem.Enabled = false;

            // A non-empty args array raises LoadFiles with those paths; the menu path further down
            // passes null instead.
            if (args != null && args.Length > 0)
            {
                LoadFiles?.Invoke(this, new LoadFileEventArgs(args));
            }

        }

        private void SubscribeToEvents()
        {
            FormClosing += MainForm_FormClosing;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The FormClosingEventArgs is passed on unchanged, so a listener can set Cancel to
            // keep the form open.
            OnFormClose?.Invoke(this, e);
        }

        private void loadFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Null paths here, unlike the constructor's args, tell the listener that no files were
            // preselected.
            LoadFiles?.Invoke(this, new LoadFileEventArgs(null));
        }

        private void chooseChannelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChooseChannelsToDisplay?.Invoke(this, e);
        }

        public void SetUpMotionSensorButtons(bool status)
        {
            this.motionSensorToolStripMenuItem.Enabled = status;
        }

        public void SetUpMultipleMagnetometerButtons(bool status)
        {
            this.multipleMagnetometerToolStripMenuItem.Enabled = status;
        }

        public void SetNeuralButtons(bool status)
        {
            this.channelsToolStripMenuItem.Enabled = status;
            this.spikeToolStripMenuItem.Enabled = status;
            this.neuralToolStripMenuItem.Enabled = status;
        }

        /// <summary>
        /// The label shows one name, or a range when lastFile is not empty; for example ("a.dat",
        /// "z.dat") gives "Files: a.dat...z.dat".
        /// </summary>
        public void SetFilesShown(string firstFile, string lastFile = "")
        {
            txtFiles.Text = "Files: " + firstFile;
            if(!lastFile.Equals(""))
            {
                txtFiles.Text = txtFiles.Text + "..." + lastFile;
            }
        }

        /// <summary>
        /// Only the Play button and the Audio menu change here; the Stop button is left as it is.
        /// </summary>
        public void InitializeAudioButtons(bool isAudioPresent)
        {
            if (isAudioPresent)
            {
                toolStrip_PlayAudioInView.Visible = true;
                audioToolStripMenuItem.Enabled = true;
                return;
            }
            toolStrip_PlayAudioInView.Visible = false;
            audioToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Control.Invoke runs each change on the UI thread and waits for it, so this may be called
        /// from an audio thread; it needs the form's handle to exist. Play and Stop always end up
        /// in opposite visibility.
        /// </summary>
        public void UpdateAudioButtonStatus(bool isAudioPlaying)
        {
            this.Invoke(new Action(() =>
            {
                toolStrip_PlayAudioInView.Visible = !isAudioPlaying;
            }));
            this.Invoke(new Action(() =>
            {
                toolStrip_StopAudioInView.Visible = isAudioPlaying;
            }));
            
        }

        /// <summary>
        /// Restore view is not in this group, so it stays usable whatever status is passed.
        /// </summary>
        public void SetButtonStatus(bool status)
        {
            this.toolStrip_Gridlines.Enabled = status;
            this.toolStrip_Snapshot.Enabled = status;
            this.toolStrip_CustomZoomIn.Enabled = status;
            this.toolStrip_ZoomAgnostic.Enabled = status;
        }
        /// <summary>
        /// Enabling Data does not re-enable its submenus; SetNeuralButtons and the motion sensor
        /// and magnetometer setters control those separately.
        /// </summary>
        public void SetMenuStripStatus(bool status)
        {
            this.dataToolStripMenuItem.Enabled = status;
            this.optionsToolStripMenuItem.Enabled = status;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenSpikeSettings?.Invoke(this, e);
        }

        private void toolstrip_RestoreView_Click(object sender, EventArgs e)
        {
            RestoreView?.Invoke(this, e);
        }

        /// <summary>
        /// The menu item reuses the toolbar button's click path, so both raise RestoreView from one
        /// handler.
        /// </summary>
        private void restoreViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolstrip_RestoreView.PerformClick();
        }

        private void toolStrip_Gridlines_Click(object sender, EventArgs e)
        {
            // The check is flipped before raising, and the button itself is passed as sender, so a
            // listener can read its Checked value as the new gridline state.
            this.toolStrip_Gridlines.Checked = !toolStrip_Gridlines.Checked;
            UpdateGridlines?.Invoke(sender, e); 
        }

        private void toolStrip_Snapshot_Click(object sender, EventArgs e)
        {
            TakeSnapshot?.Invoke(this, e);
        }

        private void advancedSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenAdvancedSettings?.Invoke(this, e);
        }

        private void toolStrip_ZoomAgnostic_Click(object sender, EventArgs e)
        {
            // Same pattern as gridlines: Checked holds the zoom mode state after each click.
            this.toolStrip_ZoomAgnostic.Checked = !toolStrip_ZoomAgnostic.Checked;
            ZoomButtonStatusChange?.Invoke(sender, e);
        }

        private void toolStrip_CustomZoomIn_Click(object sender, EventArgs e)
        {
            this.toolStrip_CustomZoomIn.Checked = !this.toolStrip_CustomZoomIn.Checked;
            CustomZoomStatusChange?.Invoke(sender, e);
        }

        private void toolStrip_PlayAudioInView_Click(object sender, EventArgs e)
        {
            // Visibility is swapped here at once, before the event is raised;
            // UpdateAudioButtonStatus can later set it from playback state.
            this.toolStrip_PlayAudioInView.Visible = false;
            this.toolStrip_StopAudioInView.Visible = true;
            PlayAudioInView?.Invoke(this, e);
        }

        private void toolStrip_StopAudioInView_Click(object sender, EventArgs e)
        {
            this.toolStrip_PlayAudioInView.Visible = true;
            this.toolStrip_StopAudioInView.Visible = false;
            StopAudioInView?.Invoke(this, e);
        }

        private void PlaySpeedChanged_Click(object sender, EventArgs e)
        {
            // All five speed items share this handler and it works like a radio group: the item
            // whose Name matches the sender is checked and every other item is unchecked.
            var menuItem = (ToolStripMenuItem)sender;
            for (int i = 0; i < this.playSpeedToolStripMenuItem.DropDownItems.Count; ++i)
            {
                if (menuItem.Name == playSpeedToolStripMenuItem.DropDown.Items[i].Name)
                {
                    ((ToolStripMenuItem)playSpeedToolStripMenuItem.DropDown.Items[i]).Checked = true;
                    // The speed comes from the item's Text, which must stay "1" or
                    // "numerator/denominator"; for example "1/8" gives 1 / 8 = 0.125. Any other
                    // text makes Convert.ToDecimal or fraction[1] throw.
                    string s = playSpeedToolStripMenuItem.DropDown.Items[i].Text;
                    decimal v;
                    // "1" is tested first because it has no slash to split on.
                    if (s == "1")
                    {
                        v = 1;
                    }
                    else
                    {
                        var fraction = s.Split('/');
                        v = Convert.ToDecimal(fraction[0]) / Convert.ToDecimal(fraction[1]);
                    }
                    // Playback is stopped before the new speed is announced; the Play and Stop
                    // buttons are not swapped here.
                    StopAudioInView?.Invoke(this, e);
                    this.OnPlayspeedChange?.Invoke(this, new PlaySpeedEventArgs(v));
                    // continue skips the uncheck at the bottom of the loop for the matching item
                    // only.
                    continue;
                }
                ((ToolStripMenuItem)playSpeedToolStripMenuItem.DropDown.Items[i]).Checked = false;
            }
        }

        private void continuousSelectFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select, display, save and import handlers differ only in which event they raise and
            // which data kind they pass; sender is the clicked menu item, not the form.
            this.OnUpdateFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Continuous));
        }

        private void spikeSelectFiltersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnUpdateFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Spike));
        }

        private void audioSelectFiltersToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.OnUpdateFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Audio));
        }

        private void adjustRangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the menu item as sender with the original EventArgs.
            this.SetMotionSensorRange?.Invoke(sender, e);
        }

        private void displayFilters_ContinuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDisplayFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Continuous));
        }

        private void displayFilters_SpikeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnDisplayFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Spike));
        }

        private void displayFilters_AudioToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.OnDisplayFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Audio));
        }

        private void saveFilters_ContinuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSaveFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Continuous));
        }

        private void saveFilters_SpikeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSaveFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Spike));
        }

        private void saveFilters_AudioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSaveFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Audio));
        }

        private void importFilterContinuousCollectionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnImportFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Continuous));
        }

        private void importFilterSpikeCollectionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnImportFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Spike)); 
        }

        private void importFilterAudioCollectionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnImportFilters?.Invoke(sender, new FiltersEventArgs(FilterDataTypes.Audio));
        }

        /// <summary>
        /// Explicit interface members forward to Control's layout suspension, so callers holding
        /// only IMainViewer can batch layout changes; each SuspendLayout should be paired with
        /// ResumeLayout.
        /// </summary>
        void IMainViewer.SuspendLayout()
        {
            base.SuspendLayout();
        }

        void IMainViewer.ResumeLayout()
        {
            // The parameterless ResumeLayout also performs any pending layout right away.
            base.ResumeLayout();
        }
    }
}

/*
 * Connects the viewer's models, presenters and docked views, and drives each redraw of a loaded
 * recording. The main view's events come to handlers here. Loading files builds a file collection
 * and a matching extractor, rebuilds the preprocessor, models and views for each data type the
 * collection reports, then asks the DataPreprocessor for data indices. When the preprocessor
 * raises DataIndicesUpdated, each present data type is cut from the bytes in memory, converted by
 * its model and handed to its presenter, and then every presenter refreshes. Time-window changes
 * from zoom and click-drag gestures go back through the same index request. FileCollection,
 * DataExtractor and DataPreprocessor are shared state that most handlers expect to exist once a
 * collection has loaded.
 */
using FileViewer.DataProcessors;
using FileViewer.FileParser;
using FileViewer.Filters;
using FileViewer.Models;
using FileViewer.Presenters;
using FileViewer.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer
{
    /// <summary>
    /// Where models, views and presenters are pulled together.
    /// </summary>
    public class MainProcessor
    {
        /// <summary>
        /// Presenter
        /// </summary>
        private ContinuousDataPresenter ContinuousDataPresenter { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private SpikeParametersPresenter SpikeParametersPresenter { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private SpikeTemporalPresenter SpikeTemporalPresenter { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private ControllerPresenter ControllerPresenter { get; set; }

        /// <summary>
        /// Model
        /// </summary>
        private IControllerModel ControllerModel { get; set; }

        /// <summary>
        /// Model
        /// </summary>
        private FileCollectionAttributes FileCollection { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private AudioPresenter AudioPresenter { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private MotionSensorPresenter MotionSensorPresenter { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private AltimeterPresenter AltimeterPresenter { get; set; }

        private MultipleMagnetometerPresenter MultipleMagnetometerPresenter { get; set; }

        private ThermistorPresenter ThermistorPresenter { get; set; }
        /// <summary>
        /// Processor
        /// </summary>
        private DataPreprocessor DataPreprocessor { get; set; }

        /// <summary>
        /// Presenter
        /// </summary>
        private AdvancedSettingsPresenter AdvancedSettingsPresenter { get; set; }

        /// <summary>
        /// Model
        /// </summary>
        private IAdvancedSettingsModel AdvancedSettingsModel { get; set; }

        /// <summary>
        /// Replaced on every load by SetUpProcessors, and set to null when the collection has no
        /// neural data; spike presenters and filter dialogs read whichever instance is current.
        /// </summary>
        private SpikeModel SpikeModel { get; set; }

        private AudioModel AudioModel { get; set; }
        private AltimeterModel AltimeterModel { get; set; }
        
        /// <summary>
        /// Created empty in the constructor so the pre-load continuous view has a model, then
        /// rebuilt or nulled per collection in SetUpProcessors.
        /// </summary>
        private ContinuousDataModel ContinuousDataModel { get; set; }

        private MotionSensorModel MotionSensorModel { get; set; }
        private MultipleMagnetometerModel MultipleMagnetometerModel { get; set; }
        private ThermistorModel ThermistorModel { get; set; }

        /// <summary>
        /// Chosen together with FileCollection in MainView_LoadFiles; the Process methods test its
        /// runtime type to pick old-format channel extraction or new-format partition extraction.
        /// </summary>
        private DataExtractor DataExtractor { get; set; }

        private DockPanel DockPanel { get; set; }

        private SpikeShapePresenter SpikeShapePresenter { get; set; }

        private ChannelSelectionPresenter ChannelSelectionPresenter { get; set; }

        private IChannelSelectionModel ChannelSelectionModel { get; set; }

        private IMainViewer MainView { get; set; }

        private IMainModel MainModel { get; set; }

        /// <summary>
        /// Set to false while a collection with thermistor data is loading and to true once the
        /// load's first index request returns. It is passed to the thermistor extractor and model,
        /// so they can tell the load's first read from later redraws.
        /// </summary>
        private bool IsThermistorFirstInitialized { get; set; }

        /// <summary>
        /// Starts false and is set true the first time motion sensor arrays come back empty.
        /// Nothing shown resets it, so the "not written" message appears at most once for the life
        /// of this processor.
        /// </summary>
        private bool MotionSensorNotWrittenFlag { get; set; }

        /// <summary>
        /// Filter choices copied out of the old continuous, audio and spike models before a new
        /// load replaces them, then written into the new models, so filter selections survive
        /// opening another collection.
        /// </summary>
        private Filter[] SavedContinuousFiltersToApply { get; set; }
        private List<Filter> SavedContinuousFiltersAvailable { get; set; }

        private Filter[] SavedAudioFiltersToApply { get; set; }
        private List<Filter> SavedAudioFiltersAvailable { get; set; }

        private Filter[] SavedSpikeFiltersToApply { get; set; }
        private List<Filter> SavedSpikeFiltersAvailable { get; set; }

        /// <summary>
        /// Builds the window's default state before any file is open: controller, advanced
        /// settings, spike parameters and an empty continuous view and spike temporal view. The
        /// controller model must exist before any presenter, because every presenter takes it.
        /// </summary>
        public MainProcessor(IMainViewer mainView, DockPanel dockPanel, ControllerView controllerView, IMainModel mainModel)
        {
            MainView = mainView;
            MainModel = mainModel;
            DockPanel = dockPanel;
            // Floated dock windows are created through CustomFloatWindowFactory, because the dock
            // panel theme's extender is given that factory.
            DockPanel.Theme.Extender.FloatWindowFactory = new CustomFloatWindowFactory();

            //Subscribe to Main view events.
            SubscribeToMainViewEvents();

            //Initialize controller (channel control).
            ControllerModel = new ControllerModel();
            // Subscribed before the controller presenter is built, so changes that presenter makes
            // already reach the handlers here.
            SubscribeToControllerModelEvents();

            ControllerPresenter = new ControllerPresenter(controllerView, ControllerModel);

            //Instantiate advanced settings form.
            AdvancedSettingsModel = new AdvancedSettingsModel();
            AdvancedSettingsPresenter = new AdvancedSettingsPresenter(AdvancedSettingsModel);
            SubscribeToAdvancedSettingsEvents();

            // The default selection is channels 0 through 7. It is used by the pre-load views and
            // by the RMS range step on the first load. SetUpViews replaces it when a collection
            // with neural data loads.
            ChannelSelectionModel = new ChannelSelectionModel(Enumerable.Range(0, 8).ToList(), 8);

            SpikeParametersPresenter = new SpikeParametersPresenter();
            SubscribeToSpikeParametersEvents();
            SpikeModel = new SpikeModel();
            
            //Instantiate continous data model/viewer
            ContinuousDataModel = new ContinuousDataModel();
            // These two views are docked with no file open so the window is not empty.
            // MainView_RestoreView relies on them existing when FileCollection is still null.
            SetUpContinuousView(DockState.DockLeft);
            SetUpSpikeTemporalView(DockState.DockBottom);
            MotionSensorNotWrittenFlag = false;
        }

        #region Events

        #region Subscribe to All main view events

        /// <summary>
        /// ControllerModel fires PropertyChanged for single values and OnUpdateMultipleProperties
        /// when start time and span change together.
        /// </summary>
        private void SubscribeToControllerModelEvents()
        {
            ControllerModel.PropertyChanged += ControllerModel_PropertyChanged;
            ControllerModel.OnUpdateMultipleProperties += ControllerModel_OnUpdateMultipleProperties;
        }

        private void SubscribeToMotionSensorEvents()
        {
            // The presenter raises this once it knows the sensor's maximum ranges, and the
            // controller uses them to build its range options.
            MotionSensorPresenter.OnMotionSensorRangeInitialized += MotionSensorPresenter_OnMotionSensorRangeInitialized;
        }

        private void MotionSensorPresenter_OnMotionSensorRangeInitialized(object sender, MotionSensorEventArgs e)
        {
            ControllerPresenter.InitializeMotionSensorOptions(e.AccelerometerMax, e.GyroscopeMax, e.MagnetometerMax);
        }

        /// <summary>
        /// Start time and span changed together, from a zoom or click-drag gesture, so the
        /// preprocessor recomputes which file bytes must be in memory. The guard matters because
        /// DataPreprocessor is only created by the first successful load.
        /// </summary>
        private void ControllerModel_OnUpdateMultipleProperties(object sender, EventArgs e)
        {
            if (FileCollection == null)
            {
                return;
            }
            DataPreprocessor.GetDataIndices(AdvancedSettingsModel, SpikeParametersPresenter.SpikeParametersModel, (float)FileCollection.SamplingFrequency);
        }
        
        /// <summary>
        /// Advanced settings and spike parameters both change buffer sizes, so both events go to
        /// the same handler, which recomputes the data indices.
        /// </summary>
        private void SubscribeToAdvancedSettingsEvents()
        {
            AdvancedSettingsPresenter.SettingsUpdated += AdvancedSettingsSpikeParameters_ApplySettings;
        }

        private void SubscribeToSpikeParametersEvents()
        {
            SpikeParametersPresenter.SpikeParametersUpdated += AdvancedSettingsSpikeParameters_ApplySettings;
        }

        /// <summary>
        /// Subscribe to events of the 'main' view.
        /// </summary>
        private void SubscribeToMainViewEvents()
        {
            // Each toolbar or menu action on the main form is routed to one handler below; the
            // handlers that forward to a model or presenter do nothing else.
            MainView.LoadFiles += MainView_LoadFiles;
            MainView.ChooseChannelsToDisplay += MainView_ChooseChannelsToDisplay;
            MainView.OpenSpikeSettings += MainView_OpenSpikeSettings;
            MainView.RestoreView += MainView_RestoreView;
            MainView.UpdateGridlines += MainView_UpdateGridlines;
            MainView.TakeSnapshot += MainView_TakeSnapshot;
            MainView.OpenAdvancedSettings += MainView_OpenAdvancedSettings;
            MainView.ZoomButtonStatusChange += MainView_ZoomButtonStatusChange;
            MainView.CustomZoomStatusChange += MainView_CustomZoomStatusChange;
            MainView.PlayAudioInView += MainView_PlayAudioInView;
            MainView.StopAudioInView += MainView_StopAudioInView;
            MainView.OnFormClose += MainView_OnFormClose;
            MainView.OnPlayspeedChange += MainView_OnPlayspeedChange;
            MainView.OnUpdateFilters += MainView_OnUpdateFilters;
            MainView.OnDisplayFilters += MainView_OnDisplayFilters;
            MainView.SetMotionSensorRange += MainView_SetMotionSensorRange;
            MainView.OnSaveFilters += MainView_OnSaveFilters;
            MainView.OnImportFilters += MainView_OnImportFilters;

        }

        /// <summary>
        /// Hands the import to the model that owns the chosen data type's filters; None and any
        /// other value do nothing.
        /// </summary>
        private void MainView_OnImportFilters(object sender, FiltersEventArgs e)
        {
            switch (e.DataType)
            {
                case FilterDataTypes.Audio:
                    AudioModel.ImportFilterCollection();
                    break;
                case FilterDataTypes.Continuous:
                    ContinuousDataModel.ImportFilterCollection();
                    break;
                case FilterDataTypes.Spike:
                    SpikeModel.ImportFilterCollection();
                    break;
                case FilterDataTypes.None:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as import, but the chosen model saves its current filter collection.
        /// </summary>
        private void MainView_OnSaveFilters(object sender, FiltersEventArgs e)
        {
            switch (e.DataType)
            {
                case FilterDataTypes.Audio:
                    AudioModel.SaveFilterCollection();
                    break;
                case FilterDataTypes.Continuous:
                    ContinuousDataModel.SaveFilterCollection();
                    break;
                case FilterDataTypes.Spike:
                    SpikeModel.SaveFilterCollection();
                    break;
                case FilterDataTypes.None:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts from the continuous filters and the Continuous label, so None and unlisted values
        /// show the continuous set. For example, Spike selects SpikeModel's FiltersToApply and
        /// labels the dialog Spike.
        /// </summary>
        private void MainView_OnDisplayFilters(object sender, FiltersEventArgs e)
        {
            Filter[] filterCollectionToDisplay = ContinuousDataModel.FilterModel.FiltersToApply;
            FilterDataTypes dataType = FilterDataTypes.Continuous;
            switch (e.DataType)
            {              
                case FilterDataTypes.Audio:
                    filterCollectionToDisplay = AudioModel.FilterModel.FiltersToApply;
                    dataType = FilterDataTypes.Audio;
                    break;
                case FilterDataTypes.Continuous:
                    filterCollectionToDisplay = ContinuousDataModel.FilterModel.FiltersToApply;
                    dataType = FilterDataTypes.Continuous;
                    break;
                case FilterDataTypes.Spike:
                    filterCollectionToDisplay = SpikeModel.FilterModel.FiltersToApply;
                    dataType = FilterDataTypes.Spike;
                    break;
                case FilterDataTypes.None:
                    filterCollectionToDisplay = ContinuousDataModel.FilterModel.FiltersToApply;
                    break;
                default:
                    break;
            }

            var filterDisplayForm = new FilterDisplay(filterCollectionToDisplay, dataType);
            // ShowDialog blocks until the user closes the form. A form shown modally is not
            // disposed when it closes, so it is disposed explicitly afterwards.
            filterDisplayForm.ShowDialog();
            filterDisplayForm.Dispose();
          
        }

        /// <summary>
        /// Opens the motion sensor model's own range form; the range it sets later reaches the
        /// controller through OnMotionSensorRangeInitialized.
        /// </summary>
        private void MainView_SetMotionSensorRange(object sender, EventArgs e)
        {
            MotionSensorModel.ShowRangeForm();
        }

        /// <summary>
        /// Open appropriate filter selection form depending on data type.
        /// </summary>
        /// <param name="sender">Main form</param>
        private void MainView_OnUpdateFilters(object sender, FiltersEventArgs e)
        {
            switch (e.DataType)
            {
                case FilterDataTypes.Audio:
                    AudioModel.OpenFilterSelection();
                    break;
                case FilterDataTypes.Continuous:
                    ContinuousDataModel.OpenFilterSelection();
                    break;
                case FilterDataTypes.Spike:
                    SpikeModel.OpenFilterSelection();
                    break;
                case FilterDataTypes.None:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the audio presenter uses play speed.
        /// </summary>
        private void MainView_OnPlayspeedChange(object sender, PlaySpeedEventArgs e)
        {
            AudioPresenter.UpdatePlaySpeed(e.PlaySpeed);
        }

        /// <summary>
        /// Closing the main form disposes the preprocessor and every data presenter through the
        /// same routine used before a new load.
        /// </summary>
        private void MainView_OnFormClose(object sender, EventArgs e)
        {
            DisposeExistingViews();
        }

        private void MainView_StopAudioInView(object sender, EventArgs e)
        {
            // The null check is needed because the audio presenter exists only while the loaded
            // collection contains audio.
            AudioPresenter?.StopAudioInView();
        }

        private void MainView_PlayAudioInView(object sender, EventArgs e)
        {
            AudioPresenter?.PlayAudioInView();
        }

        private void MainView_CustomZoomStatusChange(object sender, EventArgs e)
        {
            // The sender is cast to ToolStripButton, so this event must be raised by that toolbar
            // button. Its checked state after the click becomes the model's flag.
            MainModel.CustomZoomSelected = ((ToolStripButton)sender).Checked;
        }

        private void MainView_ZoomButtonStatusChange(object sender, EventArgs e)
        {
            MainModel.ZoomSelected = ((ToolStripButton)sender).Checked;
        }

        private void MainView_OpenAdvancedSettings(object sender, EventArgs e)
        {
            AdvancedSettingsPresenter.OpenForm();
        }

        /// <summary>
        /// Takes a snapshot of whichever document is active, chosen by its view type. Any other
        /// active view, or none, falls through without a snapshot.
        /// </summary>
        private void MainView_TakeSnapshot(object sender, EventArgs e)
        {
            var activeView = DockPanel.ActiveDocument;
            switch (activeView)
            {
                case ContinuousDataViewer _:
                    //Continuous Data View
                    ContinuousDataPresenter.TakeSnapshot();
                    break;
                case AudioViewer _:
                    //Audio View
                    AudioPresenter.TakeSnapshot();
                    break;
                case SpikeTemporalViewer _:
                    //Spike Temporal View
                    SpikeTemporalPresenter.TakeSnapshot();
                    break;
                case SpikeShapeView _:
                    //Spike Shape View
                    SpikeShapePresenter.TakeSnapshot();
                    break;
                case MotionSensorViewer _:
                    //Motion Sensor View
                    MotionSensorPresenter.TakeSnapshot();
                    break;
            }
        }

        private void MainView_UpdateGridlines(object sender, EventArgs e)
        {
            MainModel.Gridlines = ((ToolStripButton)sender).Checked;
        }

        /// <summary>
        /// Re-docks closed views. The controller is always restored. Before any load, only the two
        /// views built in the constructor exist. After a load, each view is restored only if its
        /// data type is present, so no missing presenter is touched.
        /// </summary>
        private void MainView_RestoreView(object sender, EventArgs e)
        {
            ControllerPresenter.RestoreView(DockPanel);
            if (FileCollection == null)
            {
                //No file is loaded. As a result, continuous views have not been instantiated.
                ContinuousDataPresenter.RestoreView(DockPanel);
                SpikeTemporalPresenter.RestoreView(DockPanel);
            }
            else
            {
                //Once a file is loaded, restore whatever data types are present.
                if (IsDataTypePresent(DataTypes.Audio))
                {
                    //The audio dock state is different depending on whether or not continuous data is present.
                    if (!IsDataTypePresent(DataTypes.Neural))
                    {
                        // Audio without neural data was first docked on the left by SetUpViews, so
                        // it is docked there again instead of restored to its saved place.
                        AudioPresenter.DockView(DockPanel, DockState.DockLeft);
                    }
                    else
                    {
                        AudioPresenter.RestoreView(DockPanel);
                    }
                }
                if (IsDataTypePresent(DataTypes.MotionSensor))
                {
                    MotionSensorPresenter.RestoreView(DockPanel);
                }
                if (IsDataTypePresent(DataTypes.Neural))
                {
                    SpikeShapePresenter.RestoreView(DockPanel);
                    ContinuousDataPresenter.RestoreView(DockPanel);
                    SpikeTemporalPresenter.RestoreView(DockPanel);
                }
                if (IsDataTypePresent(DataTypes.Altimeter))
                {
                    AltimeterPresenter.RestoreView(DockPanel);
                }
                if (IsDataTypePresent(DataTypes.Thermistor))
                {
                    ThermistorPresenter.RestoreView(DockPanel);
                }

            }
        }

        /// <summary>
        /// Action for when the 'spike settings' button is clicked in the main menu.
        /// </summary>
        /// <param name="sender">'main' view.</param>
        /// <param name="e">EventArgs.</param>
        private void MainView_OpenSpikeSettings(object sender, EventArgs e)
        {
            // Opens the spike parameter form; when it applies changes, SpikeParametersUpdated
            // triggers a new index request.
            SpikeParametersPresenter.ShowForm();
        }

        /// <summary>
        /// New buffer and spike settings change how many points are read around the view, so the
        /// indices are recomputed with the current sampling frequency.
        /// </summary>
        private void AdvancedSettingsSpikeParameters_ApplySettings(object sender, EventArgs e)
        {
            DataPreprocessor.GetDataIndices(AdvancedSettingsModel, SpikeParametersPresenter.SpikeParametersModel, (float)FileCollection.SamplingFrequency);
        }

        /// <summary>
        /// Processes data for new file. Instantiates the views/presenters/comtrollers.
        /// </summary>
        /// <param name="sender">'main' view.</param>
        /// <param name="e">'LoadFileEventArgs'.</param>
        private void MainView_LoadFiles(object sender, LoadFileEventArgs e)
        {
            // When the event carries no names, the user picks files in a dialog; a null result
            // from both means nothing was chosen.
            var filePathsToView = e.FileNames ?? FileCollectionAttributes.ChooseFiles();
            //If no files were chosen (file name is null), then nothing happens and the previously loaded file (if one exists) stays open in viewer.
            if (filePathsToView == null)
            {
                return;
            }

            try
            {
                // The detected format decides both the collection type and the extractor. An
                // unknown or null format reaches the default case, which shows an error and
                // returns before FileCollection is replaced.
                FileFormat? fileFormat = FileCollectionAttributes.CheckFileFormat(filePathsToView);
                switch (fileFormat)
                {
                    case FileFormat.OldFileFormat:
                        FileCollection = new OldFileCollectionAttributes(filePathsToView);
                        DataExtractor = new OldFileFormatDataExtractor();
                        break;
                    case FileFormat.NewFileFormat:
                        FileCollection = new NewFileCollectionAttributes(filePathsToView, 1000f);
                        DataExtractor = new NewFileFormatDataExtractor();
                        break;
                    default:
                        MessageBox.Show("Your file collection was invalid. Please choose a different set of files.", "Invalid file collection.",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                }
                // A collection that found no data files stops the load here, before any existing
                // view is disposed.
                if (FileCollection.DataFiles == null)
                {
                    return;
                }

                // From here on the old views are torn down and the new collection is built. The
                // steps that follow depend on metadata read by SetUpFileCollection.
                DisposeExistingViews();
                MainView.SetButtonStatus(true);
                MainView.SetMenuStripStatus(true);
                // Reads the metadata and file times that later steps read: channel count, sampling
                // frequency, length and data types present.
                SetUpFileCollection();
                ControllerPresenter.EnableUserControls(FileCollection.DataTypesPresent);
                // Length is given in seconds: NumberOfMsInCollection of 90000 passes 90 to the
                // controller.
                ControllerModel.SetNewFileCollection(FileCollection.NumberOfChannels.Value,
                    (float)FileCollection.NumberOfMsInCollection / 1000f,
                    (float)FileCollection.SamplingFrequency);
                // Uses the channel selection in place before this load: the constructor default on
                // the first load, or the previous collection's selection later. For example,
                // channels {0, 3, 5} give a range of 0 to 5. The step is skipped when no selection
                // exists.
                if (ChannelSelectionModel != null && ChannelSelectionModel.ListOfChannelsToDisplay != null && ChannelSelectionModel.ListOfChannelsToDisplay.Count>0)
                {
                    int maxChannelToPlot = ChannelSelectionModel.ListOfChannelsToDisplay.Max();
                    ControllerModel.UpdateRmsChannelRange(0, maxChannelToPlot,0);
                }

                if (IsDataTypePresent(DataTypes.MotionSensor))
                {
                    ControllerPresenter.SetMotionSensorControlStatus(true);
                }
                else
                {
                    ControllerPresenter.SetMotionSensorControlStatus(false);
                }
                if (IsDataTypePresent(DataTypes.Audio))
                {
                    ControllerPresenter.SetAudioControlStatus(true);
                }
                else
                {
                    ControllerPresenter.SetAudioControlStatus(false);
                }

                // Stays false through the index request below, so thermistor processing run during
                // that request sees the first-initialization case.
                if (IsDataTypePresent(DataTypes.Thermistor))
                {
                    IsThermistorFirstInitialized = false;
                }
                // The order matters. Filter state is saved from the old models before
                // SetUpProcessors replaces them, and restored into the new ones after. Views come
                // after the models because each presenter takes its model. The preprocessor is
                // subscribed before the first index request so that request's update is handled.
                SetAdvancedSettingsForm();
                SaveFilterState();
                SetUpProcessors();
                RestoreFilterState();
                SetUpYAxes();
                SetUpViews();
                SubscribeToDataPreprocessorEvents();
                DataPreprocessor.GetDataIndices(AdvancedSettingsModel, SpikeParametersPresenter.SpikeParametersModel, 
                    (float)FileCollection.SamplingFrequency);
                // Shows the first and last file in memory. When both names match, only one is
                // shown: "a.bin" and "a.bin" become "a.bin" and "".
                var firstFileName = Path.GetFileName(DataPreprocessor.FirstFileInView);
                var lastFileName = Path.GetFileName(DataPreprocessor.LastFileInView);
                if (lastFileName.Equals(firstFileName))
                {
                    lastFileName = "";
                }

                MainView.SetFilesShown(firstFileName, lastFileName);
                IsThermistorFirstInitialized = true;
            }
            catch (EventLogParserException s)
            {
                // The existing views may already have been disposed when a parser error is thrown,
                // so the default continuous and spike temporal views are rebuilt before the
                // message. The dialog title keeps only the text after the last dot of the
                // exception's full type name.
                SetUpSpikeTemporalView(DockState.DockBottom);
                SetUpContinuousView(DockState.DockLeft);
                MessageBox.Show(s.Message, s.GetType().ToString().Split('.').Last(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MultipleRecordingsFoundException s)
            {
                // Same recovery as above, but the dialog title shows the exception's full type
                // name.
                SetUpSpikeTemporalView(DockState.DockBottom);
                SetUpContinuousView(DockState.DockLeft);
                MessageBox.Show(s.Message, s.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SubscribeToDataPreprocessorEvents()
        {
            // Removing the handler before adding it keeps it attached exactly once, even if this
            // runs again on the same preprocessor. Removing a handler that is not attached does
            // nothing.
            DataPreprocessor.DataIndicesUpdated -= DataPreprocessor_DataIndicesUpdated;
            DataPreprocessor.DataIndicesUpdated += DataPreprocessor_DataIndicesUpdated;
        }

        private void SetAdvancedSettingsForm()
        {
            // Tells the settings form which data types it has to offer options for.
            AdvancedSettingsModel.IsContinuousDataPresent = IsDataTypePresent(DataTypes.Neural);
            AdvancedSettingsModel.IsAudioDataPresent = IsDataTypePresent(DataTypes.Audio);
        }

        /// <summary>
        /// Disposes of current views
        /// </summary>
        private void DisposeExistingViews()
        {
            // The preprocessor and channel selection presenter are disposed but their references
            // are kept until SetUpProcessors and SetUpViews replace them. Every view presenter is
            // nulled, so the null checks in the redraw and setup code skip it.
            DataPreprocessor?.Dispose();
            ChannelSelectionPresenter?.Dispose();
            AudioPresenter?.Dispose();
            AudioPresenter = null;
            MotionSensorPresenter?.Dispose();
            MotionSensorPresenter = null;
            ContinuousDataPresenter?.Dispose();
            ContinuousDataPresenter = null;
            SpikeTemporalPresenter?.Dispose();
            SpikeTemporalPresenter = null;
            SpikeShapePresenter?.Dispose();
            SpikeShapePresenter = null;
            MultipleMagnetometerPresenter?.Dispose();
            MultipleMagnetometerPresenter = null;
            AltimeterPresenter?.Dispose();
            AltimeterPresenter = null;
            ThermistorPresenter?.Dispose();
            ThermistorPresenter = null;
        }

        /// <summary>
        /// Neural views are set up first, because whether ContinuousDataPresenter is null then
        /// decides where audio, magnetometer and thermistor views dock. For example, an audio-only
        /// collection docks its audio view on the left, and one that also has neural data docks it
        /// at the bottom.
        /// </summary>
        private void SetUpViews()
        {
            //Continuous data.
            if (IsDataTypePresent(DataTypes.Neural))
            {
                // The new selection covers this collection's neural channels. It must exist before
                // the spike shape, continuous and spike temporal presenters are built, because
                // they take it.
                ChannelSelectionModel = new ChannelSelectionModel(FileCollection.NeuralChannelList, 8);
                ChannelSelectionPresenter = new ChannelSelectionPresenter(ChannelSelectionModel);
                MainView.SetNeuralButtons(true);
                SetUpSpikeShapeView(DockState.DockLeft);
                SetUpContinuousView(DockState.DockLeft);
                SetUpSpikeTemporalView(DockState.DockBottom);
                ControllerPresenter.SetNeuralControlsStatus(true);
            }
            else
            {
                // Without neural data there is no channel selection and no neural presenters, and
                // the neural buttons and controls are turned off.
                ChannelSelectionModel = null;
                ChannelSelectionPresenter = null;
                MainView.SetNeuralButtons(false);
                ContinuousDataPresenter?.Dispose();
                ContinuousDataPresenter = null;
                SpikeShapePresenter?.Dispose();
                SpikeShapePresenter = null;
                SpikeTemporalPresenter?.Dispose();
                SpikeTemporalPresenter = null;
                ControllerPresenter.SetNeuralControlsStatus(false);
            }

            //Altimeter
            if (IsDataTypePresent(DataTypes.Altimeter))
            {
                SetUpAltimeterView(DockState.DockBottom);
            }
            else
            {
                AltimeterPresenter?.Dispose();
                AltimeterPresenter = null;
            }

            if (IsDataTypePresent(DataTypes.MotionSensor))
            {
                SetUpMotionSensorView(DockState.DockBottom);
                MainView.SetUpMotionSensorButtons(true);
            }
            else
            {
                MotionSensorPresenter?.Dispose();
                MotionSensorPresenter = null;
                MainView.SetUpMotionSensorButtons(false);
            }

            if (IsDataTypePresent(DataTypes.Audio))
            {
                SetUpAudioView(ContinuousDataPresenter == null ? DockState.DockLeft : DockState.DockBottom);
                MainView.InitializeAudioButtons(true);
            }
            else
            {
                AudioPresenter?.Dispose();
                AudioPresenter = null;
                MainView.InitializeAudioButtons(false);
            }

            if (IsDataTypePresent(DataTypes.Multiple_Magnetometer))
            {
                SetUpMultipleMagnetometerView(ContinuousDataPresenter == null ? DockState.DockLeft : DockState.DockBottom);
                MainView.SetUpMultipleMagnetometerButtons(true);
            }
            else
            {
                MultipleMagnetometerPresenter?.Dispose();
                MultipleMagnetometerPresenter = null;
                MainView.SetUpMultipleMagnetometerButtons(false);
            }

            if (IsDataTypePresent(DataTypes.Thermistor))
            {
                SetUpThermistorView(  ContinuousDataPresenter == null  ? DockState.DockLeft : DockState.DockBottom);
               
            }
            else
            {
                ThermistorPresenter?.Dispose();
                ThermistorPresenter = null;
            }
        }

        /// <summary>
        /// A new preprocessor is built for each collection. Its pre and post buffer sizes are set
        /// before the spike model reads PreSpikeInPoints and PostSpikeInPoints.
        /// </summary>
        private void SetUpProcessors()
        {

            DataPreprocessor = new DataPreprocessor(ControllerModel, FileCollection);
            DataPreprocessor.SetPreAndPostBufferSizes(AdvancedSettingsModel, SpikeParametersPresenter.SpikeParametersModel, (float)FileCollection.SamplingFrequency);

            if (IsDataTypePresent(DataTypes.Neural))
            {
                ContinuousDataModel = new ContinuousDataModel();
                ContinuousDataModel.InitializeModel((float)FileCollection.SamplingFrequency, FileCollection.NeuralChannelList, FileCollection.NumberOfChannels.Value);
                SpikeModel = new SpikeModel();
                // The last argument is the visible window in samples: a span of 0.5 s at 30000 Hz
                // rounds to 15000 points.
                SpikeModel.InitializeSpikeModel(ControllerModel.Threshold, (float)FileCollection.SamplingFrequency, DataPreprocessor.PreSpikeInPoints, DataPreprocessor.PostSpikeInPoints,
                    SpikeParametersPresenter.SpikeParametersModel.Hysteresis, FileCollection.NeuralChannelList, (int)Math.Round(ControllerModel.TimeSpan * (float)FileCollection.SamplingFrequency));
            }
            else
            {
                ContinuousDataModel = null;
                SpikeModel = null;
            }

            if (IsDataTypePresent(DataTypes.MotionSensor))
            {
                // The two constructor calls differ only in how the logger type is passed. The
                // old-format branch unwraps it with .Value, which throws if the collection has no
                // logger type.
                if (FileCollection is NewFileCollectionAttributes)
                {
                    MotionSensorModel = new MotionSensorModel(FileCollection.ThisLoggerType, FileCollection.AccelerometerMax,
                        FileCollection.GyroscopeMax);
                }
                else
                {

                    MotionSensorModel = new MotionSensorModel(FileCollection.ThisLoggerType.Value, 
                        FileCollection.AccelerometerMax, FileCollection.GyroscopeMax);
                }
                
            }
            else
            {
                MotionSensorModel = null;
            }

            if (IsDataTypePresent(DataTypes.Audio))
            {
                if (!IsDataTypePresent(DataTypes.Neural))
                {
                    // Audio without neural data uses AudioModelAL. Its rate is the collection's
                    // sampling frequency for the old format and the audio partition's own rate for
                    // the new one.
                    var freq = FileCollection is OldFileCollectionAttributes ?
                        (float)FileCollection.SamplingFrequency : (float)((NewFileCollectionAttributes)FileCollection).AudioSamplingRate;
                    
                    AudioModel = new AudioModelAL(freq);
                }
                else
                {
                    // With neural data, old-format audio is one of the interleaved recording
                    // channels. New-format audio is its own single-channel partition, so channel 0
                    // of 1 is taken.
                    if (FileCollection is OldFileCollectionAttributes)
                    {
                        AudioModel = new AudioModelNeural(((OldFileCollectionAttributes)FileCollection).AudioChannel.Value, FileCollection.NumberOfChannels.Value, (float)FileCollection.SamplingFrequency);
                    }
                    else
                    {
                        int channelToExtract = 0;
                        int numberOfChannels = 1;
                        AudioModel = new AudioModelNeural(channelToExtract, numberOfChannels, (float)((NewFileCollectionAttributes)FileCollection).AudioSamplingRate);
                    }
                }
            }
            else
            {
                AudioModel = null;
            }

            if (IsDataTypePresent(DataTypes.Multiple_Magnetometer))
            {
                MultipleMagnetometerModel = new MultipleMagnetometerModel();
            }
            else
            {
                MultipleMagnetometerModel = null;
            }

            if (IsDataTypePresent(DataTypes.Altimeter))
            {
                AltimeterModel = new AltimeterModel();
            }
            else
            {
                AltimeterModel = null;
            }

            if (IsDataTypePresent(DataTypes.Thermistor))
            {
                ThermistorModel = new ThermistorModel();
            }
            else
            {
                ThermistorModel = null;
            }
        }

        /// <summary>
        /// Checks whether a data type is present in the loaded file.
        /// </summary>
        /// <param name="typeToCheck">Data type being checked.</param>
        /// <returns>True if the data type is present.</returns>
        private bool IsDataTypePresent(DataTypes typeToCheck)
        {
            // DataTypesPresent is a set of flags, so a type is present when its bit survives the
            // AND. For example, with Neural and Audio present, checking Audio gives a nonzero
            // result (true), and checking Altimeter gives 0 (false).
            return (FileCollection.DataTypesPresent & typeToCheck) != 0;
        }

        /// <summary>
        /// Event handler for when the data indices are updated.
        /// </summary>
        /// <param name="sender">DataPreprocessor.</param>
        /// <param name="e"></param>
        private void DataPreprocessor_DataIndicesUpdated(object sender, EventArgs e)
        {
            // Index of the first file whose bytes are in memory, used to look up that file's start
            // time so window times can be placed inside the buffer.
            var firstFileInMemory = DataPreprocessor.FileIndicesToRead[0];
            
            // Each data type is processed in turn. A NoChannelsFoundException aborts the whole
            // redraw: nothing is refreshed and the shown file names are not updated. Other caught
            // errors show a message and let the remaining types continue.
            if (AudioPresenter != null)
            {
                try
                {
                    ProcessAudioData(firstFileInMemory);
                }
                catch (NoChannelsFoundException s)
                {
                    MessageBox.Show(s.Message, s.GetType().ToString(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch(ChannelToExtractNotFoundException s)
                {
                    // The channel type text is formatted into the exception message, so the user
                    // can tell which stream lacked its channel.
                    MessageBox.Show(string.Format(s.Message, "\n channel type: audio"), s.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (MotionSensorPresenter != null)
            {
                try
                {
                    ProcessMotionSensorData(firstFileInMemory);
                }
                catch (NoChannelsFoundException s)
                {
                    MessageBox.Show(s.Message, s.GetType().ToString(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    
                }
                catch (ChannelToExtractNotFoundException s)
                {
                    MessageBox.Show(string.Format(s.Message, "\n channel type: motion sensor"), s.GetType().ToString(),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (BlockIdentifiersNotFoundException s)
                {
             
                    MessageBox.Show(s.Message, s.GetType().ToString(),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (MotionSensorDataNotWritten)
                {
                    MessageBox.Show("Motion sensor data not written to file");
                }
            }

            if (ContinuousDataPresenter != null)
            {
                // Spike window sizes are refreshed from the preprocessor before neural data is
                // processed, since settings changes may have moved them.
                SpikeModel.UpdateSpikeParameters(DataPreprocessor.PreSpikeInPoints, DataPreprocessor.PostSpikeInPoints, SpikeParametersPresenter.SpikeParametersModel.Hysteresis);
               
                try
                {
               
                    // A nonzero result means the extractor returned no bytes; the redraw stops
                    // before any refresh.
                    if(ProcessNeuralData(firstFileInMemory) != 0)
                    {
                        return;
                    }
                }
                catch (NoChannelsFoundException s)
                {
                    MessageBox.Show(s.Message, s.GetType().ToString(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                
            }

            if (MultipleMagnetometerPresenter != null)
            {
                try
                {
                    ProcessMultipleMagnetometerData(firstFileInMemory);
                }
                catch (NoChannelsFoundException s)
                {
                    MessageBox.Show(s.Message, s.GetType().ToString(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    
                }
                catch (ChannelToExtractNotFoundException s)
                {
                    MessageBox.Show(string.Format(s.Message, "\n channel type: motion sensor"), s.GetType().ToString(),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (BlockIdentifiersNotFoundException s)
                {

                    MessageBox.Show(s.Message, s.GetType().ToString(),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                }
            }

            // Any altimeter error is ignored and the redraw carries on to the refreshes.
            if (AltimeterPresenter != null)
            {
                try
                {
                    ProcessAltimeterData(firstFileInMemory);
                }
                catch
                {
                    
                }
            }

            // Any thermistor error ends the redraw before the refreshes and file-name update.
            if (ThermistorPresenter != null)
            {
                try
                {
                    ProcessThermistorData(firstFileInMemory);
                }
                catch
                {
                    return;
                }
            }

            // Refreshes run only after every present type has new data, so all views redraw the
            // same time window.
            AudioPresenter?.RefreshMain();
            AudioPresenter?.RefreshXAxis();

            MultipleMagnetometerPresenter?.RefreshXAxis();

            MotionSensorPresenter?.RefreshMain();
            MotionSensorPresenter?.RefreshXAxis();

            ContinuousDataPresenter?.RefreshMain();
            ContinuousDataPresenter?.RefreshXAxis();

            SpikeTemporalPresenter?.RefreshMain();
            SpikeTemporalPresenter?.RefreshXAxis();

            SpikeShapePresenter?.RefreshView();

            AltimeterPresenter?.RefreshMain();
            AltimeterPresenter?.RefreshXAxis();

            ThermistorPresenter?.RefreshMain();
            ThermistorPresenter?.RefreshXAxis();

            // Same file-name display as at the end of loading: a single name is shown when the
            // first and last file are the same.
            var firstFileName = Path.GetFileName(DataPreprocessor.FirstFileInView);
                var lastFileName = Path.GetFileName(DataPreprocessor.LastFileInView);
            if (lastFileName.Equals(firstFileName))
            {
                lastFileName = "";
            }

            MainView.SetFilesShown(firstFileName, lastFileName);
            
        }

        /// <summary>
        /// The casts and First() expect a new-format collection with a magnetometer partition;
        /// First() throws when there is none. The partition's bytes are pulled from each block in
        /// memory, then decoded with file start times. numberOfNullPoints counts the points that
        /// have no data.
        /// </summary>
        private void ProcessMultipleMagnetometerData(int firstFileInMemory)
        {
            var magnetometerPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.Multiple_Magnetometer).First();

            byte[] magnetometerRawBytes = ((NewFileFormatDataExtractor)
                    DataExtractor).ExtractByteDataByType(
                    DataPreprocessor.BytesInMemory, (int)magnetometerPartition.PartitionStart, (int)magnetometerPartition.PartitionSize,
                    ((NewFileCollectionAttributes)FileCollection).BlockSize
                    );

            var magnetometerData = ((NewFileFormatDataExtractor)
                DataExtractor).ExtractMultipleMagnetometerData(magnetometerRawBytes, 
                out int numberOfNullPoints, ControllerModel.StartTime, ControllerModel.TimeSpan,
                ((NewFileCollectionAttributes)FileCollection).StartTimesOfFiles, firstFileInMemory);
            MultipleMagnetometerModel.SetData(magnetometerData, numberOfNullPoints);
            MultipleMagnetometerPresenter.UpdateDataInView();
        }
        /// <summary>
        /// Motion bytes are either one interleaved channel (old format) or the motion sensor
        /// partition of each block (new format), then decoded for the current start time and span.
        /// </summary>
        private void ProcessMotionSensorData(int firstFileInMemory)
        {
            if (MotionSensorPresenter == null)
            {
                return;
            }
            byte[] motionSensorRawBytes;
            
            if (DataExtractor is OldFileFormatDataExtractor)
            {
                var motionSensorChannel = ((OldFileCollectionAttributes)FileCollection).MotionSensorChannel.Value;
                motionSensorRawBytes = 
                    DataExtractor.ExtractChannel(DataPreprocessor.BytesInMemory, motionSensorChannel, FileCollection.NumberOfChannels.Value);
            }
            else
            {
                var motionSensorPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.MotionSensor).First();

                motionSensorRawBytes = ((NewFileFormatDataExtractor)
                    DataExtractor).ExtractByteDataByType(
                    DataPreprocessor.BytesInMemory,                     
                    (int)motionSensorPartition.PartitionStart, (int)motionSensorPartition.PartitionSize, ((NewFileCollectionAttributes)FileCollection).BlockSize
                    );
                
            }
            // The old format has no block timestamps: its motion data starts with the first file
            // in memory.
            var motionSensorData = DataExtractor.ExtractMotionSensorData(motionSensorRawBytes,ControllerModel.StartTime,
                ControllerModel.TimeSpan, FileCollection.RelativeStartTimesOfFiles[firstFileInMemory],
                (FileCollection as NewFileCollectionAttributes)?.StartTimesOfFiles[firstFileInMemory]);

            // If any of the three sensor arrays is empty, the model is not updated and the view
            // keeps its previous data. Only the first such case throws, which shows the message.
            if(motionSensorData.AccelerometerData.Length == 0 || motionSensorData.GyroscopeData.Length == 0 || motionSensorData.MagnetometerData.Length == 0)
            {
                if (MotionSensorNotWrittenFlag == false) {
                    MotionSensorNotWrittenFlag = true;
                    throw new MotionSensorDataNotWritten("Motion sensor data not written");
                }
            }
            else
            {
                MotionSensorModel.SetData(motionSensorData);
                MotionSensorPresenter.UpdateDataInView();
            }
        }

        /// <summary>
        /// Each call is skipped for a presenter that is currently null.
        /// </summary>
        private void SetUpYAxes()
        {
            ContinuousDataPresenter?.UpdateYAxis();
            ContinuousDataPresenter?.RefreshYAxis();
            SpikeTemporalPresenter?.UpdateYAxis();
            SpikeTemporalPresenter?.RefreshYAxis();
            AudioPresenter?.UpdateYAxis();
            MultipleMagnetometerPresenter?.UpdateYAxis();
        }

        /// <summary>
        /// Audio is cut to the window plus AudioBufferInPoints before it and no post buffer. The
        /// extractor returns through its ref arguments where the view starts in the buffer and how
        /// many points had no data, and these feed the model and presenter.
        /// </summary>
        private void ProcessAudioData(int firstFileInMemory)
        {
            if (AudioPresenter == null)
            {
                return;
            }
            int startOfViewData = 0;
            int numberOfNullPoints = 0;
            int numberOfPostViewPoints = 0;
            
            byte[] data;
            int channelToExtract;
            if (DataExtractor is OldFileFormatDataExtractor)
            {
                //For old file format, audio is retrieved from the same file as neural data
                channelToExtract = (FileCollection.ThisLoggerType == LoggerType.AudioLog1 || FileCollection.ThisLoggerType == LoggerType.AudioLog2) ? 0 :
                        ((OldFileCollectionAttributes)FileCollection).AudioChannel.Value;

                byte[] rawData = 
                    DataExtractor.ExtractByteDataToProcess(DataPreprocessor.BytesInMemory, (int)FileCollection.SamplingFrequency, 
                    ControllerModel.StartTime, ControllerModel.TimeSpan, FileCollection.RelativeStartTimesOfFiles[firstFileInMemory], FileCollection.NumberOfChannels.Value,
                    ref startOfViewData, ref numberOfNullPoints, ref numberOfPostViewPoints, DataPreprocessor.AudioBufferInPoints, 0);
                // A null result means the extractor produced nothing for this window, so the audio
                // view is left as it was.
                if(rawData == null)
                {
                    return;
                }

                data = DataExtractor.ExtractChannel(rawData, channelToExtract, FileCollection.NumberOfChannels.Value);
            }
            else
            {
                //Audio extracted from partition.
                var audioPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.Audio).First();
                var audioNumberOfChannels = 1;
                channelToExtract = 0;
                
                // The audio partition is gathered from each block before the time window is
                // applied at the audio sampling rate, with one channel.
                byte[] rawData = ((NewFileFormatDataExtractor)
                        DataExtractor).ExtractByteDataByType(
                        DataPreprocessor.BytesInMemory,
                        (int)audioPartition.PartitionStart, (int)audioPartition.PartitionSize, ((NewFileCollectionAttributes)FileCollection).BlockSize
                        );
                
                byte[] startupData =
                    DataExtractor.ExtractByteDataToProcess(rawData, (float)((NewFileCollectionAttributes)FileCollection).AudioSamplingRate,
                    ControllerModel.StartTime, ControllerModel.TimeSpan, FileCollection.RelativeStartTimesOfFiles[firstFileInMemory], audioNumberOfChannels,
                    ref startOfViewData, ref numberOfNullPoints, ref numberOfPostViewPoints, DataPreprocessor.AudioBufferInPoints, 0);
                if (startupData == null)
                {
                    return;
                }

                data = DataExtractor.ExtractChannel(startupData, channelToExtract, audioNumberOfChannels);
            }
            // The new format has its own audio bit depth and sign; the old format's audio channel
            // shares the neural ADC's.
            var newFileCollection = FileCollection as NewFileCollectionAttributes;
            // The ?? falls back to the shared ADC settings only when the cast gives null, which is
            // the old format. AreAdcSigned is numeric there, so any nonzero value means signed.
            float[] dataInFloatingPoint = AudioModel.ProcessAudioData(data, startOfViewData, newFileCollection?.AudioNumberOfBits.Value ?? FileCollection.NumberOfAdcBits.Value,
                  newFileCollection?.AudioIsSigned.Value ?? FileCollection.AreAdcSigned != 0);

            AudioPresenter.UpdateAudioDataToDisplay(dataInFloatingPoint, numberOfNullPoints);
            AudioPresenter.UpdateDataInView();
        }

        /// <summary>
        /// Returns -1 when no bytes were extracted and 0 otherwise. ExtractNeuralData sets the view
        /// indices first, then the bytes are converted to voltages, processed with the continuous
        /// buffer, scanned for spikes and sent to the continuous view.
        /// </summary>
        private int ProcessNeuralData(int firstFileInMemory)
        {
            var extractedBytes = ExtractNeuralData(firstFileInMemory);
            if (extractedBytes == null)
            {
                return -1;
            }
            ContinuousDataModel.ConvertBytesToNeuralData(extractedBytes, FileCollection.NumberOfAdcBits.Value,
                (float)FileCollection.VoltageResolution.Value, FileCollection.NumberOfChannels.Value, FileCollection.NeuralChannelList, FileCollection.AreAdcSigned);
            ContinuousDataModel.ProcessNeuralData(DataPreprocessor.ContinuousBufferInPoints);
            ProcessSpikeData(); 
            if (ContinuousDataPresenter != null)
            {
                ContinuousDataPresenter.UpdateXAxis();
                ContinuousDataPresenter.UpdateDataInView();
            }
            return 0;
        }

        /// <summary>
        /// The casts and First() expect a new-format collection with an altimeter partition.
        /// Readings are decoded with the block period, stored with their null-point count,
        /// converted to meters, and then the view and its y axis are updated.
        /// </summary>
        private void ProcessAltimeterData(int firstFileInMemory)
        {
            var altimeterPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.Altimeter).First();
          
            byte[] altimeterRawBytes = ((NewFileFormatDataExtractor)
                    DataExtractor).ExtractByteDataByType(
                    DataPreprocessor.BytesInMemory,
                    (int)altimeterPartition.PartitionStart, (int)altimeterPartition.PartitionSize,
                    ((NewFileCollectionAttributes)FileCollection).BlockSize
                    );

            var altimeterData = 
                ((NewFileFormatDataExtractor)DataExtractor).ExtractAltimeterData(altimeterRawBytes, 
                out int numberOfNullPoints,ControllerModel.StartTime,
                ControllerModel.TimeSpan, ((NewFileCollectionAttributes)FileCollection).StartTimesOfFiles, firstFileInMemory,
                ((NewFileCollectionAttributes)FileCollection).BlockPeriodMs);
            AltimeterModel.SetData(altimeterData, numberOfNullPoints);
            AltimeterModel.ConvertRawToMeters();
            AltimeterPresenter.UpdateDataInView();
            AltimeterPresenter.UpdateYAxis();
          
        }
        /// <summary>
        /// Same path as the altimeter. The first-initialization flag goes to both the extractor and
        /// the model, and readings are converted to degrees before the view updates.
        /// </summary>
        private void ProcessThermistorData(int firstFileInMemory)
        {
            var thermistorPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.Thermistor).First();

            byte[] thermistorSensorRawBytes = ((NewFileFormatDataExtractor)
                    DataExtractor).ExtractByteDataByType(
                    DataPreprocessor.BytesInMemory,
                    (int)thermistorPartition.PartitionStart, (int)thermistorPartition.PartitionSize,
                    ((NewFileCollectionAttributes)FileCollection).BlockSize
                    );

           
            var thermistorSensorData =
                ((NewFileFormatDataExtractor)DataExtractor).ExtractThermistorData(thermistorSensorRawBytes,
                out int numberOfNullPoints, ControllerModel.StartTime,
                ControllerModel.TimeSpan, ((NewFileCollectionAttributes)FileCollection).StartTimesOfFiles, firstFileInMemory, IsThermistorFirstInitialized);

            ThermistorModel.SetData(thermistorSensorData, numberOfNullPoints,IsThermistorFirstInitialized);
            ThermistorModel.ConvertRawToDegrees();
            ThermistorPresenter.UpdateDataInView();
            ThermistorPresenter.UpdateYAxis();

        }

        #endregion

        /// <summary>
        /// Events that are fired after each individual event within the controller model is confirmed valid/within range.
        /// As a result, anything that needs to be updated from these events must check indivdual variables rather than coming direct from the controller model.
        /// </summary>
        /// <param name="sender">Controller Model</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Only threshold changes are handled here.
            if (e.PropertyName.Equals("Threshold"))
            {
                SpikeModel.UpdateThreshold(ControllerModel.Threshold);
                ProcessSpikeData();
                
                SpikeTemporalPresenter?.RefreshMain();
                SpikeTemporalPresenter?.RefreshXAxis();
                SpikeShapePresenter?.RefreshView();
            }
        }

        /// <summary>
        /// Detection runs on the converted neural data, starting at the view start index
        /// ExtractNeuralData recorded. The spike buffer lets detection see points past the window
        /// edges.
        /// </summary>
        private void ProcessSpikeData()
        {
            SpikeModel.ProcessData(ContinuousDataModel.NeuralData, ContinuousDataModel.StartIndexOfViewData, DataPreprocessor.SpikeBufferInPoints);
            if (SpikeTemporalPresenter != null)
            {
                // Window length in samples for the temporal view: a span of 2 s at 20000 Hz rounds
                // to 40000 points.
                var totalNumberOfPointsDisplayed = (int)Math.Round(ControllerModel.TimeSpan * (float)FileCollection.SamplingFrequency);
                SpikeTemporalPresenter.UpdateSpikeTemporalDataToDisplay(SpikeModel.NeuralSpikes, totalNumberOfPointsDisplayed);
                SpikeTemporalPresenter.UpdateDataInView();
            }

            if (SpikeShapePresenter != null)
            {
                // The controller's voltage range is scaled by 1e-6 before the spike shape view
                // uses it.
                SpikeShapePresenter.UpdateSpikeDataToDisplay(SpikeModel.NeuralSpikes, ControllerModel.VoltageRange * 1e-6f);
            }
        }

        /// <summary>
        /// Pulls the neural bytes for the window plus pre and post buffers and records the
        /// extractor's view start, null and post-view point counts on the continuous model. Returns null when the
        /// extractor returns null; the indices are then not updated.
        /// </summary>
        private byte[] ExtractNeuralData(int firstFileInMemory)
        {
            int startOfViewData = 0;
            int numberOfNullPoints = 0;
            int numberOfPostViewPoints = 0;

            // Starts as an empty array. If the extractor is neither known type, the empty array is
            // returned and the indices are updated with zeros.
            byte[] neuralData = new byte[0];
            if (DataExtractor is OldFileFormatDataExtractor)
            {
                neuralData = DataExtractor.ExtractByteDataToProcess(DataPreprocessor.BytesInMemory, (int)FileCollection.SamplingFrequency,
                    ControllerModel.StartTime, ControllerModel.TimeSpan, FileCollection.RelativeStartTimesOfFiles[firstFileInMemory], FileCollection.NumberOfChannels.Value,
                    ref startOfViewData, ref numberOfNullPoints, ref numberOfPostViewPoints, DataPreprocessor.PreNeuralBuffer, DataPreprocessor.PostNeuralBuffer);
                if(neuralData == null)
                {
                    return null;
                }
            }
            else if (DataExtractor is NewFileFormatDataExtractor)
            {
                var neuralPartition = ((NewFileCollectionAttributes)FileCollection).PartitionInfoList.Where(i => i.DataType == DataTypes.Neural).First();

                byte[] rawNeuralData = ((NewFileFormatDataExtractor)DataExtractor).ExtractByteDataByType(DataPreprocessor.BytesInMemory, (int)neuralPartition.PartitionStart, (int)neuralPartition.PartitionSize,
                        ((NewFileCollectionAttributes)FileCollection).BlockSize);
                
                neuralData = DataExtractor.ExtractByteDataToProcess(rawNeuralData, (float)FileCollection.SamplingFrequency,
                    ControllerModel.StartTime, ControllerModel.TimeSpan, FileCollection.RelativeStartTimesOfFiles[firstFileInMemory], FileCollection.NumberOfChannels.Value,
                    ref startOfViewData, ref numberOfNullPoints, ref numberOfPostViewPoints, DataPreprocessor.PreNeuralBuffer, DataPreprocessor.PostNeuralBuffer);
                if (neuralData == null)
                {
                    return null;
                }
            }
            // Reached only when bytes were extracted. It records where the view starts in the
            // buffer, how many points had no data and how many follow the view.
            ContinuousDataModel.UpdateIndices(startOfViewData, numberOfNullPoints, numberOfPostViewPoints);

            return neuralData;
        }

        /// <summary>
        /// If the user chooses a box to zoom in (as opposed to clicking into the viewer), zoom to the chosen box.
        /// </summary>
        /// <param name="sender"><see cref="ContinuousViewer"/></param>
        /// <param name="e"><see cref="ClickDragMouseEventArgs"/></param>
        private void Presenter_ClickDragZoom(object sender, ClickDragMouseEventArgs e)
        {
            // The dragged box becomes the new window. With start 10 s, span 4 s, box start 0.25
            // and width 0.5, the new window is 11 s long 2 s.
            var newStart = ControllerModel.StartTime + (e.XStartAsPercent * ControllerModel.TimeSpan);
            var newDuration = ControllerModel.TimeSpan * e.WidthAsPercent;
  
            ControllerModel.UpdateMultipleProperties(newStart, newDuration);
        }

        /// <summary>
        /// Zooming in halves the time span, zooming out doubles it.
        /// </summary>
        /// <param name="sender"><see cref="ContinuousViewer"/></param>
        /// <param name="e"><see cref="ScrollMouseEventArgs"/></param>
        private void ViewZoomChanged(object sender, ScrollMouseEventArgs e)
        {
            // The point under the mouse keeps its relative place. With start 10 s, span 4 s and
            // mouse at 0.5, the point is 12 s: zooming in gives 11 s to 13 s, and zooming out
            // gives 8 s to 16 s, with 12 s at the middle both times.
            var locationInTime = e.LocationAsPercent * ControllerModel.TimeSpan;
            float newStart;
            float newDuration;

            if (e.Delta > 0) //Zooming in.
            {
                newStart = ControllerModel.StartTime + locationInTime / 2;
                newDuration = ControllerModel.TimeSpan / 2;
                ControllerModel.UpdateMultipleProperties(newStart, newDuration);
            }
            else //Zooming out.
            {
                newStart = ControllerModel.StartTime - locationInTime;
                newDuration = ControllerModel.TimeSpan * 2;
            }
           
            ControllerModel.UpdateMultipleProperties(newStart, newDuration);
        }

        /// <summary>
        /// Metadata is read before the times of files are set.
        /// </summary>
        private void SetUpFileCollection()
        {
            FileCollection.SetMetaData();
            FileCollection.SetTimesOfFiles();
        }

        /// <summary>
        /// Final event of audio to be fired so the play button can be altered from 'stop' to 'play' gain automatically(pauses audio data display as well).
        /// </summary>
        /// <param name="sender">AudioPresenter</param>
        /// <param name="e">EventArgs</param>
        private void AudioPresenter_SoundFinished(object sender, EventArgs e)
        {
            // The null-conditional skips the update if the main view is gone.
            MainView?.UpdateAudioButtonStatus(false);
        }

        #endregion

        #region Setting up Views

        /// <summary>
        /// The x axis is set before docking. Click-drag and wheel zoom in this view change the
        /// shared time window.
        /// </summary>
        private void SetUpMultipleMagnetometerView(DockState dockState)
        {
            var multipleMagnetometerViewer = new MultipleMagnetometerView();
            MultipleMagnetometerPresenter = new MultipleMagnetometerPresenter(ControllerModel, multipleMagnetometerViewer, MultipleMagnetometerModel, MainModel);
            MultipleMagnetometerPresenter.UpdateXAxis();
            MultipleMagnetometerPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            SubscribeToZoomChangedEvent(MultipleMagnetometerPresenter);
            MultipleMagnetometerPresenter.DockView(DockPanel, dockState);
        }

        /// <summary>
        /// The thermistor view subscribes to neither zoom nor click-drag events, so gestures in it
        /// do not move the time window.
        /// </summary>
        private void SetUpThermistorView(DockState dockState)
        {
            var thermistorViewer = new ThermistorViewer();
            ThermistorPresenter = new ThermistorPresenter(ControllerModel, thermistorViewer, ThermistorModel, MainModel);
            ThermistorPresenter.DockView(DockPanel, dockState);
        }
        /// <summary>
        /// Besides zoom and click-drag, the presenter reports when playback ends, so the main
        /// form's play button can switch back.
        /// </summary>
        private void SetUpAudioView(DockState dockState)
        {
            var audioViewer = new AudioViewer();
            AudioPresenter = new AudioPresenter(ControllerModel, audioViewer, AudioModel, MainModel);
            AudioPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            AudioPresenter.OnSoundFinished += AudioPresenter_SoundFinished;
            SubscribeToZoomChangedEvent(AudioPresenter);
            AudioPresenter.DockView(DockPanel, dockState);
        }

        /// <summary>
        /// The viewer is sized from the model's sensor ranges. The range event is subscribed before
        /// InitializeMotionSensorRanges, so anything that call raises reaches the controller.
        /// </summary>
        private void SetUpMotionSensorView(DockState dockState)
        {
            var motionSensorViewer = new MotionSensorViewer(MotionSensorModel.GyroscopeRange, MotionSensorModel.AccelerometerRange,MotionSensorModel.MPUChip.MagnetometerRange);
            MotionSensorPresenter = new MotionSensorPresenter(ControllerModel, motionSensorViewer, MotionSensorModel, MainModel);
            MotionSensorPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            SubscribeToMotionSensorEvents();
            MotionSensorPresenter.InitializeMotionSensorRanges();
            SubscribeToZoomChangedEvent(MotionSensorPresenter);
            MotionSensorPresenter.DockView(DockPanel, dockState);
        }
        
        /// <summary>
        /// Spike shapes have no time axis, so this view takes part only in the shared vertical
        /// scroll, not zoom or click-drag.
        /// </summary>
        private void SetUpSpikeShapeView(DockState dockState)
        {
            var spikeShapeView = new SpikeShapeView();
            SpikeShapePresenter = new SpikeShapePresenter(ControllerModel, ChannelSelectionModel, spikeShapeView, SpikeModel, MainModel);
            SpikeShapePresenter.OnVerticalScroll += VerticalScrollChanged;
            SpikeShapePresenter.DockView(DockPanel, dockState);
        }

        /// <summary>
        /// Instantiates continuous data presenter and viewer.
        /// </summary>
        private void SetUpContinuousView(DockState dockState)
        {
            var continuousDataViewer = new ContinuousDataViewer();
            ContinuousDataPresenter = new ContinuousDataPresenter(ControllerModel, ChannelSelectionModel, continuousDataViewer, ContinuousDataModel, MainModel);
            ContinuousDataPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            ContinuousDataPresenter.OnVerticalScrollChanged += VerticalScrollChanged;
            SubscribeToZoomChangedEvent(ContinuousDataPresenter);
            ContinuousDataPresenter.DockView(DockPanel, dockState);
        }

        private void SetUpSpikeTemporalView(DockState dockState)
        {
            var spikeTemporalViewer = new SpikeTemporalViewer();
            SpikeTemporalPresenter = new SpikeTemporalPresenter(ControllerModel, ChannelSelectionModel, spikeTemporalViewer, SpikeModel, MainModel);
            SpikeTemporalPresenter.OnVerticalScroll += VerticalScrollChanged;
            SubscribeToZoomChangedEvent(SpikeTemporalPresenter);
            SpikeTemporalPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            SpikeTemporalPresenter.DockView(DockPanel, dockState);
            
        }

        /// <summary>
        /// The altimeter view is docked before its axes are set. It takes part in click-drag but
        /// not wheel zoom.
        /// </summary>
        private void SetUpAltimeterView(DockState dockState)
        {
            var altimeterViewer = new AltimeterViewer();
            AltimeterPresenter = new AltimeterPresenter(ControllerModel, altimeterViewer, AltimeterModel, MainModel);
            AltimeterPresenter.DockView(DockPanel, dockState);
            AltimeterPresenter.OnClickDragMouse += Presenter_ClickDragZoom;
            AltimeterPresenter.UpdateYAxis();
            AltimeterPresenter.UpdateXAxis();
        }
        /// <summary>
        /// Binds a presenter's zoom event to the zoom handler.
        /// </summary>
        private void SubscribeToZoomChangedEvent<T>(T presenter) where T : ParentPresenter
        {
            presenter.ZoomEvent += ViewZoomChanged;
        }

        private void UnsubscribeFromZoomChangedEvent<T>(T presenter) where T : ParentPresenter
        {
            presenter.ZoomEvent -= ViewZoomChanged;
        }

        /// <summary>
        /// The spike temporal view, the spike shape view and the continuous data view share one vertical scroll position.
        /// </summary>
        /// <param name="sender">The vertical scrollbar of one of these views</param>
        /// <param name="e"></param>
        private void VerticalScrollChanged(object sender, EventArgs e)
        {
            // The sender is cast to VScrollBar, and its value is copied to all three neural
            // presenters. All three must exist, so this is only wired to those views.
            SpikeTemporalPresenter.UpdateVScrollBar(((VScrollBar)sender).Value);
            ContinuousDataPresenter.UpdateVScrollBar(((VScrollBar)sender).Value);
            SpikeShapePresenter.UpdateVScrollBar(((VScrollBar)sender).Value);
        }

        private void MainView_ChooseChannelsToDisplay(object sender, EventArgs e)
        {
            // Opens the form that edits ChannelSelectionModel, which the neural presenters share.
            ChannelSelectionPresenter.ShowForm();
        }
        #endregion

        /// <summary>
        /// Copies each model's current filters into new arrays and lists so the copies survive the
        /// models being replaced. A type whose model or filter model is missing keeps its earlier
        /// saved values, so a collection without audio leaves the audio filters saved from before.
        /// </summary>
        private void SaveFilterState()
        {
            if (ContinuousDataModel?.FilterModel != null)
            {
                var contFilters = ContinuousDataModel.FilterModel.FiltersToApply;
                SavedContinuousFiltersToApply = contFilters == null ? null : contFilters.ToArray();

                var contFiltersAvailable = ContinuousDataModel.FilterModel.FiltersAvailable;
                SavedContinuousFiltersAvailable = contFiltersAvailable == null ? null : contFiltersAvailable.ToList();
            }
           
            if (AudioModel?.FilterModel != null)
            {
                var audioFilters = AudioModel.FilterModel.FiltersToApply;
                SavedAudioFiltersToApply = audioFilters == null ? null : audioFilters.ToArray();

                var audioFiltersAvailable = AudioModel.FilterModel.FiltersAvailable;
                SavedAudioFiltersAvailable = audioFiltersAvailable == null ? null : audioFiltersAvailable.ToList();
            }

            if (SpikeModel?.FilterModel != null)
            {
                var spikeFilters = SpikeModel.FilterModel.FiltersToApply;
                SavedSpikeFiltersToApply = spikeFilters == null ? null : spikeFilters.ToArray();

                var spikeFiltersAvailable = SpikeModel.FilterModel.FiltersAvailable;
                SavedSpikeFiltersAvailable = spikeFiltersAvailable == null ? null : spikeFiltersAvailable.ToList();
            }
         
        }
        /// <summary>
        /// Writes saved filters into the newly built models only when the new model has a filter
        /// model and a saved list exists. The available list is restored only if it was saved. Each
        /// selection view is then refreshed to match.
        /// </summary>
        private void RestoreFilterState()
        {
            if (ContinuousDataModel?.FilterModel != null && SavedContinuousFiltersToApply != null)
            {
                ContinuousDataModel.FilterModel.FiltersToApply = SavedContinuousFiltersToApply;
                if (SavedContinuousFiltersAvailable != null)
                {
                    ContinuousDataModel.FilterModel.FiltersAvailable = SavedContinuousFiltersAvailable;
                }
             
                ContinuousDataModel.FilterModel.UpdateMultipleFilterSelectionView();
            }

            if (AudioModel?.FilterModel != null && SavedAudioFiltersToApply != null)
            {
                AudioModel.FilterModel.FiltersToApply = SavedAudioFiltersToApply;
                if (SavedAudioFiltersAvailable != null)
                {
                    AudioModel.FilterModel.FiltersAvailable = SavedAudioFiltersAvailable;
                }
                AudioModel.FilterModel.UpdateMultipleFilterSelectionView();
            }

            if (SpikeModel?.FilterModel != null && SavedSpikeFiltersToApply != null)
            {
                SpikeModel.FilterModel.FiltersToApply = SavedSpikeFiltersToApply;
                if (SavedSpikeFiltersAvailable != null)
                {
                    SpikeModel.FilterModel.FiltersAvailable = SavedSpikeFiltersAvailable;
                }
                SpikeModel.FilterModel.UpdateMultipleFilterSelectionView();
            }
        }
    }
}

/*
 * Declares the main window as its presenter sees it. It has events for menu and toolbar actions,
 * such as channel selection, spike settings, snapshots, zoom, audio playback, file loading, play
 * speed and showing, saving or importing filters. Its methods enable groups of buttons by the data
 * present and show the names of the loaded files.
 */
using System;

namespace FileViewer.Views
{
    public interface IMainViewer
    {
        event EventHandler SetMotionSensorRange;
        event EventHandler ChooseChannelsToDisplay;
        event EventHandler OpenSpikeSettings;
        event EventHandler RestoreView;
        event EventHandler TakeSnapshot;
        event EventHandler UpdateGridlines;
        event EventHandler OpenAdvancedSettings;
        event EventHandler ZoomButtonStatusChange;
        event EventHandler CustomZoomStatusChange;
        event EventHandler PlayAudioInView;
        event EventHandler StopAudioInView;
        event EventHandler OnFormClose;
        event LoadFilesEventHandler LoadFiles;
        event PlaySpeedEventHandler OnPlayspeedChange;
        event OnFilterEventHandler OnUpdateFilters;
        event OnFilterEventHandler OnDisplayFilters;
        event OnFilterEventHandler OnSaveFilters;
        event OnFilterEventHandler OnImportFilters;

        void SetUpMotionSensorButtons(bool status);
        void SetUpMultipleMagnetometerButtons(bool status);
        void SetNeuralButtons(bool status);
        /// <summary>
        /// lastFile may be left out; it then is an empty string.
        /// </summary>
        void SetFilesShown(string firstFile, string lastFile = "");
        void InitializeAudioButtons(bool isAudioPresent);
        void UpdateAudioButtonStatus(bool isAudioPlaying);
        void SetButtonStatus(bool status);
        void SetMenuStripStatus(bool status);
        void SuspendLayout();
        void ResumeLayout();
    }
}

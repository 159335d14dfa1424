/*
 * Shows a window of filtered audio in a scrollable viewer and plays that window aloud with a
 * moving position pointer. Filter updates from the model and changes of start time, time span or
 * scale from the controller redraw the view, and moving or resizing the window stops any playback.
 * Playing converts the filtered samples to bytes, amplifies them by the controller volume and
 * hands them to the player, while a 25 ms timer moves the pointer from the player's remaining
 * time. The player's finish event clears the playing state and raises OnSoundFinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using FileViewer.Audio;
using FileViewer.Models;
using FileViewer.Views;
using FileViewer.ViewerTools;

namespace FileViewer.Presenters
{
    class AudioPresenter : ScrollableParentPresenter
    {
        private IAudioModel AudioModel { get; set; }

        public override event ScrollMouseEventHandler ZoomEvent;

        public event EventHandler OnSoundFinished;

        AudioPlayer AudioPlayer { get; set; }

        Timer AudioViewPlayTimer { get; set; }         // Timer for audio play.

        public AudioPresenter(IControllerModel controllerModel, AudioViewer audioViewer, IAudioModel audioModel, IMainModel mainModel) 
            : base(controllerModel, audioViewer, mainModel)
        {
            AudioModel = audioModel;

            SubscribeToModelEvents();
            SubscribeToViewEvents();
            
            // IsPlaying is set false explicitly because the presenter uses it as the guard against
            // starting a second playback.
            AudioPlayer = new AudioPlayer();
            AudioPlayer.IsPlaying = false;
            AudioPlayer.OnSoundFinished += new EventHandler(AudioPlayer_SoundFinished);

            AudioViewPlayTimer = new Timer();
        }

        /// <summary>
        /// Runs only for a presenter that was never disposed, on the finalizer thread, so it
        /// releases the player and touches no control; Dispose stops it from running.
        /// </summary>
        ~AudioPresenter()
        {
            AudioPlayer?.DisposeResources();
        }

        internal override void Dispose()
        {
            // Suppressed first so that the finalizer, which would release the player a second
            // time, does not run once Dispose has started.
            GC.SuppressFinalize(this);

            // Playback is stopped before its resources are released and before the handlers are
            // detached.
            if (AudioPlayer.IsPlaying)
            {
                AudioPlayer?.StopPlaying();
            }
            AudioPlayer.OnSoundFinished -= new EventHandler(AudioPlayer_SoundFinished);
            AudioViewPlayTimer?.Dispose();
            AudioPlayer?.DisposeResources();          // dispose of waveout resources
            UnsubscribeFromModelEvents();
            UnsubscribeToViewEvents();
            
            base.Dispose();
        }


        /// <summary>
        /// Unsubscribe from <see cref="IAudioModel"/> events.
        /// </summary>
        private void UnsubscribeFromModelEvents()
        {
            AudioModel.OnUpdateFilteredData -= new EventHandler(AudioModel_OnUpdateFilters);
        }

        

        /// <summary>
        /// Subscribe to <see cref="IAudioModel"/> events.
        /// </summary>
        private void SubscribeToModelEvents()
        {
            AudioModel.OnUpdateFilteredData += new EventHandler(AudioModel_OnUpdateFilters);
        }

        private void AudioModel_OnUpdateFilters(object sender, EventArgs e)
        {
            UpdateDataInView();
            ViewerClass.MainView.Refresh();
        }

        /// <summary>
        /// Subscribe to <see cref="ScrollableViewer"/> events.
        /// </summary>
        private void SubscribeToViewEvents()
        {
            ViewerClass.MouseWheel += new MouseEventHandler(AudioViewer_MouseScrollEvent);
            ViewerClass.CustomZoom += new ClickDragMouseEventHandler(AudioViewer_CustomZoom);
        }

        /// <summary>
        /// Unsubscribe from <see cref="ScrollableViewer"/> events.
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            base.UnsubscribeToViewEvents();
            ViewerClass.MouseWheel -= new MouseEventHandler(AudioViewer_MouseScrollEvent);
            ViewerClass.CustomZoom -= new ClickDragMouseEventHandler(AudioViewer_CustomZoom);
        }

        public void UpdatePlaySpeed(decimal playSpeed)
        {
            AudioPlayer.PlaySpeed = (float)playSpeed;
        }

        private void AudioViewer_CustomZoom(object sender, ClickDragMouseEventArgs e)
        {
            AudioCustomZoom audioCustomZoom = new AudioCustomZoom();
            // The drag rectangle arrives as percentages of the view; the dialog turns these into a
            // time range within the current start time and span, and a value range on the current
            // y axis.
            audioCustomZoom.SetXAxis(ViewerClass.XAxis, ViewerClass.XAxisView.Width, ControllerModel.StartTime, ControllerModel.TimeSpan, e.WidthAsPercent,
                e.XStartAsPercent);
            audioCustomZoom.SetYAxis((YAxisValues)ViewerClass.YAxis, ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height,
                e.HeightAsPercent, e.YStartAsPercent, 1);

            audioCustomZoom.SetColorList();
            // When Plot returns false the dialog is disposed without being shown; on both paths
            // the selection rectangle is cleared and the view redrawn so it disappears.
            if (!audioCustomZoom.Plot(e, ControllerModel.StartTime, ControllerModel.TimeSpan, AudioModel.Frequency,
                    AudioModel.NumberOfNullPoints, new List<float[]>() { AudioModel.DataToPlot }, new List<int>() { 0 }, 1))
            {
                audioCustomZoom.Dispose();
                ViewerClass.DrawRectangle = false;
                ViewerClass.MainView.Refresh();
                return;
            }
            audioCustomZoom.ShowDialog();
            audioCustomZoom.Dispose();
            ViewerClass.DrawRectangle = false;
            ViewerClass.MainView.Refresh();
        }

        /// <summary>
        /// Event Handler for when ControllerModel's Properties are changed.
        /// </summary>
        protected override void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handler runs first, so its shared updates are in place before the
            // audio-specific cases below.
            base.ControllerModel_PropertyChanged(sender, e);

            string changedProperty = e.PropertyName;
            switch (changedProperty)
            {
                case "StartTime":
                case "TimeSpan":
                    // The bytes being played belong to the old window, so playback stops when the
                    // window moves or changes length.
                    if (AudioPlayer.IsPlaying)
                    {
                        AudioPlayer.StopPlaying();
                    }
                    ViewerClass.Refresh();
                    break;
                // The new scale is applied to the viewer and its points before the y axis is
                // rebuilt, so the labels match the redrawn data.
                case "AudioScale":
                    ((AudioViewer)ViewerClass).ViewRange = ControllerModel.AudioScale;
                    ((AudioViewer)ViewerClass).ScalePointsToViewRange();
                    ViewerClass.MainView.Refresh();
                    UpdateYAxis();
                    ViewerClass.YAxisView.Refresh();
                    break;
            }
           
        }

        #region AudioPlaying

        /// <summary>
        /// Play Audio in Current View.
        /// </summary>
        public void PlayAudioInView()
        {
            // Guards against overlapping playback; a second call while playing does nothing until
            // the finish handler resets IsPlaying.
            if (AudioPlayer.IsPlaying)
                return;

            byte[] byteRepresentationOfSoundInView = AudioModel.ConvertFilteredDataToByte();
            byte[] amplifiedByteRepresentationOfSoundInView = AudioModel.AmplifyAudio(byteRepresentationOfSoundInView, ControllerModel.Volume);

            // The model frequency is cast to int, so any fractional sample rate is truncated.
            AudioPlayer.PlayData(amplifiedByteRepresentationOfSoundInView, (int)AudioModel.Frequency);
            AudioPlayer.IsPlaying = true;
            AudioPlayerStartPlayInView();
        }

        /// <summary>
        /// Resets the playing state once the sound has finished.
        /// </summary>
        private void AudioPlayer_SoundFinished(object sender, EventArgs e)
        {
            ((AudioViewer)ViewerClass).IsAudioInViewPlaying = false;
            // Resetting IsPlaying here is what lets PlayAudioInView start the next playback.
            AudioPlayer.IsPlaying = false;
            OnSoundFinished?.Invoke(this, new EventArgs());
            AudioPlayer.DisposeResources();
        }

        /// <summary>
        /// Initializes audio timer, and begins ticking.
        /// </summary>
        private void AudioPlayerStartPlayInView()
        {
            ((AudioViewer)ViewerClass).IsAudioInViewPlaying = true; // this will determine if the pointer on the plot will be drawn.
            // Removing before adding keeps exactly one Tick handler however many times playback
            // starts, so the pointer is not updated several times per tick.
            AudioViewPlayTimer.Tick -= new EventHandler(UpdateAudioPlotWithPointer);
            AudioViewPlayTimer.Tick += new EventHandler(UpdateAudioPlotWithPointer);
            AudioViewPlayTimer.Interval = 25;
            AudioViewPlayTimer.Start();
        }

        private async void UpdateAudioPlotWithPointer(object sender, EventArgs e)
        {
            // The position is computed on a worker thread; after the await the handler continues
            // on the UI thread, where the refresh draws the pointer.
            await Task.Run(() =>
            {
                // Update % play OUTSIDE DRAW ROUTINE
                TimeSpan remainingAudioDataToPlay = AudioPlayer.GetRemainingTime();
                // Remaining time is in playback seconds, so it is scaled by PlaySpeed into data
                // seconds. Example: span 10 with 2 s remaining at speed 2 leaves 4 data seconds,
                // so the pointer sits at (10 - 4) / 10 = 0.6 of the view.
                float percent = (float)((ControllerModel.TimeSpan - (remainingAudioDataToPlay.TotalSeconds * AudioPlayer.PlaySpeed))
                    / ControllerModel.TimeSpan);
                ((AudioViewer)ViewerClass).AudioPlayPercentage = percent;
            });
            ViewerClass.Refresh();
        }

        /// <summary>
        /// Stop the currently playing sound.
        /// </summary>
        public void StopAudioInView()
        {
            AudioPlayer.StopPlaying();    // close the wave audio resources (reset endOfSound)
        }

        private void AudioViewer_MouseScrollEvent(object sender, MouseEventArgs e)
        {
            // Wheel events become zooms only in zoom mode or while Ctrl is held; otherwise they
            // are ignored here.
            if (MainModel.ZoomSelected || (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // The main view's width and left edge are passed so the receiver can place the
                // wheel position within the plot.
                ZoomEvent?.Invoke(sender, new ScrollMouseEventArgs(ViewerClass.MainView.Width, ViewerClass.MainView.Location.X,
                    e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }
        }
        #endregion

        protected override void Viewer_OnResize(object sender, EventArgs e)
        {
            // Both axes are rebuilt for the new size before the data is laid out against them.
            UpdateXAxis();
            UpdateYAxis();
            UpdateDataInView();
        }

        internal void UpdateDataInView()
        {
            ((AudioViewer)ViewerClass).UpdateDataInView(new List<float[]>() { AudioModel.DataToPlot }, AudioModel.NumberOfNullPoints, 1);
        }

        internal void UpdateAudioDataToDisplay(float[] audioData, int numberOfNullPoints)
        {
            AudioModel.NumberOfNullPoints = numberOfNullPoints;
            // Only the stored data and the x axis change here; the samples are drawn when
            // UpdateDataInView runs.
            AudioModel.DataToPlot = audioData;
            UpdateXAxis();
        }

        internal override void UpdateYAxis()
        {
            int numberOfYTicks = 5;
            int numberOfDecimalsToDisplay = 2;
            float range = (float)((AudioViewer)ViewerClass).ViewRange;
            // Ranges below 0.02 get a third decimal. No minimum is passed, so the axis is
            // symmetric: with range 0.015 the five ticks run from 0.015 down to -0.015 in steps of
            // 0.0075.
            if (range < .02)
                numberOfDecimalsToDisplay = 3;
            ViewerClass.YAxis = new YAxisValues(numberOfYTicks);
            ((YAxisValues)ViewerClass.YAxis).UpdateYAxis(range, ViewerClass.YAxisView.Width,
            ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, numberOfDecimalsToDisplay);
        }
    }
}

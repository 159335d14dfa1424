/*
 * Plays 16-bit mono sample bytes. PlayData wraps them in a WaveMemoryStream at the requested rate
 * times PlaySpeed, hands that stream to a new ExtendedSoundPlayer and forwards the player's
 * SoundFinished to OnSoundFinished. StopPlaying stops the most recent player and raises
 * OnSoundFinished itself. GetRemainingTime reads that player's estimated end time.
 */
using FileViewer.DataProcessors;
using System;

namespace FileViewer.Audio
{
    class AudioPlayer
    {
        ExtendedSoundPlayer ExtendedSoundPlayer { get; set; }
        WaveMemoryStream WMS { get; set; }

        internal float PlaySpeed { get; set; }
        public bool IsPlaying { get; set; }

        const int numberOfChannels = 1;
        const int numberOfBytesPerSample = 2;  // 2 bytes for 16-bit samples (int)
        const int numberOfBitsPerSample = 16; // 16-bit audio

        public event EventHandler OnSoundFinished;

        
        public AudioPlayer()
        {
            PlaySpeed = 1;
        }

        ~AudioPlayer()
        {
            UnsubscribeToSoundPlayerEvents();
            DisposeResources();

        }

        public void DisposeResources()
        {
            WMS?.Dispose();
            UnsubscribeToSoundPlayerEvents();
            ExtendedSoundPlayer?.Dispose();
        }

        public void PlayData( byte[] audioDataAsBytes, float frequency )
        {
            // The scaled rate goes both to the stream and to the duration estimate; e.g. 8000 Hz
            // at PlaySpeed 2 gives 16000 Hz and halves the estimated playing time.
            float adjFreq = frequency * PlaySpeed;


            // The previous player is detached and released with its stream before new ones are
            // built, so its playback task tells no one of its end.
            DisposeResources();
            WMS = new WaveMemoryStream(audioDataAsBytes, (int)(adjFreq), numberOfBitsPerSample, numberOfChannels);


            ExtendedSoundPlayer = new ExtendedSoundPlayer(WMS);
            SubscribeToSoundPlayerEvents();
            ExtendedSoundPlayer.PlayAsync( audioDataAsBytes.Length, adjFreq, numberOfBytesPerSample );

        }

        private void SubscribeToSoundPlayerEvents()
        {
            if ( ExtendedSoundPlayer != null )
            {
                // Adds the handlers attached to OnSoundFinished at this moment, so a listener must
                // subscribe before PlayData to hear this player's end.
                ExtendedSoundPlayer.SoundFinished += OnSoundFinished;
            }
        }

        private void UnsubscribeToSoundPlayerEvents()
        {
            if ( ExtendedSoundPlayer != null )
            {
                ExtendedSoundPlayer.SoundFinished -= OnSoundFinished;
            }
        }

        public void StopPlaying()
        {
            if ( ExtendedSoundPlayer == null )
            {
                return;
            }
            // Listeners are told here, once: the playback task is detached before it is cancelled.
            UnsubscribeToSoundPlayerEvents();
            ExtendedSoundPlayer?.Stop();
            // Raised with this AudioPlayer as sender, while ends forwarded from the player carry
            // the ExtendedSoundPlayer as sender.
            OnSoundFinished?.Invoke( this, new EventArgs() );
        }

        public TimeSpan GetRemainingTime()
        {

            // Needs a prior PlayData, because it reads the current player's StopAt; the result
            // goes negative once the estimated end has passed.
            return ( ExtendedSoundPlayer.StopAt - DateTime.Now);
        }


    }
}

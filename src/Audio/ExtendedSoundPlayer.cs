/*
 * Extends SoundPlayer with a play that can be cancelled and that reports its end. PlayAsync
 * estimates the end time from the byte count and the rate, then starts the sound. A worker task
 * then polls until that time or until Stop cancels the token, and raises SoundFinished in either
 * case.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace FileViewer.Audio
{
    public class ExtendedSoundPlayer : System.Media.SoundPlayer
    {
        /// <summary>
        /// Made once per instance and never reset, so after Stop cancels it, any later poll on this
        /// instance ends at once.
        /// </summary>
        CancellationTokenSource TokenSource = new CancellationTokenSource();

        public DateTime StopAt { get; private set; }
        CancellationToken CancellationToken;
        bool PlayingAsync;

        public event EventHandler SoundFinished;

        ~ExtendedSoundPlayer()
        {
            TokenSource.Dispose();
            base.Dispose();
        }

        public void Dispose()
        {
            TokenSource.Dispose();
            base.Dispose();
        }


        public ExtendedSoundPlayer( WaveMemoryStream wms) : base( wms )
        {
            CancellationToken = TokenSource.Token;
        }

        public void PlayAsync( int numberOfBytesInStream, float frequency, int numberOfBytesPerSample )
        {
            PlayingAsync = true;
            // Bytes divided by bytes per millisecond; e.g. 32000 bytes of 2-byte samples at 16000
            // Hz gives 32000 / (2 × 16) = 1000 ms.
            double totalTimeToPlay_ms = numberOfBytesInStream / ( numberOfBytesPerSample * frequency / 1000.0f );
            StopAt = DateTime.Now.AddMilliseconds( totalTimeToPlay_ms );

            Task.Run( () =>
             {
                 try
                 {
                     Play();

                     while ( DateTime.Now < StopAt )
                     {
                         CancellationToken.ThrowIfCancellationRequested();
                         Task.Delay( 10 ).Wait(); // Hardcoded, but works fine 
                     }
                     return;
                 }
                 catch (OperationCanceledException)
                 {
                     base.Stop();
                 }
                 finally
                 {
                     // Runs whenever the body ran, however it ended, and clears PlayingAsync so
                     // that a later Stop falls back to base.Stop.
                     OnSoundFinished();
                 }
             },CancellationToken);
        }

        public new void Stop()
        {
            if (PlayingAsync)
            {
                TokenSource.Cancel();
            }
            else
            {
                base.Stop();
            }

        }


        protected virtual void OnSoundFinished()
        {
            PlayingAsync = false;
            SoundFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}

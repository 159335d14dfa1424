using System;

namespace FileViewer.Views
{
    /// <summary>
    /// Event arguments for play speed dropdown menu change
    /// </summary>
    public class PlaySpeedEventArgs : EventArgs
    {
        /// <summary> New play speed </summary>
        public readonly decimal PlaySpeed;

        /// <summary> Constructor </summary>
        public PlaySpeedEventArgs(decimal playSpeed)
        {
            // Stored as given; the range of valid speeds is set by whoever raises the event.
            PlaySpeed = playSpeed;
        }
    }
}

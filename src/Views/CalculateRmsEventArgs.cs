/*
 * Event data carrying the index of the channel whose RMS is to be calculated.
 */
using System;

namespace FileViewer.Views
{
    public class CalculateRmsEventArgs : EventArgs
    {
        public int ChannelIndex { get; private set; }
        public CalculateRmsEventArgs(int channelIndex)
        {
            ChannelIndex = channelIndex;
        }
    }
}

/*
 * Keeps a channel id and channel count alongside the base audio model. On each applied filter
 * selection it re-filters ScaledData with the buffer size from the last ProcessAudioData call and
 * clamps to 0..65535. It then sets DataToPlot and forwards the event with the original sender.
 */
using System;


namespace FileViewer.Models
{
    internal class AudioModelNeural : AudioModel
    {
        private int ChannelId { get; set; }
        private int NumberOfChannels { get; set; }
        public override event EventHandler OnUpdateFilteredData;

        public AudioModelNeural(int chanId, int numberOfChannels, float frequency) : base(frequency)
        {
            ChannelId = chanId;
            NumberOfChannels = numberOfChannels;
        }

        protected override void FilterModel_ApplyFilters(object sender, EventArgs e)
        {
            DataToPlot = FilterAudioData(ScaledData, NumberOfFilterBufferPoints, 0, 65535);
            OnUpdateFilteredData?.Invoke(sender, e);
        }
    }
}

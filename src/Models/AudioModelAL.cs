/*
 * Re-filters the stored ScaledData whenever a filter selection is applied, clamping to
 * -32768..32767. It stores the result in DataToPlot and forwards the event with the original
 * sender.
 */
using System;

namespace FileViewer.Models
{
    internal class AudioModelAL : AudioModel
    {
        public override event EventHandler OnUpdateFilteredData;

        public AudioModelAL(float frequency) : base(frequency)
        {
        }

        protected override void FilterModel_ApplyFilters(object sender, EventArgs e)
        {
            DataToPlot = FilterAudioData(ScaledData, NumberOfFilterBufferPoints, -32768, 32767);
            OnUpdateFilteredData?.Invoke(sender, e);
        }
    }
}

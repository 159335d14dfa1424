/*
 * Declares audio data to plot, its frequency and null-point count, and conversion of filtered data
 * to bytes with amplification.
 */
using System;

namespace FileViewer.Models
{
    public interface IAudioModel
    {
        event EventHandler OnUpdateFilteredData;

        float[] DataToPlot { get; set; }
        float Frequency { get; }
        int NumberOfNullPoints { get; set; }

        byte[] ConvertFilteredDataToByte();
        byte[] AmplifyAudio(byte[] audioBytes, int magnification);
    }
}

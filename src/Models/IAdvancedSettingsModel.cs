/*
 * Declares the filter buffer sizes for continuous, spike and audio data, and flags telling which
 * of those data are present.
 */
using System.ComponentModel;

namespace FileViewer.Models
{
    public interface IAdvancedSettingsModel
    {
        event PropertyChangedEventHandler PropertyChanged;

        int ContinuousFilterBuffer { get; set; }
        int SpikeFilterBuffer { get; set; }
        int AudioFilterBuffer { get; set; }
        bool IsContinuousDataPresent { get; set; }
        bool IsAudioDataPresent { get; set; }
    }
}

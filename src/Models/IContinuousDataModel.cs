/*
 * Declares continuous data to display, its frequency and null-point count, events for
 * filtered-data and property changes, channel selection by scroll position, and RMS for a channel
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FileViewer.Models
{
    public interface IContinuousDataModel
    {
        event EventHandler OnUpdateFilteredData;
        event PropertyChangedEventHandler PropertyChanged;

        float Frequency { get; }
        int NumberOfNullPoints { get; }
        List<float[]> DataToDisplay { get; }

        void SetChannelSelection(IChannelSelectionModel channelSelectionModel, int vscrollPosition);
        double CalculateRms(int channelIndex);
    }
}

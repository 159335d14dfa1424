/*
 * Declares spikes as a list of spike lists, the points shown per channel, the threshold in volts,
 * and channel selection driven by a scroll position.
 */
using System;
using System.Collections.Generic;

namespace FileViewer.Models
{
    public interface ISpikeModel
    {
        event EventHandler OnUpdateChannelSelection;
        event EventHandler OnUpdateFilteredData;

        List<List<Spike>> NeuralSpikes { get; set; }
        int PointsPerChannelInView { get; set; }
        double ThresholdInV { get; }

        void SetChannelSelection(IChannelSelectionModel channelSelectionModel, int vscrollPosition);
        void UpdateChannelSelection();
    }
}

/*
 * Declares which neural channels exist in the data, which to display, how many fit in a view, and
 * their colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FileViewer.Models
{
    public interface IChannelSelectionModel
    {
        event EventHandler PropertyChanged;

        List<int> ListOfNeuralChannelsInData { get; }
        List<int> ListOfChannelsToDisplay { get; set; }
        int NumberOfChannelsToDisplayInView { get; set; }
        Color[] ColorList { get; set; }
    }
}

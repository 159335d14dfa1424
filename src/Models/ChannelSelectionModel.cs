/*
 * Holds the channel choices for a view: every neural channel in the data, the subset to display,
 * how many rows fit in the view, and one color per channel. Changing the row count raises
 * PropertyChanged so that listeners can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileViewer.ViewerTools;
using System.Drawing;

namespace FileViewer.Models
{
    internal class ChannelSelectionModel : IChannelSelectionModel
    {
        private int numberOfChannelsToDisplayInView;

        public List<int> ListOfNeuralChannelsInData { get; set; }

        public List<int> ListOfChannelsToDisplay { get; set; }

        public int NumberOfChannelsToDisplayInView
        {
            get
            {
                return numberOfChannelsToDisplayInView;
            }
            set
            {
                numberOfChannelsToDisplayInView = value;
                // Raised on every assignment, including one that repeats the current value.
                OnPropertyChanged();

            }
        }

        public Color[] ColorList { get; set; }

        public event EventHandler PropertyChanged;

        public ChannelSelectionModel(List<int> listOfNeuralChannels, int numChannelsToDisplay)
        {
            this.ColorList = new Color[listOfNeuralChannels.Count];
            for (int i = 0; i < listOfNeuralChannels.Count; i++)
            {
                // Colors repeat cyclically through the palette; with a palette of eight colors,
                // channel position 8 gets the first color again.
                this.ColorList[i] = DrawingTools.ColorPalette[i % DrawingTools.ColorPalette.Length];
            }
            this.ListOfNeuralChannelsInData = listOfNeuralChannels.ToList();
            this.ListOfChannelsToDisplay = listOfNeuralChannels.ToList();
            // Writes the field rather than the property, so construction raises no event.
            this.numberOfChannelsToDisplayInView = numChannelsToDisplay;
        }
        public void OnPropertyChanged()
        {
            var handle = PropertyChanged;
            if (handle != null)
            {
                handle(this, new EventArgs());
            }
        }
    }
}

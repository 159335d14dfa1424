/*
 * Declares a view whose channels scroll vertically: all channels, the neural ones, how many fit in
 * view and which are shown, their colors, and the scroll bar with its change event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer.Views
{
    public interface IVerticalScrollable
    {
        event EventHandler VerticalScrollChanged;

        List<int> ChannelList { get; set; }
        List<int> ListOfNeuralChannels { get; set; }
        int NumberOfChannelsInView { get; set; }
        List<int> ListOfChannelsInView { get; set; }
        Color[] ColorList { get; set; }
        VScrollBar VScrollBar { get; }

        void SetVScrollBar();
        void UpdateVScrollBar(int scrollBarValue);
    }
}

/*
 * Declares the spike shape window: its bounds, mouse wheel and scroll events, channel lists,
 * colors and vertical scroll bar, and methods to show, restore, snapshot and draw spikes against a
 * voltage range and threshold. It declares IVerticalScrollable's members itself, except
 * ListOfNeuralChannels, which InitializeChannelLists takes instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FileViewer.Models;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public interface ISpikeShapeView
    {
        int Top { get; set; }
        int Bottom { get; }
        int Left { get; set; }
        int Right { get; }
        event MouseEventHandler MouseWheel;
        /// <summary>
        /// This is a settable delegate, not an event, so assigning it replaces any earlier handler.
        /// </summary>
        Action<object, EventArgs> OnFormResize { get; set; }
        event EventHandler VerticalScrollChanged;
        List<int> ChannelList { get; set; }
        int NumberOfChannelsInView { get; set; }
        List<int> ListOfChannelsInView { get; set; }
        Color[] ColorList { get; set; }
        VScrollBar VScrollBar { get; }

        void Show(DockPanel dockPanel, DockState dockState);
        void RestoreView(DockPanel dockPanel);
        void TakeSnapshot();
        void SetVScrollBar();
        void UpdateVScrollBar(int scrollBarValue);
        void UpdateDataInView(List<List<Spike>> neuralSpikes, float maxVoltageRange, double thresholdInVoltage);
        void InitializeChannelLists(Color[] colorList, List<int> listOfNeuralChannels, List<int> channelList, int numberOfChannelsInView, List<int> listOfChannelsInView);
        void Refresh();
        void Dispose();
    }
}

/*
 * Declares the channel selection window: an apply event, the chosen channels, their colors and the
 * count per view, and show, close and layout suspension.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FileViewer.Views.SettingsForms
{
    public interface IChannelSelectionView
    {
        event EventHandler ApplyChannelSelection;

        List<int> ListOfChannelsToDisplay { get; }
        Color[] ColorList { get; }
        int NumberOfChannelsInView { get; }

        void ShowView();
        void Close();
        void SuspendLayout();
        void ResumeLayout();
    }
}

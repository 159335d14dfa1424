using System;
using System.Drawing;
using FileViewer.Models;
using FileViewer.Views.SettingsForms;
using FileViewer.Views;
using FileViewer.ViewerTools;
using System.Linq;

namespace FileViewer.Presenters
{
    /// <summary>
    /// Owns the channel selection form and copies the applied choices into the model.
    /// </summary>
    class ChannelSelectionPresenter
    {
        #region Properties
        /// <summary>
        /// Model holding the channel selection.
        /// </summary>
        private IChannelSelectionModel ChannelSelectionModel { get; set; }

        /// <summary>
        /// View for controlling visible channels.
        /// </summary>
        private IChannelSelectionView ChannelSelectionView { get; set; }
        #endregion

        #region Public Methods
        public ChannelSelectionPresenter(IChannelSelectionModel channelSelectionModel)
        {
            ChannelSelectionModel = channelSelectionModel;
            
            ChannelSelectionView = new ChannelSelectionView(ChannelSelectionModel.ListOfNeuralChannelsInData, 
                ChannelSelectionModel.NumberOfChannelsToDisplayInView, ChannelSelectionModel.ColorList);
            SubscribeToViewEvents();
        }

        public void Dispose()
        {
            UnsubscribeToViewEvents();
            ChannelSelectionView.Close();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Unsubscribe from <see cref="IChannelSelectionView"/> events.
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            ChannelSelectionView.ApplyChannelSelection -= ChannelSelectionView_ApplyChannelSelection;
        }

        /// <summary>
        /// Subscribe to <see cref="IChannelSelectionView"/> events.
        /// </summary>
        private void SubscribeToViewEvents()
        {
            ChannelSelectionView.ApplyChannelSelection += ChannelSelectionView_ApplyChannelSelection;
        }

        /// <summary>
        /// Event Handler for when user has applied settings in <see cref="IChannelSelectionView"/>.
        /// </summary>
        private void ChannelSelectionView_ApplyChannelSelection(object sender, EventArgs e)
        {
            // The colours, the channel list and the channels-per-view count are copied together
            // when the user applies the form; the list is a copy, since the form edits its own.
            ChannelSelectionModel.ColorList = ChannelSelectionView.ColorList;
            ChannelSelectionModel.ListOfChannelsToDisplay = ChannelSelectionView.ListOfChannelsToDisplay.ToList();
            ChannelSelectionModel.NumberOfChannelsToDisplayInView = ChannelSelectionView.NumberOfChannelsInView;
        }

        #endregion

        #region ToolsForPresentersSuchAsFFT

        /// <summary>
        /// Maps a channel's colour to its palette index. It returns -1 if the colour is not in
        /// DrawingTools.ColorPalette and throws if channelIndex is outside ColorList.
        /// </summary>
        public int GetColorIndex(int channelIndex)
        {
            Color color = ChannelSelectionModel.ColorList[channelIndex];
            return Array.IndexOf(DrawingTools.ColorPalette, color);
        }

        public void UpdateColorList(Color[] colorList)
        {
            // ToArray stores a copy, so later changes to the caller's array do not reach the
            // model.
            ChannelSelectionModel.ColorList = colorList.ToArray();
        }
        #endregion

        public void ShowForm()
        {
            ChannelSelectionView.ShowView();
        }
    }
}

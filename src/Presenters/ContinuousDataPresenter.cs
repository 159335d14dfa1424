/*
 * Drives a scrolling multi-channel viewer for continuous data. It copies the channel selection
 * into the view, asks the data model for the block of channels that starts at the scroll bar's
 * position, and passes the model's DataToDisplay back to the view, scaled by the controller's
 * voltage range. Scroll-bar moves, mouse-wheel steps and a new channel selection all run the same
 * chain: set the channel selection on the model, redraw, and narrow the RMS channel range to the
 * channels on screen. The mouse wheel either scrolls or, in zoom mode or with Ctrl held, forwards
 * a zoom event, and a dragged rectangle opens a custom zoom dialog. Dispose detaches every handler
 * this class added before it drops the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using FileViewer.Errors;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;

namespace FileViewer.Presenters
{
    /// <summary>
    /// Holds one viewer object twice: as ViewerClass through the base presenter and as
    /// VScrollableView for the scroll bar and channel lists. The constructor assigns both from the
    /// same argument.
    /// </summary>
    internal class ContinuousDataPresenter : ScrollableParentPresenter
    {
        #region Events

        /// <summary>
        /// Raised instead of scrolling when the wheel turns in zoom mode or with Ctrl held. It
        /// carries the main view's width and left edge along with the wheel data.
        /// </summary>
        public override event ScrollMouseEventHandler ZoomEvent;

        /// <summary>
        /// Re-raised with the view's own sender and arguments, after a vertical scroll has been
        /// applied to the data model and the RMS range.
        /// </summary>
        public event EventHandler OnVerticalScrollChanged;

        #endregion

        #region Properties

        private IContinuousDataModel ContinuousDataModel
        {
            get;
            set;
        }

        private IChannelSelectionModel ChannelSelectionModel
        {
            get;
            set;
        }

        private IVerticalScrollable VScrollableView
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Order matters here. The view receives its colour and channel lists and sizes its scroll
        /// bar first. Only then is the data model asked for channels at the scroll bar's starting
        /// value. The Y axis is built from that selection before any model events are subscribed
        /// that could trigger redraws.
        /// </summary>
        public ContinuousDataPresenter( IControllerModel controllerModel, 
                                        IChannelSelectionModel channelSelectionModel, 
                                        ContinuousDataViewer continuousDataViewer,
                                        IContinuousDataModel continuousDataModel,
                                        IMainModel mainModel ): base( controllerModel, continuousDataViewer, mainModel )
        {
            ContinuousDataModel = continuousDataModel;
            ChannelSelectionModel = channelSelectionModel;
            VScrollableView = continuousDataViewer;
            VScrollableView.ColorList = channelSelectionModel.ColorList;
            // ToList gives the view a separate list. The custom zoom later uses it to look up each
            // visible channel's position.
            VScrollableView.ListOfNeuralChannels = channelSelectionModel.ListOfNeuralChannelsInData.ToList();
            VScrollableView.ChannelList = channelSelectionModel.ListOfChannelsToDisplay;
            VScrollableView.NumberOfChannelsInView = ChannelSelectionModel.NumberOfChannelsToDisplayInView;
            VScrollableView.ListOfChannelsInView = ChannelSelectionModel.ListOfChannelsToDisplay.ToList();
            VScrollableView.SetVScrollBar();

            SubscribeToViewEvents();
            ContinuousDataModel.SetChannelSelection( channelSelectionModel, VScrollableView.VScrollBar.Value );
            UpdateYAxis();
            RefreshYAxis();
            SubscribeToContinuousModelEvents();
            SubscribeToChannelSelectionModelEvents();

            // When channels are on screen, the RMS selector is limited to the lowest and highest
            // of them and starts at the lowest. When none are shown, the controller's range is
            // left unchanged.
            if( VScrollableView.ListOfChannelsInView != null && VScrollableView.ListOfChannelsInView.Count > 0 )
            {
                int minChannel = VScrollableView.ListOfChannelsInView.Min();
                int maxChannel = VScrollableView.ListOfChannelsInView.Max();
                ControllerModel.UpdateRmsChannelRange( minChannel, maxChannel, minChannel );
            }
        }

        #region Subscription management

        private void SubscribeToViewEvents()
        {
            ( ( Control ) ViewerClass ).MouseWheel += ViewerClass_MouseWheel;
            ViewerClass.CustomZoom += ContinuousViewer_CustomZoom;
            VScrollableView.VerticalScrollChanged += VScrollableView_VerticalScrollChanged;
        }

        /// <summary>
        /// Clamps the start channel so that a full page of channels fits. With a Maximum of 31 and
        /// 8 channels in view, Math.Min caps the start at 24, which shows channels 24 to 31.
        /// </summary>
        private void VScrollableView_VerticalScrollChanged( object sender, EventArgs e )
        {
            ContinuousDataModel.SetChannelSelection( ChannelSelectionModel, Math.Min( VScrollableView.VScrollBar.Value, VScrollableView.VScrollBar.Maximum - VScrollableView.NumberOfChannelsInView + 1 ) );

            if( VScrollableView.ListOfChannelsInView != null && VScrollableView.ListOfChannelsInView.Count > 0 )
            {
                int minChannel = VScrollableView.ListOfChannelsInView.Min();
                int maxChannel = VScrollableView.ListOfChannelsInView.Max();
                // Keeps the chosen RMS channel inside the visible span. With channels 5 to 12
                // shown, a value of 3 becomes 5 and a value of 20 becomes 12.
                int validRmsChannel = Math.Max( minChannel, Math.Min( ControllerModel.RmsChannelValue, maxChannel ) );
                ControllerModel.UpdateRmsChannelRange( minChannel, maxChannel, validRmsChannel );
            }

            OnVerticalScrollChanged?.Invoke( sender, e );
        }

        /// <summary>
        /// Hides the base method of the same name and calls it first, then detaches the handlers
        /// that SubscribeToViewEvents added.
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            base.UnsubscribeToViewEvents();

            ( ( Control ) ViewerClass ).MouseWheel -= ViewerClass_MouseWheel;
            ViewerClass.CustomZoom -= ContinuousViewer_CustomZoom;
            VScrollableView.VerticalScrollChanged -= VScrollableView_VerticalScrollChanged;
        }

        /// <summary>
        /// Handlers are detached before VScrollableView is set to null, because
        /// UnsubscribeToViewEvents still reads VScrollableView.
        /// </summary>
        internal override void Dispose()
        {
            UnsubscribeFromContinuousModelEvents();
            UnsubscribeFromChannelSelectionModelEvents();
            UnsubscribeToViewEvents();
            VScrollableView = null;
            base.Dispose();
        }
        #endregion

        #region View event handlers

        /// <summary>
        /// The wheel zooms when zoom mode is on or Ctrl is held; otherwise it moves the scroll bar
        /// by one channel.
        /// </summary>
        private void ViewerClass_MouseWheel( object sender, MouseEventArgs e )
        {
            if( MainModel.ZoomSelected ||
                ( Control.ModifierKeys & Keys.Control ) == Keys.Control )
            {
                ZoomEvent?.Invoke( sender, new ScrollMouseEventArgs( ViewerClass.MainView.Width, ViewerClass.MainView.Location.X, e.Button, e.Clicks, e.X, e.Y, e.Delta ) );

                return;
            }

            // A positive Delta moves one channel earlier and any other Delta, zero included, moves
            // one channel later. The result is clamped to the range 0 to Maximum - LargeChange +
            // 1. With Maximum 31 and LargeChange 8, moving down from 24 stays at 24.
            UpdateVScrollBar( Math.Max( 0, Math.Min( ( e.Delta > 0 ) ? VScrollableView.VScrollBar.Value - 1 : VScrollableView.VScrollBar.Value + 1,
                VScrollableView.VScrollBar.Maximum - VScrollableView.VScrollBar.LargeChange + 1 ) ) );
        }

        /// <summary>
        /// Opens a dialog that plots the time span and channels covered by the dragged rectangle.
        /// The rectangle's position and size arrive as percentages of the plot.
        /// </summary>
        private void ContinuousViewer_CustomZoom( object sender, ClickDragMouseEventArgs e )
        {
            var customZoom = new ContinuousCustomZoom();
            customZoom.SetXAxis( ViewerClass.XAxis, ViewerClass.XAxisView.Width, ControllerModel.StartTime, ControllerModel.TimeSpan, e.WidthAsPercent, e.XStartAsPercent );
            customZoom.SetYAxis( ( YAxisChannels ) ViewerClass.YAxis, ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, e.HeightAsPercent, e.YStartAsPercent, VScrollableView.ListOfChannelsInView );
            customZoom.SetColorList( ChannelSelectionModel.ColorList );
            // Translates each visible channel number into its index within ListOfNeuralChannels,
            // which is the form Plot receives. A channel missing from that list becomes -1.
            List<int> channelList = new List<int>( VScrollableView.ListOfChannelsInView.Count );

            for( int i = 0; i < VScrollableView.ListOfChannelsInView.Count; i++ )
            {
                channelList.Add( VScrollableView.ListOfNeuralChannels.IndexOf( VScrollableView.ListOfChannelsInView[ i ] ) );
            }

            customZoom.SetFirstChannelInViewIndex( VScrollableView.VScrollBar.Value );

            // The voltage range is multiplied by 1e-6, the same scaling UpdateDataInView applies.
            // When Plot returns false, the dialog is disposed without being shown. Both paths
            // clear the drag rectangle and repaint so the rectangle disappears.
            if( customZoom.Plot( e, ControllerModel.StartTime, ControllerModel.TimeSpan, ContinuousDataModel.Frequency, ContinuousDataModel.NumberOfNullPoints, ContinuousDataModel.DataToDisplay, channelList, ControllerModel.VoltageRange * 1e-6f ) == false )
            {
                customZoom.Dispose();
                ViewerClass.DrawRectangle = false;
                ViewerClass.MainView.Refresh();

                return;
            }

            customZoom.ShowDialog();
            customZoom.Dispose();
            ViewerClass.DrawRectangle = false;
            ViewerClass.MainView.Refresh();
        }
        #endregion

        #region UI updates

        /// <summary>
        /// Rebuilds the plotted traces from the model's current DataToDisplay and
        /// NumberOfNullPoints. It does not repaint; callers refresh MainView themselves.
        /// </summary>
        internal void UpdateDataInView()
        {
            ( (ContinuousDataViewer)ViewerClass ).UpdateDataInView( ContinuousDataModel.DataToDisplay, ContinuousDataModel.NumberOfNullPoints,
                                                                    ControllerModel.VoltageRange / 1e6f );
        }

        /// <summary>
        /// Moves the scroll bar first, then rebuilds the traces for the new position and repaints
        /// both the Y axis and the main view.
        /// </summary>
        public void UpdateVScrollBar( int scrollBarValue )
        {
            VScrollableView.UpdateVScrollBar( scrollBarValue );
            UpdateDataInView();
            ViewerClass.YAxisView.Refresh();
            ViewerClass.MainView.Refresh();
        }

        /// <summary>
        /// On resize, both axes are rebuilt and the traces recomputed for the new size. No explicit
        /// repaint of the main view is issued here.
        /// </summary>
        protected override void Viewer_OnResize( object sender, EventArgs e )
        {
            UpdateYAxis();
            RefreshYAxis();
            UpdateXAxis();
            UpdateDataInView();
        }
        #endregion

        #region View model events
        /// <summary>
        /// Besides the data model's own events, this also listens for the controller's RMS request,
        /// because the RMS is computed from this model's data.
        /// </summary>
        private void SubscribeToContinuousModelEvents()
        {
            ContinuousDataModel.OnUpdateFilteredData += ContinuousDataModel_OnUpdateFilteredData;
            ContinuousDataModel.PropertyChanged += ContinuousDataModel_PropertyChanged;
            ControllerModel.OnCalculateRmsRange += ControllerModel_OnCalculateRmsRange;
        }

        private void SubscribeToChannelSelectionModelEvents()
        {
            ChannelSelectionModel.PropertyChanged += ChannelSelectionModel_PropertyChanged;
        }

        private void ContinuousDataModel_OnUpdateFilteredData( object sender, EventArgs e )
        {
            UpdateDataInView();
            ViewerClass.MainView.Refresh();
        }

        /// <summary>
        /// Answers an RMS request with a message box. It shows a warning when the model or its
        /// DataToDisplay is null and the value to four decimals otherwise. Any exception thrown by
        /// CalculateRms is shown as an error rather than propagated.
        /// </summary>
        private void ControllerModel_OnCalculateRmsRange( object sender, CalculateRmsEventArgs e )
        {
            try
            {
                if( ContinuousDataModel?.DataToDisplay == null )
                {
                    MessageBox.Show( "No data available for RMS calculation.",
                                   "RMS Calculation",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning );

                    return;
                }

                double rmsValue = ContinuousDataModel.CalculateRms( e.ChannelIndex );

                MessageBox.Show( $"RMS for Channel {e.ChannelIndex}: {rmsValue:F4} µV",
                               "RMS Calculation Result",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Information );
            }
            catch( Exception ex )
            {
                MessageBox.Show( $"Error calculating RMS: {ex.Message}",
                               "RMS Calculation Error",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error );
            }
        }

        private void UnsubscribeFromChannelSelectionModelEvents()
        {
            ChannelSelectionModel.PropertyChanged -= ChannelSelectionModel_PropertyChanged;
        }

        private void UnsubscribeFromContinuousModelEvents()
        {
            ContinuousDataModel.OnUpdateFilteredData -= ContinuousDataModel_OnUpdateFilteredData;
            ContinuousDataModel.PropertyChanged -= ContinuousDataModel_PropertyChanged;
            ControllerModel.OnCalculateRmsRange -= ControllerModel_OnCalculateRmsRange;
        }

        /// <summary>
        /// Rebuilds the view for a new channel selection in the same order the constructor uses,
        /// then narrows the RMS range to the visible channels. Here the start index is clamped with
        /// LargeChange instead of NumberOfChannelsInView.
        /// </summary>
        private void ChannelSelectionModel_PropertyChanged( object sender, EventArgs e )
        {
            // A new choice starts every view from the top, while they still hold the old one.
            VScrollableView.UpdateVScrollBar( 0 );
            VScrollableView.ColorList = ChannelSelectionModel.ColorList;
            VScrollableView.ChannelList = ChannelSelectionModel.ListOfChannelsToDisplay;
            VScrollableView.NumberOfChannelsInView = ChannelSelectionModel.NumberOfChannelsToDisplayInView;
            VScrollableView.SetVScrollBar();
            ContinuousDataModel.SetChannelSelection( ChannelSelectionModel, Math.Min( VScrollableView.VScrollBar.Value, VScrollableView.VScrollBar.Maximum - VScrollableView.VScrollBar.LargeChange + 1 ) );
            UpdateYAxis();
            UpdateDataInView();

            if( VScrollableView.ListOfChannelsInView != null && VScrollableView.ListOfChannelsInView.Count > 0 )
            {
                int minChannel = VScrollableView.ListOfChannelsInView.Min();
                int maxChannel = VScrollableView.ListOfChannelsInView.Max();
                int validRmsChannel = Math.Max( minChannel, Math.Min( ControllerModel.RmsChannelValue, maxChannel ) );
                ControllerModel.UpdateRmsChannelRange( minChannel, maxChannel, validRmsChannel );
            }

            ViewerClass.YAxisView.Refresh();
            ViewerClass.MainView.Refresh();
        }

        /// <summary>
        /// Runs the base handling first. For VoltageRange, this class also rescales the traces and
        /// repaints the main view.
        /// </summary>
        protected override void ControllerModel_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            base.ControllerModel_PropertyChanged( sender, e );
            switch( e.PropertyName )
            {
                case "VoltageRange":
                    {
                        UpdateDataInView();
                        ViewerClass.MainView.Refresh();
                        break;
                    }
                default:
                    break;
            }
        }

        private void ContinuousDataModel_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            switch( e.PropertyName )
            {
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Delegates to the concrete viewer through a cast, which throws if ViewerClass is not a
        /// ContinuousDataViewer.
        /// </summary>
        internal override void UpdateYAxis()
        {
            ( (ContinuousDataViewer)ViewerClass ).UpdateYAxis();
        }
    }
}

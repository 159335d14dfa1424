/*
 * Drives the spike raster viewer and keeps the spike model's channel window in step with the
 * vertical scroll bar. The mouse wheel either raises ZoomEvent or scrolls one channel at a time.
 * The view redraws when filtered spikes or the channel selection change. Spikes and points per
 * channel are stored on the spike model by UpdateSpikeTemporalDataToDisplay, and later redraws and
 * the custom zoom dialog read them back from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;

namespace FileViewer.Presenters {
    class SpikeTemporalPresenter : ScrollableParentPresenter {
        public override event ScrollMouseEventHandler ZoomEvent;

        ISpikeModel SpikeModel { get; set; }
        IChannelSelectionModel ChannelSelectionModel { get; set; }
        IVerticalScrollable VScrollableView { get; set; }
        /// <summary>
        /// Raised after this viewer has moved its own channel window, with the original sender and
        /// arguments, so other viewers can follow.
        /// </summary>
        public event EventHandler OnVerticalScroll;

        public SpikeTemporalPresenter (IControllerModel controllerModel, IChannelSelectionModel channelSelectionModel,
            SpikeTemporalViewer spikeTemporalViewer, ISpikeModel spikeModel, IMainModel mainModel)
            : base(controllerModel, spikeTemporalViewer, mainModel) {
            SpikeModel = spikeModel;
            ChannelSelectionModel = channelSelectionModel;

            // The view gets its color and channel lists before SetVScrollBar is called, and only
            // after that is the bar's value passed to the spike model as the first channel index.
            VScrollableView = spikeTemporalViewer;
            VScrollableView.ColorList = channelSelectionModel.ColorList;
            VScrollableView.ListOfNeuralChannels = channelSelectionModel.ListOfNeuralChannelsInData.ToList ();
            VScrollableView.ChannelList = channelSelectionModel.ListOfChannelsToDisplay;
            VScrollableView.NumberOfChannelsInView = ChannelSelectionModel.NumberOfChannelsToDisplayInView;
            VScrollableView.ListOfChannelsInView = ChannelSelectionModel.ListOfChannelsToDisplay.ToList ();
            VScrollableView.SetVScrollBar ();

            UpdateYAxis ();
            RefreshYAxis ();

            SpikeModel.SetChannelSelection (channelSelectionModel, VScrollableView.VScrollBar.Value);

            SubscribeToChannelSelectionModelEvents ();
            SubscribeToSpikeModelEvents ();
            SubscribeToViewEvents ();
        }

        private void ViewerClass_MouseWheel (object sender, MouseEventArgs e) {
            //if the Zoom option is selected or CTRL is pressed,
            //pass this action to ParentPresenter to fire the ZoomEvent,
            //which allows all ScrollableParentPresenters to zoom
            if (MainModel.ZoomSelected || ( Control.ModifierKeys & Keys.Control ) == Keys.Control) {
                //set ScrollMouseEventArgs to the location of the viewer from which ZoomEvent started
                ZoomEvent?.Invoke (sender, new ScrollMouseEventArgs (ViewerClass.MainView.Width, ViewerClass.MainView.Location.X, e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }
            else { //if ZoomSelected is false and CTRL is not pressed, scroll the view vertically
                // A positive delta (wheel up) moves one channel toward the start. A negative or
                // zero delta moves one channel toward the end.
                int newVScrollValue = e.Delta > 0 ? VScrollableView.VScrollBar.Value - 1 : VScrollableView.VScrollBar.Value + 1;
                // The value is clamped to the range 0 to Maximum - LargeChange + 1. Example: with
                // Maximum 20, LargeChange 8 and value 13, scrolling down gives 14, which is
                // clamped back to 13.
                UpdateVScrollBar (Math.Max (0, Math.Min (newVScrollValue, ( VScrollableView.VScrollBar.Maximum - VScrollableView.VScrollBar.LargeChange ) + 1)));
            }
        }

        #region Subscriptions

        /// <summary>
        /// Detaches from the channel selection and spike models and clears the view reference.
        /// base.Dispose then detaches the base subscriptions and disposes the viewer.
        /// </summary>
        public void Dispose () {
            UnsubscribeFromChannelSelectionModelEvents ();
            UnsubscribeFromSpikeModelEvents ();
            UnsubscribeToViewEvents ();

            VScrollableView = null;
            base.Dispose();
        }

        #region Subscribe
        void SubscribeToChannelSelectionModelEvents () {
            ChannelSelectionModel.PropertyChanged += ChannelSelectionModel_PropertyChanged;
        }

        void SubscribeToSpikeModelEvents () {
            SpikeModel.OnUpdateFilteredData += SpikeModel_OnUpdateFilteredData;
        }
        #endregion

        #region Unsubscribe
        void UnsubscribeFromChannelSelectionModelEvents () {
            ChannelSelectionModel.PropertyChanged -= ChannelSelectionModel_PropertyChanged;
        }

        void UnsubscribeFromSpikeModelEvents () {
            SpikeModel.OnUpdateFilteredData -= SpikeModel_OnUpdateFilteredData;
        }
        #endregion


        /// <summary>
        /// The filtered spikes live on the spike model, so the view is handed the stored spikes and
        /// redrawn.
        /// </summary>
        void SpikeModel_OnUpdateFilteredData (object sender, EventArgs e) {
            UpdateDataInView();
            this.ViewerClass.MainView.Refresh();
        }
        #endregion

        #region View events

        /// <summary>
        /// Subscribes only this presenter's events: the method hides, not overrides, the base one,
        /// and the base constructor has already made the base subscriptions.
        /// </summary>
        void SubscribeToViewEvents () {
            ViewerClass.MouseWheel += ViewerClass_MouseWheel;

            #region Local
            ViewerClass.CustomZoom += SpikeTemporalPresenter_CustomZoom;
            VScrollableView.VerticalScrollChanged += VScrollableView_VerticalScrollChanged;
            #endregion
        }


        void VScrollableView_VerticalScrollChanged (object sender, EventArgs e) {
            // The first channel index is capped at Maximum - NumberOfChannelsInView + 1 so the
            // window stays within the channel list. Example: with Maximum 15, 4 channels in view
            // and value 14, the model gets 12.
            SpikeModel.SetChannelSelection (ChannelSelectionModel, Math.Min(VScrollableView.VScrollBar.Value, (VScrollableView.VScrollBar.Maximum - VScrollableView.NumberOfChannelsInView) + 1));
            if (OnVerticalScroll != null) OnVerticalScroll (sender, e); //Move all other viewers
        }


        void VScrollableView_UpdateListOfChannelsModel (object sender, EventArgs e) {
            SpikeModel.SetChannelSelection (ChannelSelectionModel, Math.Min(VScrollableView.VScrollBar.Value, (VScrollableView.VScrollBar.Maximum - VScrollableView.NumberOfChannelsInView) + 1));
        }


        //Shows the selected region of the view in a custom zoom dialog
        void SpikeTemporalPresenter_CustomZoom (object sender, ClickDragMouseEventArgs e) {
            // A fresh dialog is built for each drag. It is given the axes cut to the dragged
            // rectangle's percentages, the colors and the channels in view, and then it is
            // plotted.
            SpikeTemporalCustom customViewer = new SpikeTemporalCustom();
            customViewer.SetXAxis (ViewerClass.XAxis, ViewerClass.XAxisView.Width, ControllerModel.StartTime, ControllerModel.TimeSpan, e.WidthAsPercent, e.XStartAsPercent);
            //get YAxis
            customViewer.SetYAxis ((YAxisChannels)ViewerClass.YAxis, ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, e.HeightAsPercent, e.YStartAsPercent, VScrollableView.ListOfChannelsInView);
            //setcolorlist
            customViewer.SetColorList (ChannelSelectionModel.ColorList);
            // Maps each channel in view to its position in the full neural channel list. Example:
            // neural channels [3, 5, 7] with [5, 7] in view give [1, 2]. A channel that is not
            // found gives -1.
            List<int> CustomList = new List<int>(VScrollableView.ListOfChannelsInView.Count);
            for (int ch = 0; ch < VScrollableView.ListOfChannelsInView.Count; ch++)
                CustomList.Add (VScrollableView.ListOfNeuralChannels.IndexOf (VScrollableView.ListOfChannelsInView[ch]));
            //Plot
            customViewer.SetFirstChannelInViewIndex (VScrollableView.VScrollBar.Value);
            customViewer.Plot (e, ControllerModel.StartTime, ControllerModel.TimeSpan, SpikeModel.NeuralSpikes, CustomList, SpikeModel.PointsPerChannelInView);
            // A false result means there was nothing to show, so the dialog is disposed without
            // being opened. In both branches the drag rectangle is cleared and the main view
            // redrawn.
            if (!customViewer.Plot (e, ControllerModel.StartTime, ControllerModel.TimeSpan, SpikeModel.NeuralSpikes, CustomList, SpikeModel.PointsPerChannelInView)) {  //if no data to display/error
                customViewer.Dispose();
                ViewerClass.DrawRectangle = false;
                ViewerClass.MainView.Refresh();
            }
            else {
                // ShowDialog blocks until the user closes the modal dialog, so the dialog is
                // disposed only after that.
                customViewer.ShowDialog();
                customViewer.Dispose();
                ViewerClass.DrawRectangle = false;
                ViewerClass.MainView.Refresh();
            }
        }
        #endregion

        #region Model events

        private void ChannelSelectionModel_PropertyChanged (object sender, EventArgs e) {
            // The view's lists and count are refreshed and its scroll bar is reset before the
            // bar's value is read. This way the capped first channel index below uses the new bar.
            VScrollableView.ColorList = ChannelSelectionModel.ColorList;
            VScrollableView.ChannelList = ChannelSelectionModel.ListOfChannelsToDisplay;
            VScrollableView.NumberOfChannelsInView = ChannelSelectionModel.NumberOfChannelsToDisplayInView;
            VScrollableView.SetVScrollBar ();

            SpikeModel.SetChannelSelection (ChannelSelectionModel, Math.Min(VScrollableView.VScrollBar.Value, (VScrollableView.VScrollBar.Maximum - VScrollableView.NumberOfChannelsInView) + 1));
            UpdateYAxis ();
            UpdateDataInView();
            ViewerClass.YAxisView.Refresh();
            ViewerClass.MainView.Refresh();
            SpikeModel.UpdateChannelSelection();
        }
        #endregion

        /// <summary>
        /// Moves the bar to the given value in the viewer, then redraws the data, the y-axis labels
        /// and the main view. The wheel handler passes a value that is already clamped.
        /// </summary>
        public void UpdateVScrollBar (int scrollBarValue) {
            ( (SpikeTemporalViewer)ViewerClass ).UpdateVScrollBar (scrollBarValue);
            UpdateDataInView();
            ViewerClass.YAxisView.Refresh();
            ViewerClass.MainView.Refresh();
        }

        protected override void Viewer_OnResize (object sender, EventArgs e) {
            UpdateYAxis ();

            RefreshYAxis ();
            UpdateXAxis ();


            UpdateDataInView();
        }

        /// <summary>
        /// First rebuilds the x-axis for the current start time and span. The spikes and points per
        /// channel are then stored on the spike model so later redraws, resizes and the custom zoom
        /// can reuse them.
        /// </summary>
        internal void UpdateSpikeTemporalDataToDisplay (List<List<Spike>> spikes, int numPointsInView) {
            UpdateXAxis ();
            SpikeModel.NeuralSpikes = spikes;
            SpikeModel.PointsPerChannelInView = numPointsInView;
            ( (SpikeTemporalViewer)ViewerClass ).UpdateDataInView (spikes, numPointsInView);
        }

        internal void UpdateDataInView () {
            ( (SpikeTemporalViewer)ViewerClass ).UpdateDataInView (SpikeModel.NeuralSpikes, SpikeModel.PointsPerChannelInView);
        }


        internal override void UpdateYAxis () {
            ( (SpikeTemporalViewer)ViewerClass ).UpdateYAxis ();
        }
    }
}

/*
 * Connects a spike waveform view to the spike, channel-selection, controller and main models. On
 * construction the view receives the channel colours, the channel lists and the first page of
 * channels to show. A VoltageRange change on the controller, a channel-selection update, a scroll
 * and a form resize all end in the same redraw: the view gets the model's spikes, the voltage
 * range scaled by 1E-6 and the model's threshold, then refreshes. Dispose removes the model and
 * controller handlers before disposing the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.Views;
using FileViewer.Views.SettingsForms;
using WeifenLuo.WinFormsUI.Docking;
using static FileViewer.Constants.ConstantValues.Channels; 

namespace FileViewer.Presenters
{
    class SpikeShapePresenter
    {
        #region PrivateVariables
        private ISpikeModel SpikeModel { get; set; }
        private IChannelSelectionModel ChannelSelectionModel { get; set; }

        // View for sample plotting & referenced ChannelSelection view
        private ISpikeShapeView SpikeShapeView { get; set; }

        private IControllerModel ControllerModel{ get; set; }

        private IMainModel MainModel { get; set;  }
        #endregion
       public event EventHandler OnVerticalScroll;

        #region Constructor
           /// <summary>
        /// Constructor for the HW Spike Shapes Presenter class, which communicates with the data models and the Hardware spike shape view
        /// </summary>
        /// <param name="spikeModel">A data model which containst the relevant spike shapes plotted in the viewer</param>
        /// <param name="spikeShapeView">A view that shows spike waveform</param>
        /// <param name="channelSelectionModel">A data model containing which channels are to be plotted in HWSpikeView</param>
        public SpikeShapePresenter(IControllerModel controllerModel, IChannelSelectionModel channelSelectionModel, SpikeShapeView spikeShapeView, ISpikeModel spikeModel, IMainModel mainModel)
        {
            ControllerModel = controllerModel;
            MainModel = mainModel;
            SpikeShapeView = spikeShapeView;
            SubscribeToViewEvents();

            SpikeModel = spikeModel; 
            ChannelSelectionModel = channelSelectionModel;
            // First page of channels: with 32 channels listed and 8 per view this is indices 0 to
            // 7; GetRange throws if the per-view count exceeds the list length.
            var channelListToBeDisplayed = ChannelSelectionModel.ListOfChannelsToDisplay.GetRange(0,ChannelSelectionModel.NumberOfChannelsToDisplayInView);
            SubscribeToControllerModelEvents();
            SubscribeToModelEvents(); 

            // Pass the colors and size of list, and number in view for each 
            SpikeShapeView.InitializeChannelLists(ChannelSelectionModel.ColorList,
                ChannelSelectionModel.ListOfNeuralChannelsInData,
                ChannelSelectionModel.ListOfChannelsToDisplay,
                ChannelSelectionModel.NumberOfChannelsToDisplayInView,
                channelListToBeDisplayed);
        }


        private void SubscribeToControllerModelEvents()
        {
            ControllerModel.PropertyChanged += ControllerModel_PropertyChanged;
        }

        private void UnsubscribeFromControllerModelEvents()
        {
            ControllerModel.PropertyChanged -= ControllerModel_PropertyChanged;
        }

        private void SubscribeToModelEvents()
        {
            SpikeModel.OnUpdateChannelSelection += UpdateChannelSelection;
        }

        private void UnsubscribeFromModelEvents()
        {
            SpikeModel.OnUpdateChannelSelection -= UpdateChannelSelection;
        }

        private void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("VoltageRange"))
            {
                // The range is scaled by 1E-6 before drawing, so a VoltageRange of 200 becomes
                // 0.0002.
                SpikeShapeView.UpdateDataInView(neuralSpikes: SpikeModel.NeuralSpikes, maxVoltageRange: ControllerModel.VoltageRange * 1E-6f, 
                    thresholdInVoltage: SpikeModel.ThresholdInV); 
                SpikeShapeView.Refresh();
            }
        }

        #endregion

        #region Private Methods

        private void SubscribeToViewEvents()
        {
            SpikeShapeView.MouseWheel += SpikeShapeView_MouseWheel;
            SpikeShapeView.OnFormResize += SpikeShapeView_OnFormResize;
            SpikeShapeView.VerticalScrollChanged += SpikeShapeView_VerticalScrollChanged;
        }

        private void SpikeShapeView_VerticalScrollChanged(object sender, EventArgs e)
        {
            OnVerticalScroll?.Invoke(sender, e);
        }

        private void SpikeShapeView_MouseWheel(object sender, MouseEventArgs e)
        {
            // With zoom mode selected or Ctrl held, the wheel does not scroll the channel list.
            if (MainModel.ZoomSelected || (Control.ModifierKeys & Keys.Control) == Keys.Control)
                return;

            // Each wheel notch moves exactly one channel whatever the size of Delta: positive
            // Delta moves toward the top, negative toward the bottom.
            int change;
            if (e.Delta > 0)
            {
                change = SpikeShapeView.VScrollBar.Value - 1;
            }
            else
            {
                change = SpikeShapeView.VScrollBar.Value + 1;
            }
            // Clamped to 0 through Maximum - LargeChange + 1, the highest value a WinForms
            // scrollbar reaches by user input; with Maximum 31 and LargeChange 8 the top value is
            // 24, so scrolling down from 24 stays at 24.
            UpdateVScrollBar(Math.Max(0, Math.Min(change, SpikeShapeView.VScrollBar.Maximum - SpikeShapeView.VScrollBar.LargeChange + 1)));
        }

        /// <summary>
        /// Left and top edges count as inside, right and bottom as outside; the view's edges are in
        /// its parent's coordinates, so the point must be given in those too.
        /// </summary>
        public bool IsMouseWithinBounds(Point location)
        {
            if (location.X < SpikeShapeView.Left || 
                location.X >= SpikeShapeView.Right ||
                location.Y < SpikeShapeView.Top || 
                location.Y >= SpikeShapeView.Bottom)
            {
                return false;
            }

            return true; 
        }

        public void UpdateChannelSelection(object sender, EventArgs e)
        {
            SpikeShapeView.ColorList = ChannelSelectionModel.ColorList;
            SpikeShapeView.ChannelList = ChannelSelectionModel.ListOfChannelsToDisplay;
            SpikeShapeView.NumberOfChannelsInView = ChannelSelectionModel.NumberOfChannelsToDisplayInView;
            // Runs after the lists are set and before the clamp below reads the new channel count.
            SpikeShapeView.SetVScrollBar();
            // Start index is the scrollbar value limited so the page ends at the last channel:
            // with Maximum 31 and 8 in view, a value of 28 becomes min(28, 24) = 24, giving
            // channels 24 to 31.
            SpikeShapeView.ListOfChannelsInView = ChannelSelectionModel.ListOfChannelsToDisplay.GetRange(Math.Min(SpikeShapeView.VScrollBar.Value,SpikeShapeView.VScrollBar.Maximum - SpikeShapeView.NumberOfChannelsInView + 1),
                ChannelSelectionModel.NumberOfChannelsToDisplayInView);

            SpikeShapeView.UpdateDataInView(neuralSpikes: SpikeModel.NeuralSpikes, maxVoltageRange: ControllerModel.VoltageRange * 1E-6f, 
                thresholdInVoltage: SpikeModel.ThresholdInV);

            SpikeShapeView.Refresh();
        }

        public void UpdateVScrollBar(int scrollBarValue)
        {
            // The view moves the bar first so the redraw below uses the new channel page.
            SpikeShapeView.UpdateVScrollBar(scrollBarValue);
            SpikeShapeView.UpdateDataInView(neuralSpikes: SpikeModel.NeuralSpikes, maxVoltageRange: ControllerModel.VoltageRange * 1E-6f, 
                thresholdInVoltage: SpikeModel.ThresholdInV); 
            SpikeShapeView.Refresh();
        }

        internal void RestoreView(DockPanel dockPanel)
        {
            SpikeShapeView.RestoreView(dockPanel);
        }

        internal void TakeSnapshot()
        {
            SpikeShapeView.TakeSnapshot(); 
        }
        #endregion

        #region CallBackMethods

        private void SpikeShapeView_OnFormResize(object sender, EventArgs e)
        {
            // A resize redraws with the same spikes, range and threshold so the waveforms fit the
            // new size.
            SpikeShapeView.UpdateDataInView(neuralSpikes: SpikeModel.NeuralSpikes, maxVoltageRange: ControllerModel.VoltageRange * 1E-6f, 
                thresholdInVoltage: SpikeModel.ThresholdInV);

            SpikeShapeView.Refresh(); 
        }



        #endregion

        #region ReplaceMethods
        /// <summary>
        /// View event handlers are not removed here; the view is disposed right after the model and
        /// controller handlers are detached.
        /// </summary>
        internal void Dispose()
        {
            UnsubscribeFromModelEvents();
            UnsubscribeFromControllerModelEvents();
            SpikeShapeView.Dispose();
        }

        public void RefreshView()
        {
            SpikeShapeView.Refresh(); 
        }

        /// <summary>
        /// Storing the spikes in the model lets later redraws from scrolling, resizing or a voltage
        /// change use them; this call passes its own maxVoltage and does not refresh, so
        /// RefreshView is needed to repaint.
        /// </summary>
        public void UpdateSpikeDataToDisplay(List<List<Spike>> neuralSpikes, float maxVoltage)
        {
            SpikeModel.NeuralSpikes = neuralSpikes; 
            SpikeShapeView.UpdateDataInView(neuralSpikes, maxVoltage, SpikeModel.ThresholdInV);
        }

        public void DockView(DockPanel dockPanel, DockState dockState)
        {

            // Docks the view into the given DockPanel in the requested dock state.
            SpikeShapeView.Show(dockPanel, dockState);
        }

        #endregion
    }
}

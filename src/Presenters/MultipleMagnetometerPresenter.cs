using System;
using System.ComponentModel;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;

namespace FileViewer.Presenters
{
    /// <summary>
    /// Presenter for the three-axis magnetometer view; per-axis scales are kept in the view's
    /// ViewRange.
    /// </summary>
    class MultipleMagnetometerPresenter : ScrollableParentPresenter
    {
        private IMultipleMagnetometerModel MultipleMagnetometerModel { get; set; }
        public override event ScrollMouseEventHandler ZoomEvent;
        private IMultipleMagnetometerView MultipleMagnetometerView { get; set; }
        public delegate void MotionSensorEventHandler(object sender, MotionSensorEventArgs e);
        /// <summary>
        /// Constructor class for storing models and initializing event handlers. 

        /// </summary>
        /// <param name="controllerModel">Model of the data controlling the view</param>
        /// <param name="multipleMagnetometerView">the multipleMagnetometerView viewer controlled by the presenter</param>
        /// <param name="multipleMagnetometerModel"> the multipleMagnetometerModel model containing the appropriate data</param>
        public MultipleMagnetometerPresenter(IControllerModel controllerModel,MultipleMagnetometerView multipleMagnetometerView, IMultipleMagnetometerModel multipleMagnetometerModel, IMainModel mainModel) : base(controllerModel, multipleMagnetometerView, mainModel)
        {
            this.MultipleMagnetometerModel = multipleMagnetometerModel;
            this.MultipleMagnetometerView = multipleMagnetometerView; 
            // The base constructor has made the view subscriptions, click-drag included.
            SubscribeToModelEvents();
        }

        /// <summary>
        /// De-subscribes events for the model and view
        /// </summary>
        internal override void Dispose()
        {
            UnsubscribeToViewEvents();
            UnsubscribeToModelEvents();
            base.Dispose();
        }

        /// <summary>
        /// Method to subscribe to model events.
        /// </summary>
        private void SubscribeToModelEvents()
        {
        }

        /// <summary>
        /// Unsubscribes to model events
        /// </summary>
        private void UnsubscribeToModelEvents()
        {
        }

        internal override void UpdateYAxis()
        {
            int numberOfTicks = 5;
            // Three axes are assumed here, so ViewRange must hold at least three entries.
            for (int i = 0; i < 3; i++)
            {
                // The value read here is not used; each pass rebuilds the Y axis with five ticks.
                var valueToView = ((MultipleMagnetometerView) ViewerClass).ViewRange[i];
                ViewerClass.YAxis = new YAxisValues(numberOfTicks);
                ((MultipleMagnetometerView) ViewerClass).UpdateYAxis();
                ViewerClass.YAxisView.Refresh();
            }
        }

        /// <summary>
        /// Handles changing the pixel width of the view
        /// </summary>
        /// <param name="sender">EventArgs not used</param>
        /// <param name="e">Event Arguments not used</param>
        protected override void Viewer_OnResize(object sender, EventArgs e)
        {
            ((MultipleMagnetometerView)ViewerClass).UpdateYAxis();
            UpdateXAxis();
            UpdateDataInView();
            ViewerClass.Refresh();
        }

        /// <summary>
        /// Method updates mousesensor view based on current channelmodel and start time.
        /// </summary>
        public void UpdateDataInView()
        {
            UpdateXAxis();
            // Returns quietly until magnetometer data has been loaded.
            if (MultipleMagnetometerView == null || MultipleMagnetometerModel.MultipleMagnetometerData  == null)
                return; 

            MultipleMagnetometerView.UpdateDataInView(MultipleMagnetometerModel.MultipleMagnetometerData, MultipleMagnetometerModel.NullPoints);

        }

        protected override void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ControllerModel_PropertyChanged(sender, e);

            if (e.PropertyName == "MultipleMagnetometerScale")
            {
                var newScale = ControllerModel.MultipleMagnetometerScale;
                // Iterates over the new scale length, so ViewRange must be at least as long as
                // that.
                for (int i = 0; i < newScale.Length; i++)
                {
                    // Points are rescaled only when an axis scale actually changes, which avoids
                    // redundant work.
                    if (newScale[i] != ((MultipleMagnetometerView) ViewerClass).ViewRange[i])
                    {
                        MultipleMagnetometerView.ScalePointsToViewRange(i, newScale[i]);
                    }

                    ((MultipleMagnetometerView) ViewerClass).ViewRange[i] = newScale[i];
                }

                // ViewRange must be updated first, because the Y axis labels are drawn from it.
                UpdateYAxis();
                ((MultipleMagnetometerView) ViewerClass).YAxisView.Refresh();
            } 

        }
    }
}

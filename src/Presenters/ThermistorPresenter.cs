/*
 * Plots thermistor data in a time-scrolling viewer. Its y-axis is a window twice the controller's
 * thermistor range wide, ending that range above the largest first value. Range changes from the
 * controller and viewer resizes both rebuild the axes and replot through UpdateDataInView.
 */
using System;
using System.Linq;
using FileViewer.Models;
using FileViewer.ViewerTools;
using FileViewer.Views;

namespace FileViewer.Presenters {
    class ThermistorPresenter : ScrollableParentPresenter {

        IThermistorModel ThermistorModel { get; set; }
        IThermistorViewer ThermistorViewer { get; set; }
        public override event ScrollMouseEventHandler ZoomEvent;

        /// <summary>
        /// Set by UpdateYAxis to the latest axis bounds.
        /// </summary>
        float minDisplayValue { get; set; }
        float maxDisplayValue { get; set; }




        public ThermistorPresenter (IControllerModel controllerModel, ThermistorViewer thermistorViewer, IThermistorModel thermistorModel, IMainModel mainModel)
            : base(controllerModel, thermistorViewer, mainModel) {

            ThermistorModel = thermistorModel;
            ThermistorViewer = thermistorViewer;

            // Detached again in Dispose.
            ControllerModel.OnUpdateThermistorRange += ControllerModel_OnUpdateThermistorRange;
        }

        internal override void Dispose () {
            ControllerModel.OnUpdateThermistorRange -= ControllerModel_OnUpdateThermistorRange;
            base.Dispose ();
        }

        #region Model events

        private void ControllerModel_OnUpdateThermistorRange (object sender, EventArgs e) {
            UpdateYAxis ();
            UpdateDataInView ();
        }
        #endregion


        /// <summary>
        /// Rebuilds the axes and replots the data for the new size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Viewer_OnResize (object sender, EventArgs e) {
            // A new five-division axis gets a provisional scale here. UpdateDataInView then calls
            // UpdateYAxis, which replaces it with the range-based scale whenever first values
            // exist.
            int numberOfDivisions = 5;

            //Initialize y-axis
            int numberOfDecimalPlaces = 2;
            float middleDisplayValue = 5;

            ViewerClass.YAxis = new YAxisValues (numberOfDivisions);
            UpdateXAxis ();
            ( (YAxisValues)ViewerClass.YAxis ).UpdateYAxis (middleDisplayValue, ViewerClass.YAxisView.Width, ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, numberOfDecimalPlaces, null);

            UpdateDataInView ();
            ViewerClass.Refresh ();
        }

        internal override void UpdateYAxis () {
            // Without first values there is no maximum to anchor to, so the axis keeps the scale
            // it already has.
            if (ThermistorModel.ThermistorStruct.firstValues == null)
                return;

            // Example: with a largest first value of 30 and a range of 2, the axis spans 28 to 32.
            maxDisplayValue = ControllerModel.ThermistorRange + ThermistorModel.ThermistorStruct.firstValues.Max ();
            minDisplayValue = maxDisplayValue - (2 * ControllerModel.ThermistorRange);

            //Initialize y-axis
            int numberOfDecimalPlaces = 1;
            ( (YAxisValues)ViewerClass.YAxis ).UpdateYAxis (maxDisplayValue, ViewerClass.YAxisView.Width, ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, numberOfDecimalPlaces, minDisplayValue);
        }

        /// <summary>
        /// Updates the x-axis, then the y-axis based on the thermistor range, and then plots
        /// the data in the scroll viewer.
        /// </summary>
        internal void UpdateDataInView () {
            // The y-axis is rebuilt on every replot, so the data is always drawn against the
            // current range.
            UpdateXAxis ();
            UpdateYAxis ();
            float thermistorRange = ControllerModel.ThermistorRange;
            ( (ThermistorViewer)ViewerClass ).UpdateDataInView (ThermistorModel, thermistorRange, ControllerModel.StartTime, ControllerModel.TimeSpan);
        }
    }
}

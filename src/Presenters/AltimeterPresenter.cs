/*
 * Draws altimeter readings in a scrollable viewer whose y axis is centred on the model's average
 * value and spans the controller's altimeter range above and below it. When the controller signals
 * a range change or the viewer is resized, the y axis is rebuilt first and the data is then
 * redrawn against it.
 */
using System;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.Views;
using FileViewer.ViewerTools;

namespace FileViewer.Presenters
{
    class AltimeterPresenter : ScrollableParentPresenter
    {
        private IAltimeterViewer AltimeterView { get; set; }

        private AltimeterModel AltimeterModel { get; set; }

        private float minDisplayValue { get; set; }

        private float maxDisplayValue { get; set; }

        public AltimeterPresenter(IControllerModel controllerModel, AltimeterViewer altimeterViewer,
            IAltimeterModel altimeterModel, IMainModel mainModel) :
            base(controllerModel, altimeterViewer, mainModel)
        {
            AltimeterModel = (AltimeterModel)altimeterModel;
            AltimeterView = altimeterViewer;
            // Subscribed here and removed in Dispose; without the removal the controller would
            // keep calling into a disposed presenter.
            ControllerModel.OnUpdateAltimeterRange += ControllerModel_OnUpdateAltimeterRange;

            UpdateXAxis();
        }

        private void ControllerModel_OnUpdateAltimeterRange(object sender, EventArgs e)
        {
            UpdateYAxis();
            UpdateDataInView();
        }

        public override event ScrollMouseEventHandler ZoomEvent;

        internal override void Dispose()
        {
            ControllerModel.OnUpdateAltimeterRange -= ControllerModel_OnUpdateAltimeterRange;
            base.Dispose();
        }
        

        internal override void UpdateYAxis()
        {
            // With no data loaded there is no average to centre on, so the axis is left as it was.
            if (AltimeterModel.AltimeterDataStruct.altimeterData == null)
                return;
            int numberOfYTicks = 5;
            int numberOfDecimalsToDisplay = 2;
            // Example: average 10 and range 2 give a top of 12 and a bottom of 8, and with five
            // ticks the labels step by 1: 12, 11, 10, 9, 8.
            maxDisplayValue = ControllerModel.AltimeterRange + AltimeterModel.AverageAltimeterValue;
            minDisplayValue = AltimeterModel.AverageAltimeterValue - ControllerModel.AltimeterRange;
            ViewerClass.YAxis = new YAxisValues(numberOfYTicks);
            ((YAxisValues)ViewerClass.YAxis).UpdateYAxis(maxDisplayValue, ViewerClass.YAxisView.Width,
                ViewerClass.YAxisView.Height - ViewerClass.XAxisView.Height, numberOfDecimalsToDisplay, minDisplayValue);
        }

        internal void UpdateDataInView()
        {
            UpdateXAxis();
            float maxYValue = ControllerModel.AltimeterRange;
            ((AltimeterViewer)ViewerClass).UpdateDataInView(AltimeterModel, maxYValue, 
                ControllerModel.StartTime, ControllerModel.TimeSpan);
        }

        protected override void Viewer_OnResize(object sender, EventArgs e)
        {
            UpdateYAxis();
            UpdateDataInView();
            ViewerClass.Refresh();
        }
    }
}

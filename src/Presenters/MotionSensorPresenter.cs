using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static FileViewer.Constants.ConstantValues.MotionSensor;
using FileViewer.Models;
using FileViewer.Views;


namespace FileViewer.Presenters
{
    /// <summary>
    /// Motion sensor class holds the methods for controlling the view of motion sensor.
    /// </summary>
    class MotionSensorPresenter : ScrollableParentPresenter
    {
        private IMotionSensorModel MotionSensorModel { get; set; }
        public override event ScrollMouseEventHandler ZoomEvent;
        public delegate void MotionSensorEventHandler(object sender, MotionSensorEventArgs e);
        public event ClickDragMouseEventHandler OnClickDragMouse;
        public event MotionSensorEventHandler OnMotionSensorRangeInitialized; 
        /// <summary>
        /// Constructor class for storing models and initializing event handlers. 
        /// </summary>
        /// <param name="controllerModel">Model of the data controlling the view</param>
        /// <param name="motionSensorViewer"> the motion sensor viewer controlled by the presenter</param>
        /// <param name="motionSensorModel"> the motion sensor model containing the appropriate data</param>
       public MotionSensorPresenter(IControllerModel controllerModel,MotionSensorViewer motionSensorViewer, IMotionSensorModel motionSensorModel, IMainModel mainModel) : base (controllerModel, motionSensorViewer, mainModel)
        {
            MotionSensorModel = motionSensorModel;
            SubscribeToModelEvents();
            SubscribeToViewEvents();
        }

        protected override void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ControllerModel_PropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case "AccelerometerScale":
                    // The displayed maximum is the sensor range multiplied by the user scale; for
                    // example, scale 0.5 on range 16 shows 8.
                    var scaledAccelerometerMax = ControllerModel.AccelerometerScale * MotionSensorModel.AccelerometerRange;
                    ((MotionSensorViewer)ViewerClass).UpdateAccelerometerScale(scaledAccelerometerMax, ControllerModel.AccelerometerScale);
                    break;
                case "GyroscopeScale":
                    var scaledGyroscopeMax = ControllerModel.GyroscopeScale * MotionSensorModel.GyroscopeRange;
                    ((MotionSensorViewer)ViewerClass).UpdateGyroscopeScale(scaledGyroscopeMax, ControllerModel.GyroscopeScale);
                    break;
                case "MagnetometerScale":
                    var scaledMagnetometerMax = ControllerModel.MagnetometerScale * MotionSensorModel.MagnetometerRange;
                    ((MotionSensorViewer)ViewerClass).UpdateMagnetometerScale(scaledMagnetometerMax, ControllerModel.MagnetometerScale);
                    break;
            }
            // Runs for every property change, not only scale changes, so that time or range
            // changes also redraw the traces.
            UpdateDataInView();
        }

        /// <summary>
        /// Sends the signal to the view to tell it that the range values are done initializing, this
        /// is done if the data has already been loaded and a new view has been saved to the checkpoint.
        /// </summary>
        public void InitializeMotionSensorRanges()
        {
            // Ranges are passed in accelerometer, gyroscope, magnetometer order, matching the
            // MotionSensorEventArgs constructor.
            OnMotionSensorRangeInitialized?.Invoke(this,
                new MotionSensorEventArgs(MotionSensorModel.AccelerometerRange, MotionSensorModel.GyroscopeRange,
                    MotionSensorModel.MagnetometerRange));
        }

        /// <summary>
        /// Method to subscribe to model events.
        /// </summary>
        private void SubscribeToModelEvents()
        {
            MotionSensorModel.PropertyChanged += MotionSensorModel_PropertyChanged;
        }

        /// <summary>
        /// New accelerometer or gyroscope ranges are handed to the viewer, and the range options
        /// are filled again from them at full scale.
        /// </summary>
        private void MotionSensorModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateRangeValues(MotionSensorModel.AccelerometerRange, MotionSensorModel.GyroscopeRange);
            InitializeMotionSensorRanges();
        }

        /// <summary>
        /// Unsubscribes to model events
        /// </summary>
        private void UnsubscribeToModelEvents()
        {
            MotionSensorModel.PropertyChanged -= MotionSensorModel_PropertyChanged;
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
        /// Subscribe to events from the view
        /// </summary>
        private void SubscribeToViewEvents()
        {
            // The base constructor has made the base view subscriptions.
            ViewerClass.MouseWheel += MotionSensorViewer_ScrollEvent;
            ViewerClass.CustomZoom += ViewerClass_CustomZoom;
            ViewerClass.ClickDragMouse += ViewerClass_ClickDragMouse;
        }

        /// <summary>
        /// Handles click drag event from the view passes message to datapresenter 
        /// </summary>
        /// <param name="sender">Sends sender from view</param>
        /// <param name="e">Contains value as percent of the view which the view was clicked</param>
        private void ViewerClass_ClickDragMouse(object sender, ClickDragMouseEventArgs e)
        {
            OnClickDragMouse?.Invoke(sender, e);
        }

        /// <summary>
        /// When the user selects the custom zoom box, it opens a custom window to the corresponding view.
        /// </summary>
        /// <param name="sender">From pressing the button which activates event</param>
        private void ViewerClass_CustomZoom(object sender, ClickDragMouseEventArgs e)
        {
            var customZoom = new MotionSensorCustom();

            // Global limits set the scaling in the zoom window, while the range-scaled limits
            // bound the data PrepareData extracts.
            var (globalMax, globalMin, rangeScaledMin, rangeScaledMax) = ((MotionSensorViewer)ViewerClass).GetScalingValues(e);
            customZoom.SetScalingValues(globalMax, globalMin);
            customZoom.SetXAxis(ViewerClass.XAxis, ViewerClass.XAxisView.Width, ControllerModel.StartTime,
                ControllerModel.TimeSpan, e.WidthAsPercent, e.XStartAsPercent);
            // Axis ranges are given in accelerometer, gyroscope, magnetometer order, the same
            // order as the data arguments below.
            customZoom.SetYAxes(new float[] {MotionSensorModel.AccelerometerRange, MotionSensorModel.GyroscopeRange, MotionSensorModel.MagnetometerRange});

            bool Success = customZoom.PrepareData(MotionSensorModel.AccelerometerData, MotionSensorModel.GyroscopeData,
                MotionSensorModel.MagnetometerData, MotionSensorModel.NullAccelerometerPoints,
                MotionSensorModel.NullGyroscopePoints, MotionSensorModel.NullMagnetometerPoints, rangeScaledMin, rangeScaledMax);

            // When preparation fails, the selection rectangle is still cleared so it does not stay
            // drawn on the viewer.
            if (!Success)
            {
                customZoom.Dispose();
                ViewerClass.DrawRectangle = false;
                ViewerClass.Refresh();
                return;
            }
            else
            {

                // The dialog blocks, so the rectangle stays visible until the zoom window is
                // closed.
                customZoom.ShowDialog();

                ViewerClass.DrawRectangle = false;
                ViewerClass.Refresh();
                customZoom.Dispose();
            }
        }

        /// <summary>
        /// Unsubscribes to events from view
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            base.UnsubscribeToViewEvents();
            ViewerClass.MouseWheel -= MotionSensorViewer_ScrollEvent;
            ViewerClass.CustomZoom -= ViewerClass_CustomZoom;
            ViewerClass.ClickDragMouse -= ViewerClass_ClickDragMouse;
        }

        /// <summary>
        /// Scrolling event if the ctrl key or zoom button is pressed.
        /// </summary>
        /// <param name="sender">Sender is the viewer which is being scrolled</param>
        /// <param name="e">Event arguments convey the change to the viewer to be zoomed.</param>
        private void MotionSensorViewer_ScrollEvent(object sender, MouseEventArgs e)
        {
            // Wheel events zoom only in zoom mode or while Ctrl is held; otherwise they are
            // ignored here.
            if (MainModel.ZoomSelected || (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                ZoomEvent?.Invoke(sender,
                    new ScrollMouseEventArgs(ViewerClass.MainView.Width, ViewerClass.MainView.Location.X, e.Button,
                        e.Clicks, e.X, e.Y,
                        e.Delta));
            }
        }

        // For changing the value of the maximum magnetic field/velocity/field strength being displayed in graph. 
        public void UpdateRangeValues(float accelerometerRange, float gyroscopeRange)
        {
            ((MotionSensorViewer) ViewerClass).UpdateRangeValues(accelerometerRange,gyroscopeRange);
        }


        /// <summary>
        /// Handles changing the pixel width of the view
        /// </summary>
        /// <param name="sender">EventArgs not used</param>
        /// <param name="e">Event Arguments not used</param>
        protected override void Viewer_OnResize(object sender, EventArgs e)
        {
            ((MotionSensorViewer)ViewerClass).UpdateYAxis();
            // The Y axis is rebuilt before the data, so the points are laid out against the new
            // pixel size.
            UpdateDataInView();
            ViewerClass.Refresh();
        }

        /// <summary>
        /// Method updates mousesensor view based on current channelmodel and start time.
        /// </summary>
        internal void UpdateDataInView()
        {
            // The X axis is updated even when no data has been loaded yet, so the axis follows the
            // time settings.
            UpdateXAxis();
            // All three sensor streams are needed; if any one is missing, nothing is drawn.
            if (MotionSensorModel.AccelerometerData == null || MotionSensorModel.MagnetometerData == null || 
                MotionSensorModel.GyroscopeData == null)
                return;

            // Capacity is set from the highest enum value plus one, which assumes the enum values
            // are contiguous from zero.
            var typeData = new List<MotionSensorType>(
                (int)Enum.GetValues(typeof(MotionSensorDataTypes)).Cast<MotionSensorDataTypes>().Last() + 1);
            // List order is accelerometer, gyroscope, magnetometer, the same order used everywhere
            // else in this class.
            typeData.Add(new MotionSensorType(MotionSensorModel.AccelerometerData, MotionSensorModel.NullAccelerometerPoints, 
                MotionSensorModel.AccelerometerRange, MotionSensorDataTypes.Accelerometer));
            typeData.Add(new MotionSensorType(MotionSensorModel.GyroscopeData, MotionSensorModel.NullGyroscopePoints, 
                MotionSensorModel.GyroscopeRange, MotionSensorDataTypes.Gyroscope));
            typeData.Add(new MotionSensorType(MotionSensorModel.MagnetometerData, MotionSensorModel.NullMagnetometerPoints, 
                MotionSensorModel.MagnetometerRange, MotionSensorDataTypes.Magnetometer));
            ((MotionSensorViewer)ViewerClass).UpdateDataInView(typeData);
        }

        internal override void UpdateYAxis()
        {
            ViewerClass.YAxisView.Refresh();
        }
    }

    /// <summary>
    /// Class contains the list of data for the particular motion sensor type, and also contains the 
    /// maximum value to show the view of the plot and where the null data points are. 
    /// </summary>
    public class MotionSensorType
    {
        /// <summary>
        /// Each array in the list is one data series of this sensor type.
        /// </summary>
        public List<float[]> Data { get; private set; }
        public int NumberOfNullPoints { get; private set; }
        public float MaximumValueInRange { get; private set; }
        public MotionSensorDataTypes DataType { get; private set; }

        public MotionSensorType(List<float[]> data, int numberOfNullPoints, float maxRange, MotionSensorDataTypes motionSensorDataType)
        {
            this.Data = data;
            NumberOfNullPoints = numberOfNullPoints;
            MaximumValueInRange = maxRange;
            DataType = motionSensorDataType; 
        }
    }

    public class MotionSensorEventArgs : EventArgs
    {
        public float GyroscopeMax { get; private set; }
        public float AccelerometerMax { get; private set; }
        public float MagnetometerMax { get; private set; }

        public MotionSensorEventArgs(float accelerometerMax, float gyroscopeMax, float magnetometerMax)
        {
            GyroscopeMax = gyroscopeMax;
            AccelerometerMax = accelerometerMax;
            MagnetometerMax = magnetometerMax;
        }
    }
}

/*
 * Keeps a controller panel and its model in step in both directions. Edits in the view are parsed,
 * or mapped from option lists, into model properties and calls; model PropertyChanged and manual
 * update events write formatted values back to the view. The constructor copies start time,
 * threshold, timespan and voltage range into the view before subscribing, so those first writes
 * are not routed back to the model. Scale and range selections are indices into the view's option
 * lists, resolved with ElementAt before they reach the model. The remaining public and internal
 * methods only forward enable, initialize or docking requests to the view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using FileViewer.ViewerTools;
using FileViewer.Views;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Presenters
{
    /// <summary>
    /// Derives from DockContent, yet RestoreView shows the separate ControllerView rather than this
    /// object.
    /// </summary>
    public class ControllerPresenter : DockContent
    {
        #region Properties
        private readonly IControllerView ControllerView;
        private IControllerModel ControllerModel;
        #endregion

        public ControllerPresenter( IControllerView view, IControllerModel model )
        {
            this.ControllerView = view;
            this.ControllerModel = model;

            SetViewStartTime();
            SetViewThreshold();
            SetViewTimespan();
            SetViewVoltageRange();

            SubscribeToViewEvents();
            SubscribeToModelEvents();
        }

        internal void InitializeMotionSensorOptions( float accelerometerMax, float gyroscopeMax, float magnetometerMax )
        {
            ControllerView.InitializeMotionSensorRange( accelerometerMax, gyroscopeMax, magnetometerMax );
        }

        internal void RestoreView( DockPanel dockPanel )
        {
            // Docks the view in the given panel at the view's own default dock state.
            ControllerView.Show( dockPanel, ControllerView.DefaultDockState );
        }

        private void SubscribeToViewEvents()
        {
            ControllerView.StartTimeChange += OnStartTimeChangedFromControl;
            ControllerView.TimespanChange += OnTimespanChangedFromControl;
            ControllerView.VoltageRangeChange += OnVoltageRangeChangedFromControl;
            ControllerView.ThresholdChange += OnThresholdChangeFromControl;
            ControllerView.AudioScaleChange += ControllerView_AudioScaleChange;
            ControllerView.VolumeChange += ControllerView_VolumeChange;
            ControllerView.AccelerometerScaleChange += ControllerView_AccelerometerScaleChange;
            ControllerView.GyroscopeScaleChange += ControllerView_GyroscopeScaleChange;
            ControllerView.MagnetometerScaleChange += ControllerView_MagnetometerScaleChange;
            ControllerView.MultipleMagnetometerSensorChange += ControllerView_MultipleMagnetometerSensorChange;
            ControllerView.AltimeterRangeChange += ControllerView_AltimeterRangeChange;
            ControllerView.ThermistorRangeChange += ControllerView_ThermistorRangeChange;
            // The RMS button only forwards the channel index to the model. The calculation and its
            // message box come from whichever handler listens to the model's OnCalculateRmsRange
            // event.
            ControllerView.CalculateRms += ControllerView_RmsCalcChange;
            ControllerView.RmsChannelValueChange += ControllerView_RmsChannelValueChange;
        }

        private void ControllerView_RmsChannelValueChange( object sender, EventArgs e )
        {
            ControllerModel.RmsChannelValue = ControllerView.RmsChannelValue;
        }

        private void ControllerView_RmsCalcChange( object sender, CalculateRmsEventArgs e )
        {
            ControllerModel.CalculateRms( e.ChannelIndex );
        }

        private void ControllerView_ThermistorRangeChange( object sender, ThermistorRangeEventArgs e )
        {
            ControllerModel.UpdateThermistorRange( e.ThermistorRange );
        }

        private void ControllerView_AltimeterRangeChange( object sender, AltimeterRangeEventArgs e )
        {
            ControllerModel.UpdateAltimeterRange( e.AltimeterRange );
        }

        private void ControllerView_MultipleMagnetometerSensorChange( object sender, MultipleMagnetometerScaleEventArgs e )
        {
            // Copies the array, replaces one sensor's entry and assigns the copy, so the change
            // goes through the model's setter; writing into the model's array in place would
            // bypass that setter. The sensor's selected index picks the option, which is converted
            // to decimal.
            decimal[] scale = new decimal[ ControllerModel.MultipleMagnetometerScale.Length ];
            System.Array.Copy( ControllerModel.MultipleMagnetometerScale, scale, scale.Length );
            scale[ e.SensorIndex ] = ( decimal ) ControllerView.MultipleMagnetometerOptions.ElementAt( ControllerView.MultipleMagnetometerSelectedIndices[ e.SensorIndex ] );
            ControllerModel.MultipleMagnetometerScale = scale;
        }

        private void ControllerView_MagnetometerScaleChange( object sender, EventArgs e )
        {
            ControllerModel.MagnetometerScale = ControllerView.MotionSensorOptions.ElementAt( ControllerView.MagnetometerScaleIndex );
        }

        private void ControllerView_GyroscopeScaleChange( object sender, EventArgs e )
        {
            ControllerModel.GyroscopeScale = ControllerView.MotionSensorOptions.ElementAt( ControllerView.GyroscopeScaleIndex );
        }

        private void ControllerView_AccelerometerScaleChange( object sender, EventArgs e )
        {
            ControllerModel.AccelerometerScale = ControllerView.MotionSensorOptions.ElementAt( ControllerView.AccelerometerScaleIndex );
        }

        private void ControllerView_VolumeChange( object sender, EventArgs e )
        {
            // Reads the volume from the sender, which must be a TrackBar or the cast throws
            // InvalidCastException.
            TrackBar trackBar = ( TrackBar ) sender;
            ControllerModel.Volume = trackBar.Value;
        }

        private void ControllerView_AudioScaleChange( object sender, EventArgs e )
        {
            ControllerModel.AudioScale = ControllerView.AudioScaleOptions.ElementAt( ControllerView.AudioScaleIndex );
        }

        private void SubscribeToModelEvents()
        {
            ControllerModel.PropertyChanged += ControllerModel_PropertyChanged;
            ControllerModel.ManualUpdateStartTime += ControllerModel_ManualUpdateStartTime;
            ControllerModel.ManualUpdateTimespan += ControllerModel_ManualUpdateTimespan;
            ControllerModel.OnUpdateRmsChannelRange += ControllerModel_OnUpdateRmsChannelRange;
        }

        /// <summary>
        /// Minimum and maximum are written before the value, so the value is set against the new
        /// range.
        /// </summary>
        private void ControllerModel_OnUpdateRmsChannelRange( object sender, EventArgs e )
        {
            ControllerView.RmsChannelMinimum = ControllerModel.RmsChannelMinimum;
            ControllerView.RmsChannelMaximum = ControllerModel.RmsChannelMaximum;
            ControllerView.RmsChannelValue = ControllerModel.RmsChannelValue;
        }

        private void ControllerModel_ManualUpdateTimespan( object sender, EventArgs e )
        {
            ControllerView.TimeSpan = ControllerModel.TimeSpan.ToString();
            SetViewTimespan();
        }

        /// <summary>
        /// Manual start-time and timespan updates arrive as separate events from PropertyChanged,
        /// but they end in the same write to the view.
        /// </summary>
        private void ControllerModel_ManualUpdateStartTime( object sender, EventArgs e )
        {
            ControllerView.StartTime = ControllerModel.StartTime.ToString();
            SetViewStartTime();
        }

        public void SetNeuralControlsStatus( bool status )
        {
            ControllerView.UpdateThresholdUIStatus( status );
            ControllerView.UpdateVoltageUIStatus( status );
        }

        #region Event Handlers for model
        /// <summary>
        /// Only these four property names are mirrored to the view; any other property change, such
        /// as a scale or the volume, is ignored here.
        /// </summary>
        private void ControllerModel_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            switch( e.PropertyName )
            {
                case "StartTime":
                    {
                        SetViewStartTime();
                        break;
                    }
                case "TimeSpan":
                    {
                        SetViewTimespan();
                        break;
                    }
                case "VoltageRange":
                    {
                        SetViewVoltageRange();
                        break;
                    }
                case "Threshold":
                    {
                        SetViewThreshold();
                        break;
                    }
            }
        }
        #endregion

        #region View setters
        private void SetViewStartTime()
        {
            ControllerView.StartTime = ControllerModel.StartTime.ToString();
        }

        private void SetViewThreshold()
        {
            // The view takes a decimal, so the model's threshold is converted here;
            // OnThresholdChangeFromControl casts it back to float.
            ControllerView.Threshold = Convert.ToDecimal( ControllerModel.Threshold );
        }

        private void SetViewTimespan()
        {
            ControllerView.TimeSpan = ControllerModel.TimeSpan.ToString();
        }

        private void SetViewVoltageRange()
        {
            // If the model's range is not among the options, IndexOf returns -1 and that value is
            // passed to the view unchanged.
            int voltageRangeIndex = ControllerView.VoltageRangeOptions.IndexOf( ControllerModel.VoltageRange );
            ControllerView.VoltageRangeIndex = voltageRangeIndex;
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Text that does not parse as a float under the current culture is replaced by the model's
        /// start time, which undoes the edit. Parsed values go through UpdateStartTime rather than
        /// a property setter.
        /// </summary>
        public void OnStartTimeChangedFromControl( object sender, EventArgs e )
        {
            if( float.TryParse( ControllerView.StartTime, out float result ) == false )
            {
                SetViewStartTime();
                return;
            }

            ControllerModel.UpdateStartTime( result );
        }

        public void SetMotionSensorControlStatus( bool status )
        {
            ControllerView.EnableMotionSensorControl( status );
        }

        public void SetAudioControlStatus( bool status )
        {
            ControllerView.EnableAudioControl( status );
        }

        /// <summary>
        /// Follows the same parse-or-restore rule as the start time.
        /// </summary>
        public void OnTimespanChangedFromControl( object sender, EventArgs e )
        {
            if( float.TryParse( ControllerView.TimeSpan, out float result ) == false )
            {
                SetViewTimespan();
                return;
            }

            ControllerModel.UpdateTimeSpan( result );
            // After UpdateTimeSpan, both boxes are rewritten from the model. They then show the
            // timespan and start time the model holds, not the typed text.
            ControllerView.TimeSpan = ControllerModel.TimeSpan.ToString();
            ControllerView.StartTime = ControllerModel.StartTime.ToString();
        }

        private void OnVoltageRangeChangedFromControl( object sender, EventArgs e )
        {
            // The view's index selects the option; an index outside the list makes ElementAt
            // throw.
            ControllerModel.VoltageRange = ControllerView.VoltageRangeOptions.ElementAt( ControllerView.VoltageRangeIndex );
        }

        private void OnThresholdChangeFromControl( object sender, EventArgs e )
        {
            // Narrows the view's decimal threshold to the model's float.
            ControllerModel.Threshold = ( float ) ControllerView.Threshold;
        }
        #endregion

        internal void EnableUserControls( DataTypes dataTypesPresent )
        {
            ControllerView.EnableUserControls( dataTypesPresent );
        }
    }
}

using FileViewer.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FileViewer.Models
{
    public class ControllerModel : IControllerModel, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Represents whether this selected channel is a joystick channel which is required by the joystick viewer mainly.
        /// This will be used mainly in SelectSingleChannel function.
        /// </summary>
        private int? singleChannel;
        public int channelForRms
        {
            get;
            private set;
        }

        public int? SingleChannel
        {
            get
            {
                return singleChannel;
            }
            set
            {
                SetField(ref singleChannel, value, "SingleChannel");
            }
        }

        /// <summary>
        /// Holds information about the various filters.
        /// </summary>
        private string filterInformation;
        public string FilterInformation
        {
            get
            {
                return filterInformation;
            }
            set
            {
                SetField(ref filterInformation, value, "FilterInformation");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private float startTime;

        /// <summary>
        /// The start time of the data timewindow in seconds.
        /// </summary>
        public float StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                SetField(ref startTime, value, "StartTime");
            }

        }
        private float timeSpan;

        /// <summary>
        /// The time length of the data time window in seconds.
        /// </summary>
        public float TimeSpan
        {
            get
            {
                return timeSpan;
            }
            set
            {

                SetField(ref timeSpan, value, "TimeSpan");
            }
        }
        private int voltageRange;

        /// <summary>
        /// The current Voltage Range in uV.
        /// </summary>
        public int VoltageRange
        {
            get
            {
                return voltageRange;
            }
            set
            {
                SetField(ref voltageRange, value, "VoltageRange");
            }
        }

        private decimal audioScale;//Audio Scale.
        public decimal AudioScale
        {
            get
            {
                return audioScale;
            }
            set
            {

                SetField(ref audioScale, value, "AudioScale");
            }
        }

        private float threshold;

        /// <summary>
        /// The current threshold for spikes in uV.
        /// </summary>
        public float Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                SetField(ref threshold, value, "Threshold");
            }
        }
        private float accelerometerScale;
        public float AccelerometerScale
        {
            get
            {
                return accelerometerScale;
            }
            set
            {
                SetField(ref accelerometerScale, value, "AccelerometerScale");
            }
        }
        private float gyroscopeScale;
        public float GyroscopeScale
        {
            get
            {
                return gyroscopeScale;
            }
            set
            {
                SetField(ref gyroscopeScale, value, "GyroscopeScale");
            }
        }
        private float magnetometerScale;
        public float MagnetometerScale
        {
            get
            {
                return magnetometerScale;
            }
            set
            {
                SetField(ref magnetometerScale, value, "MagnetometerScale");
            }
        }
        private decimal[] multipleMagnetometerScale;
        public decimal[] MultipleMagnetometerScale
        {
            get { return multipleMagnetometerScale; }
            set
            {
                SetField(ref multipleMagnetometerScale, value, "MultipleMagnetometerScale");
            }
        }
        private int altimeterRange;

        /// <summary>
        /// The range of the altimeter viewer in meters.
        /// </summary>
        public int AltimeterRange
        {
            get { return altimeterRange; }
            set
            {
                SetField(ref altimeterRange, value, "AltimeterRange");
            }
        }

        private int thermistorRange;

        /// <summary>
        /// The range of the thermistor viewer.
        /// </summary>
        public int ThermistorRange
        {
            get { return thermistorRange; }
            set
            {
                SetField(ref thermistorRange, value, "ThermistorRange");
            }
        }

        private int rmsChannelMinimum;
        /// <summary>
        /// The range of channels in the rms range.
        /// </summary>
        public int RmsChannelMinimum
        {
            get { return rmsChannelMinimum; }
            set
            {
                SetField(ref rmsChannelMinimum, value, "RmsChannelMinimum");
            }
        }
        private int rmsChannelMaximum;
        /// <summary>
        /// The maximum of the channels in the rms range.
        /// </summary>
        public int RmsChannelMaximum
        {
            get { return rmsChannelMaximum; }
            set
            {
                SetField(ref rmsChannelMaximum, value, "RmsChannelMaximum");
            }
        }

        private int rmsChannelValue;

        /// <summary>
        /// The RMS Channel.
        /// </summary>
        public int RmsChannelValue
        {
            get { return rmsChannelValue; }
            set
            {
                SetField(ref rmsChannelValue, value, "RmsChannelValue");
            }
        }

        private float finalTimeInS;

        /// <summary>
        /// The final time of the file.
        /// </summary>
        public float FinalTimeInS
        {
            get { return finalTimeInS; }
            set
            {
                SetField(ref finalTimeInS, value, "FinalTime");
            }
        }

        /// <summary>
        /// The Maximum TimeSpan for the file based on the Number of Channels in the file.
        /// </summary>
        public float MaximumTimeSpan
        {
            get;
            set;
        }
        /// <summary>
        /// The Minimum TimeSpan to expose neighboring spikes without a lot of noise.
        /// </summary>
        public float MinimumTimeSpan
        {
            get
            {
                return 0.003f;
            }
        }
        /// <summary>
        /// The sampling frequency.
        /// </summary>
        public float SamplingFrequency
        {
            get;
            set;
        }

        public int Volume
        {
            get;
            set;
        }


        private const int defaultTimeSpan = 1;


        /// <summary>
        /// Boolean indicating whether the current file has the Maximum and Minimum metadata populated yet
        /// because we do not wish to signal to the altimeter that its range has to be converted to MA until
        /// that metadata is updated, because it might not need it and hence convert warmed\Bar to MA by accident,
        /// even when there is no barometer being used.
        /// </summary>
        public bool IsAltimeterMaxMinInitialized
        {
            get;
            set;
        }


        /// <summary>
        /// Event that represents a time window change that requires a move in the data stream to accomodate, or on the file reader to accomodate.
        /// </summary>
        public event EventHandler ManualUpdateStartTime;

        /// <summary>
        /// Event that represents a time span change that requires a move in the data stream to accomodate, or on the file reader to accomodate.
        /// </summary>
        public event EventHandler ManualUpdateTimespan;

        /// <summary>
        /// Event that represents a change in the altimeter maximum range in meters.
        /// </summary>
        public event EventHandler OnUpdateAltimeterRange;
        public event EventHandler OnUpdateThermistorRange;

        /// <summary>
        /// Event for updating the Rms Channel Range.
        /// </summary>
        public event EventHandler OnUpdateRmsChannelRange;

        public event EventHandler OnUpdateMultipleProperties;

        /// <summary>
        /// Event that represents a change in the calculation of the rms of a certain channel
        /// </summary>
        public event CalculateRmsEventHandler OnCalculateRmsRange;
        public ControllerModel()
        {
            SingleChannel = null;
            FilterInformation = "";
            StartTime = 0f;
            TimeSpan = 1f;//Default time span: 1 sec
            VoltageRange = 5000;
            Threshold = 1000;
            AudioScale = 1;
            Volume = 1;
            AccelerometerScale = 1;
            MagnetometerScale = 1;
            GyroscopeScale = 1;
            AltimeterRange = 5;
            MultipleMagnetometerScale = new decimal[3] { 1, 1, 1 };
            IsAltimeterMaxMinInitialized = false;

            // Initialize the RMS channel range.
            channelForRms = 0;
            RmsChannelMinimum = 0;
            RmsChannelMaximum = 0;
            RmsChannelValue = 0;

        }


        /// <summary>
        /// Determines the correct rms of a channel
        /// </summary>
        /// <param name="channel">the channel to get the calc for</param>
        public void CalculateRms(int channel)
        {
            channelForRms = channel;
            OnCalculateRmsRange?.Invoke(this, new CalculateRmsEventArgs(channel));
        }

        /// <summary>
        /// Sets a new file collection by updating the maximum time span and the velocity.
        /// As well as reseting all the various items about statemodels.
        /// </summary>
        /// <param name="numberOfChannels"></param>
        public void SetNewFileCollection(int numberOfChannels, float finalTimeInS, float frequency)
        {
            UpdateMaximumTimeSpan(numberOfChannels);
            StartTime = 0;
            SamplingFrequency = frequency;
            // Writes the field directly, so no change notification is raised for the clipped span.
            // Example: 1 s span in a 0.5 s file becomes 0.5 s.
            if (StartTime + timeSpan > finalTimeInS)
            {
                timeSpan = finalTimeInS - StartTime;
            }
            // FinalTimeInS is set after the clamp above, so it must not read FinalTimeInS, which
            // still holds the previous file's value.
            FinalTimeInS = finalTimeInS;
        }


        /// <summary>
        /// Updates the filter info in the Statusmodel.
        /// </summary>
        /// <param name="filterInfo"></param>
        public void UpdateFilterInfo(string filterInfo)
        {
            FilterInformation = filterInfo;
        }

        /// <summary>
        /// This method will ensure all time params are within the necessary bounds. It is called by the functions below
        /// </summary>
        public void UpdateMultipleProperties(float startTimeValue, float timeSpan)
        {
            // Requests below the minimum while already at the minimum are dropped, so views are
            // not told about a change that did not happen.
            if (TimeSpan == MinimumTimeSpan && timeSpan < MinimumTimeSpan) return; //Already at minimum time span, nothing below this # makes sense so don't call other places about changes
            // Clamped to at most the lesser of the maximum span and the file length, then to at
            // least the minimum. The minimum wins when the file is shorter than 3 ms.
            float finalTime = Math.Max(MinimumTimeSpan, Math.Min(Math.Min(timeSpan, MaximumTimeSpan), FinalTimeInS));
            // Fields are set without property notifications so that the views get one batch of
            // events below instead of one per property.
            SetField(ref this.timeSpan, finalTime, "TimeSpan", true);
            // The start time is checked after the span is set, because CheckStartTimeValue uses
            // the new TimeSpan.
            float finalStartTime = CheckStartTimeValue(startTimeValue);
            SetField(ref startTime, finalStartTime, "StartTime", true);
            ManualUpdateStartTime?.Invoke(this, new EventArgs());
            ManualUpdateTimespan?.Invoke(this, new EventArgs());
            OnUpdateMultipleProperties?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Updates the altimeter range and prompts Altimeter viewer to change its method.
        /// </summary>
        /// <param name="altimeterRange"></param>
        public void UpdateAltimeterRange(int altimeterRange)
        {
            AltimeterRange = altimeterRange;
            OnUpdateAltimeterRange?.Invoke(this, new EventArgs());
        }

        public void UpdateThermistorRange(int thermistorRange)
        {
            ThermistorRange = thermistorRange;
            OnUpdateThermistorRange?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// For updating the Rms channel range for the Rms View.
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <param name="value"></param>
        public void UpdateRmsChannelRange(int minimum, int maximum, int value)
        {
            RmsChannelMinimum = minimum;
            RmsChannelMaximum = maximum;
            RmsChannelValue = value;
            OnUpdateRmsChannelRange?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Updates the time in seconds at which to refix the data window.
        /// This is generally done by filereader, as everything should refer to filereader to get info
        /// about the data update. Changes in the velocity may also affect the starttime.
        /// </summary>
        /// <param name="startTime"></param>
        public void UpdateStartTime(float startTime)
        {
            float result = CheckStartTimeValue(startTime);
            StartTime = result;
        }

        /// <summary>
        /// Updates the time in seconds that the viewer displays at a time. This is generally done by
        /// spikemodel, as everything should refer to spikemodel to get info about the data update.
        /// </summary>
        /// <param name="timeSpan"></param>
        public void UpdateTimeSpan(float timeSpan)
        {
            float result = CheckTimespanValue(timeSpan);
            TimeSpan = result;
        }

        /// <summary>
        /// Updates the single channel property which is required by the joystick viewer.
        /// </summary>
        /// <param name="singleChannel"></param>
        public void UpdateSingleChannel(int singleChannel)
        {
            SingleChannel = singleChannel;
        }

        /// <summary>
        /// Checks both the starttime and commands the views to update their velocity if needed, including updating the array that carries the spikes.
        /// </summary>
        public float CheckStartTimeValue(float startTimeValue)
        {
            // Check if the starttime value and the duration is within limits.
            if (startTimeValue < 0)
            {
                return 0;
            }
            else if (startTimeValue + TimeSpan > FinalTimeInS)
            {
                // The window is shifted back so that it ends at the file end, and never before 0.
                // Example: span 1 s, file 10 s, request 9.5 s gives 9 s.
                return Math.Max(FinalTimeInS - TimeSpan, 0);
            }
            else
            {
                return startTimeValue;
            }
        }

        /// <summary>
        /// Sets up the duration in seconds of a screen view.
        /// </summary>
        /// <param name="timeSpanValue"></param>
        public float CheckTimespanValue(float timeSpanValue)
        {
            if (timeSpanValue < MinimumTimeSpan)
            {
                return MinimumTimeSpan;
            }
            else if (timeSpanValue > Math.Min(MaximumTimeSpan, FinalTimeInS))
            {
                // The span may not exceed the maximum for the channel count or the rest of the
                // file after the start.
                return Math.Min(FinalTimeInS - StartTime, MaximumTimeSpan);
            }
            else if (StartTime + timeSpanValue > FinalTimeInS)
            {
                // A span that would run past the end is cut to end at the file end without moving
                // the start.
                return (FinalTimeInS - StartTime);
            }
            return timeSpanValue;
        }

        /// <summary>
        /// Updates the maximum time span available based on the Number of Channels being viewed.
        /// </summary>
        /// <param name="numberOfChannels"></param>
        private void UpdateMaximumTimeSpan(int numberOfChannels)
        {
            if (numberOfChannels <= 1)
            {
                MaximumTimeSpan = 30;//30 sec
            }
            else if (numberOfChannels <= 16)
            {
                MaximumTimeSpan = 15;//15 sec
            }
            else if (numberOfChannels <= 32)
            {
                MaximumTimeSpan = 7.5f;//7.5 sec
            }
            else
            {
                MaximumTimeSpan = 5;//5 sec
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        protected bool SetField<T>(ref T field, T value, string propertyName, bool changingMultipleProperties = false)
        {
            // Equal values raise no event, so setting the same value twice has no effect.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            // Still returns false even though the field changed, so the return value means only
            // that an event was raised.
            if (changingMultipleProperties) return false;//not going to call on the event as we are changing multiple properties
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}

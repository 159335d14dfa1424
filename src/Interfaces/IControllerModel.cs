/*
 * Declares the model behind the playback controls: start time and time span, voltage, audio,
 * threshold and sensor scales, volume, and the altimeter, thermistor and RMS channel ranges.
 * Besides PropertyChanged it declares separate events for manual start-time and time-span updates,
 * for range updates, for multiple-property updates and for an RMS calculation.
 */
using System;
using System.ComponentModel;
using FileViewer.Views;

namespace FileViewer
{
    public interface IControllerModel
    {
        event PropertyChangedEventHandler PropertyChanged;
        event EventHandler ManualUpdateStartTime;
        event EventHandler ManualUpdateTimespan;
        event EventHandler OnUpdateAltimeterRange;
        event EventHandler OnUpdateThermistorRange;
        event EventHandler OnUpdateRmsChannelRange;
        event EventHandler OnUpdateMultipleProperties;
        event CalculateRmsEventHandler OnCalculateRmsRange;

        float StartTime { get; set; }
        /// <summary>
        /// Has no setter here. UpdateTimeSpan and UpdateMultipleProperties take a time span
        /// instead.
        /// </summary>
        float TimeSpan { get; }
        int VoltageRange { get; set; }
        decimal AudioScale { get; set; }
        float Threshold { get; set; }
        float AccelerometerScale { get; set; }
        float GyroscopeScale { get; set; }
        float MagnetometerScale { get; set; }
        decimal[] MultipleMagnetometerScale { get; set; }
        /// <summary>
        /// The altimeter, thermistor and RMS range values have getters only. Their Update methods
        /// take new values.
        /// </summary>
        int AltimeterRange { get; }
        int ThermistorRange { get; }
        int RmsChannelMinimum { get; }
        int RmsChannelMaximum { get; }
        int RmsChannelValue { get; set; }
        float FinalTimeInS { get; }
        float SamplingFrequency { get; }
        int Volume { get; set; }

        void CalculateRms(int channel);
        void SetNewFileCollection(int numberOfChannels, float finalTimeInS, float frequency);
        void UpdateMultipleProperties(float startTimeValue, float timeSpan);
        void UpdateAltimeterRange(int altimeterRange);
        void UpdateThermistorRange(int thermistorRange);
        void UpdateRmsChannelRange(int minimum, int maximum, int value);
        void UpdateStartTime(float startTime);
        void UpdateTimeSpan(float timeSpan);
    }
}

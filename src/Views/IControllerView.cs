/*
 * Declares the control panel the user edits. It has one event for each setting the user can
 * change, and properties that carry those settings as text, list indices or decimals, alongside
 * read-only option lists. Its methods enable or disable groups of controls by the data present,
 * set motion sensor ranges, and dock the panel in a DockPanel.
 */
using System;
using System.Collections.ObjectModel;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public interface IControllerView
    {
        event EventHandler StartTimeChange;
        event EventHandler TimespanChange;
        event EventHandler VoltageRangeChange;
        event EventHandler ThresholdChange;
        event EventHandler AudioScaleChange;
        event EventHandler VolumeChange;
        event EventHandler AccelerometerScaleChange;
        event EventHandler GyroscopeScaleChange;
        event EventHandler MagnetometerScaleChange;
        event EventHandler RmsChannelValueChange;
        event MultipleMagnetometerEventHandler MultipleMagnetometerSensorChange;
        event AltimeterRangeEventHandler AltimeterRangeChange;
        event ThermistorRangeEventHandler ThermistorRangeChange;
        event CalculateRmsEventHandler CalculateRms;

        int[] MultipleMagnetometerSelectedIndices { get; }
        DockState DefaultDockState { get; }
        /// <summary>
        /// Start time and time span pass as strings, not numbers.
        /// </summary>
        string StartTime { get; set; }
        string TimeSpan { get; set; }
        int VoltageRangeIndex { get; set; }
        decimal Threshold { get; set; }
        /// <summary>
        /// The audio and motion sensor scales are exposed only as read-only indices, not as values.
        /// </summary>
        int AudioScaleIndex { get; }
        int AccelerometerScaleIndex { get; }
        int GyroscopeScaleIndex { get; }
        int MagnetometerScaleIndex { get; }
        /// <summary>
        /// The RMS minimum and maximum are write-only: the view takes them but gives no way to read
        /// them back.
        /// </summary>
        int RmsChannelMinimum { set; }
        int RmsChannelMaximum { set; }
        int RmsChannelValue { get; set; }
        ReadOnlyCollection<int> VoltageRangeOptions { get; }
        ReadOnlyCollection<decimal> AudioScaleOptions { get; }
        ReadOnlyCollection<float> MultipleMagnetometerOptions { get; }
        ReadOnlyCollection<float> MotionSensorOptions { get; }

        void UpdateThresholdUIStatus(bool status);
        void UpdateVoltageUIStatus(bool status);
        void EnableMotionSensorControl(bool status);
        void EnableUserControls(DataTypes dataTypesPresent);
        void EnableAudioControl(bool status);
        void InitializeMotionSensorRange(float accelerometerMax, float gyroscopeMax, float magnetometerMax);
        void Show(DockPanel dockPanel, DockState dockState);
    }
}

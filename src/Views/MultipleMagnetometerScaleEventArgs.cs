using System;

namespace FileViewer.Views
{
    /// <summary>
    /// Passes on which magnetometer channel the track bar is controling
    /// </summary>
    public class MultipleMagnetometerScaleEventArgs : EventArgs
    {
        /// <summary>
        /// Index of the magnetometer channel the track bar now controls, passed on to handlers.
        /// </summary>
        public int SensorIndex { get; private set; }
        public MultipleMagnetometerScaleEventArgs(int sensorIndex)
        {
            SensorIndex = sensorIndex;
        }
    }
}

/*
 * Declares read-only accelerometer, gyroscope and magnetometer data as lists of float arrays, with
 * a null-point count and a range for each sensor, plus a PropertyChanged event.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FileViewer.Models
{
    public interface IMotionSensorModel
    {
        event PropertyChangedEventHandler PropertyChanged;

        List<float[]> AccelerometerData { get; }
        List<float[]> GyroscopeData { get; }
        List<float[]> MagnetometerData { get; }
        int NullAccelerometerPoints { get; }
        int NullGyroscopePoints { get; }
        int NullMagnetometerPoints { get; }
        float AccelerometerRange { get; }
        float GyroscopeRange { get; }
        float MagnetometerRange { get; }
    }
}

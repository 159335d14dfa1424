using System.Collections.Generic;

namespace FileViewer.Models
{
    public interface IMotionSensorModel
    {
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

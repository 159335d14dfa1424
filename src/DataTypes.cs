using System;

namespace FileViewer
{
    /// <summary>
    /// The kinds of data a recording holds. Each value is 2 to the power of the partition type
    /// code in the new file format header, so partition type 0 (an empty entry) is NoData.
    /// </summary>
    [Flags]
    public enum DataTypes
    {
        NoData = 1,
        Neural = 2,
        Audio = 4,
        MotionSensor = 8,
        Multiple_Magnetometer = 16,
        Altimeter = 32,
        Thermistor = 64,
        Event = 128,

        kMotionSensors = MotionSensor,
        kVib3 = Multiple_Magnetometer,
        kAltimeter = Altimeter,
        kThermistor = Thermistor
    }
}

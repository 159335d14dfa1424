namespace FileViewer.Constants
{
    public static class ConstantValues
    {
        public static class Audio
        {
        }

        public static class Graph
        {
        }

        public static class OtherData
        {
        }

        public static class Debug
        {
        }

        public static class Filters
        {
        }

        public static class Channels
        {
        }

        public static class MotionSensor
        {
            /// <summary>
            /// Each motion sensor block holds its timestamp as a 32-bit count at this byte offset,
            /// in sixteenths of a millisecond.
            /// </summary>
            public const int TimestampOffset = 20;
            public const int TimestampTicksPerMs = 16;

            public enum MotionSensorDataTypes
            {
                Accelerometer = 0,
                Gyroscope = 1,
                Magnetometer = 2
            }
        }
    }
}

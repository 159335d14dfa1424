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
            public enum MotionSensorDataTypes
            {
                Accelerometer = 0,
                Gyroscope = 1,
                Magnetometer = 2
            }
        }
    }
}

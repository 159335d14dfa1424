/*
 * Names a closed set of parameter labels, each exposed as a static property that wraps one fixed
 * string.
 */
namespace FileViewer.FileParser
{
    internal class OldFormatParameterType
    {
        /// <summary>
        /// Private, so only the static properties below create instances.
        /// </summary>
        private OldFormatParameterType(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Publicly settable, but a change affects only that instance, because each property read
        /// builds a fresh one.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Every read returns a new object, so compare Value rather than references; this label
        /// also appears in NewFormatParameterType, but the two types are distinct.
        /// </summary>
        public static OldFormatParameterType NumberOfChannels => new OldFormatParameterType("Number of channels");
        /// <summary>
        /// The label keeps its exact lower-case text, so a case-sensitive comparison on Value must
        /// match it.
        /// </summary>
        public static OldFormatParameterType SamplingFrequency => new OldFormatParameterType("sampling frequency");
        public static OldFormatParameterType AudioChannel => new OldFormatParameterType("Channel used for audio data");
        public static OldFormatParameterType MotionSensorChannel => new OldFormatParameterType("Channel Overwritten by Motion Sensor");
        public static OldFormatParameterType LoggerType => new OldFormatParameterType("Logger type");
        public static OldFormatParameterType AdcBits => new OldFormatParameterType("ADC data format");
        public static OldFormatParameterType AdcMax => new OldFormatParameterType("ADC maximum");
        public static OldFormatParameterType AdcMin => new OldFormatParameterType("ADC minimum");
        public static OldFormatParameterType AdcOffset => new OldFormatParameterType("ADC nominal offset");
        public static OldFormatParameterType Resolution => new OldFormatParameterType("resolution");
        public static OldFormatParameterType AccelerometerMax => new OldFormatParameterType("Accelerometer Range");
        public static OldFormatParameterType GyroscopeMax => new OldFormatParameterType("Gyroscope Range");
    }
}

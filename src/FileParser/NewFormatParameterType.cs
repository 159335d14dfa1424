/*
 * Names a closed set of parameter labels, each exposed as a static property that wraps one fixed
 * string.
 */
namespace FileViewer.FileParser
{
    internal class NewFormatParameterType
    {
        /// <summary>
        /// Private, so only the static properties below create instances.
        /// </summary>
        private NewFormatParameterType(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Publicly settable, but a change affects only that one instance, since every later
        /// property read builds a fresh one.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Each read of these properties builds a new instance, so two reads are never the same
        /// reference; compare Value instead.
        /// </summary>
        public static NewFormatParameterType NumberOfChannels => new NewFormatParameterType("Number of channels");
        public static NewFormatParameterType AdcPeriod => new NewFormatParameterType("Sampling Period");
        public static NewFormatParameterType AdcResolution => new NewFormatParameterType("ADC Resolution");
        public static NewFormatParameterType AudioSamplingFrequency => new NewFormatParameterType("Audio Sampling rate");
        public static NewFormatParameterType NeuralAdcBits => new NewFormatParameterType("Number of neural bits");
        public static NewFormatParameterType AudioSigned => new NewFormatParameterType("Audio data signed");
        public static NewFormatParameterType AudioAdcBits => new NewFormatParameterType("Number of audio bits");
        public static NewFormatParameterType GyroscopeMax => new NewFormatParameterType("Gyroscope Range");
        public static NewFormatParameterType AccelerometerMax => new NewFormatParameterType("Accelerometer Range");
        public static NewFormatParameterType AdcBitsSigned => new NewFormatParameterType("Neural data signed");
        public static NewFormatParameterType Date => new NewFormatParameterType("Date");
    }
}

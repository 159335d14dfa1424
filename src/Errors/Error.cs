using System.ComponentModel;
using System.Windows.Forms;

namespace FileViewer.Errors
{
    /// <summary>
    /// Class to hold all error definitions
    /// </summary>
    public static class Error
    {
        /// <summary>
        /// All Error codes
        /// </summary>
        public enum ErrorCodes
        {
            /// <summary>
            /// No Error
            /// </summary>
            STATUS_ERR_OK = 1000,
            /// <summary>
            /// Empty Filter Name field
            /// </summary>
            [Description("Error 5001: One or more required fields are empty.")]
            STATUS_FILTER_CREATION_EMPTY_FIELD = 5001,
            /// <summary>
            /// Invalid Input for one or more required fields
            /// </summary>
            [Description("Error 5002: Invalid input for one or more required fields.")]
            STATUS_FILTER_INVALID_INPUT = 5002,
            /// <summary>
            /// Not all required fields filled in
            /// </summary>
            [Description("Error 5003: One or more required fields has not been completed.")]
            STATUS_FILTER_NO_SELECTION = 5003,
            /// <summary>
            /// Invalid cutoff frequency for lowpass filter
            /// </summary>
            [Description("Error 5004: The cutoff frequency must be greater than 1 Hz and not exceed 80% of the Nyquist frequency (i.e. half the sampling frequency).")]
            STATUS_FILTER_INVALID_CUTOFF_LOWPASS = 5004,
            /// <summary>
            /// Invalid cutoff frequency for highpass filter
            /// </summary>
            [Description("Error 5005: The cutoff frequency must be greater than 1 Hz.")]
            STATUS_FILTER_INVALID_CUTOFF_HIGHPASS = 5005,
            /// <summary>
            /// Invalid Passband Highpass Frequency
            /// </summary>
            [Description("Error 5006: The highpass cutoff frequency must be greater than 1 Hz.")]
            STATUS_FILTER_INVALID_BANDPASS_HIGH = 5006,
            /// <summary>
            /// Invalid Passband Lowpass Frequency
            /// </summary>
            [Description("Error 5007: The lowpass cutoff frequency must not exceed 80% of the Nyquist frequency (i.e. half the sampling frequency).")]
            STATUS_FILTER_INVALID_BANDPASS_LOW = 5007,
            /// <summary>
            /// Invalid Passband Bandwidth
            /// </summary>
            [Description("Error 5008: The bandwidth must not exceed 20% of the center frequency.")]
            STATUS_FILTER_INVALID_BANDPASS_BANDWIDTH = 5008,
            /// <summary>
            /// Invalid Stopband Lowpass Frequency
            /// </summary>
            [Description("Error 5009: The lowpass stopband cutoff frequency must be greater than 1 Hz.")]
            STATUS_FILTER_INVALID_BANDSTOP_LOW = 5009,
            /// <summary>
            /// Invalid Passband Highpass Frequency
            /// </summary>
            [Description("Error 5010: The highpass stopband cutoff frequency must not exceed 80% of the Nyquist frequency (i.e. half the sampling frequency).")]
            STATUS_FILTER_INVALID_BANDSTOP_HIGH = 5010,
            /// <summary>
            /// Invalid Stopband Bandwidth
            /// </summary>
            [Description("Error 5011: The bandwidth must be greater than 1 Hz and must not exceed 20% of the center frequency.")]
            STATUS_FILTER_INVALID_BANDSTOP_BANDWIDTH = 5011,
            /// <summary>
            /// Error with Chebyshev Passband Ripple
            /// </summary>
            [Description("Error 5012: The passband ripple must be less than 2 dB.")]
            STATUS_FILTER_INVALID_PASSBAND_RIPPLE = 5012,
            /// <summary>
            /// Error with Chebyshev Stopband Attenuation
            /// </summary>
            [Description("Error 5013: The stopband attenuation must be greater than 4 dB.")]
            STATUS_FILTER_INVALID_STOPBAND_ATTENUATION = 5013,
            /// <summary>
            /// The filter name is already being used.
            /// </summary>
            [Description("Error 5014: A filter with this name already exists.")]
            STATUS_FILTER_IDENTICAL_NAME = 5014,
            /// <summary>
            /// The filter name was invalid - must contain only letter, numbers and underscores.
            /// </summary>
            [Description("Error 5015: Filter name is invalid. Filter names can contain only letters, numbers and underscores.")]
            STATUS_FILTER_INVALID_FILTER_NAME = 5015,
            /// <summary>
            /// The DSPFilters dll was not found.
            /// </summary>
            [Description("Error 5016 DSPFilters.Dll was not found. Ensure a copy of the DSPFilters dll is in the same folder as the executable.")]
            STATUS_FILTER_DSPDLL_NOT_FOUND = 5016
        }

        /// <summary>
        /// Gets a description of the error message - looks at the description attribute.
        /// </summary>
        /// <param name="errorType">The error type enum (must have a description attribute for it too)</param>
        /// <returns>The description of this enum.</returns>
        private static string GetDescription(object errorType)
        {
            // Reflection finds the enum field by its name, so only defined enum members work;
            // GetField returns null for combined or undefined values.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])errorType.GetType().GetField(errorType.ToString()).
                GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member without a Description, such as STATUS_ERR_OK, falls back to its name.
            return attributes.Length > 0 ? attributes[0].Description : errorType.ToString();
        }

        /// <summary>
        /// Prints an error message.
        /// </summary>
        /// <param name="errorType">The error.</param>
        public static void PrintErrorMessage(ErrorCodes errorType)
        {
            // The box is modal and blocks the calling UI thread until it is dismissed.
            MessageBox.Show(GetDescription(errorType), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}

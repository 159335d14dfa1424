/*
 * Butterworth filter design backed by DSPFilters.dll and laid out like the other filter types.
 * GetCoefficients computes the filter's coefficients natively, and GetFrequencyResponse computes a
 * response curve into arrays the caller provides.
 */
using System.Runtime.InteropServices;

namespace FileViewer.Filters
{
    public class Butterworth : Filter
    {
        /// <summary>
        /// FilterPassType is passed as its integer value, so the enum's numbering must agree with
        /// what the native library expects.
        /// </summary>
        [DllImport("DSPFilters.dll", EntryPoint = "ButterWorth")]
        private static extern void ButterWorth(int filterType, int order, double sampleRate, double cutoffFrequency, 
            double centreFrequency, double bandWidth, double[] coefficients, int numberOfCascades, int numberOfCoeffs);

        [DllImport("DSPFilters.dll", EntryPoint = "ButterWorthFrequencyResponse")]
        private static extern void ButterWorthFrequencyResponse(int filterType, int order, double sampleRate,
            double cutoffFrequency, double centreFrequency, double bandWidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);

        /// <summary>
        /// Every argument but the name has a default, so the filter can be built from a name alone;
        /// the base then receives a zero sample rate, a zero order and a null cutoff.
        /// </summary>
        public Butterworth(string filterName, double sampleRate = 0, int order = 0, FilterCutoff filterCutoff = null)
            : base(filterName, sampleRate, order, filterCutoff)
        { }
        
        internal override void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues)
        {
            // get the frequency response for this filter so that a plot of the design can be generated
            ButterWorthFrequencyResponse((int)FilterPassType, Order, SampleRate, tempCutoffFrequency, CenterFrequency, tempBandwidth, 
                numPixelsWidth, frequencyResponse, xLogValues);
        }

        internal override void GetCoefficients()
        {
            // because of rounding errors we have to shift the -3dB frequency to lower frequencies
            // prior to calculating the coefficients        
            if (FilterPassType == FilterPassType.HighPass || FilterPassType == FilterPassType.LowPass)
                CorrectCutoffFrequency();

            // This runs after any cutoff correction above, so the native routine sees the adjusted
            // CutoffFrequency.
            ButterWorth((int)FilterPassType, Order, SampleRate, CutoffFrequency, CenterFrequency, Bandwidth, 
                Coefficients, NumberOfCascades, numberOfCoefficients);
        }        
    }
}

/*
 * Bessel filter design that forwards its settings to native routines in DSPFilters.dll.
 * GetCoefficients fills the inherited Coefficients array, and GetFrequencyResponse fills arrays
 * the caller supplies for plotting.
 */
using System.Runtime.InteropServices;

namespace FileViewer.Filters
{
    public class Bessel1 : Filter
    {
        /// <summary>
        /// The native routine writes into coefficients; a double[] is blittable, so the runtime
        /// passes it in place and the writes land in the managed array.
        /// </summary>
        [DllImport("DSPFilters.dll", EntryPoint = "Bessel")]
        private static extern void Bessel(int filterPassType, int order, double sampleRate, double cutoffFrequency, 
            double centreFrequency, double bandWidth, double[] coefficients, int numberOfCascades, int numberOfCoeffs);

        [DllImport("DSPFilters.dll", EntryPoint = "BesselFrequencyResponse")]
        internal static extern void BesselFrequencyResponse(int filterType, int order, double sampleRate,
            double cutoffFrequency, double centreFrequency, double bandWidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);

        public Bessel1(string filterName, double sampleRate, int order, FilterCutoff filterCutoff) : base(filterName, sampleRate, order, filterCutoff) { }

        internal override void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues)
        {
            // Uses the temporary cutoff and bandwidth passed in rather than the stored ones, so a
            // response can be computed for trial values; the centre frequency still comes from the
            // filter.
            BesselFrequencyResponse((int)FilterPassType, Order, SampleRate, tempCutoffFrequency, CenterFrequency, tempBandwidth, 
                numPixelsWidth, frequencyResponse, xLogValues);
        }

        internal override void GetCoefficients()
        {
            // because of rounding errors we have to shift the -3dB frequency to lower frequencies
            // prior to calculating the coefficients
            if (FilterPassType == FilterPassType.HighPass || FilterPassType == FilterPassType.LowPass)
                CorrectCutoffFrequency();

            Bessel((int)FilterPassType, Order, SampleRate, CutoffFrequency, CenterFrequency, Bandwidth, Coefficients, 
                NumberOfCascades, numberOfCoefficients);
        }
    }
}

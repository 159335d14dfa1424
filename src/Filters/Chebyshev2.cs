/*
 * Chebyshev type II filter design that carries a stop-band attenuation in dB. It hands this, with
 * the shared filter settings, to the ChebyshevII routines in DSPFilters.dll, both for the
 * coefficients and for a plotted response.
 */
using System.Runtime.InteropServices;

namespace FileViewer.Filters
{
    public class Chebyshev2 : Filter
    {
        /// <summary>
        /// Fixed at construction; both native calls read it, and the filter display shows it.
        /// </summary>
        public double StopBandAttenuationDb { get; private set; }

        [DllImport("DSPFilters.dll", EntryPoint = "ChebyshevII")]
        private static extern void ChebyshevII(int filterPassType, int order, double sampleRate, double cutoffFrequency, 
            double centreFrequency, double bandWidth, double stopBandAttenuationDb, double[] coefficients, int numberOfCascades, int numberOfCoeffs);

        [DllImport("DSPFilters.dll", EntryPoint = "ChebyshevIIFrequencyResponse")]
        internal static extern void ChebyshevIIFrequencyResponse(int filterType, int order, double sampleRate,
            double cutoffFrequency, double centreFrequency, double bandWidth, double stopBandAttenuationDb, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);

        /// <summary>
        /// The attenuation comes first, ahead of the arguments the base constructor takes.
        /// </summary>
        public Chebyshev2(double stopBandAttenuationDb, string filterName, double sampleRate, int order, FilterCutoff filterCutoff) :
            base(filterName, sampleRate, order, filterCutoff)
        {
            StopBandAttenuationDb = stopBandAttenuationDb;
        }

        internal override void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues)
        {
            // The temporary cutoff and bandwidth let a response be drawn for trial values without
            // altering the filter's own settings.
            ChebyshevIIFrequencyResponse((int)FilterPassType, Order, SampleRate, tempCutoffFrequency, CenterFrequency, 
                tempBandwidth, StopBandAttenuationDb, numPixelsWidth, frequencyResponse, xLogValues);
        }

        /// <summary>
        /// The stored CutoffFrequency is sent unadjusted, because no cutoff correction is applied
        /// before this call.
        /// </summary>
        internal override void GetCoefficients()
        {
            ChebyshevII((int)FilterPassType, Order, SampleRate, CutoffFrequency, CenterFrequency, 
                Bandwidth, StopBandAttenuationDb, Coefficients, NumberOfCascades, numberOfCoefficients);
        }
    }
}

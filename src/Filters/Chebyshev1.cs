using System.Runtime.InteropServices;

namespace FileViewer.Filters
{
    public class Chebyshev1 : Filter
    {
        public double PassBandRipple { get; private set; }

        [DllImport("DSPFilters.dll", EntryPoint = "ChebyshevI")]
        private static extern void ChebyshevI(int filterType, int order, double sampleRate, double cutoffFrequency, 
            double centreFrequency, double bandWidth, double rippleDb, double[] coefficients, int numberOfCascades, int numberOfCoeffs);

        /// <summary>
        /// Declared internal, so other code in the assembly can compute a ChebyshevI response
        /// directly, without an instance.
        /// </summary>
        [DllImport("DSPFilters.dll", EntryPoint = "ChebyshevIFrequencyResponse")]
        internal static extern void ChebyshevIFrequencyResponse(int filterType, int order, double sampleRate,
            double cutoffFrequency, double centreFrequency, double bandWidth, double rippleDb, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);

        /// <summary>
        /// The ripple comes first, ahead of the arguments shared with the base constructor.
        /// </summary>
        public Chebyshev1(double passBandRipple, string filterName, double sampleRate, int order, FilterCutoff filterCutoff) :
            base(filterName, sampleRate, order, filterCutoff)
        {
            PassBandRipple = passBandRipple;
        }

        internal override void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues)
        {
            // get the frequency response for this filter so that a plot of the design can be generated
            ChebyshevIFrequencyResponse((int)FilterPassType, Order, SampleRate, tempCutoffFrequency, CenterFrequency, 
                tempBandwidth, PassBandRipple, numPixelsWidth, frequencyResponse, xLogValues);
        }

        /// <summary>
        /// No cutoff correction is made here, unlike the Bessel, Butterworth and elliptic designs,
        /// so the stored CutoffFrequency reaches the native routine unchanged.
        /// </summary>
        internal override void GetCoefficients()
        {
            ChebyshevI((int)FilterPassType, Order, SampleRate, CutoffFrequency, CenterFrequency, Bandwidth, PassBandRipple, 
                Coefficients, NumberOfCascades, numberOfCoefficients);
        }
    }
}

/*
 * Elliptic filter design with two extra settings, pass-band ripple and roll-off, which go to the
 * Elliptic routines of DSPFilters.dll in that order after the bandwidth. High-pass and low-pass
 * designs get their cutoff corrected before the coefficients are computed.
 */
using System.Runtime.InteropServices;

namespace FileViewer.Filters
{
    public class Elliptic1 : Filter
    {
        public double PassBandRipple { get; private set; }
        /// <summary>
        /// Fixed at construction, and shown by the filter display with a dB label.
        /// </summary>
        public double RollOff { get; private set; }

        [DllImport("DSPFilters.dll", EntryPoint = "Elliptic")]
        private static extern void Elliptic(int filterPassType, int order, double sampleRate, double cutoffFrequency, 
            double centreFrequency, double bandWidth, double rippleDb, double rollOff, double[] coefficients, int numberOfCascades, int numberOfCoeffs);

        [DllImport("DSPFilters.dll", EntryPoint = "EllipticFrequencyResponse")]
        internal static extern void EllipticFrequencyResponse(int filterType, int order, double sampleRate,
            double cutoffFrequency, double centreFrequency, double bandWidth, double rippleDb, double rollOff, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);

        /// <summary>
        /// Note the parameter order: roll-off comes before ripple here, while the native calls take
        /// ripple first, so swapping the arguments at a call site would silently exchange the two
        /// values.
        /// </summary>
        public Elliptic1(double rollOff, double passBandRipple, string filterName, double sampleRate, int order, FilterCutoff filterCutoff) : 
            base(filterName, sampleRate, order, filterCutoff)
        {
            PassBandRipple = passBandRipple;
            RollOff = rollOff;
        }

        internal override void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues)
        {
            EllipticFrequencyResponse((int)FilterPassType, Order, SampleRate, tempCutoffFrequency, CenterFrequency, 
                tempBandwidth, PassBandRipple, RollOff, numPixelsWidth, frequencyResponse, xLogValues);
        }

        internal override void GetCoefficients()
        {
            // because of rounding errors we have to shift the -3dB frequency to lower frequencies
            // prior to calculating the coefficients
            if (FilterPassType == FilterPassType.HighPass || FilterPassType == FilterPassType.LowPass)
                CorrectCutoffFrequency();

            // Band designs reach this call with the cutoff as stored, since the correction runs
            // only for high-pass and low-pass.
            Elliptic((int)FilterPassType, Order, SampleRate, CutoffFrequency, CenterFrequency, Bandwidth, PassBandRipple, 
                RollOff, Coefficients, NumberOfCascades, numberOfCoefficients);
        }
    }
}

/*
 * Describes where a filter acts. One subclass holds a centre frequency and bandwidth, the other a
 * single cutoff, and each decides how many cascades a given order needs; the pass type lives in
 * the shared base.
 */
using System;

namespace FileViewer.Filters
{
    public abstract class FilterCutoff
    {
        public FilterPassType FilterPassType { get; private set; }

        public FilterCutoff(FilterPassType filterPassType) { this.FilterPassType = filterPassType; }

        public abstract int GetNumberOfCascades(int order);
    }

    public class FilterBandType : FilterCutoff
    {
        public double CenterFrequency { get; private set; }
        public double Bandwidth { get; private set; }

        public FilterBandType(double centerFrequency, double bandwidth, FilterPassType filterPassType) : base (filterPassType)
        {
            CenterFrequency = centerFrequency;
            Bandwidth = bandwidth;
        }

        /// <summary>
        /// One cascade per order; for example, order 4 gives 4.
        /// </summary>
        public override int GetNumberOfCascades(int order) { return order; }
    }

    public class FilterHighLowPass : FilterCutoff
    {
        public double CutoffFrequency { get; private set; }

        public FilterHighLowPass(double cutoffFrequency, FilterPassType filterPassType) : base (filterPassType)
        {
            CutoffFrequency = cutoffFrequency;
        }

        /// <summary>
        /// Rounds half the order up: order 5 gives ceil(2.5) = 3, and order 4 gives 2.
        /// </summary>
        public override int GetNumberOfCascades(int order) { return (int)Math.Ceiling(order/2.0); }
    }
}

/*
 * Declares the available filters, the sampling frequency, and passband ripple and stopband
 * attenuation limits.
 */
using System.Collections.Generic;
using FileViewer.Filters;

namespace FileViewer.Models
{
    public interface IFilterModel
    {
        List<Filter> FiltersAvailable { get; }
        float Frequency { get; }
        double MaximumPassbandRipple { get; }
        double MinimumStopBandAttenuationDb { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using FileViewer.Filters;
using FileViewer.FilterClasses;
using FileViewer.Models;

using static FileViewer.Constants.ConstantValues.Filters; 
using FileViewer.Views.SettingsForms; 

namespace FileViewer.Presenters
{
    /// <summary>
    /// Builds a one-second unit step, filters it and shows the input, the response and the end of
    /// ringing in a modal preview; all work happens in the constructor.
    /// </summary>
    class FilterPlotPresenter
    {

        public FilterPlotPresenter(IFilterModel filterModel, Filter filter)
        {
            double[] stepInput = CreateInputSignal((float)filter.SampleRate);
            List<float> filteredStepResponse;
            IntelFilters intelSampleFilter = new IntelFilters();
            intelSampleFilter.SetUpIntelFilter(filter.Coefficients, filter.NumberOfCascades);
            filteredStepResponse = intelSampleFilter.ImplementFilter(
                stepInput.ToList().ConvertAll(x => (float) x).ToArray()).ToList();
            // The filter is disposed as soon as the response is computed, since it is only needed
            // for this one run.
            intelSampleFilter.Dispose();

            // The float response is widened back to double because both the ringing search and the
            // preview take double arrays.
            int endOfRinging = FindEndOfRinging(filteredStepResponse.ToList().ConvertAll(x => (double)x).ToArray(),
                filter);
            FilterPlotPreview filterPreview =
                new FilterPlotPreview(filter, stepInput, filteredStepResponse.ToList().ConvertAll(x => (double) x).ToArray(),
                    endOfRinging);
            // ShowDialog blocks until the preview closes, so the preview is disposed only after
            // the user is done with it.
            filterPreview.ShowDialog();
            filterPreview.Dispose();
        }

        /// <summary>
        /// Creates step input function where step value is 1 and step is at 1 ms
        /// </summary>
        /// <param name="samplingFrequency"> frequency in Hz for sampling data</param>
        /// <returns>step function with single value lists of doubles as input form</returns>
        private double[] CreateInputSignal(float samplingFrequency)
        {
            // One second of samples: at 30000 Hz the signal has 30000 points.
            var lengthOfSignal = (int) samplingFrequency;
            // Integer division: at 30000 Hz the step starts at sample 30, and below 1000 Hz it
            // becomes 0, so the step starts at the first sample.
            var stepTime = (int) samplingFrequency / 1000; //1 ms
            var stepInput = new double[lengthOfSignal];
            for (int i = 0; i < lengthOfSignal; i++)
            {
                if (i >= stepTime)
                {
                    stepInput[i] = 1;
                }
            }

            return stepInput;
        }

        /// <summary>
        /// Compares the step response of filter to the pass band threshold and if the value is within that
        /// bound the end of ringing is considered a successful point for HIR. . 
        /// </summary>
        /// <param name="filteredStepResponse"> Filtered step response of data</param>
        /// <param name="filterToDisplay">Filter object created by the user to apply to the data</param>
        /// <returns>End point of ringing rounded up the nearest millisecond</returns>
        private int FindEndOfRinging(double[] filteredStepResponse, Filter filterToDisplay)
        {
            var numberOfSamples = filteredStepResponse.Length;
            double lastValueGreaterThanError;
            // Tolerance on the normalised step response; any sample further than this from the
            // settled value counts as ringing.
            var errorValue = 0.002f;
            switch (filterToDisplay.FilterPassType)
            {
                case FilterPassType.LowPass:
                case FilterPassType.BandStop:

                    // The cast is to Chebyshev1 even when the filter is Elliptic1, so this branch
                    // relies on that cast succeeding for both types.
                    if (filterToDisplay is Chebyshev1 || filterToDisplay is Elliptic1)
                    {
                        var passBandRipple = ((Chebyshev1) filterToDisplay).PassBandRipple;
                        // Settled level is the lower edge of the pass-band ripple; for example, 1
                        // dB ripple gives 10^(-1/20), about 0.891.
                        lastValueGreaterThanError = Math.Pow(10, (-1 * passBandRipple) / 20);
                    }
                    else
                        lastValueGreaterThanError = 1;

                    // Scanning backwards finds the last sample that is still outside the
                    // tolerance, which is where ringing ends.
                    for (var j = numberOfSamples - 1; j >= 0; j--)
                    {
                        if (Math.Abs(filteredStepResponse[j] - lastValueGreaterThanError) > errorValue)
                        {
                            // Rounds the sample index up to a whole millisecond, expressed in
                            // samples; at 30000 Hz index 45 becomes ceil(1.5)*30 = 60.
                            return (int) (Math.Ceiling((j / (filterToDisplay.SampleRate / 1000))) *
                                          (filterToDisplay.SampleRate / 1000));
                        }
                    }
                    break;

                case FilterPassType.HighPass:
                case FilterPassType.BandPass:

                    if (filterToDisplay is Chebyshev2)
                    {
                        var stopBandAttenuationDb = ((Chebyshev2) filterToDisplay).StopBandAttenuationDb;
                        // The step settles near the stop-band floor; for example, 40 dB
                        // attenuation gives 10^(-2) = 0.01.
                        lastValueGreaterThanError = Math.Pow(10, -stopBandAttenuationDb / 20);
                    }
                    else
                        lastValueGreaterThanError = 0;

                    for (var j = numberOfSamples - 1; j >= 0; j--)
                    {
                        if (Math.Abs(filteredStepResponse[j] - lastValueGreaterThanError) > errorValue)
                        {
                            return (int)(Math.Ceiling((j / (filterToDisplay.SampleRate / 1000))) *
                                          (filterToDisplay.SampleRate / 1000));
                        }
                    }
                    break;
            }

            // Reached when every sample is within tolerance, or for a pass type not listed; the
            // whole signal length is returned.
            return numberOfSamples;
        }
    }
}

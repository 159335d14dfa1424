/*
 * Checks the filters' designed responses and their effect on sine waves run through FilterModel at
 * 16000 Hz. GainDb reads one point of a filter's frequency response, in dB. Amplitude takes the
 * peak of the last half of a filtered signal, after the filter has settled, so a passed tone
 * measures near 1 and a stopped one near 0. ApplyIntelFilters runs the signal through the model's
 * FiltersToApply, which the tests replace to try another chain or order.
 */
using System;
using System.Linq;
using FileViewer.Filters;
using FileViewer.Models;
using Xunit;

namespace FileViewer.Tests
{
    public class FilterTests
    {
        private const float SampleRate = 16000;

        private static double GainDb(Filter filter, double frequency)
        {
            var response = new double[1];
            filter.GetFrequencyResponse(filter.CutoffFrequency, filter.Bandwidth, 1, response, new[] { frequency });
            return response[0];
        }

        /// <summary>
        /// Skipping the first half drops the start-up transient: of 8000 samples the last 4000 are
        /// kept, a quarter second at 16000 Hz.
        /// </summary>
        private static double Amplitude(double[] signal) => signal.Skip(signal.Length / 2).Max(Math.Abs);

        /// <summary>
        /// 8000 samples of a unit-amplitude sine, half a second at the sample rate.
        /// </summary>
        private static double[] Sine(double frequency) =>
            Enumerable.Range(0, 8000).Select(i => Math.Sin(2 * Math.PI * frequency * i / SampleRate)).ToArray();

        [Fact]
        public void PresetLowAndHighPassHaveMinus3DbAtTheCutoffAndFilterAChain()
        {
            var lowPass = new Butterworth("DefaultLowPass", SampleRate, 6, new FilterHighLowPass(1000, FilterPassType.LowPass));
            var highPass = new Butterworth("DefaultHighPass", SampleRate, 4, new FilterHighLowPass(100, FilterPassType.HighPass));
            var model = new FilterModel(new Filter[] { lowPass }, new Filter[] { lowPass, highPass }, SampleRate);

            // Each Butterworth is about 3 dB down at its cutoff and flat a decade into its pass
            // band.
            Assert.InRange(GainDb(lowPass, 1000), -3.5, -2.5);
            Assert.InRange(GainDb(lowPass, 100), -0.2, 0.2);
            Assert.InRange(GainDb(highPass, 100), -3.5, -2.5);
            Assert.InRange(GainDb(highPass, 2000), -0.2, 0.2);

            Assert.InRange(Amplitude(model.ApplyIntelFilters(Sine(300))), 0.95, 1.05);
            Assert.True(Amplitude(model.ApplyIntelFilters(Sine(5000))) < 0.01);

            // With the order reversed, the chain must still pass 300 Hz and stop 10 Hz, a decade
            // below the high-pass cutoff.
            model.FiltersToApply = new Filter[] { highPass, lowPass };
            Assert.InRange(Amplitude(model.ApplyIntelFilters(Sine(300))), 0.95, 1.05);
            Assert.True(Amplitude(model.ApplyIntelFilters(Sine(10))) < 0.05);
        }

        [Fact]
        public void BandFiltersPassOrStopTheirBand()
        {
            var bandPass = new Chebyshev1(0.5, "BandPass", SampleRate, 4, new FilterBandType(1000, 200, FilterPassType.BandPass));
            var bandStop = new Bessel1("BandStop", SampleRate, 4, new FilterBandType(1000, 200, FilterPassType.BandStop));
            bandPass.GetCoefficients();
            bandStop.GetCoefficients();
            var model = new FilterModel(new Filter[] { bandPass }, new Filter[] { bandPass, bandStop }, SampleRate);

            // The band pass is centred on 1000 Hz with a 200 Hz bandwidth; the lower bound of 0.85
            // leaves room for the Chebyshev I's 0.5 dB ripple, about 0.944.
            Assert.InRange(Amplitude(model.ApplyIntelFilters(Sine(1000))), 0.85, 1.05);
            Assert.True(Amplitude(model.ApplyIntelFilters(Sine(3000))) < 0.05);

            model.FiltersToApply = new Filter[] { bandStop };
            // The band stop is given alone, so only it shapes the 1000 Hz tone.
            Assert.True(Amplitude(model.ApplyIntelFilters(Sine(1000))) < 0.2);
            Assert.InRange(Amplitude(model.ApplyIntelFilters(Sine(4000))), 0.9, 1.05);
        }
    }
}

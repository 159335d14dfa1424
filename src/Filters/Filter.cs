using System;
using FileViewer.Models;

namespace FileViewer.Filters
{
    public abstract class Filter
    {
        /// <summary>
        /// Filter name.
        /// </summary>
        public readonly string FilterName;


        /// <summary>
        /// Filter's order.
        /// </summary>
        public int Order { get; set; }


        /// <summary>
        /// Sample rate of the data.
        /// </summary>
        public double SampleRate { get; set; }


        /// <summary>
        /// Fixed length of coefficients.
        /// </summary>
        public int numberOfCoefficients
        {
            get
            {
                // Each cascade stage stores six coefficients, so Coefficients holds
                // NumberOfCascades * 6 values.
                return 6;
            }
        }


        /// <summary>
        /// Number of cascades of filters in the filter design.
        /// </summary>
        public int NumberOfCascades
        {
            get;
            set;
        }

        /// <summary>
        /// Type of filter.
        /// </summary>
        /// <returns>FilterPassType.</returns>
        public FilterPassType FilterPassType { get; set; }

        /// <summary>
        /// The family of this filter, as FilterType names it.
        /// </summary>
        public FilterType Type => this is Butterworth ? FilterType.Butterworth : this is Chebyshev1 ? FilterType.ChebyshevI :
            this is Chebyshev2 ? FilterType.ChebyshevII : this is Elliptic1 ? FilterType.Elliptic : FilterType.Bessel;

        /// <summary>
        /// String path to the relevant dll.
        /// </summary>
        public const string filterDll = "DSPFilters.dll";


        /// <summary>
        /// Coefficients for the filter design.
        /// </summary>
        public double[] Coefficients { get; set; }


        /// <summary>
        /// Cutoff frequency for design adjusted to get the correct results.
        /// </summary>
        /// <returns>Double.</returns>
        public double CutoffFrequency { get; set; }

        /// <summary>
        /// Center frequency for design adjusted to get the correct results.
        /// </summary>
        public double CenterFrequency { get; set; }

        /// <summary>
        /// Bandwidth for design adjusted to get the correct results.
        /// </summary>
        public double Bandwidth { get; set; }

        /// <summary>
        /// Cutoff frequency as requested by the user.
        /// </summary>
        public double UserRequestedCutoffFrequency { get; private set; }

        /// <summary>
        /// Bandwidth as requested by the user.
        /// </summary>
        public double UserRequestedBandwidth { get; private set; }

        /// <summary>
        /// Center frequency as requested by the user.
        /// </summary>
        public double UserRequestedCenterFrequency { get; private set; }

        /// <summary>
        /// Constructor for the abstract Filter class. Without a filter cutoff there is no filtering.
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="sampleRate"></param>
        /// <param name="order"></param>
        /// <param name="filterCutoff"></param>
        public Filter(string filterName, double sampleRate = 0, int order = 0, FilterCutoff filterCutoff = null)
        {
            FilterName = filterName;

            // A filter with no cutoff keeps Order, SampleRate, NumberOfCascades and Coefficients
            // at their defaults.
            if (filterCutoff != null)
            {

                Order = order;
                SampleRate = sampleRate;


                // Separate Constructors based on FilterPassType

                FilterPassType = filterCutoff.FilterPassType;
                switch (FilterPassType)
                {
                    case FilterPassType.LowPass:
                    case FilterPassType.HighPass:

                        // Set HighLow Frequency Inputs
                        UserRequestedCenterFrequency = 0;
                        CenterFrequency = 0;
                        UserRequestedBandwidth = 0;
                        Bandwidth = 0;

                        // Each pass type must be paired with its matching cutoff subclass, or this
                        // cast throws.
                        UserRequestedCutoffFrequency = ((FilterHighLowPass)filterCutoff).CutoffFrequency;
                        CutoffFrequency = UserRequestedCutoffFrequency;

                        break;
                    case FilterPassType.BandPass:
                    case FilterPassType.BandStop:

                        // Set Band Frequency Inputs

                        UserRequestedCenterFrequency = ((FilterBandType)filterCutoff).CenterFrequency;
                        CenterFrequency = UserRequestedCenterFrequency;

                        UserRequestedBandwidth = ((FilterBandType)filterCutoff).Bandwidth;
                        Bandwidth = UserRequestedBandwidth;

                        UserRequestedCutoffFrequency = 0;
                        CutoffFrequency = 0;
                        break;
                    default:
                        break;
                }

                // The cascade count must be known before the coefficients are allocated.
                NumberOfCascades = filterCutoff.GetNumberOfCascades(order);


                AllocateCoefficientArray();

            }
        }

        /// <summary>
        /// Assigns heap space for the coefficient array.
        /// </summary>
        protected void AllocateCoefficientArray()
        {
            Coefficients = new double[NumberOfCascades * numberOfCoefficients];
        }

        /// <summary>
        /// Updates the design of the cutoff frequency to ensure that a filter is being
        /// properly enacted in the graph.
        /// </summary>
        public void CorrectCutoffFrequency()
        {
            // Bandpass and bandstop filters are trivial to correct by eye.

            if (FilterPassType == FilterPassType.BandPass || FilterPassType == FilterPassType.BandStop)
                return;

            double minFrequency = 1;// 1Hz

            double maxFrequency = SetMaxFrequency();

            double logMinFrequency = Math.Log10(minFrequency);
            double logMaxFrequency = Math.Log10(maxFrequency);

            double startingLogMinFrequency = logMinFrequency;
            // Both searches start at the midpoint in log scale. Example: 30000 Hz gives max 12000
            // Hz, about 4.08 in log10, so the start is about 2.04, near 110 Hz.
            double startingLogFrequency = logMinFrequency + ((logMaxFrequency - logMinFrequency) / 2.0);


            double innerTargetGainDB = -3.0;
            bool outerGuessConverged = false;
            bool innerGuessConverged = false;

            // Protection constants to make the loop adhere to requirements.

            int outerIterationCounter = 0;
            int maxOuterIterations = 15;

            int innerIterationCounter = 0;
            int maxInnerIterations = 15;

            // 1% relative change between guesses counts as converged.
            double allowableErrorBetweenFrequencies = 0.01f;// the epsilon for the answer

            double cutoffFrequency = Math.Pow(10, startingLogFrequency);
            double cascadedCutoffFreq = 0;

            do
            {
                double[] frequenciesToFind;
                double guessLogFreq = logMinFrequency + ((logMaxFrequency - logMinFrequency) / 2);
                double previousLogFreq = logMinFrequency;

                do
                {
                    // Guess the inner log frequency in decibels.
                    innerIterationCounter = 0;

                    frequenciesToFind = new double[1] { Math.Pow(10, guessLogFreq) };
                    // The second argument, cascadedCutoffFreq, is always zero in this method.
                    double[] decibelsAttenuated = GetFilterResponse(cutoffFrequency, cascadedCutoffFreq, frequenciesToFind);

                    // Update guess frequency.

                    FrequencyGuessStatus statusInnerGuess = CheckInnerGuessStatus(decibelsAttenuated[0], innerTargetGainDB);

                    // Bisection in log space toward the frequency where the response is -3 dB.
                    UpdateLogFrequency(statusInnerGuess, ref guessLogFreq, ref previousLogFreq, ref innerGuessConverged);

                    // Annihilates the inner loop correctly by saying that
                    // if the the guess is within a certain distance, render the
                    // algorithm converged and stop its process immediately.

                    double currentFreq = Math.Pow(10, guessLogFreq);

                    if (Math.Abs(frequenciesToFind[0] - currentFreq) / frequenciesToFind[0] < allowableErrorBetweenFrequencies)
                        innerGuessConverged = true;

                    innerIterationCounter++;
                } while (innerIterationCounter <= maxInnerIterations && innerGuessConverged == false);

                if (innerGuessConverged == false)
                {
                    CutoffFrequency = UserRequestedCutoffFrequency;
                    Bandwidth = UserRequestedBandwidth;
                }

                // Compares the measured -3 dB frequency with the user's cutoff and moves the
                // design cutoff.
                FrequencyGuessStatus outerGuess = CheckOuterGuessStatus(frequenciesToFind[0]);


                UpdateLogFrequency(outerGuess, ref startingLogFrequency, ref startingLogMinFrequency, ref outerGuessConverged);

                if (outerGuess != FrequencyGuessStatus.Good)
                {
                    switch (outerGuess)
                    {
                        case FrequencyGuessStatus.TooHigh:
                        case FrequencyGuessStatus.TooLow:
                            // Forces a new inner search for the next design cutoff.
                            innerGuessConverged = false;
                            break;
                    }
                    // Annihilates the outer loop correctly by saying that
                    // if the the guess is within a certain distance, render the
                    // algorithm converged and stop its process immediately.
                    double currentFreqOuter = Math.Pow(10, startingLogFrequency);

                    if (Math.Abs(cutoffFrequency - currentFreqOuter) / cutoffFrequency < allowableErrorBetweenFrequencies)
                        outerGuessConverged = true;

                    // The next pass designs with the new cutoff.
                    cutoffFrequency = currentFreqOuter;
                    outerIterationCounter++;
                    if (outerIterationCounter > maxOuterIterations)
                    {


                        // After too many outer passes the user's values are written back. The
                        // break then reaches the final assignment below, which uses the last
                        // guess.
                        CutoffFrequency = UserRequestedCutoffFrequency;
                        Bandwidth = UserRequestedBandwidth;
                        break;
                    }
                }
            } while (outerGuessConverged == false);

            CutoffFrequency = cutoffFrequency;
        }

        private double SetMaxFrequency()
        {
            double maxFrequency;
            switch (FilterPassType)
            {
                case FilterPassType.LowPass:
                    maxFrequency = SampleRate / 2.0f * FilterModel.MaximumPercentOfNyquist;
                    break;
                case FilterPassType.HighPass:
                    // The high-pass limit is one hertz below the low-pass limit.
                    maxFrequency = (SampleRate / 2.0f * FilterModel.MaximumPercentOfNyquist) - 1;
                    break;
                default:
                    maxFrequency = SampleRate / 2.0f * FilterModel.MaximumPercentOfNyquist;
                    break;
            }
            return maxFrequency;
        }

        /// <summary>
        /// Supports the CorrectCutoffFrequency method. Updates frequency by binary space
        /// partitioning and tells the algorithm whether to halve or not.
        /// </summary>
        /// <param name="frequencyGuessStatus"></param>
        /// <param name="logFrequency"></param>
        /// <param name="previousLogFrequency"></param>
        /// <param name="converged"></param>
        private void UpdateLogFrequency(FrequencyGuessStatus frequencyGuessStatus, ref double logFrequency, ref double previousLogFrequency,
           ref bool converged)
        {
            switch (frequencyGuessStatus)
            {
                case FrequencyGuessStatus.Good:
                    converged = true;
                    break;
                case FrequencyGuessStatus.TooHigh:

                    // Halves the step between the last two guesses. Example: from 2.0, with the
                    // last guess at 0, TooHigh moves to 1.0.
                    double halfStepDown = Math.Abs(logFrequency - previousLogFrequency) / 2;
                    previousLogFrequency = logFrequency;
                    logFrequency = logFrequency - halfStepDown;
                    break;
                case FrequencyGuessStatus.TooLow:

                    double halfStepUp = Math.Abs(previousLogFrequency - logFrequency) / 2;
                    previousLogFrequency = logFrequency;
                    logFrequency = logFrequency + halfStepUp;
                    break;
                default:

                    converged = false;
                    break;
            }
        }

        /// <summary>
        /// Calls the export implementation of the DLL to find the right filter coefficients.
        /// </summary>
        internal abstract void GetCoefficients();


        /// <summary>
        /// Gets a single double since it uses interop to communicate with the DL directly.
        /// </summary>
        /// <param name="tempCutoffFrequency"></param>
        /// <param name="tempBandwidth"></param>
        /// <param name="frequenciesToInput"></param>
        /// <returns></returns>
        private double[] GetFilterResponse(double tempCutoffFrequency, double tempBandwidth, double[] frequenciesToInput)
        {

            // Asks for the response at one frequency only.
            int numPixelsWidth = 1;
            double[] frequencyResponse = new double[numPixelsWidth];

            GetFrequencyResponse(tempCutoffFrequency, tempBandwidth, numPixelsWidth, frequencyResponse, frequenciesToInput);

            return frequencyResponse;

        }


        /// <summary>
        /// Calls the equivalent frequency response in the DSPLL.
        /// </summary>
        /// <param name="tempCutoffFrequency"></param>
        /// <param name="tempBandwidth"></param>
        /// <param name="numPixelsWidth"></param>
        /// <param name="frequencyResponse"></param>
        /// <param name="xLogValues"></param>
        internal abstract void GetFrequencyResponse(double tempCutoffFrequency, double tempBandwidth, int numPixelsWidth, double[] frequencyResponse, double[] xLogValues);


        /// <summary>
        /// Sifts the algorithm by checking whether cutoff frequency response
        /// is appropriately tuned.
        /// </summary>
        /// <param name="inputFrequency"></param>
        private FrequencyGuessStatus CheckOuterGuessStatus(double inputFrequency)
        {
            FrequencyGuessStatus result;

            switch (FilterPassType)
            {
                case FilterPassType.LowPass:

                    if (inputFrequency < UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooLow;
                    else if (inputFrequency > UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooHigh;
                    else result = FrequencyGuessStatus.Good;
                    break;
                case FilterPassType.HighPass:

                    if (inputFrequency > UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooHigh;
                    else if (inputFrequency < UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooLow;
                    else result = FrequencyGuessStatus.Good;

                    break;
                default:

                    if (inputFrequency > UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooHigh;
                    else if (inputFrequency < UserRequestedCutoffFrequency)
                        result = FrequencyGuessStatus.TooLow;
                    else result = FrequencyGuessStatus.Good;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Simply computes the status of the guess.
        /// </summary>
        /// <param name="gaindB"></param>
        /// <param name="targetdBGain"></param>
        /// <returns></returns>
        private FrequencyGuessStatus CheckInnerGuessStatus(double gaindB, double targetdBGain)
        {

            FrequencyGuessStatus result;

            switch (FilterPassType)
            {
                case FilterPassType.LowPass:


                    // For a low-pass filter, gain below -3 dB means the probe frequency is past
                    // the cutoff, so the guess is too high.
                    if (gaindB < targetdBGain)
                        result = FrequencyGuessStatus.TooHigh;
                    else if (gaindB > targetdBGain)
                        result = FrequencyGuessStatus.TooLow;
                    else result = FrequencyGuessStatus.Good;
                    break;
                case FilterPassType.HighPass:

                    // For a high-pass filter the comparison is reversed, because gain rises with
                    // frequency.
                    if (gaindB > targetdBGain)
                        result = FrequencyGuessStatus.TooHigh;
                    else if (gaindB < targetdBGain)
                        result = FrequencyGuessStatus.TooLow;
                    else result = FrequencyGuessStatus.Good;
                    break;
                default:
                    if (gaindB < targetdBGain)
                        result = FrequencyGuessStatus.TooHigh;
                    else if (gaindB > targetdBGain)
                        result = FrequencyGuessStatus.TooLow;
                    else result = FrequencyGuessStatus.Good;
                    break;
            }
            return result;
        }
    }
}

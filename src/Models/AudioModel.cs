/*
 * Abstract base that turns raw 16-bit audio bytes into scaled samples, filters them through a
 * FilterModel, and converts the result back to bytes for playback. ProcessAudioData is the entry
 * point: it records IsSigned, Range, NumberOfFilterBufferPoints and ScaledData.
 * ConvertFilteredDataToByte, AmplifyAudio and the subclasses' re-filter handler all read those
 * values later, so ProcessAudioData must run before them. The constructor builds the FilterModel
 * with three presets and subscribes FilterModel_ApplyFilters, so applying a new filter selection
 * re-filters the stored ScaledData.
 */
using FileViewer.Filters;
using System;
using System.Linq;

namespace FileViewer.Models
{

    public abstract class AudioModel : IAudioModel, IFilterable
    {
        public float[] DataToPlot { get; set; }
        public float Frequency { get; set; }
        public int NumberOfNullPoints { get; set; }
        protected int NumberOfFilterBufferPoints { get; set; }
        public double[] ScaledData { get; set; }
        protected int Range { get; private set; }
        public FilterModel FilterModel { get; set; }
        private bool IsSigned { get; set; }
        /// <summary>
        /// Gain table indexed by magnification - 1, so AmplifyAudio accepts magnification 1 to 10
        /// only; a magnification of 3 selects a gain of 5.
        /// </summary>
        readonly System.Collections.Generic.IReadOnlyList<int> AmplifyingOptions = new[] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000 };
        public abstract event EventHandler OnUpdateFilteredData;

        /// <summary>
        /// Frequency is set before InitializeFilter because the low-pass preset cutoff is derived
        /// from it.
        /// </summary>
        protected AudioModel(float frequency)
        {
            Frequency = frequency;
            InitializeFilter();
        }

        protected abstract void FilterModel_ApplyFilters(object sender, EventArgs e);

        /// <summary>
        /// Convert the filtered data, a series of floats, to a stream of bytes,
        /// for playback by the audio manager.
        /// </summary>
        /// <returns>Stream of bytes</returns>
        public byte[] ConvertFilteredDataToByte()
        {
            // Floats are scaled back by Range - 1 and truncated to short. For signed 16-bit data
            // Range is 32767, so 0.5 becomes 0.5 * 32766 = 16383.
            short[] dataConvertedToShort = DataToPlot.Select(v => (short)(v * (this.Range - 1))).ToArray();
            byte[] convertedData = new byte[dataConvertedToShort.Length * sizeof(short)];
            Buffer.BlockCopy(dataConvertedToShort, 0, convertedData, 0, convertedData.Length);

            return convertedData;
        }

        /// <summary>
        /// Amplify the incoming audio.
        /// </summary>
        /// <param name="audioBytes">Incoming audio data.</param>
        /// <param name="magnification">Multiplication integer</param>
        /// <returns>Amplified audio byte array.</returns>
        public byte[] AmplifyAudio(byte[] audioBytes, int magnification)
        {
            byte[] amplifiedBytes = new byte[audioBytes.Length];

            // The table gain is only a starting value. The signed branch replaces it unless every
            // sample is zero, and the unsigned branch always replaces it.
            decimal amplifier = AmplifyingOptions[magnification - 1];

            if (IsSigned)
            {
                short[] convertedDataPoints = new short[audioBytes.Length / 2];
                Buffer.BlockCopy(audioBytes, 0, convertedDataPoints, 0, audioBytes.Length);

                // Peak magnitude; samples are widened to int before Math.Abs so that -32768 does
                // not overflow. With a peak of 1000 and magnification 5 the gain is 32767 / 1000 *
                // 0.5, about 16.4, which brings the peak to half of full scale.
                int max = Math.Max(Math.Abs((int)convertedDataPoints.Max()), Math.Abs((int)convertedDataPoints.Min()));
                if (max != 0)
                {
                    amplifier = (decimal)short.MaxValue / max * ((decimal)magnification / 10);
                }

                for (int i = 0; i < convertedDataPoints.Length; i++)
                {
                    convertedDataPoints[i] = (short)(convertedDataPoints[i] * amplifier);
                }
                Buffer.BlockCopy(convertedDataPoints, 0, amplifiedBytes, 0, amplifiedBytes.Length);
            }
            else
            {
                ushort[] convertedDataPoints = new ushort[audioBytes.Length / 2];
                Buffer.BlockCopy(audioBytes, 0, convertedDataPoints, 0, audioBytes.Length);

                // With a minimum of 0, the expression 0 - Min stays 0 and the headroom 65535 - Max
                // is chosen (unless Max is 65535). For example, Max 40000 gives a gain of 65535 /
                // 25535 * magnification / 10. With any nonzero minimum, 0 - Min wraps to a value
                // above the headroom, so abs falls back to 65535 and the gain is magnification /
                // 10.
                ushort abs = (ushort)(65535 - convertedDataPoints.Max()) > (ushort)(0 - convertedDataPoints.Min()) ? (ushort)(65535 - convertedDataPoints.Max()) : (ushort)65535;
                amplifier = (decimal)ushort.MaxValue / abs * ((decimal)magnification / 10);

                for (int i = 0; i < convertedDataPoints.Length; i++)
                {
                    convertedDataPoints[i] = (ushort)(convertedDataPoints[i] * amplifier);
                }
                Buffer.BlockCopy(convertedDataPoints, 0, amplifiedBytes, 0, amplifiedBytes.Length);
            }
            return amplifiedBytes;
        }

        /// <summary>
        /// Scale to 1
        /// </summary>
        protected double[] ScaleAudioData(double[] dataToDisplay, int minValue, int maxValue)
        {
            int numberOfDataPoints = dataToDisplay.Length;
            double[] scaledData = new double[numberOfDataPoints];
            for (int dataPoint = 0; dataPoint < numberOfDataPoints; dataPoint++)
            {
                // Divides by the full span rather than shifting. Signed 16-bit samples therefore
                // land roughly between -0.5 and 0.5, and unsigned ones between 0 and 1; for
                // example, 16384 over a span of 65535 gives about 0.25.
                scaledData[dataPoint] = dataToDisplay[dataPoint] / (maxValue - minValue);
            }
            return scaledData;
        }

        internal T[] ConvertBytesToDataPoints<T>(byte[] byteData)
        {
            // The element count and the byte count both assume two bytes per element, as for the
            // short and ushort used here; an odd trailing byte is dropped.
            T[] convertedDataPoints = new T[byteData.Length / sizeof(ushort)];
            Buffer.BlockCopy(byteData, 0, convertedDataPoints, 0, convertedDataPoints.Length * sizeof(ushort));
            return convertedDataPoints;
        }

        public void SaveFilterCollection()
        {
            FilterModel.SaveFilterCollection();
        }

        public void ImportFilterCollection()
        {
            FilterModel.ImportFilterCollection(Frequency);
        }

        internal float[] ProcessAudioData(byte[] audioByteData, int numberOfFilterBufferPoints, int numberOfBits, bool isSigned)
        {
            IsSigned = isSigned;
            NumberOfFilterBufferPoints = numberOfFilterBufferPoints;
            double[] dataToDisplay;
            int min;
            int max;

            if (isSigned)
            {
                dataToDisplay = Array.ConvertAll(ConvertBytesToDataPoints<short>(audioByteData), x => (double)x);
                // Signed range for numberOfBits: 16 bits gives -32768 to 32767, so Range below is
                // 65535 / 2 = 32767 by integer division.
                min = -1 * (int)Math.Pow(2, numberOfBits - 1);
                max = (int)Math.Pow(2, numberOfBits - 1) - 1;
            }
            else
            {
                dataToDisplay = Array.ConvertAll(ConvertBytesToDataPoints<ushort>(audioByteData), x => (double)x);
                min = 0;
                // The unsigned upper bound is 2^bits itself, e.g. 65536, which gives a span of
                // 65536 and a Range of 32768.
                max = (int)Math.Pow(2, numberOfBits);
            }

            Range = (max - min) / 2;
            ScaledData = ScaleAudioData(dataToDisplay, min, max);
            return FilterAudioData(ScaledData, numberOfFilterBufferPoints, min, max);
        }

        private void InitializeFilter()
        {
            int numberOfFilters = 3;
            Filter[] presetFilters = new Filter[numberOfFilters];

            #region "Initialize filters"
            // 1. Default low pass filters.
            int lowPassOrder = 6;
            // The low-pass preset cuts at 80% of Nyquist: at 30000 Hz sampling that is 30000 / 2 *
            // 0.8 = 12000 Hz.
            double lowPassCutoffFrequency = Frequency / 2 * FilterModel.MaximumPercentOfNyquist;
            presetFilters[0] = new Butterworth("DefaultLowPass", Frequency, lowPassOrder, new FilterHighLowPass(lowPassCutoffFrequency, FilterPassType.LowPass));

            // 2. Default high pass filters.
            int highPassOrder = 4;
            double highPassCutoffFrequency = 400;
            presetFilters[1] = new Butterworth("DefaultHighPass", Frequency, highPassOrder, new FilterHighLowPass(highPassCutoffFrequency, FilterPassType.HighPass));

            // 3. No filters
            presetFilters[2] = new Butterworth("None", 0, 0, null);

            #endregion

            // The initial apply list holds only a "None" filter, so ApplyIntelFilters returns an
            // unfiltered copy until a selection is applied.
            Filter[] defaultFilters = new Filter[1];
            defaultFilters[0] = new Butterworth("None", 0, 0, null);

            FilterModel = new FilterModel(defaultFilters, presetFilters, Frequency);

            SubscribeToFilterModelEvents();
        }

        private void SubscribeToFilterModelEvents()
        {
            FilterModel.ApplyFilters += FilterModel_ApplyFilters;
        }

        protected T[] ChopFilterBuffer<T>(T[] filteredAudioData, int numberOfFilterBufferPoints)
        {
            // Drops the leading numberOfFilterBufferPoints samples: 1100 samples with a buffer of
            // 100 leave 1000. An input shorter than the buffer gives a negative array size here.
            T[] dataToDisplay = new T[filteredAudioData.Length - numberOfFilterBufferPoints];
            Array.Copy(filteredAudioData, numberOfFilterBufferPoints, dataToDisplay, 0, dataToDisplay.Length);
            return dataToDisplay;
        }

        public void OpenFilterSelection()
        {
            FilterModel.OpenFilterSelection();
        }

        /// <summary>
        /// Filters the whole buffer first and chops afterwards, so the leading buffer points pass
        /// through the filters before being discarded. Each remaining value is then clamped to
        /// [minValue, maxValue] and narrowed to float.
        /// </summary>
        protected float[] FilterAudioData(double[] audioData, int numberOfFilterBufferPoints, int minValue, int maxValue)
        {
            double[] filtered = FilterModel.ApplyIntelFilters(audioData);
            return Array.ConvertAll(
                ChopFilterBuffer(filtered, numberOfFilterBufferPoints),
                x => ((float)StaticMethods.Clamp(x, minValue, maxValue)));
        }
    }
}

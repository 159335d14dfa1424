/*
 * Turns interleaved raw ADC bytes into per-channel voltage arrays and produces filtered float
 * arrays for the channels currently in view. ConvertBytesToNeuralData fills NeuralData,
 * UpdateIndices fixes the visible sample window, SetChannelSelection fixes which channels are
 * visible, and ProcessNeuralData filters them into DataToDisplay. FilterData dereferences
 * NeuralData, ListOfChannelsInView and FilterModel, so InitializeModel and those steps must come
 * before any filtering. The FilterModel's ApplyFilters event refilters the whole view and is
 * forwarded as OnUpdateFilteredData, and CalculateRms reads DataToDisplay for one visible channel.
 */
using FileViewer.Filters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FileViewer.Models
{
    internal class ContinuousDataModel : IContinuousDataModel, IFilterable
    {
        public float Frequency { get; set; }
        private int NumberOfFilterBufferPoints { get; set; }

        private int ContinuousFilterRequestedBufferPoints { get; set; }

        private int TotalNumberOfChannels { get; set; }

        public int StartIndexOfViewData { get; private set; }
        public int NumberOfNullPoints { get; set; }
        public int NumberOfPostViewPoints { get; private set; }

        public List<double[]> NeuralData
        { get; private set; }
        public List<float[]> DataToDisplay { get; set; }
        public FilterModel FilterModel { get; set; }

        public event EventHandler OnUpdateFilteredData;
        public List<int> ListOfChannelsInView { get; set; }
        public List<int> ListOfNeuralChannelsInData { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public ContinuousDataModel()
        {
        }

        public void InitializeModel(float frequency, List<int> neuralChannelList,
            int totalNumberOfChannels)
        {
            this.Frequency = frequency;
            this.ListOfNeuralChannelsInData = neuralChannelList;
            this.TotalNumberOfChannels = totalNumberOfChannels;
            // Builds the filter set from Frequency, so Frequency must be assigned first.
            InitializeFilter();
        }

        public void SaveFilterCollection()
        {
            this.FilterModel.SaveFilterCollection();
        }

        public void SetChannelSelection(IChannelSelectionModel channelSelectionModel,
            int vscrollPosition)
        {
            // Takes a window of NumberOfChannelsToDisplayInView channels starting at the scroll
            // position; GetRange throws if the window runs past the end of
            // ListOfChannelsToDisplay.
            var newChannelList = channelSelectionModel.ListOfChannelsToDisplay
                .GetRange(vscrollPosition, channelSelectionModel.NumberOfChannelsToDisplayInView);
            // On the first call the new window becomes the current view, so every channel in it
            // counts as already present in the loop below.
            if (this.ListOfChannelsInView == null)
            {
                this.ListOfChannelsInView = newChannelList;
                
            }
            if (NeuralData == null)
            {
                return;
            }
            // Runs while ListOfChannelsInView still holds the old window, so FilterData filters
            // only the channels that are newly visible and leaves the rest as empty arrays.
            var newData = FilterData(StartIndexOfViewData, NumberOfPostViewPoints, newChannelList);
            var overallData = new List<float[]>(newChannelList.Count);
            for(int i = 0; i < newChannelList.Count; i++)
            {
                var channel = newChannelList[i];
                // For example, moving the view from channels 0-3 to 1-4 copies the arrays for 1, 2
                // and 3 and takes only channel 4 from the fresh filter output.
                if (this.ListOfChannelsInView.Contains(channel))
                {
                    overallData.Add(this.DataToDisplay[this.ListOfChannelsInView.IndexOf(channel)].ToArray());
                }
                else
                {

                    overallData.Add(newData[i]);
                }
            }
            // Replaced only after the merge, because the lookups above need the old positions.
            this.ListOfChannelsInView = newChannelList;
            this.DataToDisplay = overallData;
        }

        private void InitializeFilter()
        {
            var availableFilters = new FileViewer.Filters.Filter[3];

            var currentFilters = new FileViewer.Filters.Filter[1];

            //HighLowPass
            var lowPassCutoff = Frequency / 2.0f * FilterModel.MaximumPercentOfNyquist; // For lowpass
            // The low-pass cutoff computed above is Frequency / 2, the Nyquist frequency, times
            // FilterModel.MaximumPercentOfNyquist; this sixth-order filter becomes available
            // filter 0.
            var fLow = new Butterworth("DefaultLowPass", Frequency, 6,
                new FilterHighLowPass(lowPassCutoff, FilterPassType.LowPass));

            // The fourth-order high-pass filter uses a fixed cutoff of 1, in the same units as
            // Frequency.
            var highPassCutoff = 1F; // For highpass
            var fHigh = new Butterworth("DefaultHighPass", Frequency, 4,
                                         new FilterHighLowPass(highPassCutoff, FilterPassType.HighPass));
            availableFilters[2] = new Butterworth("None", 0, 0, null);
            availableFilters[1] = fHigh;
            availableFilters[0] = fLow;
            // The current selection starts as the "None" entry, which is also offered as the third
            // available choice.
            currentFilters[0] = new Butterworth("None", 0, 0, null);
            this.FilterModel = new FilterModel(currentFilters, availableFilters, Frequency);

            SubscribeToFilterModelEvents();

        }

        public void OpenFilterSelection()
        {
            this.FilterModel.OpenFilterSelection();
        }

        public void ImportFilterCollection()
        {
            this.FilterModel.ImportFilterCollection(Frequency);
        }

        private void SubscribeToFilterModelEvents()
        {
            this.FilterModel.ApplyFilters += new EventHandler(FilterModel_ApplyFilters);
        }

        private void FilterModel_ApplyFilters(object sender, EventArgs e)
        {
            // Refilters every channel in view over the current window, replacing the cached
            // arrays, and then forwards the event with the original sender and arguments.
            this.DataToDisplay = FilterData(this.StartIndexOfViewData,
                this.NumberOfPostViewPoints);
            var handle = OnUpdateFilteredData;
            if (handle != null)
            {
                handle(sender, e);
            }
        }

        public void UpdateIndices(int startIndexOfViewData, int numberOfContinuousNullPoints, int numberOfPostViewPoints)
        {
            this.StartIndexOfViewData = startIndexOfViewData;
            this.NumberOfNullPoints = numberOfContinuousNullPoints;
            this.NumberOfPostViewPoints = numberOfPostViewPoints;
        }
        public void ConvertBytesToNeuralData(byte[] neuralByteData, float numberOfAdcBits,
            float voltageResolution, int totalNumberOfChannels, List<int> channelList,
            int areNeuralSigned)
        {

            // NeuralData gets one array per channel in channelList, added in ascending channel
            // number; FilterData finds a channel's array by its position in
            // ListOfNeuralChannelsInData, so that list is expected in the same ascending order.
            this.NeuralData = new List<double[]>(totalNumberOfChannels);
            int dataLength;
            float resolution = 0F; // must initialize since used in checking statement later
            var intData = new int[neuralByteData.Length / 2];//initialize for compiling
            // Unsigned samples are shifted by the midpoint 2^(bits-1) so that the middle code maps
            // to zero. With 16 bits, a raw 32768 becomes 0 and 0 becomes -32768 before scaling;
            // signed samples keep resolution at 0 and are only scaled.
            if (areNeuralSigned == 0)
            {
                ushort[] uShortNeuralData = new ushort[neuralByteData.Length / 2];
                dataLength = uShortNeuralData.Length;
                // Each sample is two bytes, so the byte count must be even for the copy into
                // Length/2 values to fit.
                Buffer.BlockCopy(neuralByteData, 0, uShortNeuralData, 0, neuralByteData.Length);
                intData = System.Array.ConvertAll(uShortNeuralData, x => (int)x);
                // The resolution used to 0 adjust the data is equal to 2^(NumberOfBits-1)
                resolution = (ushort)Math.Pow(2, numberOfAdcBits - 1);
            }
            else
            {
                short[] shortNeuralData = new short[neuralByteData.Length / 2];
                dataLength = shortNeuralData.Length;
                Buffer.BlockCopy(neuralByteData, 0, shortNeuralData, 0, neuralByteData.Length);
                intData = System.Array.ConvertAll(shortNeuralData, x => (int)x);
            }

            for (int channelIndex = 0; channelIndex < totalNumberOfChannels; channelIndex++)
            {
                if (channelList.Contains(channelIndex))
                {
                    double[] realChannelData =
                    new double[neuralByteData.Length / 2 / totalNumberOfChannels];
                    int arrayIndex = 0;
                    // Samples are interleaved by channel: with 2 channels, [a0, b0, a1, b1] gives
                    // channel 0 the values a0 and a1, taken from indices 0 and 2.
                    for (int i = channelIndex; i < dataLength; i += totalNumberOfChannels)
                    {
                        realChannelData[arrayIndex] = voltageResolution * (intData[i] - resolution);
                        arrayIndex += 1;
                    }
                    this.NeuralData.Add(realChannelData);
                }
            }
        }

        private List<float[]> FilterData(int startIndexOfView, int postViewPoints,
            List<int> newChannelList = null)
        {
            var overallList = new List<float[]>(NeuralData.Count);
            // Starts filtering up to ContinuousFilterRequestedBufferPoints before the view so that
            // the filter output has run in before the first visible sample; the start is clamped
            // at the beginning of the data.
            var globalStartIndex = Math.Max(startIndexOfView - this.ContinuousFilterRequestedBufferPoints, 0);
            // The window ends postViewPoints before the end of the channel, so every output array
            // holds globalStopIndex minus startIndexOfView samples.
            var globalStopIndex = this.NeuralData[0].Length - postViewPoints;
            // This is the number of leading buffer samples trimmed after filtering. For example,
            // view start 1000 with 200 buffer points gives global start 800 and trims 200, while
            // view start 100 gives global start 0 and trims 100.
            var relativeStartIndex = startIndexOfView - globalStartIndex;
            if(newChannelList == null)
            {
                for (int j = 0; j < this.ListOfChannelsInView.Count; j++)
                {
                    overallList.Add(new float[globalStopIndex - startIndexOfView]);
                }
                for (int i = 0; i < this.ListOfChannelsInView.Count; i++)
                {
                    // The view holds channel numbers; their position in ListOfNeuralChannelsInData
                    // gives the matching NeuralData array.
                    var channelIndex = this.ListOfNeuralChannelsInData.IndexOf(this.ListOfChannelsInView[i]);
                    double[] toFilter = NeuralData[channelIndex].SubArray(globalStartIndex, globalStopIndex - globalStartIndex);

                    overallList[i] = Array.ConvertAll(FilterModel.ApplyIntelFilters(toFilter)
                        .SubArray(relativeStartIndex, toFilter.Length - relativeStartIndex), x => (float)x);

                }
            } else
            {
                for (int j = 0; j < newChannelList.Count; j++)
                {
                    overallList.Add(new float[globalStopIndex - startIndexOfView]);
                }
                for (int i = 0; i < newChannelList.Count; i++)
                {
                    var channelIndex = this.ListOfNeuralChannelsInData.IndexOf(newChannelList[i]);
                    // Channels already in view are skipped and keep a zero-filled array, which
                    // SetChannelSelection replaces with its cached copy.
                    if (!this.ListOfChannelsInView.Contains(newChannelList[i]))
                    {
                        double[] toFilter = NeuralData[channelIndex].SubArray(globalStartIndex, globalStopIndex - globalStartIndex);

                        overallList[i] = Array.ConvertAll(FilterModel.ApplyIntelFilters(toFilter)
                            .SubArray(relativeStartIndex, toFilter.Length - relativeStartIndex), x => (float)x);

                    }

                }
            }
            return overallList;
        }

        internal void ProcessNeuralData(int continuousFilterRequestedBufferPoints)
        {
            // Must be set before FilterData, which reads it to find the start of the buffered
            // window.
            this.ContinuousFilterRequestedBufferPoints = continuousFilterRequestedBufferPoints;
            this.DataToDisplay = FilterData(this.StartIndexOfViewData, this.NumberOfPostViewPoints);
        }

        public double CalculateRms(int channelIndex)
        {
            // channelIndex is a channel number, not a position, and it must be one of the channels
            // currently in view.
            if (this.DataToDisplay == null || channelIndex < 0 || !this.ListOfChannelsInView.Contains(channelIndex))
            {
                throw new ArgumentOutOfRangeException("channelIndex", "Invalid channel index for RMS calculation. Please choose a channel in the current view");
            }
            var dataIndex = this.ListOfChannelsInView.IndexOf(channelIndex);
            float[] channelDatapoints = this.DataToDisplay[dataIndex];
            // An empty array returns 0 before Average, which would throw on an empty sequence.
            if (channelDatapoints == null || channelDatapoints.Length == 0)
                return 0;
            double sumsqr = 0;
            // The mean is removed first, so the result is the RMS of the fluctuation about the
            // average.
            float avg = channelDatapoints.Average();
            float[] zeroedPoints = channelDatapoints.Select(x => x - avg).ToArray();
            for (int i = 0; i < zeroedPoints.Length; i++)
            {
                sumsqr += zeroedPoints[i] * zeroedPoints[i];
            }
            // The result is scaled by one million: values 1 and 3 have mean 2, deviations -1 and 1
            // and mean square 1, so the method returns 1,000,000.
            return Math.Sqrt(sumsqr / zeroedPoints.Length) * 1000000;
        }
    }
}

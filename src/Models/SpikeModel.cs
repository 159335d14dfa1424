using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FileViewer.Models
{
    //The SpikeModel holds data about spikes in addition the neural channels and passes the events along.
    internal class SpikeModel : ISpikeModel, IFilterable
    {
        /// <summary>
        /// List for each channel of spikes in that channel. This is the variable you should be
        /// interested in.
        /// </summary>
        public List<List<Spike>> NeuralSpikes
        {
            get;
            set;
        }
        /// <summary>
        /// The points per channel to display int in the spikeview.
        /// </summary>
        public int PointsPerChannelInView
        {
            get;
            set;
        }

        /// <summary>
        /// The number of prespike points to return.
        /// </summary>
        private int NumberOfPrespikePoints
        {
            get;
            set;
        }

        /// <summary>
        /// The number of postspike points to return.
        /// </summary>
        private int NumberOfPostspikePoints
        {
            get;
            set;
        }

        /// <summary>
        /// The requested number of points to try and load for the filter
        /// however this can be smaller near the beginning.
        /// </summary>
        private int RequestedNumberOfFilterBufferPoints
        {
            get;
            set;
        }

        /// <summary>
        /// Filter buffer points actually available before the prespike window, clamped to zero
        /// near the file start. Example: 3000 requested, start 1000, prespike 20 gives 980.
        /// </summary>
        private int NumberOfNewFilterPoints => Math.Max(Math.Min(RequestedNumberOfFilterBufferPoints, StartOfDataIndex - NumberOfPrespikePoints), 0);

        /// <summary>
        /// The Number of channels in the data.
        /// </summary>
        private int NumberOfChannels
        {
            get;
            set;
        }

        /// <summary>
        /// The Number of channels to display in the main view.
        /// </summary>
        private int NumberOfChannelsInView
        {
            get;
            set;
        }


        /// <summary>
        /// The list of channels chosen to appear in the View Window.
        /// </summary>
        List<int> ListOfChannelsInView
        {
            get;
            set;
        }


        /// <summary>
        /// The filtered neural data hold in memory.
        /// </summary>
        List<double[]> NeuralData
        {
            get;
            set;
        }


        /// <summary>
        /// The value of the hysteresis in units of threshold.
        /// </summary>
        private double HysteresisWidthAsDecimal
        {
            get;
            set;
        }

        /// <summary>
        /// The value of the hysteresis in volts.
        /// </summary>
        private double HysteresisValueInVolts
        {
            get;
            set;
        }


        /// <summary>
        /// The spike threshold in volts.
        /// </summary>
        public double ThresholdInV
        {
            get;
            set;
        }

        /// <summary>
        /// Whether the data is currently within a spike.
        /// </summary>
        private bool IsInSpike
        {
            get;
            set;
        }

        /// <summary>
        /// The index in the stream that reflects the start of the data window.
        /// </summary>
        private int StartOfDataIndex
        {
            get;
            set;
        }

        /// <summary>
        /// The ordered list of neural channels in the data.
        /// </summary>
        public List<int> ListOfNeuralChannelsInData
        {
            get;
            set;
        }


        /// <summary>
        /// The collection of filters in the system.
        /// </summary>
        public FilterModel FilterModel
        {
            get;
            set;
        }

        /// <summary>
        /// The Filtered data that is in memory.
        /// </summary>
        private List<float[]> FilteredData
        {
            get;
            set;
        }


        /// <summary>
        /// The acquisition frequency of the system.
        /// </summary>
        public float Frequency
        {
            get;
            set;
        }


        /// <summary>
        /// Event that represents an update in the selection of channels in the Channel Selection Window.
        /// </summary>
        public event EventHandler OnUpdateChannelSelection;

        /// <summary>
        /// Event that represents the completed filtering of selected data.
        /// </summary>
        public event EventHandler OnUpdateFilteredData;




        /// <summary>
        /// Constructor for the SpikeModel.
        /// </summary>
        public SpikeModel()
        {

        }


        public void SaveFilterCollection()
        {
            FilterModel.SaveFilterCollection();
        }



        /// <summary>
        /// Executes OnUpdateChannelSelection event.
        /// </summary>
        public void UpdateChannelSelection()
        {
            OnUpdateChannelSelection?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// If more data then present in the display is requested, it is extracted, otherwise the
        /// existing data is filtered and passed along.
        /// </summary>
        /// <param name="channelSelectionModel"></param>
        /// <param name="vscrollPosition"></param>
        public void SetChannelSelection(IChannelSelectionModel channelSelectionModel, int vscrollPosition)
        {
            // The range starts at the scroll position and spans the number of channels shown, so
            // the scroll position plus that count must not pass the end of the display list.
            List<int> newChannelList = channelSelectionModel.ListOfChannelsToDisplay.GetRange(vscrollPosition, channelSelectionModel.NumberOfChannelsToDisplayInView);
            // The first selection is adopted as the current view, so every new channel is then
            // found in it and copied rather than filtered.
            if (ListOfChannelsInView == null)
            {
                ListOfChannelsInView = newChannelList;
            }

            // Before any data has been processed there is nothing to filter, so only the channel
            // list is recorded.
            if (NeuralData == null)
            {
                return;
            }

            // Only channels not already in view are filtered here; slots for channels already in
            // view stay as empty zero-filled arrays and are replaced in the loop below.
            List<float[]> newFilteredData = FilterData(StartOfDataIndex, newChannelList);


            List<float[]> filteredData = new List<float[]>(newChannelList.Count);

            // Iterate through each channel: 
            // If data already exists in memory, we copy that data. Otherwise, we apply new filtered data.
            for (int i = 0; i < newChannelList.Count; i++)
            {
                int chanId = newChannelList[i];

                if (ListOfChannelsInView.Contains(chanId))
                {
                    // Copies the array so the new list does not share buffers with the one it
                    // replaces.
                    filteredData.Add(FilteredData[ListOfChannelsInView.IndexOf(chanId)].ToArray());
                }
                else
                {
                    filteredData.Add(newFilteredData[i]);
                }
            }

            // The view list must still be the old one during the loop above, because the loop
            // looks up each channel's old position in it.
            ListOfChannelsInView = newChannelList;
            FilteredData = filteredData;

            ExtractSpikes(FilteredData, StartOfDataIndex, NumberOfNewFilterPoints);
        }





        /// <summary>
        /// Sets the critical initial parameters.
        /// </summary>
        /// <param name="thresholdInUv"></param>
        /// <param name="frequency"></param>
        /// <param name="preSpikePoints"></param>
        /// <param name="postSpikePoints"></param>
        /// <param name="hysteresisWidthAsDecimal"></param>
        /// <param name="neuralChannelList"></param>
        /// <param name="numberOfPointsPerChannelInView"></param>
        public void InitializeSpikeModel(double thresholdInUv, float frequency, int preSpikePoints, int postSpikePoints,
            double hysteresisWidthAsDecimal, List<int> neuralChannelList, int numberOfPointsPerChannelInView)
        {
            Frequency = frequency;

            ListOfNeuralChannelsInData = neuralChannelList;

            UpdateThreshold(thresholdInUv);
            UpdateSpikeParameters(preSpikePoints, postSpikePoints, hysteresisWidthAsDecimal);

            PointsPerChannelInView = numberOfPointsPerChannelInView;

            InitializeFilter();
        }


        /// <summary>
        /// Instantiates a FilterModel and has it initialize its filters.
        /// </summary>
        private void InitializeFilter()
        {
            // Instantiate filters loaded on startup.
            Filters.Filter[] startupFilters = new Filters.Filter[3];
            Filters.Filter[] startupProcessedFilters = new Filters.Filter[1];

            // Instantiate generic low-pass filter.
            int lowPassOrder = 6;
            // Cutoff at 80% of Nyquist. Example: 30000 Hz sampling gives 15000 * 0.8 = 12000 Hz.
            double lowPassCutoff = Frequency / 2.0f * FilterModel.MaximumPercentOfNyquist;
            startupFilters[0] = new Filters.Butterworth("DefaultLowPass", Frequency, lowPassOrder, new Filters.FilterHighLowPass(lowPassCutoff, Filters.FilterPassType.LowPass));

            // Instantiate generic high-pass filter.
            int highPassOrder = 4;
            double highPassCutoff = 1.0;
            startupFilters[1] = new Filters.Butterworth("DefaultHighPass", Frequency, highPassOrder, new Filters.FilterHighLowPass(highPassCutoff, Filters.FilterPassType.HighPass));

            // A Butterworth with only a name has no cutoff, so the base constructor leaves it
            // without coefficients.
            startupFilters[2] = new Filters.Butterworth("None");

            startupProcessedFilters[0] = new Filters.Butterworth("None");

            FilterModel = new FilterModel(startupProcessedFilters, startupFilters, Frequency);

            // Subscribes only after FilterModel is replaced, so the handler is attached to the new
            // instance.
            SubscribeToFilterModelEvents();

        }



        private void SubscribeToFilterModelEvents()
        {
            FilterModel.ApplyFilters += new EventHandler(FilterModel_ApplyFilters);
        }

        private void FilterModel_ApplyFilters(object sender, EventArgs e)
        {

            // Refilters the current window with the new filters, keeps it for later channel
            // choices, and redetects spikes before telling the views.
            FilteredData = FilterData(StartOfDataIndex);
            // The buffer is clamped near the file start, as in ProcessData and SetChannelSelection.
            ExtractSpikes(FilteredData, StartOfDataIndex, NumberOfNewFilterPoints);

            OnUpdateFilteredData?.Invoke(sender, e);
        }



        /// <summary>
        /// Updates the number of spikes on either side to return.
        /// </summary>
        /// <param name="preSpikePoints"></param>
        /// <param name="postSpikePoints"></param>
        /// <param name="hysteresisWidthAsDecimal"></param>
        public void UpdateSpikeParameters(int preSpikePoints, int postSpikePoints, double hysteresisWidthAsDecimal)
        {
            NumberOfPrespikePoints = preSpikePoints;
            NumberOfPostspikePoints = postSpikePoints;
            HysteresisWidthAsDecimal = hysteresisWidthAsDecimal;
            // Hysteresis scales with the threshold, and UpdateThreshold scales it again. Example:
            // 0.5 * 50e-6 V gives 25e-6 V.
            HysteresisValueInVolts = hysteresisWidthAsDecimal * ThresholdInV;
        }


        /// <summary>
        /// Updates the Threshold to a value based in uV.
        /// </summary>
        /// <param name="thresholdInUv"></param>
        public void UpdateThreshold(double thresholdInUv)
        {
            // Example: 50 uV becomes 5e-5 V.
            ThresholdInV = thresholdInUv * 0.000001;
            HysteresisValueInVolts = HysteresisWidthAsDecimal * ThresholdInV;
        }




        /// <summary>
        /// Every output array starts at the prespike point and runs to the end of the loaded data.
        /// </summary>
        private List<float[]> FilterData(int startOfDataIndex, List<int> newChannelList = null)
        {
            // If newChannelList is null, then no new channels are requested and we only filter for existing channels.
            List<float[]> filteredData = new List<float[]>(NeuralData.Count);

            // Remove the '-preSpikePoints' and you'll nail down the latency between Event File Reader and FileViewer
            int startOfFilter = Math.Max(startOfDataIndex - NumberOfPrespikePoints - RequestedNumberOfFilterBufferPoints, 0);
            // Example: start 1000, prespike 20, buffer 3000 gives startOfFilter 0 and
            // startOfPreSpike 980.
            int startOfPreSpike = Math.Max(startOfDataIndex - NumberOfPrespikePoints, 0);
            // All channels are assumed to hold the same number of samples as channel 0.
            int endOfFilter = NeuralData[0].Length;
            
            if (newChannelList == null)
            {
                for (int i = 0; i < ListOfChannelsInView.Count; i++)
                {
                    filteredData.Add(new float[endOfFilter - startOfPreSpike]);
                }

                // Each iteration writes only its own slot, so the pre-sized list can be filled in
                // parallel.
                Parallel.For(0, ListOfChannelsInView.Count, (chanId) =>
                {
                    // Find the right neural channel based on the list of channels to view.
                    int indexOfChannelToView = ListOfNeuralChannelsInData.IndexOf(ListOfChannelsInView[chanId]);

                    // Extract subdata points from channel.
                    double[] subNeuralChannelData = NeuralData[indexOfChannelToView].SubArray(startOfFilter, endOfFilter - startOfFilter);

                    // The buffer points only let the filter settle and are cut off after
                    // filtering. Example: 980 - 0 = 980 points are dropped.
                    int excess = startOfPreSpike - startOfFilter; // if possible, we wish to have prespike of data to peak view
                    int neededLength = subNeuralChannelData.Length - excess;
                    double[] subFilteredData = FilterModel.ApplyIntelFilters(subNeuralChannelData).SubArray(excess, neededLength); // convert and filter

                    filteredData[chanId] = Array.ConvertAll(subFilteredData, d => (float)d);
                });
            }
            else
            {


                for (int i = 0; i < newChannelList.Count; i++)
                {
                    filteredData.Add(new float[endOfFilter - startOfPreSpike]);
                }

                Parallel.For(0, newChannelList.Count, (chanId) =>
                {
                    // Find the right neural channel based on the list of channels to view.
                    int indexInVisibleChannels = ListOfNeuralChannelsInData.IndexOf(newChannelList[chanId]);


                    // Channels already in view keep their empty zero-filled slot here.
                    if (ListOfChannelsInView.Contains(newChannelList[chanId]))
                    {
                        // No need to replot the data
                        // It's taken care of in SetChannelSelection
                    }
                    else
                    {
                        // Extract subdata points from channel.
                        double[] subNeuralChannelData = NeuralData[indexInVisibleChannels].SubArray(startOfFilter, endOfFilter - startOfFilter);

                        int excess = startOfPreSpike - startOfFilter; // if possible, we wish to have prespike of data to peak view
                        int neededLength = subNeuralChannelData.Length - excess;
                        double[] subFilteredData = FilterModel.ApplyIntelFilters(subNeuralChannelData).SubArray(excess, neededLength); // convert and filter

                        filteredData[chanId] = Array.ConvertAll(subFilteredData, d => (float)d);
                    }


                });

            }

            return filteredData;
        }


        /// <summary>
        /// Takes the data figured out through the stream and its internal timer, and determines when
        /// spikes are about to cross in a series of axon potentials. If it filters at a filter order
        /// greater than 2, it uses additional information from the previous data calculated to get
        /// the results right
        /// </summary>
        /// <param name="neuralData"></param>
        /// <param name="startOfDataIndex"></param>
        /// <param name="requestedNumberOfFilterBufferPoints"></param>
        public void ProcessData(List<double[]> neuralData, int startOfDataIndex, int requestedNumberOfFilterBufferPoints)
        {
            // The window start, data and buffer size are stored so that later filter or channel
            // changes can refilter the same window.
            StartOfDataIndex = startOfDataIndex;


            NeuralData = neuralData;

            RequestedNumberOfFilterBufferPoints = requestedNumberOfFilterBufferPoints;

            // FilteredData is replaced before spike extraction, which reads from it; the buffer is
            // shortened near the start of the file, where fewer points lie before the prespike
            // window.
            FilteredData = FilterData(startOfDataIndex);

            ExtractSpikes(FilteredData, startOfDataIndex, NumberOfNewFilterPoints);
        }


        /// <summary>
        /// Implements the OpenFilterSelection method in FilterModel.
        /// </summary>
        public void OpenFilterSelection()
        {
            FilterModel.OpenFilterSelection();
        }


        /// <summary>
        /// Implements the ImportFilterCollection method in FilterModel.
        /// </summary>
        public void ImportFilterCollection()
        {
            FilterModel.ImportFilterCollection(Frequency);
        }

        
        /// <summary>
        /// Actually extracts the spikes from the given point. Uses the relatively basic formalism of
        /// virtually all other filters, allowing for a decent amount of hysteresis.
        /// </summary>
        /// <param name="filteredData"></param>
        /// <param name="startOfDataIndex"></param>
        /// <param name="numberOfFilterBufferPoints"></param>
        private void ExtractSpikes(List<float[]> filteredData, int startOfDataIndex, int numberOfFilterBufferPoints)
        {
            int numberOfNeuralChannels = filteredData.Count;
            // All channels are assumed to share the length of channel 0, and the list must not be
            // empty.
            int dataLengthInView = filteredData[0].Length;
            NeuralSpikes = new List<List<Spike>>(numberOfNeuralChannels);

            // Maps indices in the filtered arrays back to positions in the view.
            int startOfDataInView = Math.Min(NumberOfPrespikePoints, startOfDataIndex - numberOfFilterBufferPoints);

            double thresh = ThresholdInV;

            // Detection stops early enough that each spike still has its full postspike window.
            int endIndex = dataLengthInView - NumberOfPostspikePoints;
            // Detection starts after the prespike window, so a spike's slice never begins before
            // index 0.
            int startIndex = NumberOfPrespikePoints;

            for (int i = 0; i < numberOfNeuralChannels; i++)
            {
                // Lists are created in order before the parallel loop; each iteration adds only to
                // its own list.
                NeuralSpikes.Add(new List<Spike>(1000));
            }
            Parallel.For(0, numberOfNeuralChannels, (chanId) =>
            {
                int dataIndex = startIndex;
                bool isInSpike;
                if (thresh > 0)
                {
                    // A crossing already under way in the prespike region counts as ongoing, so it
                    // does not register as a new spike at the first index; with no prespike
                    // region nothing is under way.
                    isInSpike = filteredData[chanId].SubArray(0, startIndex).DefaultIfEmpty(0).Max() > thresh;
                }
                else
                {
                    isInSpike = filteredData[chanId].SubArray(0, startIndex).DefaultIfEmpty(0).Min() < thresh;
                }
                while (dataIndex < endIndex)
                {
                    double pointInData = filteredData[chanId][dataIndex];

                    // Positive thresholds detect upward crossings and negative ones downward
                    // crossings. The initial state above treats a zero threshold as negative, but
                    // this test treats it as positive.
                    if (thresh >= 0)
                    {
                        // Is the point over threshold?
                        if (pointInData >= thresh)
                        {
                            // If so, is it a new spike or just the long tail of another spike?
                            if (isInSpike)
                            {
                                // It's just the long tail of another spike, do nothing, increment.
                                dataIndex++;
                            }
                            else
                            {
                                // It's a new spike, extract the data, toggle isInSpike, notify anyone necessary and
                                // increment the data pointer.
                                NeuralSpikes[chanId].Add(new Spike(filteredData[chanId], dataIndex, NumberOfPrespikePoints,
                                NumberOfPostspikePoints, startOfDataInView));
                                isInSpike = true;
                                dataIndex++;
                            }
                        }
                        else
                        {
                            // Point is under threshold, are we in a spike?
                            if (isInSpike)
                            {
                                // Another possible spike, but the long tail, we test for hysteresis.
                                if (pointInData >= HysteresisValueInVolts)
                                {
                                    // Still in the oscillation, nothing special.
                                    dataIndex++;
                                }
                                else
                                {
                                    // Ended, toggle switch, increment.
                                    isInSpike = false;
                                    dataIndex++;
                                }

                            }
                            else
                            {
                                // Not even close, just increment.
                                dataIndex++;
                            }

                        }
                    }
                    else
                    {
                        // Is the point over threshold?
                        if (pointInData <= thresh)
                        {
                            // If so, is it a new spike or just the long tail of another spike?
                            if (isInSpike)
                            {
                                // It's just the long tail of another spike, do nothing, increment.
                                dataIndex++;
                            }
                            else
                            {
                                // It's a new spike, extract the data, toggle isInSpike, notify anyone necessary and
                                // increment the data pointer.
                                NeuralSpikes[chanId].Add(new Spike(filteredData[chanId], dataIndex, NumberOfPrespikePoints,
                                NumberOfPostspikePoints, startOfDataInView));
                                isInSpike = true;
                                dataIndex++;
                            }
                        }
                        else
                        {
                            // Point is under threshold, are we in a spike?
                            if (isInSpike)
                            {
                                // Another possible spike, but the long tail, we test for hysteresis.
                                if (pointInData < HysteresisValueInVolts)
                                {
                                    // Still in the oscillation, nothing special.
                                    dataIndex++;
                                }
                                else
                                {
                                    // Ended, toggle switch, increment.
                                    isInSpike = false;
                                    dataIndex++;
                                }

                            }
                            else
                            {
                                // Not even close, just increment.
                                dataIndex++;
                            }

                        }
                    }



                }
            });
        }
    }





    /// <summary>
    /// Little spike model holds a spike data, a pre and post spike buffer number.
    /// </summary>
    public class Spike
    {
        /// <summary>
        /// The spikedata.
        /// </summary>
        public float[] SpikeData
        {
            get;
            private set;
        }

        /// <summary>
        /// The offset of the spike from the view window left.
        /// </summary>
        public int SpikeOffsetInPoints
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor takes in data, a point index in that data - by definition after the prebuffer,
        /// the prespikebuffer, the post spike buffer, and the view offset (the index that represents the time value
        /// relative to the dataview reference).
        /// </summary>
        /// <param name="filteredData"></param>
        /// <param name="pointIdxOfThreshold"></param>
        /// <param name="prespikeBuffer"></param>
        /// <param name="postSpikeBuffer"></param>
        /// <param name="startOfDataInView"></param>
        public Spike(float[] filteredData, int pointIdxOfThreshold, int prespikeBuffer, int postSpikeBuffer, int startOfDataInView)
        {
            // The slice runs from prespike points before the crossing to postspike points after
            // it. Example: index 500, 20 pre and 40 post gives points 480 to 539.
            int startOfSpikePointIndex = pointIdxOfThreshold - prespikeBuffer;
            int spikeDataPointsLength = prespikeBuffer + postSpikeBuffer;
            SpikeData = filteredData.SubArray(startOfSpikePointIndex, spikeDataPointsLength);

            // Offset relative to the view, since the filtered array may start before the view.
            SpikeOffsetInPoints = pointIdxOfThreshold - startOfDataInView;

        }


    }



}

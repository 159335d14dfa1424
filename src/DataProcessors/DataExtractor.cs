using System;
using System.Collections.Generic;
using System.Linq;
using FileViewer.Constants;

namespace FileViewer.DataProcessors
{
    internal abstract class DataExtractor
    {
        /// <summary>
        /// Extracts the byte data.
        /// </summary>
        /// <param name="byteData">The byte data.</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="startTimeInS">The start time in s.</param>
        /// <param name="timeSpanInS">The time span in s.</param>
        /// <param name="startTimeOfDataInMs">The start time of first neural file.</param>
        /// <param name="totalNumberOfChannels">The total number of channels.</param>
        /// <param name="startOfViewData">The start of view data.</param>
        /// <param name="numberOfNullPoints">The number of times null point must be added to fill the view.</param>
        /// <param name="numberOfPostViewPoints">The number of post view points needed to fill the view.</param>
        /// <param name="preViewPoints">The number of pre view points.</param>
        /// <param name="postViewPoints">The number of post view points.</param>
        /// <returns>The byte array less any unneeded files</returns>
        internal byte[] ExtractByteDataToProcess(byte[] byteData, float frequency, float startTimeInS,
                                                        float timeSpanInS, float startTimeOfDataInMs,
                                                        int totalNumberOfChannels, 
                                                        ref int startOfViewData, ref int numberOfNullPoints,
                                                        ref int numberOfPostViewPoints,
                                                        int preViewPoints = 0, int postViewPoints = 0)
        {
            // Zero channels would make every per-frame division below divide by zero.
            if (totalNumberOfChannels <= 0)
            {
                throw new NoChannelsFoundException("No channels were found in these files");
            }

            float timeFromStartInS = startTimeInS - startTimeOfDataInMs / 1000.0f;
            // Each sample is 2 bytes per channel; at 30000 Hz with 4 channels this is 240000 bytes
            // per second.
            float bytesPerS = frequency * totalNumberOfChannels * 2;

            // 0 or 1 start index
            int startIndex = Math.Max((int)Math.Round(timeFromStartInS * bytesPerS, MidpointRounding.AwayFromZero), 0);
            // The offset is rounded to a whole frame (2 bytes times channels) so reads never start
            // partway through a sample.
            startIndex = ((int)Math.Round(startIndex / (float)(totalNumberOfChannels * 2))) * totalNumberOfChannels * 2;

            // Check for pre points - 0 or 1 start index
            int preViewIndices = preViewPoints * totalNumberOfChannels * 2;
            int finalIndex = startIndex - preViewIndices;

            // If there are not enough points, set the start index back to 0, else keep it at preview points.
            if (finalIndex < 0)
            {
                // If the data starts too soon for the full pre-view buffer, only the available
                // points are used and the view starts that many frames in.
                preViewIndices = startIndex;
                startOfViewData = preViewIndices / (totalNumberOfChannels * 2);
                finalIndex = 0;
            }
            else
            {
                startOfViewData = preViewPoints;
            }

            // Always read from start to end, just ignore unneeeded files in the length.
            int timeSpan = (int)Math.Round(timeSpanInS * bytesPerS / (totalNumberOfChannels * 2)) * totalNumberOfChannels * 2;

            // Post neural buffer also needed to make sure the final position is found
            int postViewIndices = postViewPoints * totalNumberOfChannels * 2;

            // Some final checks on whether the read is inclusive of all point needed.

            // Check we're not reading over the end of the file
            byte[] finalBytes;
            // When the view runs past the loaded bytes, the tail is padded with zeros and no
            // post-view points are returned.
            if (finalIndex + preViewIndices + timeSpan > byteData.Length)
            {
                // Pad the end set with 0s - if length is bigger than the data
                numberOfPostViewPoints = 0;
                finalBytes = new byte[preViewIndices + timeSpan];

                byte[] bytes = new byte[0];
                try
                {
                    // Any failure to take the remaining bytes makes the whole method return null,
                    // which callers must handle.
                    bytes = byteData.SubArray(finalIndex, byteData.Length - finalIndex);
                }
                catch
                {
                    return null;
                }

                Buffer.BlockCopy(bytes, 0, finalBytes, 0, bytes.Length);
                // The number of whole frames of zero padding, e.g. 480 missing bytes with 4
                // channels is 60 null points.
                numberOfNullPoints = (finalIndex + preViewIndices + timeSpan - byteData.Length) / (totalNumberOfChannels * 2);
            }
            else if (finalIndex + preViewIndices + timeSpan + postViewIndices > byteData.Length)
            {
                // Change the length to accommodate the pre-neural buffer if length is bigger than the data
                postViewIndices = byteData.Length - (finalIndex + preViewIndices + timeSpan);
                // The post-view buffer is cut down to whatever bytes remain after the view.
                numberOfPostViewPoints = postViewIndices / (totalNumberOfChannels * 2);
                finalBytes = byteData.SubArray(finalIndex, preViewIndices + timeSpan + postViewIndices);
            }
            else
            {
                // All norlmal points - save to byte array to process and show in charts
                numberOfPostViewPoints = postViewIndices / (totalNumberOfChannels * 2);
                finalBytes = byteData.SubArray(finalIndex, preViewIndices + timeSpan + postViewIndices);
            }

            return finalBytes;
        }

        /// <summary>
        /// Extracts a channel from a neural data array.
        /// </summary>
        /// <param name="byteData">The byte data.</param>
        /// <param name="channelToExtract">The channel to extract.</param>
        /// <param name="totalNumberOfChannels">The total number of channels.</param>
        /// <returns></returns>
        /// <exception cref="NoChannelsFoundException">
        /// No channels were found in these files
        /// or
        /// Invalid channel to extract
        /// </exception>
        internal byte[] ExtractChannel(byte[] byteData, int channelToExtract, int totalNumberOfChannels)
        {
            if (totalNumberOfChannels <= 0)
            {
                throw new NoChannelsFoundException("No channels were found in these files");
            }

            if (channelToExtract >= totalNumberOfChannels || channelToExtract < 0)
            {
                throw new NoChannelsFoundException("Invalid channel to extract");
            }

            if (totalNumberOfChannels == 1)
            {
                // With one channel the input array itself is returned, not a copy.
                return byteData;
            }

            // The output holds 2 bytes per whole frame; a trailing partial frame is dropped.
            byte[] returnBytes = new byte[byteData.Length / (totalNumberOfChannels * 2) * 2];
            // Channels are interleaved 16-bit samples, so channel c of each frame is at byte c*2;
            // for 4 channels channel 1 is at bytes 2, 10, 18 and so on.
            int channelStart = channelToExtract * 2;
            int position = 0;

            // Get chan1 starting at pos 0 to chan1 starting at pos 6
            while (position < returnBytes.Length)
            {
                returnBytes[position] = byteData[channelStart];
                returnBytes[position + 1] = byteData[channelStart + 1];
                channelStart += totalNumberOfChannels * 2;
                position += 2;
            }

            return returnBytes;
        }

        protected abstract float GetMagnetometerFrequency();

        public MotionSensorRawData ExtractMotionSensorData(byte[] motionSensorColumn, float startTimeInS,
            float timeSpanInS, float startTimeOfDataInMs, int? firstNeuralTimestamp)
        {
            short[] motionSensorData = new short[motionSensorColumn.Length / 2];
            Buffer.BlockCopy(motionSensorColumn, 0, motionSensorData, 0, motionSensorColumn.Length);
            // Each motion sensor block starts with these two shorts as a sync marker; block
            // indices are positions in the short array.
            short[] syncSpikeVector = new short[] { 13579, 24680 };
            List<int> syncIndices = motionSensorData.FindSubarray(syncSpikeVector);
            // No marker at all means the column is not motion sensor data, so an exception is
            // thrown instead of returning empty data.
            if (syncIndices.Count() == 0)
            {
                throw new BlockIdentifiersNotFoundException("Incorrect file format - no blocks found");
            }

            MotionSensorStructure motionSensorStructure = new MotionSensorStructure(motionSensorData, syncIndices);

            // The arguments 6, 7 and 8 are the short offsets from each block start to that
            // sensor's partition length; each sensor has 3 axes at 1000 Hz.
            short[] accelerometerData = ExtractMotionSensorDataByType(motionSensorData, motionSensorColumn, syncIndices, motionSensorStructure.AccelerometerStart, 6, 1000, 3, out var accelerometerTimestamps, out var accelerometerDataSizes);

            short[] gyroscopeData = ExtractMotionSensorDataByType(motionSensorData, motionSensorColumn, syncIndices, motionSensorStructure.GyroscopeStart, 7, 1000, 3, out var gyroscopeTimestamps, out var gyroscopeDataSizes);

            short[] magnetometerData = ExtractMotionSensorDataByType(motionSensorData, motionSensorColumn, syncIndices, motionSensorStructure.MagnetometerStart, 8, 1000, 3, out var magnetometerTimestamps, out var magnetometerDataSizes);

            if (accelerometerData.Length == 0 || gyroscopeData.Length == 0 || magnetometerData.Length == 0)
            {
                // If any sensor yields no data, all three are returned unaligned with zero start
                // offsets.
                return new MotionSensorRawData(accelerometerData, magnetometerData, gyroscopeData, 0, 0, 0);
            }

            int startOfAccelerometerDataInView=0;
            int startOfMagnetometerDataInView=0;
            int startOfGyroscopeDataInView=0;
            // The delay uses the first good accelerometer timestamp, and the accelerometer
            // timestamps are used for all three sensors below.
            int delayTimestamp = (firstNeuralTimestamp - accelerometerTimestamps[0]) ?? 0;

            accelerometerData = MotionSensorRawData.GetDataInView(accelerometerData, startTimeInS, startTimeOfDataInMs, delayTimestamp, timeSpanInS,
                1000f, accelerometerTimestamps, accelerometerDataSizes, ref startOfAccelerometerDataInView, 3);
            magnetometerData = MotionSensorRawData.GetDataInView(magnetometerData, startTimeInS, startTimeOfDataInMs, delayTimestamp, timeSpanInS,
                GetMagnetometerFrequency(), accelerometerTimestamps, magnetometerDataSizes, ref startOfMagnetometerDataInView, 3);
            gyroscopeData = MotionSensorRawData.GetDataInView(gyroscopeData, startTimeInS, startTimeOfDataInMs, delayTimestamp, timeSpanInS,
                1000f, accelerometerTimestamps, gyroscopeDataSizes, ref startOfGyroscopeDataInView, 3);

            return new MotionSensorRawData(accelerometerData, magnetometerData, gyroscopeData, startOfAccelerometerDataInView, startOfMagnetometerDataInView, startOfGyroscopeDataInView);
        }

        private int[] GetPartitionSizes(short[] motionSensorData, List<int> dataIndices, int offset)
        {
            int[] sizes = new int[dataIndices.Count];
            

                for (int i = 0; i < dataIndices.Count; i++)
                {
                    sizes[i] = motionSensorData[dataIndices[i] + offset];
                }
                return sizes;
        }

        /// <summary>
        /// Extracts the timestamp of each motion sensor block.
        /// </summary>
        /// <param name="motionSensorData">The motion sensor data in bytes.</param>
        /// <param name="dataIndices">The byte indices of the start of each block.</param>
        /// <returns></returns>
        private List<int> ExtractMotionSensorTimestamps(byte[] motionSensorData,List<int> dataIndices)
        {
            var timestamps = new List<int>(dataIndices.Count);

            for (int i = 0; i < dataIndices.Count; i++)
            {
                //read the value 20 bytes into the block and divide by 16 to get the timestamp
                timestamps.Add(BitConverter.ToInt32(motionSensorData, dataIndices[i] + ConstantValues.MotionSensor.TimestampOffset) / ConstantValues.MotionSensor.TimestampTicksPerMs);
            }

            return timestamps;
        }
        /// <summary>
        /// Extracts Motionsensor data of one sensor type
        /// </summary>
        /// <param name="motionSensorData">the motionsensor data</param>
        /// <param name="motionSensorBytes">the motionsensor data in bytes format</param>
        /// <param name="dataIndices">indices of the start of each sample</param>
        /// <param name="startIndex">the start index</param>
        /// <param name="partitionLengthOffset">the offset</param>
        /// <param name="sampleRate">the sample rate of the selected sensor data</param>
        /// <param name="numAxes">the number of axes in the sensor data</param>
        /// <returns>correctly paddedsensordata for the selected axis</returns>
        public short[] ExtractMotionSensorDataByType(short[] motionSensorData, byte[] motionSensorBytes, List<int> dataIndices, int startIndex, int partitionLengthOffset, int sampleRate, int numAxes, out List<int> timestamps, out int[] partitionSizes)
        {
            List<short> extractedData = new List<short>(50000);

            //get the timestamps
            timestamps = ExtractMotionSensorTimestamps(motionSensorBytes, dataIndices.ConvertAll(x => x * 2));

            //get partition sizes
            partitionSizes = GetPartitionSizes(motionSensorData, dataIndices, partitionLengthOffset);

            //check for bad data
            var goodTimestamps = new List<int>(timestamps.Count);
            var goodSingleDataPartitionSizes = new List<int>(partitionSizes.Length);
            var goodIndices = new List<int>(dataIndices.Count);
            for (int i = 0; i < dataIndices.Count; i++)
            {
                // This reads timestamps[1], so a list with only one block throws here.
                if (i == 0 && timestamps[0] == 0 && timestamps[1] - timestamps[0] > 200) // skip this sample if the timestamp is zero, and the next sample is not 200ms later
                    continue;

                // A block with both a zero timestamp and a zero length is treated as empty and
                // dropped.
                if (timestamps[i] == 0 && partitionSizes[i] == 0) // this is bad data, so skip it
                    continue;

                goodTimestamps.Add(timestamps[i]);
                goodSingleDataPartitionSizes.Add(partitionSizes[i]);
                goodIndices.Add(dataIndices[i]);
            }

            //midnight timestamp correction
            goodTimestamps = goodTimestamps.ConvertAll(x =>
            {
                // Any timestamp smaller than the first is taken to be after midnight and moved
                // forward 24 hours; this handles only one rollover.
                if (x >= goodTimestamps[0])
                    return x;
                return x += 86400000; //24 hr's is 86400000ms
            });

            // for each partition, remove the sync spike vector, timestamps, and length to leave just the data.
            // then calculate the correct length for the partition given the timestamps and sample rate
            // pad incorrect partitions with correct values.
            for (int i = 0; i < goodTimestamps.Count; i++)
            {
                int currentIndex = goodIndices[i] + startIndex;
                int currentSingleDataPartitionSize = goodSingleDataPartitionSizes[i];

                if (i < goodTimestamps.Count - 1) // special case for final timestamp in therecording
                {
                    // Assumes that each block's data starts at its sync index plus startIndex and
                    // runs for the partition length in shorts.
                    extractedData.AddRange(motionSensorData.SubArray(currentIndex, currentSingleDataPartitionSize));

                    var deltaTimestamp = goodTimestamps[i + 1] - goodTimestamps[i];
                    // Converts the partition length into milliseconds of data: at 1000 Hz and 3
                    // axes, 300 shorts cover 100 ms.
                    var correctSingleDataPartitionSize = currentSingleDataPartitionSize / (numAxes * 1000 / sampleRate);
                    if (correctSingleDataPartitionSize < deltaTimestamp) //gap in the data
                    {
                        int pad = deltaTimestamp - correctSingleDataPartitionSize;

                        //determine what to fill the gap with - zero or previous value?
                        List<short> fill = new List<short>(numAxes);
                        // Gaps longer than 2 ms are filled with zeros so they stand out; shorter
                        // gaps repeat the last sample for each axis.
                        if (pad > 2)// this many zeros is enough for debugging - set it to zero
                            fill.AddRange(new short[numAxes]);
                        else // take the previous value and add it in a few times
                            fill = extractedData.GetRange((extractedData.Count - numAxes), numAxes);

                        for (int j = 0; j < pad; j++)
                        {
                            extractedData.AddRange(fill);
                        }
                    }
                    else if (correctSingleDataPartitionSize > deltaTimestamp) // oversampling
                    {
                        int pad = correctSingleDataPartitionSize - deltaTimestamp;
                        for (int j = 0; j < pad; j++)
                        {
                            // Removes whole samples from the end, so the block's extra length
                            // matches the time to the next block.
                            extractedData.RemoveRange(extractedData.Count - numAxes, numAxes);
                        }
                    }
                }
                else
                {
                    // The last block has no next timestamp to check against, so it is kept as it
                    // is.
                    extractedData.AddRange(motionSensorData.SubArray(currentIndex, currentSingleDataPartitionSize));
                }
            }

            timestamps = goodTimestamps;
            partitionSizes = goodSingleDataPartitionSizes.ToArray();
            return extractedData.ToArray();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="DataExtractor"/> class from being created. Important base (abstract
        /// class) that need to be called in the constructor of the subclass.
        /// </summary>
        protected DataExtractor()
        { }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileViewer.Constants;

namespace FileViewer.FileParser
{
    /// <summary>
    /// Determines the file attributes for collection of files in the NEW file format, <===+++>.DAT
    /// They contain partition information for types of data within and an event log file in the same directory
    /// Only the first file in the collection is read in order to determine the metadata
    /// </summary>
    public class NewFileCollectionAttributes : FileCollectionAttributes
    {
        /// <summary>
        /// Sampling frequency of the accelerometer, which depends on the block size
        /// </summary>
        private readonly float AccelerometerSamplingFrequency;

        /// <summary>
        /// Sampling rate of the audio data stream (usually 16kHz)
        /// </summary>
        internal float? AudioSamplingRate { get; private set; }

        /// <summary>
        /// Number of bits used by the audio data stream
        /// </summary>
        internal int? AudioNumberOfBits { get; private set; }

        /// <summary>
        /// Whether the audio data is signed
        /// </summary>
        internal bool? AudioIsSigned { get; private set; }

        /// <summary>
        /// How much space is allocated for each block in the file
        /// </summary>
        internal int BlockSize { get; private set; }

        /// <summary>
        /// The total number of blocks in the file
        /// </summary>
        internal int NumberOfBlocksInFile { get; private set; }

        /// <summary>
        /// A list of partition information. Each piece of contains "DataTypes" (what's in the file), "PartitionStart" (in bytes), and "PartitionSize"
        /// </summary>
        internal List<PartitionInfo> PartitionInfoList { get; private set; }

        /// <summary>
        /// Returns the size of the last file in the collection. Used in calculating the length of the file collection in milliseconds
        /// </summary>
        internal int FinalFileSizeBytes { get; private set; }

        /// <summary>
        /// An array of estimated start times of the files, as the machine restarts several milliseconds after each block begins
        /// </summary>
        internal int[] StartTimesOfFiles { get; private set; }

        /// <summary>
        /// The header from the first file in the collection
        /// </summary>
        byte[] FirstHeader { get; set; }

        /// <summary>
        /// Miliseconds represented by each block
        /// </summary>
        internal uint BlockPeriodMs { get; private set; }



        /// <summary>
        /// String representation of the date the file was recorded
        /// </summary>
        public string Date { get; private set; }

        /// <summary>
        /// Constructor for new file collection attributes
        /// </summary>
        /// <param name="fileCollection">Array of file names for the collection (in sequential order) to be read</param>
        /// <param name="accelerometerSamplingFrequency">Sampling frequency of the accelerometer, which depends on the block size</param>
        public NewFileCollectionAttributes(string[] fileCollection, float accelerometerSamplingFrequency) : base(fileCollection)
        {
            // This rate is used only to extend the motion-sensor-only duration of the final file.
            AccelerometerSamplingFrequency = accelerometerSamplingFrequency;
        }

        /// <summary>
        /// Determines number of neural channels, based on similarly numbered attribute
        /// </summary>
        protected override void SetNeuralChannelList()
        {
            // All channels are neural here, because block-format files keep audio and motion data
            // in separate partitions.
            NeuralChannelList = new List<int>((int)NumberOfChannels);
            for (int i = 0; i < NumberOfChannels; ++i)
                NeuralChannelList.Add(i);
        }

        /// <summary>
        /// Parses the header of the file to learn what types of data are present and where via the partition information
        /// </summary>
        internal void GetHeaderInfo()
        {
            //read header of file
            PartitionInfoList = new List<PartitionInfo>(10);

            using (FileStream fileStream = new FileStream(DataFiles[0], FileMode.Open, FileAccess.Read))
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
            {
                // The first 108 bytes hold the block header, with a 24-byte preamble followed by 7
                // partition entries of 12 bytes.
                FirstHeader = binaryReader.ReadBytes(NewFileFormat.FileHeader.SizeOfHeader);
                ulong magicNumberForHeader = BitConverter.ToUInt64(FirstHeader, NewFileFormat.FileHeader.ConstantIdOffset);
                // A mismatch is only reported. Parsing still continues with whatever bytes were
                // read.
                if (magicNumberForHeader != NewFileFormat.FileHeader.ConstantId)
                    MessageBox.Show("Blocks in file not in expected location");
            }

            BlockSize = BitConverter.ToInt32(FirstHeader, NewFileFormat.FileHeader.BlockSizeOffset);
            // This assumes every file is numberOfBytesPerFile long, so a shorter final file is
            // counted at full length.
            NumberOfBlocksInFile = numberOfBytesPerFile / BlockSize;

            GetDataTypesPresent();
        }

        /// <summary>
        /// Determines what types of data (neural, audio, motion sensor, event) are present in the file based on the header
        /// </summary>
        internal override void GetDataTypesPresent()
        {
            //grab 4-byte type
            for (int position = NewFileFormat.FileHeader.PartitionInformationOffset; position < FirstHeader.Length; position += NewFileFormat.FileHeader.PartitionInformation.PartitionSizeInBytes)
            {
                uint type = BitConverter.ToUInt32(FirstHeader, position + NewFileFormat.FileHeader.PartitionInformation.DataTypeOffset);
                // Each partition type number is turned into a single flag bit, so type 3 becomes
                // flag value 8.
                var typeEnum = (DataTypes)(int)Math.Pow(2, type);
                uint partitionStart = BitConverter.ToUInt32(FirstHeader, position + NewFileFormat.FileHeader.PartitionInformation.PartitionStartOffset);
                uint partitionSize = BitConverter.ToUInt32(FirstHeader, position + NewFileFormat.FileHeader.PartitionInformation.PartitionSizeOffset);
                if (typeEnum != DataTypes.NoData)
                    PartitionInfoList.Add(new PartitionInfo(typeEnum, partitionStart, partitionSize));
                DataTypesPresent |= typeEnum;
            }
        }

        /// <summary>
        /// Parses the event log file in the directory to determine metadata
        /// </summary>
        internal void ParseEvents()
        {
            // The data file names are passed, and the parser finds the event log entries for them.
            EventLogParser.LoadEventLogFiles(DataFiles); //multiple occurences
            EventLogParser.CheckIfMultipleRecordings();
            int firstFileIndex = EventLogParser.GetFirstFileEventIndex();
            if (firstFileIndex < 0) //No metadata
            {
                //query for user settings
                using (var metadataGetter = new MetadataManualEntry())
                {
                    if (metadataGetter.ShowDialog() == DialogResult.OK)
                    {
                        NumberOfChannels = metadataGetter.numChannels;
                        // The entered sample period is in microseconds, so a period of 32 µs gives
                        // 31250 Hz.
                        SamplingFrequency = (1e6f / metadataGetter.samplePeriod);
                        VoltageResolution = (metadataGetter.adcResolution / 1e6f);
                        NumberOfAdcBits = metadataGetter.numNeuralBits;
                        AreAdcSigned = metadataGetter.neuralSigned ? 1 : 0;
                        // No logger type is known for values entered by hand.
                        ThisLoggerType = null;

                        // The audio and motion fields are filled only for partitions that
                        // GetHeaderInfo already found, so GetHeaderInfo must run first.
                        if ((DataTypesPresent & DataTypes.Audio) != 0)
                        {
                            AudioSamplingRate = metadataGetter.audioSampleRate;
                            AudioNumberOfBits = metadataGetter.numAudioBits;
                            AudioIsSigned = metadataGetter.audioSigned;
                        }
                        if ((DataTypesPresent & DataTypes.MotionSensor) != 0)
                        {
                            GyroscopeMax = metadataGetter.gyroscopeRange;
                            AccelerometerMax = metadataGetter.accelerometerRange * 9.81f; // convert from g to m/s^2
                        }
                    }
                    else
                    {
                        // If the user cancels, the load stops with this message.
                        throw new EventLogParserException("Metadata unavailable. Try loading a different file");
                    }
                }
            }
            else
            {
                //read from files
                NumberOfChannels = (int?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.NumberOfChannels, firstFileIndex);
                // The ADC period is read in microseconds and the division is done in decimal, so a
                // period of 31.25 gives 32000 Hz.
                SamplingFrequency = (float?)(1e6m / EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcPeriod, firstFileIndex));
                VoltageResolution = (float?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcResolution, firstFileIndex) * 1e-6f;
                NumberOfAdcBits = (int?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.NeuralAdcBits, firstFileIndex);
                // This cast is not to a nullable type, so a missing value throws instead of
                // staying null.
                AreAdcSigned = (int)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcBitsSigned, firstFileIndex);
                ThisLoggerType = EventLogParser.GetLoggerTypeFromEventLogBlockFormat();

                if ((DataTypesPresent & DataTypes.Audio) != 0)
                {
                    AudioSamplingRate = (float?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AudioSamplingFrequency, firstFileIndex);
                    AudioNumberOfBits = (int?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AudioAdcBits, firstFileIndex);
                    AudioIsSigned = EventLogParser.IsAudioSigned(firstFileIndex);
                }
                if ((DataTypesPresent & DataTypes.MotionSensor) != 0)
                {
                    GyroscopeMax = (float?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.GyroscopeMax, firstFileIndex);
                    AccelerometerMax = (float?)EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AccelerometerMax, firstFileIndex);
                }
            }
        }

        /// <summary>
        /// Calculates metadata based on file folder format
        /// </summary>
        internal override void SetMetaData()
        {
            if (DataFiles == null)
                return;
            // The order matters: the header gives BlockSize and the data types, the block scan
            // needs BlockSize, and event parsing relies on the data types.
            GetHeaderInfo();
            GetBlockFrequency();
            ParseEvents();
            SetNeuralChannelList();
        }

        /// <summary>
        /// Gets the starting UNIX time stamp of the first file
        /// </summary>
        /// <returns>Starting UNIX time stamp of the first file</returns>
        internal int GetFirstFileTimeStamp()
        {
            // These are 4 bytes at offset 16 of the first header, read as a signed int.
            return BitConverter.ToInt32(FirstHeader, NewFileFormat.FileHeader.TimestampOffset);
        }

        /// <summary>
        /// Determines the block frequency by reading two consecutive blocks to determine how many milliseconds apart they are
        /// </summary>
        internal void GetBlockFrequency()
        {
            var timeStampsMs = new List<uint>(2);
            var blockIndices = new List<uint>(2);
            uint blockIndex = 0;
            int location = 0;
            // The whole first file is read into memory to scan for block headers.
            byte[] fileBlocks = File.ReadAllBytes(DataFiles[0]);
            // The scan stops after finding two valid block headers, or after NumberOfBlocksInFile
            // blocks have been checked.
            while (timeStampsMs.Count < 2 && blockIndex < NumberOfBlocksInFile)
            {
                ulong nextMagicNumber = BitConverter.ToUInt64(fileBlocks, location);
                if (nextMagicNumber != NewFileFormat.FileHeader.ConstantId)
                {
                    blockIndex++;
                    location += BlockSize;
                    continue;
                }
                timeStampsMs.Add(BitConverter.ToUInt32(fileBlocks, location + NewFileFormat.FileHeader.TimestampOffset));
                blockIndices.Add(blockIndex);
                blockIndex++;
                location += BlockSize;
            }
            if (timeStampsMs.Count == 1)//only one block found, use default block period
            {
                // With only one valid block there is nothing to measure, so a fixed period of 13
                // ms is used.
                BlockPeriodMs = 13;
                return;
            }
            if (timeStampsMs.Count == 0)
            {
                BlockPeriodMs = 0;
                return;
            }

            // Dividing by the gap in block indices allows for skipped blocks. For example,
            // timestamps 1000 and 1039 three blocks apart give 13 ms.
            BlockPeriodMs = (timeStampsMs[1] - timeStampsMs[0]) / (blockIndices[1] - blockIndices[0]);
        }

        /// <summary>
        /// Using metadata and file sizes, determine where exactly the files start. Files may have a sideway jog between them. 
        /// This is accomplished by calculating the next start time using a binary search of the system time (UNIX equivalent timestamp).
        /// This gives us the relative start times of each file
        /// </summary>
        internal override void SetTimesOfFiles()
        {
            int numFiles = DataFiles.Length;
            StartTimesOfFiles = new int[numFiles];

            int firstFileTimeStamp = GetFirstFileTimeStamp();
            StartTimesOfFiles[0] = firstFileTimeStamp;
            RelativeStartTimesOfFiles = new float[numFiles];

            float relativeStartTime = 0;
            NumberOfBytes = 0;
            // Every branch reads the final file's size: the data preprocessor loads that many bytes.
            FinalFileSizeBytes = (int)new FileInfo(DataFiles[DataFiles.Length - 1]).Length;
            if ((DataTypesPresent & DataTypes.Neural) != 0 || (DataTypesPresent & DataTypes.Audio) != 0)
            {
                uint partitionSize;
                float frequency;
                int nChannels;

                if ((DataTypesPresent & DataTypes.Neural) != 0)
                {
                    frequency = SamplingFrequency.Value;
                    // Only the neural partition's bytes count toward the duration, because the
                    // other partitions share each block.
                    partitionSize = (from i in PartitionInfoList where i.DataType == DataTypes.Neural select i.PartitionSize).First();
                    nChannels = NumberOfChannels.Value;
                }
                else
                {
                    frequency = AudioSamplingRate.Value;
                    partitionSize = (from i in PartitionInfoList where i.DataType == DataTypes.Audio select i.PartitionSize).First();
                    nChannels = 1;
                }

                // Bytes of the chosen stream in a full file. For example, 1000 blocks with a
                // 6400-byte partition give 6,400,000 bytes.
                int numBytesNeededPerFile = numberOfBytesPerFile / BlockSize * (int)partitionSize;

                float duration = (float)numBytesNeededPerFile / (nChannels * 2 * frequency) * 1000;
                // The final file counts only the partition bytes of its whole blocks.
                float durationFinalFile = (float)(FinalFileSizeBytes / BlockSize * (int)partitionSize) / (nChannels * 2 * frequency) * 1000;


                for (int i = 0; i < DataFiles.Length; ++i)
                {
                    RelativeStartTimesOfFiles[i] = relativeStartTime;
                    if (i == DataFiles.Length - 1)
                        duration = durationFinalFile;
                    else
                        StartTimesOfFiles[i + 1] = StartTimesOfFiles[i] + (int)Math.Round(duration);
                    relativeStartTime += duration;
                }
                NumberOfMsInCollection = relativeStartTime;
                return;
            }

            if ((DataTypesPresent & DataTypes.MotionSensor) != 0)
            {
                uint partitionStart = (from i in PartitionInfoList where i.DataType == DataTypes.MotionSensor select i.PartitionStart).First();
                uint numBytSkipBlockMetadata = ConstantValues.MotionSensor.TimestampOffset;
                int firstFileStartTimeBlocks = 0;
                int blockSensFreq = 0;
                for (int iFile = 0; iFile < DataFiles.Length; ++iFile)
                {
                    using (var fileStream = new FileStream(DataFiles[iFile], FileMode.Open, FileAccess.Read))
                    using (var binaryReader = new BinaryReader(fileStream))
                    {
                        // Skips 20 bytes of block metadata to reach the motion sensor timestamp in
                        // the first block, where the data extractor reads it.
                        binaryReader.BaseStream.Seek(partitionStart + numBytSkipBlockMetadata, SeekOrigin.Begin);
                        int startingTimeStampBlocks = binaryReader.ReadInt32();
                        if (iFile == 0)
                        {
                            // The sensor timestamp is divided by 16, and each later file's start
                            // is measured from the first file's start.
                            firstFileStartTimeBlocks = startingTimeStampBlocks / ConstantValues.MotionSensor.TimestampTicksPerMs;
                            binaryReader.BaseStream.Seek(partitionStart + 12, SeekOrigin.Begin);
                            // Reads the accelerometer partition length (16-bit word 6, as the
                            // data extractor does) and divides it by 3 axes: samples per block.
                            blockSensFreq = binaryReader.ReadInt16() / 3;

                            RelativeStartTimesOfFiles[0] = 0;
                        }
                        else
                            RelativeStartTimesOfFiles[iFile] = startingTimeStampBlocks / ConstantValues.MotionSensor.TimestampTicksPerMs - firstFileStartTimeBlocks;

                        if (iFile == DataFiles.Length - 1)
                        {
                            int maxIters, firstBlockStart, lastBlockEnd, startingTimeStampMs, relStartTimeFinalFile;
                            bool foundBlockLoc;
                            maxIters = (int)Math.Min(numberOfBytesPerFile, fileStream.Length) / BlockSize;
                            firstBlockStart = 0;
                            lastBlockEnd = maxIters;
                            int currPos = 0;
                            int currentBlockIndex = maxIters / 2;
                            foundBlockLoc = false;
                            // This binary search looks for the last block whose first byte is not
                            // zero, which marks where written data ends in the final file.
                            while (!foundBlockLoc)
                            {
                                binaryReader.BaseStream.Seek(currentBlockIndex * BlockSize, SeekOrigin.Begin);
                                //if metadata not found, set new left or right boundary and jump toward it
                                if (binaryReader.ReadByte() == 0)
                                {
                                    lastBlockEnd = currentBlockIndex;
                                    int lowerBound = currentBlockIndex - (Math.Abs(currentBlockIndex - currPos) + 1) / 2;
                                    currPos = currentBlockIndex;
                                    currentBlockIndex = lowerBound;
                                }
                                else
                                {
                                    //otherwise metadata found, update left boundary and jump toward right
                                    firstBlockStart = currentBlockIndex;
                                    int upperBound = currentBlockIndex + (Math.Abs(currentBlockIndex - currPos) + 1) / 2;
                                    currPos = currentBlockIndex;
                                    currentBlockIndex = upperBound;
                                }
                                // The search ends once the last written block and the first empty
                                // block are adjacent.
                                if (Math.Abs(firstBlockStart - lastBlockEnd) <= 1)
                                    foundBlockLoc = true;
                            }
                            binaryReader.BaseStream.Seek((firstBlockStart * BlockSize) + partitionStart + numBytSkipBlockMetadata, SeekOrigin.Begin);
                            startingTimeStampMs = binaryReader.ReadInt32();
                            relStartTimeFinalFile = startingTimeStampMs / ConstantValues.MotionSensor.TimestampTicksPerMs - firstFileStartTimeBlocks;
                            int sensorBlocksPerInterval = (int)Math.Round(blockSensFreq * AccelerometerSamplingFrequency / 1000.0F);
                            // The last written block adds its own sensor interval, and the total
                            // is the length of the collection.
                            relStartTimeFinalFile += sensorBlocksPerInterval;

                            NumberOfMsInCollection = relStartTimeFinalFile;

                        }
                    }
                }
                return;
            }
            // With no neural, audio or motion data, no times are set except the first file's
            // start.
            MessageBox.Show("No neural, motion sensor, or audio data present");
        }
    }
}

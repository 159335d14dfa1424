using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FileViewer.FileParser
{
    /// <summary>
    /// Determines the file attributes for a collection of files in the OLD file format, usually ending in .DAT, .DT2, .DT4, .DT8, .DT6 
    /// Some attribues are only relevant if additional metadata (event) files are present in the same directory
    /// The files are given an estimated start time in milliseconds based on the some attribues and the size of the file
    /// Only the first file in the grouping is read in order to determine the metadata. If the extension is .DAT, an 
    /// event log file is read in conjunction, if it exists, in order to get metadata
    /// </summary>
    public class OldFileCollectionAttributes : FileCollectionAttributes
	{
        /// <summary>
        /// Channel index taken from the event log, or null when there is no log or the log holds no
        /// value; that channel is then left out of the neural channel list.
        /// </summary>
        internal int? AudioChannel { get; private set; }

        /// <summary>
        /// Channel index taken from the event log, or null; like the audio channel, it is left out
        /// of the neural channel list.
        /// </summary>
        internal int? MotionSensorChannel { get; private set; }


		/// <summary>
		/// Constructor for OldFileCollectionAttributes class. Base constructor gets the names of the first and second 
		/// log files, if they exist
		/// </summary>
		/// <param name="fileCollection">array of file names in sequential order</param>
		public OldFileCollectionAttributes(string[] fileCollection) : base(fileCollection)
		{ }

		/// <summary>
		/// queries user for metadata in situations where it is not saved in the file, such as OEM or rat-only files.
		/// </summary>
		/// <param name="numChannels">number of channels in the file</param>
		/// <param name="bitsPerSample">number of bits per sample</param>
		/// <param name="res">ADC resolution in UV</param>
		/// <param name="signed">Whether the ADC is signed or unsigned</param>
		/// <param name="samplingFreq">sampling frequency</param>
		public void ManuallyAdjustAttributes(int numChannels, int bitsPerSample, float res, bool signed, float samplingFreq)
		{
			// Only applies when there is no event log, so the manually entered values never
			// overwrite values read from a log.
			if (EventLogFile == null)
			{
				SamplingFrequency = samplingFreq;
				NumberOfChannels = numChannels;
				NumberOfAdcBits = bitsPerSample;
				// The user enters the resolution in microvolts and it is stored in volts, so 0.2
				// becomes 2e-7.
				VoltageResolution = res * 1e-6f;
				AreAdcSigned = Convert.ToInt32(signed);
				// Every channel is treated as neural here, and the audio and motion sensor
				// channels are not excluded.
				NeuralChannelList = Enumerable.Range(0, (int)NumberOfChannels).ToList();
			}
		}

		/// <summary>
		/// Loads the event log file at the location "EventLogFile", if it exists. Then parses the file to determine
		/// file attributes
		/// </summary>
		protected void ParseEventLogFile()
		{
			// Only the first data file is located in the log, so every file in the group gets the
			// first file's settings.
			EventLogParser.LoadEventLogFiles(new[] { EventLogFile });
			int index = EventLogParser.FindThisFileStart(DataFiles[0]);
			// Each value is null when the log lacks it, and SetMetaDataByExtension then fills the
			// gap with the extension default.
			NumberOfChannels = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.NumberOfChannels);
			SamplingFrequency = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.SamplingFrequency);
            // Recording parameters are checked first and the continuation record is the fallback,
            // so a value from either entry counts.
            AudioChannel = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.RecordingParameters, OldFormatParameterType.AudioChannel);
            if (!AudioChannel.HasValue)
				AudioChannel = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.ContinuationRecord, OldFormatParameterType.AudioChannel);
            MotionSensorChannel = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.RecordingParameters, OldFormatParameterType.MotionSensorChannel);
            if (!MotionSensorChannel.HasValue)
				MotionSensorChannel = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.ContinuationRecord, OldFormatParameterType.MotionSensorChannel);
			AdcMaximum = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.AdcMax);
			AdcMinimum = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.AdcMin);
			AdcOffset = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.AdcOffset);
			NumberOfAdcBits = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.PcGeneratedComment, OldFormatParameterType.AdcBits);
			VoltageResolution = EventLogParser.GetResolutionFromEventLog(index);
			ThisLoggerType = EventLogParser.GetLoggerTypeFromEventLogFlatFormat(index);
			GyroscopeMax = (int?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.RecordingParameters, OldFormatParameterType.GyroscopeMax);
			// The accelerometer maximum comes from the continuation record, while the gyroscope
			// maximum comes from recording parameters.
			AccelerometerMax = (float?)EventLogParser.GetValueFromEventFileOldFormat(index, EventType.ContinuationRecord, OldFormatParameterType.AccelerometerMax);
		}

        /// <summary>
        /// Determines whether there are associated event log (metadata) files based on the given file extensions
        /// For .DAT files, the metadata is stored in an event file
        /// Only the attributes provided in all files should be set in this method (DAT files will still set more details)
        /// </summary>
        internal override void SetMetaData()
		{
			if (DataFiles == null)
				return;
			if (EventLogFile != null)
			{
				// The log is parsed first because the extension defaults use ?? and only fill
				// values the log left null.
				ParseEventLogFile();
				string extension = Path.GetExtension(DataFiles[0]).TrimStart('.');
				SetMetaDataByExtension(extension);

			}
			else
			{
				string extension = Path.GetExtension(DataFiles[0]).TrimStart('.');
				SetMetaDataByExtension(extension);
			}

            // Data types must be known before the channel list is built, because the list is null
            // unless neural data is present.
            GetDataTypesPresent();
            SetNeuralChannelList();
		}

        /// <summary>
        /// Makes the list of neural channels from those present in the file based on set meta data
        /// </summary>
        protected override void SetNeuralChannelList()
        {
            // NumberOfChannels must be set already, because a null value throws when it is cast to
            // int.
            NeuralChannelList = new List<int>((int)NumberOfChannels);
            if ((DataTypesPresent & DataTypes.Neural) != 0)
            {
                for (int i = 0; i < NumberOfChannels; ++i)
                {
                    // Comparing with a null int? is false, so a missing audio or motion channel
                    // excludes nothing.
                    if (i != MotionSensorChannel && i != AudioChannel)
                        NeuralChannelList.Add(i);
                }
            }
            else
                NeuralChannelList = null;
        }

        /// <summary>
        /// Sets the file attributes that are specific to the extension in the first file name
        /// </summary>
        private void SetMetaDataByExtension(string extension)
        {
            // The match ignores case, so a lowercase extension such as "dt2" gets its own settings.
            switch (extension.ToUpperInvariant())
            {
                case "DT2":
                    NumberOfChannels = NumberOfChannels ?? 32;
                    NumberOfAdcBits = NumberOfAdcBits ?? 16;
                    VoltageResolution = VoltageResolution ?? 2e-7f;
                    SamplingFrequency = SamplingFrequency ?? 32000;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.RatLog64;
                    AdcMaximum = AdcMaximum ?? 65536;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 32768;
                    break;
                case "DT4":
                    NumberOfChannels = NumberOfChannels ?? 64;
                    NumberOfAdcBits = NumberOfAdcBits ?? 16;
                    VoltageResolution = VoltageResolution ?? 2e-7f;
                    SamplingFrequency = SamplingFrequency ?? 32000;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.RatLog64;
                    AdcMaximum = AdcMaximum ?? 65536;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 32768;
                    break;
                case "DT6":
                    NumberOfChannels = NumberOfChannels ?? 128;
                    NumberOfAdcBits = NumberOfAdcBits ?? 16;
                    VoltageResolution = VoltageResolution ?? 2e-7f;
                    SamplingFrequency = SamplingFrequency ?? 32000;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.RatLog128;
                    AdcMaximum = AdcMaximum ?? 65536;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 32768;
                    break;
                case "DT8":
                    NumberOfChannels = NumberOfChannels ?? 8;
                    NumberOfAdcBits = NumberOfAdcBits ?? 15;
                    VoltageResolution = VoltageResolution ?? 4.2e-7f;
                    SamplingFrequency = SamplingFrequency ?? 4000;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.LPMouse8;
                    AdcMaximum = AdcMaximum ?? 32768;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 16384;
                    break;
                case "DAT":
                    NumberOfChannels = NumberOfChannels ?? 16;
                    NumberOfAdcBits = NumberOfAdcBits ?? 12;
                    VoltageResolution = VoltageResolution ?? 3.3e-6f;
                    SamplingFrequency = SamplingFrequency ?? 31250;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.MouseLog16;
                    AdcMaximum = AdcMaximum ?? 4096;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 2048;
                    break;
                default:
                    NumberOfChannels = NumberOfChannels ?? 16;
                    NumberOfAdcBits = NumberOfAdcBits ?? 12;
                    VoltageResolution = VoltageResolution ?? 3.3e-6f;
                    SamplingFrequency = SamplingFrequency ?? 31250;
                    ThisLoggerType = ThisLoggerType ?? LoggerType.MouseLog16;
                    AdcMaximum = AdcMaximum ?? 4096;
                    AdcMinimum = AdcMinimum ?? 0;
                    AdcOffset = AdcOffset ?? 2048;
                    break;

            }
        }

        /// <summary>
        /// Determines the start time for each file based on the metadata, if it exists, and the file size 
        /// Assumes every file starts immediately after the end of the previous one.
        /// </summary>
        internal override void SetTimesOfFiles()
        {
            int numFiles = DataFiles.Length;
            RelativeStartTimesOfFiles = new float[numFiles];
            float relativeStartTime = 0;
            NumberOfBytes = 0;

            for (int i = 0; i < numFiles; i++)
            {
                RelativeStartTimesOfFiles[i] = relativeStartTime;
                FileInfo fileInfo = new FileInfo(DataFiles[i]);
                ulong numBytesInFile = (ulong)fileInfo.Length;
                NumberOfBytes += numBytesInFile;
                // Every sample is taken as 2 bytes. For example, 32 channels at 32000 Hz use 64000
                // bytes per ms, so a file of 64,000,000 bytes lasts 1000 ms.
                float durationMs = (float)(numBytesInFile / (2 * NumberOfChannels * (SamplingFrequency / 1000)));
                relativeStartTime += durationMs;
            }

            NumberOfMsInCollection = relativeStartTime;
        }

        /// <summary>
        /// Determines what data types present in the file collection based previously set meta data
        /// </summary>
        internal override void GetDataTypesPresent()
        {
            if (EventLogFile != null)
                DataTypesPresent |= DataTypes.Event;
            // Audio-only loggers return early, so they never get the Neural flag and their neural
            // channel list stays null.
            if (ThisLoggerType == LoggerType.AudioLog1 || ThisLoggerType == LoggerType.AudioLog2)
            {
                DataTypesPresent |= DataTypes.Audio;
                return;
            }
            DataTypesPresent |= DataTypes.Neural;
            if (AudioChannel != null)
                DataTypesPresent |= DataTypes.Audio;
            if (MotionSensorChannel != null)
                DataTypesPresent |= DataTypes.MotionSensor;
        }
	}
}

/*
 * Reads the event log loaded by LoadEventLogFiles through DllInterfaceFunctions, so that call must
 * come first. Each record is fetched as a six-string array, and its EventType and Details fields
 * are matched against EventType strings and parameter names. Old-format lookups walk backwards
 * from a given "File started" record to the nearest earlier setting. New-format lookups walk
 * forwards from a first-file index. Where a DLL status is checked, a non-zero value becomes an
 * EventLogParserException carrying the DLL's error text.
 */
using Event_File_Reader_9_2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace FileViewer.FileParser
{
    internal static class EventLogParser
    {
        /// <summary>
        /// Positions of the fields within each record array; Details holds ';'-separated "name =
        /// value" segments that every lookup splits and searches.
        /// </summary>
        private enum FieldNames
        {
            EventNumber = 0,
            EventType = 1,
            TimeStamp = 2,
            TimeMsFromMidnight = 3,
            TimeSource = 4,
            Details = 5,
        }

        /// <summary>
        /// Size of the buffer handed to the DLL for each record; it must cover every FieldNames
        /// position up to Details (5).
        /// </summary>
        const int numberOfFieldsInRecord = 6;        

        /// <summary>
        /// Loads the whole selection in one call; every other method here reads the records this
        /// call makes available.
        /// </summary>
        internal static void LoadEventLogFiles(string[] fileName)
        {
            int status = DllInterfaceFunctions.LoadFiles(fileName);

            if (status != 0)
                throw new EventLogParserException(DllInterfaceFunctions.GetErrorAsString(status));
        }

        /// <summary>
        /// Scans from the first record and returns the position of the first "File started" record
        /// whose Details digits equal the file's index, or -1 if none matches.
        /// </summary>
        internal static int FindThisFileStart(string thisFile)
        {
            int fileIndex = FilesCheck.GetIndexFromFile(thisFile);

            int numberOfEvents = 0;

            int status = DllInterfaceFunctions.GetNumberOfRecords(ref numberOfEvents);
            if (status != 0)
                throw new EventLogParserException(DllInterfaceFunctions.GetErrorAsString(status));

            for (int eventNum = 0; eventNum < numberOfEvents; eventNum++)
            {
                var eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.FileStarted.Value))
                {
                    // All digits in Details are joined, so "File index 12" gives 12 but "File
                    // index 12; 3 ch" would give 123; Details with no digit at all fails TryParse
                    // and throws.
                    bool success = int.TryParse(new string(eventRecord[(int)FieldNames.Details].Where(Char.IsDigit).ToArray()), out int indexFromFile);

                    if (!success)
                        throw new EventLogParserException("Failed to find index of file");

                    if (indexFromFile == fileIndex)
                    {
                        return eventNum;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Walks backwards from the record just before the file start and stops at the first record
        /// of the requested type that holds the parameter. Within that record, a later matching
        /// segment overwrites an earlier one.
        /// </summary>
        internal static decimal? GetValueFromEventFileOldFormat(int fileStartIndex, EventType eventType, OldFormatParameterType parameterType)
        {
            // A file start index of 0 or -1 makes this -1, and no record is read.
            int eventNum = fileStartIndex - 1;

            decimal? returnedValue = null;

            while (returnedValue == null && eventNum >= 0)
            {
                var eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(eventType.Value))
                {
                    var details = eventRecord[(int)FieldNames.Details].Split(';');

                    for (int i = 0; i < details.Length; i++)
                    {
                        if (details[i].IndexOf(parameterType.Value) >= 0)
                        {
                            // Takes the first number anywhere in the segment, e.g. "rate = -20.5
                            // kHz" gives -20.5; unlike the new-format pattern, a comma is not
                            // accepted as a decimal mark.
                            var match = Regex.Match(details[i], @"-?[0-9]*\.?[0-9]+");

                            // Parsed with the invariant culture, as the resolution is.
                            if (match.Success)
                                returnedValue = decimal.Parse(match.Value, CultureInfo.InvariantCulture);
                            else
                                throw new EventLogParserException($"Failed to find value for parameter {parameterType.Value}");
                        }
                    }
                }

                // Ends the search at the nearest record holding the parameter, so older values
                // further back are never read.
                if (returnedValue != null)
                    return returnedValue;

                eventNum--;  // Searching for most recent value of requested parameter

            }

            return returnedValue;
        }

        /// <summary>
        /// Searches backwards through PC-generated comments for the resolution segment; the last
        /// matching segment in the nearest matching record wins, and null means none was found
        /// before the file start.
        /// </summary>
        internal static float? GetResolutionFromEventLog(int fileStartIndex)
        {
            int eventNum = fileStartIndex - 1;

            float? resolution = null;

            while (resolution == null && eventNum >= 0)
            {
                var eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.PcGeneratedComment.Value))
                {
                    var details = eventRecord[(int)FieldNames.Details].Split(';');

                    for (int i = 0; i < details.Length; i++)
                    {
                        if (details[i].IndexOf(OldFormatParameterType.Resolution.Value) >= 0)
                        {
                            // Takes the text between the first '=' and the next 'V', e.g. "x =
                            // 0.195V" gives " 0.195"; a matching segment without '=' throws
                            // IndexOutOfRangeException.
                            bool success = float.TryParse(details[i].Split('=')[1].Split('V')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float value);

                            if (!success)
                                throw new EventLogParserException($"Failed to find value for the resolution");

                            resolution = value;
                        }
                    }
                }

                eventNum--;

            }

            return resolution;
        }

        /// <summary>
        /// Returns true for signed and false for unsigned ADC data, taken from the nearest earlier
        /// PC-generated comment that names the ADC bits; null if neither word appears.
        /// </summary>
        internal static bool? GetSignedOrUnsigned(int fileStartIndex)
        {
            int eventNum = fileStartIndex - 1;

            bool? returnedValue = null;

            while (returnedValue == null && eventNum >= 0)
            {
                string[] eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.PcGeneratedComment.Value))
                {
                    var details = eventRecord[(int)FieldNames.Details].Split(';');

                    for (int i = 0; i < details.Length; i++)
                    {
                        if (details[i].IndexOf(OldFormatParameterType.AdcBits.Value) >= 0)
                        {
                            string value = details[i].Split('=')[1];

                            // UNSIGNED must be tested first because "UNSIGNED" contains "SIGNED";
                            // in the reverse order, unsigned data would read as signed.
                            if (value.ToUpper().Contains("UNSIGNED"))
                                returnedValue = false;
                            else if (value.ToUpper().Contains("SIGNED"))
                                returnedValue = true;
                        }
                    }
                }

                eventNum--;  // searching for latest value of "Voltage range = x +/- ?VDC, AdcBits = ..."

            }

            return returnedValue;
        }

        /// <summary>
        /// Backward search for the logger name in PC-generated comments, starting before the file
        /// start.
        /// </summary>
        internal static LoggerType? GetLoggerTypeFromEventLogFlatFormat(int fileStartIndex)
        {
            int eventNum = fileStartIndex - 1;

            LoggerType? returnedValue = null;

            while (returnedValue == null && eventNum >= 0)
            {
                string[] eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.PcGeneratedComment.Value))
                {
                    var details = eventRecord[(int)FieldNames.Details].Split(';');

                    for (int i = 0; i < details.Length; i++)
                    {
                        if (details[i].IndexOf(OldFormatParameterType.LoggerType.Value) >= 0)
                        {
                            // Returns on the first matching segment even when the name is
                            // unrecognised and maps to null, so no earlier record is tried.
                            return GetLoggerTypeFromString(details[i].Split('=')[1].TrimStart(' '));
                        }
                    }
                }

                eventNum--;

            }

            return returnedValue;
        }

        /// <summary>
        /// Reads the logger name from the Details of the first "File started" record in the whole
        /// log instead of searching backwards.
        /// </summary>
        internal static LoggerType? GetLoggerTypeFromEventLogBlockFormat()
        {
            // Find first "File started" event
            int eventNum = 0;

            // eventNum receives the record count here and serves only as the loop bound.
            DllInterfaceFunctions.GetNumberOfRecords(ref eventNum);

            string[] eventRecord = new string[numberOfFieldsInRecord];

            for (int n = 0; n < eventNum; n++)
            {
                eventRecord = GetIndexedRecord(n);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.FileStarted.Value))
                {
                    break;  // found (first file started event)
                }
            }

            var details = eventRecord[(int)FieldNames.Details].Split(';');

            foreach (string s in details)
            {
                if (s.IndexOf(OldFormatParameterType.LoggerType.Value) >= 0)
                {
                    return GetLoggerTypeFromString(s.Split('=')[1].TrimStart(' '));
                }
            }

            return null;
        }

        /// <summary>
        /// Matching ignores case but not spacing or hyphens: "MouseLog-16V" maps to MouseLog16V,
        /// while "SpikeLog-64" gives null because only "SPIKELOG64" is listed. Callers trim only
        /// leading spaces, so a trailing space also gives null.
        /// </summary>
        internal static LoggerType? GetLoggerTypeFromString(string loggerString)
        {
            switch (loggerString.ToUpper())
            {
                case "SPIKELOG-16":
                    return LoggerType.SpikeLog16;
                case "MOUSELOG-16":
                    return LoggerType.MouseLog16;
                case "RATLOG-64":
                    return LoggerType.RatLog64;
                case "LOW POWER MOUSELOG-8":
                    return LoggerType.LPMouse8;
                case "MOUSELOG-16V":
                    return LoggerType.MouseLog16V;
                case "AUDIOLOG1":
                    return LoggerType.AudioLog1;
                case "MOUSELOG-16B":
                    return LoggerType.MouseLog16B;
                case "AUDIOLOG2":
                    return LoggerType.AudioLog2;
                case "MICROSTIM":
                    return LoggerType.MicroStim;
                case "SPIKELOG64":
                    return LoggerType.SpikeLog64;
                case "MOUSELOG-16C":
                    return LoggerType.MouseLog16C;
                case "RATLOG-128":
                    return LoggerType.RatLog128;
                case "XTRODELOGGER":
                    return LoggerType.Xtrode;
                case "MS9 WITH THERMISTOR":
                    return LoggerType.MS9;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the index of the first "file started" event in the event log. (i.e. the index of the oldest file in the dat file collection).
        /// </summary>
        internal static int GetFirstFileEventIndex()
        {
            int eventNum = 0;
            int numberOfEvents = 0;

            int status = DllInterfaceFunctions.GetNumberOfRecords(ref numberOfEvents);
            if (status != 0)
                throw new EventLogParserException(DllInterfaceFunctions.GetErrorAsString(status));

            // Stays -1, because a match returns from inside the loop; it is only the not-found
            // result.
            int fileStartedIndex = -1;

            while (eventNum < numberOfEvents && fileStartedIndex < 0)
            {
                var eventRecord = GetIndexedRecord(eventNum);

                if (eventRecord[(int)FieldNames.EventType].Equals(EventType.FileStarted.Value))
                {
                    return eventNum;
                }
                eventNum++;
            }

            return fileStartedIndex;
        }

        /// <summary>
        /// Scans forwards from firstFileIndex through records of every type; the first segment
        /// naming the audio-signed parameter whose value is exactly "true" or "false" decides. The
        /// comparison is case-sensitive, and other values are passed over.
        /// </summary>
        internal static bool? IsAudioSigned(int firstFileIndex)
        {
            bool? returnedValue = null;

            int eventNum = firstFileIndex;
            int numberOfEvents = 0;

            DllInterfaceFunctions.GetNumberOfRecords(ref numberOfEvents);

            while (returnedValue == null && eventNum < numberOfEvents)
            {
                string[] eventRecord = GetIndexedRecord(eventNum);

                var details = eventRecord[(int)FieldNames.Details].Split(';');

                foreach (string s in details)
                {
                    if (s.Contains(NewFormatParameterType.AudioSigned.Value))
                    {
                        string value = s.Split('=')[1].TrimStart(' ');

                        if (value.Equals("true"))
                            return true;

                        if (value.Equals("false"))
                            return false;
                    }
                }

                eventNum++;
            }

            return returnedValue;
        }

        /// <summary>
        /// Forward scan over records of every type; the first segment containing the parameter name
        /// decides the result.
        /// </summary>
        internal static decimal? GetValueFromEventFileNewFormat(NewFormatParameterType parameterType, int firstFileIndex)
        {
            decimal? returnedValue = null;

            int eventNum = firstFileIndex;
            int numberOfEvents = 0;

            DllInterfaceFunctions.GetNumberOfRecords(ref numberOfEvents);

            while (returnedValue == null && eventNum < numberOfEvents)
            {
                string[] eventRecord = GetIndexedRecord(eventNum);

                var details = eventRecord[(int)FieldNames.Details].Split(';');

                foreach (string s in details)
                {
                    if (s.Contains(parameterType.Value))
                    {
                        // The pattern also takes a comma as the decimal mark, so "1,5" matches
                        // and is read as 1.5 whatever the culture.
                        var match = Regex.Match(s, @"-?[0-9]*\.*\,?[0-9]+");

                        // A number is tried before the words, so any digit in the segment, even
                        // inside the name, takes priority over "true" (1) or "false" (0); a
                        // segment with neither throws.
                        if (match.Success)
                            returnedValue = decimal.Parse(match.Value.Replace(',', '.'), CultureInfo.InvariantCulture);

                        else if (s.Contains("true"))
                            returnedValue = 1;

                        else if (s.Contains("false"))
                            returnedValue = 0;

                        else
                            throw new EventLogParserException($"Failed to get the value for parameter {parameterType.Value}");
                    }

                    // Checked after each segment, so the first matching segment ends the whole
                    // search.
                    if (returnedValue != null)
                        return returnedValue;
                }

                eventNum++;
            }
            return returnedValue;
        }

        /// <summary>
        /// A new array is allocated for each call, so records held by callers never share a buffer.
        /// </summary>
        private static string[] GetIndexedRecord(int recordIndex)
        {
            string[] eventRecord = new string[numberOfFieldsInRecord];

            int status = DllInterfaceFunctions.GetIndexedRecord(recordIndex, eventRecord);
            if (status != 0)
                throw new EventLogParserException(DllInterfaceFunctions.GetErrorAsString(status));

            return eventRecord;
        }

        /// <summary>
        /// Determines if the set of data files are from a single recording, or from multiple recordings.
        /// </summary>
        public static void CheckIfMultipleRecordings()
        {
            // Compares "File started" and "Recording parameters" events. If any
            // recording-parameters event is found after the first record, it throws
            // MultipleRecordingsFoundException listing the file index range of each recording.
            int numberOfEvents = 0;

            int status = DllInterfaceFunctions.GetNumberOfRecords(ref numberOfEvents);
            if (status != 0)
                throw new EventLogParserException(DllInterfaceFunctions.GetErrorAsString(status));

            List<int> fileStartedIdx = new List<int>(5000);
            List<int> recordingParamsIndex = new List<int>(5000);
            List<int> recordingStartFileIdx;
            string[] eventRecord;
            List<int> recordingEndFileIdx;
            string[] lastFileStartedRecord;
            string msg;

            // Scanning starts at record 1, so record 0 falls in neither list.
            for (int i = 1; i < numberOfEvents; i++)
            {
                var record = GetIndexedRecord(i);

                if (record[(int)FieldNames.EventType].Equals(EventType.FileStarted.Value))
                {
                    fileStartedIdx.Add(i);
                }

                if (record[(int)FieldNames.EventType].Equals(EventType.RecordingParameters.Value))
                {
                    recordingParamsIndex.Add(i);
                }
            }

            if (recordingParamsIndex.Count == 0)  // There's only one recording
                return;

            recordingStartFileIdx = new List<int>(1000);

            eventRecord = GetIndexedRecord(fileStartedIdx[0]); //check first file started (first file idx)            
            recordingStartFileIdx.Add(GetFileIndexFromRecord(eventRecord[(int)FieldNames.Details]));

            recordingEndFileIdx = new List<int>(1000);
            int newRecordingIdx = 0;

            for (newRecordingIdx = 0; newRecordingIdx < recordingParamsIndex.Count; newRecordingIdx++)
            {
                // The last "File started" before the parameters event gives the previous
                // recording's last file; FindLast returns 0, the int default, when none precedes
                // it.
                int fileStartedForThisRecordingIdx = fileStartedIdx.FindLast(x => x < recordingParamsIndex[newRecordingIdx]);

                string[] fileStartedRecord = GetIndexedRecord(fileStartedForThisRecordingIdx);

                string fileStartedDetails = fileStartedRecord[(int)FieldNames.Details];

                // If that record marks a stopped recording, the record just before it supplies the
                // file index; at position 0 there is no earlier record, so this event is skipped.
                if (fileStartedRecord[(int)FieldNames.Details].Contains("Stopped recording"))   // Found the END of the recording
                {
                    if (fileStartedForThisRecordingIdx == 0)
                        continue;

                    fileStartedDetails = GetIndexedRecord(fileStartedForThisRecordingIdx - 1)[(int)FieldNames.Details];
                }

                // E.g. file index 4 here ends one recording at 4 and starts the next at 5.
                int tempEndFileIndex = GetFileIndexFromRecord(fileStartedDetails);

                recordingEndFileIdx.Add(tempEndFileIndex);
                recordingStartFileIdx.Add(tempEndFileIndex + 1);
            }

            // If every parameters event was skipped, nothing is reported and no exception is
            // thrown.
            if (recordingEndFileIdx.Count == 0)
                return;

            // The final end pairs with the last start added above, so both lists end up the same
            // length for the message loop.
            lastFileStartedRecord = GetIndexedRecord(fileStartedIdx[fileStartedIdx.Count - 1]);
            recordingEndFileIdx.Add(GetFileIndexFromRecord(lastFileStartedRecord[(int)FieldNames.Details]));

            msg = "The files you have chosen come from multiple recordings. Please choose files from within a single recording";

            for (int i = 0; i < recordingStartFileIdx.Count; i++)
            {
                // Produces lines such as "Recording 0: File index 0 to 4".
                msg += $"\nRecording {i}: File index {recordingStartFileIdx[i]} to {recordingEndFileIdx[i]}";
            }

            throw new MultipleRecordingsFoundException(msg);
        }

        /// <summary>
        /// Returns the joined digits of the first segment containing "FILE INDEX" in any case, e.g.
        /// " File index 7" gives 7. Returns -1 when no segment matches; a matching segment without
        /// digits makes int.Parse throw FormatException.
        /// </summary>
        private static int GetFileIndexFromRecord(string details)
        {
            var split = details.Split(';');

            for (int i = 0; i < split.Length; i++)
            {
                if (split[i].ToUpper().Contains("FILE INDEX"))
                {
                    return int.Parse(new string(split[i].Where(Char.IsDigit).ToArray()));
                }
            }

            return -1;
        }
    }
}

// Stand-in for Event_File_Reader_9_2.DllInterfaceFunctions, the logger maker's event-log reader,
// which can't be had. It reads a plain-text event log: one record a line, its six fields
// (EventNumber, EventType, TimeStamp, TimeMsFromMidnight, TimeSource, Details) separated by tabs.
// Status 0 is success; any other status has a message from GetErrorAsString.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Event_File_Reader_9_2
{
    public static class DllInterfaceFunctions
    {
        private const int Success = 0;
        private const int FileMissing = 1;
        private const int FileUnreadable = 2;
        private const int IndexOutOfRange = 3;
        private const int NothingLoaded = 4;
        private const int FieldsInRecord = 6;

        private static List<string[]> records;
        private static readonly Dictionary<int, string> errors = new Dictionary<int, string>();

        /// <summary>
        /// Loads the event log. Given an old-format .NLE log it reads that file; given the data
        /// files of a new-format recording it reads the event log beside them, the file whose last
        /// eight name characters before the extension contain EVENT.
        /// </summary>
        public static int LoadFiles(string[] fileNames)
        {
            records = null;
            if (fileNames == null || fileNames.Length == 0)
                return Fail(FileMissing, "No event log file was given.");

            string logFile = fileNames.Length == 1 && IsLogName(fileNames[0]) ? fileNames[0] : FindLogBeside(fileNames);
            if (logFile == null || !File.Exists(logFile))
                return Fail(FileMissing, "Event log file not found: " + (logFile ?? Path.GetDirectoryName(fileNames[0])));

            var loaded = new List<string[]>();
            try
            {
                foreach (var line in File.ReadAllLines(logFile))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    var fields = line.Split('\t');
                    if (fields.Length != FieldsInRecord)
                        return Fail(FileUnreadable, "Event log " + logFile + " is unreadable: record " + (loaded.Count + 1) + " has " + fields.Length + " fields.");
                    loaded.Add(fields);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return Fail(FileUnreadable, "Event log " + logFile + " is unreadable: " + e.Message);
            }
            records = loaded;
            return Success;
        }

        public static string GetErrorAsString(int status)
        {
            return errors.TryGetValue(status, out var message) ? message : "Event log reader status " + status;
        }

        public static int GetNumberOfRecords(ref int numberOfRecords)
        {
            if (records == null)
                return Fail(NothingLoaded, "No event log is loaded.");
            numberOfRecords = records.Count;
            return Success;
        }

        /// <summary>
        /// Copies the six fields of record recordIndex into the caller's array.
        /// </summary>
        public static int GetIndexedRecord(int recordIndex, string[] record)
        {
            if (records == null)
                return Fail(NothingLoaded, "No event log is loaded.");
            if (recordIndex < 0 || recordIndex >= records.Count)
                return Fail(IndexOutOfRange, "Event record " + recordIndex + " is out of range (" + records.Count + " records).");
            Array.Copy(records[recordIndex], record, FieldsInRecord);
            return Success;
        }

        private static bool IsLogName(string fileName)
        {
            if (fileName.EndsWith("NLE", StringComparison.OrdinalIgnoreCase))
                return true;
            var name = Path.GetFileNameWithoutExtension(fileName);
            return name.Substring(Math.Max(0, name.Length - 8)).IndexOf("EVENT", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string FindLogBeside(string[] dataFiles)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(dataFiles[0]));
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory).Where(IsLogName).Where(f => !f.EndsWith("NLE", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault()
                : null;
        }

        private static int Fail(int status, string message)
        {
            errors[status] = message;
            return status;
        }
    }
}

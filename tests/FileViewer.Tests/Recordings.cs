using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileViewer.Tests
{
    /// <summary>
    /// Writes small recordings and the text event logs the event-log reader stand-in reads.
    /// </summary>
    internal static class Recordings
    {
        public const string NewFormatParameters = "Number of channels = 8; Sampling Period = 62.5; ADC Resolution = 0.195; Number of neural bits = 16; Neural data signed = false; Audio Sampling rate = 16000; Number of audio bits = 16; Audio data signed = true; Gyroscope Range = 250; Accelerometer Range = 19.62";

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "fv" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes an event log, one record a line, six tab-separated fields, from (EventType, Details) pairs.
        /// </summary>
        public static string WriteEventLog(string path, params (string type, string details)[] records)
        {
            File.WriteAllLines(path, records.Select((r, i) => string.Join("\t", i, r.type, "00:00:0" + i, i * 1000, "PC", r.details)));
            return path;
        }

        public static string WriteNewFormatEventLog(string folder, string loggerType = "MS9 WITH THERMISTOR", string parameters = NewFormatParameters)
        {
            return WriteEventLog(Path.Combine(folder, "NEUR_EVENTLOG.DF1"),
                ("File started", "File index = 0; Logger type = " + loggerType),
                ("PC-generated comment", parameters));
        }
    }
}

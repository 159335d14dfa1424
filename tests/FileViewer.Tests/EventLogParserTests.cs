/*
 * Checks the event log parser on logs written into new folders: finding the log beside the data
 * files, reading the logger type and numeric parameters, reading numbers the same way in any
 * thread culture, and the errors for a missing, unreadable or repeated-recording log. The parser
 * is called statically. LoadEventLogFiles returns nothing, and the queries after it take no log
 * argument, so they read state left by the last load. Each query is addressed by an event index
 * that GetFirstFileEventIndex or FindThisFileStart returns.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using FileViewer.FileParser;
using Xunit;

namespace FileViewer.Tests
{
    public class EventLogParserTests
    {
        [Fact]
        public void ReadsLoggerTypeChannelsAndSamplingPeriodBesideTheDataFiles()
        {
            var folder = Recordings.NewFolder();
            Recordings.WriteNewFormatEventLog(folder);
            var dataFiles = new[] { Path.Combine(folder, "NEUR0000.DF1") };

            // Only the data file path is passed, and the log is found from it in the same folder;
            // the missing-log test below shows a load fails when no log is there.
            EventLogParser.LoadEventLogFiles(dataFiles);
            int first = EventLogParser.GetFirstFileEventIndex();

            Assert.Equal(0, first);
            // A new-format log is read through the block-format logger type call, while the
            // old-format test below uses the flat-format call with an event index.
            Assert.Equal(LoggerType.MS9, EventLogParser.GetLoggerTypeFromEventLogBlockFormat());
            // Parameters come back as decimal, so 62.5 compares exactly, with no float rounding.
            Assert.Equal(8m, EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.NumberOfChannels, first));
            Assert.Equal(62.5m, EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcPeriod, first));
            Assert.True(EventLogParser.IsAudioSigned(first));
        }

        [Fact]
        public void DecimalMarksAndSpacesAfterEqualsReadAsWrittenInAnyCulture()
        {
            var folder = Recordings.NewFolder();
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE uses a comma as its decimal mark, so 19.62 below must still read as 19.62
                // rather than follow the thread culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // An old-format log puts the parameters in a PC-generated comment and its
                // continuation record, as semicolon-separated name = value pairs with spaces
                // around the equals sign.
                var log = Recordings.WriteEventLog(Path.Combine(folder, "NEUR.NLE"),
                    ("PC-generated comment", "Logger type = MOUSELOG-16;Number of channels = 8"),
                    ("...Continued", "Accelerometer Range = 19.62"),
                    ("File started", "File index 0"));
                EventLogParser.LoadEventLogFiles(new[] { log });
                int index = EventLogParser.FindThisFileStart(Path.Combine(folder, "NEUR0000.DAT"));
                Assert.Equal(LoggerType.MouseLog16, EventLogParser.GetLoggerTypeFromEventLogFlatFormat(index));
                // AccelerometerMax is read from the ContinuationRecord event, not from the comment
                // that holds the logger type.
                Assert.Equal(19.62m, EventLogParser.GetValueFromEventFileOldFormat(index, EventType.ContinuationRecord, OldFormatParameterType.AccelerometerMax));

                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // The reverse case: the culture is invariant, but the log itself writes the period
                // as 62,5, and it must still read as 62.5.
                Recordings.WriteNewFormatEventLog(folder, parameters: Recordings.NewFormatParameters.Replace("62.5", "62,5"));
                EventLogParser.LoadEventLogFiles(new[] { Path.Combine(folder, "NEUR0000.DF1") });
                Assert.Equal(62.5m, EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcPeriod, EventLogParser.GetFirstFileEventIndex()));
            }
            finally
            {
                // Restores the thread's culture so later tests on this thread parse as before.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MissingOrMalformedLogIsAnError()
        {
            var folder = Recordings.NewFolder();
            var dataFiles = new[] { Path.Combine(folder, "NEUR0000.DF1") };
            // With no log beside the data file, the load throws rather than going on without a
            // log.
            var missing = Assert.Throws<EventLogParserException>(() => EventLogParser.LoadEventLogFiles(dataFiles));
            Assert.Contains("not found", missing.Message);

            // A line with only an index, a type and one text field is refused as unreadable.
            File.WriteAllText(Path.Combine(folder, "NEUR_EVENTLOG.DF1"), "0\tFile started\tno more fields\n");
            var malformed = Assert.Throws<EventLogParserException>(() => EventLogParser.LoadEventLogFiles(dataFiles));
            Assert.Contains("unreadable", malformed.Message);
        }

        [Fact]
        public void SecondRecordingParametersRecordIsRefused()
        {
            var folder = Recordings.NewFolder();
            // After File index 1, a second Recording parameters record starts another recording,
            // which runs to File index 2.
            Recordings.WriteEventLog(Path.Combine(folder, "NEUR_EVENTLOG.DF1"),
                ("File started", "File index = 0; Logger type = MS9 WITH THERMISTOR"),
                ("PC-generated comment", Recordings.NewFormatParameters),
                ("File started", "File index = 1"),
                ("Recording parameters", Recordings.NewFormatParameters),
                ("File started", "File index = 2"));

            EventLogParser.LoadEventLogFiles(new[] { Path.Combine(folder, "NEUR0000.DF1") });

            // The load itself succeeds; the repeat is only reported by CheckIfMultipleRecordings,
            // whose message names the file indices after the repeated record, here 2 to 2.
            var e = Assert.Throws<MultipleRecordingsFoundException>(() => EventLogParser.CheckIfMultipleRecordings());
            Assert.Contains("File index 2 to 2", e.Message);
        }
    }
}

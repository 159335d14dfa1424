using System.IO;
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

            EventLogParser.LoadEventLogFiles(dataFiles);
            int first = EventLogParser.GetFirstFileEventIndex();

            Assert.Equal(0, first);
            Assert.Equal(LoggerType.MS9, EventLogParser.GetLoggerTypeFromEventLogBlockFormat());
            Assert.Equal(8m, EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.NumberOfChannels, first));
            Assert.Equal(62.5m, EventLogParser.GetValueFromEventFileNewFormat(NewFormatParameterType.AdcPeriod, first));
            Assert.True(EventLogParser.IsAudioSigned(first));
        }

        [Fact]
        public void MissingOrMalformedLogIsAnError()
        {
            var folder = Recordings.NewFolder();
            var dataFiles = new[] { Path.Combine(folder, "NEUR0000.DF1") };
            var missing = Assert.Throws<EventLogParserException>(() => EventLogParser.LoadEventLogFiles(dataFiles));
            Assert.Contains("not found", missing.Message);

            File.WriteAllText(Path.Combine(folder, "NEUR_EVENTLOG.DF1"), "0\tFile started\tno more fields\n");
            var malformed = Assert.Throws<EventLogParserException>(() => EventLogParser.LoadEventLogFiles(dataFiles));
            Assert.Contains("unreadable", malformed.Message);
        }

        [Fact]
        public void SecondRecordingParametersRecordIsRefused()
        {
            var folder = Recordings.NewFolder();
            Recordings.WriteEventLog(Path.Combine(folder, "NEUR_EVENTLOG.DF1"),
                ("File started", "File index = 0; Logger type = MS9 WITH THERMISTOR"),
                ("PC-generated comment", Recordings.NewFormatParameters),
                ("File started", "File index = 1"),
                ("Recording parameters", Recordings.NewFormatParameters),
                ("File started", "File index = 2"));

            EventLogParser.LoadEventLogFiles(new[] { Path.Combine(folder, "NEUR0000.DF1") });

            var e = Assert.Throws<MultipleRecordingsFoundException>(() => EventLogParser.CheckIfMultipleRecordings());
            Assert.Contains("File index 2 to 2", e.Message);
        }
    }
}

/*
 * Event type names compared with each record's EventType field. Each property returns a new
 * instance on every read, so comparisons use Value and a change to one instance's Value affects no
 * other.
 */
namespace FileViewer.FileParser
{
    public class EventType
    {
        private EventType(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public static EventType PcGeneratedComment => new EventType("PC-generated comment");
        public static EventType FileStarted => new EventType("File started");
        public static EventType RecordingParameters => new EventType("Recording parameters");
        public static EventType ContinuationRecord => new EventType("...Continued");
    }
}

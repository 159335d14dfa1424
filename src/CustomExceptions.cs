/*
 * Declares five exception types. Each derives directly from Exception and only passes a
 * caller-supplied message to the base class, with no extra state or constructors.
 */
using System;

namespace FileViewer
{
    public class NoChannelsFoundException : Exception
    {
        /// <summary>
        /// With only a message constructor, throwers cannot attach an inner exception to this type.
        /// </summary>
        public NoChannelsFoundException(string message) : base(message)
        {
        }
    }

    public class ChannelToExtractNotFoundException : Exception
    {
        public ChannelToExtractNotFoundException(string message) : base(message)
        {
        }
    }

    public class BlockIdentifiersNotFoundException : Exception
    {
        public BlockIdentifiersNotFoundException(string message) : base(message)
        {
        }
    }

    public class MotionSensorDataNotWritten : Exception
    {
        public MotionSensorDataNotWritten(string message) : base(message)
        {

        }
    }

    public class MultipleRecordingsFoundException : Exception
    {
        public MultipleRecordingsFoundException(string message) : base(message)
        {

        }
    }
}

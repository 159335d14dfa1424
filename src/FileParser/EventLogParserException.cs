/*
 * Exception carrying DLL error text or event log parse failures.
 */
using System;

namespace FileViewer.FileParser
{
    public class EventLogParserException : Exception
    {
        public EventLogParserException(string message) : base(message)
        {
        }
    }
}

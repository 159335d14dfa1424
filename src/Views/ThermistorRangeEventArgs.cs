/*
 * Event data carrying a single integer thermistor range, fixed at construction and read-only to
 * handlers.
 */
using System;

namespace FileViewer.Views
{
    public class ThermistorRangeEventArgs : EventArgs
    {
        public int ThermistorRange { get; private set; }
        public ThermistorRangeEventArgs(int thermistorRangeValue)
        {
            ThermistorRange = thermistorRangeValue;
        }
    }
}

/*
 * Event data carrying a single integer altimeter range, set once at construction and read-only
 * afterwards.
 */
using System;

namespace FileViewer.Views
{
    public class AltimeterRangeEventArgs : EventArgs
    {
        public int AltimeterRange { get; private set; }
        public AltimeterRangeEventArgs(int altimeterRangeValue)
        {
            AltimeterRange = altimeterRangeValue;
        }
    }
}

using System;

namespace FileViewer.Views
{
    /// <summary>
    /// Event arguments for the various filters
    /// </summary>
    public class FiltersEventArgs : EventArgs
    {
        /// <summary> Data type </summary>
        public readonly FilterDataTypes DataType;

        /// <summary> Constructor </summary>
        public FiltersEventArgs(FilterDataTypes dataType)
        {
            // Identifies which filter data type changed so one handler can serve all filters.
            DataType = dataType;
        }
    }
}

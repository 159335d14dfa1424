using System.Collections.Generic;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Tools for creating and drawing axis
    /// </summary>
    public abstract class YAxis
    {
        internal const int yAxisTickLength = 2;

        public List<float> yAxisTickLocations { get; protected set; }
        public List<string> yAxisTickLabels { get; protected set; }

        protected YAxis()
        {

        }
    }
}

/*
 * Carries one view's altimeter readings and their times in milliseconds from the view start, as
 * built by ExtractAltimeterData. A null reading marks time with no data, and averageValue covers
 * every block read, not only the view.
 */
using System.Collections.Generic;

namespace FileViewer.DataProcessors
{
    public struct AltimeterStructure
    {
        public List<uint?> altimeterData;
        public List<uint> timestamps;
        public float samplingFrequency;
        public int numberOfNullPoints;
        public double averageValue;

        public AltimeterStructure(List<uint?> altimeterData, List<uint> timestamps, float samplingFrequency, int numberOfNullPoints, double averageValue)
        {
            this.altimeterData = altimeterData;
            this.timestamps = timestamps;
            this.samplingFrequency = samplingFrequency;
            this.numberOfNullPoints = numberOfNullPoints;
            this.averageValue = averageValue;
        }
    }
}

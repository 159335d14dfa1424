/*
 * Carries one view's thermistor samples, one list per sensor, with times in milliseconds from the
 * view start, as built by ExtractThermistorData. firstValues holds each sensor's first sample only
 * when the caller asked for it and is otherwise empty.
 */
using System.Collections.Generic;

namespace FileViewer.DataProcessors
{
    public struct ThermistorStructure
    {
        public List<List<ushort>> thermistorData;
        public List<uint> timestamps;
        public float samplingFrequency;
        public int numberOfNullPoints;
        public List<float> firstValues;

        public ThermistorStructure(List<List<ushort>> thermistorData, List<uint> timestamps, float samplingFrequency, int numberOfNullPoints, List<float> firstValues)
        {
            this.thermistorData = thermistorData;
            this.timestamps = timestamps;
            this.samplingFrequency = samplingFrequency;
            this.numberOfNullPoints = numberOfNullPoints;
            this.firstValues = firstValues;
        }

    }
}

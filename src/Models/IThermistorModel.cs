/*
 * Declares the thermistor structure, nested float lists to plot and the null-point count, all
 * read-only.
 */
using System.Collections.Generic;
using FileViewer.DataProcessors;

namespace FileViewer.Models
{
    public interface IThermistorModel
    {
        ThermistorStructure ThermistorStruct { get; }
        List<List<float>> DataToPlot { get; }
        int NumberOfNullPoints { get; }
    }
}

/*
 * Declares nested multiple-magnetometer data lists and their null-point count.
 */
using System.Collections.Generic;

namespace FileViewer.Models
{
    public interface IMultipleMagnetometerModel
    {
        List<List<List<float>>> MultipleMagnetometerData { get; }
        int NullPoints { get; }
    }
}

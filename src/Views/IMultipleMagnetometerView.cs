/*
 * Declares how multiple-magnetometer data is pushed into a view and how one sensor's range is
 * rescaled.
 */
using System.Collections.Generic;

namespace FileViewer.Views
{
    public interface IMultipleMagnetometerView
    {
        void UpdateDataInView(List<List<List<float>>> multipleMagnetometerData, int nullPoints);
        void ScalePointsToViewRange(int sensorIdx, decimal newRange);
    }
}

/*
 * Gives the shared motion extraction a fixed magnetometer frequency for windowing magnetometer
 * samples.
 */
namespace FileViewer.DataProcessors
{
    internal class OldFileFormatDataExtractor:DataExtractor
    {
        protected override float GetMagnetometerFrequency()
        {
            return ((float) (30.0/0.27));
        }
    }
}

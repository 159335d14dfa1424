/*
 * Declares delegate types for file loading, play speed, filters, thermistor and altimeter ranges,
 * RMS calculation and multiple-magnetometer scale changes. Each pairs a sender with its own
 * EventArgs type.
 */
namespace FileViewer.Views
{
    public delegate void LoadFilesEventHandler(object sender, LoadFileEventArgs e);

    public delegate void PlaySpeedEventHandler(object sender, PlaySpeedEventArgs e);

    public delegate void OnFilterEventHandler(object sender, FiltersEventArgs e);

    public delegate void ThermistorRangeEventHandler(object sender, ThermistorRangeEventArgs e);

    public delegate void AltimeterRangeEventHandler(object sender, AltimeterRangeEventArgs e);

    public delegate void CalculateRmsEventHandler(object sender, CalculateRmsEventArgs e);

    public delegate void MultipleMagnetometerEventHandler(object sender, MultipleMagnetometerScaleEventArgs e);
}

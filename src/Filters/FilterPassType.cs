namespace FileViewer.Filters
{
    /// <summary>
    /// Filter pass types, in the order of the custom filter form's list.
    /// </summary>
    public enum FilterPassType
    {
        LowPass = 0,
        HighPass = 1,
        BandPass = 2,
        BandStop = 3
    }
}

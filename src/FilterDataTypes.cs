namespace FileViewer
{
    /// <summary>
    /// The data streams a filter chain can be applied to.
    /// </summary>
    public enum FilterDataTypes
    {
        None,
        Continuous,
        Spike,
        Audio
    }
}

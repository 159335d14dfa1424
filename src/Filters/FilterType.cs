namespace FileViewer.Filters
{
    /// <summary>
    /// Filter families, in the order of the custom filter form's list.
    /// </summary>
    public enum FilterType
    {
        Bessel = 0,
        Butterworth = 1,
        ChebyshevI = 2,
        ChebyshevII = 3,
        Elliptic = 4
    }
}

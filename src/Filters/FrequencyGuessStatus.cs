/*
 * Tells whether a guessed frequency is good, too high or too low.
 */
namespace FileViewer.Filters
{
    public enum FrequencyGuessStatus
    {
        Good,
        TooHigh,
        TooLow
    }
}

/// <summary>
/// Only AudioLog1 and AudioLog2 count as audio loggers here.
/// </summary>
public static class LoggerTypeExtension {
    public static bool IsAudioLogger(this LoggerType loggerType) 
    {
        return loggerType == LoggerType.AudioLog1 || loggerType == LoggerType.AudioLog2;
    }
}

/// <summary>
/// The kinds of data logger a recording can come from, as named in the event log.
/// </summary>
public enum LoggerType
{
    SpikeLog16,
    MouseLog16,
    RatLog64,
    LPMouse8,
    MouseLog16V,
    AudioLog1,
    MouseLog16B,
    AudioLog2,
    MicroStim,
    SpikeLog64,
    MouseLog16C,
    RatLog128,
    Xtrode,
    MS9,
    RatLogDuo
}

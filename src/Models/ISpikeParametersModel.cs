/*
 * Declares pre- and post-spike times in milliseconds, hysteresis, and a check of new values.
 */
namespace FileViewer.Models
{
    public interface ISpikeParametersModel
    {
        int PreSpikeMs { get; }
        int PostSpikeMs { get; }
        double Hysteresis { get; }

        bool CheckValues(int prespike, int postspike, float hysteresis);
    }
}

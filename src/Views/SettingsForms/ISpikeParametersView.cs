/*
 * Declares the spike parameter window: an apply event, a text update and show.
 */
namespace FileViewer.Views.SettingsForms
{
    public interface ISpikeParametersView
    {
        event SpikeParametersView.SpikeParametersEventHandler Apply;

        void UpdateText(int preSpikeMs, int postSpikeMs, double hysteresis);
        void Show();
    }
}

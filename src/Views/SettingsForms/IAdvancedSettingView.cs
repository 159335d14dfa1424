/*
 * Declares the advanced settings window: an apply event, data-present toggles, show and close.
 */
namespace FileViewer.Views.SettingsForms
{
    public interface IAdvancedSettingView
    {
        event CustomEventsHandler OnApplyAdvancedSettings;

        void SetContinuousDataStatus(bool status);
        void SetAudioDataStatus(bool status);
        void Show();
        void Close();
    }
}

/*
 * Declares delegates for advanced settings, new custom filter and multiple-filter apply events,
 * each with its own arguments type.
 */
namespace FileViewer.Views.SettingsForms
{
    public delegate void CustomEventsHandler(object sender, AdvancedSettingsEventArgs e);

    public delegate void NewCustomFilterHandler(object sender, EventArgsCustomFilter e);

    public delegate void ApplyMultipleFiltersEventHandler(object sender, ApplyMultipleFiltersEventArgs e);
}

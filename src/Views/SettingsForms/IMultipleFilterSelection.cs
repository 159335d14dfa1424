/*
 * Declares the filter selection window: events for choosing a custom filter and applying several
 * filters, and methods to fill its list of filter names.
 */
using System;

namespace FileViewer.Views.SettingsForms
{
    public interface IMultipleFilterSelection
    {
        event EventHandler OnSelectCustom;
        event ApplyMultipleFiltersEventHandler ApplyMultipleFilters;

        void UpdateFilterSelections(string[] filterNames);
        void AddCustomFilter(string filterName);
        void AddFilterToList(string filterName);
        void Dispose();
        void Show();
    }
}

using System;
using System.Collections.Generic;
using FileViewer.Filters;
using FileViewer.Models;
using FileViewer.Views.SettingsForms;
using System.Windows.Forms;
using FileViewer.Views;


namespace FileViewer.Presenters
{
    /// <summary>
    /// Forwards selection-form events to listeners and pushes filter names into the form; it holds
    /// no filter logic of its own.
    /// </summary>
    internal class MultipleFilterPresenter
    {
        // No multiple filter model exists, rather model is reused, since methods are generic for both.
        private IFilterModel FilterModel { get; set; }
        private IMultipleFilterSelection FilterView { get; set; }

        public event EventHandler OpenNewFilterForm;
        public event ApplyMultipleFiltersEventHandler ApplyMultipleFilters; 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filterModel">Model for filter object</param>
        /// <param name="filterView">View showing options for multiple filter selection</param>
        public MultipleFilterPresenter(IFilterModel filterModel, MultipleFilterSelection filterView)
        {
            FilterModel = filterModel;
            FilterView = filterView;
            SubscribeToViewEvents();
        }

        /// <summary>
        /// Subscribe to custom events from filter view
        /// </summary>
        private void SubscribeToViewEvents()
        {
            FilterView.OnSelectCustom += FilterView_OnSelectCustom;
            FilterView.ApplyMultipleFilters += FilterView_ApplyMultipleFilters; 
        }

        /// <summary>
        /// Unsubscribe to custom events from filterView
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            FilterView.OnSelectCustom -= FilterView_OnSelectCustom;
            FilterView.ApplyMultipleFilters -= FilterView_ApplyMultipleFilters;
        }

        /// <summary>
        /// De-subscribes from events
        /// </summary>
        public void Dispose()
        {
            // Handlers are removed before the view is disposed so that no callback reaches a
            // disposed form.
            UnsubscribeToViewEvents();
            FilterView.Dispose();
        }

        /// <summary>
        /// Called when the apply button is pressed in the filter view.
        /// </summary>
        /// <param name="sender">derived from button being pressed</param>
        /// <param name="e">contains the list selected in the view, and a string to save the selection as</param>
        private void FilterView_ApplyMultipleFilters(object sender, ApplyMultipleFiltersEventArgs e)
        {
            // The original sender is passed through so listeners see the view control that raised
            // the apply.
            ApplyMultipleFilters?.Invoke(sender, e);
        }

        /// <summary>
        /// Method adds custom filter name to the view in the box containing filters
        /// </summary>
        /// <param name="filterName"></param>
        public void AddFilterOptionToView(string filterName)
        {
            FilterView.AddCustomFilter(filterName);
        }

        /// <summary>
        /// Method which adds the imported filter from text file to the list box of filters for
        /// selection. 
        /// </summary>
        /// <param name="filterName">string for selected filter</param>
        public void AddImportedFilterToView(string filterName)
        {
            FilterView.AddFilterToList(filterName);
        }


        /// <summary>
        /// Open new filter form if the custom option is selected in the custom box.
        /// </summary>
        /// <param name="sender">from check box selected as 'custom filter'</param>
        /// <param name="e">Event arguments</param>
        private void FilterView_OnSelectCustom(object sender, EventArgs e)
        {
            // Unlike the apply event, this one reports the presenter as sender rather than the
            // view.
            OpenNewFilterForm?.Invoke(this, e);
        }

        /// <summary>
        /// Method to open the multiple selection form of filters
        /// </summary>
        public void OpenMultipleFilterSelection()
        {
            // Show is modeless, so this call returns at once while the form stays open.
            FilterView.Show();
        }

        /// <summary>
        /// Update the filter view with the names of the new filters
        /// </summary>
        /// <param name="filterNames">List of filter names to be added or updated</param>
        public void UpdateFilterSelections(string[] filterNames)
        {
            FilterView.UpdateFilterSelections(filterNames);
        }
    }
}

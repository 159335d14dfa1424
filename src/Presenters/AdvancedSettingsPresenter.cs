/*
 * Lets the user edit three filter buffer lengths in a form and writes them back to the model. The
 * constructor subscribes to the model, builds the view seeded with the model's current continuous,
 * spike and audio buffer values, then subscribes to the view. Applying the form copies its values
 * into the model and raises SettingsUpdated. Model changes to data presence are pushed back into
 * the view. Dispose detaches both subscriptions and closes the form.
 */
using System;
using System.ComponentModel;
using FileViewer.Models;
using FileViewer.Views.SettingsForms;
using FileViewer.Views;

namespace FileViewer.Presenters
{
    class AdvancedSettingsPresenter
    {
        /// <summary>
        /// View for the advanced settings form.
        /// </summary>
        IAdvancedSettingView AdvancedSettingsView { get; set; }

        /// <summary>
        /// Model holding the filter buffer settings.
        /// </summary>
        IAdvancedSettingsModel AdvancedSettingsModel { get; set; }

        /// <summary>
        /// Raised after an apply has been copied into the model, with the view's
        /// AdvancedSettingsEventArgs passed through unchanged as the event data.
        /// </summary>
        public event EventHandler SettingsUpdated;

        public AdvancedSettingsPresenter(IAdvancedSettingsModel advancedSettingsModel)
        {
            AdvancedSettingsModel = advancedSettingsModel;
            SubscribeToModelEvents();

            // The view receives the buffer values at construction, so it opens showing the model's
            // values.
            AdvancedSettingsView = new AdvancedSettingView(advancedSettingsModel.ContinuousFilterBuffer,
                advancedSettingsModel.SpikeFilterBuffer, advancedSettingsModel.AudioFilterBuffer);
            SubscribeToViewEvents();
        }

        /// <summary>
        /// Handlers are detached before the form closes so that neither the closed view nor the
        /// model keeps calling back into this presenter.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeToViewEvents();
            UnsubscribeToModelEvents();
            AdvancedSettingsView.Close();
        }

        /// <summary>
        /// Unsubscribe from <see cref="IAdvancedSettingsModel"/> events.
        /// </summary>
        private void UnsubscribeToModelEvents()
        {
            AdvancedSettingsModel.PropertyChanged -= new PropertyChangedEventHandler(AdvancedSettingsModel_PropertyChanged);
        }

        /// <summary>
        /// Unsubscribe from <see cref="IAdvancedSettingView"/> events.
        /// </summary>
        private void UnsubscribeToViewEvents()
        {
            AdvancedSettingsView.OnApplyAdvancedSettings -= AdvancedSettingsView_OnApplyAdvancedSettings;
        }

        /// <summary>
        /// Subscribe to <see cref="IAdvancedSettingsModel"/> events.
        /// </summary>
        private void SubscribeToModelEvents()
        {
            AdvancedSettingsModel.PropertyChanged += new PropertyChangedEventHandler(AdvancedSettingsModel_PropertyChanged);
        }

        /// <summary>
        /// Subscribe to <see cref="IAdvancedSettingView"/> events.
        /// </summary>
        private void SubscribeToViewEvents()
        {
            AdvancedSettingsView.OnApplyAdvancedSettings += new CustomEventsHandler(AdvancedSettingsView_OnApplyAdvancedSettings);
        }

        private void AdvancedSettingsView_OnApplyAdvancedSettings(object sender, AdvancedSettingsEventArgs e)
        {
            // All three buffers are written before SettingsUpdated fires, so listeners read the
            // model with the whole apply in place.
            AdvancedSettingsModel.AudioFilterBuffer = e.NBackAudio;
            AdvancedSettingsModel.ContinuousFilterBuffer = e.NBackContinuous;
            AdvancedSettingsModel.SpikeFilterBuffer = e.NBackSpike;

            SettingsUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Event Handler for when AdvancedSettingsModel's Properties are changed.
        /// </summary>
        private void AdvancedSettingsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;

            // Property names are matched as literal strings and must equal the model's property
            // names; any other name, including a null or empty one, changes nothing in the view.
            switch (propertyName)
            {
                case "IsContinuousDataPresent":
                    AdvancedSettingsView.SetContinuousDataStatus(AdvancedSettingsModel.IsContinuousDataPresent);
                    break;
                case "IsAudioDataPresent":
                    AdvancedSettingsView.SetAudioDataStatus(AdvancedSettingsModel.IsAudioDataPresent);
                    break;
            }             
        }

        public void OpenForm()
        {
            AdvancedSettingsView.Show();
        }
    }
}

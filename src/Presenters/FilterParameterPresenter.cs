/*
 * Validates custom filter settings entered in a parameter form before passing them on. Each add or
 * plot request is checked for a name FilterModel does not already list, and for frequencies and
 * Chebyshev parameters within limits derived from the model's sampling frequency. An error message
 * is printed for the first check that fails. A valid add is re-raised as AddCustomFilter, after
 * which the form is unsubscribed, closed and disposed; a valid plot is re-raised as
 * PlotCustomFilter and the form stays open.
 */
using FileViewer.Errors;
using FileViewer.Filters;
using FileViewer.Models;
using FileViewer.Views.SettingsForms;
using System;
using System.Linq;

namespace FileViewer.Presenters
{
    internal class FilterParameterPresenter
    {
        #region Events

        public event NewCustomFilterHandler AddCustomFilter;

        public event NewCustomFilterHandler PlotCustomFilter;

        #endregion Events

        #region Properties

        private IFilterModel FilterModel
        {
            get;
            set;
        }

        private IFilterParameterForm FilterParameterForm
        {
            get;
            set;
        }
        #endregion

        public FilterParameterPresenter( IFilterModel filterModel, IFilterParameterForm filterParameterForm )
        {
            FilterModel = filterModel;
            FilterParameterForm = filterParameterForm;
            SubscribeToViewEvents();
        }

        /// <summary>
        /// Shows the form modally; this presenter's handlers run while the dialog is open.
        /// </summary>
        public void OpenForm()
        {
            FilterParameterForm.ShowDialog();
        }

        #region Event management

        private void SubscribeToViewEvents()
        {
            FilterParameterForm.AddCustomFilter += FilterParameterForm_AddCustomFilter;
            FilterParameterForm.PlotCustomFilter += FilterParameterForm_PlotCustomFilter;
            FilterParameterForm.CleanupOnFormClosing += FilterParameterForm_CleanupOnFormClosing;
        }

        /// <summary>
        /// Detaches the handlers before disposing the form. The form's own closing event takes the
        /// same unsubscribe-then-dispose path.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeToViewEvents();
            FilterParameterForm.Dispose();
        }

        private void FilterParameterForm_CleanupOnFormClosing( object sender, EventArgs e )
        {
            UnsubscribeToViewEvents();
            FilterParameterForm?.Dispose();
        }

        private void UnsubscribeToViewEvents()
        {
            FilterParameterForm.AddCustomFilter -= FilterParameterForm_AddCustomFilter;
            FilterParameterForm.PlotCustomFilter -= FilterParameterForm_PlotCustomFilter;
            FilterParameterForm.CleanupOnFormClosing -= FilterParameterForm_CleanupOnFormClosing;
        }

        /// <summary>
        /// Only a request that passes every check is forwarded, with this presenter as the sender.
        /// Handlers are detached before Close, so any CleanupOnFormClosing raised by closing no
        /// longer reaches this presenter.
        /// </summary>
        private void FilterParameterForm_AddCustomFilter( object sender, EventArgsCustomFilter e )
        {
            if( CheckFilterValues( e ) == false )
            {
                return;
            }

            AddCustomFilter?.Invoke( this, e );
            UnsubscribeToViewEvents();
            FilterParameterForm.Close();
            FilterParameterForm.Dispose();
        }

        /// <summary>
        /// The duplicate-name check runs first. On failure, CheckValuesOk is called a second time
        /// to get the code it prints.
        /// </summary>
        private bool CheckFilterValues( EventArgsCustomFilter e )
        {
            if( IsCustomNameValid( e.FilterName ) == false )
            {
                Error.PrintErrorMessage( Error.ErrorCodes.STATUS_FILTER_IDENTICAL_NAME );

                return false;
            }

            else if( CheckValuesOk( e ) != Error.ErrorCodes.STATUS_ERR_OK )
            {
                Error.PrintErrorMessage( CheckValuesOk( e ) );

                return false;
            }

            return true;
        }

        private void FilterParameterForm_PlotCustomFilter( object sender, EventArgsCustomFilter e )
        {
            if( CheckFilterValues( e ) == false )
            {
                return;
            }

            // Forwarded with the form as the sender, unlike AddCustomFilter, which uses this
            // presenter.
            PlotCustomFilter?.Invoke( sender, e );
        }
        #endregion

        #region Checks
        private bool IsCustomNameValid( string customFilterName )
        {
            // Names are compared exactly with Equals, so a name that differs only in case counts
            // as new.
            if( FilterModel.FiltersAvailable.Any( filter => filter.FilterName.Equals( customFilterName ) ) )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the code of the first failing rule, or STATUS_ERR_OK. The upper frequency limit
        /// is MaximumPercentOfNyquist times half the model's Frequency: at 20000 Hz with a factor
        /// of 0.9 it would be 9000 Hz. Pass types other than the four listed, and filter types
        /// other than the two Chebyshev ones, get no checks of their own.
        /// </summary>
        private Error.ErrorCodes CheckValuesOk( EventArgsCustomFilter e )
        {
            Error.ErrorCodes errorCode = Error.ErrorCodes.STATUS_ERR_OK;

            switch( e.FilterPassType )
            {
                case FilterPassType.LowPass:
                    // Models.FilterModel is written out in full because the property FilterModel
                    // hides the type name inside this class.
                    if( e.CutoffFrequency > Models.FilterModel.MaximumPercentOfNyquist * FilterModel.Frequency / 2 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_CUTOFF_LOWPASS;

                        return errorCode;
                    }
                    break;

                case FilterPassType.HighPass:

                    if( e.CutoffFrequency < 1 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_CUTOFF_HIGHPASS;

                        return errorCode;
                    }
                    break;

                case FilterPassType.BandPass:

                    // The band's edges are the centre minus and plus half the bandwidth, so a 100
                    // Hz centre with a 20 Hz bandwidth spans 90 to 110 Hz. The lower edge must be
                    // at least 1, the upper edge within the Nyquist limit, and a Bandwidth /
                    // CenterFrequency ratio above 0.2 is rejected.
                    if( e.CenterFrequency - e.Bandwidth / 2 < 1 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDPASS_HIGH;

                        return errorCode;
                    }

                    else if( e.CenterFrequency + e.Bandwidth / 2 > Models.FilterModel.MaximumPercentOfNyquist * FilterModel.Frequency / 2 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDPASS_LOW;

                        return errorCode;
                    }

                    else if( e.Bandwidth / e.CenterFrequency > 0.2 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDPASS_BANDWIDTH;

                        return errorCode;
                    }
                    break;

                case FilterPassType.BandStop:

                    // Band-stop applies the same edge and ratio rules and also rejects a bandwidth
                    // below 1.
                    if( e.CenterFrequency - e.Bandwidth / 2 < 1 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDSTOP_LOW;

                        return errorCode;
                    }

                    else if( e.CenterFrequency + e.Bandwidth / 2 > Models.FilterModel.MaximumPercentOfNyquist * FilterModel.Frequency / 2 )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDSTOP_HIGH;

                        return errorCode;
                    }

                    else if( ( e.Bandwidth < 1 || e.Bandwidth / e.CenterFrequency > 0.2 ) )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_BANDSTOP_BANDWIDTH;

                        return errorCode;
                    }
                    break;
            }

            switch( e.FilterType )
            {
                case FilterType.ChebyshevI:

                    if( e.PassBandRipple > FilterModel.MaximumPassbandRipple )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_PASSBAND_RIPPLE;

                        return errorCode;
                    }
                    break;

                case FilterType.ChebyshevII:

                    if( e.StopBandAttenuationDb < FilterModel.MinimumStopBandAttenuationDb )
                    {
                        errorCode = Error.ErrorCodes.STATUS_FILTER_INVALID_STOPBAND_ATTENUATION;

                        return errorCode;
                    }
                    break;
            }

            return errorCode;
        }
        #endregion
    }
}

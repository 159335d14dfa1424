/*
 * Collects custom filter settings from the dialog, validates them and raises events that carry
 * them. Choosing a filter type or pass type enables only the textboxes that choice needs; disabled
 * textboxes are skipped by validation and sent as 0. Both buttons run the same recursive check
 * over the controls, show an error message and stop at the first problem, then parse the controls
 * and raise AddCustomFilter or PlotCustomFilter with an EventArgsCustomFilter. Closing the form is
 * forwarded to CleanupOnFormClosing.
 */
#region Imports
using System;
using System.Linq;
using System.Windows.Forms;
using FileViewer.Errors;
using FileViewer.Filters;

#endregion

namespace FileViewer.Views.SettingsForms
{
    public partial class FilterParameterForm : Form, IFilterParameterForm
    {
        #region Events

        /// <summary>
        /// Raised by the Create filter button with the user's chosen name, after validation has
        /// passed.
        /// </summary>
        public event NewCustomFilterHandler AddCustomFilter;
        public event EventHandler CleanupOnFormClosing;
        /// <summary>
        /// Raised by the Display filter button after the same validation, but always with the fixed
        /// name "Custom filter".
        /// </summary>
        public event NewCustomFilterHandler PlotCustomFilter;

        #endregion

        #region Constructor

        public FilterParameterForm()
        {
            InitializeComponent();

            // Every parameter textbox starts disabled, so until a combo box selection is made
            // validation ignores them and the click handlers would send 0 for each.
            txt_Bandwidth.Enabled = false;
            txt_CenterFrequency.Enabled = false;
            txt_CutoffFrequency.Enabled = false;
            txt_PassbandRipple.Enabled = false;
            txt_StopBandAttenuationDb.Enabled = false;
            txt_Rolloff.Enabled = false;
            // The rolloff row starts hidden and nothing in this class makes it visible again.
            lbl_Rolloff.Visible = false;
            txt_Rolloff.Visible = false;

            this.FormClosing += new FormClosingEventHandler(FilterParameterForm_FormClosing);
        }

        /// <summary>
        /// Declared with new, so it hides Form.Dispose only when called through a
        /// FilterParameterForm reference; a call through Form or IDisposable skips the unsubscribe
        /// step.
        /// </summary>
        public new void Dispose()
        {
            UnsubscribeFromEvents();
            base.Dispose();
        }

        private void UnsubscribeFromEvents()
        {
            // Removal works with a freshly created delegate because delegates compare equal when
            // target and method match.
            this.FormClosing -= new FormClosingEventHandler(FilterParameterForm_FormClosing);
        }

        private void FilterParameterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CleanupOnFormClosing?.Invoke(sender, e);
        }

        #endregion

        #region Event handlers

        private void cBox_FilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets all type-specific textboxes first, so switching from index 2 to index 3
            // disables the passband ripple box instead of leaving both enabled.
            this.txt_PassbandRipple.Enabled = false;
            this.txt_StopBandAttenuationDb.Enabled = false;
            this.txt_Rolloff.Enabled = false;

            switch (this.cBox_FilterType.SelectedIndex)
            {
                case 2:
                    // Chebyshev type I filter selected, active the passband ripple textbox
                    this.txt_PassbandRipple.Enabled = true;
                    break;

                case 3:
                    // Chebyshev type II filter selected, active the stopband attenuation textbox
                    this.txt_StopBandAttenuationDb.Enabled = true;
                    break;

                case 4:
                    // Elliptic filter selected, active the passband ripple and rolloff textbox
                    this.txt_PassbandRipple.Enabled = true;
                    this.txt_Rolloff.Enabled = true;
                    break;
            }
        }

        private void cBox_FilterPassType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the frequency textboxes first so that, for example, going from Bandpass back
            // to Lowpass disables center frequency and bandwidth again.
            this.txt_CutoffFrequency.Enabled = false;
            this.txt_CenterFrequency.Enabled = false;
            this.txt_Bandwidth.Enabled = false;

            switch (this.cBox_FilterPassType.SelectedIndex)
            {
                case 0:
                    // Lowpass fitler selected, activate the cutoff frequency textbox
                    this.txt_CutoffFrequency.Enabled = true;
                    break;

                case 1:
                    // Highpass fitler selected, activate the cutoff frequency textbox
                    this.txt_CutoffFrequency.Enabled = true;
                    break;

                case 2:
                    // Bandpass fitler selected, activate the center frequency and bandwidth textboxes
                    this.txt_CenterFrequency.Enabled = true;
                    this.txt_Bandwidth.Enabled = true;
                    break;

                case 3:
                    // Bandstop fitler selected, activate the center frequency and bandwidth textboxes
                    this.txt_CenterFrequency.Enabled = true;
                    this.txt_Bandwidth.Enabled = true;
                    break;
            }
        }

        private void btn_CreateFilter_Click(object sender, EventArgs e)
        {
            // Validation must run before the Parse calls below: they assume every enabled textbox
            // holds a positive number and the order combo has a selection, and would throw
            // otherwise.
            if (!CheckIfFilterValid())
            {
                return;
            }

            string filterName = this.txt_FilterName.Text;
            // The combo box index is cast straight to the enum, so the combo item order and the
            // enum member order must stay in step.
            FilterType filterType = (FilterType)this.cBox_FilterType.SelectedIndex;
            FilterPassType filterPassType = (FilterPassType)this.cBox_FilterPassType.SelectedIndex;
            // The order comes from the DropDownList items, so it is one of the even values 2 to
            // 12.
            int filterOrder = int.Parse(this.cBox_Order.Text);

            // Disabled textboxes were skipped by validation and may hold stale or invalid text, so
            // they are not parsed and their value becomes 0.
            double parameterCutoffFrequency = ((this.txt_CutoffFrequency.Enabled == true) ? double.Parse(this.txt_CutoffFrequency.Text) : 0);
            double parameterCenterFrequency = ((this.txt_CenterFrequency.Enabled == true) ? double.Parse(this.txt_CenterFrequency.Text) : 0);
            double parameterBandwidth = ((this.txt_Bandwidth.Enabled == true) ? double.Parse(this.txt_Bandwidth.Text) : 0);
            double parameterPassbandRipple = ((this.txt_PassbandRipple.Enabled == true) ? double.Parse(this.txt_PassbandRipple.Text) : 0);
            double parameterStopBandAttenuationDb = ((this.txt_StopBandAttenuationDb.Enabled == true) ? double.Parse(this.txt_StopBandAttenuationDb.Text) : 0);
            double parameterRolloff = ((this.txt_Rolloff.Enabled == true) ? double.Parse(this.txt_Rolloff.Text) : 0);

            AddCustomFilter?.Invoke(this, new EventArgsCustomFilter(filterName, filterType, filterPassType, filterOrder,
                parameterCutoffFrequency, parameterCenterFrequency, parameterBandwidth, parameterPassbandRipple,
                parameterStopBandAttenuationDb, parameterRolloff));
        }

        private bool CheckIfFilterValid()
        {
            bool isValid = true;

            // Starts the recursive check at the form itself; any non-OK code is shown to the user
            // through Error.PrintErrorMessage, and the caller aborts.
            Error.ErrorCodes ret = CheckInputHandler(this);
            if(ret != Error.ErrorCodes.STATUS_ERR_OK)
            {
                Error.PrintErrorMessage(ret);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Walks the controls depth-first and returns the first error found, or STATUS_ERR_OK.
        /// Order follows each Controls collection: the form adds the advanced group before the
        /// basic group, so with both an empty cutoff field and no filter type selected, the
        /// empty-field error is reported first.
        /// </summary>
        private Error.ErrorCodes CheckInputHandler(Control parent)
        {
            Error.ErrorCodes ret = Error.ErrorCodes.STATUS_ERR_OK;

            foreach (Control control in parent.Controls)
            {
                // GetType() is compared exactly, so a subclass of GroupBox, Label, TextBox or
                // ComboBox matches none of these branches and is not checked; buttons fall through
                // all of them.
                if(control.GetType() == typeof(GroupBox))
                {
                    // A nested error ends the whole walk immediately instead of moving on to the
                    // remaining controls.
                    ret = CheckInputHandler(control);
                    if(ret != Error.ErrorCodes.STATUS_ERR_OK)
                    {
                        return ret;
                    }

                    continue;
                }

                if(control.GetType() == typeof(Label))
                {
                    continue;
                }

                if(control.GetType() == typeof(TextBox))
                {
                    #region TextBoxCheck

                    if (control.Enabled == false)
                    {
                        continue; // no error, skip loop iteration
                    }

                    // Runs before the name check, so an empty filter name yields the empty-field
                    // code rather than the invalid-name code.
                    if (control.Text == "")
                    {
                        ret = Error.ErrorCodes.STATUS_FILTER_CREATION_EMPTY_FIELD;
                        return ret;
                    }

                    if(control.Name == "txt_FilterName")
                    {
                        // Only letters, digits and underscores are allowed: "low_pass1" passes,
                        // while "low pass" or "lp-1" gives STATUS_FILTER_INVALID_FILTER_NAME.
                        // char.IsLetterOrDigit also accepts non-ASCII letters.
                        if(control.Text.All(c_ => char.IsLetterOrDigit(c_) || c_.Equals('_')))
                        {
                            continue; // no error, skip loop iteration
                        }
                        else
                        {
                            ret = Error.ErrorCodes.STATUS_FILTER_INVALID_FILTER_NAME;
                            return ret; // invalid filter name
                        }
                    }

                    if(control.Name != "txt_FilterName")
                    {
                        double ret_Number;
                        // Parsing uses the current culture, the same as the double.Parse calls in
                        // the click handlers, so text that passes here also parses there.
                        if(!double.TryParse(control.Text, out ret_Number))
                        {
                            ret = Error.ErrorCodes.STATUS_FILTER_INVALID_INPUT;
                            return ret; // string is no number
                        }

                        // Zero is rejected along with negatives: "0" and "-5" both return
                        // STATUS_FILTER_INVALID_INPUT.
                        if(ret_Number <= 0)
                        {
                            ret = Error.ErrorCodes.STATUS_FILTER_INVALID_INPUT;
                            return ret; // number negative
                        }

                        continue;
                    }

                    #endregion
                    continue;
                }

                if (control.GetType() == typeof(ComboBox))
                {
                    // None of the combo boxes is disabled anywhere in this class, so in practice
                    // each of them must have a selection.
                    if (control.Enabled == false)
                    {
                        continue; // no error, skip loop iteration
                    }

                    // SelectedIndex is -1 until the user picks an item, because none is
                    // preselected.
                    if(((ComboBox)control).SelectedIndex == -1)
                    {
                        ret = Error.ErrorCodes.STATUS_FILTER_INVALID_INPUT;
                        return ret; // no index selected (in combobox)
                    }
                }
            }

            return ret;
        }

        private void btn_DisplayFilter_Click(object sender, EventArgs e)
        {
            // Validation also covers the filter name textbox, so a valid name is required here
            // even though the plot event uses a fixed name.
            if (!CheckIfFilterValid())
            {
                return;
            }

            FilterType filterType = (FilterType)this.cBox_FilterType.SelectedIndex;
            FilterPassType filterPassType = (FilterPassType)this.cBox_FilterPassType.SelectedIndex;
            int filterOrder = int.Parse(this.cBox_Order.Text);

            double parameterCutoffFrequency = ((this.txt_CutoffFrequency.Enabled == true) ? double.Parse(this.txt_CutoffFrequency.Text) : 0);
            double parameterCenterFrequency = ((this.txt_CenterFrequency.Enabled == true) ? double.Parse(this.txt_CenterFrequency.Text) : 0);
            double parameterBandwidth = ((this.txt_Bandwidth.Enabled == true) ? double.Parse(this.txt_Bandwidth.Text) : 0);
            double parameterPassbandRipple = ((this.txt_PassbandRipple.Enabled == true) ? double.Parse(this.txt_PassbandRipple.Text) : 0);
            double parameterStopBandAttenuationDb = ((this.txt_StopBandAttenuationDb.Enabled == true) ? double.Parse(this.txt_StopBandAttenuationDb.Text) : 0);
            double parameterRolloff = ((this.txt_Rolloff.Enabled == true) ? double.Parse(this.txt_Rolloff.Text) : 0);

            PlotCustomFilter?.Invoke(this, new EventArgsCustomFilter("Custom filter", filterType, filterPassType, filterOrder,
                parameterCutoffFrequency, parameterCenterFrequency, parameterBandwidth, parameterPassbandRipple,
                parameterStopBandAttenuationDb, parameterRolloff));
        }

        #endregion
    }

    /// <summary>
    /// Carries one filter definition from the form to its subscribers. The properties are set only
    /// by the constructor; values for parameters that do not apply to the chosen types arrive as 0.
    /// </summary>
    public class EventArgsCustomFilter : EventArgs
    {
        #region Properties

        public string FilterName
        {
            get; private set;
        }

        public FilterType FilterType
        {
            get; private set;
        }

        public FilterPassType FilterPassType
        {
            get; private set;
        }

        public int Order
        {
            get; private set;
        }

        public double CutoffFrequency
        {
            get; private set;
        }

        public double CenterFrequency
        {
            get; private set;
        }

        public double Bandwidth
        {
            get; private set;
        }

        public double PassBandRipple
        {
            get; private set;
        }

        public double StopBandAttenuationDb
        {
            get; private set;
        }

        public double Rolloff
        {
            get; private set;
        }

        #endregion

        #region Constructor

        public EventArgsCustomFilter(string filterName, FilterType filterType, FilterPassType filterPassType, int order, double cutoffFrequency,
            double centerFrequency, double bandwidth, double passbandRipple, double stopBandAttenuationDb, double rolloff)
        {
            this.FilterName = filterName;
            this.FilterType = filterType;
            this.FilterPassType = filterPassType;
            this.Order = order;
            this.CutoffFrequency = cutoffFrequency;
            this.CenterFrequency = centerFrequency;
            this.Bandwidth = bandwidth;
            this.PassBandRipple = passbandRipple;
            this.StopBandAttenuationDb = stopBandAttenuationDb;
            this.Rolloff = rolloff;
        }

        #endregion
    }
}

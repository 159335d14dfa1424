/*
 * Lets the user chain up to three filters through three drop-down lists that share one name list
 * ending in "Custom". Choosing "None" in a list resets and disables the lists after it. Choosing
 * "Custom" records which list asked and raises OnSelectCustom, so the owner can build a filter and
 * hand its name back through AddCustomFilter. Apply raises ApplyMultipleFilters with the three
 * names unless a list still shows "Custom". A close by the user only hides the form, so the same
 * instance, with its added filters, can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{
    public partial class MultipleFilterSelection : Form, IMultipleFilterSelection
    {
        public event EventHandler OnSelectCustom;

        /// <summary>
        /// Index, 0 to 2, of the list that last chose "Custom"; it starts at 0, so AddCustomFilter
        /// called before any such choice selects the new name in the first list.
        /// </summary>
        private int FilterLayerCustomIndex { get; set; }
        public event ApplyMultipleFiltersEventHandler ApplyMultipleFilters;

        /// <summary>
        /// Create a new form to select filters interactively. Always present a custom filter option to get input from a new 
        /// filter form. 
        /// </summary>
        /// <param name="filterCollection">The list of available filters generated on boot</param>
        /// <param name="defaultSelectedFilters">The current selected filters</param>
        public MultipleFilterSelection(List<string> filterCollection, string[] defaultSelectedFilters)
        {
            InitializeComponent();
            InitializeFilterChoiceList(filterCollection);
            InitializeChosenFilters(defaultSelectedFilters);
            // Handlers are attached only after the initial selections, so setting the defaults
            // neither cascades "None" nor raises OnSelectCustom.
            SubscribeToComboboxEvents();
        }

        private void SubscribeToComboboxEvents()
        {
            cbox_FilterSelection0.SelectedIndexChanged += Cbox_FilterSelection0_SelectedIndexChanged;
            cbox_FilterSelection1.SelectedIndexChanged += cbox_FilterSelection1_SelectedIndexChanged;
            cbox_FilterSelection2.SelectedIndexChanged += cbox_FilterSelection2_SelectedIndexChanged;
        }
        private void UnsubscribeToComboboxEvents()
        {
            cbox_FilterSelection0.SelectedIndexChanged -= Cbox_FilterSelection0_SelectedIndexChanged;
            cbox_FilterSelection1.SelectedIndexChanged -= cbox_FilterSelection1_SelectedIndexChanged;
            cbox_FilterSelection2.SelectedIndexChanged -= cbox_FilterSelection2_SelectedIndexChanged;
        }

        /// <summary>
        /// Detaches the three selection handlers before the base disposal.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeToComboboxEvents();
            base.Dispose();
        }

        private void InitializeFilterChoiceList(List<string> filterCollection)
        {
            // One extra slot holds "Custom", which stays the last item of every list;
            // AddFilterToList relies on that position.
            string[] nameList = new string[filterCollection.Count + 1];
            for (int i = 0; i < filterCollection.Count; i++)
                nameList[i] = filterCollection[i];
            nameList[nameList.Length - 1] = "Custom";
            cbox_FilterSelection0.Items.AddRange(nameList);
            cbox_FilterSelection1.Items.AddRange(nameList);
            cbox_FilterSelection2.Items.AddRange(nameList);
        }
        internal void InitializeChosenFilters(string[] selectedFilters)
        {
            // Each list gets the index of selectedFilters[0], so selectedFilters needs at least
            // one entry; IndexOf returns -1 for a name not in the list, and SelectedIndex -1
            // leaves that list with no selection.
            cbox_FilterSelection0.SelectedIndex = cbox_FilterSelection0.Items.IndexOf(selectedFilters[0]);
            cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf(selectedFilters[0]);
            cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf(selectedFilters[0]);
        }
        public void UpdateFilterSelections(string[] filterNames)
        {
            // "None" is not added by this class, so these lines only select something if the
            // filter collection contained it.
            if (filterNames == null || filterNames.Length == 0)
            {
                cbox_FilterSelection0.SelectedIndex = cbox_FilterSelection0.Items.IndexOf("None");
                cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf("None");
                cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf("None");
                return;
            }

            // Handlers are attached here, so assignments cascade: for ["A"], list 0 shows "A" and
            // enables list 1; if list 1 then changes to "None", its handler sets list 2 to "None"
            // and disables it.
            cbox_FilterSelection0.SelectedIndex = cbox_FilterSelection0.Items.IndexOf(filterNames[0]);
            if (filterNames.Length > 1)
                cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf(filterNames[1]);
            else
                cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf("None");

            if (filterNames.Length > 2)
                cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf(filterNames[2]);
            else
                cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf("None");
        }

        public void AddCustomFilter(string filterName)
        {
            // The name has to be in the lists before AdjustSelectedFilterToCustom can find its
            // index.
            AddFilterToList(filterName);
            AdjustSelectedFilterToCustom(filterName);
        }

        public void AddFilterToList(string filterName)
        {
            // Inserting at Count - 1 keeps "Custom" last; a name added twice appears twice, and
            // IndexOf then finds the first copy.
            cbox_FilterSelection0.Items.Insert(cbox_FilterSelection0.Items.Count - 1, filterName);
            cbox_FilterSelection1.Items.Insert(cbox_FilterSelection1.Items.Count - 1, filterName);
            cbox_FilterSelection2.Items.Insert(cbox_FilterSelection2.Items.Count - 1, filterName);
        }

        private void AdjustSelectedFilterToCustom(string filterName)
        {
            // Selecting the new name fires that list's handler; in list 0 or 1 a name other than
            // "None" or "Custom" enables the following list. A value outside 0 to 2 changes
            // nothing.
            switch (FilterLayerCustomIndex)
            {
                default:
                    return;
                case 0:
                    cbox_FilterSelection0.SelectedIndex = cbox_FilterSelection0.Items.IndexOf(filterName);
                    return;
                case 1:
                    cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf(filterName);
                    return;
                case 2:
                    cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf(filterName);
                    return;
            }
        }

        private void Cbox_FilterSelection0_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbox_FilterSelection0.GetItemText(cbox_FilterSelection0.SelectedItem))
            {
                case "None":
                    // Setting list 1 to "None" fires its own handler, which resets and disables
                    // list 2, so one "None" clears the rest of the chain.
                    cbox_FilterSelection1.SelectedIndex = cbox_FilterSelection1.Items.IndexOf("None");
                    cbox_FilterSelection1.Enabled = false;
                    break;
                case "Custom":
                    cbox_FilterSelection1.Enabled = true;
                    // The index is recorded before the event is raised, so a handler that calls
                    // AddCustomFilter straight away fills this list.
                    FilterLayerCustomIndex = 0;
                    OnSelectCustom?.Invoke(this, new EventArgs());
                    break;
                default:
                    cbox_FilterSelection1.Enabled = true;
                    break;
            }
        }

        private void cbox_FilterSelection1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbox_FilterSelection1.GetItemText(cbox_FilterSelection1.SelectedItem))
            {
                case "None":
                    cbox_FilterSelection2.SelectedIndex = cbox_FilterSelection2.Items.IndexOf("None");
                    cbox_FilterSelection2.Enabled = false;
                    break;
                case "Custom":
                    cbox_FilterSelection2.Enabled = true;
                    FilterLayerCustomIndex = 1;
                    OnSelectCustom?.Invoke(this, new EventArgs());
                    break;
                default:
                    cbox_FilterSelection2.Enabled = true;
                    break;
            }
        }

        private void cbox_FilterSelection2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The last list has nothing after it, so only "Custom" needs handling here.
            if (cbox_FilterSelection2.GetItemText(cbox_FilterSelection2.SelectedItem) == "Custom")
            {
                FilterLayerCustomIndex = 2;
                OnSelectCustom?.Invoke(this, new EventArgs());
            }
        }

        private void MultipleFilterSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close is cancelled; closes for other reasons, such as
            // application exit, proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                /*set cancellation to true*/
                e.Cancel = true;
                /*hide form instead of closing*/
                this.Hide();
            }
        }

        private void btn_Apply_Click(object sender, EventArgs e)
        {
            // Disabled lists are read too, so the array always holds three names, in list order.
            string[] filterSelection = { cbox_FilterSelection0.Text, cbox_FilterSelection1.Text, cbox_FilterSelection2.Text };

            // A list still on "Custom" means its custom filter was never supplied, so nothing is
            // raised and the form stays open.
            bool filterIsMissing = filterSelection.Any( name => name.Equals("Custom"));
            if (filterIsMissing)
            {
                MessageBox.Show("Custom is an invalid filter choice. Please select a different set of filters.", "Invalid filter selection",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ApplyMultipleFilters?.Invoke(sender, new ApplyMultipleFiltersEventArgs(filterSelection));
            // Hidden rather than closed, as in FormClosing, so the instance can be reused.
            this.Hide();
            return;
        }

        /// <summary>
        /// The interface call shows the form modelessly through Form.Show.
        /// </summary>
        void IMultipleFilterSelection.Show()
        {
            base.Show();
        }
    }
    

    #region Event Arguments

    /// <summary>
    /// Carries the three filter names chosen on Apply, in list order.
    /// </summary>
    public class ApplyMultipleFiltersEventArgs : EventArgs
    {
        public string[] FilterNames { get; private set; }

        public ApplyMultipleFiltersEventArgs(string[] filterNames)
        {
            this.FilterNames = filterNames;
        }
    }
    #endregion
}

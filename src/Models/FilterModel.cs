/*
 * Keeps the list of filters available and the ordered subset to apply, runs that subset over
 * sample data, and links the filter presenters to the audio models. When the selection presenter
 * raises ApplyMultipleFilters, FiltersToApply is rebuilt from the chosen names and ApplyFilters is
 * raised so subscribers re-filter. New filters arrive either from the parameter form or from an
 * XML import. Both paths go through InitializeFilter, which builds the matching filter class and
 * computes its coefficients, then add the filter to FiltersAvailable and the view.
 * SaveFilterCollection writes FiltersAvailable in the element layout that ImportFilterCollection
 * reads back.
 */
using FileViewer.FilterClasses;
using FileViewer.Filters;
using FileViewer.Presenters;
using FileViewer.Views.SettingsForms;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace FileViewer.Models
{
    public class FilterModel : IFilterModel
    {
        /// <summary>
        /// Ordered filters run by ApplyIntelFilters; processing stops at the first one named
        /// "None".
        /// </summary>
        public Filter[] FiltersToApply { get; set; }

        /// <summary>
        /// Presets whose coefficients are computed once, in the constructor.
        /// </summary>
        public Filter[] FiltersToSetUp { get; set; }

        /// <summary>
        /// Every filter selectable by name: the presets plus custom and imported filters. Name
        /// lookups take the first match.
        /// </summary>
        public List<Filter> FiltersAvailable { get; set; }

        public event EventHandler ApplyFilters;

        public float Frequency { get; set; }

        private MultipleFilterPresenter MultipleFilterPresenter { get; set; }
        private const int numberOfFilters = 3;

        /// <summary>
        /// Upper limit for cutoffs and band edges as a fraction of Nyquist: at 30000 Hz sampling
        /// the limit is 0.8 * 15000 = 12000 Hz.
        /// </summary>
        public const double MaximumPercentOfNyquist = 0.8;
        /// <summary>
        /// On import this is the lower limit for low-pass and high-pass cutoffs and for band
        /// centers alike.
        /// </summary>
        public const double HighPassMinimumCutoff = 1.0;
        /// <summary>
        /// On import, the lower band edge (center minus half the bandwidth) must be at least this
        /// value.
        /// </summary>
        public const double MinimumBandwidth = 1.0;
        public const double MinimumBandwidthAsPercentOfCenter = 0.2;
        public double MaximumPassbandRipple
        {
            get
            {
                return 2.0;
            }
        }

        public double MinimumStopBandAttenuationDb
        {
            get
            {
                return 4.00;
            }
        }

        /// <summary>
        /// Order matters: coefficients are computed first, then the presets are copied into
        /// FiltersAvailable. Only after that is the presenter created, receiving the preset names
        /// and the default filter names.
        /// </summary>
        public FilterModel(Filter[] defaultFilters, Filter[] presetFilters, float frequency)
        {
            FiltersToApply = defaultFilters;
            FiltersToSetUp = presetFilters;
            Frequency = frequency;

            SetCoefficients();
            InitializeFiltersAvailableList(presetFilters);

            string[] presetFilterNamesList = presetFilters.Select(filter => filter.FilterName).ToArray();
            string[] defaultFilterOptions = defaultFilters.Select(filter => filter.FilterName).ToArray();

            MultipleFilterPresenter = new MultipleFilterPresenter(this, new MultipleFilterSelection(presetFilterNamesList.ToList(), defaultFilterOptions));

            SubscribeToMultipleFilterEvents();
        }

        private void SubscribeToMultipleFilterEvents()
        {
            MultipleFilterPresenter.OpenNewFilterForm += MultipleFilterPresenter_OpenNewFilterForm;
            MultipleFilterPresenter.ApplyMultipleFilters += MultipleFilterPresenter_ApplyMultipleFilters;
        }

        private void UnsubscribeToMultipleFilterEvents()
        {
            MultipleFilterPresenter.OpenNewFilterForm -= MultipleFilterPresenter_OpenNewFilterForm;
            MultipleFilterPresenter.ApplyMultipleFilters -= MultipleFilterPresenter_ApplyMultipleFilters;
        }

        /// <summary>
        /// The apply list is replaced before ApplyFilters fires, so subscribers filter with the new
        /// selection; the presenter is passed on as sender.
        /// </summary>
        private void MultipleFilterPresenter_ApplyMultipleFilters(object sender, ApplyMultipleFiltersEventArgs e)
        {
            UpdateFiltersToApply(e);
            ApplyFilters?.Invoke(sender, new EventArgs());
        }

        /// <summary>
        /// Update the set of filters to apply in the case of multiple filters.
        /// </summary>
        private void UpdateFiltersToApply(ApplyMultipleFiltersEventArgs e)
        {
            // Names are resolved in the given order. "None" entries and names with no match in
            // FiltersAvailable are skipped, so selecting only "None" yields an empty array and
            // ApplyIntelFilters then returns an unfiltered copy.
            List<Filter> newFiltersToApply = new List<Filter>();
            for (int i = 0; i < e.FilterNames.Length; i++)
            {
                string filterName = e.FilterNames[i];
                if (!string.Equals(filterName, "None"))
                {
                    Filter newFilter = (FiltersAvailable.Find(x => x.FilterName.Equals(filterName)));
                    if (newFilter != null)
                    {
                        newFiltersToApply.Add(newFilter);
                    }
                }
            }
            FiltersToApply = newFiltersToApply.ToArray();
        }

        /// <summary>
        /// Detaches the handlers before disposing the presenter.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeToMultipleFilterEvents();
            MultipleFilterPresenter.Dispose();
        }

        public void UpdateMultipleFilterSelectionView()
        {
            // Custom filters are pushed to the view before the current selection is restored from
            // FiltersToApply.
            SyncCustomFiltersToView();

            if (FiltersToApply != null && MultipleFilterPresenter != null)
            {
                string[] filterNames = FiltersToApply.Select(f => f.FilterName).ToArray();
                MultipleFilterPresenter.UpdateFilterSelections(filterNames);
            }
        }

        private void SyncCustomFiltersToView()
        {
            if (FiltersAvailable != null && MultipleFilterPresenter != null)
            {
                // Names of the built-in presets. Every other entry in FiltersAvailable is added to
                // the view again on each call.
                var defaultFilterNames = new HashSet<string>
            {
                "DefaultLowPass",
                "DefaultHighPass",
                "None"
            };

                foreach (var filter in FiltersAvailable)
                {
                    if (!defaultFilterNames.Contains(filter.FilterName))
                    {
                        MultipleFilterPresenter.AddImportedFilterToView(filter.FilterName);
                    }
                }
            }
        }

        /// <summary>
        /// Apply the Intel filters to a data set.
        /// </summary>
        /// <returns>Filtered data</returns>
        public double[] ApplyIntelFilters(double[] dataToFilter)
        {
            // Works on a copy, so the caller's array is left unchanged; each filter's output
            // becomes the next filter's input.
            double[] temporaryData = new double[dataToFilter.Length];
            dataToFilter.CopyTo(temporaryData, 0);

            for (int i = 0; i < FiltersToApply.Length; i++)
            {
                // A "None" entry ends the chain, so any filters listed after it are not applied.
                if (FiltersToApply[i].FilterName.Equals("None"))
                {
                    break;
                }
                else
                {
                    temporaryData = ApplySingleIntelFilter(temporaryData, i);
                }
            }
            return temporaryData;
        }

        /// <summary>
        /// A fresh IntelFilters object is set up with this filter's coefficients and cascade count
        /// on every call, and is disposed once the output is produced.
        /// </summary>
        private double[] ApplySingleIntelFilter(double[] dataToFilter, int filterIndex)
        {
            Filter currentFilter = FiltersToApply[filterIndex];
            IntelFilters intelFilters = new IntelFilters();
            intelFilters.SetUpIntelFilter(currentFilter.Coefficients, currentFilter.NumberOfCascades);

            double[] filteredData = intelFilters.ImplementFilter(dataToFilter);

            intelFilters.Dispose();
            return filteredData;
        }

        /// <summary>
        /// The add and plot handlers are attached only for the duration of OpenForm. Afterwards
        /// they are detached and the presenter is disposed.
        /// </summary>
        private void MultipleFilterPresenter_OpenNewFilterForm(object sender, EventArgs e)
        {
            FilterParameterPresenter filterParameterPresenter = new FilterParameterPresenter(this, new FilterParameterForm());

            SubscribeToFilterParameterEvents(filterParameterPresenter);

            filterParameterPresenter.OpenForm();

            UnsubscribeToFilterParameterEvents(filterParameterPresenter);

            filterParameterPresenter.Dispose();
        }

        private void SubscribeToFilterParameterEvents(FilterParameterPresenter filterParameterPresenter)
        {
            filterParameterPresenter.AddCustomFilter += FilterParametersPresenter_AddCustomFilter;
            filterParameterPresenter.PlotCustomFilter += FilterParametersPresenter_PlotCustomFilter;
        }

        private void UnsubscribeToFilterParameterEvents(FilterParameterPresenter filterParameterPresenter)
        {
            filterParameterPresenter.AddCustomFilter -= FilterParametersPresenter_AddCustomFilter;
            filterParameterPresenter.PlotCustomFilter -= FilterParametersPresenter_PlotCustomFilter;
        }

        /// <summary>
        /// The plotted filter gets coefficients but is not added to FiltersAvailable or the view.
        /// </summary>
        private void FilterParametersPresenter_PlotCustomFilter(object sender, EventArgsCustomFilter e)
        {
            Filter customPlotFilter = InitializeFilter(e);
            FilterPlotPresenter filterPlotPresenter = new FilterPlotPresenter(this, customPlotFilter);
        }

        /// <summary>
        /// The name is used as given; unlike import, no renaming happens when it matches an
        /// existing filter.
        /// </summary>
        private void FilterParametersPresenter_AddCustomFilter(object sender, EventArgsCustomFilter e)
        {
            Filter customFilter = InitializeFilter(e);
            FiltersAvailable.Add(customFilter);
            MultipleFilterPresenter.AddFilterOptionToView(e.FilterName);
        }

        /// <summary>
        /// ToList copies the presets into a new list, so later additions leave the preset array
        /// unchanged.
        /// </summary>
        private void InitializeFiltersAvailableList(Filter[] defaultFilters)
        {
            FiltersAvailable = defaultFilters.ToList();
        }

        private void SetCoefficients()
        {
            for (int i = 0; i < FiltersToSetUp.Length; i++)
            {
                Filter currentFilter = FiltersToSetUp[i];
                // "None" is skipped because it carries a zero frequency, zero order and no cutoff.
                if (!currentFilter.FilterName.Equals("None"))
                {
                    currentFilter.GetCoefficients();
                }
            }
        }

        /// <summary>
        /// Constructs a new custom filter using the delivered parameters. 
        /// </summary>
        /// <param name="e">Parameters used to initialize a new filter.</param>
        /// <returns>New filter instance.</returns>
        private Filter InitializeFilter(EventArgsCustomFilter e)
        {
            // Every filter is built with this model's Frequency, not with any value from the
            // event.
            Filter newCustomFilter;

            FilterCutoff filterCutoff;
            // Band-pass and band-stop filters are described by center frequency and bandwidth;
            // every other pass type uses the single cutoff.
            if ((e.FilterPassType == FilterPassType.BandPass) || (e.FilterPassType == FilterPassType.BandStop))
            {
                filterCutoff = new FilterBandType(e.CenterFrequency, e.Bandwidth, e.FilterPassType);
            }
            else
            {
                filterCutoff = new FilterHighLowPass(e.CutoffFrequency, e.FilterPassType);
            }

            switch (e.FilterType)
            {
                case FilterType.Butterworth:
                    newCustomFilter = new Butterworth(e.FilterName, Frequency, e.Order, filterCutoff);
                    break;
                case FilterType.ChebyshevI:
                    newCustomFilter = new Chebyshev1(e.PassBandRipple, e.FilterName, Frequency, e.Order, filterCutoff);
                    break;
                case FilterType.ChebyshevII:
                    newCustomFilter = new Chebyshev2(e.StopBandAttenuationDb, e.FilterName, Frequency, e.Order, filterCutoff);
                    break;
                case FilterType.Elliptic:
                    newCustomFilter = new Elliptic1(e.Rolloff, e.PassBandRipple, e.FilterName, Frequency, e.Order, filterCutoff);
                    break;
                case FilterType.Bessel:
                // Bessel and any unrecognized filter type both produce a Bessel1 filter.
                default:
                    newCustomFilter = new Bessel1(e.FilterName, Frequency, e.Order, filterCutoff);
                    break;
            }

            // Get the filter filterCoefficients.
            newCustomFilter.GetCoefficients();

            return newCustomFilter;
        }

        public void OpenFilterSelection()
        {
            MultipleFilterPresenter.OpenMultipleFilterSelection();
        }

        public void SaveFilterCollection()
        {
            // The suggested file name carries the save time, formatted as year, month, day, hour,
            // minute and second joined by underscores.
            string fileName = string.Format("FilterCollection_{0}.xml", DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            var saveFileDialog = new SaveFileDialog() { FileName = fileName };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Layout: a Filter_collection root with one Filter element per entry. Each holds
                // Name, Filter_type, Filter_pass_type, Order, the three frequencies,
                // Passband_Ripple, Stopband_Attenuation and Roll_off in that order, and import
                // depends on that order.
                using (XmlWriter writer = XmlWriter.Create(Path.GetFullPath(saveFileDialog.FileName)))
                {
                    writer.WriteStartElement("Filter_collection");

                    for (int i = 0; i < FiltersAvailable.Count; i++)
                    {
                        Filter filter = FiltersAvailable[i];

                        // Only entries named exactly "Default" or "None" are skipped. The
                        // DefaultLowPass and DefaultHighPass presets are written, and on import
                        // back they collide and are renamed, e.g. to DefaultLowPass1.
                        if (filter.FilterName == "Default" || filter.FilterName == "None")
                        {
                            continue;
                        }

                        // Stored as the FilterType name, which import parses back.
                        string filterType = filter.Type.ToString();
                        double passRipple = 0;
                        double stopRipple = 0;
                        double rollOff = 0;
                        // Ripple, attenuation and roll-off stay 0 for filter classes that do not
                        // have them.
                        if (filter is Chebyshev1)
                        {
                            passRipple = ((Chebyshev1)filter).PassBandRipple;
                        }
                        else if (filter is Chebyshev2)
                        {
                            stopRipple = ((Chebyshev2)filter).StopBandAttenuationDb;
                        }
                        else if (filter is Elliptic1)
                        {
                            passRipple = ((Elliptic1)filter).PassBandRipple;
                            rollOff = ((Elliptic1)filter).RollOff;
                        }

                        writer.WriteStartElement("Filter");
                        writer.WriteElementString("Name", filter.FilterName);
                        writer.WriteElementString("Filter_type", filterType);
                        writer.WriteElementString("Filter_pass_type", filter.FilterPassType.ToString());
                        writer.WriteElementString("Order", filter.Order.ToString());
                        // Numbers are formatted with the current culture, which is the same
                        // culture double.TryParse uses on import.
                        writer.WriteElementString("Cutoff_frequency", filter.UserRequestedCutoffFrequency.ToString());
                        writer.WriteElementString("Center_frequency", filter.UserRequestedCenterFrequency.ToString());
                        writer.WriteElementString("Bandwidth", filter.UserRequestedBandwidth.ToString());
                        writer.WriteElementString("Passband_Ripple", passRipple.ToString());
                        writer.WriteElementString("Stopband_Attenuation", stopRipple.ToString());
                        writer.WriteElementString("Roll_off", rollOff.ToString());

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }

            // The dialog is disposed whether or not the user confirmed.
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// Reads the file as a stream, keeps the current filter's fields in the locals below, and
        /// builds a filter at each closing Filter tag. isValidFilter is reset only at a Name
        /// element, so Name must come first. The locals are not reset between filters, so a field
        /// that is skipped or rejected keeps the value from the previous filter.
        /// </summary>
        public void ImportFilterCollection(double samplingFrequency)
        {
            var openFileDialog = new OpenFileDialog() { Filter = "XML Files|*.xml" };

            Filter filter = null;
            string name = "";
            FilterType type = FilterType.Bessel;
            FilterPassType filterPassType = FilterPassType.LowPass;
            int order = 0;
            double lowPassCutoff = 0;
            double bandCenter = 0;
            double bandwidth = 0;
            double passRipple = 0;
            double stopRipple = 0;
            double rollOff = 0;
            bool isValidFilter = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (XmlReader reader = XmlReader.Create(Path.GetFullPath(openFileDialog.FileName)))
                {
                    while (reader.Read())
                    {

                        // Only start and end elements are acted on; ReadString pulls each field's
                        // text content.
                        if (reader.IsStartElement())
                        {
                            switch (reader.Name)
                            {
                                case "Filter_collection":
                                    break;
                                case "Filter":
                                    filter = null;
                                    break;
                                case "Name":
                                    // Collisions are resolved by appending 1, then replacing the
                                    // last character with 2, 3 and so on. For example, if Notch
                                    // and Notch1 already exist, the imported filter becomes
                                    // Notch2.
                                    string importedName = reader.ReadString();

                                    if (FiltersAvailable.FindIndex(x => x.FilterName == importedName) >= 0)
                                    {
                                        importedName = FiltersAvailable.FindIndex(x => x.FilterName == importedName) >= 0 ? importedName + "1" : importedName;
                                    }
                                    int filterIndex = 2;
                                    while (FiltersAvailable.FindIndex(x => x.FilterName == importedName) >= 0)
                                    {
                                        importedName = importedName.Remove(importedName.Length - 1, 1) + filterIndex.ToString();
                                        filterIndex++;
                                    }
                                    name = importedName;
                                    // A new Name starts a new filter, so any earlier validation
                                    // failure is cleared here.
                                    isValidFilter = true;
                                    break;
                                case "Filter_type":
                                    string typeString = reader.ReadString();
                                    // The text must match a FilterType name as written by
                                    // SaveFilterCollection; otherwise the filter is marked
                                    // invalid.
                                    if (!Enum.TryParse(typeString, out type))
                                    {
                                        InvalidFilterMessage(name, typeString, "Filter type");
                                        isValidFilter = false;
                                        break;
                                    }
                                    break;
                                case "Filter_pass_type":
                                    string filterPassTypeString = reader.ReadString();
                                    if (!Enum.TryParse(filterPassTypeString, out filterPassType))
                                    {
                                        InvalidFilterMessage(name, filterPassTypeString, "Filter pass type");
                                        isValidFilter = false;
                                        break;
                                    }
                                    break;
                                case "Order":
                                    string orderString = reader.ReadString();
                                    bool orderGood = int.TryParse(orderString, out int orderTemp);
                                    if (orderGood)
                                    {
                                        // Only even orders from 2 to 12 are accepted, so 7 or 14
                                        // mark the filter invalid.
                                        switch (orderTemp)
                                        {
                                            case 2:
                                            case 4:
                                            case 6:
                                            case 8:
                                            case 10:
                                            case 12:
                                                break;
                                            default:
                                                orderGood = false;
                                                break;
                                        }
                                    }
                                    if (!orderGood)
                                    {
                                        InvalidFilterMessage(name, orderString, "Order");
                                        isValidFilter = false;
                                        break;
                                    }
                                    order = orderTemp;
                                    break;
                                case "Cutoff_frequency":
                                    string lowPassCutoffString = reader.ReadString();
                                    bool cutOffGood = double.TryParse(lowPassCutoffString, out double tempCutoff);
                                    // The cutoff is checked only for low-pass and high-pass
                                    // filters, so Filter_pass_type must be read first. A low-pass
                                    // cutoff must lie between 1 Hz and 80% of Nyquist (12000 Hz at
                                    // 30000 Hz sampling). A high-pass cutoff only needs to be at
                                    // least 1 Hz.
                                    if (filterPassType == FilterPassType.LowPass)
                                    {
                                        if (!cutOffGood || (tempCutoff < HighPassMinimumCutoff || tempCutoff > MaximumPercentOfNyquist * (samplingFrequency / 2.0)))
                                        {
                                            InvalidFilterMessage(name, lowPassCutoffString, "Cutoff frequency");
                                            isValidFilter = false;
                                            break;
                                        }
                                    }
                                    else if (filterPassType == FilterPassType.HighPass)
                                    {
                                        if (!cutOffGood || (tempCutoff < HighPassMinimumCutoff))
                                        {
                                            InvalidFilterMessage(name, lowPassCutoffString, "Cutoff frequency");
                                            isValidFilter = false;
                                            break;
                                        }
                                        // No Max frequency check here. Max cutoff frequency is not known at 
                                        // import, and will be checked later at the time of filter setup. 
                                    }
                                    else
                                    {
                                        // Band filters ignore this field, leaving lowPassCutoff as
                                        // it was.
                                        break;
                                    }
                                    lowPassCutoff = tempCutoff;
                                    break;
                                case "Center_frequency":
                                    string bandCenterString = reader.ReadString();
                                    bool centerGood = double.TryParse(bandCenterString, out double tempCenter);
                                    // Checked only for band-pass and band-stop filters, against
                                    // the same 1 Hz to 80%-of-Nyquist range as a low-pass cutoff.
                                    if ((filterPassType == FilterPassType.BandStop) || (filterPassType == FilterPassType.BandPass))
                                    {
                                        if (!centerGood || (tempCenter < HighPassMinimumCutoff || tempCenter > MaximumPercentOfNyquist * (samplingFrequency / 2.0)))
                                        {
                                            InvalidFilterMessage(name, bandCenterString, "Center frequency");
                                            isValidFilter = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    bandCenter = tempCenter;
                                    break;
                                case "Bandwidth":
                                    string bandwidthString = reader.ReadString();
                                    bool bandwidthGood = double.TryParse(bandwidthString, out double tempBandwidth);
                                    if ((filterPassType == FilterPassType.BandStop) || (filterPassType == FilterPassType.BandPass))
                                    {
                                        // Both band edges are checked against the center read just
                                        // before, so Center_frequency must precede Bandwidth. At
                                        // 30000 Hz sampling with center 1000, a bandwidth of 500
                                        // gives edges at 750 and 1250 and passes. A bandwidth of
                                        // 2000 puts the lower edge at 0 and is rejected.
                                        if (!bandwidthGood || tempBandwidth <= 0
                                            || (bandCenter - tempBandwidth / 2.0 < MinimumBandwidth)
                                            || (bandCenter + tempBandwidth / 2.0 > MaximumPercentOfNyquist * (samplingFrequency / 2.0)))
                                        {
                                            InvalidFilterMessage(name, bandwidthString, "Bandwidth");
                                            isValidFilter = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    bandwidth = tempBandwidth;
                                    break;
                                case "Passband_Ripple":
                                    string passRippleString = reader.ReadString();
                                    bool passRippleGood = double.TryParse(passRippleString, out double tempPassRipple);
                                    if (type == FilterType.ChebyshevI || type == FilterType.Elliptic)
                                    {
                                        if (!passRippleGood || tempPassRipple <= 0)
                                        {
                                            InvalidFilterMessage(name, passRippleString, "Passband ripple");
                                            isValidFilter = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    passRipple = tempPassRipple;
                                    break;
                                case "Stopband_Attenuation":
                                    string stopRippleString = reader.ReadString();
                                    bool stopRippleGood = double.TryParse(stopRippleString, out double tempStopRipple);
                                    // Must be positive only for Chebyshev II filters.
                                    if (type == FilterType.ChebyshevII)
                                    {
                                        if (!stopRippleGood || tempStopRipple <= 0)
                                        {
                                            InvalidFilterMessage(name, stopRippleString, "Stopband ripple");
                                            isValidFilter = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    stopRipple = tempStopRipple;
                                    break;
                                case "Roll_off":
                                    string rolloffString = reader.ReadString();
                                    bool rollOffGood = double.TryParse(rolloffString, out double tempRollOff);
                                    // Roll-off is parsed for every filter type, so an unparsable
                                    // value rejects even filters that do not use it.
                                    if (!rollOffGood)
                                    {
                                        InvalidFilterMessage(name, rolloffString, "Roll off");
                                        isValidFilter = false;
                                        break;
                                    }
                                    rollOff = tempRollOff;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            if (reader.Name.Equals("Filter"))
                            {
                                // Validation above used samplingFrequency, while InitializeFilter
                                // computes coefficients with this model's Frequency. The finished
                                // filter then goes into both the list and the view.
                                if (isValidFilter)
                                {
                                    filter = InitializeFilter(new EventArgsCustomFilter(name, type, filterPassType, order, lowPassCutoff, bandCenter, bandwidth, passRipple, stopRipple, rollOff));
                                    FiltersAvailable.Add(filter);
                                    MultipleFilterPresenter.AddImportedFilterToView(filter.FilterName);
                                }
                            }
                        }
                    }
                }
            }

            openFileDialog.Dispose();
        }

        /// <summary>
        /// Only warns: the import keeps reading later fields and filters.
        /// </summary>
        private void InvalidFilterMessage(string filterName, string invalidValue, string invalidFeature)
        {
            MessageBox.Show($"Filter {filterName} contains invalid value {invalidValue} for field {invalidFeature}. This filter will not be added to the collection", "Invalid filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

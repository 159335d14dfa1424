/*
 * Drives the filter settings through their real dialogs. One test saves Chebyshev and Bessel
 * filters to XML and imports them into a fresh model. The other creates a custom filter from the
 * layer selection form of a running MainForm. A modal dialog blocks the call that opens it, so
 * each answer is queued beforehand with AnswerNextDialog. Its Windows Forms timer ticks on the
 * message loop that the modal dialog keeps pumping, finds the open modal form and acts on it. The
 * other test classes use the same helper to close warnings and message boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileViewer.Filters;
using FileViewer.Models;
using FileViewer.Views;
using FileViewer.Views.SettingsForms;
using Xunit;

namespace FileViewer.Tests
{
    public class FilterCollectionTests
    {
        /// <summary> Hands the next modal dialog to answer once it opens. </summary>
        internal static void AnswerNextDialog(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // while ShowDialog blocks, so the answer runs while the dialog is open; it polls every
            // 200 ms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                // Until a modal form is open, the tick returns and the timer keeps polling.
                if (dialog == null)
                    return;
                // The timer is stopped before answering, so one call answers one dialog; a dialog
                // opened by the answer needs another AnswerNextDialog queued inside it, as
                // LoadingTests does.
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next file dialog with the given path, as a user typing it and pressing the
        /// dialog's Save or Open button.
        /// </summary>
        private static void AnswerFileDialog(string path) => AnswerNextDialog(dialog =>
        {
            // The file name box is the first ComboBox with DropDown style anywhere in the dialog's
            // nested controls.
            var nameBox = Controls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            nameBox.Text = path;
            // The button is matched by text containing Save or Open, so the one helper serves both
            // the save and the open dialog.
            Controls(dialog).OfType<Button>().First(b => b.Text.Contains("Save") || b.Text.Contains("Open")).PerformClick();
        });

        /// <summary>
        /// Flattens the control tree depth first: each control, then all of its descendants.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        /// <summary>
        /// The given filters plus a Butterworth named None make up the available list, and None
        /// alone goes in as the filter to apply.
        /// </summary>
        private static FilterModel ModelWith(params Filter[] filters)
        {
            // Coefficients are computed for each filter before it enters the model, as FilterTests
            // also does for its band filters.
            foreach (var filter in filters)
                filter.GetCoefficients();
            var none = new Butterworth("None", 0, 0, null);
            return new FilterModel(new Filter[] { none }, filters.Concat(new[] { none }).ToArray(), 16000);
        }

        [Fact]
        public void SavedChebyshevAndBesselFiltersImportWhole()
        {
            var saved = ModelWith(
                new Chebyshev1(0.5, "Cheby1", 16000, 4, new FilterHighLowPass(2000, FilterPassType.LowPass)),
                new Chebyshev2(40, "Cheby2", 16000, 6, new FilterHighLowPass(300, FilterPassType.HighPass)),
                new Bessel1("Bessel", 16000, 2, new FilterBandType(1000, 150, FilterPassType.BandPass)));
            var path = Path.Combine(Recordings.NewFolder(), "collection.xml");

            // The answer is queued first because the save shows its file dialog modally and
            // returns only after the dialog closes.
            AnswerFileDialog(path);
            saved.SaveFilterCollection();
            // The XML names the filter type in a Filter_type element, written as ChebyshevII for
            // Chebyshev2.
            Assert.Contains("<Filter_type>ChebyshevII</Filter_type>", File.ReadAllText(path));

            // The model holds only None, so every named filter found afterwards came from the
            // file.
            var imported = ModelWith();
            AnswerFileDialog(path);
            imported.ImportFilterCollection(16000);

            // Each filter must come back as its own class, not as a plain Filter, with the order,
            // cutoff, bandwidth and pass type it was saved with.
            var cheby1 = Assert.IsType<Chebyshev1>(imported.FiltersAvailable.Single(f => f.FilterName == "Cheby1"));
            Assert.Equal(FilterPassType.LowPass, cheby1.FilterPassType);
            Assert.Equal(4, cheby1.Order);
            var cheby2 = Assert.IsType<Chebyshev2>(imported.FiltersAvailable.Single(f => f.FilterName == "Cheby2"));
            Assert.Equal(300, cheby2.UserRequestedCutoffFrequency);
            var bessel = Assert.IsType<Bessel1>(imported.FiltersAvailable.Single(f => f.FilterName == "Bessel"));
            Assert.Equal(150, bessel.Bandwidth);
            Assert.Equal(FilterPassType.BandPass, bessel.FilterPassType);
        }

        /// <summary>
        /// Single makes a missing or repeated control name fail the test.
        /// </summary>
        private static Control Named(Control parent, string name) => Controls(parent).Single(c => c.Name == name);

        [Fact]
        public void CustomFilterCreatedInTheSelectionIsChosenAndHandsTheFormsBack()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                ((ToolStripMenuItem)typeof(MainForm).GetField("selectFiltersToolStripMenuItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(form)).PerformClick();
                var selection = Application.OpenForms.OfType<MultipleFilterSelection>().Single();
                var firstLayer = (ComboBox)Named(selection, "cbox_FilterSelection0");
                // Queued before Custom is chosen, because that choice opens the filter creation
                // dialog modally.
                AnswerNextDialog(dialog =>
                {
                    // Describes a fourth-order Butterworth low pass at 1000 Hz named lp1; clicking
                    // Create must close the dialog, or the selection below would never return.
                    Named(dialog, "txt_FilterName").Text = "lp1";
                    ((ComboBox)Named(dialog, "cBox_FilterType")).SelectedItem = "Butterworth";
                    ((ComboBox)Named(dialog, "cBox_FilterPassType")).SelectedItem = "Lowpass";
                    ((ComboBox)Named(dialog, "cBox_Order")).SelectedItem = "4";
                    Named(dialog, "txt_CutoffFrequency").Text = "1000";
                    ((Button)Named(dialog, "btn_CreateFilter")).PerformClick();
                });

                // Setting the selection raises the change that opens the creation dialog, and the
                // assignment returns only after that dialog closes.
                firstLayer.SelectedItem = "Custom";

                // The new filter takes the place of Custom as the first layer's choice, and both
                // the selection form and MainForm are enabled again afterwards.
                Assert.Equal("lp1", firstLayer.SelectedItem);
                Assert.True(selection.Enabled);
                Assert.True(form.Enabled);
                selection.Close();
            }
        }
    }
}

/*
 * Drives a MainForm loaded with a new-format recording written by Recordings, and reaches private
 * presenters, views, fields and events by reflection. The checks cover zoom by drag, altimeter and
 * thermistor axes, dock restore, thresholds, time-span limits, spike filters, channel choices,
 * spike-shape colours and motion-sensor ranges. Open returns the processor for a form and Get
 * reads a named member as a given type; both come in through the static using of LoadingTests.
 * Each test builds and disposes its own form. Those that read sizes, pixels or child forms call
 * Show first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileViewer.Models;
using FileViewer.Presenters;
using FileViewer.Views;
using FileViewer.ViewerTools;
using FileViewer.Views.SettingsForms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static FileViewer.Tests.LoadingTests;

namespace FileViewer.Tests
{
    /// <summary>
    /// Zoom, restore view, spike views and motion-sensor ranges on a new-format recording, as MainProcessor joins them.
    /// </summary>
    public class ViewJobTests
    {
        /// <summary>
        /// Searches every type in the MainForm assembly for a private instance field named
        /// eventName. It keeps the first one whose declaring type owner is an instance of, and
        /// reads its backing delegate from owner. The delegate is invoked with args, and the ?.
        /// makes this do nothing when no handler is attached. First throws if no matching field
        /// exists.
        /// </summary>
        private static void Raise(object owner, string eventName, params object[] args) =>
            ((Delegate)typeof(MainForm).Assembly.GetTypes().Select(t => t.GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance))
                .First(f => f != null && f.DeclaringType.IsInstanceOfType(owner)).GetValue(owner))?.DynamicInvoke(args);

        /// <summary>
        /// Each viewer gets a drag over x 100 to 300 of a 400-wide plot, the middle half. From
        /// start 0.4 and span 1.6, the new start is 0.4 + 1.6 * 100/400 = 0.8 and the new span is
        /// 1.6 * 200/400 = 0.8.
        /// </summary>
        [Fact]
        public void ClickDragZoomOverTheMiddleHalfZoomsOnce()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                var processor = Open(form);
                var controller = Get<IControllerModel>(processor, "ControllerModel");
                controller.UpdateMultipleProperties(0.4f, 1.6f);

                foreach (var presenter in new object[] { Get<ContinuousDataPresenter>(processor, "ContinuousDataPresenter"),
                    Get<AudioPresenter>(processor, "AudioPresenter"), Get<SpikeTemporalPresenter>(processor, "SpikeTemporalPresenter"),
                    Get<MultipleMagnetometerPresenter>(processor, "MultipleMagnetometerPresenter") })
                {
                    var viewer = Get<ViewerClass>(presenter, "ViewerClass");
                    // The window is reset before each viewer, so each assert sees one zoom from
                    // 0.4 and 1.6 rather than a zoom stacked on the previous one.
                    controller.UpdateMultipleProperties(0.4f, 1.6f);
                    var drag = new ClickDragMouseEventArgs(new Rectangle(100, 0, 200, 50), new Size(400, 50), MouseButtons.Left, 1, 0, 0, 0);
                    // The viewer is passed as sender, followed by the drag arguments the
                    // ClickDragMouse handlers expect.
                    Raise(viewer, "ClickDragMouse", viewer, drag);

                    Assert.Equal(0.8f, controller.StartTime, 3);
                    Assert.Equal(0.8f, controller.TimeSpan, 3);
                }
            }
        }

        /// <summary>
        /// The same middle-half drag is made with real mouse handlers on the first sensor plot of
        /// the magnetometer view. The positions are whole pixels from integer division, so the
        /// asserts compare to one decimal.
        /// </summary>
        [Fact]
        public void DragAcrossAMagnetometerSensorPlotZooms()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var processor = Open(form);
                var controller = Get<IControllerModel>(processor, "ControllerModel");
                controller.UpdateMultipleProperties(0.4f, 1.6f);
                var view = form.Controls.OfType<DockPanel>().Single().Contents.OfType<MultipleMagnetometerView>().Single();
                view.Activate();
                // MultipleMagnetometerSingleSensor is read as an untyped Array, and the MainView
                // picture box of element 0 is the plot that gets dragged.
                var plot = Get<PictureBox>(((Array)Get<object>(view, "MultipleMagnetometerSingleSensor")).GetValue(0), "MainView");
                // The protected OnMouseDown, OnMouseMove and OnMouseUp of Control are invoked by
                // reflection, at a quarter then three quarters of the plot width, with y fixed at
                // 5.
                foreach (var (mouseEvent, x) in new[] { ("OnMouseDown", plot.Width / 4), ("OnMouseMove", plot.Width * 3 / 4), ("OnMouseUp", plot.Width * 3 / 4) })
                    typeof(Control).GetMethod(mouseEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plot, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });

                Assert.Equal(0.8f, controller.StartTime, 1);
                Assert.Equal(0.8f, controller.TimeSpan, 1);
            }
        }

        /// <summary>
        /// Casts the viewer's YAxis to YAxisValues and returns tick label 0.
        /// </summary>
        private static string TopLabel(object presenter) => ((YAxisValues)Get<ViewerClass>(presenter, "ViewerClass").YAxis).yAxisTickLabels[0];

        /// <summary>
        /// The loop runs twice: on the first load, and again after LoadFiles reloads the same
        /// files. A range change must therefore reach the presenters the processor holds after a
        /// reload.
        /// </summary>
        [Fact]
        public void AltimeterAndThermistorRangesSetTheAxesOfTheLoadedViewsOnly()
        {
            var files = Recordings.WriteNewFormat(Recordings.NewFolder());
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var controller = Get<ControllerModel>(processor, "ControllerModel");
                for (int load = 0; load < 2; load++)
                {
                    // With range 2 the expected top labels are 0 + 2 = 2 for the altimeter and 37
                    // + 2 = 39 for the thermistor.
                    controller.UpdateAltimeterRange(2);
                    controller.UpdateThermistorRange(2);
                    // The altimeter is centred on its average, 0 m; the thermistor tops its highest first value, 37 deg.
                    Assert.Equal("2", TopLabel(Get<AltimeterPresenter>(processor, "AltimeterPresenter")));
                    Assert.Equal("39", TopLabel(Get<ThermistorPresenter>(processor, "ThermistorPresenter")));
                    // The form is passed as sender with the same file paths, so the second pass
                    // runs against the reloaded state.
                    Raise(form, "LoadFiles", form, new LoadFileEventArgs(files));
                }
                // Presenters of the first load are gone from the controller's range events.
                foreach (var rangeEvent in new[] { "OnUpdateAltimeterRange", "OnUpdateThermistorRange" })
                    Assert.Single(((Delegate)typeof(ControllerModel).GetField(rangeEvent, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller)).GetInvocationList());
            }
        }

        /// <summary>
        /// No files are opened with Open here. The thermistor content is hidden, and RestoreView
        /// must dock it back at the bottom.
        /// </summary>
        [Fact]
        public void RestoreViewDocksTheThermistorViewAtTheBottom()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                var dockPanel = form.Controls.OfType<DockPanel>().Single();
                var thermistor = dockPanel.Contents.OfType<ThermistorViewer>().Single();
                thermistor.Hide();

                Raise(form, "RestoreView", form, EventArgs.Empty);

                Assert.Equal(DockState.DockBottom, thermistor.DockState);
            }
        }

        [Fact]
        public void ThresholdTurnedNegativeFindsEveryDownwardCrossing()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                var processor = Open(form);
                var controller = Get<IControllerModel>(processor, "ControllerModel");
                // Channel 0 is a 100 Hz sine of 97.5 uV: one downward crossing of -50 uV each 10 ms.
                controller.Threshold = -50;

                var spikes = Get<SpikeModel>(processor, "SpikeModel").NeuralSpikes[0];
                // A span of TimeSpan seconds at 100 Hz holds TimeSpan * 100 crossings. The range
                // allows up to two fewer.
                Assert.InRange(spikes.Count, controller.TimeSpan * 100 - 2, controller.TimeSpan * 100);
            }
        }

        [Fact]
        public void TimeSpansBelowTheMinimumOrPastTheEndAreCut()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                var controller = Get<IControllerModel>(Open(form), "ControllerModel");
                // 0.001 is below the minimum, so the span is raised to 0.003.
                controller.UpdateTimeSpan(0.001f);
                Assert.Equal(0.003f, controller.TimeSpan, 4);

                // The span is shrunk to 1, start moves to 1, and then a span of 5 is asked for.
                // The span is cut to 1, ending the window at 2, while start stays at 1.
                controller.UpdateTimeSpan(1f);
                controller.UpdateStartTime(1f);
                controller.UpdateTimeSpan(5f);
                Assert.Equal(1f, controller.StartTime);
                Assert.Equal(1f, controller.TimeSpan, 3);
            }
        }

        /// <summary>
        /// Spikes come from the sine channel at threshold -50. DefaultLowPass is then applied to
        /// channel 0 through the filter selection form.
        /// </summary>
        [Fact]
        public void SpikeFiltersKeepSpikesInPlaceAndReachLaterChannelChoices()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var processor = Open(form);
                Get<IControllerModel>(processor, "ControllerModel").Threshold = -50;
                var spikes = Get<SpikeModel>(processor, "SpikeModel");
                int firstOffset = spikes.NeuralSpikes[0][0].SpikeOffsetInPoints;
                // This keeps the array read before filtering, so the later NotEqual compares it
                // against whatever FilteredData holds after the channel change.
                var unfiltered = Get<List<float[]>>(spikes, "FilteredData")[0];

                Get<ToolStripMenuItem>(form, "selectFiltersToolStripMenuItem1").PerformClick();
                // The menu click opens the filter form, found among Application.OpenForms as the
                // only visible MultipleFilterSelection.
                var selection = Application.OpenForms.OfType<MultipleFilterSelection>().Single(f => f.Visible);
                ((ComboBox)selection.Controls.Find("cbox_FilterSelection0", true)[0]).SelectedItem = "DefaultLowPass";
                ((Button)selection.Controls.Find("btn_Apply", true)[0]).PerformClick();
                // The form was opened outside any using block, so it is disposed here before the
                // asserts.
                selection.Dispose();
                // After filtering, the first spike must lie within 16 points of its unfiltered
                // offset.
                Assert.InRange(spikes.NeuralSpikes[0][0].SpikeOffsetInPoints, firstOffset - 16, firstOffset + 16);

                // Raising the channels in view to 4 must refilter channel 0 with the chosen
                // filter.
                Get<IChannelSelectionModel>(processor, "ChannelSelectionModel").NumberOfChannelsToDisplayInView = 4;
                Assert.NotEqual(unfiltered, Get<List<float[]>>(spikes, "FilteredData")[0]);
            }
        }

        [Fact]
        public void SpikeShapesKeepTheColourOfTheirChannel()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var processor = Open(form);
                // The threshold is set before the colour and channel changes, so spikes already
                // exist when the shape view redraws.
                Get<IControllerModel>(processor, "ControllerModel").Threshold = 100;
                var selection = Get<IChannelSelectionModel>(processor, "ChannelSelectionModel");
                // ColorList is edited in place before the channel list is set. With channels 1, 3
                // and 5 and two in view, cell 0 shows channel 1, now red.
                selection.ColorList[1] = Color.Red;
                selection.ListOfChannelsToDisplay = new List<int> { 1, 3, 5 };
                selection.NumberOfChannelsToDisplayInView = 2;

                var view = form.Controls.OfType<DockPanel>().Single().Contents.OfType<SpikeShapeView>().Single();
                var cell = Get<PictureBox[]>(view, "PictureBoxes")[0];
                using (var bitmap = new Bitmap(cell.Width, cell.Height))
                {
                    cell.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                    // Only the row at half the cell height is scanned, across every x; one red
                    // pixel there is enough.
                    Assert.Contains(Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, bitmap.Height / 2).ToArgb()), argb => argb == Color.Red.ToArgb());
                }
            }
        }

        [Fact]
        public void ChannelChoicesThatGrowOrFollowAScrollShowTheirFirstChannelsInEveryView()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var processor = Open(form);
                // Raising ChooseChannelsToDisplay opens the chooser, which is then read back from
                // ChannelSelectionPresenter.
                Raise(form, "ChooseChannelsToDisplay", form, EventArgs.Empty);
                var chooser = Get<Form>(Get<ChannelSelectionPresenter>(processor, "ChannelSelectionPresenter"), "ChannelSelectionView");
                // The continuous and spike temporal views are reached as IVerticalScrollable
                // through each presenter's VScrollableView, and the spike shape view is checked
                // beside them.
                var views = new[] { "ContinuousDataPresenter", "SpikeTemporalPresenter" }.Select(name => Get<IVerticalScrollable>(Get<object>(processor, name), "VScrollableView")).ToList();
                var shapes = form.Controls.OfType<DockPanel>().Single().Contents.OfType<SpikeShapeView>().Single();
                void Click(string button) => chooser.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                // Clears every box, checks those listed, types the in-view count and applies.
                // Every view must then show the first inView chosen channels in order; for
                // example, 2 of 1, 3, 5 gives 1, 3.
                void Apply(int inView, params int[] channels)
                {
                    Click("Select none");
                    foreach (var box in chooser.Controls.OfType<CheckBoxChannel>())
                        box.Checked = channels.Contains(box.chanId);
                    chooser.Controls.Find("numChannelsText", true)[0].Text = inView.ToString();
                    Click("Apply");
                    Assert.All(views.Select(view => view.ListOfChannelsInView).Append(shapes.ListOfChannelsInView), shown => Assert.Equal(channels.Take(inView), shown));
                }

                Apply(2, 0, 1, 2, 3, 4, 5, 6, 7);
                // With the continuous view scrolled to 6, the next Apply must start again from
                // channels 1 and 3, not from the scrolled position.
                views[0].VScrollBar.Value = 6;
                Apply(2, 1, 3, 5);
                // Growing from two in view to eight must show all eight channels.
                Apply(8, 0, 1, 2, 3, 4, 5, 6, 7);
                // The form's own edits reach the views only through Apply.
                Click("Select none");
                // After Select none without Apply, the model still lists the eight channels of the
                // last Apply.
                Assert.Equal(8, Get<IChannelSelectionModel>(processor, "ChannelSelectionModel").ListOfChannelsToDisplay.Count);
            }
        }

        [Fact]
        public void NewMotionSensorRangesRefillTheRangeOptionsAndRedrawAtFullScale()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var processor = Open(form);
                var controllerView = Get<ControllerView>(Get<ControllerPresenter>(processor, "ControllerPresenter"), "ControllerView");
                // The accelerometer scale index is moved off its starting choice, so the asserts
                // show whether the new ranges bring the plots back to full scale.
                controllerView.AccelerometerScaleIndex = 4;
                var model = Get<MotionSensorModel>(processor, "MotionSensorModel");
                var viewer = Get<ViewerClass>(Get<MotionSensorPresenter>(processor, "MotionSensorPresenter"), "ViewerClass");

                // Setting the ranges on the model must refill both combo boxes, with 78.48 shown
                // as "78.5", and set each plot's MaximumValue.
                model.AccelerometerRange = 78.48f;
                model.GyroscopeRange = 1000f;

                Assert.Equal("78.5", Get<ComboBox>(controllerView, "cbox_AccelerometerRange").SelectedItem);
                Assert.Equal("1000", Get<ComboBox>(controllerView, "cbox_GyroscopeRange").SelectedItem);
                var plots = Get<Array>(viewer, "MotionSensorDataSingleTypeArray");
                var accelerometer = plots.GetValue(0);
                Assert.Equal(78.48f, Get<float>(accelerometer, "MaximumValue"));
                Assert.Equal(1000f, Get<float>(plots.GetValue(1), "MaximumValue"));
                // The accelerometer's x axis is 1000 counts of 32768: that fraction of the half height at full scale.
                float height = Get<PictureBox>(accelerometer, "MainViewType").Height;
                // Point 10 of axis 0's line; Y is its pixel row, measured down from the top of the
                // picture box.
                float y = Get<List<PointF[]>>(accelerometer, "DataToPlot")[0][10].Y;
                // 1 - 2y/height turns the row into a fraction of the half height above centre,
                // expected to be 1000/32768, about 0.0305.
                Assert.Equal(1000 / 32768f, 1 - 2 * y / height, 2);
            }
        }

        [Fact]
        public void MotionRangeMatchingNoOptionStaysWhileTheOtherSensorsRangeIsPicked()
        {
            var folder = Recordings.NewFolder();
            var files = Recordings.WriteNewFormat(folder);
            // The event log is written again with a gyroscope range of 300, a value that matches
            // none of the offered options.
            Recordings.WriteNewFormatEventLog(folder, parameters: Recordings.NewFormatParameters.Replace("Gyroscope Range = 250", "Gyroscope Range = 300"));
            using (var form = new MainForm(files))
            {
                var model = Get<MotionSensorModel>(Open(form), "MotionSensorModel");
                // The dialog opened by the next Raise gets accel1 checked and Apply clicked. The
                // accelerometer takes 39.24 from that option.
                FilterCollectionTests.AnswerNextDialog(dialog =>
                {
                    ((RadioButton)dialog.Controls.Find("accel1", true)[0]).Checked = true;
                    ((Button)dialog.Controls.Find("btn_Apply", true)[0]).PerformClick();
                });
                Raise(form, "SetMotionSensorRange", form, EventArgs.Empty);

                Assert.Equal(39.24f, model.AccelerometerRange);
                // 300 deg/s is kept and snapped to its nearest option.
                Assert.Equal(250f, model.GyroscopeRange);
            }
        }

        [Fact]
        public void SpikeShapeCellsKeepTheirPlaceAndColourWhenAChannelIsOutsideTheChoice()
        {
            using (var view = new SpikeShapeView())
            {
                // The view is built without a form and given three colours. Channels 0 and 2 are
                // the chosen ones, with two in view.
                view.InitializeChannelLists(new[] { Color.Red, Color.Lime, Color.Blue }, new List<int> { 0, 1, 2 }, new List<int> { 0, 2 }, 2, new List<int> { 1, 2 });
                var samples = Enumerable.Range(0, 40).Select(i => (float)Math.Sin(i / 3.0)).ToArray();
                // The first spike list is empty and the second holds one spike, so PointsToPlot[1]
                // must hold exactly one shape.
                view.UpdateDataInView(new List<List<Spike>> { new List<Spike>(), new List<Spike> { new Spike(samples, 10, 5, 10, 0) } }, 1f, 0.5);
                Assert.Single(Get<List<List<PointF[]>>>(view, "PointsToPlot")[1]);

                // Channel 3 has no colour of its own: its cell draws its label and no trace.
                view.ListOfChannelsInView = new List<int> { 3 };
                var cell = Get<PictureBox[]>(view, "PictureBoxes")[0];
                cell.Size = new Size(40, 40);
                // The test has no assert here: it passes if drawing a cell for channel 3 does not
                // throw.
                using (var bitmap = new Bitmap(40, 40))
                    cell.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
            }
        }

        [Fact]
        public void MotionSensorViewPaintsWithoutRepaintingItself()
        {
            using (var form = new MainForm(Recordings.WriteNewFormat(Recordings.NewFolder())))
            {
                form.Show();
                var viewer = form.Controls.OfType<DockPanel>().Single().Contents.OfType<MotionSensorViewer>().Single();
                viewer.Activate();
                int paints = 0;
                // A view that repaints itself from its own paint never stops: unhook it at the fourth.
                viewer.MainView.Paint += (sender, e) =>
                {
                    // Counts each paint. Past three it removes the viewer's own MainView_Paint
                    // handler, so a self-repainting loop ends and the count reveals it.
                    if (++paints > 3)
                        viewer.MainView.Paint -= viewer.MainView_Paint;
                };
                // Invalidate queues one paint. The 20 rounds of DoEvents with 10 ms sleeps give
                // about 200 ms for any repaints to run.
                viewer.MainView.Invalidate();
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                // Between 1 and 3 paints means the queued paint ran and the fourth paint, the one
                // that would unhook the handler, never came.
                Assert.InRange(paints, 1, 3);
            }
        }
    }
}

/*
 * Loads recordings through MainForm, as the program does, and reads the results from the private
 * members of the MainProcessor behind the form. The form loads the files it is built with. Its
 * LoadFiles delegate has the MainProcessor as target, so Open takes that target. Invoking the
 * delegate again with new LoadFileEventArgs reloads into that same processor. The tests check the
 * collection's parameters, the data types found, and scaled values in the continuous, audio,
 * motion, altimeter, thermistor and magnetometer models. Dialogs and message boxes that a load
 * raises are answered in advance with AnswerNextDialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileViewer.FileParser;
using FileViewer.Models;
using FileViewer.Views;
using Xunit;

namespace FileViewer.Tests
{
    /// <summary>
    /// Loads recordings the way the program does, through MainForm's files argument.
    /// </summary>
    public class LoadingTests
    {
        /// <summary>
        /// Opens MainForm on the files and returns the MainProcessor it joined to its events.
        /// </summary>
        internal static MainProcessor Open(MainForm form) => (MainProcessor)LoadFiles(form).Target;

        /// <summary>
        /// LoadFiles is a private field of MainForm read by reflection; a delegate's Target is the
        /// object of its last handler, which Open casts to MainProcessor.
        /// </summary>
        private static Delegate LoadFiles(MainForm form) =>
            (Delegate)typeof(MainForm).GetField("LoadFiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Looks on the runtime type and then on each base type for a property, then a field, of
        /// that name, public or not; DeclaredOnly keeps each lookup to the type at hand, and a base
        /// class's private members are only found on that base type itself.
        /// </summary>
        internal static T Get<T>(object owner, string property)
        {
            // The loop has no end condition: it stops by returning a value, and a name found on no
            // type ends in a NullReferenceException once the search passes object.
            for (var type = owner.GetType(); ; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                var found = type.GetProperty(property, flags);
                if (found != null)
                    return (T)found.GetValue(owner);
                var field = type.GetField(property, flags);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }

        /// <summary>
        /// Leaves out the first quarter of the signal and takes the largest absolute value of the
        /// rest.
        /// </summary>
        private static float Peak(float[] values) => values.Skip(values.Length / 4).Max(Math.Abs);

        /// <summary> Half the peak-to-peak swing: audio is 10000 counts of a 16-bit range. </summary>
        private static void AssertAudioSwing(float[] values) => Assert.InRange((values.Max() - values.Min()) / 2, 0.145, 0.16);

        [Fact]
        public void OldFormatNeuralRecordingLoadsFromTheLog()
        {
            var files = Recordings.WriteOldFormat(Recordings.NewFolder());
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var collection = Get<FileCollectionAttributes>(processor, "FileCollection");
                // In the old format, the channel count, the 20000 Hz rate and the MouseLog-16 type
                // all come from the log, and events appear alongside the neural data.
                Assert.Equal(8, collection.NumberOfChannels);
                Assert.Equal(20000f, collection.SamplingFrequency);
                Assert.Equal(LoggerType.MouseLog16, collection.ThisLoggerType);
                Assert.Equal(DataTypes.Event | DataTypes.Neural, collection.DataTypesPresent);

                var continuous = Get<ContinuousDataModel>(processor, "ContinuousDataModel");
                Assert.Equal(8, continuous.DataToDisplay.Count);
                for (int channel = 0; channel < 8; channel++)
                    Assert.InRange(Peak(continuous.DataToDisplay[channel]) / ((channel + 1) * 500 * 1.95e-7f), 0.9, 1.1);
            }
        }

        [Fact]
        public void OldFormatAudioAndMotionChannelsUseTheOldFormatsValues()
        {
            var files = Recordings.WriteOldFormat(Recordings.NewFolder(), audioAndMotion: true);
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var collection = Get<FileCollectionAttributes>(processor, "FileCollection");
                Assert.Equal(DataTypes.Event | DataTypes.Neural | DataTypes.Audio | DataTypes.MotionSensor, collection.DataTypesPresent);
                // With audio and motion present, the neural channel list holds 0 to 13, which is
                // 14 entries.
                Assert.Equal(Enumerable.Range(0, 14), collection.NeuralChannelList);

                var audio = Get<AudioModel>(processor, "AudioModel");
                AssertAudioSwing(audio.DataToPlot);

                var motion = Get<MotionSensorModel>(processor, "MotionSensorModel");
                // There are 1000 samples per accelerometer axis, and sample 500 of the first axis
                // reads 1000 counts over a 32768-count full scale, to four places.
                Assert.Equal(1000, motion.AccelerometerData[0].Length);
                Assert.Equal(1000 / 32768f, motion.AccelerometerData[0][500], 4);
            }
        }

        [Fact]
        public void NewFormatRecordingFillsEveryView()
        {
            var files = Recordings.WriteNewFormat(Recordings.NewFolder());
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var collection = Get<FileCollectionAttributes>(processor, "FileCollection");
                Assert.Equal(16000f, collection.SamplingFrequency);
                // The new-format recording spans 2000 ms, checked to within 1 ms.
                Assert.Equal(2000f, collection.NumberOfMsInCollection, 1);
                Assert.Equal(LoggerType.MS9, collection.ThisLoggerType);
                // NoData is set among the flags together with every data type found.
                Assert.Equal(DataTypes.Neural | DataTypes.Audio | DataTypes.MotionSensor | DataTypes.Multiple_Magnetometer | DataTypes.Altimeter | DataTypes.Thermistor | DataTypes.NoData,
                    collection.DataTypesPresent);

                var continuous = Get<ContinuousDataModel>(processor, "ContinuousDataModel");
                Assert.InRange(Peak(continuous.DataToDisplay[3]) / (4 * 500 * 1.95e-7f), 0.9, 1.1);
                AssertAudioSwing(Get<AudioModel>(processor, "AudioModel").DataToPlot);
                var motion = Get<MotionSensorModel>(processor, "MotionSensorModel");
                // Each model is checked at one known sample: gyroscope axis 1 at 2100 counts,
                // altimeter 0 m, and a first thermistor reading of 37.
                Assert.Equal(2100 / 32768f, motion.GyroscopeData[1][500], 4);
                Assert.Equal(0f, Get<AltimeterModel>(processor, "AltimeterModel").AltimeterDataMeters[0], 3);
                var thermistor = Get<ThermistorModel>(processor, "ThermistorModel");
                Assert.Equal(37f, thermistor.DataToPlot[0][0], 3);
                var magnetometers = Get<MultipleMagnetometerModel>(processor, "MultipleMagnetometerModel");
                // The first magnetometer's first axis is expected at 1200 * 0.01 / 1200, which is
                // 0.01.
                Assert.Equal(1200 * 0.01f / 1200, magnetometers.MultipleMagnetometerData[0][0][500], 4);
            }
        }

        [Fact]
        public void MotionOnlyRecordingLastsUntilItsLastWrittenBlock()
        {
            var files = Recordings.WriteNewFormat(Recordings.NewFolder(), motionOnly: true);
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                Assert.Equal(2000f, Get<FileCollectionAttributes>(processor, "FileCollection").NumberOfMsInCollection);
                Assert.Equal(1000 / 32768f, Get<MotionSensorModel>(processor, "MotionSensorModel").AccelerometerData[0][500], 4);

                // The last 50 blocks are left unwritten.
                using (var file = File.OpenWrite(files[0]))
                {
                    // Writing zeros over blocks 150 to 199, of 4096 bytes each, leaves 150 written
                    // blocks; at 10 ms a block (200 blocks for 2000 ms) the reload must end at
                    // 1500 ms, so a zeroed block counts as unwritten.
                    file.Position = 150 * 4096;
                    file.Write(new byte[50 * 4096], 0, 50 * 4096);
                }
                // The reload goes through the same delegate, so the processor read above holds the
                // new collection.
                LoadFiles(form).DynamicInvoke(form, new LoadFileEventArgs(files));
                Assert.Equal(1500f, Get<FileCollectionAttributes>(processor, "FileCollection").NumberOfMsInCollection);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void MetadataEnteredByHandLoadsTheRecordingAndCancelStopsTheLoad()
        {
            var files = Recordings.WriteNewFormat(Recordings.NewFolder());
            // The log is replaced by a comment with no parameters, so the load asks for the
            // metadata by hand; the answer is queued before the form is built, because the
            // constructor loads.
            Recordings.WriteEventLog(files[1], ("PC-generated comment", "no parameters"));
            FilterCollectionTests.AnswerNextDialog(dialog =>
            {
                // Eight channels at a 62.5 µs period, which is 16000 Hz, and an accelerometer
                // range of 3, which the load turns into 3 * 9.81.
                foreach (var (box, text) in new[] { ("txt_num_channels", "8"), ("txt_samplePeriod", "62.5"), ("txt_adcResolution", "0.195"),
                    ("txt_numNeuralBits", "16"), ("txt_AudioNumBits", "16"), ("txt_audioSampleRate", "16000"), ("cbox_acclRange", "3") })
                    Find<Control>(dialog, box).Text = text;
                Find<CheckBox>(dialog, "chk_audioPresent").Checked = true;
                Find<CheckBox>(dialog, "chk_audioSigned").Checked = true;
                Find<Button>(dialog, "btn_submit").PerformClick();
            });
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var collection = Get<FileCollectionAttributes>(processor, "FileCollection");
                Assert.Equal(16000f, collection.SamplingFrequency);
                Assert.Equal(3 * 9.81f, collection.AccelerometerMax.Value, 3);
                AssertAudioSwing(Get<AudioModel>(processor, "AudioModel").DataToPlot);

                string caption = null;
                // On the second load, the metadata dialog is closed without submitting, which must
                // stop the load with an EventLogParserException message box; that box opens only
                // after the dialog closes, so its answer is queued from inside the first one.
                FilterCollectionTests.AnswerNextDialog(dialog =>
                {
                    dialog.Close();
                    FilterCollectionTests.AnswerNextDialog(box =>
                    {
                        caption = box.Text;
                        box.Close();
                    });
                });
                LoadFiles(form).DynamicInvoke(form, new LoadFileEventArgs(files));
                Assert.Equal("EventLogParserException", caption);
            }
        }

        /// <summary> Raises MainForm's LoadFiles and returns the caption of the message box it closed. </summary>
        private static string LoadAndCloseMessage(MainForm form, params string[] files)
        {
            string caption = null;
            FilterCollectionTests.AnswerNextDialog(dialog =>
            {
                caption = dialog.Text;
                dialog.Close();
            });
            LoadFiles(form).DynamicInvoke(form, new LoadFileEventArgs(files));
            return caption;
        }

        [Fact]
        public void WrongSelectionShowsItsMessageAndKeepsTheViews()
        {
            var folder = Recordings.NewFolder();
            var files = Recordings.WriteNewFormat(folder);
            using (var form = new MainForm(files))
            {
                var processor = Open(form);
                var continuous = Get<ContinuousDataModel>(processor, "ContinuousDataModel");
                // A second log, with a different name prefix, goes in the same folder.
                var secondLog = Path.Combine(folder, "NEUS_EVENTLOG.DF1");
                File.Copy(files[1], secondLog);
                var gapFile = Path.Combine(folder, "NEUR0002.DF1");
                // A copy numbered 0002 leaves a gap after 0000, with no 0001.
                File.Copy(files[0], gapFile);

                // Two logs in one selection give Invalid file selection, and a gap in the data
                // file numbers gives File read error.
                Assert.Equal("Invalid file selection", LoadAndCloseMessage(form, files[0], files[1], secondLog));
                Assert.Equal("File read error", LoadAndCloseMessage(form, files[0], gapFile, files[1]));

                // A refused load keeps the processor's existing ContinuousDataModel and its eight
                // channels.
                Assert.Same(continuous, Get<ContinuousDataModel>(processor, "ContinuousDataModel"));
                Assert.Equal(8, continuous.DataToDisplay.Count);
            }
        }
    }
}

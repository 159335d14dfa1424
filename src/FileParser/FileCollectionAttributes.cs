/*
 * Base for a selected set of logger data files plus their event log. The constructor validates the
 * selection through FilesCheck, keeping the sorted data file paths and the event log path only
 * when every check passes, and leaving both null otherwise. Old or new format follows from whether
 * the instance is an OldFileCollectionAttributes. Subclasses fill the metadata properties through
 * the abstract setters. The static ChooseFiles and CheckFileFormat help pick files and decide
 * their format before an instance is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FileViewer.FileParser
{
    public abstract class FileCollectionAttributes
    {
        #region Constants and Properties

        /// <summary>
        /// 16777216 bytes is 2^24, i.e. 16 MiB per data file.
        /// </summary>
        public const int numberOfBytesPerFile = 16777216;

        public string[] DataFiles { get; protected set; }
        public string EventLogFile { get; protected set; }

        public float? SamplingFrequency { get; protected set; }
        public int? NumberOfChannels { get; protected set; }
        public int? NumberOfAdcBits { get; protected set; }
        public float? VoltageResolution { get; protected set; }
        public int? AdcMaximum { get; protected set; }
        public int? AdcMinimum { get; protected set; }
        public int? AdcOffset { get; protected set; }
        public LoggerType? ThisLoggerType { get; protected set; }

        public ulong NumberOfBytes { get; protected set; }
        public float NumberOfMsInCollection { get; protected set; }

        public float[] RelativeStartTimesOfFiles { get; protected set; }

        public DataTypes DataTypesPresent { get; protected set; }

        public List<int> NeuralChannelList { get; protected set; }
        #endregion

        #region Additional logger data
        public float? GyroscopeMax { get; protected set; }
        public float? AccelerometerMax { get; protected set; }
        public int AreAdcSigned { get; protected set; } = 0;
        public string StartDate { get; protected set; }
        public string StartTime { get; protected set; }
        #endregion

        /// <summary>
        /// A null collection leaves DataFiles and EventLogFile null, which is the same state as a
        /// failed check.
        /// </summary>
        public FileCollectionAttributes(string[] fileCollection)
        {
            if (fileCollection == null)
                return;

            if (CheckFileList(fileCollection))
            {
                // Sorting by path string puts the data files in name order rather than selection
                // order.
                Array.Sort(DataFiles);
                return;
            }

            // CheckFileList may already have set both properties before a later check failed, so
            // they are cleared here.
            EventLogFile = null;
            DataFiles = null;
            return;
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns false at the first one that fails: event
        /// log lookup, at least one data file, extensions, index, name and file size.
        /// </summary>
        private bool CheckFileList(string[] fileCollection)
        {
            bool selectionOkay = true;

            int eventIdx = -1;  // event index comes back as the index of the event... AS LONG AS (fileCollection.Length - 1) == sizeof(list(events))... i.e. the index of event.eventfile[0]==datafile[0]
            FileFormat fileFormat = (this is OldFileCollectionAttributes) ? FileFormat.OldFileFormat : FileFormat.NewFileFormat;

            selectionOkay = FilesCheck.GetEventLogFile(fileCollection, fileFormat, ref eventIdx);
            if (!selectionOkay) { return selectionOkay; }

            // A negative index means the selection held no event log.
            EventLogFile = (eventIdx >= 0) ? fileCollection[eventIdx] : null;
            DataFiles = FilesCheck.AssembleNewFileSet(fileCollection, eventIdx);

            if (DataFiles.Length == 0) // This means only an event file was chosen (no data)
            {
                selectionOkay = false;
                return selectionOkay;
            }

            selectionOkay = FilesCheck.CheckExtensions(DataFiles);
            if (!selectionOkay) { return selectionOkay; }

            selectionOkay = FilesCheck.CheckIndex(DataFiles);
            if (!selectionOkay) { return selectionOkay; }

            selectionOkay = FilesCheck.CheckName(DataFiles);
            if (!selectionOkay) { return selectionOkay; }

            selectionOkay = FilesCheck.CheckFileSize(DataFiles);

            return selectionOkay;
        }

        /// <summary>
        /// Returns the chosen paths, or null when the dialog is cancelled; the dialog is disposed
        /// on both paths.
        /// </summary>
        public static string[] ChooseFiles()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Data files (*.DAT, *.DT2, *.DT4, *.DT6, *.DT8, *.NLE, *.DF1, *.XF1)|" +
                "*.DAT; *.DT2; *.DT4; *.DT6; *.DT8; *.NLE; *.DF1; *.XF1";

            fileDialog.Multiselect = true;

            if (fileDialog.ShowDialog() == DialogResult.Cancel)
            {
                fileDialog.Dispose();
                return null;
            }

            string[] fileCollection = fileDialog.FileNames;

            fileDialog.Dispose();

            return fileCollection;
        }

        /// <summary>
        /// The first file with a recognised extension decides the format, e.g. {"a.txt", "b.DF1",
        /// "c.DAT"} gives NewFileFormat. Matching is case-sensitive, so ".dat" and ".NLE" files are
        /// passed over; null means no file was recognised.
        /// </summary>
        public static FileFormat? CheckFileFormat(string[] fileCollection)
        {
            FileFormat? fileFormat = null;

            int fileCount = 0;

            while (!fileFormat.HasValue && fileCount < fileCollection.Length)
            {
                string extension = Path.GetExtension(fileCollection[fileCount]);

                // Only unrecognised extensions advance fileCount; a match sets fileFormat, which
                // ends the loop.
                switch (extension)
                {
                    case ".DAT":
                    case ".DT2":
                    case ".DT4":
                    case ".DT6":
                    case ".DT8":
                        fileFormat = FileFormat.OldFileFormat;
                        break;
                    case ".DF1":
                    case ".XF1":
                        fileFormat = FileFormat.NewFileFormat;
                        break;
                    default:
                        fileCount++;
                        break;
                }
            }

            return fileFormat;
        }

        internal abstract void SetMetaData();
        internal abstract void SetTimesOfFiles();

        internal abstract void GetDataTypesPresent();
        protected abstract void SetNeuralChannelList();
    }
}

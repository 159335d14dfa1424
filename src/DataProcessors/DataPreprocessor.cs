using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using FileViewer.FileParser;
using FileViewer.Models;

namespace FileViewer.DataProcessors
{
    /// <summary>
    /// This class is designed to get the files required to read and to read the files - only when they are needed.
    /// </summary>
    internal class DataPreprocessor
    {
        /// <summary>
        /// Gets or sets the controller model.
        /// </summary>
        private IControllerModel ControllerModel { get; set; }


        /// <summary>
        /// Gets or sets the file attributes.
        /// </summary>
        /// <value>
        /// The file attributes.
        /// </value>
        private FileCollectionAttributes FileCollectionAttributes { get; set; }

        /// <summary>
        /// The last file indices to read. This is used to determine whether new files need to be read.
        /// </summary>
        private List<int> LastFileIndicesToRead { get; set; }

        /// <summary>
        /// The  file indices to read.
        /// </summary>
        internal List<int> FileIndicesToRead { get; set; }

        /// <summary>
        /// Gets or sets the size of the continuous pre buffer in points.
        /// </summary>
        /// <value>
        /// The continuous buffer in points.
        /// </value>
        internal int ContinuousBufferInPoints { get; set; }

        /// <summary>
        /// Gets or sets the size of the spike buffer in points.
        /// </summary>
        /// <value>
        /// The spike buffer in points.
        /// </value>
        internal int SpikeBufferInPoints { get; set; }

        /// <summary>
        /// Copied from the advanced settings; unlike the neural buffers it is not used to derive
        /// PreNeuralBuffer or PostNeuralBuffer.
        /// </summary>
        internal int AudioBufferInPoints { get; set; }
        /// <summary>
        /// Gets or sets the size of the pre spike buffer in points.
        /// </summary>
        /// <value>
        /// The pre spike in points.
        /// </value>
        internal int PreSpikeInPoints { get; set; }

        /// <summary>
        /// Gets or sets the size of the post spike buffer in points.
        /// </summary>
        /// <value>
        /// The post spike in points.
        /// </value>
        internal int PostSpikeInPoints { get; set; }

        /// <summary>
        /// Gets or sets the pre neural buffer - the buffer needed to be preprocessed for the spike plot
        /// </summary>
        /// <value>
        /// The pre neural buffer amount.
        /// </value>
        internal int PreNeuralBuffer { get; set; }

        /// <summary>
        /// Gets or sets the post neural buffer - the buffer needed to be processed for the spike plot.
        /// </summary>
        /// <value>
        /// The post neural buffer.
        /// </value>
        internal int PostNeuralBuffer { get; set; }

        /// <summary>
        /// Gets or sets the bytes in memory. Holds all the data in the relevant files.
        /// </summary>
        /// <value>
        /// The bytes in memory.
        /// </value>
        internal byte[] BytesInMemory { get; set; }

        /// <summary>
        /// Gets or sets the name of the first data file that is needed to view.
        /// </summary>
        /// <value>
        /// The name of the first file in view.
        /// </value>
        internal string FirstFileInView { get; set; }

        /// <summary>
        /// Gets or sets the name of the last data file that is needed to view.
        /// </summary>
        /// <value>
        /// The name of the last file in view.
        /// </value>
        internal string LastFileInView { get; set; }

        /// <summary>
        /// Occurs when [data indices updated].
        /// </summary>
        public event EventHandler DataIndicesUpdated;

        /// <summary>
        /// Initialises a new instance of the <see cref="DataPreprocessor"/> class.
        /// </summary>
        /// <param name="controllerModel">The controller model.</param>
        /// <param name="fileCollectionAttributes">The list of files in the collection.</param>
        public DataPreprocessor(IControllerModel controllerModel, FileCollectionAttributes fileCollectionAttributes)
        {
            ControllerModel = controllerModel;
            FileCollectionAttributes = fileCollectionAttributes;

            // The subscription lasts until Dispose is called, so an instance not disposed stays
            // reachable from the controller model and keeps reacting to time changes.
            SubscribeToControllerModelEvents();
        }

        /// <summary>
        /// Unsubscribes from all events.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromControllerModelEvents();
        }

        /// <summary>
        /// Gets the data indices - indices of data that need to be read in.
        /// </summary>
        /// <param name="advancedSettingsModel">The advanced settings model.</param>
        /// <param name="spikeSettingsModel">The spike settings model.</param>
        /// <param name="frequency">The sampling frequency.</param>
        public void GetDataIndices(IAdvancedSettingsModel advancedSettingsModel, ISpikeParametersModel spikeSettingsModel, float frequency)
        {
            // Gets a list of the files to read
            GetListOfFilesToRead();

            // Reads in the files
            ReadInFiles();

            // Gets the pre and post buffer sizes
            SetPreAndPostBufferSizes(advancedSettingsModel, spikeSettingsModel, frequency);

            // Raise the data indices updated event.
            DataIndicesUpdated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Takes a start and time window and works out which files need to be read.
        /// </summary>
        private void GetListOfFilesToRead()
        {
            // The previous list is saved first so ReadInFiles can skip reloading when the same
            // files are needed again.
            CopyListOfFilesToRead();
            
            float[] relativeStartTimesInMs = FileCollectionAttributes.RelativeStartTimesOfFiles;
            float startTimeInMs = ControllerModel.StartTime*1000f;
            float endTimeInMs = startTimeInMs + ControllerModel.TimeSpan * 1000f;

            // there are a few different conditions to make sure we're reading the right number of files
            // First the first file is read, even if it isn't needed.
            int firstFileIndexInView = Array.FindIndex(relativeStartTimesInMs, x => x >= startTimeInMs);

            // The file before the first one starting at or after the view start is chosen, because
            // it may hold the view start; if none start later, the last file is used.
            firstFileIndexInView = firstFileIndexInView < 0 ? FileCollectionAttributes.DataFiles.Length -1 : Math.Max(firstFileIndexInView - 1, 0);
            FirstFileInView = FileCollectionAttributes.DataFiles[firstFileIndexInView];

            // The file just before the first one starting after the view end is the last in view;
            // -1 (no later file) becomes the final file.
            int lastFileIndexToRead = Array.FindIndex(relativeStartTimesInMs, x => x > endTimeInMs) - 1;
            lastFileIndexToRead = lastFileIndexToRead < 0 ? relativeStartTimesInMs.Length - 1 : lastFileIndexToRead;
            LastFileInView = FileCollectionAttributes.DataFiles[lastFileIndexToRead];

            // One extra file on each side, clamped to the array, gives room for the pre and post
            // filter buffers. For example, view files 3..5 become 2..6.
            firstFileIndexInView = Math.Max(0, firstFileIndexInView - 1);
            lastFileIndexToRead = Math.Min(lastFileIndexToRead + 1, relativeStartTimesInMs.Length - 1);

            // Every index from first to last inclusive is listed, so the files read are always a
            // contiguous run.
            FileIndicesToRead = new List<int>(relativeStartTimesInMs.Length);
            for (int i = firstFileIndexInView; i <= lastFileIndexToRead; i++)
            {
                FileIndicesToRead.Add(i);
            }
        }

        /// <summary>
        /// Copies the files to read (so we can compare for equality at the end).
        /// </summary>
        private void CopyListOfFilesToRead()
        {
            if (FileIndicesToRead == null)
            {
                return;
            }

            // A separate list is built so that replacing FileIndicesToRead does not change the
            // saved copy.
            LastFileIndicesToRead = new List<int>(FileIndicesToRead.Count);
            for (int i = 0; i < FileIndicesToRead.Count; i++)
            {
                LastFileIndicesToRead.Add(FileIndicesToRead[i]);
            }
        }

        /// <summary>
        /// Sets the number of points before and after a spike and the number of points needed for the filtering.
        /// </summary>
        /// <param name="advancedSettingsModel">The advanced settings model.</param>
        /// <param name="spikeParametersModel">The spike parameters model.</param>
        /// <param name="frequency">The sampling frequency.</param>
        public void SetPreAndPostBufferSizes(IAdvancedSettingsModel advancedSettingsModel,
            ISpikeParametersModel spikeParametersModel, float frequency)
        {
            ContinuousBufferInPoints = advancedSettingsModel.ContinuousFilterBuffer;
            SpikeBufferInPoints = advancedSettingsModel.SpikeFilterBuffer;
            AudioBufferInPoints = advancedSettingsModel.AudioFilterBuffer;
            // Milliseconds become points, rounded up; for example 1.5 ms at 30000 Hz is 45 points.
            PreSpikeInPoints = (int)Math.Ceiling(spikeParametersModel.PreSpikeMs * (frequency / 1000.0f));
            PostSpikeInPoints = (int)Math.Ceiling(spikeParametersModel.PostSpikeMs * (frequency / 1000.0f));
            // The pre buffer must cover the larger of the continuous filter buffer and the spike
            // window plus its filter buffer.
            PreNeuralBuffer = Math.Max(ContinuousBufferInPoints, PreSpikeInPoints + SpikeBufferInPoints);
            PostNeuralBuffer = PostSpikeInPoints;
        }

        /// <summary>
        /// Subscribes to the controller model events.
        /// </summary>
        private void SubscribeToControllerModelEvents()
        {
            ControllerModel.PropertyChanged += ControllerModel_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribes from the controller model events.
        /// </summary>
        private void UnsubscribeFromControllerModelEvents()
        {
            ControllerModel.PropertyChanged -= ControllerModel_PropertyChanged;
        }

        /// <summary>
        /// Reads in the required files.
        /// </summary>
        private void ReadInFiles()
        {
            // The bytes are reloaded only when the set of file indices has changed; on the first
            // call there is nothing saved to compare.
            if (LastFileIndicesToRead != null && FileIndicesToRead.SequenceEqual(LastFileIndicesToRead))
            {
                return;
            }

            // Get an array that has the number of points in each file
            int[] dataInBytes = new int[FileIndicesToRead.Count];
            for (int i = 0; i < FileIndicesToRead.Count; i++)
            {
                // Old files always had 16MB (new - last file may have fewer than this number of points)
                if (FileIndicesToRead[i] < FileCollectionAttributes.DataFiles.Length - 1)
                {
                    // Every file but the final one in the collection is taken as a full 16 MiB, as
                    // checked by FilesCheck.CheckFileSize.
                    dataInBytes[i] = FileCollectionAttributes.numberOfBytesPerFile;
                }
                else
                {
                    NewFileCollectionAttributes newFileCollection = FileCollectionAttributes as NewFileCollectionAttributes;
                    // Only the new format records a shorter final file size; otherwise a full size
                    // is assumed.
                    dataInBytes[i] = newFileCollection != null ? newFileCollection.FinalFileSizeBytes : FileCollectionAttributes.numberOfBytesPerFile;
                }
            }

            // Make an array which is the right number of points for all the file indices
            BytesInMemory = new byte[dataInBytes.Sum()];
            int counter = 0;
            
            // Go through the relevant files and put them into the byte array
            for (int i = 0; i < FileIndicesToRead.Count; i++)
            {
                // Copies only dataInBytes[i] bytes; a file shorter than that length makes
                // BlockCopy throw.
                Buffer.BlockCopy(File.ReadAllBytes(FileCollectionAttributes.DataFiles[FileIndicesToRead[i]]), 0, BytesInMemory, counter, dataInBytes[i]);
                counter += dataInBytes[i];
            }
        }

        /// <summary>
        /// Watches to see if the start time or time span are changed. Changes the data indices to be plotted. Refreshes the plot.
        /// </summary>
        private void ControllerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, so only StartTime and TimeSpan trigger a reload
            // and a refresh.
            switch (e.PropertyName)
            {
                // What to do if the start time or time span is changed.
                case "StartTime":
                case "TimeSpan":
                    GetListOfFilesToRead();
                    ReadInFiles();
                    // Buffer sizes are not recomputed here; they keep the values from the last
                    // GetDataIndices call.
                    DataIndicesUpdated?.Invoke(this, new EventArgs());
                    break;
            }
        }
    }
}

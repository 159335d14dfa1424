using System;
using System.IO;
using System.Windows.Forms;

namespace FileViewer.FileParser
{
    /// <summary>
    /// Used to indicate the type of files present.
    /// </summary>
    public static class FilesCheck
    {
        /// <summary>
        /// The expected size length in bytes of data files.
        /// </summary>
        public const long expectedFileLengthInBytes = FileCollectionAttributes.numberOfBytesPerFile;

        /// <summary>
        /// Takes all the files and the index of the event log file present and gives back the rest of the files.
        /// </summary>
        /// <param name="files">The list of all files.</param>
        /// <param name="eventLogIndex">The index of the event log file (if present).</param>
        /// <returns></returns>
        internal static string[] AssembleNewFileSet(string[] files, int eventLogIndex)
        {
            // When no event log index is given the same array instance is returned, not a copy, so
            // callers share it with the input.
            string[] newFiles;

            if (eventLogIndex == -1)
            {
                newFiles = files;
            }
            else
            {
                // One slot fewer because exactly one entry, the event log, is dropped; the
                // remaining files keep their original order.
                newFiles = new string[files.Length - 1];
                int counter = 0;

                for (int i = 0; i < files.Length; i++)
                {
                    if (i != eventLogIndex)
                    {
                        newFiles[counter] = files[i];
                        counter++;
                    }
                }
            }

            return newFiles;
        }

        /// <summary>
        /// Checks if an event log file is present and determines whether it is the only event log file present in a list of files.
        /// </summary>
        internal static bool GetEventLogFile(string[] files, FileFormat fileFormat, ref int eventLogIndex)
        {
            // The new format takes 8 characters starting 12 from the end, so a name shorter than
            // 12 characters throws and is reported as an invalid selection.
            const int numberOfCharacters = 12;
            const int charsToTake = 8;
            string eventName;
            int eventFileCount = 0;

            // Look through all files
            for (int i = 0; i < files.Length; i++)
            {
                // Look at the names of the files - there will only be one event log file.
                string fileName = files[i];

                // Unknown formats match nothing, leave eventLogIndex unchanged and still return
                // true.
                switch (fileFormat)
                {
                    case FileFormat.OldFileFormat:
                        // Old neural files are saved with the extension *.nle for event logs
                        if (GetExtension(fileName).Equals("NLE", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // With several matches the index ends on the last one, but that case
                            // is rejected below anyway.
                            eventLogIndex = i;
                            eventFileCount++;
                        }
                        break;
                    
                    case FileFormat.NewFileFormat:
                        // New neural files are saved with the name event...
                        try
                        {
                            // Substring throws ArgumentOutOfRangeException when the name is
                            // shorter than 12 characters; that is the only failure caught here.
                            eventName = fileName.Substring(fileName.Length - numberOfCharacters, charsToTake);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            MessageBox.Show("Invalid file selection:There is an invalid file in this " +
                                            "collection. Please choose another selection of files.",
                                            "Invalid file selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            eventLogIndex = -1;
                            return false;
                        }

                        // The match is case-insensitive and may occur anywhere within the
                        // 8-character window.
                        if (eventName.ToUpper().Contains("EVENT"))
                        {
                            eventLogIndex = i;
                            eventFileCount++;
                        }
                        break;

                    default:
                        // Do nothing
                        break;
                }
            }

            // Zero event logs is accepted; only a duplicate event log fails, and the index is
            // reset to -1 so callers cannot use a stale match.
            if (eventFileCount > 1)
            {
                MessageBox.Show("Invalid file selection:There is more than one event log file in the selection. " +
                                "Please choose another selection of files.",
                                "Invalid file selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                eventLogIndex = -1;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds an event log file.
        /// </summary>
        /// <param name="files">All the files selected to view</param>
        /// <returns></returns>
        public static int FindEventLogFile(string[] files)
        {
            int eventLogFile = -1;

            // Look through all files
            for (int i = 0; i < files.Length; i++)
            {
                // Look at the names of the files - there will only be one event log file.
                string fileName = files[i];
                // This throws for names shorter than 3 characters, since GetExtension does no
                // length check.
                string extension = GetExtension(fileName);

                // Check if file is event log file
                if (extension == "NLE" || extension == "nle")
                {
                    // The last match wins; only the exact case forms "NLE" and "nle" are
                    // recognised, unlike the case-insensitive check in GetEventLogFile.
                    eventLogFile = i;
                }
            }

            return eventLogFile;
        }

        /// <summary>
        /// Takes a set of files and checks to see whether the set is made up of the same file type.
        /// </summary>
        /// <param name="files">The list of files available.</param>
        /// <returns></returns>
        internal static bool CheckExtensions(string[] files)
        {
            bool goodExtensions = true;
            string previousExtension = null;

            // Look through each file's extension
            foreach (string fileName in files)
            {
                string fileExtension = GetExtension(fileName);

                // If the previous extension doesn't match the current file's extension, there are more than one type of files selected.
                //  Show an error.
                if (previousExtension != null && !fileExtension.Equals(previousExtension))
                {
                    goodExtensions = false;
                    MessageBox.Show("Different file types are present. Please choose a new selection.",
                                    "Invalid file type.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                previousExtension = fileExtension;
            }

            return goodExtensions;
        }

        /// <summary>
        /// Checks that every file except the last is exactly expectedFileLengthInBytes; the last
        /// file may be shorter, so the caller's array order matters.
        /// </summary>
        internal static bool CheckFileSize(string[] files)
        {
            bool goodFileSizes = true;

            // Stopping at Length - 1 leaves the final file unchecked; a single-file selection
            // always passes.
            for (int i = 0; i < files.Length - 1; i++)
            {
                long fileLengthInBytes = new FileInfo(files[i]).Length;
                if (fileLengthInBytes != expectedFileLengthInBytes)
                {
                    goodFileSizes = false;
                    // Stops at the first short file, so only one message box is shown.
                    MessageBox.Show("File selection is not contiguous. Please choose a new selection.", "Invalid file selection.",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                }
            }

            return goodFileSizes;
        }

        /// <summary>
        /// Makes sure that the index number section of the files are contiguous.
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        internal static bool CheckIndex(string[] files)
        {
            bool goodIndices = true;
            int[] indices = new int[files.Length];

            // Go through each file and extract the index number for the file
            for (int i = 0; i < files.Length; i++)
            {
                int fileIndex = GetIndexFromFile(files[i]);
                indices[i] = fileIndex;
            }

            // Sorting lets the files arrive in any order; two files with the same index give a
            // difference of 0 and fail.
            Array.Sort(indices);

            // Check that the indices are incremented by one between each file.
            for (int i = 1; i < indices.Length; i++)
            {
                // An index of -1 from an unparsable name still takes part here, so it normally
                // breaks contiguity.
                if (indices[i] - indices[i - 1] != 1)
                {
                    goodIndices = false;
                    MessageBox.Show("The files in the selection are not contiguous." +
                                    " Please choose another set of files.",
                                    "File read error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return goodIndices;
                }
            }

            return goodIndices;
        }

        /// <summary>
        /// Takes in a file name and returns the file index from that file name.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The file index</returns>
        internal static int GetIndexFromFile(string fileName)
        {
            // The index is the 4 characters starting 8 from the end, e.g. "rec_0012.dat" gives
            // "0012" and 12.
            const int numberOfCharacters = 8;
            const int charsToTake = 4;
            int fileIndex = -1;
            string indexAsString;
            
            try
            {
                indexAsString = fileName.Substring(fileName.Length - numberOfCharacters, charsToTake);
            }
            catch (ArgumentOutOfRangeException)
            {
                // A name shorter than 8 characters gives -1 without a message box, unlike an
                // unparsable index.
                return fileIndex;
            }

            // An unparsable or negative index gives -1 after the message.
            if (!int.TryParse(indexAsString, out fileIndex) || fileIndex < 0)
            {
                MessageBox.Show("No file index present in name. Choose another file.", "File read error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -1;
            }

            return fileIndex;
        }

        /// <summary>
        /// Takes a set of files and checks to see whether the set is made up of the same prefix.
        /// </summary>
        /// <param name="files">The list of files available.</param>
        /// <returns></returns>
        internal static bool CheckName(string[] files)
        {
            bool goodPrefixes = true;
            string previousPrefix = null;

            // Look through each file's name
            foreach (string fileName in files)
            {
                // This substring is not the whole file name - when it's done, file type will be removed, 
                // therefore I do not read in the last 3.
                const int numberOfCharacters = 12;
                const int charsToTake = 4;

                // Compares the 4 characters starting 12 from the end; this throws for names
                // shorter than 12 characters.
                string prefix = fileName.Substring(fileName.Length - numberOfCharacters, charsToTake);

                // If the previous prefix doesn't match the current file's prefix, there are more than
                // one type of files selected.
                // Show an error.
                if (previousPrefix != null && !prefix.Equals(previousPrefix))
                {
                    goodPrefixes = false;
                    MessageBox.Show("Different file types are present. Please choose a new selection.",
                                    "Invalid file type.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return goodPrefixes;
                }

                previousPrefix = prefix;
            }

            return goodPrefixes;
        }

        /// <summary>
        /// Gets the extension from the file name.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The file extension.</returns>
        private static string GetExtension(string fileName)
        {
            const int numberOfCharacters = 3;
            const int charsToTake = 3;

            // Takes the last three characters without looking for a dot, so "file.dat" gives "dat"
            // and a four-letter extension gives its last three letters.
            return fileName.Substring(fileName.Length - numberOfCharacters, charsToTake);
        }
    }
}

using System;

namespace FileViewer.Views
{
    /// <summary>
    /// Carries the file names to open, as passed on the command line; the array is stored as given,
    /// not copied.
    /// </summary>
    public class LoadFileEventArgs : EventArgs
    {
        /*Command line arguments passes in by user*/
        public string[] FileNames { get; private set; }

        /*Constructor sets value of FileNames */
        public LoadFileEventArgs(string[] fileNames)
        {
            FileNames = fileNames;
        }
    }

}

/*
 * Names the two file layouts a recording may use: old and new.
 */
namespace FileViewer.FileParser
{
    public enum FileFormat
    {
        OldFileFormat,
        NewFileFormat
    }
}

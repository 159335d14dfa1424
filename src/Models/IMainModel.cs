/*
 * Declares gridline, zoom and custom zoom toggles and a PropertyChanged event.
 */
using System.ComponentModel;

namespace FileViewer.Models
{
    public interface IMainModel
    {
        event PropertyChangedEventHandler PropertyChanged;

        bool Gridlines { get; set; }
        bool ZoomSelected { get; set; }
        bool CustomZoomSelected { get; set; }
    }
}

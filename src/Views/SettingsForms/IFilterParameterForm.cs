/*
 * Declares a modal custom filter dialog with events to add or plot a filter and to clean up on
 * closing.
 */
using System;
using System.Windows.Forms;

namespace FileViewer.Views.SettingsForms
{
    public interface IFilterParameterForm
    {
        event NewCustomFilterHandler AddCustomFilter;
        event NewCustomFilterHandler PlotCustomFilter;
        event EventHandler CleanupOnFormClosing;

        DialogResult ShowDialog();
        void Close();
        void Dispose();
    }
}

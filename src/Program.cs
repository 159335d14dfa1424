using System;
using System.Windows.Forms;
using FileViewer.Views;

namespace FileViewer
{
    static class Program
    {
        /// <summary>
        /// Opens the main window; data files given as arguments are loaded when it opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}

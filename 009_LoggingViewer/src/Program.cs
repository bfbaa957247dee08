using System;
using System.Windows.Forms;

namespace LoggingViewer
{
    static class Program
    {
        /// <summary>
        /// Starts the viewer; a log file given as the first argument is opened at once.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}

/*
 * Enables visual styles, turns off GDI+ compatible text rendering by default and runs the message
 * loop with Form1 as the main window.
 */
using System;
using System.Windows.Forms;

namespace LIServiceTool
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}

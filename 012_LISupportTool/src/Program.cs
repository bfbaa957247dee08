/*
 * Entry point that enables visual styles and runs the Menu window until it closes.
 */
using System;
using System.Windows.Forms;

namespace LISupportTool

{
    static class Program
    {
        ///<summary>
        ///Summary: Starting this programm
        ///</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must be called before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Menu());
        }

    }
}

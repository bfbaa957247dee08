/*
 * Runs the InstantFileWriter form in a single-threaded apartment message loop.
 */
using System;
using System.Windows.Forms;

namespace InstantFileWriter
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new InstantFileWriter());
        }
    }
}

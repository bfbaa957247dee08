/*
 * With no arguments the window opens; any argument switches to command-line mode, which prints one
 * reply line and returns.
 */
using System;
using System.Windows.Forms;

namespace Logging_Changer
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      if (args == null || args.Length == 0)
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new LoggingChangerForm());
      }
      else
      {
        LoggingChangerCli.run(args);
      }
    }
  }
}

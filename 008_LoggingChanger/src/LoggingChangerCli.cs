/*
 * Command-line mode: reads the logging state from the INI files, applies the requested options and
 * prints one reply line to standard output. Options are matched case-insensitively at any position
 * in args. -query answers and stops before anything else runs, and invalid INI data or an unusable
 * -setLogPath value yields "False". Otherwise enable takes precedence over disable, then the log
 * path is written, then the running interface is restarted, and the reply lists the applied
 * options in that order, e.g. "-enable -restart".
 */
using System;
using LogistikInterface;
using System.Text;
using System.IO;

namespace Logging_Changer
{
  //Beispiel-Aufruf via Prozess: Logging-Changer.exe -enable -restart

  class LoggingChangerCli
  {
    private const string CMD_QUERY = "-query";
    private const string CMD_ENABLE = "-enable";
    private const string CMD_DISABLE = "-disable";
    private const string CMD_RESTART = "-restart";

    private const string CMD_SETLOGPATH = "-setLogPath";

    internal static void run(string[] args)
    {
      LoggingChangerDomain domain = new LoggingChangerDomain();
      domain.getPropertiesFromIniFiles();

      string logPathBase64;
      if (isOptionSet(args, CMD_QUERY))
      {
        // The path is sent as Base64 of its UTF-8 bytes so spaces stay inside one token; an unset
        // path leaves the fourth field empty, e.g. "-query True False ".
        logPathBase64 = String.IsNullOrEmpty(domain.LoggingFolderPath) ? String.Empty : Convert.ToBase64String(Encoding.UTF8.GetBytes(domain.LoggingFolderPath));
        writeReply("{0} {1} {2} {3}", CMD_QUERY, domain.HasValidIniData, domain.IsLoggingActive, logPathBase64);
        return;
      }

      // Checked only after -query, so a query still answers when the INI data is invalid.
      if (!domain.HasValidIniData)
      {
        writeReply(false.ToString());
        return;
      }

      string logFolderPath = null;
      if (isOptionSet(args, CMD_SETLOGPATH))
      {
        // The path is decoded before any change is made, so a bad value aborts the run with
        // nothing written.
        logFolderPath = getLogFolderPathFromCommandline(args);
        if (String.IsNullOrEmpty(logFolderPath))
        {
          writeReply(false.ToString());
          return;
        }
      }

      string reply = String.Empty;
      if (isOptionSet(args, CMD_ENABLE))
      {
        domain.enableLogging();
        reply = appendPadded(reply, CMD_ENABLE);
      }
      else if (isOptionSet(args, CMD_DISABLE))
      {
        domain.disableLogging();
        reply = appendPadded(reply, CMD_DISABLE);
      }

      if (!string.IsNullOrEmpty(logFolderPath))
      {
        domain.setLoggingFolderPath(logFolderPath);
        reply = appendPadded(reply, CMD_SETLOGPATH);
      }

      if (isOptionSet(args, CMD_RESTART))
      {
        domain.restartRunningLogistikInterface(true, delegate() { });
        reply = appendPadded(reply, CMD_RESTART);
      }

      writeReply(reply);
    }

    private static string getLogFolderPathFromCommandline(string[] args)
    {
      int setLogPathPos = findOptionPos(args, CMD_SETLOGPATH);
      // The value is the argument after -setLogPath, as Base64 of UTF-8 text; if -setLogPath is
      // the last argument, the index past the end throws, and that exception and any non-Base64
      // value both end in the catch returning null.
      if (setLogPathPos < 0 || args.Length <= setLogPathPos)
      {
        return null;
      }
      try
      {
        byte[] pathBytes = Convert.FromBase64String(args[setLogPathPos + 1]);
        return Encoding.UTF8.GetString(pathBytes);
      }
      catch (Exception)
      {
        return null;
      }
    }

    private static bool isOptionSet(string[] args, string option)
    {
      return findOptionPos(args, option) >= 0;
    }

    private static int findOptionPos(string[] args, string option)
    {
      // Returns the index of the first match or -1, so a repeated option only counts once.
      return Array.FindIndex(args, arg => arg.Equals(option, StringComparison.OrdinalIgnoreCase));
    }

    private static string appendPadded(string data, string toAppend)
    {
      // Adds one space between items and none before the first: "" plus "-enable" gives "-enable",
      // then adding "-restart" gives "-enable -restart".
      return data + (data.Length > 0 ? " " : String.Empty) + toAppend;
    }

    /// <summary>
    /// Standard output is closed after the line is written, so a run can print only this one reply.
    /// </summary>
    private static void writeReply(string format, params object[] args)
    {
      if (Console.Out == null)
      {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()));
      }

      if (Console.Out != null)
      {
        Console.Out.WriteLine(String.Format(format, args));
        Console.Out.Flush();
        Console.Out.Close();
      }
    }
  }
}

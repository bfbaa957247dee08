/*
 * Reads and changes a logging switch that is split across two INI files, both found through paths
 * relative to the working directory. The interface's INI holds a list of components that receive
 * message copies and a detailed-logging flag. The Logging component's INI holds an activate flag
 * and a folder path. getPropertiesFromIniFiles must run first: it caches the parsed list and flags
 * that the enable, disable and list-building methods rely on, and nothing here re-reads the files
 * after a write. The class can also kill and restart the running interface process.
 */
using System;
using LogistikInterface;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Text;

namespace Logging_Changer
{
  class LoggingChangerDomain
  {
    private static readonly char[] ListSeparators = {',', ' '};
    private static readonly string LiExePath = Path.Combine(".", "LogistikInterface.exe");
    private static readonly string LiIniPath = Path.Combine(".", "LogistikInterface.ini");
    private static readonly string LoggingCompIniPath = Path.Combine(".", Path.Combine("components", "Logging.ini"));
    private const string LI_APP_NAME = "LogistikInterface";
    private const string LOGGING_COMP_NAME = "Logging";

    private const string INI_LI_SECTION = "General";
    private const string INI_LI_DETAILED_LOGGING = "EnabledDetailedLoggingTrueOrFalse";
    private const string INI_LI_CC_COMPONENTS = "CommaSeperatedListOfComponentsToGetAllMessagesInCopy";

    private const string INI_COMP_LOGGING_SECTION = "General";
    private const string INI_COMP_LOGGING_ACTIVE = "LoggingActivate";
    private const string INI_COMP_LOGGING_FOLDERPATH = "FolderPath";

    /// <summary>
    /// Passed to the INI reader as its default, so a returned value equal to this text marks a key
    /// as missing or unreadable.
    /// </summary>
    private const string DEFAULT_ERROR_RETURN = "###error###";

    /// <summary>
    /// Copy-list entries as split by getPropertiesFromIniFiles; set to an empty array when the INI
    /// data is invalid.
    /// </summary>
    private string[] liIniCcRecipientArray = new string[0];

    private bool IsLoggingInLoggingIniActive { get; set; } // Set and get in LoggingIni
    private bool IsLoggingInLiCcList { get; set; } // Set and get in LiIni

    internal bool IsLoggingActive
    {
      // Logging counts as active only when both files agree: Logging is in the copy list and the
      // activate flag is true.
      get { return IsLoggingInLiCcList && IsLoggingInLoggingIniActive; }
    }

    internal bool HasValidIniData
    { get; private set; }

    internal string LoggingFolderPath
    { get; private set; }

    internal void getPropertiesFromIniFiles()
    {
      string loggingActive = getIniStringItem(LoggingCompIniPath, INI_COMP_LOGGING_SECTION, INI_COMP_LOGGING_ACTIVE);
      string ccComponents = getIniStringItem(LiIniPath, INI_LI_SECTION, INI_LI_CC_COMPONENTS);
      // Both keys must be readable for the data to count as valid; the folder path is optional and
      // only becomes null when it is absent.
      HasValidIniData = hasValidIniData(ccComponents) && hasValidIniData(loggingActive);
      if (!HasValidIniData)
      {
        liIniCcRecipientArray = new string[0];
        IsLoggingInLoggingIniActive = IsLoggingInLiCcList = false;
        return;
      }
      // Compared case-insensitively, so "true" and "TRUE" both count as active; any other text
      // counts as inactive.
      IsLoggingInLoggingIniActive = equalsIc(true.ToString(), loggingActive);
      // Commas and spaces both split entries, so "A, Logging" gives the two entries A and Logging.
      liIniCcRecipientArray = ccComponents.Split(ListSeparators, StringSplitOptions.RemoveEmptyEntries);
      IsLoggingInLiCcList = Array.Exists(liIniCcRecipientArray, recipient => equalsIc(recipient, LOGGING_COMP_NAME));
      string folderPath = getIniStringItem(LoggingCompIniPath, INI_COMP_LOGGING_SECTION, INI_COMP_LOGGING_FOLDERPATH);
      LoggingFolderPath = hasValidIniData(folderPath) ? folderPath : null;
    }

    internal void enableLogging()
    {
      // Writes nothing when logging is already active; a half-set state, with only one flag true,
      // counts as inactive, so all three keys are rewritten.
      if (!IsLoggingActive)
      {
        updateIniFiles(true);
      }
    }

    internal void disableLogging()
    {
      if (IsLoggingActive)
      {
        updateIniFiles(false);
      }
    }

    /// <summary>
    /// Writes only the INI file; LoggingFolderPath keeps its old value until the files are read
    /// again.
    /// </summary>
    internal void setLoggingFolderPath(string path)
    {
      writeIniStringItem(LoggingCompIniPath, INI_COMP_LOGGING_SECTION, INI_COMP_LOGGING_FOLDERPATH, path);
    }

    /// <summary>
    /// With checkSameDirectory, the target is the first process of that name whose executable is in
    /// this assembly's directory, compared as exact strings; without it, the target is the first
    /// process found. If no process matches, nothing is killed or started. beforeKill runs just
    /// before the kill.
    /// </summary>
    internal void restartRunningLogistikInterface(bool checkSameDirectory, Action beforeKill)
    {
      Process[] liProcesses = null;
      try
      {
        liProcesses = Process.GetProcessesByName(LI_APP_NAME);
        if (liProcesses == null || liProcesses.Length == 0)
        {
          return;
        }
        Process processToKill = null;
        if (checkSameDirectory)
        {
          String currentAppDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
          foreach (var p in liProcesses)
          {
            try
            {
              // Reading MainModule can throw for a process that cannot be inspected; such a
              // process is skipped.
              if (Path.GetDirectoryName(p.MainModule.FileName).Equals(currentAppDir))
              {
                processToKill = p;
                break;
              }
            }
            catch { }
          }
        }
        else
        {
          processToKill = liProcesses[0];
        }

        if (processToKill == null)
        {
          return;
        }

        if (beforeKill != null)
        {
          beforeKill();
        }

        if (!processToKill.HasExited)
        {
          processToKill.Kill();
        }
      }
      finally
      {
        if (liProcesses != null)
        {
          // Runs on every exit from the try, including the early returns, so every process handle
          // is released.
          Array.ForEach(liProcesses, p => p.Dispose());
        }
      }

      try
      {
        // Reached only after a process was chosen; the relative path resolves against the working
        // directory, and a failed start is ignored.
        Process.Start(LiExePath);
      }
      catch { }
    }

    void updateIniFiles(bool activateLogging)
    {
      string activateLoggingString = activateLogging.ToString();
      // The copy list is written first; the detailed-logging flag and the activate flag then both
      // receive the same "True" or "False" text.
      writeIniStringItem(LiIniPath, INI_LI_SECTION, INI_LI_CC_COMPONENTS, getComponentsList(activateLogging));
      writeIniStringItem(LiIniPath, INI_LI_SECTION, INI_LI_DETAILED_LOGGING, activateLoggingString);
      writeIniStringItem(LoggingCompIniPath, INI_COMP_LOGGING_SECTION, INI_COMP_LOGGING_ACTIVE, activateLoggingString);
    }

    String getComponentsList(bool includeLogging)
    {
      // Examples: with the list "A,B", enabling gives "A,B,Logging", and with "A,Logging,B",
      // disabling gives "A,B". When the list already matches the wanted state it is only rejoined
      // with commas, so "A, B" becomes "A,B".
      if (includeLogging == IsLoggingInLiCcList)
      {
        return String.Join(",", liIniCcRecipientArray);
      }
      if (includeLogging)
      {
        StringBuilder rst = new StringBuilder(String.Join(",", liIniCcRecipientArray));
        // Avoids a leading comma when the list was empty, which would otherwise give ",Logging".
        if (rst.Length > 0)
        {
          rst.Append(",");
        }
        rst.Append(LOGGING_COMP_NAME);
        return rst.ToString();
      }
      // Removes every entry that matches Logging, ignoring case.
      return String.Join(",", Array.FindAll(liIniCcRecipientArray, comp => !equalsIc(comp, LOGGING_COMP_NAME)));
    }

    private static string getIniStringItem(string iniFileNameFullPath, string section, string itemKey)
    {
      return LIStaticHelpers.getIniStringItem(iniFileNameFullPath, section, itemKey, DEFAULT_ERROR_RETURN);
    }

    private static bool writeIniStringItem(string iniFileNameFullPath, string iniSection, string iniItem, string data)
    {
      return LIStaticHelpers.writeIniStringItem(iniFileNameFullPath, iniSection, iniItem, data);
    }

    static private bool hasValidIniData(string toTest)
    {
      return !DEFAULT_ERROR_RETURN.Equals(toTest);
    }

    static private bool equalsIc(string lhs, string rhs)
    {
      // A null lhs is never equal to anything.
      return lhs != null && lhs.Equals(rhs, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Parameterless callback type used for the beforeKill argument of
    /// restartRunningLogistikInterface.
    /// </summary>
    internal delegate void Action();
  }
}

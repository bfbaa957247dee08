/*
 * Finds the installation first in the tool's own base directory and then in a fixed default path,
 * and accepts a folder only if it holds the executable and either INI file. From that path the
 * other helpers derive several things: the INI to load, chosen by the dat file or by which INI
 * exists, and the backup folder for it. They also derive the examples folder beside the
 * installation, the known process components under "components", and the running process to
 * restart. The path is not cached, so each call to pathToLogistikInterfaceInstallation searches
 * the disk again.
 */
using STA.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace LIServiceTool
{
    internal static class LIHelpers
    {
        /// <summary>
        /// Parameterless void delegate; inside this class the name Action refers to this type, not
        /// to System.Action.
        /// </summary>
        internal delegate void Action();

        internal static string currentKeyboardLayout()
        {
            return InputLanguage.CurrentInputLanguage.LayoutName;
        }

        /// <summary>
        /// Tries the current examples folder name before the legacy one, both in the installation's
        /// parent. Returns null when neither exists, so callers must check for it.
        /// </summary>
        internal static string retrieveExamplesDirectoryPath(string pathToInstallation)
        {
            string examplesFolderPath = retrieveDirectoryPath(pathToInstallation, GLOBAL.FILEPATH_EXAMPLES_FOLDER);
            if (Directory.Exists(examplesFolderPath))
            {
                return examplesFolderPath;
            }

            examplesFolderPath = retrieveDirectoryPath(pathToInstallation, GLOBAL.FILEPATH_EXAMPLES_LEGACY_FOLDER);
            if (Directory.Exists(examplesFolderPath))
            {
                return examplesFolderPath; 
            }

            return null;
        }

        private static string retrieveDirectoryPath(string pathToInstallation, string directoryName)
        {
            // The examples folder sits beside the installation, in its parent. A trailing separator
            // is stripped first, so GetParent moves up one level instead of returning the same
            // folder; the case stays, as file systems may heed it. For example,
            // "C:\jalralia\LogistikInterface\" gives "C:\jalralia\Examples\". A drive root has
            // no parent, and this throws.
            return Path.Combine(Directory.GetParent(pathToInstallation.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).FullName, directoryName);
        }

        /// <summary>
        /// A missing folder makes DirectoryInfo.GetFiles throw, and that exception reaches the
        /// caller.
        /// </summary>
        internal static FileInfo[] getFiles(string filePath, string fileExtension)
        {
            return getFiles(new DirectoryInfo(filePath).GetFiles(fileExtension));
        }

        internal static FileInfo[] getFiles(FileInfo[] files)
        {
            try
            {
                return files;
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends one message per component name, each to the loopback host on the given port with
        /// the same sender name and text; an empty array sends nothing.
        /// </summary>
        internal static void sendWmsMessage(string[] liComponentNames, string message, int port)
        {
            foreach (string lic in liComponentNames)
            {
                ExternalRawDataReceivedMessageLight messageToBeSentToLI = new ExternalRawDataReceivedMessageLight("LiTesttool", lic, message, GLOBAL.HOSTIP_DEFAULT, port);
                messageToBeSentToLI.Submit();
            }
        }

        internal static string pathToLogistikInterfaceInstallation()
        {
            return pathToLogistikInterfaceInstallation(AppDomain.CurrentDomain.BaseDirectory, GLOBAL.FILEPATH_LI_DEFAULT);
        }

        /// <summary>
        /// The current directory wins when both folders hold an installation. When neither does, a
        /// plain Exception is thrown; processOfRunningLogisticsInterface catches it, and other
        /// callers have to handle it.
        /// </summary>
        internal static string pathToLogistikInterfaceInstallation(string currentDirectory, string defaultDirectory)
        {
            if (searchForLI(currentDirectory))
            {
                return currentDirectory;
            }
            else if (searchForLI(defaultDirectory))
            {
                return defaultDirectory;
            }
            else
            {
                throw new Exception("Path to LI not found.");
            }
        }

        /// <summary>
        /// The components subfolder is appended as literal text; if that folder is missing,
        /// GetFiles throws to the caller.
        /// </summary>
        internal static string[] discoverProcessComponentNames(string pathToLogistikInterfaceInstallation)
        {
            return discoverProcessComponentNames(new DirectoryInfo(pathToLogistikInterfaceInstallation + @"\components\").GetFiles(GLOBAL.FILEEXT_DLL));
        }

        /// <summary>
        /// Keeps only the five known process DLLs, compared case-sensitively, and strips the
        /// extension that FileInfo.Extension reports. For "UpcProzess.dll", IndexOf(".dll") is 10
        /// and Remove(10) leaves "UpcProzess". Unknown DLLs are dropped, and the order follows the
        /// file listing.
        /// </summary>
        internal static string[] discoverProcessComponentNames(FileInfo[] componentFileInfos)
        {
            List<string> liProcessComponentNames = new List<string>();

            foreach (FileInfo componentFileInfo in componentFileInfos)
            {
                string fileName = componentFileInfo.Name;
                //is it a known LI process component?
                switch (true)
                {
                    case true when fileName.Equals(GLOBAL.FILENAME_LI_PROCESS_RALNENOR):
                    case true when fileName.Equals(GLOBAL.FILENAME_LI_PROCESS_LIFTNAVI):
                    case true when fileName.Equals(GLOBAL.FILENAME_LI_PROCESS_LRKPRK):
                    case true when fileName.Equals(GLOBAL.FILENAME_LI_PROCESS_DRIVENAV):
                    case true when fileName.Equals(GLOBAL.FILENAME_LI_PROCESS_UPC):
                        {
                            int startIndex = fileName.IndexOf(componentFileInfo.Extension);
                            string componentName = fileName.Remove(startIndex);
                            liProcessComponentNames.Add(componentName);
                            break;
                        }
                    default:
                        break;
                }
            }
            return liProcessComponentNames.ToArray();
        }

        /// <summary>
        /// Both flags must be set by the end of the listing, and the name match ignores case. Any
        /// exception, such as a missing folder or a null path, makes the result false instead of
        /// propagating.
        /// </summary>
        private static bool searchForLI(string path)
        {
            bool haveFoundLIINIFile = false;
            bool haveFoundLIEXEFile = false;
            try
            {
                foreach (FileInfo fi in new DirectoryInfo(path).GetFiles(GLOBAL.FILEEXT_ALL))
                {
                    switch (fi.Name)
                    {
                        case string s when s.Equals(GLOBAL.FILENAME_LIEXE, StringComparison.OrdinalIgnoreCase):
                            haveFoundLIEXEFile = true;
                            break;
                        case string s when (s.Equals(GLOBAL.FILENAME_LIINI, StringComparison.OrdinalIgnoreCase) || s.Equals(GLOBAL.FILENAME_LISERVICEINI, StringComparison.OrdinalIgnoreCase)):
                            haveFoundLIINIFile = true;
                            break;
                        default:
                            break;
                    }
                }
                return haveFoundLIINIFile && haveFoundLIEXEFile; //we consider any of the two INIs sufficient
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// When the dat file is readable, its lowercased text picks the INI; the service keyword is
        /// tested first because "logistikinterfaceservice" also contains "logistikinterface". In
        /// that branch the IniProcessor is built without checking that the file exists. A dat file
        /// that names neither, or fails to read, falls back to existence checks that prefer
        /// LogistikInterface.ini. Null means no INI was found.
        /// </summary>
        internal static IniProcessor loadLogistikInterfaceConfiguration(string pathToInstallation)
        {
            string datFile = Path.Combine(pathToInstallation, GLOBAL.FILENAME_LISERVICETOOLDAT);
            string liINIFile = Path.Combine(pathToInstallation, GLOBAL.FILENAME_LIINI);
            string liServiceINIFile = Path.Combine(pathToInstallation, GLOBAL.FILENAME_LISERVICEINI);

            if (File.Exists(datFile))
            {
                try
                {
                    string datFileContent = File.ReadAllText(datFile).ToLower();

                    if (datFileContent.Contains(GLOBAL.DATCONTENT_LISERVICE))
                    {
                        return new IniProcessor(liServiceINIFile);
                    }
                    else if (datFileContent.Contains(GLOBAL.DATCONTENT_LI))
                    {
                        return new IniProcessor(liINIFile);
                    }
                }
                catch
                {
                    //ignore: reading dat file didn't work so move on to alternative approach to identify correct ini file
                }
            }

            if (File.Exists(liINIFile))
            {
                return new IniProcessor(liINIFile);
            }

            if (File.Exists(liServiceINIFile))
            {
                return new IniProcessor(liServiceINIFile);
            }

            return null;
        }

        /// <summary>
        /// Valid only when the flag reads "true", "True" or "TRUE" and the port is nonzero, so
        /// "tRUE" fails. The defaults passed in, "false" and 0, both fail too, and a null iniFile
        /// or a read error gives false.
        /// </summary>
        internal static bool isConfigurationValid(IniProcessor iniFile)
        {
            try
            {
                string listenFromOtherInstances = iniFile.GetValue(GLOBAL.INISECTION_EXTERNAL, GLOBAL.INIITEM_EXTERNAL_LISTENFROMOTHERINSTANCES, "false");
                int listenToPort = iniFile.GetValue(GLOBAL.INISECTION_EXTERNAL, GLOBAL.INIITEM_EXTERNAL_LISTENPORT, 0);
                return (listenFromOtherInstances == "true" || listenFromOtherInstances == "True" || listenFromOtherInstances == "TRUE") && listenToPort != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the two values that make isConfigurationValid return true, the flag "true" and port
        /// 9665, and calls Flush only after both are set.
        /// </summary>
        internal static void updateAndPersistConfiguration(IniProcessor iniFile)
        {
            iniFile.SetValue(GLOBAL.INISECTION_EXTERNAL, GLOBAL.INIITEM_EXTERNAL_LISTENFROMOTHERINSTANCES, "true");
            iniFile.SetValue(GLOBAL.INISECTION_EXTERNAL, GLOBAL.INIITEM_EXTERNAL_LISTENPORT, GLOBAL.PORT_DEFAULT);
            iniFile.Flush();
        }

        /// <summary>
        /// pathToBackupSubfolder is concatenated directly and must start and end with a separator,
        /// as FILEPATH_BACKUP_SUBFOLDER does. CreateDirectory does nothing for an existing folder,
        /// and Copy overwrites an earlier backup.
        /// </summary>
        internal static void saveOldConfigurationInBUfolder(string pathToInstallation, string iniFileName, string pathToBackupSubfolder)
        {
            try
            {
                Directory.CreateDirectory(pathToInstallation + pathToBackupSubfolder);
                File.Copy(pathToInstallation + "\\" + iniFileName, pathToInstallation + pathToBackupSubfolder + iniFileName, true);
            }
            catch
            {
                //ignore exception, it's an optional convenience function if it fails
            }
        }

        internal static bool isLogisticsInterfaceRunning()
        {
            return LIHelpers.processOfRunningLogisticsInterface() != null;
        }

        /// <summary>
        /// A process counts only when its executable's folder matches the installation path after
        /// normalizing, so an instance run from another folder is ignored, and the first match is
        /// returned. If reading MainModule fails for any listed process, the method returns null at
        /// once without checking the rest. A failed installation search also yields null.
        /// </summary>
        internal static Process processOfRunningLogisticsInterface()
        {
            try
            {
                Process[] processList = Process.GetProcessesByName(GLOBAL.LI_APP_NAME);

                if (processList.Length == 0)
                {
                    return null;
                }

                string pathOfRunningProcess = null;
                string path = pathToLogistikInterfaceInstallation();
                foreach (Process p in processList)
                {
                    try
                    {
                        pathOfRunningProcess = Path.GetDirectoryName(p.MainModule.FileName);
                    }
                    catch (Exception)
                    {
                        return null;
                    }

                    if (pathOfRunningProcess != null && NormalizePath(pathOfRunningProcess) == NormalizePath(path))
                    {
                        return p;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when no matching process is found. Otherwise it kills the process unless it
        /// has already exited, then starts the executable from the installation path again.
        /// </summary>
        internal static void restartRunningLogistikInterface()
        {
            Process previousProcess = LIHelpers.processOfRunningLogisticsInterface();
            if (previousProcess == null)
            {
                return;
            }

            if (!previousProcess.HasExited)
            {
                previousProcess.Kill();
            }

            Process.Start(pathToLogistikInterfaceInstallation() + "\\" + GLOBAL.FILENAME_LIEXE);
        }

        /// <summary>
        /// Makes two spellings of one folder compare equal: a file URI becomes a local path,
        /// trailing separators are removed and case is folded. For example, "c:\li\" and "C:\LI"
        /// both give "C:\LI". A relative path makes the Uri constructor throw.
        /// </summary>
        internal static string NormalizePath(string path)
        {
            return Path.GetFullPath(new Uri(path).LocalPath)
                       .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       .ToUpperInvariant();
        }
    }
}

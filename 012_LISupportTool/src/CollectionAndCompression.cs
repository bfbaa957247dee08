/*
 * Locates the Logistics Interface directory relative to the running tool, then builds the support
 * package chosen in the Menu form. The constructor does all the work in order: reset the progress
 * bar, resolve the directory, read the radio buttons into a pair of mode values, and construct
 * SupportAll, SupportConfiguration or SupportLogs with that directory. The directory is either the
 * tool's own folder, when that folder holds one of the two executables, or the result of a
 * recursive search under the parent of a folder whose path contains "Tools". The progress bar is
 * shared state: it steps once when the directory is set, ends at 100 on success and returns to 0
 * on failure.
 */
using LISupportTool.CompressionObjectClasses;
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace LISupportTool
{
    class CollectionAndCompression
    {
        /// <summary>
        /// File names matched case-insensitively against the end of each path; a folder containing
        /// either one counts as a Logistics Interface directory.
        /// </summary>
        public const string LIEXE = "logistikinterface.exe";
        public const string LISERVICEEXE = "logistikinterfaceservice.exe";
        public string DirectoryLogisticsInterface { get; private set; }
        public string DirectoryLogisticsInterfaceComponents { get; private set; }
        public string DirectoryLogisticsInterfaceLogs { get; set; }
        public Menu MainGui { get; private set; }
        /// <summary>
        /// Only a missing directory is handled here with a message; the multiple-directories
        /// exception from SetWorkingDirectory and any failure while building the package leave the
        /// constructor.
        /// </summary>
        public CollectionAndCompression(Menu Gui)
        {
            this.MainGui = Gui;
            MainGui.progressBar1.Value = 0;
            try
            {
                this.SetWorkingDirectory();
                RunCompression(EvaluateSettings());
            }
            catch (DirectoryNotFoundException)
            {
                MessageBox.Show("Logistics Interface directory was not found!");
            }
        }
        /// <summary>
        /// Returns the execution mode at index 0 and the log mode at index 1, the positions
        /// RunCompression reads. When neither of the first two buttons in a group is checked, the
        /// last option of that group (LogsOnly, LogsYesterday) is the fallback.
        /// </summary>
        private Enum[] EvaluateSettings()
        {
            Enum executionMode = MainGui.radioButtonModeAll.Checked ? ExecutionModes.All : (MainGui.radioButtonModeConfiguration.Checked ? ExecutionModes.ConfigurationOnly : ExecutionModes.LogsOnly);
            Enum logMode = MainGui.radioButtonAllLogs.Checked ? LogModes.LogsAll : MainGui.radioButtonTodayLogs.Checked ? LogModes.LogsToday : LogModes.LogsYesterday;
            return new Enum[] { executionMode, logMode };
        }
        /// <summary>
        /// Only the constructor's side effects matter here; the created object is not kept. A mode
        /// value outside the three cases creates nothing but still sets the bar to 100.
        /// </summary>
        private void RunCompression(Enum[] mode)
        {
            try
            {
                switch (mode[0])
                {
                    case ExecutionModes.All:
                        SupportAll supportAllObject = new SupportAll(DirectoryLogisticsInterface, "SupportFile", mode[1]);
                        break;
                    case ExecutionModes.ConfigurationOnly:
                        SupportConfiguration supportConfigurationObject = new SupportConfiguration(DirectoryLogisticsInterface, "SupportFile", mode[1]);
                        break;
                    case ExecutionModes.LogsOnly:
                        SupportLogs supportLogsObject = new SupportLogs(DirectoryLogisticsInterface, "SupportFile", mode[1]);
                        break;
                }
                MainGui.progressBar1.Value = 100;
            }
            catch (Exception e)
            {
                // Resets the bar so a failed run shows no progress, then passes the exception up
                // to the constructor's caller.
                MainGui.progressBar1.Value = 0;
                throw e;
            }
        }
        private void SetWorkingDirectory()
        {
            // The folder holding the running assembly is checked first for the executables; if
            // that fails, the "Tools" test on its path is case-sensitive.
            string toolFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // If neither branch matches, the interface directory counts as not found.
            if (this.CheckForLIDirectory(toolFolderPath))
            {
                this.DirectoryLogisticsInterface = toolFolderPath;
                this.MainGui.progressBar1.PerformStep();
            }
            else if (toolFolderPath.Contains("Tools"))
            {
                /// search for folder containing "logisticsInterface.exe" (results in LI-Directory)
                List<String> directoriesFound = SearchLiDirectories(Directory.GetParent(toolFolderPath).FullName);
                
                // The search started at the parent of the tool folder, so sibling folders and all
                // their subfolders are included; only one directory can be packaged, so more than
                // one result is refused.
                if (directoriesFound.Count > 1)
                {
                    MessageBox.Show("Multiple LI-Directories detected: Compression for multiple directories from the tools folder not supported. Please copy the Support.exe into your target LogisticsInterface directory, execute and repeat the process!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new Exception("Multiple LI-Directories detected: Compression for multiple directories from the tools folder not supported.");
                }

                if (directoriesFound.Count == 0)
                {
                    throw new DirectoryNotFoundException();
                }
                this.DirectoryLogisticsInterface = directoriesFound[0];
                this.MainGui.progressBar1.PerformStep();
            }
            else
            {
                throw new DirectoryNotFoundException();
            }
        }

        /// <summary>
        /// Looks only at files directly in the folder, not in subfolders; the loop continues after
        /// a match, and an empty folder yields false.
        /// </summary>
        private bool CheckForLIDirectory(string pathToCheck)
        {
            bool exists = false;
            foreach (string file in Directory.GetFiles(pathToCheck))
            {
                if (file.ToLower().EndsWith(LIEXE) || file.ToLower().EndsWith(LISERVICEEXE))
                {
                    exists = true;
                }
            }
            return exists;
        }

        /// <summary>
        /// Turns each matching executable path into its folder, drops folders whose path contains
        /// \bu (case-sensitive), and deduplicates, since a folder holding both executables yields
        /// its path twice.
        /// </summary>
        private List<String> SearchLiDirectories(string directoryPath)
        {
            List<String> foundFiles = DirectoryWalk(directoryPath);
            List<String> foundLiDirectories = new List<String>();
            foreach(var file in foundFiles)
            {
                if (file.ToLower().EndsWith(LIEXE) || file.ToLower().EndsWith(LISERVICEEXE))
                {
                    foundLiDirectories.Add(Path.GetDirectoryName(file));
                }
            }
            
            for (int i = foundLiDirectories.Count-1; i >= 0; i--)
            {
                if (foundLiDirectories[i].Contains(@"\bu"))
                {
                    foundLiDirectories.RemoveAt(i);
                }
            }
            RemoveDuplicatesFromList(foundLiDirectories);

            return foundLiDirectories;
        }

        /// <summary>
        /// Depth-first recursion: a folder's own files come before the files of its subfolders. Any
        /// failure, such as a folder that cannot be read, stops the whole walk and propagates.
        /// </summary>
        private List<String> DirectoryWalk(string path)
        {
            List<String> pathList = new List<string>();
            try
            {
                foreach (var filePath in Directory.GetFiles(path))
                {
                    pathList.Add(filePath);
                }
                foreach (var dir in Directory.GetDirectories(path))
                {
                    pathList.AddRange(DirectoryWalk(dir));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return pathList;
        }

        /// <summary>
        /// Sorting makes equal paths adjacent, so comparing each entry with the one after it finds
        /// every duplicate. Example: [b, a, b] sorts to [a, b, b]; index 2 keeps b, index 1 equals
        /// the stored b and is removed, index 0 keeps a, leaving [a, b].
        /// </summary>
        private void RemoveDuplicatesFromList(List<string> inputList)
        {
            inputList.Sort();
            string ComparisonValue = "";
            for (int i = inputList.Count-1; i >= 0; i--)
            {
                if ((i < inputList.Count) && (inputList[i] == ComparisonValue))
                {
                    inputList.RemoveAt(i);
                }
                // After a removal, index i holds the equal entry that followed, so the comparison
                // value stays the same.
                ComparisonValue = inputList[i];
            }


        }
    }
}

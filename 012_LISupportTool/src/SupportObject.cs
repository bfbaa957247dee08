/*
 * Gathers diagnostic data from a Logistics Interface installation and packs chosen files into a
 * ZIP archive. The constructor fixes the paths: the archive goes next to the running tool, and a
 * SupportData folder is created beside the Logistics Interface directory. GetAllFilesOfDirectory
 * has to run first, because the file-selection methods and GetSupportDataPaths read the
 * allDirectoryFiles list it fills. The selectors return the object itself so calls can be chained,
 * and WriteSupportData writes report text files into SupportData. ZipCollectionOfPaths stores any
 * list of paths under names shortened by ExtractLIPath.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.IO.Compression;
using System.Diagnostics;
using System.Threading;
using System.Net.NetworkInformation;

namespace LISupportTool
{
    class SupportObject
    {
        public string name { get; set; }
        public string DirectoryJalralia { get; set; }
        public string DirectoryLogisticsInterface { get; set; }
        public string DirectorySupport { get; set; }
        public string supportFilePath { get; set; }
        /// <summary>
        /// Every file below the Logistics Interface directory, filled by GetAllFilesOfDirectory;
        /// null until then.
        /// </summary>
        public string[] allDirectoryFiles { get; set; }
        public List<string> configurationFiles { get; set; }
        public List<string> logFiles { get; set; }
        public List<string> componentFiles { get; set; }
        /// <summary>
        /// Report files created by WriteSupportData; files that already existed and were only
        /// appended to are not added.
        /// </summary>
        public List<string> supportFiles { get; set; }
        public List<string> filesToZip { get; set; }
        /// <summary>
        /// Expected to hold a LogModes value, which GetLogFilePaths filters on.
        /// </summary>
        public Enum logMode { get; set; }
        /// <summary>
        /// Reference time for the today and yesterday log filters, taken once at construction.
        /// </summary>
        public DateTime executionDate { get; set; }
        public SupportObject(string DirectoryLogisticsInterface, string nameOfSupportFile, Enum LogMode)
        {
            this.logMode = LogMode;
            this.executionDate = DateTime.Now;
            this.name = nameOfSupportFile;
            this.DirectoryLogisticsInterface = DirectoryLogisticsInterface;
            // Parent of the Logistics Interface directory; the SupportData folder is placed in it.
            this.DirectoryJalralia = System.IO.Directory.GetParent(DirectoryLogisticsInterface).FullName;
            // The archive name starts with the current time as year, month, day, hour, minute and
            // second, so runs in different seconds get distinct names. This reads the clock
            // separately from executionDate.
            this.supportFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DateTime.Now.ToString("yyyMMddHHmmss") + "_" + nameOfSupportFile + ".zip");
            this.DirectorySupport = Path.Combine(this.DirectoryJalralia, @"SupportData");
            this.supportFiles = new List<string>();
            // CreateDirectory does nothing when the folder already exists, so files from an
            // earlier run stay in it and later writes append to them.
            this.CreateSupportDataDirectory();
        }

        /// <summary>
        /// Entries are added with Store, so file contents are not compressed. The using block
        /// closes the archive before either catch runs, which lets File.Delete remove the partial
        /// file. The caught exception's text is embedded in the new message. The parameter hides
        /// the filesToZip property.
        /// </summary>
        public SupportObject ZipCollectionOfPaths(ICollection<string> filesToZip, string targetPath)
        {
            try
            {
                using (ZipStorer zip = ZipStorer.Create(targetPath, null))
                {
                    foreach (string path in filesToZip)
                    {
                        zip.AddFile(ZipStorer.Compression.Store, path, this.ExtractLIPath(path), null);
                    }
                }
                return this;
            }
            catch (IOException io)
            {
                File.Delete(targetPath);
                throw new Exception(string.Format("Read / Write-Error while creating ZIP-Archive. Make sure the LI is not running. Exception-message: {0}", io));
            }
            catch (Exception e)
            {
                File.Delete(targetPath);
                throw new Exception(string.Format("Exception occured while trying to create ZIP-Archive. Likely related to LI-Path. Exception-message: {0}", e));
            }
        }

        /// <summary>
        /// Recursive listing of every file under the Logistics Interface directory; each later
        /// selection works on this snapshot.
        /// </summary>
        public SupportObject GetAllFilesOfDirectory()
        {
            allDirectoryFiles = Directory.GetFiles(DirectoryLogisticsInterface, "*.*", SearchOption.AllDirectories);
            return this;
        }

        /// <summary>
        /// Writes the full path list to DirectoryOverview.txt and two sections to
        /// FileInformation.txt, version info first and then file details. The second call finds the
        /// file just created and appends to it. allDirectoryFiles must already be set.
        /// </summary>
        public SupportObject GetSupportDataPaths()
        {
            try
            {
                List<FileVersionInfo> fileVersionInfo = GetFileVersionInfoOfCollectible(allDirectoryFiles);
                List<FileInfo> fileInfo = GetFileInfoOfCollectible(allDirectoryFiles);
                List<string> directoryData = new List<string>(allDirectoryFiles);
                this.WriteSupportData(@"DirectoryOverview.txt", "DIRECTORY OVERVIEW", directoryData);
                this.WriteSupportData(@"FileInformation.txt", "FILE VERSION INFORATMION", fileInfoToWrite: null, fileVersionInfoToWrite: fileVersionInfo);
                this.WriteSupportData(@"FileInformation.txt", "FILE INFO", fileInfoToWrite: fileInfo);
            }
            catch (Exception e)
            {
                throw e;
            }
            return this;
        }

        /// <summary>
        /// Collects .sqlog and .log files as lowercased paths, then filters them by logMode. The
        /// day filters compare creation dates, not last-write dates, so a log created the previous
        /// day and still written today counts as yesterday's. A logMode outside the three cases, or
        /// a null allDirectoryFiles, leaves logFiles empty.
        /// </summary>
        public SupportObject GetLogFilePaths()
        {
            logFiles = new List<string>();
            List<string> log = new List<string>();
            if (allDirectoryFiles != null)
            {
                foreach (string file in allDirectoryFiles)
                {
                    string lowercaseFile = file.ToLower();
                    if (lowercaseFile.EndsWith(".sqlog") | lowercaseFile.EndsWith(".log"))
                    {
                        log.Add(lowercaseFile);
                    } 
                }
                switch (logMode)
                {
                    case LogModes.LogsAll:
                        // LogsAll hands over the collected list itself rather than a copy.
                        logFiles = log;
                        break;
                    case LogModes.LogsToday:
                        foreach (string file in log)
                        {
                            if (File.GetCreationTime(file).Date == executionDate.Date)
                            {
                                logFiles.Add(file);
                            }
                        }
                        break;
                    case LogModes.LogsYesterday:
                        foreach (string file in log)
                        {
                            if (File.GetCreationTime(file).Date == executionDate.AddDays(-1D).Date)
                            {
                                logFiles.Add(file);
                            }
                        }
                        break;
                }
            }
            return this;
        }

        /// <summary>
        /// Files ending in .ini, .txt, .csv, .lic or .osd count as configuration; paths are stored
        /// lowercased, as ExtractLIPath also does for entry names.
        /// </summary>
        public SupportObject GetConfigurationFilePaths()
        {
            configurationFiles = new List<string>();
            if (allDirectoryFiles != null && configurationFiles != null)
            {
                foreach (string file in allDirectoryFiles)
                {
                    string lowercaseFile = file.ToLower();
                    if (lowercaseFile.EndsWith(".ini") | lowercaseFile.EndsWith(".txt")
                        | lowercaseFile.EndsWith(".csv") | lowercaseFile.EndsWith(".lic")
                        | lowercaseFile.EndsWith(".osd"))
                    {
                        configurationFiles.Add(lowercaseFile);
                    }
                }
            }
            return this;

        }
        /// <summary>
        /// Every .dll below the directory counts as a component; paths are stored lowercased.
        /// </summary>
        public SupportObject GetComponentFilePaths()
        {
            componentFiles = new List<string>();
            if (allDirectoryFiles != null && componentFiles != null)
            {
                foreach (string file in allDirectoryFiles)
                {
                    string lowercaseFile = file.ToLower();
                    if (lowercaseFile.EndsWith(".dll"))
                    {
                        componentFiles.Add(lowercaseFile);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// FileInfo objects only wrap the paths; their properties are read when WriteSupportData
        /// writes them, so a file removed in between fails at that point.
        /// </summary>
        public List<FileInfo> GetFileInfoOfCollectible(ICollection<string> collectionOfPaths)
        {
            List<FileInfo> fileInfo = new List<FileInfo>();
            foreach (string item in collectionOfPaths)
            {
                fileInfo.Add(new FileInfo(item));
            }
            return fileInfo;
        }

        /// <summary>
        /// One entry per path, in the same order; GetVersionInfo throws for a path that no longer
        /// exists.
        /// </summary>
        public List<FileVersionInfo> GetFileVersionInfoOfCollectible(ICollection<string> collectionOfPaths)
        {
            List<FileVersionInfo> versionInfo = new List<FileVersionInfo>();
            foreach (string item in collectionOfPaths)
            {
                versionInfo.Add(FileVersionInfo.GetVersionInfo(item));
            }
            return versionInfo;
        }

        /// <summary>
        /// Flattens each interface into five consecutive strings: name, id, description, type and
        /// status. Two interfaces therefore give ten entries, and a reader must take them in groups
        /// of five.
        /// </summary>
        public List<string> GetNetworkData()
        {
            try
            {
                NetworkInterface[] myNetworkInterfaceArray = NetworkInterface.GetAllNetworkInterfaces();
                if (myNetworkInterfaceArray != null)
                {
                    List<string> myNetworkInterfaceData = new List<string>();
                    foreach (NetworkInterface myNetworkInterface in myNetworkInterfaceArray)
                    {
                        myNetworkInterfaceData.Add(myNetworkInterface.Name);
                        myNetworkInterfaceData.Add(myNetworkInterface.Id);
                        myNetworkInterfaceData.Add(myNetworkInterface.Description);
                        myNetworkInterfaceData.Add(myNetworkInterface.NetworkInterfaceType.ToString());
                        myNetworkInterfaceData.Add(myNetworkInterface.OperationalStatus.ToString());
                    }
                    return myNetworkInterfaceData;
                }
                else
                {
                    throw new ArgumentNullException("No network interfaces available");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the archive entry name. It is the lowercased path from the logistikinterface\
        /// marker onward, or else from supportdata\, or the whole lowercased path when neither
        /// marker appears. The logistikinterface\ test comes first, so a path containing both
        /// markers is cut there.
        /// </summary>
        public string ExtractLIPath(string path)
        {
            path = path.ToLower();
            string shortenedPath = null;
            if (path.Contains(@"logistikinterface\"))
            {
                int markerIndex = path.IndexOf(@"logistikinterface\");
                // The marker is 18 characters long, so the prefix ends at its backslash, and the
                // two GetParent calls reach the folder that contains the marker. That folder's
                // length plus one is the marker's index. Example:
                // c:\apps\logistikinterface\config\a.ini gives markerIndex 8 and parent c:\apps of
                // length 7, so the cut is 8 and the entry is logistikinterface\config\a.ini.
                int directoryCut = System.IO.Directory.GetParent(System.IO.Directory.GetParent(path.Substring(0, markerIndex + 18)).FullName).FullName.Length + 1;
                /// substring erstellen aus: (@"logistikinterface.*") -> markerIndex und länge der Liste ergeben length des substrings an passender Stelle
                shortenedPath = path.Substring(directoryCut, path.Length - markerIndex);
            }
            else if (path.Contains(@"supportdata\"))
            {
                // The same cut is applied at the supportdata\ marker for the report files.
                int markerIndex = path.IndexOf(@"supportdata\");
                int directoryCut = System.IO.Directory.GetParent(System.IO.Directory.GetParent(path.Substring(0, markerIndex + 18)).FullName).FullName.Length + 1;
                shortenedPath = path.Substring(directoryCut, path.Length - markerIndex);
            }
            else
            {
                shortenedPath = path;
            }
            return shortenedPath;
        }

        /// <summary>
        /// Creates the folder and any missing parents; an existing folder is left as it is.
        /// </summary>
        public void CreateSupportDataDirectory()
        {
            try
            {
                Directory.CreateDirectory(this.DirectorySupport);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// DirectoryNotFoundException derives from IOException, so a missing folder also lands in
        /// the IOException handler. Its retry then throws, and that exception leaves the method.
        /// </summary>
        public void DeleteSupportDirectory()
        {
            try
            {
                if (Directory.Exists(this.DirectorySupport))
                {
                    Directory.Delete(this.DirectorySupport, true);
                }
                else
                {
                    throw new DirectoryNotFoundException();
                }
            }
            catch (IOException)
            {
                // One retry after a millisecond pause covers a file that is briefly held open; a
                // second failure propagates.
                Thread.Sleep(1);
                Directory.Delete(this.DirectorySupport, true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes exactly one list, with text lines first in priority, then FileInfo details, then
        /// version info; passing several lists writes only the first non-null one. An existing file
        /// gets a new section appended, and a new file is created and recorded in supportFiles.
        /// Passing no list throws.
        /// </summary>
        public void WriteSupportData(string supportFileName, string sectionName, List<string> textToWrite = null, List<FileInfo> fileInfoToWrite = null, List<FileVersionInfo> fileVersionInfoToWrite = null)
        {
            string finalFilePath = System.IO.Path.Combine(DirectorySupport, supportFileName);
            if (textToWrite != null)
            {
                if (File.Exists(finalFilePath))
                {
                    using (StreamWriter sw = new StreamWriter(finalFilePath, true))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (string item in textToWrite)
                        {
                            sw.WriteLine(item.ToString());
                        }
                        createSupportInfoEnding(sw);
                    }
                }
                else
                {
                    this.supportFiles.Add(finalFilePath);
                    using (StreamWriter sw = File.CreateText(finalFilePath))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (string item in textToWrite)
                        {
                            sw.WriteLine(item.ToString());
                        }
                        createSupportInfoEnding(sw);
                    }
                }
            }
            else if (fileInfoToWrite != null)
            {
                if (File.Exists(finalFilePath))
                {
                    using (StreamWriter sw = new StreamWriter(finalFilePath, true))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (FileInfo item in fileInfoToWrite)
                        {
                            // Each file takes six lines plus a dashed separator; Path is the
                            // containing folder, not the full file path.
                            sw.WriteLine(string.Format("Name = {0}", item.Name));
                            sw.WriteLine(string.Format("Path = {0}", item.Directory.FullName));
                            sw.WriteLine(string.Format("Length = {0}", item.Length));
                            sw.WriteLine(string.Format("CreationTime = {0}", item.CreationTime));
                            sw.WriteLine(string.Format("LastWriteTime = {0}", item.LastWriteTime));
                            sw.WriteLine(string.Format("LastAccessTime = {0}", item.LastAccessTime));
                            sw.WriteLine("----------------------------------------------------------");
                        }
                        createSupportInfoEnding(sw);
                    }
                }
                else
                {
                    supportFiles.Add(finalFilePath);
                    using (StreamWriter sw = File.CreateText(finalFilePath))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (FileInfo item in fileInfoToWrite)
                        {
                            sw.WriteLine(string.Format("Name = {0}", item.Name));
                            sw.WriteLine(string.Format("Path = {0}", item.Directory.FullName));
                            sw.WriteLine(string.Format("Length = {0}", item.Length));
                            sw.WriteLine(string.Format("CreationTime = {0}", item.CreationTime));
                            sw.WriteLine(string.Format("LastWriteTime = {0}", item.LastWriteTime));
                            sw.WriteLine(string.Format("LastAccessTime = {0}", item.LastAccessTime));
                            sw.WriteLine("----------------------------------------------------------");
                        }
                        createSupportInfoEnding(sw);
                    }
                }
            }
            else if (fileVersionInfoToWrite != null)
            {
                if (File.Exists(finalFilePath))
                {
                    using (StreamWriter sw = new StreamWriter(finalFilePath, true))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (FileVersionInfo item in fileVersionInfoToWrite)
                        {
                            // FileVersionInfo.ToString yields a multi-line block listing its
                            // version fields.
                            sw.WriteLine(item.ToString());
                        }
                        createSupportInfoEnding(sw);
                    }
                }
                else
                {
                    supportFiles.Add(finalFilePath);
                    using (StreamWriter sw = File.CreateText(finalFilePath))
                    {
                        createSupportInfoBeginning(sw, sectionName);
                        foreach (FileVersionInfo item in fileVersionInfoToWrite)
                        {
                            sw.WriteLine(item.ToString());
                        }
                        createSupportInfoEnding(sw);
                    }
                }
            }
            else
            {
                throw new NullReferenceException("All optional arguments have been null. Check input!");
            }
        }
        /// <summary>
        /// The embedded \n characters make the banner three lines: hashes, the section name,
        /// hashes.
        /// </summary>
        private void createSupportInfoBeginning(StreamWriter sw, string SeparatorName)
        {
            sw.WriteLine(string.Format("##########################################################\n{0}\n##########################################################", SeparatorName));
        }

        /// <summary>
        /// The trailing \n plus WriteLine's own line break leaves an empty line between sections.
        /// </summary>
        private void createSupportInfoEnding(StreamWriter sw)
        {
            sw.WriteLine("##########################################################\n");
        }
    }
}

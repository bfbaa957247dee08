/*
 * Builds the log-only support archive when constructed. Log and support-data paths are gathered,
 * the support list is appended to the log list and zipped into supportFilePath, and the support
 * directory is deleted afterwards. A failure in any step ends the constructor with an exception.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;

namespace LISupportTool.CompressionObjectClasses
{
    class SupportLogs : SupportObject
    {
        public SupportLogs(string DirectoryLogisticsInterface, string nameOfSupportFile, Enum LogMode) : base(DirectoryLogisticsInterface, nameOfSupportFile, LogMode)
        {
            CollectData();
            CompressData();
            DeleteSupportDirectory();
        }

        private void CollectData()
        {
            try
            {
                GetAllFilesOfDirectory()
                    .GetLogFilePaths()
                    .GetSupportDataPaths();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void CompressData()
        {
            try
            {
                filesToZip = logFiles;
                filesToZip.AddRange(supportFiles);

                ZipCollectionOfPaths(filesToZip, supportFilePath);
            }
            catch (Exception e)
            {
                // The existence check keeps a failure before the directory was created from
                // throwing a second error during cleanup.
                if (Directory.Exists(DirectorySupport))
                {
                    Directory.Delete(DirectorySupport, true);
                }
                throw new Exception($"Data compression was not successful. Exception: {e}");
            }
        }
    }
}

/*
 * Builds a support archive as a side effect of construction. The constructor runs the inherited
 * chained path-gathering calls, zips the configuration, log and support lists into
 * supportFilePath, and then calls DeleteSupportDirectory. An exception aborts the constructor, so
 * the directory deletion runs only after both earlier steps succeed.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;

namespace LISupportTool.CompressionObjectClasses
{
    class SupportAll : SupportObject
    {
        public SupportAll(string DirectoryLogisticsInterface, string nameOfSupportFile, Enum LogMode) : base(DirectoryLogisticsInterface, nameOfSupportFile, LogMode)
        {
            CollectData();
            CompressData();
            DeleteSupportDirectory();
        }

        private void CollectData()
        {
            try
            {
                // Each call returns the object, so the next inherited call in the chain runs on
                // the same instance.
                GetAllFilesOfDirectory()
                    .GetConfigurationFilePaths()
                    .GetLogFilePaths()
                    .GetComponentFilePaths()
                    .GetSupportDataPaths();
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        private void CompressData()
        {
            try
            {
                filesToZip = configurationFiles;
                filesToZip.AddRange(logFiles);
                filesToZip.AddRange(supportFiles);

                ZipCollectionOfPaths(filesToZip, supportFilePath);
            }
            catch(Exception e)
            {
                // On failure the support directory is deleted recursively before throwing; the new
                // exception carries the original only as message text, not as InnerException.
                if(Directory.Exists(DirectorySupport))
                {
                    Directory.Delete(DirectorySupport, true);
                }
                throw new Exception($"Data compression was not successful. Exception: {e}");
            }
        }
    }
}

/*
 * Builds the configuration-only support archive when constructed. Only the configuration and
 * support-data path calls run, those two lists are zipped into supportFilePath, and the support
 * directory is removed last. Any exception stops the constructor before DeleteSupportDirectory is
 * reached.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;

namespace LISupportTool.CompressionObjectClasses
{
    class SupportConfiguration : SupportObject
    {
        public SupportConfiguration(string DirectoryLogisticsInterface, string nameOfSupportFile, Enum LogMode) : base(DirectoryLogisticsInterface, nameOfSupportFile, LogMode)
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
                    .GetConfigurationFilePaths()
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
                // The support files are appended after the configuration files, and the combined
                // list is passed to ZipCollectionOfPaths in one call.
                filesToZip = configurationFiles;
                filesToZip.AddRange(supportFiles);

                ZipCollectionOfPaths(filesToZip, supportFilePath);
            }
            catch (Exception e)
            {
                // The support directory is removed only if it exists, and the error is then
                // rethrown with the original exception as message text.
                if (Directory.Exists(DirectorySupport))
                {
                    Directory.Delete(DirectorySupport, true);
                }
                throw new Exception($"Data compression was not successful. Exception: {e}");
            }
        }
    }
}

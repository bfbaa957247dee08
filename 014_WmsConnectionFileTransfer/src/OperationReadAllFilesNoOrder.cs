/*
 * Handles the mode that forwards every matching file regardless of number or order. readFiles adds
 * each new, non-corrupt, name-matching file whose write time differs from the last recorded one,
 * then calls processNewFiles. A processed file that stays in the folder has its write time
 * remembered, so it is sent again only if it is rewritten. A file that keeps failing is renamed to
 * an error file or trashed. In this mode one failing file does not hold back the others.
 */
using System;
using System.IO;
using System.Collections.Generic;
using LogistikInterface;
using System.Threading;

namespace WmsConnectionFileTransfer
{
    public class OperationReadAllFilesNoOrder : Operation
    {
        /// <summary>
        /// Maps a file name to the write time it had when it was processed but left in place.
        /// </summary>
        private readonly Dictionary<string, DateTime> fileModifications =
            new Dictionary<string, DateTime>();

        public OperationReadAllFilesNoOrder() { }

        /// <summary>
        /// if the switch iniSkipOrDeleteAllFilesOnStart is set,
        /// all existing files are deleted
        /// </summary>
        public override void prepareOnRunningMessage()
        {
            if (iniSkipOrDeleteAllFilesOnStart)
            {
                try
                {
                    clearFolder(new DirectoryInfo(iniFolder));
                }
                catch (Exception ex)
                {
                    submitErrorLog("Error on prepareOnRunningMessage(): " + ex);
                }
            }
        }

        /// <summary>
        /// A name not seen before is compared with DateTime.MinValue, so it counts as modified. A
        /// known name counts as unmodified only while its write time is exactly the recorded one.
        /// </summary>
        private bool isUnmodified(FileInfo fileInfo)
        {
            string name = fileInfo.Name;
            DateTime lastWritten = fileInfo.LastWriteTime;
            DateTime lastModificationDate;
            if (!fileModifications.TryGetValue(name, out lastModificationDate))
            {
                lastModificationDate = DateTime.MinValue;
            }
            return lastWritten.Equals(lastModificationDate);
        }

        public override void readFiles()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(iniFolder);
                foreach (FileInfo f in di.GetFiles())
                {
                    // The cheap list lookups run before the regex and the file-time check.
                    if (
                        !isCorrupt(f.Name) &&
                        !isAlreadyInNewFiles(f.Name) &&
                        LIStaticHelpers.isRegExMatch(
                            iniRegExRuleFileNameIncoming,
                            f.Name,
                            iniRegExRuleFileNameIncomingOptions
                        ) &&
                        !isUnmodified(f)
                    )
                    {
                        IncomingFile xFile = new IncomingFile(f.Name, false)
                        {
                            fullName = Path.Combine(iniFolder, f.Name),
                            lastWritten = f.LastWriteTime
                        };
                        arrNewFiles.Add(xFile);
                    }
                }

                if (arrNewFiles.Count > 0)
                {
                    // Leftover retry files in arrNewFiles also trigger processing, even if this
                    // scan added nothing.
                    processNewFiles();
                }
            }
            catch (Exception ex)
            {
                submitErrorLog("Error on processReadAllFilesNoOrder(): " + ex);
            }
        }

        public override void processNewFiles()
        {
            try
            {
                // The loop does not stop on a failure. A failing file stays in the list for the
                // next cycle while the files after it are still processed.
                for (int i = 0; i < arrNewFiles.Count; ++i)
                {
                    IncomingFile xFile = (IncomingFile)arrNewFiles[i];
                    processFile(ref xFile);

                    // processing file was successfull
                    if (xFile.isProcessed)
                    {
                        if (!trashFile(xFile))
                        {
                            // trashFile returned false, so the file is still there. Recording its
                            // write time lets isUnmodified skip it until it changes.
                            fileModifications[xFile.fileName] = xFile.lastWritten;
                        }
                    }
                    else
                    {
                        submitDetailedLog(xFile.errorCount + ". attempt to process file " + xFile.fileName + " failed.");
                        // trying "processing" more often than iniMaxCountOfTryReading ? -> move to error file
                        if (xFile.errorCount > iniMaxCountOfTryReading)
                        {
                            // more error files than allowed: delete file on error
                            if (arrCorruptedFiles.Count < iniMaxErrorFiles)
                            {
                                // The error file stays in the watched folder. Because its new name
                                // goes into arrCorruptedFiles, later scans skip it by that name.
                                string errorFileName = DEFAULT_ERROR_FILE_PREFIX +
                                    DateTime.Now.ToString(iniTimeStampFormat) +
                                    xFile.fileName;
                                string errorFullName = Path.Combine(iniFolder, errorFileName);
                                System.IO.File.Move(xFile.fullName, errorFullName);
                                xFile.fileName = errorFileName;
                                xFile.fullName = errorFullName;
                                arrCorruptedFiles.Add(xFile);
                            }
                            else
                            {
                                // Once iniMaxErrorFiles corrupt entries exist, a failing file is
                                // no longer kept as an error file and is moved or deleted through
                                // trashFile.
                                trashFile(xFile);
                            }
                        }
                    }

                    // to prevent several reading trys of the same file in one read cylce (If the file is not readable)
                    if (iniStartNewCycleAfterFirstCompletedFileReading)
                    {
                        // Stops after the first file whatever its outcome; the remaining files
                        // wait for the next cycle.
                        break;
                    }
                }
                // Processed files and files over the retry limit are removed here, so the next
                // scan can see them only as new entries.
                arrNewFiles = cleanArrayOfNewFiles();
            }
            catch (Exception ex)
            {
                submitErrorLog("Error in processFiles(): " + ex);
                // Cleaning on the error path as well keeps a file already handled in this pass
                // from being sent twice.
                arrNewFiles = cleanArrayOfNewFiles();
            }

            if (isFileToRetryInNewFilesArray())
            {
                doSleep = true;
                // A one-shot timer (period 0) that fires after iniSleepingMsForRetry ms and clears
                // doSleep.
                timWaitUntilSecondTry = new Timer(
                    new TimerCallback(timerWaitUntilSecondTryTick),
                    "",
                    iniSleepingMsForRetry,
                    0
                );
            }
        }
    }
}

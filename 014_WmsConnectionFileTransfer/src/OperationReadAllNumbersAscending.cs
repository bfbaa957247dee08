/*
 * Handles the mode that forwards every file with a parsable number in ascending number order. On
 * start it can empty the folder. readFiles collects matching files, sorts them with
 * IncomingFile.CompareTo, adjusts the order with checkSortOverflow for wrapped numbering and calls
 * processNewFiles. A file that fails stops the pass, so no higher-numbered file is sent before it
 * either succeeds or exceeds iniMaxCountOfTryReading.
 */
using System;
using System.IO;
using LogistikInterface;

namespace WmsConnectionFileTransfer
{
    public class OperationReadAllNumbersAscending : Operation
    {
        public OperationReadAllNumbersAscending() { }

        /// <summary>
        /// if the switch iniSkipOrDeleteAllFilesOnStart is set,
        /// all existing files are deleted
        /// </summary>
        public override void prepareOnRunningMessage()
        {
            // Deleting every existing file means only files arriving after start are processed.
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

        public override void readFiles()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(iniFolder);
                foreach (FileInfo f in di.GetFiles())
                {
                    if (
                        !isCorrupt(f.Name) &&
                          !isAlreadyInNewFiles(f.Name) &&
                          LIStaticHelpers.isRegExMatch(
                              iniRegExRuleFileNameIncoming,
                              f.Name,
                              iniRegExRuleFileNameIncomingOptions
                          )
                    )
                    {
                        IncomingFile xFile = new IncomingFile(f.Name, false);
                        xFile.fullName = Path.Combine(iniFolder, f.Name);
                        xFile.fileNumber = getNumberInFileName(f.Name);
                        // Names without a parsable number are left out here and were already
                        // marked corrupt by getNumberInFileName.
                        if (xFile.fileNumber != DEFAULT_START_FILENAME_NUMBER)
                        {
                            arrNewFiles.Add(xFile);
                        }
                    }
                }

                if (arrNewFiles.Count > 0)
                {
                    // Sorting covers the leftover retry files too, so a pending file keeps its
                    // place among the new ones.
                    arrNewFiles.Sort();
                    // Must run after Sort, because it only splits an already sorted list.
                    checkSortOverflow(ref arrNewFiles);
                    processNewFiles();
                }
            }
            catch (Exception ex)
            {
                submitErrorLog("Error on readFiles() in Operation Mode ReadAllNumbersAscending: " + ex);
            }
        }

        public override void processNewFiles()
        {
            try
            {
                for (int i = 0; i < arrNewFiles.Count; ++i)
                {
                    IncomingFile xFile = (IncomingFile)arrNewFiles[i];
                    processFile(ref xFile);

                    // processing file was successfull
                    if (xFile.isProcessed)
                    {
                        // The return value is ignored. A file that stays in place is dropped from
                        // the list anyway and gets picked up by later scans again.
                        trashFile(xFile);
                    }
                    else
                    {
                        submitErrorLog(xFile.errorCount + ". attempt to process file " + xFile.fileName + " failed.");
                        // trying "processing" more often than iniMaxCountOfTryReading ? -> log error, move to error file and step over this file
                        if (xFile.errorCount <= iniMaxCountOfTryReading)
                        {
                            // Breaking keeps the order strict. Example: with
                            // iniMaxCountOfTryReading 2, a failing file blocks the files after it
                            // for three cycles, until errorCount reaches 3.
                            break;
                        }
                        else
                        {
                            // more error files than allowed: delete file on error
                            if (arrCorruptedFiles.Count < iniMaxErrorFiles)
                            {
                                string errorFileName = DEFAULT_ERROR_FILE_PREFIX +
                                    DateTime.Now.ToString(iniTimeStampFormat) +
                                    xFile.fileName;
                                string errorFullName = Path.Combine(iniFolder, errorFileName);
                                // The rename keeps the file in the watched folder under its Error_
                                // name. Adding that new name to arrCorruptedFiles keeps later
                                // scans from picking it up again.
                                System.IO.File.Move(xFile.fullName, errorFullName);
                                xFile.fileName = errorFileName;
                                xFile.fullName = errorFullName;
                                arrCorruptedFiles.Add(xFile);
                            }
                            else
                            {
                                // Beyond iniMaxErrorFiles corrupt entries, failing files are moved
                                // or deleted instead of being kept as error files.
                                trashFile(xFile);
                            }
                        }
                    }

                    // to prevent several reading trys of the same file in one read cylce (If the file is not readable)
                    if (iniStartNewCycleAfterFirstCompletedFileReading)
                    {
                        // Ends the pass after one file, whatever its outcome.
                        break;
                    }
                }

                // clean arrNewFiles if necessary
                // this must not be removed, otherwise
                // the last correct file that has to be
                // reloaded
                // in the next cycle will not be loaded any more
                // and files are left
                arrNewFiles = cleanArrayOfNewFiles();
            }
            catch (Exception ex)
            {
                submitErrorLog("Error in processNewFiles(): " + ex);
                // Cleaning on the error path too keeps a file already processed in this pass from
                // being processed again.
                arrNewFiles = cleanArrayOfNewFiles();
            }

            // A one-shot timer (period 0) clears doSleep after iniSleepingMsForRetry ms when a
            // failed file awaits another try.
            if (isFileToRetryInNewFilesArray())
            {
                doSleep = true;
                timWaitUntilSecondTry = new System.Threading.Timer(
                    new System.Threading.TimerCallback(timerWaitUntilSecondTryTick),
                    "",
                    iniSleepingMsForRetry,
                    0
                );
            }
        }
    }
}

using System;
using System.IO;
using LogistikInterface;

namespace WmsConnectionFileTransfer
{
    public class OperationReadAllHigherNumbersAscending : Operation
    {
        public OperationReadAllHigherNumbersAscending() { }

        public override void prepareOnRunningMessage()
        {
            // Files already present at start are skipped; only numbers above the largest existing
            // one are read.
            lastProcessedFile = getLargestExistingFile();
        }

        public override void readFiles()
        {
            try
            {
                if (lastProcessedFile.fileNumber != DEFAULT_START_FILENAME_NUMBER) //-1 if folder was empty
                {
                    checkIfFolderWasCleared();
                }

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
                        // Returns -1 if the number cannot be parsed; such files were already
                        // listed as corrupt and are excluded below.
                        xFile.fileNumber = getNumberInFileName(f.Name);
                        if (
                                xFile.fileNumber !=
                                  DEFAULT_START_FILENAME_NUMBER &&
                                  xFile.fileNumber > lastProcessedFile.fileNumber
                        )
                        {
                            arrNewFiles.Add(xFile);
                        }
                    }
                }

                if (arrNewFiles.Count > 0)
                {
                    // Ascending by number, so files are sent in sequence.
                    arrNewFiles.Sort();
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
                        // Processed files are not deleted in this mode; lastProcessedFile's number
                        // keeps them from being scanned again.
                        lastProcessedFile = xFile;
                    }
                    else
                    {
                        submitErrorLog(xFile.errorCount + ". attempt to process file " + xFile.fileName + " failed.");
                        // trying "processing" more often than iniMaxCountOfTryReading? -> log error and step over this file
                        if (xFile.errorCount <= iniMaxCountOfTryReading)
                        {
                            // Stops on the first failing file so no higher number is sent before
                            // it; the retry timer follows.
                            break;
                        }
                        else
                        {
                            // save the filenumber in case that it will be set as the start point at next start
                            lastProcessedFile = xFile;
                            // After too many errors the file is skipped by raising the baseline
                            // past it.
                            arrCorruptedFiles.Add(xFile);
                        }
                    }

                    // to prevent several reading trys of the same file in one read cylce (If the file is not readable)
                    if (iniStartNewCycleAfterFirstCompletedFileReading)
                    {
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
            catch
            {
                submitErrorLog("Error in processNewFiles()");
            }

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

/*
 * Provides the shared machinery for polling a folder and forwarding each matching file's text as
 * an "externalLinkRawDataReceived" message. All settings and the working lists (arrNewFiles,
 * arrCorruptedFiles, lastProcessedFile) are static, so every Operation instance shares them. A
 * subclass's readFiles collects candidates into arrNewFiles and then calls processNewFiles.
 * processNewFiles runs processFile on each candidate, then trashFile or error handling, then
 * cleanArrayOfNewFiles. Files that cannot be moved, deleted or have their number parsed are
 * recorded in arrCorruptedFiles, so later scans skip them by name. While a failed file awaits a
 * retry, doSleep stays set until a one-shot timer clears it.
 */
using System;
using System.IO;
using System.Collections;
using LogistikInterface;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;

namespace WmsConnectionFileTransfer
{
    public abstract class Operation
    {
        /// <summary>
        /// -1 marks "no number": getNumberInFileName returns it when parsing fails, and
        /// lastProcessedFile starts with it before any file is processed.
        /// </summary>
        public const long DEFAULT_START_FILENAME_NUMBER = -1;
        public static string componentName;

        // initalized by ini:
        public static Timer timWaitUntilSecondTry;
        public static volatile bool isRunningFinished;
        /// <summary>
        /// Set by the subclasses' processNewFiles when a retry is pending and cleared by
        /// timerWaitUntilSecondTryTick. It is volatile because that callback runs on a thread-pool
        /// thread.
        /// </summary>
        public static volatile bool doSleep;
        public static EnumOperationModes iniTransferMode;
        public static string iniReceivingComponent;
        public static string iniFolder;
        public static bool iniSkipOrDeleteAllFilesOnStart;
        public static string iniRegExRuleFileNameIncoming;
        public static RegexOptions iniRegExRuleFileNameIncomingOptions;
        public static bool iniBlockIniReadingUntilFoldersAccessible;
        public static bool iniStartNewCycleAfterFirstCompletedFileReading;
        /// <summary>
        /// Empty means files are not moved; trashFile then deletes or keeps them according to
        /// iniDeleteFileAfterSuccessfulProcessing.
        /// </summary>
        public static string iniFolderMoveTo = string.Empty;
        public static bool iniAlwaysUseTimestampPrefix;
        public static string iniTimeStampFormat;
        public static bool iniDeleteFileAfterSuccessfulProcessing;
        public static bool iniTriggerProcessingOnlyByMessage;
        public static bool iniCreateReadPath;
        public static bool iniPerformRegExFileContentPrecheck;
        public static string iniRegExRuleValidFileContent;
        public static bool iniOptionalRemoveLeadingAndTrailingWhiteSpaceCharacters;
        public static bool iniAccessFileForReadAndWrite;
        public static FileAccess iniFileAccess;
        public static FileShare iniFileShare;
        public static int iniMaxCountOfTryReading;
        public static int iniSleepingMsForRetry;
        public static Encoding iniTextEncoding;
        public static int iniTelegramIdentifier;
        public static bool iniUseFilenameAsPrefix;
        public static int iniMaxErrorFiles;
        /// <summary>
        /// iniRegExRuleFileNameIncoming must define a group with this name, or getNumberInFileName
        /// cannot parse a number.
        /// </summary>
        public const string DEFAULT_REGEX_GROUPNAME_FILENUMBER = "number";
        public const string DEFAULT_ERROR_FILE_PREFIX = "Error_";
        /// <summary>
        /// Separates the filename prefix from the content when iniUseFilenameAsPrefix is set.
        /// </summary>
        public const string DEFAULT_PREFIX_SEPERATOR = ";";
        public const int DEFAULT_FILESHARE_MINVALUE1_MAXVALUE = 3;
        public const int DEFAULT_FILESHARE_VALUE_NONE = 1;
        public const int DEFAULT_FILESHARE_VALUE_READ = 2;
        public const int DEFAULT_FILESHARE_VALUE_READWRITE = 3;
        /// <summary>
        /// Matches only strings built from the characters y, M, m, d, H, s, f, underscore,
        /// whitespace and dash.
        /// </summary>
        public const string DEFAULT_REGEX_TIMESTAMP_FORMAT = @"^[yMmdHsf_\s-]*$";
        public const int DEFAULT_MIN_COUNT_TRY_READING = 0;
        public const int DEFAULT_MAX_COUNT_TRY_READING = 10;
        public const int DEFAULT_MIN_SLEEPING_AFTER_ERROR = 100;
        public const int DEFAULT_MAX_SLEEPING_AFTER_ERROR = 60000;
        /// <summary>
        /// Read by checkSortOverflow to derive its wrap-around thresholds.
        /// </summary>
        public static int iniNumberOfDigits;
        public static int iniSleepMSForNextReadCycle;
        public const int DEFAULT_MIN_SLEEPING_READ_CYCLE = 100;
        public const int DEFAULT_MAX_SLEEPING_READ_CYCLE = 1000;
        /// <summary>
        /// Each retry loop makes MAX_DELETE_RETRY_COUNT + 1 attempts, six in all, pausing 200 ms
        /// after each failed attempt except the last.
        /// </summary>
        private const int MAX_DELETE_RETRY_COUNT = 5;

        /// <summary>
        /// Names listed here are skipped by every scan. Matching uses isCorrupt, an exact,
        /// case-sensitive comparison of fileName.
        /// </summary>
        public static ArrayList arrCorruptedFiles = new ArrayList();
        /// <summary>
        /// Entries survive across read cycles until cleanArrayOfNewFiles drops the processed or
        /// over-limit ones. isAlreadyInNewFiles keeps a scan from adding a file twice.
        /// </summary>
        public static ArrayList arrNewFiles = new ArrayList();
        /// <summary>
        /// Starts with fileNumber -1, so in number-based modes any parsable file number counts as
        /// higher.
        /// </summary>
        public static IncomingFile lastProcessedFile = new IncomingFile(string.Empty, false);

        public enum EnumOperationModes
        {
            READ_ALL_FILES_NO_ORDER = 0,
            READ_HIGHEST_NUMBER = 1,
            READ_ALL_HIGHER_NUMBERS_ASCENDING = 2,
            READ_ALL_NUMBERS_ASCENDING = 3
        }

        #region Methods
        #region Abstract Methods
        /// <summary>
        /// Call on received message "RunningMain", first call before readFiles().
        /// </summary>
        public abstract void prepareOnRunningMessage();

        /// <summary>
        /// List all files in folder defined in ini file from a previously defined point.
        /// </summary>
        public abstract void readFiles();

        /// <summary>
        /// Process all new found files, file by file, in the order the files were inserted into the array of new files.
        /// </summary>
        public abstract void processNewFiles();

        #endregion
        #region virtual Methods 

        /// <summary>
        /// Opens the file and try to read the content.
        /// Sets xFile.content to an empty string and increments the error count if something goes wrong.
        /// Sends "externalLinkRawDataReceived" for valid files,
        /// optionally prefixed with the filename.
        /// </summary>
        /// <param name="xFile"></param>
        public virtual void processFile(ref IncomingFile xFile)
        {
            // readFileContent never throws. On any read failure it returns the sentinel string
            // checked below.
            xFile.content = readFileContent(xFile.fullName);

            // Trimming happens before the sentinel check and before the prefix is added, so the
            // filename prefix is never trimmed.
            if (iniOptionalRemoveLeadingAndTrailingWhiteSpaceCharacters)
            {
                xFile.content = xFile.content.Trim();
            }

            // The sentinel means the read failed. That path increments errorCount without sending
            // anything.
            if (!xFile.content.Equals("ErrImEinlesen"))
            {
                if (iniPerformRegExFileContentPrecheck)
                {
                    // A content mismatch counts as a failed attempt just like a read error. The
                    // file stays unprocessed so it can be retried until errorCount passes
                    // iniMaxCountOfTryReading.
                    if (!LIStaticHelpers.isRegExMatch(iniRegExRuleValidFileContent, xFile.content))
                    {
                        submitDetailedLog("Wrong data content in file " + xFile.fileName + " : " + xFile.content);
                        xFile.content = string.Empty;
                        ++xFile.errorCount;
                        return;
                    }
                }

                LIMessage newDataMessage = new LIMessage();
                newDataMessage.command.commandName = "externalLinkRawDataReceived";
                newDataMessage.command.commandVersion = new LIMessageCommandVersion(1, 0);
                // The payload is [telegram id, text]. For example, fileName "A12.txt" with content
                // "X" and the prefix option on gives "A12.txt;X".
                newDataMessage.data = new object[]{
                    iniTelegramIdentifier,
                    (iniUseFilenameAsPrefix ? xFile.fileName + DEFAULT_PREFIX_SEPERATOR : string.Empty) + xFile.content
                };

                newDataMessage.kind = LIMessageKind.NORMAL;
                newDataMessage.sender = componentName;
                newDataMessage.recipients = new string[] { iniReceivingComponent };

                LIMainFrame.runningMain.submitMessage(newDataMessage);
                // The flag is set only after the message is submitted. If submitMessage throws,
                // the file stays unprocessed and the caller's catch handles it.
                xFile.isProcessed = true;
            }
            else
            {
                xFile.content = string.Empty;
                ++xFile.errorCount;
            }
            return;
        }

        public virtual string readFileContent(string path)
        {
            FileStream fs = null;
            StreamReader sr = null;
            string result;
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo == null)
                {
                    submitErrorLog("Error, processFile called with null file object.");
                    return "ErrImEinlesen";
                }
                // The file is opened with the configured access and sharing modes, so a file still
                // held by its writer can fail here and be retried later.
                fs = fileInfo.Open(FileMode.Open, iniFileAccess, iniFileShare);
                sr = new StreamReader(fs, iniTextEncoding);

                result = sr.ReadToEnd();
            }
            catch
            {
                submitErrorLog("Error reading the content of file: " + path);
                // Any exception in the try block, including open and decoding errors, yields the
                // sentinel instead of propagating.
                result = "ErrImEinlesen";
            }
            finally
            {
                // The reader is closed before its underlying stream. Both references are
                // null-checked because either constructor may have failed.
                if (sr != null)
                {
                    sr.Close();
                }
                sr = null;
                if (fs != null)
                {
                    fs.Close();
                }
                fs = null;
            }

            return result;
        }

        /// <summary>
        /// Try moving or deleting the specified file after processing.
        /// On several tries, a message will be written to the log
        /// if a problem occurs.
        /// If that doesn't help, the file is added to the list of
        /// corrupted files.
        /// </summary>
        /// <param name="xFile"></param>
        /// <returns>true if the file was moved or deleted</returns>
        public virtual bool trashFile(IncomingFile xFile)
        {
            // Each pass either returns true/false or retries after an exception. Only after the
            // final failed pass does the loop end and return false.
            for (int tryIndex = 0; tryIndex <= MAX_DELETE_RETRY_COUNT; ++tryIndex)
            {
                try
                {
                    // Without a move folder the file is deleted or left in place. Returning false
                    // tells the caller it still exists.
                    if (iniFolderMoveTo.Equals(string.Empty))
                    {
                        if (iniDeleteFileAfterSuccessfulProcessing)
                        {
                            File.Delete(xFile.fullName);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        string destinationFileName = System.IO.Path.Combine(iniFolderMoveTo, xFile.fileName);
                        // Example: when "A12.txt" already exists in the target, the file is moved
                        // as the current timestamp text followed by "A12.txt", so earlier copies
                        // are not overwritten.
                        if (iniAlwaysUseTimestampPrefix || System.IO.File.Exists(destinationFileName))
                        {
                            File.Move(xFile.fullName, System.IO.Path.Combine(iniFolderMoveTo, DateTime.Now.ToString(iniTimeStampFormat) + xFile.fileName));
                        }
                        else
                        {
                            File.Move(xFile.fullName, destinationFileName);
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Attempts 0 to 4 log and sleep. Attempt 5 marks the file corrupt, so later
                    // scans ignore it.
                    if (tryIndex < MAX_DELETE_RETRY_COUNT)
                    {
                        submitErrorLog("Error moving or deleting the file, retrying: " + xFile.fileName + " / " + ex);
                        System.Threading.Thread.Sleep(200);
                        continue;
                    }
                    else
                    {
                        // The name check prevents duplicate entries when the same file fails in
                        // several cycles.
                        if (!isCorrupt(xFile.fileName))
                        {
                            arrCorruptedFiles.Add(xFile);
                        }
                        submitErrorLog("Error moving or deleting the file, ignoring file: " + xFile.fileName + " / " + ex);
                        continue;
                    }
                }
            }
            // Reached only when every attempt threw.
            return false;
        }

        /// <summary>
        /// Try to delete all files in the specified folder.
        /// On several tries, a message will be written to the log
        /// if a problem occurs.
        /// If that doesn't help, the file is added to the list of
        /// corrupted files.
        /// </summary>
        /// <param name="di"></param>
        public virtual void clearFolder(DirectoryInfo di)
        {
            foreach (FileInfo fileInfo in di.GetFiles())
            {
                // Each file gets its own retry loop. A file that keeps failing is recorded as
                // corrupt by name only, with no full path or number.
                for (int tryIndex = 0; tryIndex <= MAX_DELETE_RETRY_COUNT; ++tryIndex)
                {
                    try
                    {
                        fileInfo.Delete();
                    }
                    catch (Exception ex)
                    {
                        if (tryIndex < MAX_DELETE_RETRY_COUNT)
                        {
                            submitErrorLog("Error on delete file, retrying: " + fileInfo.Name + " / " + ex);
                            System.Threading.Thread.Sleep(200);
                            continue;
                        }
                        else
                        {
                            if (!isCorrupt(fileInfo.Name))
                            {
                                arrCorruptedFiles.Add(new IncomingFile(fileInfo.Name, false));
                            }
                            submitErrorLog("Error on delete file, ignoring file: " + fileInfo.Name + " / " + ex);
                            continue;
                        }
                    }
                    // Leaves the retry loop after a successful delete.
                    break;
                }
            }

        }

        /// <summary>
        /// Check the array of corrupted files, if
        /// the file is already there.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public virtual bool isCorrupt(string fileName)
        {
            // Linear scan with exact, case-sensitive name equality; the cost grows with the number
            // of corrupt entries.
            foreach (object objFile in arrCorruptedFiles)
            {
                if (((IncomingFile)objFile).fileName.Equals(fileName))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool isAlreadyInNewFiles(string fileName)
        {
            foreach (object objFile in arrNewFiles)
            {
                if (((IncomingFile)objFile).fileName.Equals(fileName))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool isFileToRetryInNewFilesArray()
        {
            foreach (IncomingFile xFile in arrNewFiles)
            {
                // A file counts as pending a retry only if it failed at least once and is not yet
                // processed. Untouched files do not trigger the wait.
                if (!xFile.isProcessed && xFile.errorCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///  To avoid FileNotFoundException if the folder was emptied.
        /// If the file does not exist any more, the file is set to an empty IncomingFile object
        /// </summary>
        public virtual void checkIfFolderWasCleared()
        {
            try
            {
                // When the last processed file is gone, it is reset to an empty object whose
                // fileNumber is -1. Number-based modes then treat every file number as new again.
                if (!File.Exists(lastProcessedFile.fullName))
                {
                    lastProcessedFile = new IncomingFile(string.Empty, false);
                }
            }
            catch (Exception ex)
            {
                submitErrorLog("Error on checkIfFolderCleared(): " + ex);
            }
        }

        /// <summary>
        ///  identifies the file with the largest number at start time
        /// </summary>
        /// <returns></returns>
        public virtual IncomingFile getLargestExistingFile()
        {
            try
            {
                // Starting at -1 means files whose number fails to parse (also -1) can never
                // become the maximum.
                long maxNumber = DEFAULT_START_FILENAME_NUMBER;
                FileInfo fileInfoWithMaxNumber = null;
                DirectoryInfo di = new DirectoryInfo(iniFolder);
                foreach (FileInfo f in di.GetFiles())
                {
                    if (!isCorrupt(f.Name) &&
                        LIStaticHelpers.isRegExMatch(
                            iniRegExRuleFileNameIncoming,
                            f.Name,
                            iniRegExRuleFileNameIncomingOptions
                        )
                    )
                    {
                        // A failed parse here also adds the file to arrCorruptedFiles as a side
                        // effect of getNumberInFileName.
                        long fileNr = getNumberInFileName(f.Name);
                        if (maxNumber < fileNr)
                        {
                            maxNumber = fileNr;
                            fileInfoWithMaxNumber = f;
                        }
                    }
                }

                // Either no file matched or none had a parsable number.
                if (fileInfoWithMaxNumber == null)
                {
                    return new IncomingFile(string.Empty, false);
                }

                // The result is flagged as processed, so the highest existing file becomes the
                // starting point instead of being sent.
                return new IncomingFile(fileInfoWithMaxNumber.Name, true)
                {
                    fileNumber = maxNumber,
                    fullName = System.IO.Path.Combine(iniFolder, fileInfoWithMaxNumber.Name)
                };

            }
            catch (Exception ex)
            {
                submitErrorLog("Error in getLargestExistingFile(): " + ex);
                return new IncomingFile(string.Empty, false);
            }

        }

        /// <summary>
        /// uses regex to get ERP number from the filename
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public virtual long getNumberInFileName(string fileName)
        {
            try
            {
                // Only the named group "number" is used. A failed match, a missing group or
                // non-numeric text makes long.Parse throw, which is handled below.
                Match match = Regex.Match(
                    fileName,
                    iniRegExRuleFileNameIncoming,
                    iniRegExRuleFileNameIncomingOptions
                );

                return long.Parse(match.Groups[DEFAULT_REGEX_GROUPNAME_FILENUMBER].Value);
            }
            catch (Exception ex)
            {
                // A name whose number cannot be parsed is treated as corrupt, so it is skipped in
                // every later scan.
                if (!isCorrupt(fileName))
                {
                    arrCorruptedFiles.Add(new IncomingFile(fileName, false));
                }
                submitErrorLog("Error reading number in filename " + fileName + ": " + ex);
                return DEFAULT_START_FILENAME_NUMBER;
            }
        }

        /// <summary>
        /// clean arrIncomingFiles from successfully processed files
        /// and files, that has too much reading errors
        /// return cleaned arrNewFiles-array
        /// </summary>
        public virtual ArrayList cleanArrayOfNewFiles()
        {
            ArrayList resultList = new ArrayList();
            foreach (IncomingFile xFile in arrNewFiles)
            {
                // Example: with iniMaxCountOfTryReading 3, a file with errorCount 3 is kept for
                // another try, while one with errorCount 4 is dropped.
                if (!xFile.isProcessed && xFile.errorCount <= iniMaxCountOfTryReading)
                {
                    resultList.Add(xFile);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Builds a string of nine-digits and parses it. For example, digits 3 gives "999" and 999.
        /// </summary>
        public virtual int getNumberOfNinesFromDigits(int digits)
        {
            string result = string.Empty;
            for (int i = 0; i < digits; ++i)
            {
                result += "9";
            }
            return int.Parse(result);
        }

        /// <summary>
        /// Reorders an already sorted list when numbering has wrapped past the configured digit
        /// count. The ref parameter lets it replace the caller's list.
        /// </summary>
        public virtual void checkSortOverflow(
            ref ArrayList resultArrayList
        )
        {
            try
            {
                // With iniNumberOfDigits 4, startNumberTop100 is 999 and numberNextDigit is 9999.
                int startNumberTop100 = getNumberOfNinesFromDigits(iniNumberOfDigits - 1);
                int numberNextDigit = getNumberOfNinesFromDigits(iniNumberOfDigits);

                bool isFileNumberOverflow = false;
                foreach (IncomingFile xf in resultArrayList)
                {
                    // A number at or above the all-nines value of the full digit count signals
                    // that the numbering has wrapped.
                    if (xf.fileNumber >= numberNextDigit)
                    {
                        isFileNumberOverflow = true;
                        submitDetailedLog("Filenumber overflow found");
                        break;
                    }
                }

                if (isFileNumberOverflow)
                {
                    ArrayList resultListCopy = new ArrayList();
                    ArrayList arrUpper = new ArrayList();

                    // Example with 4 digits: sorted [5, 12, 9998, 9999] becomes [9998, 9999, 5,
                    // 12], so the high numbers from before the wrap are handled first. Relative
                    // order within each part is kept.
                    foreach (IncomingFile iF in resultArrayList)
                    {
                        if (iF.fileNumber < startNumberTop100)
                        {
                            arrUpper.Add(iF);
                        }
                        else
                        {
                            resultListCopy.Add(iF);
                        }
                    }

                    foreach (IncomingFile xf in arrUpper)
                    {
                        resultListCopy.Add(xf);
                    }

                    // If anything above throws, the catch only logs and the caller's list stays as
                    // it was.
                    resultArrayList = resultListCopy;
                }
            }
            catch (Exception ex)
            {
                submitErrorLog("Error check overflow in sorted array of incoming files: " + ex);
            }
        }

        public virtual void submitDetailedLog(Object data)
        {
            // Detailed messages are dropped entirely unless detailed logging is active, whereas
            // submitErrorLog always sends.
            if (!LIMainFrame.runningMain.isDetailedLoggingActive())
            {
                return;
            }
            LIMessage message = new LIMessage(
                componentName,
                new string[] { },
                new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)),
                LIMessageKind.NORMAL,
                data
            );

            LIMainFrame.runningMain.submitMessage(message);
        }

        public virtual void submitErrorLog(Object data)
        {
            LIMessage message = new LIMessage(
                componentName,
                new string[] { },
                new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)),
                LIMessageKind.NORMAL,
                data
            );
            LIMainFrame.runningMain.submitMessage(message);
        }

        /// <summary>
        /// waits for defined sleep after found file process 
        /// error (Wait until merchandise information system finished creating the file)
        /// </summary>
        /// <param name="obj"></param>
        public void timerWaitUntilSecondTryTick(Object obj)
        {
            // The timer is stopped and disposed before doSleep is cleared. timWaitUntilSecondTry
            // is null afterwards until processNewFiles creates a new one.
            timWaitUntilSecondTry.Change(-1, -1);
            timWaitUntilSecondTry.Dispose();
            timWaitUntilSecondTry = null;
            doSleep = false;
        }
        #endregion
        #endregion
    }
}

/*
 * Logs the messages this component receives in two independent ways, with settings read once at
 * start-up into GlobalContext.Instance. The normal log queues every message that passes the
 * optional blacklist and whitelist in logEntries, and the extra thread writes that queue in
 * batches through databaseWriter into a ".sqlog" file. The customer log writes only "log_customer"
 * messages straight to a text file through logFileWriter. Neither file is opened until the first
 * "running" message from a local sender, and the worker thread writes nothing until then. Both
 * kinds start a new file after a set number of messages, and old files are pruned by age, by count
 * and by free disk space. logEntries is guarded by its own lock, while file opening, writing and
 * closing is done under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxreTec.Diagnostic.Wrapper;
using IxreTec.General;
using IxreTec.General.Wrapper;
using LogistikInterface;
using MessageBlacklist;

namespace Logging
{
    public class Logging : LIComponentExtraThread
    {
        private const string INI_GENERAL_SECTION = "General";
        private const string INI_GENERAL_FOLDER = "FolderPath";
        private const string INI_GENERAL_ACTIVE = "LoggingActivate";
        private const string INI_GENERAL_DEACTIVATE_ENCRYPTION = "DeactivateEncryption";
        private const string INI_GENERAL_BLACKLIST_ACTIVE = "BlacklistActivate";
        private const string INI_GENERAL_WHITELIST_ACTIVE = "WhitelistActivate";
        private const string INI_GENERAL_DELETE_AFTER_DAYS = "DeleteOldLogsAfterDays";
        private const string INI_GENERAL_NUMBER_KEEP_FILES = "NumberOfFilesToKeep";
        private const string INI_GENERAL_START_NEW_FILE_AFTER_MESSAGES = "StartNewFileAfterNumberOfMessages";
        private const string INI_GENERAL_OSD_COMPONENT = "OSDComponent";
        private const string INI_GENERAL_SHOW_OSD_FOR_NON_EXISTING_LOG_PATH_INSTEAD_NOT_RUNNING = "ShowOsdForNonExistingLogPathInsteadNotRunning";
        private const string INI_GENERAL_GUARANTEED_DISK_SPACE_TO_KEEP_IN_MB = "GuaranteedDiskSpaceToKeepInMb";

        private const string INI_CUSTOMER_SECTION = "Customer";
        private const string INI_CUSTOMER_FOLDER = "FolderPath";
        private const string INI_CUSTOMER_ACTIVE = "LoggingActivate";

        private const string SQL_FILENAME_EXTENSION = "sqlog";
        private const string TXT_FILENAME_EXTENSION = "txt";
        private const string LOG_FILE_BASE_NAME = "LogistikInterface";
        /// <summary>
        /// Messages committed to the current SQL file; compared with iniMaxNumberOfMessages to
        /// decide rotation and reset to 0 when a new file is started.
        /// </summary>
        private int messagesWrittenCounter;
        /// <summary>
        /// Lines written to the current customer text file; it is reset to 0 after each rotation.
        /// </summary>
        private int messagesWrittenCustomerCounter;
        /// <summary>
        /// Pending entries filled by processSingleMessage and drained by writeMessagesToLog; every
        /// access takes lock(logEntries).
        /// </summary>
        private readonly List<LogEntry> logEntries = new List<LogEntry>();
        /// <summary>
        /// Wakes the extra thread early; it is set on every 8th queued entry and at cleanup, and
        /// the thread otherwise wakes after a 1000 ms wait.
        /// </summary>
        private readonly AutoResetEvent synchronizeEvent = new AutoResetEvent(false);
        private BlacklistManager blacklist;
        /// <summary>
        /// Built once in the constructor and queued at most once, ahead of the first message that
        /// arrives before the files were started.
        /// </summary>
        private readonly LIMessage preInitWarningMsg;
        /// <summary>
        /// Loaded into the same manager type as the blacklist; a message is kept only when this
        /// list's check returns true for it.
        /// </summary>
        private BlacklistManager whitelist;
        /// <summary>
        /// File names created in this run, oldest first, used by getFileName to keep at most
        /// iniNumberOfFilesToKeep files; null when that setting is 0.
        /// </summary>
        private Queue<String> activeFileListLog;
        private Queue<String> activeFileListCustomer;
        private bool showOsdForNonExistingLogPath;
        /// <summary>
        /// Writer of the customer text file; it is null after endOldTXTFile and before
        /// startNewTXTFile.
        /// </summary>
        private TextWriter logFileWriter;
        private const string CUSTOMER_LOG_DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        private readonly DatabaseWriter databaseWriter;
        /// <summary>
        /// Makes only the first local "running" message start the files.
        /// </summary>
        private bool alreadyRunning;
        /// <summary>
        /// Set once the start-up file creation has been attempted; it gates the worker loop and the
        /// exit cleanup.
        /// </summary>
        private bool initialized;
        private bool preInitWarningLogged;

        /// <summary>
        /// Registers this instance as GlobalContext's main component and prepares the warning entry
        /// that flags messages received before "running".
        /// </summary>
        public Logging(string myName)
            : base(myName)
        {
            GlobalContext.Instance.mainComponent = this;
            databaseWriter = new DatabaseWriter();
            LogError10InformationData preInitWarningData = new LogError10InformationData();
            preInitWarningData.Description = new object[]
            {
                "There seems to be a problem in a component. Please check the log file, that no IxreTec are sent before 'running' was received and no statemachines are started. ",
                "Check the component listed as sender. In case that's 'compframe_34BAFDE2', try to find out which component initiated it.",
                "Sending IxreTec or starting statemachines before running can lead to misbehavior!"
            };
            preInitWarningMsg = new LogError10Information(preInitWarningData).getLIMessage(getInternalName(), new string[]{});
        }

        /// <summary>
        /// Reads and checks the ini settings in a fixed order and stores them in
        /// GlobalContext.Instance. It returns false at the first setting the helpers reject, since
        /// those helpers show their own message boxes. Some reads depend on earlier ones: the OSD
        /// flag decides whether a missing folder is fatal, and the list settings are read only when
        /// normal logging is on.
        /// </summary>
        public override bool processIniFileAndVerifyAllData()
        {
            try
            {
                //Mandatory General
                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_ACTIVE, "True", "False", ref GlobalContext.Instance.iniIsNormalLoggingActive))
                {
                    return false;
                }

                //Optional General
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DEACTIVATE_ENCRYPTION, "True", "False", ref GlobalContext.Instance.iniDeactivateEncryption))
                {
                    return false;
                }

                // Read before the folder checks below, which depend on it.
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_SHOW_OSD_FOR_NON_EXISTING_LOG_PATH_INSTEAD_NOT_RUNNING, ref GlobalContext.Instance.iniOsdEnabled))
                {
                    return false;
                }
                // The OSD component name is required only when the OSD option is on;
                // getAssertionList then asserts that this component exists.
                if (GlobalContext.Instance.iniOsdEnabled)
                {
                    if (!LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OSD_COMPONENT, true, ref GlobalContext.Instance.iniOSDComponent))
                    {
                        return false;
                    }
                }

                if (GlobalContext.Instance.iniIsNormalLoggingActive)
                {
                    //Mandatory General
                    GlobalContext.Instance.iniNormalFolder = LIStaticHelpers.getIniStringItem(LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_GENERAL_SECTION, INI_GENERAL_FOLDER, string.Empty);
                    // The trailing backslash lets file names be appended by plain string
                    // concatenation in getFileName and its callers.
                    GlobalContext.Instance.iniNormalFolder = LIStaticHelpers.ensureBackslash(GlobalContext.Instance.iniNormalFolder);
                    if (!Directory.Exists(GlobalContext.Instance.iniNormalFolder))
                    {
                        // A folder not found as given is retried relative to the parent of the
                        // components folder. For example, "Logs\" with components folder
                        // C:\App\Components becomes C:\App\Logs\. An absolute setting comes back
                        // unchanged from Path.Combine.
                        GlobalContext.Instance.iniNormalFolder = Path.Combine(new DirectoryInfo(LIStaticHelpers.componentsFolder).Parent.FullName, GlobalContext.Instance.iniNormalFolder);
                        if (!Directory.Exists(GlobalContext.Instance.iniNormalFolder))
                        {
                            // Without OSD a missing folder stops start-up. With OSD, only normal
                            // logging is switched off and a display message is shown on the next
                            // processed message.
                            if (!GlobalContext.Instance.iniOsdEnabled)
                            {
                                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorFolderNotExist"));
                                return false;
                            }
                            showOsdForNonExistingLogPath = true;
                            GlobalContext.Instance.iniIsNormalLoggingActive = false;
                        }
                    }
                }
                // The lists belong to this logging; the customer settings below are read either way.
                if (GlobalContext.Instance.iniIsNormalLoggingActive)
                {
                    if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_BLACKLIST_ACTIVE, ref GlobalContext.Instance.iniIsBlacklistActive))
                    {
                        return false;
                    }
                    if (GlobalContext.Instance.iniIsBlacklistActive)
                    {
                        // The list file is named after the component's internal name, with
                        // extension .blf, and lives in the components folder; the whitelist uses
                        // .wlf.
                        blacklist = new BlacklistManager(Path.Combine(LIStaticHelpers.componentsFolder, getInternalName() + @".blf"));
                        blacklist.loadBlacklist();
                    }
                    if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_WHITELIST_ACTIVE, ref GlobalContext.Instance.iniIsWhitelistActive))
                    {
                        return false;
                    }
                    if (GlobalContext.Instance.iniIsWhitelistActive)
                    {
                        whitelist = new BlacklistManager(Path.Combine(LIStaticHelpers.componentsFolder, getInternalName() + @".wlf"));
                        whitelist.loadBlacklist();
                    }
                }

                //Optional Customer
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_CUSTOMER_SECTION, INI_CUSTOMER_ACTIVE, "True", "False", ref GlobalContext.Instance.iniIsCustomerLoggingActive))
                {
                    return false;
                }

                //Optional General
                if (!LIStaticHelpers.getSingleOptionalDoubleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_GUARANTEED_DISK_SPACE_TO_KEEP_IN_MB, 0, double.MaxValue, ref GlobalContext.Instance.iniGuaranteedDiskSpaceToKeepInMb))
                {
                    return false;
                }

                if (GlobalContext.Instance.iniIsCustomerLoggingActive)
                {
                    //Mandatory Customer
                    GlobalContext.Instance.iniCustomerFolder = LIStaticHelpers.getIniStringItem(LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_CUSTOMER_SECTION, INI_CUSTOMER_FOLDER, string.Empty);
                    GlobalContext.Instance.iniCustomerFolder = LIStaticHelpers.ensureBackslash(GlobalContext.Instance.iniCustomerFolder);
                    if (!Directory.Exists(GlobalContext.Instance.iniCustomerFolder))
                    {
                        GlobalContext.Instance.iniCustomerFolder = Path.Combine(new DirectoryInfo(LIStaticHelpers.componentsFolder).Parent.FullName, GlobalContext.Instance.iniCustomerFolder);
                        if (!Directory.Exists(GlobalContext.Instance.iniCustomerFolder))
                        {
                            if (!GlobalContext.Instance.iniOsdEnabled)
                            {
                                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorCustomerFolderNotExist"));
                                return false;
                            }
                            showOsdForNonExistingLogPath = true;
                            GlobalContext.Instance.iniIsCustomerLoggingActive = false;
                        }
                    }
                }

                // The range is 0 to 365 days; 0 switches off age-based deletion in deleteOldFiles.
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DELETE_AFTER_DAYS, 0, 365, ref GlobalContext.Instance.iniDeleteAfterDays))
                {
                    return false;
                }
                // Preset to 0, the value that switches off the count limit, before the optional
                // read.
                GlobalContext.Instance.iniNumberOfFilesToKeep = 0;
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_NUMBER_KEEP_FILES, 0, int.MaxValue, ref GlobalContext.Instance.iniNumberOfFilesToKeep))
                {
                    return false;
                }
                if (GlobalContext.Instance.iniNumberOfFilesToKeep > 0)
                {
                    // The queues never hold more than iniNumberOfFilesToKeep names, because
                    // getFileName dequeues before it enqueues.
                    activeFileListLog = new Queue<string>(GlobalContext.Instance.iniNumberOfFilesToKeep + 1);
                    activeFileListCustomer = new Queue<string>(GlobalContext.Instance.iniNumberOfFilesToKeep + 1);
                }
                else
                {
                    activeFileListLog = null;
                    activeFileListCustomer = null;
                }
                // A file holds at least 1000 messages before a new one is started.
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_START_NEW_FILE_AFTER_MESSAGES, 1000, int.MaxValue, ref GlobalContext.Instance.iniMaxNumberOfMessages))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // %1 in the translated text is replaced by the component name and %2 by the full
                // exception text.
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", e.ToString()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public override LIMessageCommand[] getRequestMessageCommandsServiced()
        {
            // This component services no request commands; it only receives messages to log.
            return new LIMessageCommand[] {
            };
        }

        /// <summary>
        /// When OSD is on, the configured OSD component must offer "osdDisplayMsg" version 1.0;
        /// otherwise there are no requirements.
        /// </summary>
        public override IxreTecerviceAssertion[] getAssertionList()
        {
            if (GlobalContext.Instance.iniOsdEnabled)
            {
                return new IxreTecerviceAssertion[]
                {
                    new IxreTecerviceAssertion(
                        GlobalContext.Instance.iniOSDComponent,
                        new LIMessageCommand("osdDisplayMsg", new LIMessageCommandVersion(1, 0)
                    )
                )
                };
            }
            return new IxreTecerviceAssertion[] { };
        }

        public override string getComponentName()
        {
            // The assembly name also prefixes the translation resource path returned below.
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        public override String getComponentVersion()
        {
            var versionComponents = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Only the product major and minor parts are used; for example, product version
            // 3.7.x.y gives "3.7".
            return String.Format("{0}.{1}", versionComponents.ProductMajorPart, versionComponents.ProductMinorPart);
        }

        public override string getTranslationListResourceLocation()
        {
            return getComponentName() + @".Resources.Translations.csv";
        }

        /// <summary>
        /// At exit, flushes the pending entries, closes the SQL file and then closes the customer
        /// file. It does nothing if "running" never started the files. All errors are swallowed so
        /// that exit continues.
        /// </summary>
        protected override void performCleanupBeforeExit()
        {
            if (!initialized)
            {
                return;
            }
            try
            {
                if (GlobalContext.Instance.iniIsNormalLoggingActive)
                {
                    // lock(this) is the same lock the worker step holds, so the final write and
                    // close cannot interleave with a worker batch.
                    lock (this)
                    {
                        if (logEntries.Count > 0)
                        {
                            writeMessagesToLog();
                        }

                        endOldSQLFile();
                        
                        // With the flag cleared, later worker steps skip writeMessagesToLog on the
                        // closed connection, and processSingleMessage stops queuing entries.
                        GlobalContext.Instance.iniIsNormalLoggingActive = false;
                        // Wakes the worker at once instead of letting it wait out its one-second
                        // timeout.
                        synchronizeEvent.Set();
                    }
                }
                if (GlobalContext.Instance.iniIsCustomerLoggingActive)
                {
                    endOldTXTFile();
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Runs for each incoming message. It starts both files on the first local "running"
        /// message, queues the message for the normal log if the lists allow it, and writes
        /// "log_customer" messages directly to the text file. A null message, or both logging kinds
        /// being off, returns at once.
        /// </summary>
        public override void processSingleMessage(LIMessage msg)
        {
            // The display message for a missing log path is shown at most once, on the first
            // message after that logging was turned off, also while the other logging runs on.
            if (showOsdForNonExistingLogPath)
            {
                GlobalContext.Instance.showOSD("no logging path -> deactivated");
                showOsdForNonExistingLogPath = false;
            }
            if (msg != null && (GlobalContext.Instance.iniIsNormalLoggingActive || GlobalContext.Instance.iniIsCustomerLoggingActive))
            {
                // This reply kind is replaced by a shrunk copy before logging. If shrinking
                // throws, the message is dropped from both logs.
                if (IxreTec.Diagnostic.Wrapper.DiagnosticGetFiles10Reply.isLIMessage(msg))
                {
                    try
                    {
                        msg = new IxreTec.Diagnostic.Wrapper.DiagnosticGetFiles10Reply(msg).shrink(msg);
                    }
                    catch (Exception) { return; }
                }

                // Only the first "running" from a local sender starts the files. Messages that
                // arrive earlier stay queued in logEntries until the worker is allowed to run.
                if (msg.command.commandName.Equals("running") && LIMainFrame.runningMain.isComponentNameLocal(msg.sender) && !alreadyRunning)
                {
                    alreadyRunning = true;
                    try
                    {
                        if (GlobalContext.Instance.iniIsNormalLoggingActive)
                        {
                            startNewSQLFile(isNewExecution: true);
                        }
                    }
                    catch (Exception e)
                    {
                        // If file creation fails, that logging kind is switched off; the other
                        // kind still starts its file and is written.
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorCreatsFile").Replace("%1", getInternalName()).Replace("%2", e.Message), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        GlobalContext.Instance.iniIsNormalLoggingActive = false;
                    }
                    try
                    {
                        if (GlobalContext.Instance.iniIsCustomerLoggingActive)
                        {
                            startNewTXTFile(isNewExecution: true);
                        }
                    }
                    catch (Exception e)
                    {
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorCreatsFile").Replace("%1", getInternalName()).Replace("%2", e.Message), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        GlobalContext.Instance.iniIsCustomerLoggingActive = false;
                    }
                    // This is set even when both file starts failed; the failed kinds were
                    // switched off above, so nothing is written for them.
                    initialized = true;
                }

                if (GlobalContext.Instance.iniIsNormalLoggingActive)
                {
                    try
                    {
                        // A blacklisted message is dropped. If the whitelist is also on, a message
                        // must additionally be found in it, so both checks can apply to the same
                        // message.
                        if (GlobalContext.Instance.iniIsBlacklistActive && blacklist.checkIfIsBlacklisted(msg))
                        {
                            return;
                        }
                        if (GlobalContext.Instance.iniIsWhitelistActive && !whitelist.checkIfIsBlacklisted(msg))
                        {
                            return;
                        }
                        try
                        {
                            lock (logEntries)
                            {
                                // Only the first message that arrives before initialization gets
                                // the warning entry queued ahead of it.
                                if (!preInitWarningLogged && !initialized)
                                {
                                    logEntries.Add(new LogEntry {msg = preInitWarningMsg, timestamp = DateTime.Now});
                                    preInitWarningLogged = true;
                                }
                                logEntries.Add(new LogEntry {msg = msg, timestamp = DateTime.Now});
                                // Wakes the worker on the 8th, 16th, 24th pending entry and so on;
                                // other entries are picked up within the worker's one-second wait.
                                if (logEntries.Count%8 == 0)
                                {
                                    synchronizeEvent.Set();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from either list turns off both lists for the rest of the
                        // run; the message that caused it is not queued.
                        GlobalContext.Instance.iniIsBlacklistActive = false;
                        GlobalContext.Instance.iniIsWhitelistActive = false;
                        GlobalContext.Instance.submitErrorLog("Error during use of the blacklist or whitelist (Both was deactivated): " + e.Message);
                    }
                }

                // Customer lines are written immediately under lock(this), each prefixed with the
                // bracketed local time, and flushed by the worker step.
                if (GlobalContext.Instance.iniIsCustomerLoggingActive && msg.command.commandName == "log_customer")
                {
                    try
                    {
                        lock (this)
                        {
                            logFileWriter.WriteLine("[{0}] {1}", DateTime.Now.ToString(CUSTOMER_LOG_DATE_TIME_FORMAT), msg.data);
                        }
                        
                        messagesWrittenCustomerCounter++;
                        // For example, with a limit of 1000, the 1000th line closes the file with
                        // an end line and opens a new "_cont" file.
                        if (messagesWrittenCustomerCounter >= GlobalContext.Instance.iniMaxNumberOfMessages)
                        {
                            endOldTXTFile();
                            startNewTXTFile(isNewExecution: false);
                            messagesWrittenCustomerCounter = 0;
                        }
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            else
            {
                return;
            }
        }

        #region Writing To Log File
        /// <summary>
        /// Takes a snapshot of the queue and clears it under the lock, so processSingleMessage can
        /// keep adding entries while the snapshot is written. Each entry goes into the open
        /// transaction, and failed entries are reported and skipped. The caller must hold
        /// lock(this) or otherwise exclude the worker, and an SQL file with an open transaction
        /// must exist.
        /// </summary>
        private void writeMessagesToLog()
        {
            LogEntry[] copiedLogEntries;
            lock (logEntries)
            {
                copiedLogEntries = new LogEntry[logEntries.Count];
                logEntries.CopyTo(copiedLogEntries);
                logEntries.Clear();
            }

            try
            {
                int currentlyAddedMessages = 0;
                foreach (LogEntry logEntry in copiedLogEntries)
                {
                    try
                    {
                        databaseWriter.writeLIMessage(logEntry);
                        currentlyAddedMessages++;
                    }
                    catch (Exception ee)
                    {
                        GlobalContext.Instance.submitErrorLog(new object[]
                        {
                            "Adding a message to the file failed. Skipped. ", logEntry.msg.ToString(), ee.Message
                        });
                    }
                    // Rotation is checked after each entry against committed plus uncommitted
                    // counts. For example, with a limit of 1000, 990 committed and a batch of 20,
                    // the 10th entry reaches 1000. endOldSQLFile commits those entries, a new file
                    // is opened, and the remaining 10 entries go into it. The counter ends at 10
                    // after the final commit.
                    if (messagesWrittenCounter + currentlyAddedMessages >= GlobalContext.Instance.iniMaxNumberOfMessages)
                    {
                        endOldSQLFile();
                        startNewSQLFile(isNewExecution: false);
                        messagesWrittenCounter = currentlyAddedMessages = 0;
                    }
                }
                // Commits only when entries were added since the last rotation. A new transaction
                // is then started, so the next batch again writes into an open transaction.
                if (currentlyAddedMessages > 0)
                {
                    try
                    {
                        databaseWriter.CommitTransaction();
                        messagesWrittenCounter += currentlyAddedMessages;
                    }
                    catch (Exception e)
                    {
                        // The failure note goes to the customer text writer. On rollback,
                        // messagesWrittenCounter is not increased.
                        logFileWriter.WriteLine("Writing " + Math.Min(copiedLogEntries.Length, messagesWrittenCounter) + " IxreTec to the file failed. Rollback." + e.Message);
                        databaseWriter.RollbackTransaction();
                    }
                    databaseWriter.StartTransaction();
                }
            }
            catch (Exception e)
            {
                LIStaticHelpers.showPlainMsgBox("Writing log entries failed. " + e.Message);
                try
                {
                    endOldSQLFile();
                }
                catch (Exception ex)
                {
                    LIStaticHelpers.showPlainMsgBox("Not able to close old log file properly: " + ex.Message);
                }
                try
                {
                    startNewSQLFile(isNewExecution: false);
                }
                catch (Exception ex)
                {
                    LIStaticHelpers.showPlainMsgBox("Not able to open new log file properly: " + ex.Message);
                }
                messagesWrittenCounter = 0;
            }
        }
        #endregion Writing To Log File

        /// <summary>
        /// Runs repeatedly on the extra thread. It waits for the signal or one second, does nothing
        /// before initialization, and then, under lock(this), writes the queued entries and flushes
        /// the customer writer.
        /// </summary>
        public override void extraThreadSingleWorkStepInInfiniteLoop()
        {
            synchronizeEvent.WaitOne(1000, false);
            if (!initialized)
            {
                return;
            }
            
            lock (this)
            {
                if (GlobalContext.Instance.iniIsNormalLoggingActive)
                {
                    writeMessagesToLog();
                }

                if (GlobalContext.Instance.iniIsCustomerLoggingActive)
                {
                    if (logFileWriter != null)
                    {
                        logFileWriter.Flush();
                    }
                }
            }
        }

        //empty our buffer on extraThreadCleanupWorkstep. On performCleanupBeforeExit! This is a different thread, so no database access, please
        protected override void extraThreadCleanupWorkstep()
        {
            lock (logEntries)
            {
                // Entries still pending at this point are discarded, not written.
                logEntries.Clear();
            }
        }

        #region File Handling
        /// <summary>
        /// A queued message together with the local time at which it was queued; both are handed to
        /// databaseWriter.
        /// </summary>
        internal class LogEntry
        {
            public LIMessage msg;
            public DateTime timestamp;
        }

        /// <summary>
        /// Commits the open transaction, rolls it back if the commit throws, and reports a rollback
        /// failure to the customer text writer. It then closes the connection; startNewSQLFile must
        /// be called before the next write.
        /// </summary>
        private void endOldSQLFile()
        {
            try
            {
                databaseWriter.CommitTransaction();
            }
            catch
            {
                try
                {
                    databaseWriter.RollbackTransaction();
                }
                catch (Exception ex1)
                {
                    logFileWriter.WriteLine("Closing the current SQL file was not possible: " + ex1.Message);
                }
            }
            databaseWriter.closeDatabaseConnection();
        }
        /// <summary>
        /// Writes an end line and closes the customer file, leaving logFileWriter null. Any
        /// exception is swallowed.
        /// </summary>
        private void endOldTXTFile()
        {
            try
            {
                lock (this)
                {
                    logFileWriter.WriteLine("Ended log file on " + DateTime.Now.ToString(CUSTOMER_LOG_DATE_TIME_FORMAT));
                    logFileWriter.Close();
                    logFileWriter = null;
                }
            }
            catch
            {
                return;
            }
        }


        /// <summary>
        /// Builds a file name from the local time as yyyyMMddHHmmss, then "_LogistikInterface",
        /// then "_cont" for rotations within one execution, then the extension. Month, day, hour,
        /// minute and second each get a leading '0' when below 10. deleteOldFiles parses that
        /// leading 14-digit stamp back.
        /// </summary>
        private string getFileName(bool isNewExecution,string fileExtension, string folderPath, Queue<String> activeFileList)
        {
            DateTime now = DateTime.Now;
            string fileName =
                  now.Year.ToString() +
                  new string('0', now.Month < 10 ? 1 : 0) +
                  now.Month.ToString() +
                  new string('0', now.Day < 10 ? 1 : 0) +
                  now.Day.ToString() +
                  new string('0', now.Hour < 10 ? 1 : 0) +
                  now.Hour.ToString() +
                  new string('0', now.Minute < 10 ? 1 : 0) +
                  now.Minute.ToString() +
                  new string('0', now.Second < 10 ? 1 : 0) +
                  now.Second.ToString() +
                  "_" + LOG_FILE_BASE_NAME +
                  (isNewExecution ? "" : "_cont") +
                  fileExtension;
            // If the name is taken, "_0", "_1" and so on is inserted before the extension, and the
            // first free name is used.
            if (File.Exists(folderPath + fileName))
            {
                int amount = 0;
                string modFileName;
                do
                {
                    modFileName = fileName.Replace(fileExtension, "_" + amount + fileExtension);
                    amount++;
                } while (File.Exists(folderPath + modFileName));
                fileName = modFileName;
            }
            if (GlobalContext.Instance.iniNumberOfFilesToKeep > 0)
            {
                // Once the queue holds the configured count, the oldest file created in this run
                // is deleted before the new name is added. For example, with a count of 3,
                // creating the fourth file deletes the first. Files from earlier runs are not in
                // the queue.
                if (activeFileList.Count == GlobalContext.Instance.iniNumberOfFilesToKeep)
                {
                    File.Delete(folderPath + activeFileList.Dequeue());
                }
                activeFileList.Enqueue(fileName);
            }
            return folderPath + fileName;
        }
        /// <summary>
        /// Deletes files whose names contain the base name and whose extension contains the given
        /// one, once their name stamp plus iniDeleteAfterDays lies in the past. For example, with 7
        /// days, a file stamped 8 days ago is deleted and one stamped 6 days ago is kept. A setting
        /// of 0 deletes nothing. Failed deletions are only reported.
        /// </summary>
        private static void deleteOldFiles(string deleteFolder, string fileExtensionToDelete)
        {
            var deleteAfterDays = GlobalContext.Instance.iniDeleteAfterDays;
            if (deleteAfterDays != 0)
            {
                var dirInfo = new DirectoryInfo(deleteFolder);
                foreach (var file in dirInfo.GetFiles("*" + LOG_FILE_BASE_NAME + "*"))
                {
                    if (file.Extension.IndexOf(fileExtensionToDelete, StringComparison.Ordinal) != -1)
                    {
                        var dt = new DateTime(
                            Convert.ToInt32(file.Name.Substring(0, 4)),
                            Convert.ToInt32(file.Name.Substring(4, 2)),
                            Convert.ToInt32(file.Name.Substring(6, 2)),
                            Convert.ToInt32(file.Name.Substring(8, 2)),
                            Convert.ToInt32(file.Name.Substring(10, 2)),
                            Convert.ToInt32(file.Name.Substring(12, 2)));

                        dt += new TimeSpan(deleteAfterDays, 0, 0, 0);
                        if (dt.CompareTo(DateTime.Now) < 0)
                        {
                            try
                            {
                                file.Delete();
                            }
                            catch (Exception ex)
                            {
                                GlobalContext.Instance.submitErrorLog("Could not delete file: " + file + " Exception: " + ex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns whole megabytes rounded down by integer division; for example, 1.5 GiB free
        /// gives 1536. It returns -1 when the drive cannot be queried, and callers treat negative
        /// values as unknown.
        /// </summary>
        private static double getFreeSpaceOnDriveInMegaBytes(string driveLetter)
        {
            const long megaByte = 1024L * 1024L;
            var freeSpaceOnDriveInMegaBytes = -1L;
            try
            {
                var drive = new DriveInfo(driveLetter);
                freeSpaceOnDriveInMegaBytes = drive.AvailableFreeSpace / megaByte;
            }
            catch (Exception ex)
            {
                GlobalContext.Instance.submitErrorLog("Could not get amount of free space on drive: " + ex);
            }

            return freeSpaceOnDriveInMegaBytes;
        }



        /// <summary>
        /// Deletes log files of the given extension while free space on the folder's drive is at or
        /// below the configured minimum. Free space is checked again before each file, in the order
        /// GetFiles returns them. Deletion stops once there is enough space, or once the count of
        /// remaining base-name files of any extension is at or below iniNumberOfFilesToKeep. With
        /// the minimum left at 0, it acts only when exactly 0 MB is reported free.
        /// </summary>
        private static void deleteFilesUntilFreeSpaceThreshold(string deleteFolder, string fileExtensionToDelete)
        {
            try
            {
                var minFreeSpaceInMB = GlobalContext.Instance.iniGuaranteedDiskSpaceToKeepInMb;
                var dirInfo = new DirectoryInfo(deleteFolder);
                // The drive is taken as the first character of the full folder path.
                var driveLetter = dirInfo.FullName[0].ToString();

                var freeSpaceInMB = getFreeSpaceOnDriveInMegaBytes(driveLetter);
                if ((minFreeSpaceInMB >= freeSpaceInMB) && (freeSpaceInMB >= 0))
                {
                    var logFiles = dirInfo.GetFiles("*" + LOG_FILE_BASE_NAME + "*");
                    var logFilesLeft = logFiles.Length;
                    foreach (var file in logFiles)
                    {
                        freeSpaceInMB = getFreeSpaceOnDriveInMegaBytes(driveLetter);
                        if ((minFreeSpaceInMB >= freeSpaceInMB) && (freeSpaceInMB >= 0))
                        {
                            if (logFilesLeft <= GlobalContext.Instance.iniNumberOfFilesToKeep)
                            {
                                GlobalContext.Instance.submitErrorLog("Only " + logFilesLeft + " old log file(s) on disk, but disk space running low. MB remaining: " + freeSpaceInMB);
                                return;
                            }
                            if (file.Name.EndsWith(fileExtensionToDelete))
                            {
                                try
                                {
                                    file.Delete();
                                    logFilesLeft--;
                                }
                                catch (Exception ex)
                                {
                                    GlobalContext.Instance.submitErrorLog("Could not delete file: " + file + " Exception: " + ex);
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalContext.Instance.submitErrorLog("Encountered an exception while trying to delete files: " + ex);
                // Rethrown after reporting, so the calling startNew...File fails; at start-up that
                // switches the affected logging kind off.
                throw;
            }
        }

        /// <summary>
        /// Prunes old files by age and disk space, picks a new name, and copies the template
        /// database to it. It then opens the connection and starts the transaction that
        /// writeMessagesToLog and endOldSQLFile rely on.
        /// </summary>
        private void startNewSQLFile(bool isNewExecution)
        {
            var newFolder = GlobalContext.Instance.iniNormalFolder;
            deleteOldFiles(newFolder, "." + SQL_FILENAME_EXTENSION);
            deleteFilesUntilFreeSpaceThreshold(newFolder, "." + SQL_FILENAME_EXTENSION);
            string filename = getFileName(isNewExecution, "." + SQL_FILENAME_EXTENSION, newFolder, activeFileListLog);
            newContainer(filename);
            databaseWriter.openDatabaseConnection(filename);
            databaseWriter.StartTransaction();
        }
        /// <summary>
        /// Prunes old files the same way for the text log, then opens the customer file under
        /// lock(this) and writes a start line. Appending only matters if the name already exists,
        /// which getFileName avoids.
        /// </summary>
        private void startNewTXTFile(bool isNewExecution)
        {
            var newFolder = GlobalContext.Instance.iniCustomerFolder;
            deleteOldFiles(newFolder, "." + TXT_FILENAME_EXTENSION);
            deleteFilesUntilFreeSpaceThreshold(newFolder, "." + TXT_FILENAME_EXTENSION);
            string filename = getFileName(isNewExecution, "." + TXT_FILENAME_EXTENSION, newFolder, activeFileListCustomer);
            lock (this)
            {
                logFileWriter = new StreamWriter(filename, append:true);
                logFileWriter.WriteLine("Started log file on " + DateTime.Now.ToString(CUSTOMER_LOG_DATE_TIME_FORMAT));
            }
        }

        private void newContainer(string fileNameWithPath)
        {
            // The embedded "sqlite" template is used when encryption is deactivated, otherwise the
            // "sqlog" one.
            Stream template = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Logging.Resources.template." + (GlobalContext.Instance.iniDeactivateEncryption ? "sqlite" : SQL_FILENAME_EXTENSION));
            // FileMode.Create overwrites any existing file; the template is copied in chunks of
            // 8192 bytes.
            FileStream destination = new FileStream(fileNameWithPath, FileMode.Create);
            var buffer = new byte[8192];
            int readBytes;
            while ((readBytes = template.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, readBytes);
            }
            destination.Close();
        }
        #endregion File Handling
    }
}

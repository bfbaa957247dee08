/*
 * Loads this component's ini settings into static fields shared through the Operation class, then
 * waits until the configured input folder (and move-to folder, if set) exists before building the
 * Operation subclass chosen by OperationMode. processIniFileAndVerifyAllData must run first,
 * because every later step reads those static fields. A "running" message starts the component and
 * can create the folders first. Missing folders show an OSD notice and are re-checked by a 2000 ms
 * one-time timer. Once Operation.isRunningFinished is set, readFiles runs either from the
 * extra-thread loop after each MsToWaitForNextReadCycle pause, or, in trigger-only mode, once per
 * wmsTriggerOneReadCycle message.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using LogistikInterface;
/*
Neue Einstellung ab Version 2.16: 
TimeStampFormat=yyyyMMdd-HHmmssfff
	Aktuelle Zeit zum Zeitpunkt des Einlesens können angehägnt werden. Die allowed character sind [yMmdHsf_-]

Neue Einstellung ab Version 2.17: 
AlwaysAddTimestampToReadFilesBeforeMoveAndForErrorRename=False
	Der Zeitstempel muss auch bei gelungenen Einleseverarbeitungen angehängt werden 
	(z.B. wenn es auch schon vor der EL-Connection ein Backupverzeichnis/ein Error-
     Verzeichnis gibt, ohne die EL-Connection zu konfigurieren)
     
DeleteFileAfterSuccessfulProcessing=True
	Einstellung gibt die Möglichkeit, dass eingelesene Dateien nach erfolgreichem Einlesen & Auswerten auch
	gelöscht anstatte gesichert werden. Also default-mäßig True.
     
TriggerProcessingOnlyByMessage=False
     Einstellung gibt die Möglichkeit eine Einleseschleife nur manuell per LIMessage auszulösen, also default-mäßig False.

Neue Einstellung ab Version 2.17.9032.25140:     
CreateReadPath=False
	Lege fehlende Verzeichnisse falls nötig vorher noch an.  Also default-mäßig False.
*/
namespace WmsConnectionFileTransfer
{
    /// <summary>
    /// Runs on two threads: message handling (processSingleMessage) and the base class's extra
    /// thread (extraThreadSingleWorkStepInInfiniteLoop). They coordinate through the volatile
    /// fields below and Operation's static flags.
    /// </summary>
    public class WmsConnectionFileTransfer : LIComponentExtraThread
    {
        /// <summary>
        /// Stays null until startComponentAfterFoldersAccessible assigns the mode-specific
        /// instance. The loop and the trigger path only call readFiles after
        /// Operation.isRunningFinished is set, and that flag is set after this field.
        /// </summary>
        Operation runningOperation = null;
        /// <summary>
        /// Volatile because the message thread writes it in tryAccessFolders and the extra thread
        /// reads it to decide whether to poll.
        /// </summary>
        volatile Boolean areFoldersAccessible = false;
        /// <summary>
        /// Incremented on every folder check and passed to each retry timer. A timer tick is acted
        /// on only if its value still equals this one, so only the most recent timer counts.
        /// </summary>
        volatile int curTimerCounterAbortRetryAccessFolder = 0;
        const int DEFAULT_SLEEPING_MS_FOR_SEARCH_ACCESSIBLE_FOLDER = 2000;
        const string DEFAULT_TIMER_NAME_RETRY_ACCESS_FOLDERS = "TimerCheckFoldersAccessible4Read";
        private const int STATUS_OK = 0;
        /// <summary>
        /// Empty until the "running" message loads the translated text. startOsd sends nothing
        /// while the text is blank.
        /// </summary>
        private String osdDisplayText = String.Empty;
        private const int OSD_STYLE_DEFAULT = 0;
        private const int OSD_PRIORITY_DEFAULT = 3;
        private const bool OSD_DELAY_ALLOWED_DEFAULT = true;
        private const bool OSD_DUPLICATE_ALLOWED_DEFAULT = false;
        private const bool OSD_EXCLUSIV_DEFAULT = true;
        /// <summary>
        /// Records whether the "folders not found" notice is shown, so it is sent once per outage
        /// and cleared once on recovery or exit.
        /// </summary>
        private volatile bool isOsdDisplayed = false;
        /// <summary>
        /// Null means no OSD component is configured. In that case no OSD assertion is declared and
        /// startOsd sends nothing.
        /// </summary>
        private String iniOSDComponent = null;

        #region Ini-File Keys
        private const String INI_GENERAL_SECTION = "General";
        private const String INI_GENERAL_MODE = "OperationMode";

        private const String INI_GENERAL_OUTPUT_MESSAGE_RECEIVER = "ReceivingComponentName";

        private const String INI_GENERAL_SKIP_OR_DELETE_ALL_FILES_ON_START = "SkipOrDeleteAllFilesOnStart";

        private const String INI_GENERAL_FOLDER = "FolderPath";

        private const String INI_GENERAL_START_NEW_CYCLE_AFTER_FIRST_COMPLETED_FILE_READING = "StartNewCycleAfterFirstCompletedFileReading";

        private const String INI_GENERAL_ALWAYS_ADD_TIMESTAMP_TO_READ_FILES_BEFORE_MOVE_AND_FOR_ERROR_RENAME = "AlwaysAddTimestampToReadFilesBeforeMoveAndForErrorRename";

        private const String INI_GENERAL_TIMESTAMP_FORMAT = "TimeStampFormat";
        /// <summary>
        /// Its trailing '-' separates the timestamp from the file name when the timestamp is used
        /// as a prefix.
        /// </summary>
        private const String INI_GENERAL_TIMESTAMP_FORMAT_KEY_DEFAULT = "yyyyMMdd-HHmmssfff-";

        private const String INI_GENERAL_DELETE_FILE_AFTER_SUCCESSFUL_PROCESSING = "DeleteFileAfterSuccessfulProcessing";

        private const String INI_GENERAL_TRIGGER_PROCESSING_ONLY_BY_MESSAGE = "TriggerProcessingOnlyByMessage";

        private const String INI_GENERAL_CREATE_READ_PATH = "CreateReadPath";



        private const String INI_GENERAL_FILE_READING_SECTION = "General_File_Reading";

        private const String INI_GENERAL_FILE_READING_REGEX_RULE_FILENAME_INCOMING = "RegExRuleFileNameIncoming";

        private const String INI_GENERAL_FILE_READING_REGEX_PERFORM_FILE_CONTENT_PRECHECK = "PerformRegExFileContentPreCheck";
        private const String INI_GENERAL_FILE_READING_REGEX_RULE_FILE_CONTENT = "RegExRuleValidFileContent";
        private const String INI_GENERAL_FILE_READING_OPTIONAL_REMOVE_WHITE_SPACE_CHARACTERS = "OptionalRemoveLeadingAndTrailingWhiteSpaceCharacters";
        private const bool INI_GENERAL_FILE_READING_OPTIONAL_REMOVE_WHITE_SPACE_CHAR_DEFAULT_VALUE = false;
        private const String INI_GENERAL_FILE_READING_ACCESS_FILE_FOR_READ_AND_WRITE = "AccessFileForReadAndWrite";
        private const String INI_GENERAL_FILE_READING_FILESHARE_WHEN_OPENING = "FileShareWhenOpening";
        private const String INI_GENERAL_FILE_READING_MAX_TRY_ERROR_COUNT = "MaxNumberOfReadingRetries";
        private const int INI_GENERAL_FILE_READING_MAX_TRY_ERROR_COUNT_DEFAULT = 2;
        private const String INI_GENERAL_FILE_READING_RETRY_WAIT_MS = "MsToWaitForNextTryAfterError";
        private const int INI_GENERAL_FILE_READING_RETRY_WAIT_MS_KEY_DEFAULT = 300;
        private const String INI_GENERAL_FILE_READING_TEXT_ENCODING = "TextEncoding";

        private const String INI_GENERAL_FILE_READING_MS_WAIT_READ_CYCLE = "MsToWaitForNextReadCycle";
        private const int INI_GENERAL_FILE_READING_MS_WAIT_READ_CYCLE_DEFAULT = 100;
        private const string INI_GENERAL_OUTPUT_MESSAGE_SECTION = "General_Output_Message";

        private const String INI_GENERAL_OSD_COMPONENT = "OSDComponent";

        private const String INI_GENERAL_OUTPUT_MESSAGE_RECEIVING_TELEGRAMM_IDENTIFIER = "ReceivingTelegramIdentifier";
        private const String INI_GENERAL_OUTPUT_MESSAGE_FILENAMEPREFIX = "AddFilenameAsTelegramDataPrefix";
        
        private const String INI_READ_ALL_FILES_NO_ORDER_SECTION = "ReadAllFilesNoOrder";
        private const String INI_READ_ALL_FILES_NO_ORDER_FOLDER_MOVETO = "FolderPathMoveTo";

        private const String INI_READ_ALL_FILES_NO_ORDER_MAX_ERROR_FILES = "MaxNumberOfErrorFilesToLeaveInInDirForEachRun";

        private const int INI_READ_ALL_FILES_NO_ORDER_MAX_ERROR_FILES_KEY_DEFAULT = 10;

        private const String INI_READ_ALL_NUMBERS_ASCENDING_SECTION = "ReadAllNumbersAscending";

        private const String INI_READ_ALL_NUMBERS_ASCENDING_NUMBER_OF_DIGITS = "NumberOfDigits";
        private const String INI_READ_ALL_NUMBERS_ASCENDING_FOLDER_MOVETO = "FolderPathMoveTo";

        private const String INI_READ_ALL_NUMBERS_ASCENDING_MAX_ERROR_FILES = "MaxNumberOfErrorFilesToLeaveInInDirForEachRun";

        #endregion

        /// <summary>
        /// Only passes the instance name to the base component. Settings are loaded later by
        /// processIniFileAndVerifyAllData.
        /// </summary>
        public WmsConnectionFileTransfer(string myName)
            : base(myName)
        {

        }

        /// <summary>
        /// Reads every setting in a fixed order and stores it in static Operation fields. It
        /// returns false at the first read or check that fails; its own checks show a warning box
        /// before returning. Any exception shows the ErrorIniFatal text with the exception details
        /// and also returns false.
        /// </summary>
        public override Boolean processIniFileAndVerifyAllData()
        {
            try
            {
                // The OSD component is optional (false). A blank entry is turned into null just
                // below.
                if (!LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OSD_COMPONENT, false, ref this.iniOSDComponent))
                {
                    return false;
                }

                // Normalising empty to null lets getAssertionList and startOsd test a single value
                // for "no OSD configured".
                if (iniOSDComponent == String.Empty)
                {
                    iniOSDComponent = null;
                }

            
                Operation.iniFolder = LIStaticHelpers.getIniStringItem(LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_GENERAL_SECTION, INI_GENERAL_FOLDER, "").Trim();
                // Replaces "<env:NAME>" placeholders with the value of that environment variable.
                // For example, "<env:TEMP>\in" becomes the TEMP value followed by "\in". NAME may
                // be any run of characters other than whitespace and '>'.
                Operation.iniFolder = Regex.Replace(Operation.iniFolder, "<env:([^\\s>]+)>", (Match match) => Environment.GetEnvironmentVariable(match.Groups[1].Value));
                // Appends a trailing backslash to the folder path when it has none.
                Operation.iniFolder = LIStaticHelpers.ensureBackslash(Operation.iniFolder);

                String tmpstrMode = string.Empty;
                if (!LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_MODE, true, ref tmpstrMode))
                {
                    return false;
                }

                try
                {
                    // Parsing ignores case, so "read_all_files_no_order" selects
                    // READ_ALL_FILES_NO_ORDER. A name that does not parse shows ErrorCheckMode and
                    // fails the load.
                    Operation.iniTransferMode = (Operation.EnumOperationModes)Enum.Parse(typeof(Operation.EnumOperationModes), tmpstrMode, true);
                }
                catch 
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorCheckMode").Replace("%1", getInternalName()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }



                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_SKIP_OR_DELETE_ALL_FILES_ON_START, ref Operation.iniSkipOrDeleteAllFilesOnStart))
                {
                    return false;
                }


                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_START_NEW_CYCLE_AFTER_FIRST_COMPLETED_FILE_READING, ref Operation.iniStartNewCycleAfterFirstCompletedFileReading))
                {
                    return false;
                }

                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_ALWAYS_ADD_TIMESTAMP_TO_READ_FILES_BEFORE_MOVE_AND_FOR_ERROR_RENAME, ref Operation.iniAlwaysUseTimestampPrefix))
                {
                    return false;
                }


                // Preset to the default, which the following read may overwrite through its ref
                // argument.
                Operation.iniTimeStampFormat = INI_GENERAL_TIMESTAMP_FORMAT_KEY_DEFAULT;
                if (!LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_TIMESTAMP_FORMAT, false, ref Operation.iniTimeStampFormat))
                {
                    return false;
                }

                // An empty format, or one that does not match
                // Operation.DEFAULT_REGEX_TIMESTAMP_FORMAT, shows ErrorCheckTimeStampFormat and
                // fails the load.
                if (Operation.iniTimeStampFormat.Equals(string.Empty) || !LIStaticHelpers.isRegExMatch(Operation.DEFAULT_REGEX_TIMESTAMP_FORMAT, Operation.iniTimeStampFormat))
                {
                     LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorCheckTimeStampFormat").Replace("%1", getInternalName()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // Optional keys are given their defaults before the read: delete after success is
                // true, trigger-only is false and create read path is false.
                Operation.iniDeleteFileAfterSuccessfulProcessing = true;
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DELETE_FILE_AFTER_SUCCESSFUL_PROCESSING, ref Operation.iniDeleteFileAfterSuccessfulProcessing))
                {
                    return false;
                }

                Operation.iniTriggerProcessingOnlyByMessage = false;
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_TRIGGER_PROCESSING_ONLY_BY_MESSAGE, ref Operation.iniTriggerProcessingOnlyByMessage))
                {
                    return false;
                }

                Operation.iniCreateReadPath = false;
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_CREATE_READ_PATH, ref Operation.iniCreateReadPath))
                {
                    return false;
                }
        
                if (!LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_REGEX_RULE_FILENAME_INCOMING, false, ref Operation.iniRegExRuleFileNameIncoming))
                {
                    return false;
                }
                // File name matching ignores case except on Linux, matching how each platform
                // treats file name case.
                Operation.iniRegExRuleFileNameIncomingOptions = (LIStaticHelpers.IsLinux ? RegexOptions.None : RegexOptions.IgnoreCase);


                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_REGEX_PERFORM_FILE_CONTENT_PRECHECK, ref Operation.iniPerformRegExFileContentPrecheck))
                {
                    return false;
                }

                // The content rule is only read, and is only mandatory, when the content pre-check
                // is enabled.
                if (Operation.iniPerformRegExFileContentPrecheck)
                {
                   if (!LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_REGEX_RULE_FILE_CONTENT, false, ref Operation.iniRegExRuleValidFileContent))
                    {
                        return false;
                    }
                }

                // Whitespace trimming defaults to off unless the optional key turns it on.
                Operation.iniOptionalRemoveLeadingAndTrailingWhiteSpaceCharacters = INI_GENERAL_FILE_READING_OPTIONAL_REMOVE_WHITE_SPACE_CHAR_DEFAULT_VALUE;
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_OPTIONAL_REMOVE_WHITE_SPACE_CHARACTERS, ref Operation.iniOptionalRemoveLeadingAndTrailingWhiteSpaceCharacters))
                {
                    return false;
                }



                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_ACCESS_FILE_FOR_READ_AND_WRITE, ref Operation.iniAccessFileForReadAndWrite))
                {
                    return false;
                }

                // With read-write access configured, files are opened with FileAccess.ReadWrite;
                // otherwise they are opened read-only.
                Operation.iniFileAccess = (Operation.iniAccessFileForReadAndWrite ? FileAccess.ReadWrite : FileAccess.Read);


                int tmpFileShareWhenOpening = Operation.DEFAULT_FILESHARE_VALUE_NONE;
                // The integer must lie between 1 and
                // Operation.DEFAULT_FILESHARE_MINVALUE1_MAXVALUE.
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_FILESHARE_WHEN_OPENING, 1, Operation.DEFAULT_FILESHARE_MINVALUE1_MAXVALUE, ref tmpFileShareWhenOpening))
                {
                    return false;
                }

                // Maps the integer to a FileShare value. Only the read and read-write constants
                // select sharing; any other accepted value falls through to FileShare.None.
                switch (tmpFileShareWhenOpening)
                {
                    case Operation.DEFAULT_FILESHARE_VALUE_READ:
                        Operation.iniFileShare = FileShare.Read;
                        break;
                    case Operation.DEFAULT_FILESHARE_VALUE_READWRITE:
                        Operation.iniFileShare = FileShare.ReadWrite;
                        break;
                    default: Operation.iniFileShare = FileShare.None;
                        break;
                }

                // Defaults to 2 attempts, limited by Operation's minimum and maximum retry counts.
                Operation.iniMaxCountOfTryReading = INI_GENERAL_FILE_READING_MAX_TRY_ERROR_COUNT_DEFAULT;
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_MAX_TRY_ERROR_COUNT, Operation.DEFAULT_MIN_COUNT_TRY_READING, Operation.DEFAULT_MAX_COUNT_TRY_READING, ref Operation.iniMaxCountOfTryReading))
                {
                    return false;
                }
                
                Operation.iniSleepingMsForRetry = INI_GENERAL_FILE_READING_RETRY_WAIT_MS_KEY_DEFAULT;
                // The retry wait is between 100 and 60000 ms, with a default of 300.
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_RETRY_WAIT_MS, Operation.DEFAULT_MIN_SLEEPING_AFTER_ERROR, Operation.DEFAULT_MAX_SLEEPING_AFTER_ERROR, ref Operation.iniSleepingMsForRetry))
                {
                    return false;
                }

                // Pause between polling read cycles. It defaults to 100 ms and is bounded by
                // Operation's read-cycle limits.
                Operation.iniSleepMSForNextReadCycle = INI_GENERAL_FILE_READING_MS_WAIT_READ_CYCLE_DEFAULT;
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_MS_WAIT_READ_CYCLE, Operation.DEFAULT_MIN_SLEEPING_READ_CYCLE, Operation.DEFAULT_MAX_SLEEPING_READ_CYCLE, ref Operation.iniSleepMSForNextReadCycle))
                {
                    return false;
                }



                // Preset to "DEFAULT", which maps to Encoding.Default in the switch below.
                String tmpIniTextEncoding = "DEFAULT";
                if (!LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_FILE_READING_SECTION, INI_GENERAL_FILE_READING_TEXT_ENCODING, true, ref tmpIniTextEncoding))
                {
                    return false;
                }

                // Trimmed and upper-cased before comparison, so " utf8 " selects UTF-8.
                switch (tmpIniTextEncoding.Trim().ToUpper())
                {
                    case "ASCII":
                        Operation.iniTextEncoding = Encoding.ASCII;
                        break;
                    case "BIGENDIANUNICODE":
                        Operation.iniTextEncoding = Encoding.BigEndianUnicode;
                        break;
                    case "UTF7":
                        Operation.iniTextEncoding = Encoding.UTF7;
                        break;
                    case "UTF8":
                        Operation.iniTextEncoding = Encoding.UTF8;
                        break;
                    case "UNICODE":
                        Operation.iniTextEncoding = Encoding.Unicode;
                        break;
                    case "DEFAULT":
                        Operation.iniTextEncoding = Encoding.Default;
                        break;
                    // An unrecognised name falls back to Encoding.Default and shows
                    // ErrorIniTextEncoding. Loading continues, because this case does not return
                    // false.
                    default:
                        Operation.iniTextEncoding = Encoding.Default;
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniTextEncoding").Replace("%1", getInternalName()).Replace("%2", tmpIniTextEncoding), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        break;
                }


                                
                // Name of the component that the read file content is addressed to.
                if (!LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_OUTPUT_MESSAGE_SECTION, INI_GENERAL_OUTPUT_MESSAGE_RECEIVER, ref Operation.iniReceivingComponent))
                {
                    return false;
                }


                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_OUTPUT_MESSAGE_SECTION, INI_GENERAL_OUTPUT_MESSAGE_RECEIVING_TELEGRAMM_IDENTIFIER, ref Operation.iniTelegramIdentifier))
                {
                    return false;
                }


                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_OUTPUT_MESSAGE_SECTION, INI_GENERAL_OUTPUT_MESSAGE_FILENAMEPREFIX, ref Operation.iniUseFilenameAsPrefix))
                {
                    return false;
                }



                // Only these two modes read a mode-specific section here. READ_HIGHEST_NUMBER and
                // READ_ALL_HIGHER_NUMBERS_ASCENDING read no move-to folder or error-file limit in
                // this method.
                if (Operation.iniTransferMode.Equals(Operation.EnumOperationModes.READ_ALL_FILES_NO_ORDER))
                {
                    if (!this.iniReadingHelperFolderPathMoveTo(INI_READ_ALL_FILES_NO_ORDER_SECTION, INI_READ_ALL_FILES_NO_ORDER_FOLDER_MOVETO))
                    {
                        return false;
                    }

                    // Defaults to 10 and accepts any value from 0 to Int32.MaxValue.
                    Operation.iniMaxErrorFiles = INI_READ_ALL_FILES_NO_ORDER_MAX_ERROR_FILES_KEY_DEFAULT;
                    if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_READ_ALL_FILES_NO_ORDER_SECTION, INI_READ_ALL_FILES_NO_ORDER_MAX_ERROR_FILES, 0, Int32.MaxValue, ref Operation.iniMaxErrorFiles))
                    {
                        return false;
                    }

                }
                
                else if (Operation.iniTransferMode.Equals(Operation.EnumOperationModes.READ_ALL_NUMBERS_ASCENDING))
                {
                    // The digit count is mandatory in this mode, and it is read before the move-to
                    // folder.
                    if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_READ_ALL_NUMBERS_ASCENDING_SECTION, INI_READ_ALL_NUMBERS_ASCENDING_NUMBER_OF_DIGITS, ref Operation.iniNumberOfDigits))
                    {
                        return false;
                    }

                    if (!this.iniReadingHelperFolderPathMoveTo(INI_READ_ALL_NUMBERS_ASCENDING_SECTION, INI_READ_ALL_NUMBERS_ASCENDING_FOLDER_MOVETO)) 
                    {
                        return false;
                    }

                    // Unlike the no-order branch, no default is assigned before this optional
                    // read.
                    if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_READ_ALL_NUMBERS_ASCENDING_SECTION, INI_READ_ALL_NUMBERS_ASCENDING_MAX_ERROR_FILES, 0, Int32.MaxValue, ref Operation.iniMaxErrorFiles))
                    {
                        return false;
                    }
                }


                return true;
            }
            catch (Exception e)
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", e.ToString()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// An empty array: this component services no request commands.
        /// </summary>
        public override LIMessageCommand[] getRequestMessageCommandsServiced()
        {
            return new LIMessageCommand[0];
        }

        /// <summary>
        /// Declares a dependency on the OSD component's "osdDisplayMsg" command version 1.0, but
        /// only when an OSD component is configured.
        /// </summary>
        public override IxreTecerviceAssertion[] getAssertionList()
        {
            if (iniOSDComponent == null)
            {
                 return new IxreTecerviceAssertion[0];
            }
            else
            {
                return new IxreTecerviceAssertion[] { new IxreTecerviceAssertion(this.iniOSDComponent, new LIMessageCommand("osdDisplayMsg", new LIMessageCommandVersion(1, 0))) };
            }
        }

        public override String getComponentName()
        {
            // The executing assembly's name. It also serves as the resource namespace in
            // getTranslationListResourceLocation.
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        public override string getComponentVersion()
        {
            FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Reports only major and minor parts, so product version 2.17.x.y is reported as
            // "2.17".
            return string.Format("{0}.{1}", verInfo.ProductMajorPart, verInfo.ProductMinorPart);
        }

        public override String getTranslationListResourceLocation()
        {
            return getComponentName() + ".Resources.Translations.csv";
        }

        /// <summary>
        /// Clears a notice that is still on screen, so the OSD component is not left showing it
        /// after this component stops.
        /// </summary>
        protected override void performCleanupBeforeExit()
        {
             if (this.isOsdDisplayed)
            {
                this.clearOsd();
            }
        }

        /// <summary>
        /// Dispatches on command name. A message that matches none of the branches is logged only
        /// if it is a request; other unmatched messages are dropped.
        /// </summary>
        public override void processSingleMessage(LIMessage msg)
        {
            bool wasARequest = (msg.kind == LIMessageKind.REQUEST);
            bool wasAMessageHandlingRequest = (msg.kind == LIMessageKind.NORMAL);
            // Only command version 1.0 is accepted, and only the wmsTriggerOneReadCycle branch
            // checks it.
            bool wasViaSupportedMessageCommandVersion = ((msg.command.commandVersion.mainVersion == 1) && (msg.command.commandVersion.subVersion == 0));
            if (msg.command.commandName.Equals("running"))
            {
                // The OSD text is loaded here, before the first folder check, because startOsd
                // sends nothing while the text is empty.
                this.osdDisplayText = LIDisplayLanguage.Instance.getTextFromKey(this.getInternalName(), "ErrorOSDAccessFolders");

                // Creates the input folder, and the move-to folder if one is set, when they do not
                // exist. tryAccessFolders runs right after and decides accessibility from the
                // actual folder state.
                if (Operation.iniCreateReadPath)
                {
                    try
                    {
                        DirectoryInfo tmpDirectoryInfoFoldersIn = new DirectoryInfo(Operation.iniFolder);
                        if (!tmpDirectoryInfoFoldersIn.Exists)
                        {
                            tmpDirectoryInfoFoldersIn.Create();
                        }

                        if (!Operation.iniFolderMoveTo.Equals(string.Empty))
                        {
                            DirectoryInfo tmpDirectoryInfoFoldersMoveTo = new DirectoryInfo(Operation.iniFolderMoveTo);
                            if (!tmpDirectoryInfoFoldersMoveTo.Exists)
                            {
                                tmpDirectoryInfoFoldersMoveTo.Create();
                            }
                        }

                    }
                    catch
                    {
                        this.areFoldersAccessible = false;
                    }

                }

                // On success the component starts at once. On failure tryAccessFolders has already
                // shown the notice and scheduled the retry timer.
                this.tryAccessFolders();
                if (this.areFoldersAccessible)
                {
                    this.startComponentAfterFoldersAccessible();
                }
            }
            else if (msg.command.commandName.Equals("oneTimeTimerTick") && ((String)((object[])msg.data)[0]).Equals(DEFAULT_TIMER_NAME_RETRY_ACCESS_FOLDERS))
            {
                // Data carries the timer name at index 0 and the counter at index 1. For example,
                // if a failed check sets the counter to 3 and schedules timer 3, then another
                // failed check raises it to 4 and schedules timer 4, the tick carrying 3 no longer
                // matches and is ignored.
                if ((int)((object[])msg.data)[1] == this.curTimerCounterAbortRetryAccessFolder)
                {
                    this.tryAccessFolders();
                    // Starts the component only if it has never started. If it was already
                    // running, setting the flag back to true is enough for the polling loop to
                    // resume.
                    if (this.areFoldersAccessible && !Operation.isRunningFinished)
                    {
                        this.startComponentAfterFoldersAccessible();
                    }
                }
            }
            else if (msg.command.commandName.Equals("wmsTriggerOneReadCycle") && (wasViaSupportedMessageCommandVersion && wasAMessageHandlingRequest))
            {
               this.processTriggerOneReadCycle(msg);            
            }
            else if (wasARequest)
            {
              this.submitLog("Recieved unhandled request-message: " + msg.command.commandName);
            }
        }

 

        /// <summary>
        /// Called repeatedly by the base class's extra thread. Each call pauses, re-checks the
        /// folders and runs one read cycle.
        /// </summary>
        public override void extraThreadSingleWorkStepInInfiniteLoop()
        {
            // In trigger-only mode this loop reads nothing; reads happen only in
            // processTriggerOneReadCycle.
            if (Operation.iniTriggerProcessingOnlyByMessage)
            {
                return;
            }

            System.Threading.Thread.Sleep(Operation.iniSleepMSForNextReadCycle);

            // Polls only while folders are known to be accessible. If a check here fails,
            // tryAccessFolders clears the flag and starts the retry timer, and this loop stays
            // idle until a timer tick finds the folders again.
            if (Operation.isRunningFinished && !Operation.doSleep && this.areFoldersAccessible)
            {
                this.tryAccessFolders();
                if (this.areFoldersAccessible)
                {
                    this.runningOperation.readFiles();
                }
            }            
        }

        protected override void extraThreadCleanupWorkstep()
        {
        } 

        /// <summary>
        /// Runs on the message thread and reads once, synchronously, per trigger. It has no effect
        /// unless TriggerProcessingOnlyByMessage is true.
        /// </summary>
        private void processTriggerOneReadCycle(LIMessage msg)
        {
            if (!Operation.iniTriggerProcessingOnlyByMessage)
            {
                return;
            }

            try
            {
                // The message data must be an int. Only STATUS_OK (0) triggers a read; a non-int
                // payload throws and is logged as an error below.
                if ((int)msg.data == STATUS_OK)
                {
                    Boolean complete = false;
                    while (!complete)
                    {
                        // A trigger that arrives before the component started or while the folders
                        // are unreachable is logged and dropped, since that state is only updated on
                        // this thread; otherwise it waits in steps of the read-cycle interval while
                        // sleeping is on.
                        if (!Operation.isRunningFinished || !this.areFoldersAccessible)
                        {
                            this.submitLog("triggerOneReadCycle ignored, component not started or folders not accessible.");
                            complete = true;
                        }
                        else if (Operation.doSleep)
                        {
                            System.Threading.Thread.Sleep(Operation.iniSleepMSForNextReadCycle);
                        }
                        else
                        {
                            // If this check fails, the next pass of the loop sees the cleared
                            // flag, logs the ignore message and ends. So a trigger never waits for
                            // folders to reappear.
                            tryAccessFolders();
                            if (this.areFoldersAccessible)
                            {
                                this.runningOperation.readFiles();
                                complete = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.submitErrorLog("Unexpected error while processing triggerOneReadCycle: " + e.Message);
            }

        }

        /// <summary>
        /// Builds the operation for the configured mode. Any mode without its own case falls back
        /// to reading all files in no order.
        /// </summary>
        private void startComponentAfterFoldersAccessible()
        {
            switch (Operation.iniTransferMode)
            {
                case Operation.EnumOperationModes.READ_ALL_FILES_NO_ORDER:
                    this.runningOperation = new OperationReadAllFilesNoOrder();
                    break;
                 case Operation.EnumOperationModes.READ_HIGHEST_NUMBER:
                    this.runningOperation = new OperationReadHighestNumber();
                    break;
                case Operation.EnumOperationModes.READ_ALL_HIGHER_NUMBERS_ASCENDING:
                    this.runningOperation = new OperationReadAllHigherNumbersAscending();
                    break;
                case Operation.EnumOperationModes.READ_ALL_NUMBERS_ASCENDING:
                    this.runningOperation = new OperationReadAllNumbersAscending();
                    break;
                default: 
                    this.runningOperation = new OperationReadAllFilesNoOrder();
                    break;
            }
            // Stored statically so the Operation instances can use this component's instance name.
            Operation.componentName = getInternalName();
            // Preparation runs before isRunningFinished is set. Neither the polling loop nor the
            // trigger path calls readFiles until this call has returned.
            this.runningOperation.prepareOnRunningMessage();

            Operation.isRunningFinished = true;            
        }

        /// <summary>
        /// Both folders must exist: the input folder always, the move-to folder only when
        /// configured. An exception during the check counts as inaccessible.
        /// </summary>
        private void tryAccessFolders()
        {
            try
            {
                DirectoryInfo tmpDirectoryInfoFoldersIn = new DirectoryInfo(Operation.iniFolder);
                areFoldersAccessible = tmpDirectoryInfoFoldersIn.Exists;

                if (areFoldersAccessible && !Operation.iniFolderMoveTo.Equals(string.Empty))
                {
                    DirectoryInfo tmpDirectoryInfoFoldersMoveTo = new DirectoryInfo(Operation.iniFolderMoveTo);
                    areFoldersAccessible = tmpDirectoryInfoFoldersMoveTo.Exists;
                }

            }
            catch
            {
                this.areFoldersAccessible = false;
            }

            // Incremented after every check, success or failure, so any timer already pending
            // becomes stale.
            this.curTimerCounterAbortRetryAccessFolder++;
            if (this.areFoldersAccessible)
            {
                // On recovery the notice is cleared and a detailed log entry is written, but only
                // if the notice was shown. Repeated successful checks produce no further messages.
                if (this.isOsdDisplayed)
                {
                    this.clearOsd();
                    LIMainFrame.runningMain.submitMessage(new LIMessage(
                                                      getInternalName(),
                                                      new string[0],
                                                      new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)),
                                                      LIMessageKind.NORMAL,
                                                      "Parametrized folders in filetransfer ini file found."));
                    this.isOsdDisplayed = false;
                }
                              
             }
            else
            {
                // The notice and its log entry are sent only on the first failed check of an
                // outage. Every failed check still schedules a new retry timer below.
                if (!this.isOsdDisplayed)
                {
                    this.showOsd();
                    this.isOsdDisplayed = true;
                    LIMainFrame.runningMain.submitMessage(new LIMessage(
                                                      getInternalName(),
                                                      new string[0],
                                                      new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)),
                                                      LIMessageKind.NORMAL,
                                                      "Parametrized folders in filetransfer ini file not found."));
                }
            
                // Schedules the next check in 2000 ms. The tick carries the counter value that was
                // current when it was scheduled.
                LIStaticHelpers.startOneTimeTimer(this.getInternalName(), DEFAULT_SLEEPING_MS_FOR_SEARCH_ACCESSIBLE_FOLDER, DEFAULT_TIMER_NAME_RETRY_ACCESS_FOLDERS, this.curTimerCounterAbortRetryAccessFolder);

            }
        }


        /// <summary>
        /// An empty result means no move-to folder. tryAccessFolders then skips that folder, and
        /// the "running" handler does not create one. Non-empty paths get a trailing backslash.
        /// This helper never returns false.
        /// </summary>
        private Boolean iniReadingHelperFolderPathMoveTo(string iniSection, string iniName)
        {
             Operation.iniFolderMoveTo = LIStaticHelpers.getIniStringItem(LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), iniSection, iniName, string.Empty).Trim();

             if (!Operation.iniFolderMoveTo.Equals(string.Empty))
             {
                Operation.iniFolderMoveTo = LIStaticHelpers.ensureBackslash(Operation.iniFolderMoveTo);
             }
             return true;
        }
 
 
        /// <summary>
        /// Sends a "log" version 1.0 message with an empty recipient array through the main frame.
        /// </summary>
        private void submitLog(object data)
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), new string[0], new LIMessageCommand("log", new LIMessageCommandVersion(1, 0)), LIMessageKind.NORMAL, data));
        }

        private void showOsd()
        {
            // A duration of int.MaxValue keeps the notice up until clearOsd sends the same text
            // with a duration of 0.
            this.startOsd(osdDisplayText, int.MaxValue, OSD_STYLE_DEFAULT, OSD_PRIORITY_DEFAULT, OSD_DELAY_ALLOWED_DEFAULT, OSD_DUPLICATE_ALLOWED_DEFAULT, OSD_EXCLUSIV_DEFAULT);
        }



        private void clearOsd()
        {
            this.startOsd(osdDisplayText, 0, OSD_STYLE_DEFAULT, OSD_PRIORITY_DEFAULT, OSD_DELAY_ALLOWED_DEFAULT, OSD_DUPLICATE_ALLOWED_DEFAULT, OSD_EXCLUSIV_DEFAULT);   
        }

        private void startOsd(String text, int milliseconds, int style, int priority, bool delayAllowed, bool duplicateAllowed, bool exclusiv)
        {
            // Sends nothing when the text is blank or no OSD component is configured.
            if (text.Trim().Equals(string.Empty) || this.iniOSDComponent == null)
            {
                return;
            }

            // The OSD component reads this payload by position: the literal "text", then style,
            // duration, priority, the three flags, and finally the display text.
            Object[] tmpMessageMetadata = new Object[] { "text", style, milliseconds, priority, delayAllowed, duplicateAllowed, exclusiv, text };

            LIMessage tmpOsdStart = new LIMessage();
            tmpOsdStart.command.commandName = "osdDisplayMsg";
            tmpOsdStart.command.commandVersion = new LIMessageCommandVersion(1, 0);
            tmpOsdStart.data = tmpMessageMetadata;
            tmpOsdStart.kind = LIMessageKind.NORMAL;
            tmpOsdStart.sender = getInternalName();
            tmpOsdStart.recipients = new string[] { this.iniOSDComponent };
            LIMainFrame.runningMain.submitMessage(tmpOsdStart);
        }

        /// <summary>
        /// Same as submitLog, but uses the "log_error" command.
        /// </summary>
        private void submitErrorLog(object data)
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), new string[0], new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)), LIMessageKind.NORMAL, data));
        }
    }
}

/*
 * Starts a plug-in message host and then runs its routing loop. On first use, the singleton reads
 * the INI file that sits next to the executable in two rounds, around loading every component DLL
 * from the components folder. It then checks each component's language texts, INI data and
 * assertions, the listener port and the autostart registry value. Only if all of that passes does
 * it start the outbound and inbound network threads and the component threads. Main's thread then
 * runs workingMethod, which drains inQueue and hands each message either to local components or,
 * through externalMessagesOutboundQueue, to one sender object per remote host:port. Telegrams
 * received from other instances come back in through processReceivedInboundTelegram, which shares
 * syncRootProcessMessage with the loop so that only one path routes messages at a time.
 */
using LogistikInterface;
using System;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace LogistikInterfaceMainMain
{
    /// <summary>
    /// Singleton host derived from LIMainFrame. It owns the component registry and the message
    /// queues, and overrides the routing, submission and name-checking methods that the components
    /// call.
    /// </summary>
    public class LIMain : LIMainFrame
    {
        #region Constants

        private const int ATTACH_PARENT_PROCESS = -1;

        private const string COMPONENTS_SUBFOLDER_NAME = "components";
        private const string STARTUPINFO_TEXTFILE_FILENAME = "LogistikInterfaceStartupInfo.txt";
        private const string TRANSLATIONLIST_RESOURCE_LOCATION = "LogistikInterface.Resources.Translations.csv";

        /// <summary>
        /// Group names used to read the parts of a name matched by REGEX_COMPNAME_RULE.
        /// </summary>
        private const string REGEX_COMPNAME_GROUP_COMP = "comp";
        private const string REGEX_COMPNAME_GROUP_HOST = "host";
        private const string REGEX_COMPNAME_GROUP_PORT = "port";
        private const string REGEX_COMPNAME_RULE = "^(?'" + REGEX_COMPNAME_GROUP_COMP + "'[a-zA-Z_0-9]+)(@(?'" + REGEX_COMPNAME_GROUP_HOST + "'(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]*[a-zA-Z0-9])\\.)*([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]*[a-zA-Z0-9])):(?'" + REGEX_COMPNAME_GROUP_PORT + "'\\d+))?$";
        /// <summary>
        /// Component file names that may be GUI components in addition to the single master GUI
        /// component without causing a conflict.
        /// </summary>
        private const string DEBUG_EXTRA_SINGLE_GUI_COMPS = "TestDebugMessagesMainGui,LIUnitTest";

        //Constants used for error messages -> we are not allowed to use the standard LanguageProvider for their texts, therefore
        //they must be here:
        private const string ERROR_MSG_DEPENDENCY = "%1 Stellen Sie sicher, dass alle Verweis-Abhängigkeiten (externe DLLs, aktuellste ComponentFrame) erfüllt sind.";
        private const string ERROR_MSG_LANGINIT1 = "Schwerer Fehler: Initialisierung der Sprachauflösung hat nicht funktioniert.";
        private const string ERROR_MSG_DETAILLED_LOGGING_INIT1 = "Warning: Error loading the detailed logging flag from the main ini file. Detailled logging will be disabled.";
        //End Constants used for error messages

        #region INI section entries
        private const string INI_SECTION_GENERAL = "General";
        /// <summary>
        /// INI key holding a comma-separated list of component names that receive a copy of every
        /// routed message.
        /// </summary>
        private const string INI_GENERAL_LISTOFMSGCOPYCOMP = "CommaSeperatedListOfComponentsToGetAllMessagesInCopy";
        private const string INI_GENERAL_LANGUAGEKEY = "LanguageKey";
        private const string INI_GENERAL_MAINGUICOMPONENT = "MasterGuiComponent";
        private const string INI_GENERAL_ENABLEDDETAILEDLOGGING = "EnabledDetailedLoggingTrueOrFalse";
        private const string INI_GENERAL_AUTOSTART = "Autostart";
        private const string INI_GENERAL_DEBUG = "Debug";

        private const string INI_SECTION_EXTERNAL = "External";
        private const string INI_EXTERNAL_IS_EXTERNAL_LISTEN = "ListenForMessagesFromOtherInstances";
        private const string INI_EXTERNAL_IS_EXTERNAL_LISTEN_MANDATORY = "ShutdownIfListenNotPossible";
        private const string INI_EXTERNAL_EXTERNAL_LISTEN_PORT = "ListenPort";
        private const string INI_EXTERNAL_EXTERNAL_OWN_IP_ADDRESS = "OwnIpAddress";

        private const string INI_SECTION_OPTIONAL = "Optional";

        /// <summary>
        /// The three timeout keys each fall back to their default when the value is missing, not
        /// numeric or negative. Zero is accepted as given.
        /// </summary>
        private const string INI_OPTIONAL_MAX_MS_REMOTE_MSG_RCV = "MaxMsForSingleRemoteMessageReceival";
        private const int    INI_OPTIONAL_MAX_MS_REMOTE_MSG_RCV_DEFAULT = 900;

        private const string INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_REPLY = "MaxMsForSingleRemoteMessageSendingReply";
        private const int    INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_REPLY_DEFAULT = 400;

        private const string INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_CONNECT = "MaxMsForSingleRemoteMessageSendingConnect";
        private const int    INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_CONNECT_DEFAULT = 500;

        /// <summary>
        /// An empty TerminalID gives 0. Any other value must parse as a byte (0–255), or startup
        /// fails.
        /// </summary>
        private const string INI_OPTIONAL_TERMINAL_ID = "TerminalID";
        private const byte   INI_OPTIONAL_TERMINAL_ID_DEFAULT = 0;
        //End INI section entries

        //File info on loaded components
        private const string LOADEDCOMPINFO_MAIN_FILENAME = "LogistikInterface";
        private const string LOADEDCOMPINFO_MAIN_NAME = "LogistikInterfaceMain";
        private const string LOADEDCOMPINFO_COMPFRAME_FILENAME = "LogistikInterface";
        private const string LOADEDCOMPINFO_COMPFRAME_NAME = "LogistikInterfaceComponentFrame";
        /// <summary>
        /// Each loadedComponentsInformation row is a string array of this length. The indices below
        /// name its columns, in the same order as LOADEDCOMPINFO_HEADLINE.
        /// </summary>
        private const int LOADEDCOMPINFO_ARR_LENGTH = 8;
        private const int LOADEDCOMPINFO_FILENAME = 0;
        private const int LOADEDCOMPINFO_REALNAME = 1;
        private const int LOADEDCOMPINFO_REALVERSION = 2;
        private const int LOADEDCOMPINFO_ASSEMBLYVERSION = 3;
        private const int LOADEDCOMPINFO_KIND = 4;
        private const int LOADEDCOMPINFO_INISUCCESS = 5;
        private const int LOADEDCOMPINFO_LANGUAGESUCCESS = 6;
        private const int LOADEDCOMPINFO_EXTRATHREADSTARTED = 7;
        //End File info on loaded components
        private const string LOADEDCOMPINFO_HEADLINE = "Filename;Realname;Version;" +
                                                     "AssemblyVersion;Kind;IniSuccess;LangSuccess;ExtraThreadStarted";

        /// <summary>
        /// Path under HKEY_CURRENT_USER of the per-user Run key that autostart is written to.
        /// </summary>
        private const string REGISTRY_AUTOSTART_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        /// <summary>
        /// Name of the value written under the Run key. Its data is the entry assembly's path.
        /// </summary>
        private const string REGISTRY_AUTOSTART_APP_NAME = "MELVAZA";

        /// <summary>
        /// Put into LIMainTcpIp.externalListeningPort before the port is parsed, so a failed parse
        /// leaves this marker in place.
        /// </summary>
        private const int INBOUND_EXTERNAL_PASSING_PORT_NOT_SPECIFIED = -1;

        //Outbound failure info (failed Message tranformed)
        public const string OUTBOUND_FAILURE_INFO_MSG_NAME = "tcpIpMelvaZaFrameworkSendProblemReport";
        public const int OUTBOUND_FAILURE_INFO_MSG_OTHER_ERROR = 199;
        //End Outbound failure info (failed Message tranformed)
        private const string ASSERTION_WILDCARD_COMPONENT_NAMES = "TestDebugMessagesMainGui,LIUnitTest";
        #endregion

        /// <summary>
        /// Created on first access of Instance, which runs the whole startup inside the
        /// constructor.
        /// </summary>
        private static LIMain instance;

        //fields
        private volatile bool isWorkingMethodAlreadyRunning;

        /// <summary>
        /// Maps a component's DLL file name without ".dll" to its LIComponent instance. Accesses
        /// lock on the table itself.
        /// </summary>
        private Hashtable registeredComponents;
        /// <summary>
        /// Holds the LIMessage objects submitted for routing. It is locked on itself; submitters
        /// pulse it and workingMethod waits on it.
        /// </summary>
        private Queue inQueue;
        /// <summary>
        /// Holds object[] {"host:port", LIMessage} pairs, which the outbound thread drains and
        /// hands to per-endpoint senders.
        /// </summary>
        private Queue externalMessagesOutboundQueue;
        /// <summary>
        /// Maps a component name to its eight-column info row, which is written to the startup
        /// file.
        /// </summary>
        private Hashtable loadedComponentsInformation;
        /// <summary>
        /// Extra lines (failed assertions, autostart errors) that are appended after the component
        /// table in the startup file.
        /// </summary>
        private string startupLogFileFurtherText;

        /// <summary>
        /// True from the start of the constructor until every startup check has passed, and set
        /// again if startup throws. While it is true, workingMethod and both network threads return
        /// at once.
        /// </summary>
        private volatile bool wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop;
        /// <summary>
        /// Set by workingMethod once an exit message has been delivered. The outbound thread checks
        /// it to leave its loop.
        /// </summary>
        public volatile bool wasExitReceivedExitAllThreads;

        /// <summary>
        /// Null when the INI list is empty, otherwise trimmed names that have each passed
        /// isComponentNameValid.
        /// </summary>
        private string[] messageCopyComponents;
        /// <summary>
        /// Set during plug-in loading to the one GUI component found, and stays empty until then.
        /// </summary>
        private string masterGuiComponentName;
        private bool isAutostart;
        private bool isExternalListening;
        internal volatile bool isExternalListeningMandatory;
        /// <summary>
        /// Left unset when the INI value is empty. When set, it is either an IP literal or a host
        /// name that DNS resolved at startup.
        /// </summary>
        public string ownIp;
        private bool isDetailedLoggingEnabled;
        private bool isDebug;
        
        /// <summary>
        /// Maps "host:port" strings to LIMainTcpIpSender objects. They are created lazily by the
        /// outbound thread and told to exit by workingMethod on exit.
        /// </summary>
        private Hashtable senderInstances;
        /// <summary>
        /// Shared by workingMethod and processReceivedInboundTelegram, so local and
        /// network-received messages are never routed at the same time.
        /// </summary>
        private object syncRootProcessMessage;
        #endregion //fields

        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize,
            ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags,
            StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

        [DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
        private static extern bool AttachConsole(int dwProcessId);

        #region Constructors
        /// <summary>
        /// Lazily runs the private constructor. Main's call therefore reaches workingMethod only
        /// after startup has either finished or given up.
        /// </summary>
        private static LIMain Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LIMain();
                }
                return instance;
            }
        }

        /// <summary>
        /// The start-up: collections, texts, INI, splash, components (texts, INI, assertions),
        /// listener port, autostart value, threads, startup file, "running" to every component.
        /// A failure has shown its message; it sets wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop
        /// so workingMethod returns at once.
        /// </summary>
        private LIMain()
        {
            // Collections are created first so that the finally block can always write the startup
            // file, even after an early return.
            registeredComponents = new Hashtable();
            inQueue = new Queue();
            externalMessagesOutboundQueue = new Queue();
            loadedComponentsInformation = new Hashtable();
            senderInstances = new Hashtable();
            syncRootProcessMessage = new object();
            startupLogFileFurtherText = string.Empty;
            // The working directory is set to the application folder so that relative paths used
            // by components resolve there.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Pre-seeds rows for the main assembly and the frame assembly. The assembly version
            // fills both version columns, and the three success columns stay empty.
            loadedComponentsInformation.Add(LOADEDCOMPINFO_MAIN_NAME, new string[] { LOADEDCOMPINFO_MAIN_FILENAME, LOADEDCOMPINFO_MAIN_NAME,
                Assembly.GetExecutingAssembly().GetName().Version.ToString(), Assembly.GetExecutingAssembly().GetName().Version.ToString(), "Main", "", "", "" });
            loadedComponentsInformation.Add(LOADEDCOMPINFO_COMPFRAME_NAME, new string[] { LOADEDCOMPINFO_COMPFRAME_FILENAME, LOADEDCOMPINFO_COMPFRAME_NAME,
                typeof(LIMainFrame).Assembly.GetName().Version.ToString(), typeof(LIMainFrame).Assembly.GetName().Version.ToString(), "ComponentFrame", "", "", "" });

            // Starts pessimistic, so any early return below leaves the routing loop disabled.
            wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop = true;
            try
            {
                // The handler is attached before the first INI round sets the language key, so a
                // LanguageChanged raised by that call already loads the texts.
                initializeLanguageChangedEvent();
                if (!readLIMainIniFileFirstRoundIsSuccess())
                {
                    return;
                }
                // The splash screen is shown only after the language is known, so its status texts
                // can be translated.
                SplashScreen.ShowSplashScreen(true);
                try
                {
                    // On failure the loader has already shown its message and rethrown, so
                    // returning here is enough.
                    loadAllPluginComponents();
                }
                catch
                {
                    return; //its message was shown
                }
                // The master GUI name found while loading is passed in, so the INI value can be
                // checked against it.
                if (!readLIMainIniFileSecondRoundIsSuccess(masterGuiComponentName))
                {
                    return;
                }

                // Each registered component loads its texts and then processes its INI section.
                // The first failure of either stops startup, and the outcome is recorded in the
                // component's info row.
                foreach (string comp in getBroadcastRecipientArray())
                {
                    LIComponent component = (LIComponent)registeredComponents[comp];
                    string[] compInfo = (string[])loadedComponentsInformation[comp];
                    bool isSuccess;
                    try
                    {
                        isSuccess = component.loadLanguageTexts();
                    }
                    catch
                    {
                        isSuccess = false;
                    }
                    compInfo[LOADEDCOMPINFO_LANGUAGESUCCESS] = isSuccess.ToString();
                    if (!isSuccess)
                    {
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "LanguageLoadError") + comp,
                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    try
                    {
                        // A component that returns false is expected to have shown its own
                        // message. An exception gets a generic message here.
                        isSuccess = component.processIniFileAndVerifyAllData();
                    }
                    catch (Exception exc)
                    {
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "UndefinedError") + exc.Message,
                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        isSuccess = false;
                    }
                    compInfo[LOADEDCOMPINFO_INISUCCESS] = isSuccess.ToString();
                    if (!isSuccess)
                    {
                        return; //the component has shown its message
                    }
                }

                //Every local target of an assertion must service the command
                ArrayList wildcardComponents = new ArrayList(ASSERTION_WILDCARD_COMPONENT_NAMES.Split(','));
                // For each assertion, the target must be registered and must list the asserted
                // command among its serviced commands. A null list counts as empty. For example,
                // if A asserts command X on B and B does not service X, the text gets %1=A, %2=X
                // and %3=B, is logged and shown, and startup stops. External targets and the
                // wildcard names are not checked.
                foreach (string comp in getBroadcastRecipientArray())
                {
                    IxreTecerviceAssertion[] assertions = ((LIComponent)registeredComponents[comp]).getAssertionList();
                    foreach (IxreTecerviceAssertion assertion in assertions ?? new IxreTecerviceAssertion[0])
                    {
                        string target = assertion.getComponentName();
                        if (wildcardComponents.Contains(target) || isComponentNameExternal(target))
                        {
                            continue;
                        }
                        LIComponent targetComponent = registeredComponents.ContainsKey(target) ? (LIComponent)registeredComponents[target] : null;
                        if (targetComponent == null || Array.IndexOf(targetComponent.getRequestMessageCommandsServiced() ?? new LIMessageCommand[0], assertion.getCommand()) < 0)
                        {
                            string text = LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "AssertionNotServiced").Replace("%1", comp)
                                .Replace("%2", assertion.getCommand().ToString()).Replace("%3", target);
                            startupLogFileFurtherText += text + Environment.NewLine;
                            LIStaticHelpers.showPlainMsgBox(text, LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                }

                // The port is checked only when listening is both enabled and mandatory. When it
                // is not mandatory, startup continues even if the port is already taken.
                if (isExternalListening && isExternalListeningMandatory && !checkListenerPortAvailable())
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "PortNotAvailableError").Replace("%1", LIMainTcpIp.externalListeningPort.ToString()),
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                try
                {
                    // The registry is written only when its state differs from the INI value. A
                    // registry error is noted in the startup file and does not stop startup.
                    if (isAutostart != isAutoStartSetInRegistry(REGISTRY_AUTOSTART_APP_NAME))
                    {
                        setOrUnsetRegistryAutoStart(REGISTRY_AUTOSTART_PATH, REGISTRY_AUTOSTART_APP_NAME, isAutostart);
                    }
                }
                catch (Exception exc)
                {
                    startupLogFileFurtherText += "Autostart: " + exc.Message + Environment.NewLine;
                }

                // Cleared before the threads start, because both network thread methods return at
                // once while it is still set.
                wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop = false;
                // The two network threads get the application culture. The inbound one returns
                // immediately unless listening is enabled.
                new Thread(workingMethodOutboundExternalPassing) { CurrentCulture = LIStaticHelpers.culture }.Start();
                new Thread(workingMethodInboundExternalPassing) { CurrentCulture = LIStaticHelpers.culture }.Start();
                // Extra-thread components are started first and the return value of each is
                // recorded. GUI threads are started in a second pass afterwards.
                foreach (string comp in getBroadcastRecipientArray())
                {
                    if (registeredComponents[comp] is LIComponentExtraThread)
                    {
                        ((string[])loadedComponentsInformation[comp])[LOADEDCOMPINFO_EXTRATHREADSTARTED] =
                            ((LIComponentExtraThread)registeredComponents[comp]).startExtraThread().ToString();
                    }
                }
                foreach (string comp in getBroadcastRecipientArray())
                {
                    if (registeredComponents[comp] is LIComponentSingleGui)
                    {
                        ((LIComponentSingleGui)registeredComponents[comp]).startGuiThread();
                    }
                }
            }
            catch (Exception exc)
            {
                wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop = true;
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "UndefinedError") + exc.Message,
                    LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, so the
                // startup file always records how far loading got.
                writeLoadedPluginFullList();
                SplashScreen.CloseForm(true);
            }
            // Reached only when startup completed. The "running" broadcast waits in inQueue until
            // Main calls workingMethod.
            submitMessage(new LIMessage("main_F0E54FF3", getBroadcastRecipientArray(), "running",
                new LIMessageCommandVersion(1, 0), LIMessageKind.Information, null));
        }

        /// <summary>
        /// STAThread gives Main's thread a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Instance.workingMethod();
            }
            catch (System.MissingMethodException exc)
            {
                // The message uses the fixed constant text, because language texts may not be
                // usable after a dependency failure. Other exceptions are not caught here.
                LIStaticHelpers.showPlainMsgBox(ERROR_MSG_DEPENDENCY.Replace("%1", exc.Message), "Jalralia Logistik-Interface",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion //Constructors

        #region Offset Methods

        #region Language
        private void initializeLanguageChangedEvent()
        {
            LIDisplayLanguage.Instance.LanguageChanged += new LIDisplayLanguage.LanguageChangedEventHandler(LIDisplayLanguageChanged);
        }
        /// <summary>
        /// Reloads the main texts from the embedded CSV resource and then every registered
        /// component's texts. Each failure only shows a warning. During the first INI round no
        /// components are registered yet, so only the main texts load.
        /// </summary>
        private void LIDisplayLanguageChanged(object sender, LIDisplayLanguage.LanguageChangedEventArgs args)
        {
            //Main texts
            try
            {
                LIDisplayLanguage.Instance.provideTextsForComponent("main_F0E54FF3", Assembly.GetExecutingAssembly().GetManifestResourceStream(TRANSLATIONLIST_RESOURCE_LOCATION));
            }
            catch
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "LanguageLoadError") + "main_F0E54FF3",
                    LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            //Other components' texts
            bool isSuccessLoadLanguage;
            foreach (string comp in registeredComponents.Keys)
            {
                try
                {
                    isSuccessLoadLanguage = ((LIComponent)registeredComponents[comp]).loadLanguageTexts();
                }
                catch
                {
                    isSuccessLoadLanguage = false;
                }
                if (!isSuccessLoadLanguage)
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "LanguageLoadError") + comp,
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion //Language

        #region INI reading and registry setting
        private static string getIniFilePath()
        {
            FileInfo fileInfo;
            return getIniFilePath(out fileInfo);
        }

        /// <summary>
        /// Swaps the entry assembly's extension for ".ini"; for example, "C:\App\Host.exe" gives
        /// "C:\App\Host.ini". The entry assembly is used, not the executing one.
        /// </summary>
        private static string getIniFilePath(out FileInfo fileInfo)
        {
            string iniFilePath = Assembly.GetEntryAssembly().Location;
            fileInfo = new FileInfo(iniFilePath);
            return iniFilePath.Substring(0, iniFilePath.Length - fileInfo.Extension.Length) + ".ini";
        }

        private void writeLoadedPluginFullList()
        {
            // Writes nothing when the file name constant is empty.
            if (STARTUPINFO_TEXTFILE_FILENAME.Equals(string.Empty))
            {
                return;
            }
            try
            {
                string line;
                ArrayList dataArrayListForSorting = new ArrayList(10);
                StreamWriter streamWriter;

                //prepare data
                foreach (string[] entry in loadedComponentsInformation.Values)
                {
                    line = string.Empty;
                    for (int i = 0; i < LOADEDCOMPINFO_ARR_LENGTH; i++)
                    {
                        line += entry[i] + ";";
                    }
                    dataArrayListForSorting.Add(line);
                }
                //sort                
                dataArrayListForSorting.Sort();

                //write data
                using (streamWriter = new StreamWriter(LIStaticHelpers.ensureBackslash(AppDomain.CurrentDomain.BaseDirectory) + STARTUPINFO_TEXTFILE_FILENAME))
                {

                    //time
                    streamWriter.WriteLine(DateTime.Now.ToString());
                    streamWriter.WriteLine(""); //leave a free line

                    //due to standardization of language, a key indicator line is included
                    streamWriter.WriteLine(LOADEDCOMPINFO_HEADLINE);
                    foreach (object lineObj in dataArrayListForSorting)
                    {
                        streamWriter.WriteLine(lineObj.ToString());
                    }
                    //further info (added previously)
                    streamWriter.Write(startupLogFileFurtherText);
                    streamWriter.WriteLine();

                    //close file
                    streamWriter.Flush();
                    streamWriter.Close();
                }

            }
            catch
            {
                //file could not be written!
            }//nop, ignore
        }
        
        /// <summary>
        /// First INI round, before any component exists. It uses fixed constant texts for errors
        /// and sets the language key, which defaults to "DE". Only a language failure aborts
        /// startup.
        /// </summary>
        private bool readLIMainIniFileFirstRoundIsSuccess()
        {
            string iniFilePath;

            //Language
            try
            {
                iniFilePath = getIniFilePath();
                LIDisplayLanguage.Instance.setLanguageKey(LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_GENERAL,
                    INI_GENERAL_LANGUAGEKEY, "DE", 16));
            }
            catch (Exception exc)
            {
                //critical failure, can't throw to have a nice language dependent error -> message only.
                LIStaticHelpers.showPlainMsgBox(ERROR_MSG_LANGINIT1 + " " + exc.Message, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            //detailled logging
            try
            {
                // Only "true" or "false" are accepted, after trimming and ignoring case. Anything
                // else, including a missing key, shows a warning, disables detailed logging and
                // returns success. That return skips the Debug read below, so isDebug keeps its
                // default of false.
                string val = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_GENERAL, INI_GENERAL_ENABLEDDETAILEDLOGGING, "", 34);
                val = val.Trim().ToLower();
                if (val.Equals("true"))
                {
                    isDetailedLoggingEnabled = true;
                }
                else if (val.Equals("false"))
                {
                    isDetailedLoggingEnabled = false;
                }
                else { throw new Exception(""); }
                
            }
            catch (Exception exc)
            {
                //No critical failure, can't throw to have a nice language dependent error -> message only.
                LIStaticHelpers.showPlainMsgBox(ERROR_MSG_DETAILLED_LOGGING_INIT1 + " " + exc.Message, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                isDetailedLoggingEnabled = false;
                return true;
            }
            try
            {
                // Only "true" enables Debug. Any other value or an error leaves it off without a
                // message.
                string val = LIStaticHelpers.getIniStringItem(iniFilePath, 
                    INI_SECTION_GENERAL, INI_GENERAL_DEBUG, "");
                val = val.Trim().ToLower();
                this.isDebug = val.Equals("true");
            }
            catch
            {
                this.isDebug = false;
            }
            return true;
        }

        /// <summary>
        /// Second INI round, run after the components are loaded. A failed check shows a message
        /// and returns false. Exceptions after the first try block are not caught here and reach
        /// the constructor's catch.
        /// </summary>
        private bool readLIMainIniFileSecondRoundIsSuccess(string nameOfFoundMasterGuiComponent)
        {
            string iniFilePath;
            string iniVal;
            try
            {
                iniFilePath = getIniFilePath();

                //Read all values from INI-file:

                //Message copies
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_GENERAL, INI_GENERAL_LISTOFMSGCOPYCOMP, "", 1024);
                if (iniVal.Equals(string.Empty))
                {
                    this.messageCopyComponents = null;
                }
                else
                {
                    this.messageCopyComponents = iniVal.Split(',');

                    //But first check if all entries are valid and clean them:
                    for (int i = 0; i < this.messageCopyComponents.Length; i++)
                    {
                        this.messageCopyComponents[i] = this.messageCopyComponents[i].Trim();
                        if (!this.isComponentNameValid(this.messageCopyComponents[i]))
                        {
                            LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "IniFileContainsInvalidComponentNames"),
                                LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "UndefinedError") + exc.Message,
                                                LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            //Gui component

            iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_GENERAL, INI_GENERAL_MAINGUICOMPONENT, "", 256);
            //Defined in ini and auto -> SUCCESS
            if (iniVal.Equals("auto")) { /*literally nothing*/ }
            else
            {
                if (iniVal.Equals(string.Empty))
                {   //not defined in ini and auto not defined -> if NOT found -> FAIL
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "NoMasterGuiComponentDefined") + nameOfFoundMasterGuiComponent,
                                                LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else
                {   //defined in ini and not auto; if it mismatches the real master -> FAIL
                    if (!iniVal.Trim().Equals(nameOfFoundMasterGuiComponent))
                    {
                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "DefinedMasterGuiComponentIsInvalid"),
                                                    LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }

            //Boolean values
            //Autostart
            iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_GENERAL, INI_GENERAL_AUTOSTART,
                "", 256);
            // Autostart has no default: a missing value fails just like a wrong one.
            if (iniVal.Trim().ToLower().Equals("true"))
            {
                isAutostart = true;
            }
            else if (iniVal.Trim().ToLower().Equals("false"))
            {
                isAutostart = false;
            }
            else
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_GENERAL_AUTOSTART) + ": " + iniVal.Trim().ToLower(),
                                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            // Listening for external messages
            iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_EXTERNAL, INI_EXTERNAL_IS_EXTERNAL_LISTEN,
                "", 256);
            // When listening is on, the port must parse as an int, and the mandatory flag may be
            // empty, "false" or "true". When listening is "false", neither key is read and
            // LIMainTcpIp keeps its own port value.
            if (iniVal.Trim().ToLower().Equals("true"))
            {
                isExternalListening = true;
                // read port
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_EXTERNAL, INI_EXTERNAL_EXTERNAL_LISTEN_PORT,
                                            "", 256);
                try
                {
                    LogistikInterfaceMainMain.LIMainTcpIp.externalListeningPort = INBOUND_EXTERNAL_PASSING_PORT_NOT_SPECIFIED;
                    LogistikInterfaceMainMain.LIMainTcpIp.externalListeningPort = int.Parse(iniVal.Trim());
                }
                catch
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_EXTERNAL_EXTERNAL_LISTEN_PORT),
                                                    LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }

                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_EXTERNAL, INI_EXTERNAL_IS_EXTERNAL_LISTEN_MANDATORY,
                                            "", 256).Trim().ToLower();
                if (string.Empty.Equals(iniVal) || iniVal.Equals("false"))
                {
                    isExternalListeningMandatory = false;
                }
                else if (iniVal.Equals("true"))
                {
                    isExternalListeningMandatory = true;
                }
                else
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_EXTERNAL_IS_EXTERNAL_LISTEN_MANDATORY),
                                                    LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }

            }
            else if (iniVal.Trim().ToLower().Equals("false"))
            {
                isExternalListening = false;
                //port can be ignored!
            }
            else //wrong value for ini key
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_EXTERNAL_IS_EXTERNAL_LISTEN) + ": " + iniVal.Trim().ToLower(),
                                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_EXTERNAL, INI_EXTERNAL_EXTERNAL_OWN_IP_ADDRESS,
                                        "", 256);
            try
            {
                // A non-empty value is trimmed and kept. If it is not an IP literal,
                // Dns.GetHostEntry must resolve it, and a resolution failure fails startup.
                if (!string.Empty.Equals(iniVal))
                {
                    ownIp = iniVal.Trim();
                    IPAddress tmpIpAdr;
                    if(!IPAddress.TryParse(ownIp, out tmpIpAdr))
                    {
                        Dns.GetHostEntry(ownIp);
                    }
                    
                }
            }
            catch
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_EXTERNAL_EXTERNAL_OWN_IP_ADDRESS),
                                                LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            //OPTIONAL

            try
            {
                // Missing, non-numeric and negative values all throw into the catch, which applies
                // the 900 ms default; for example, "-5" gives 900.
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_OPTIONAL, INI_OPTIONAL_MAX_MS_REMOTE_MSG_RCV,
                                            "", 256);
                if (iniVal.Trim().Equals(string.Empty))
                {
                    throw new Exception();
                }
                LIMainTcpIp.externalListeningMaxMsMsgReceive = INI_OPTIONAL_MAX_MS_REMOTE_MSG_RCV_DEFAULT;
                LIMainTcpIp.externalListeningMaxMsMsgReceive = int.Parse(iniVal.Trim());
                if (LIMainTcpIp.externalListeningMaxMsMsgReceive < 0)
                {
                    throw new Exception();
                }

            }
            catch
            {
                LIMainTcpIp.externalListeningMaxMsMsgReceive = INI_OPTIONAL_MAX_MS_REMOTE_MSG_RCV_DEFAULT;
            }

            try
            {
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_OPTIONAL, INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_REPLY,
                                                            "", 256);
                if (iniVal.Trim().Equals(string.Empty))
                {
                    throw new Exception();
                }
                LIMainTcpIp.externalListeningMaxMsMsgSendReply = INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_REPLY_DEFAULT;
                LIMainTcpIp.externalListeningMaxMsMsgSendReply = int.Parse(iniVal.Trim());
                if (LIMainTcpIp.externalListeningMaxMsMsgSendReply < 0)
                {
                    throw new Exception();
                }

            }
            catch
            {
                LIMainTcpIp.externalListeningMaxMsMsgSendReply = INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_REPLY_DEFAULT;
            }

            try
            {
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_OPTIONAL, INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_CONNECT,
                                                            "", 256);
                if (iniVal.Trim().Equals(string.Empty))
                {
                    throw new Exception();
                }
                LIMainTcpIp.externalListeningMaxMsMsgSendConnect = INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_CONNECT_DEFAULT;
                LIMainTcpIp.externalListeningMaxMsMsgSendConnect = int.Parse(iniVal.Trim());
                if (LIMainTcpIp.externalListeningMaxMsMsgSendConnect < 0)
                {
                    throw new Exception();
                }

            }
            catch
            {
                LIMainTcpIp.externalListeningMaxMsMsgSendConnect = INI_OPTIONAL_MAX_MS_REMOTE_MSG_SND_CONNECT_DEFAULT;
            }
            //Terminal ID:
            try
            {
                iniVal = LIStaticHelpers.getIniStringItem(iniFilePath, INI_SECTION_OPTIONAL, INI_OPTIONAL_TERMINAL_ID,
                                                            "", 256).Trim();
                
                // An empty value gives 0. "300" or "abc" makes byte.Parse throw, which fails
                // startup.
                LIMessage.TerminalId = (iniVal.Equals(string.Empty)) ? INI_OPTIONAL_TERMINAL_ID_DEFAULT : byte.Parse(iniVal.Trim());
            }
            catch
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ErrorWrongValueInMainIniFor").Replace("%1", INI_OPTIONAL_TERMINAL_ID) + ": " + iniVal.Trim().ToLower(),
                                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Returns false if any active TCP listener on the machine uses the configured port number,
        /// whatever its address. It runs before this process starts listening, so its own listener
        /// is not counted.
        /// </summary>
        private bool checkListenerPortAvailable()
        {
            IPEndPoint[] iPEndPoints = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            foreach (IPEndPoint point in iPEndPoints)
            {
                if (point.Port == LIMainTcpIp.externalListeningPort)
                {
                    return false;
                }
            }
            return true;
        }
       

        #endregion //INI reading and registry setting

        /// <summary>
        /// This method is critical: Is works with inheriated types so as long as only names and assembly info (not logic)
        /// are afterwards provided, every component can assume the roles of Jalralias LogistikInterface components.
        /// </summary>
        private void loadAllPluginComponents()
        {
            // Stored in the shared helper so components can locate their files. A trailing
            // backslash is ensured.
            LIStaticHelpers.componentsFolder = LIStaticHelpers.ensureBackslash(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, 
                                                COMPONENTS_SUBFOLDER_NAME));

            object[] cParamArray;
            // Every *.dll in the components folder is inspected. Any exception shows a message and
            // is rethrown, which stops loading; components registered before that stay registered.
            string[] dllFileNames = Directory.GetFiles(LIStaticHelpers.componentsFolder, "*.dll");
            masterGuiComponentName = string.Empty; //Before loading: empty
            bool found;
            string tmpString;
            Assembly compAss;
            foreach (string dllFileName in dllFileNames)
            {
                found = false;
                try
                {
                    compAss = Assembly.LoadFile(dllFileName);
                    //Load all types and check if they use the LIComponent base class
                    foreach (Type type in compAss.GetTypes())
                    {
                        //available priorities: LIComponentExtraThread, LIComponentSingle, LIComponentSingleGui
                        if (type.IsClass && !type.IsNotPublic && ( 
                            type.IsSubclassOf(typeof(LIComponent)) || 
                            type.IsSubclassOf(typeof(LIComponentSingleGui)) ||
                            type.IsSubclassOf(typeof(LIComponentExtraThread))))
                        {
                            // found limits each DLL to one component: the first qualifying public
                            // class. Later qualifying types in the same DLL are skipped.
                            if (!found)
                            {
                                //Trim filename: Cut ".dll":
                                tmpString = Path.GetFileName(dllFileName);
                                // The component's key is the DLL file name without its extension,
                                // not the type name; for example, "Scanner.dll" registers as
                                // "Scanner".
                                tmpString = tmpString.Substring(0, tmpString.Length - ".dll".Length);

                                SplashScreen.SetStatus(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3",
                                    "SplashInitialize").Replace("%1", tmpString));
                                // These names are reserved for the host and frame, which use them
                                // as sender names.
                                if (tmpString.Equals("main_F0E54FF3") || tmpString.Equals("compframe_34BAFDE2"))
                                {
                                    throw new Exception("Error: Component's name equalled that of an internal component. Abort.");
                                }
                                // The key must be a plain local name, so "My-Comp.dll" is refused
                                // because a hyphen is not allowed.
                                if (!isComponentNameLocal(tmpString))
                                {
                                    throw new Exception("Error: Component's name in invalid format (" + tmpString + "). Abort.");
                                }

                                // Only one GUI component may be loaded, apart from the debug and
                                // test components named in DEBUG_EXTRA_SINGLE_GUI_COMPS. A
                                // second one stops startup.
                                if (type.IsSubclassOf(typeof(LIComponentSingleGui)) &&
                                    !new ArrayList(DEBUG_EXTRA_SINGLE_GUI_COMPS.Split(',')).Contains(tmpString))
                                {
                                    
                                    // The first GUI component outside the exempt list becomes the
                                    // master, and a second one aborts loading.
                                    if (masterGuiComponentName.Equals(string.Empty))
                                    {
                                        masterGuiComponentName = tmpString;
                                    }
                                    else
                                    {
                                        //Conflict found: Multiple gui components found.
                                        LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3",
                                            "MultipleGuiComponentsFound"),
                                            LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                        throw new Exception("Error: Multiple Gui components. Abort.");
                                    }
                                }

                                //Only the names's array can be created here, the information will be filled up later:
                                loadedComponentsInformation.Add(tmpString, new string[LOADEDCOMPINFO_ARR_LENGTH]);
                                ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_FILENAME] = tmpString;

                                //Kind of component
                                if (type.IsSubclassOf(typeof(LIComponentExtraThread)))
                                {
                                    ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_KIND] = "ExtraThread";
                                }
                                else if (type.IsSubclassOf(typeof(LIComponentSingleGui)))
                                {
                                    ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_KIND] = "GuiForm";
                                }
                                else
                                {
                                    ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_KIND] = "Single";
                                }
                                

                                // Each component type must have a constructor taking a single
                                // string, which receives the file-name key.
                                cParamArray = new object[] { tmpString };
                                LIComponent newComponent = (LIComponent)Activator.CreateInstance(type, cParamArray);
                                lock (registeredComponents)
                                {
                                    registeredComponents.Add(tmpString, newComponent);
                                }

                                ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_REALNAME] = newComponent.getComponentName() == null ? "" : newComponent.getComponentName();
                                ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_REALVERSION] = newComponent.getComponentVersion() == null ? "" : newComponent.getComponentVersion();
                                ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_ASSEMBLYVERSION] = compAss.GetName().Version.ToString();

                                // tmpString now holds the name the component reports. A component
                                // reporting the one name checked here is refused.
                                tmpString = ((string[])loadedComponentsInformation[tmpString])[LOADEDCOMPINFO_REALNAME];
                                if (tmpString == "OpcInterface") {
                                    throw new Exception("Error: The component (" + tmpString + ") is no longer supported since 2.34 for licensing reasons. Abort.");
                                }
                                found = true;
                            }
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                    // Each catch shows a message suited to the failure and rethrows. The
                    // constructor then returns without a further message.
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "BadImageFormatError").Replace("%1",dllFileName),
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    throw;
                }
                catch (System.Reflection.ReflectionTypeLoadException exc)
                {
                    // Only the first loader exception is shown.
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "ReflectionTypeLoadError") + exc.LoaderExceptions[0]?.ToString(), 
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    throw;
                }
                catch (Exception exc)
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "UndefinedError") + exc.ToString(),
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    throw;
                }
            
            }

            //Furthermore: Are all requirements met?
            //Was there at least one gui Component
            if (string.Empty.Equals(masterGuiComponentName))
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "NoGuiComponentFound"),
                        LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                throw new System.Exception();
            }
        }

        #region Message working Methods

        /// <summary>
        /// Routing loop on Main's thread. It returns at once if startup was cancelled and returns
        /// for good after delivering an exit message.
        /// </summary>
        public override void workingMethod()
        {
            //Important: The queue must NEVER be overcharged - therefore it must be guaranteed
            //that all messages are read.

            if (isWorkingMethodAlreadyRunning)
            {
                return;
            }
            isWorkingMethodAlreadyRunning = true;

            //Change working directory: 

            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            while (true)
            {
                if (this.wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop)
                {
                    return;
                }

                //Blocking waiting when queue empty; stop waiting when data available
                object[] readInQueue;

                // Waits until at least one message is queued, then takes the whole batch and
                // clears the queue. Submitters are therefore not blocked while messages are
                // delivered.
                lock (inQueue)
                {
                    while (inQueue.Count == 0)
                    {
                        Monitor.Wait(inQueue);
                    }
                    readInQueue = inQueue.ToArray();
                    inQueue.Clear();
                }
                foreach (LIMessage dequeued in readInQueue)
                {
                    //Mark the recipient of the Message
                    if (dequeued.isExitMessage())
                    {
                        dequeued.recipients = this.getBroadcastRecipientArray();
                        dequeued.ccRecipients = new string[0];
                    }
                    else if (this.messageCopyComponents == null)
                    {
                        dequeued.ccRecipients = new string[0];
                    }
                    else
                    {
                        dequeued.ccRecipients = (string[])this.messageCopyComponents.Clone();
                    }

                    //Send message to right component

                    Queue doneList = new Queue(10);
                    Queue doneRemotePortList = new Queue(10); //For remote components

                    // The lock is held while one message is delivered, so this loop and
                    // processReceivedInboundTelegram never route at the same time.
                    lock (syncRootProcessMessage) //Only one thread at a time is allowed process messages, otherwise SYNC-Bugs can appear
                    {
                        // Detailed-log messages are dropped while detailed logging is off. The
                        // exit check below still runs for every message.
                        if (!(dequeued.command.commandName.Equals("log_detailed") && !this.isDetailedLoggingEnabled))
                        {
                            doneList.Clear();
                            doneRemotePortList.Clear();
                            if (dequeued.recipients != null)
                            {
                                // A local registered recipient gets its own clone and is recorded
                                // as done. Remote recipients only add their "host:port" once, so
                                // two components on the same endpoint share one network send. An
                                // invalid name is queued back as a log_error with no direct
                                // recipients, so only copy components receive it.
                                foreach (string recipient in dequeued.recipients)
                                {
                                    try
                                    {
                                        if (this.isComponentNameValid(recipient))
                                        {
                                            if (this.isComponentNameLocal(recipient))
                                            {
                                                sendMessageToComponent(recipient, dequeued.cloneExceptDataPointer());
                                                doneList.Enqueue(recipient);
                                            }
                                            else
                                            {
                                                if (!doneRemotePortList.Contains(getHostPortFromValidRemoteComponentName(recipient)))
                                                {
                                                    doneRemotePortList.Enqueue(getHostPortFromValidRemoteComponentName(recipient));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("Message distribution to unregistered component: " + recipient);
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        this.submitMessage(new LIMessage("main_F0E54FF3", new string[] { }, "log_error",
                                                                         new LIMessageCommandVersion(1, 0), LIMessageKind.krReport,
                                                                         "Error in Main: " + exc.Message));
                                    }
                                }
                            }

                            if (dequeued.ccRecipients != null && dequeued.ccRecipients.Length > 0)
                            {
                                // A local copy recipient is skipped if it already got the message
                                // as a direct recipient. Remote copy recipients add their endpoint
                                // unless the command is a send-failure report.
                                foreach (string ccRecipient in dequeued.ccRecipients)
                                {
                                    if (this.isComponentNameLocal(ccRecipient))
                                    {
                                        if (!doneList.Contains(ccRecipient))
                                        {
                                            sendMessageToComponent(ccRecipient, dequeued.cloneExceptDataPointer());
                                        }
                                        //because if at least one addressee was available, the second one is neglegted, this is DELIBERATE behaviour!
                                        //else NOP
                                    }
                                    else
                                    {
                                        //Infinite loop protection in special cases:
                                        if (!dequeued.command.commandName.Equals(LogistikInterfaceMainMain.LIMain.OUTBOUND_FAILURE_INFO_MSG_NAME))
                                        {
                                            if (!doneRemotePortList.Contains(getHostPortFromValidRemoteComponentName(ccRecipient)))
                                            {
                                                doneRemotePortList.Enqueue(getHostPortFromValidRemoteComponentName(ccRecipient));
                                            }
                                        }
                                        //else NOP
                                    }
                                }
                            }



                            // Sends one clone per distinct endpoint to the outbound queue,
                            // whatever the number of remote recipients there.
                            while (doneRemotePortList.Count > 0)
                            {
                                sendMessageToHostPort(doneRemotePortList.Dequeue().ToString(), dequeued.cloneExceptDataPointer());
                            }
                        }
                   
                        doneList.Clear();
                        doneRemotePortList.Clear();
                    }

                    //Only when the message has been delivered to all components, it is time to stop the Main eternal loop - not before:
                    if (dequeued.isExitMessage())
                    {
                        this.wasExitReceivedExitAllThreads = true;
                        lock (externalMessagesOutboundQueue)
                        {
                            Monitor.PulseAll(externalMessagesOutboundQueue); //For exit external sender thread.
                        }

                        foreach (object senderInstance in senderInstances.Values)
                        {
                            ((LIMainTcpIpSender)senderInstance).exitThread();
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Outbound thread. It waits for queued pairs and hands each to the sender for its
        /// endpoint. It ends when startup was cancelled or an exit was received; the pulse from
        /// workingMethod wakes its wait.
        /// </summary>
        private void workingMethodOutboundExternalPassing()
        {
            object[] tmpObjArr;
            string tmpIpPort;
            LIMessage tmpMsg;
            //for concept of target: see description of class "LIMainTcpIp"
            while (true)
            {
                if (wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop ||
                    wasExitReceivedExitAllThreads)
                {
                    return;
                }

                lock (externalMessagesOutboundQueue)
                {
                    while (externalMessagesOutboundQueue.Count == 0 && !wasExitReceivedExitAllThreads)
                    {
                        Monitor.Wait(externalMessagesOutboundQueue);
                    }
                    if (wasExitReceivedExitAllThreads)
                    {
                        break;
                    }


                    tmpObjArr = externalMessagesOutboundQueue.ToArray();
                    externalMessagesOutboundQueue.Clear();
                }
                foreach (object oArr in tmpObjArr)
                {
                    tmpIpPort = ((object[])oArr)[0].ToString();
                    tmpMsg = (LIMessage)((object[])oArr)[1];
                    sendOutboundMessage(tmpIpPort, tmpMsg);
                }
            }
        }

        /// <summary>
        /// Creates one sender per exact "host:port" string on first use, then queues the message to
        /// it. The key is compared as written, so different spellings of one host get separate
        /// senders.
        /// </summary>
        private void sendOutboundMessage(string ipCollonPort, LIMessage msgToSend)
        {
            if (!senderInstances.ContainsKey(ipCollonPort))
            {
                senderInstances.Add(ipCollonPort, new LIMainTcpIpSender(ipCollonPort));
            }
            ((LIMainTcpIpSender)senderInstances[ipCollonPort]).addMessageToOutboundQueue(msgToSend);
        }

        /// <summary>
        /// Runs LIMainTcpIp's listening loop on this thread only when listening was enabled and
        /// startup succeeded. Otherwise the thread ends at once.
        /// </summary>
        private void workingMethodInboundExternalPassing()
        {
            //Only initiate passing if external listening was intended and is possible to do so.

            if (isExternalListening && !wasStartUpPeriodCancelDoNotEnterWorkingMethodLoop && !wasExitReceivedExitAllThreads)
            {
                LIMainTcpIp.workingMethodInboundExternalPassing();
            }


        }
        /// <summary>
        /// Queues the message with the component and schedules one thread-pool work item to process
        /// it, so delivery never waits for the component. Names that are not local are refused with
        /// an exception.
        /// </summary>
        private void sendMessageToComponent(string destination, LIMessage msg)
        {
            if (this.isComponentNameLocal(destination))
            {
                LIComponent component;
                try
                {
#pragma warning disable S3267
                    lock (registeredComponents)
                    {
                        component = (LIComponent)registeredComponents[destination];
                    }
#pragma warning restore S3267
                }
                catch (Exception exc)
                {
                    throw new NullReferenceException("Error: The name " + destination + " is not a valid component name. " + exc.Message);
                }
                component.enqueueMessage(msg);
                ThreadPool.QueueUserWorkItem(new WaitCallback((Object stateInfo) => component.processMessages(stateInfo)));
            }
            else
            {
                throw new NullReferenceException("Error: The name " + destination + " is not a valid component name.");
            }
        }

        /// <summary>
        /// Queues the endpoint and message pair and wakes the outbound thread.
        /// </summary>
        private void sendMessageToHostPort(string hostCollonPort, LIMessage msg)
        {
            lock (externalMessagesOutboundQueue)
            {
                externalMessagesOutboundQueue.Enqueue(new object[] { hostCollonPort, msg });
                Monitor.PulseAll(externalMessagesOutboundQueue);
            }
        }

        public override bool isComponentNameValid(string component)
        {
            bool returnValue;
            lock (registeredComponents)
            {
                returnValue = this.registeredComponents.ContainsKey(component);
            }
            if (!returnValue)
            {
                Match match;
                try
                {
                    match = Regex.Match(component, REGEX_COMPNAME_RULE);
                }
                catch
                {
                    return false;
                }
                if (!match.Success)
                {
                    return false;
                }
                if (match.Groups[REGEX_COMPNAME_GROUP_HOST].Success)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// True only for names with both the host and the port part, such as "Archive@host:7000".
        /// Null or malformed names give false.
        /// </summary>
        public override bool isComponentNameExternal(string component)
        {
            Match syntaxMatch;
            try
            {
                syntaxMatch = Regex.Match(component, REGEX_COMPNAME_RULE);
            }
            catch
            {
                return false;
            }
            if (!syntaxMatch.Success)
            {
                return false;
            }
            else if (syntaxMatch.Groups[REGEX_COMPNAME_GROUP_HOST].Success)
            {
                if (syntaxMatch.Groups[REGEX_COMPNAME_GROUP_PORT].Success)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True for a syntactically valid name without a host part, such as "Archive". This check
        /// does not require the component to be registered.
        /// </summary>
        public override bool isComponentNameLocal(string component)
        {
            Match syntaxMatch;
            try
            {
                syntaxMatch = Regex.Match(component, REGEX_COMPNAME_RULE);
            }
            catch
            {
                return false;
            }
            if (!syntaxMatch.Success)
            {
                return false;
            }
            else if (syntaxMatch.Groups[REGEX_COMPNAME_GROUP_HOST].Success)
            {
                if (!syntaxMatch.Groups[REGEX_COMPNAME_GROUP_PORT].Success)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        private string getHostPortFromValidRemoteComponentName(string component)
        {
            try
            {
                int idx = component.IndexOf("@");
                if (idx == -1) { return string.Empty; }
                return component.Substring(idx + 1);
            }
            catch 
            {
                return string.Empty;
            }
        }

        private string getLocalPartFromValidRemoteComponentName(string component)
        {
            try
            {
                int idx = component.IndexOf("@");
                if (idx == -1) {return string.Empty; }
                return component.Substring(0, idx); 
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Any thread may call this. PulseAll wakes workingMethod if it is waiting on an empty
        /// queue.
        /// </summary>
        public override void submitMessage(LIMessage msg)
        {
            lock (inQueue)
            {
                inQueue.Enqueue(msg);
                Monitor.PulseAll(inQueue);
            }
            //Comment on handling Exit message: Simply insert Exit-Message. It is expected that the other components exit as 
            //well as soon as receiving Exit. How should it be otherwise?
            //What happens to all messages that have been inserted already but aren't read yet? They are deleted. Because Exit
            //means "Exit", stop ASAP as there is no reason to wait.
        }

        /// <summary>
        /// Returns the names of all registered components.
        /// </summary>
        public override string[] getBroadcastRecipientArray()
        {
            // Copies the keys under the registry lock, so callers can iterate the result while
            // other threads register components. The order follows the Hashtable and is not
            // sorted.
            string[] returnValueRecipients;
            lock (registeredComponents)
            {
                returnValueRecipients = new string[this.registeredComponents.Keys.Count];
                this.registeredComponents.Keys.CopyTo(returnValueRecipients, 0);
            }
            return returnValueRecipients;
        }
        #endregion //Message handling

        public override string getMasterGuiComponentName()
        {
            // This is empty until plug-in loading has found the GUI component.
            return this.masterGuiComponentName;
        }

        public override bool isDetailedLoggingActive()
        {
            return this.isDetailedLoggingEnabled;
        }

        #region External API-method for LIMainTcpIp
        //The following method is the internal API:
        //It processes a successfully received external command and passes it to the local recipients.
        public bool processReceivedInboundTelegram(string telegram)
        {
            // Called by LIMainTcpIp for each received telegram. It returns false if the XML does
            // not parse or if a local recipient is not registered, and true otherwise.
            LIMessage newMessage = null;
            newMessage = LIMessage.getLIMessageFromXml(telegram);
            if (newMessage == null)
            {
                return false;
            }

            Queue doneList = new Queue(10);
            // Copies come from the INI list, or are null when none are configured. Detailed-log
            // telegrams are accepted but dropped while detailed logging is off.
            if (this.messageCopyComponents == null)
            {
                newMessage.ccRecipients = null;
            }
            else
            {
                newMessage.ccRecipients = (string[]) this.messageCopyComponents.Clone();
            }
            //Normal messages are sent directly: They are already rerouted!

            //detailed debug log is ignored when detailed logging is disabled:
            if (newMessage.command.commandName.Equals("log_detailed") && !this.isDetailedLoggingEnabled)
            {
                return true;
            }

            lock (syncRootProcessMessage) //Only one thread at a time is allowed process messages, otherwise SYNC-Bugs can appear
            {
                if (newMessage.recipients != null)
                {
                    // Remote recipient names are skipped, so received messages are never passed on
                    // to another instance. A local but unregistered name logs an error and returns
                    // false at once; recipients already served keep their copy, but later
                    // recipients and copies get none.
                    foreach (string recipient in newMessage.recipients)
                    {
                        try
                        {
                            if (!this.isComponentNameLocal(recipient))
                            {
                                //don't take the trouble to determine the external port, if message is for us it is for us.
                                continue;
                            }
                            if (this.isComponentNameValid(recipient))
                            {
                                sendMessageToComponent(recipient, newMessage.cloneExceptDataPointer());
                                doneList.Enqueue(recipient);
                            }
                            else
                            {
                                throw new Exception("Message distribution to unregistered component: " + recipient);
                            }
                        }
                        catch (Exception exc)
                        {
                            this.submitMessage(new LIMessage("main_F0E54FF3", new string[] { }, "log_error",
                                                             new LIMessageCommandVersion(1, 0), LIMessageKind.krReport,
                                                             "Error in Main: " + exc.Message));
                            return false;
                        }
                    }
                }

                if (newMessage.ccRecipients != null)
                {
                    // Only local copy recipients that did not already receive the message as a
                    // direct recipient get a clone. Remote copy recipients are ignored.
                    foreach (string ccRecipient in newMessage.ccRecipients)
                    {
                        if (this.isComponentNameLocal(ccRecipient))
                        {
                            if (!doneList.Contains(ccRecipient))
                            {
                                sendMessageToComponent(ccRecipient, newMessage.cloneExceptDataPointer());
                            }
                            //because if at least one addressee was available, the second one is neglegted, this is DELIBERATE behaviour!
                            //else NOP
                        }
                        //else NOP
                    }
                }

                doneList.Clear();
            }
            return true;
        }
        #endregion

        #endregion //Offset Methods

        #region REGISTRY


        /// <summary>
        /// Writes the entry assembly's path under the per-user Run key, or deletes the value.
        /// Deleting a value that is not there does not throw.
        /// </summary>
        private void setOrUnsetRegistryAutoStart(string regKeyName, string regValueName, bool isAutostart)
        {
            RegistryKey rkey = openRegistrySubKeyAndCreatePathIfNecessary(true, regKeyName);

            if (isAutostart)
            {
                rkey.SetValue(regValueName, Assembly.GetEntryAssembly().Location);
            }
            else
            {
                rkey.DeleteValue(regValueName, false);
            }

            rkey.Close();
        }

        /// <summary>
        /// Opens the key under HKEY_CURRENT_USER. If it is missing, the key is created and then
        /// opened again with the requested access.
        /// </summary>
        private RegistryKey openRegistrySubKeyAndCreatePathIfNecessary(bool writable, string regKeyName)
        {
            RegistryKey rkey;
            rkey = Registry.CurrentUser.OpenSubKey(regKeyName, writable);
            if (rkey == null)
            {
                Registry.CurrentUser.CreateSubKey(regKeyName);
                rkey = Registry.CurrentUser.OpenSubKey(regKeyName, writable);
            }
            return rkey;
        }

        /// <summary>
        /// True only when the stored value equals this entry assembly's path, compared ordinally. A
        /// missing value reads as "" and an entry pointing elsewhere also counts as not set, so the
        /// constructor rewrites it.
        /// </summary>
        private bool isAutoStartSetInRegistry(string regValueName)
        {
            RegistryKey rkey = openRegistrySubKeyAndCreatePathIfNecessary(false, REGISTRY_AUTOSTART_PATH);
            bool returnValue = (string.CompareOrdinal(rkey.GetValue(regValueName,
                                                                  "").ToString()
                                                    , Assembly.GetEntryAssembly().Location) == 0);
            rkey.Close();
            return returnValue;
        }
        #endregion //REGISTRY
    }
}

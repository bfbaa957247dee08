/*
 * Shared constants for the tool: file and folder names used to find the installation and back up
 * its INI, the INI section and keys that LIHelpers reads and rewrites, the loopback host and port
 * for outgoing messages, and user-facing texts kept as English and German pairs under _EN and _DE
 * suffixes.
 */
namespace LIServiceTool
{
    static class GLOBAL
    {
        internal const string FILEEXT_ALL = @"*.*";
        internal const string FILEEXT_DLL = @"*.dll";
        /// <summary>
        /// Process name without ".exe", as Process.GetProcessesByName expects it; it has to stay in
        /// step with FILENAME_LIEXE.
        /// </summary>
        internal const string LI_APP_NAME = @"LogistikInterface";

        /// <summary>
        /// sendWmsMessage sends every message to this loopback address, so only an instance on the
        /// same machine can receive it.
        /// </summary>
        internal const string HOSTIP_DEFAULT = "127.0.0.1";
        /// <summary>
        /// Port written into the INI by updateAndPersistConfiguration; isConfigurationValid accepts
        /// any nonzero port.
        /// </summary>
        internal const int PORT_DEFAULT = 9665;
        /// <summary>
        /// Begins and ends with a separator because it is concatenated straight onto the
        /// installation path and then onto the INI file name, giving for example
        /// "&lt;install&gt;\components\bu\LogistikInterface.ini".
        /// </summary>
        internal const string FILEPATH_BACKUP_SUBFOLDER = @"\components\bu\";
        /// <summary>
        /// Resolved in the installation's parent folder, not inside it; this name is tried before
        /// the legacy one.
        /// </summary>
        internal const string FILEPATH_EXAMPLES_FOLDER = @"Examples\";
        internal const string FILEPATH_EXAMPLES_LEGACY_FOLDER = @"BeispielTransferDateien\";
        internal const string FILEPATH_LI_DEFAULT = @"C:\jalralia\LogistikInterface";
        internal const string FILENAME_LIEXE = @"LogistikInterface.exe";
        internal const string FILENAME_LISERVICEINI = @"LogistikInterfaceService.ini";
        internal const string FILENAME_LIINI = @"LogistikInterface.ini";
        internal const string FILENAME_LISERVICETOOLDAT = @"LIServiceTool.dat";
        /// <summary>
        /// Contained in DATCONTENT_LISERVICE, so a dat file that names the service also matches
        /// this value; loadLogistikInterfaceConfiguration therefore tests the service value first.
        /// </summary>
        internal const string DATCONTENT_LI = "logistikinterface";
        internal const string DATCONTENT_LISERVICE = "logistikinterfaceservice";


        internal const string FILENAME_LI_PROCESS_RALNENOR = "RalnenorProzess.dll";
        internal const string FILENAME_LI_PROCESS_LIFTNAVI = "WarehouseControlProzess.dll";
        internal const string FILENAME_LI_PROCESS_DRIVENAV = "DriveNavigationProzess.dll";
        internal const string FILENAME_LI_PROCESS_LRKPRK = "LrkPrkProzess.dll";
        internal const string FILENAME_LI_PROCESS_UPC = "UpcProzess.dll";

        internal const string INISECTION_EXTERNAL = "External";
        internal const string INIITEM_EXTERNAL_LISTENFROMOTHERINSTANCES = "ListenForMessagesFromOtherInstances";
        internal const string INIITEM_EXTERNAL_LISTENPORT = "ListenPort";

        internal const string INPUT_LANGUAGE_DE = "Deutsch";

        /// <summary>
        /// Ends with a newline after the last label, so text appended after it starts on a line of
        /// its own.
        /// </summary>
        internal const string MESSAGE_LINOTFOUND_EN = "Logistics Interface path not found.\nPlease copy this tool into the Logistics Interface folder and start it again.\n\nCurrent path:\n";
        internal const string MESSAGE_LINOTFOUND_DE = "Logistik-Interface-Pfad nicht gefunden.\nBitte kopieren Sie dieses Tool in den Logistik-Interface-Ordner und starten Sie es erneut.\n\nAktueller Pfad:\n";
        internal const string MESSAGE_CAPTION_LINOTFOUND_EN = "Logistics Interface not found";
        internal const string MESSAGE_CAPTION_LINOTFOUND_DE = "Logistik-Interface nicht gefunden";

        internal const string RESTART_DIALOGUE_FORM_WINDOW_TITLE_EN = "LI Restart Necessary";
        internal const string RESTART_DIALOGUE_FORM_WINDOW_TITLE_DE = "LI-Neustart Notwendig";
        internal const string RESTART_DIALOGUE_FORM_ALERT_TEXT_EN = "The Logistics Interface configuration was updated.\nFor the changes to take effect the Logistics Interface must be restarted.\n\nDo you want to restart the Logistics Interface now?";
        internal const string RESTART_DIALOGUE_FORM_ALERT_TEXT_DE = "Die Logistik-Interface-Konfiguration wurde aktualisiert.\nEs muss neu gestartet werden damit die Änderungen aktiv werden können.\n\nMöchten Sie das Logistik-Interface jetzt neu starten?";

        internal const string CONFIG_CHANGE_DIALOGUE_FORM_WINDOW_TITLE_EN = "Configuration Change";
        internal const string CONFIG_CHANGE_DIALOGUE_FORM_WINDOW_TITLE_DE = "Konfigurationsänderung";
        internal const string CONFIG_CHANGE_DIALOGUE_FORM_ALERT_TEXT_EN = "The Logistics Interface configuration was updated.";
        internal const string CONFIG_CHANGE_DIALOGUE_FORM_ALERT_TEXT_DE = "Die Logistik-Interface-Konfiguration wurde aktualisiert.";


        /// <summary>
        /// The Z and Y labels swap for German because a German keyboard has these two keys the
        /// other way round.
        /// </summary>
        internal const string KEYBOARD_Z_TEXT_EN = "Z";
        internal const string KEYBOARD_Z_TEXT_DE = "Y";
        internal const string KEYBOARD_Y_TEXT_EN = "Y";
        internal const string KEYBOARD_Y_TEXT_DE = "Z";

        // German Keyboard translation
        internal const string KEYBOARD_KEYBOARDWEDGE_TEXT_EN = "Keyboard Wedge";
        internal const string KEYBOARD_KEYBOARDWEDGE_TEXT_DE = "Tastaturpuffer";
        // German Keyboard translation
        internal const string KEYBOARD_SENDBUTTON_TEXT_EN = "SEND";
        internal const string KEYBOARD_SENDBUTTON_TEXT_DE = "Senden";
    }
}

using LogistikInterface;

namespace Logging
{
    /// <summary>
    /// The settings of the Logging component, read from its INI file, and the messages it sends
    /// itself. The ini fields are handed to the INI getters by ref, so they are fields.
    /// </summary>
    internal class GlobalContext
    {
        public static readonly GlobalContext Instance = new GlobalContext();

        public LIComponent mainComponent;

        public bool iniIsNormalLoggingActive;
        public bool iniDeactivateEncryption;
        public bool iniIsBlacklistActive;
        public bool iniIsWhitelistActive;
        public bool iniIsCustomerLoggingActive;
        public bool iniOsdEnabled;
        public string iniNormalFolder;
        public string iniCustomerFolder;
        public string iniOSDComponent;
        public double iniGuaranteedDiskSpaceToKeepInMb;
        public int iniDeleteAfterDays;
        public int iniNumberOfFilesToKeep;
        public int iniMaxNumberOfMessages;

        // Payload of osdDisplayMsg 1.0: type, style, duration in ms, priority, delay allowed,
        // duplicate allowed, exclusive, text. The notice stays up, as logging stays off for the run.
        private const string OSD_DISPLAY_TYPE = "text";
        private const int OSD_STYLE_DEFAULT = 0;
        private const int OSD_DURATION_MS = int.MaxValue;
        private const int OSD_PRIORITY = 0;
        private const bool OSD_DELAY_ALLOWED = false;
        private const bool OSD_DUPLICATE_ALLOWED = false;
        private const bool OSD_EXCLUSIVE = false;

        private GlobalContext()
        {
        }

        public void submitErrorLog(object data)
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage(mainComponent.getInternalName(), new string[] { }, new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)), LIMessageKind.INFORMATION, data));
        }

        public void showOSD(string text)
        {
            object[] data = new object[] { OSD_DISPLAY_TYPE, OSD_STYLE_DEFAULT, OSD_DURATION_MS, OSD_PRIORITY, OSD_DELAY_ALLOWED, OSD_DUPLICATE_ALLOWED, OSD_EXCLUSIVE, text };
            LIMainFrame.runningMain.submitMessage(new LIMessage(mainComponent.getInternalName(), new string[] { iniOSDComponent }, new LIMessageCommand("osdDisplayMsg", new LIMessageCommandVersion(1, 0)), LIMessageKind.INFORMATION, data));
        }
    }
}

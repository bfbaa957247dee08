using System.Configuration;

namespace LoggingViewer.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// When on, selecting another filter tab submits that tab's filter.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool FilterOnTabChange
        {
            get { return (bool)this["FilterOnTabChange"]; }
        }
    }
}

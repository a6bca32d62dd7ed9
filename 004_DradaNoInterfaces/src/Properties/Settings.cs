using System.Configuration;
using System.Drawing;

namespace DradaNo.Interfaces.Properties
{
    /// <summary>
    /// User settings of the CAN windows: where each window was last closed and the check boxes
    /// the messages view reads and writes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by Synchronized, serves every window.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The string "0, 0" is converted to a Point. It is the value until a location is saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point CanMessagesLocation
        {
            get { return (Point)this["CanMessagesLocation"]; }
            set { this["CanMessagesLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CanMessages_Enable
        {
            get { return (bool)this["CanMessages_Enable"]; }
            set { this["CanMessages_Enable"] = value; }
        }

        /// <summary>
        /// Each key string must equal its property name. Renaming only one of the two breaks the
        /// setting, and renaming both drops values already stored under the old name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CanMessages_ShowAllMessags
        {
            get { return (bool)this["CanMessages_ShowAllMessags"]; }
            set { this["CanMessages_ShowAllMessags"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point CanTransmitMessages_Location
        {
            get { return (Point)this["CanTransmitMessages_Location"]; }
            set { this["CanTransmitMessages_Location"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point CanLogging_Location
        {
            get { return (Point)this["CanLogging_Location"]; }
            set { this["CanLogging_Location"] = value; }
        }
    }
}

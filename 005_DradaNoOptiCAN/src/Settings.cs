/*
 * Holds per-user window positions, sizes and one flag as typed properties over the settings store.
 * Each property reads and writes the entry keyed by its own name. When nothing is saved, it falls
 * back to its default text, converted to the property type. All callers share the one Default
 * instance.
 */
using System.Configuration;
using System.Drawing;

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// User settings of the OptiCAN windows: where each window was last closed, its size, and the
    /// events window's Enable box.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so reads and writes from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The key string must match the property name, because the settings base looks entries up
        /// by it. "0, 0" converts to the point at the origin.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point OptiCANEventsForm_Location
        {
            get { return (Point)this["OptiCANEventsForm_Location"]; }
            set { this["OptiCANEventsForm_Location"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OptiCANEvents_Enable
        {
            get { return (bool)this["OptiCANEvents_Enable"]; }
            set { this["OptiCANEvents_Enable"] = value; }
        }

        /// <summary>
        /// "675, 370" becomes a Size 675 wide and 370 high.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("675, 370")]
        public Size OptiCANEvents_Size
        {
            get { return (Size)this["OptiCANEvents_Size"]; }
            set { this["OptiCANEvents_Size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point OptiCANMsgForm_Location
        {
            get { return (Point)this["OptiCANMsgForm_Location"]; }
            set { this["OptiCANMsgForm_Location"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("918, 456")]
        public Size OptiCANMsgForm_Size
        {
            get { return (Size)this["OptiCANMsgForm_Size"]; }
            set { this["OptiCANMsgForm_Size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point OptiCANNodeStatusForm_Location
        {
            get { return (Point)this["OptiCANNodeStatusForm_Location"]; }
            set { this["OptiCANNodeStatusForm_Location"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point OptiCANTestForm_Location
        {
            get { return (Point)this["OptiCANTestForm_Location"]; }
            set { this["OptiCANTestForm_Location"] = value; }
        }
    }
}

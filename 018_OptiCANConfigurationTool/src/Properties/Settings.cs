using System.Configuration;
using System.Drawing;

namespace OptiCAN.ConfigurationTool.Properties
{
    /// <summary>
    /// User settings of the tool: the serial port and baud rate of the gateway, and where the main
    /// window was last closed.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("COM1")]
        public string ComPort
        {
            get { return (string)this["ComPort"]; }
            set { this["ComPort"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("9600")]
        public int BaudRate
        {
            get { return (int)this["BaudRate"]; }
            set { this["BaudRate"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Point WindowPosition
        {
            get { return (Point)this["WindowPosition"]; }
            set { this["WindowPosition"] = value; }
        }
    }
}

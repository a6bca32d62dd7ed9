/*
 * Plain data holders for a Wi-Fi module: the settings to configure, the live connection
 * diagnostics, and the module's identity strings. WifiModuleSettings carries a mode, a channel and
 * a fixed list of numbered security slots, and Clone gives a deep copy so an edited copy leaves
 * the original alone. WifiModuleConnection starts out empty, and Clear returns it to that same
 * state so it can be reused between reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvotec.EZLadder.Windows
{
    /// <summary>
    /// Wifi module settings (with the exception of ssid - handled in deltasettings)
    /// </summary>
    [Serializable]
    public class WifiModuleSettings : ICloneable
    {
        /// <summary>
        /// The constructor builds exactly this many slots, numbered 0 to 9, so in a freshly built
        /// object each slot's number equals its list index.
        /// </summary>
        public const int MAX_SECURITY_SETTINGS = 10;  // 0-9
        public WifiModuleSettings()
        {
            securitySettings = new List<WifiSecuritySettings>();
            channel = 0;
            // Each slot starts with an empty ssid and passcode, and its securityType is None
            // because an unset enum property defaults to 0.
            for (int iCnt = 0; iCnt < MAX_SECURITY_SETTINGS; iCnt++)
            {
                securitySettings.Add(new WifiSecuritySettings(iCnt));
            }
        }
        /// <summary>
        /// The values are explicit rather than sequential, so casting AdHoc to int gives 3, not 0.
        /// </summary>
        public enum enumMode : int
        {
            AdHoc = 3, // must = Commands.WifiMode.AdHoc
            AccessPoint = 4 // must = Commands.WifiMode.Infrastructure
        }
        public enum enumWifiSecurityType : int
        {
            None = 0,
            WPA_PSK = 3, // offset of Commands.WifiModule.SecurityType in enumerator
            WPA2_PSK = 4
        }
        [Serializable]
        public class WifiSecuritySettings
        {
            public WifiSecuritySettings(int number)
            {
                this.number = number;
                ssid = "";
                passcode = "";                
            }
            public int number { get; set; }
            public string ssid { get; set; }
            public string passcode { get; set; }
            public enumWifiSecurityType securityType { get; set; }
        }

        public enumMode apMode { get; set; }
        public List<WifiSecuritySettings> securitySettings { get; set; }
        public int channel { get; set; }
        
        /// <summary>
        /// Builds new slot objects instead of sharing the list, so changing a slot in the copy does
        /// not touch this instance; a null list or null slot stays null in the copy.
        /// </summary>
        public object Clone()
        {
            // SerializableAttribute is not inherited, so a subclass without its own attribute gets
            // null here.
            if (this.GetType().IsSerializable == true)  // must put serializable attribute above class
            {
                // The ten default slots made by this constructor are thrown away when
                // securitySettings is reassigned below.
                WifiModuleSettings copy = new WifiModuleSettings();
                copy.apMode = apMode;
                copy.channel = channel;
                copy.securitySettings = securitySettings == null
                    ? null
                    : securitySettings.Select(s => s == null
                        ? null
                        : new WifiSecuritySettings(s.number)
                        {
                            ssid = s.ssid,
                            passcode = s.passcode,
                            securityType = s.securityType
                        }).ToList();
                return copy;
            }
            else
            {
                return null;
            }
        }
    }

    public class WifiModuleConnection
    {
        /// <summary>
        /// The values skip 3, so casting a raw 3 yields an unnamed enum value rather than any
        /// listed status.
        /// </summary>
        public enum enumWifiPortStatus : int // offset of Commands.WifiModule.Diagnostics.PortStatus in enumerator
        {
            None = 0, // chronologically added - not part of any mapping pattern
            Disabled = 1,
            Searching = 2,
            Connected = 4,
            OutofRange = 5
        }
        public WifiModuleConnection()
        {
            portStatus = enumWifiPortStatus.None;
            transferRate = 0;
            signalLevel = 0;
            linkQuality = 0;
            ssid = "";
            bssid = "";
            securityType = "";
            wpaStatus = "";
            channel = "";
            snr = "";
        }
        /// <summary>
        /// Sets the same values as the constructor; a field added to one should be added to the
        /// other.
        /// </summary>
        public void Clear()
        {
            portStatus = enumWifiPortStatus.None;
            transferRate = 0;
            signalLevel = 0;
            linkQuality = 0;
            ssid = "";
            bssid = "";
            securityType = "";
            wpaStatus = "";
            channel = "";
            snr = "";
        }
        public enumWifiPortStatus portStatus { get; set; }
        public int transferRate { get; set; } // mb/sec
        public int signalLevel { get; set; } // %
        public int linkQuality { get; set; } // %
        public string securityType { get; set; }
        public string channel { get; set; }
        public string ssid { get; set; }
        public string bssid { get; set; } // unique id
        public string wpaStatus { get; set; }
        public string snr { get; set; }
    }
    public class WifiModuleInfo
    {
        /// <summary>
        /// Strings start empty rather than null, so callers can show them before any data is read.
        /// </summary>
        public WifiModuleInfo()
        {
            model = "";
            firmware = "";
            mac = "";
        }
        public string model { get; set; }
        public string firmware { get; set; }
        public string mac { get; set; }
    }
}

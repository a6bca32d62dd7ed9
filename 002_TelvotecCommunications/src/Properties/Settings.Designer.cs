namespace Telvotec.Communications.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("705, 369")]
        public global::System.Drawing.Size SerialPortDebugForm_SerialPortSize {
            get {
                return ((global::System.Drawing.Size)(this["SerialPortDebugForm_SerialPortSize"]));
            }
            set {
                this["SerialPortDebugForm_SerialPortSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("705, 369")]
        public global::System.Drawing.Size SerialPortDebugForm_SerialPacketSize {
            get {
                return ((global::System.Drawing.Size)(this["SerialPortDebugForm_SerialPacketSize"]));
            }
            set {
                this["SerialPortDebugForm_SerialPacketSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point SerialPortDebugForm_SerialPortLocation {
            get {
                return ((global::System.Drawing.Point)(this["SerialPortDebugForm_SerialPortLocation"]));
            }
            set {
                this["SerialPortDebugForm_SerialPortLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point SerialPortDebugForm_SerialPacketLocation {
            get {
                return ((global::System.Drawing.Point)(this["SerialPortDebugForm_SerialPacketLocation"]));
            }
            set {
                this["SerialPortDebugForm_SerialPacketLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NxpIspBootloaderFile {
            get {
                return ((string)(this["NxpIspBootloaderFile"]));
            }
            set {
                this["NxpIspBootloaderFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NxpIspKernelFile {
            get {
                return ((string)(this["NxpIspKernelFile"]));
            }
            set {
                this["NxpIspKernelFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NxpIspRunAfterProgram {
            get {
                return ((bool)(this["NxpIspRunAfterProgram"]));
            }
            set {
                this["NxpIspRunAfterProgram"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NxpIspEnterBootloader {
            get {
                return ((bool)(this["NxpIspEnterBootloader"]));
            }
            set {
                this["NxpIspEnterBootloader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("115200")]
        public string NxpIspBaudRate {
            get {
                return ((string)(this["NxpIspBaudRate"]));
            }
            set {
                this["NxpIspBaudRate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point TelvotecConfigTool_MainForm_Location {
            get {
                return ((global::System.Drawing.Point)(this["TelvotecConfigTool_MainForm_Location"]));
            }
            set {
                this["TelvotecConfigTool_MainForm_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TelvotecConfigTool_MainForm_Port {
            get {
                return ((string)(this["TelvotecConfigTool_MainForm_Port"]));
            }
            set {
                this["TelvotecConfigTool_MainForm_Port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NxpIspVerify {
            get {
                return ((bool)(this["NxpIspVerify"]));
            }
            set {
                this["NxpIspVerify"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int NxpIspCrp {
            get {
                return ((int)(this["NxpIspCrp"]));
            }
            set {
                this["NxpIspCrp"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string EthernetBroadcastAddress {
            get {
                return ((string)(this["EthernetBroadcastAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10001")]
        public int EthernetUdpPort {
            get {
                return ((int)(this["EthernetUdpPort"]));
            }
        }
    }
}

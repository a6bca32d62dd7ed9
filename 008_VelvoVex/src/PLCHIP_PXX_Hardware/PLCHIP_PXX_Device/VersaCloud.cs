/*
 * Connects the controller to a CoAP cloud service over an Ethernet or Cellular device named in its
 * settings. DisplayProperties edits the settings through a form seeded with default vendor and
 * device names. During generation, WriteGlobalVarDefs emits the provisioning name constants and
 * WriteLdMainStartInit emits EZ_VCloud_Init with the transport flags and server, while the
 * end-of-scan and stop hooks add the engine and stop calls. The setting-derived values are
 * instance fields filled by those methods rather than locals, so a flag whose setting is absent
 * keeps its earlier value, initially false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LDVerify.Compile;
using Telvotec.LDDLL;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework;
using Irony.Parsing;
using System.Xml.Linq;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using System.Net;
using System.Drawing;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class VersaCloud : Device
    {
        /// <summary>
        /// Used as the server text when CoapUseDefaultServer is true. The vendor and device names
        /// seed the form and replace custom names when CoapUseDefaultVendorDeviceName is true.
        /// </summary>
        private const string defaultCoapServer = "coap.cloudservice.example";
        private const string defaultVendorName = "telvotec";
        private const string defaultDeviceName = "GenericVersaCloudDevice";

        private bool useDefaultCoapServer;
        private bool useFixedIPAddress;
        private bool useDefaultNames;

        private string customCoapServerText;
        /// <summary>
        /// Fixed server address packed from the parsed IP; it stays 0 when no fixed address is used
        /// or the text is not an IP address.
        /// </summary>
        private uint customCoapFixedIPAddress;

        private bool useEthernet;
        private bool useCellular;

        public VersaCloud(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }

        /// <summary>
        /// Returns true only when the form closes with OK.
        /// </summary>
        public static bool DisplayProperties(
            TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            CoAPPropertiesForm dlg = new CoAPPropertiesForm(plchipConfig, deviceSetting, plchipDevice, targetFunctionInfo, defaultVendorName, defaultDeviceName);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs at least one device resolved from Interfaces; otherwise it logs an error and
        /// returns false.
        /// </summary>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                return false;
            }

            DeviceSetting deviceSetting =
                    ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);

            string settingString = null;
            PlchipDevices plchipDevices = new PlchipDevices();

            plchipDevices.Parse(generateTargetCode, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], deviceTypeList.plchipConfig.selectedPlchipDevices);

            if (plchipDevices.Count == 0)
            {
                generateTargetCode.WriteLogOut(
                    string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                return false;
            }

            // retrieve device type for EZ_VCloud_Init below
            if (plchipDevices.ContainsKey("Ethernet"))
            {
                useEthernet = true;
            }
            else
            {
                useEthernet = false;
            }

            if (plchipDevices.ContainsKey("Cellular"))
            {
                useCellular = true;
            }
            else
            {
                useCellular = false;
            }

            // retrieve settings for EZ_VCloud_Init below
            if (GetSetting(deviceSetting, plchipDevice, "CoapUseDefaultServer", out settingString))
            {
                Boolean.TryParse(settingString, out useDefaultCoapServer);
            }

            // setup environment default
            customCoapFixedIPAddress = 0;
            customCoapServerText = null;
            if (useDefaultCoapServer)
            {
                customCoapServerText = defaultCoapServer;
            }
            else
            {
                // With a custom server, the CoapServer text is a host name or, in fixed-address
                // mode, the IP text parsed below.
                if (GetSetting(deviceSetting, plchipDevice, "CoapServer", out settingString))
                {
                    customCoapServerText = settingString;
                }

                // retrieve more settings for EZ_VCloud_Init below
                if (GetSetting(deviceSetting, plchipDevice, "CoapUseFixedIPAddress", out settingString))
                {
                    Boolean.TryParse(settingString, out useFixedIPAddress);
                }

                if (useFixedIPAddress)
                {
                    IPAddress ip;
                    if (System.Net.IPAddress.TryParse(customCoapServerText, out ip))
                    {
                        // parse the IP address
                        byte[] addrBytes = ip.GetAddressBytes();
                        if (!BitConverter.IsLittleEndian)
                        {
                            Array.Reverse(addrBytes);
                        }
                        customCoapFixedIPAddress = BitConverter.ToUInt32(addrBytes, 0);
                    }

                    // In fixed-address mode the server text is cleared, so only the packed address
                    // carries the server.
                    customCoapServerText = null;
                    // continue pass customCoapFixedIPAddress to EZ_VCloud_Init below
                }
            }

            // The flags are formatted by bool.ToString as True or False, and a null server text
            // formats as empty, giving "" in the call.
            generateTargetCode.Write(string.Format("EZ_VCloud_Init({0},{1},{2},{3},\"{4}\");",
                        useEthernet, useCellular, useFixedIPAddress, customCoapFixedIPAddress, customCoapServerText));
            return true;
        }

        /// <summary>
        /// Emits the vendor and device name constants after the base globals. It fails with a
        /// logged error when the settings are missing or either name is null.
        /// </summary>
        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
            {
                return false;
            }

            DeviceSetting deviceSetting =
                    ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);

            string vendorName = null, deviceName = null, settingString = null;

            if (deviceSetting == null)
            {
                generateTargetCode.WriteLogOut(
                             string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                return false;
            }

            if (GetSetting(deviceSetting, plchipDevice, "CoapUseDefaultVendorDeviceName", out settingString))
            {
                Boolean.TryParse(settingString, out useDefaultNames);
            }

            // With default names, both constants come from the defaults. Otherwise each comes from
            // its own setting and stays null when that setting is absent.
            if (useDefaultNames)
            {
                vendorName = defaultVendorName;
                deviceName = defaultDeviceName;
            }
            else
            {
                if (GetSetting(deviceSetting, plchipDevice, "CoapVendorName", out settingString))
                {
                    vendorName = settingString;
                }
                if (GetSetting(deviceSetting, plchipDevice, "CoapDeviceName", out settingString))
                {
                    deviceName = settingString;
                }
            }

            if (vendorName != null)
            {
                // The name is placed between the quotes as-is, e.g. const char*
                // EZ_COAP_PROVISIONING_VENDOR_NAME = "pump1";.
                generateTargetCode.Write(string.Format("const char* EZ_COAP_PROVISIONING_VENDOR_NAME = \"" + vendorName + "\";"));
            }
            else
            {
                generateTargetCode.WriteLogOut("Invalid VCloud Provisioning Vendor Name. Check settings.");
                return false;
            }

            if (deviceName != null)
            {
                generateTargetCode.Write(string.Format("const char* EZ_COAP_PROVISIONING_DEVICE_NAME = \"" + deviceName + "\";"));
            }
            else
            {
                generateTargetCode.WriteLogOut("Invalid VCloud Provisioning Device Name. Check settings.");
                return false;
            }

            return true;
        }

          /// <summary>
          /// Adds EZ_VCloud_Engine only on the pass with pre false.
          /// </summary>
          internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {
            if (!base.WriteLDEndLadderScan(generateTargetCode, index, pre))
            {
                return false;
            }

            // add end ladder code, remove pre == false to allow pre = true
            if (!pre)
            {
                generateTargetCode.Write("EZ_VCloud_Engine();");
            }

            return true;
        }

        /// <summary>
        /// Emits EZ_VCloud_Stop after the base's stop and reset code.
        /// </summary>
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (!base.WriteLDStop_ResetCode(generateTargetCode, index))
            {
                return false;
            }

            generateTargetCode.Write("EZ_VCloud_Stop();");

            return true;
        }

        /// <summary>
        /// For a permission check, it refuses with a message giving the use position when
        /// IsDeviceUsed reports the device in use, and allows the delete otherwise. For actual
        /// removal, it deletes the settings of each device parsed from Interfaces, drops each from
        /// inUseDevices, and always returns true.
        /// </summary>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting,
            PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            if (checkOkDeleteOnly)
            {
                Point pt;
                if (LdObjInterface.IsDeviceUsed(targetFunctionInfo,
                                        131105u,
                                        null, out pt) == (int)LdObjInterface.IsDeviceUsedState.Used)
                {
                    MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})", pt.X, pt.Y, "VersaCloud"));
                    return false;
                }

                return true;
            }

            // remove device from targetFunctionInfo Settings
            if ((deviceSetting != null) &&
                    deviceSetting.ContainsKey(EZ_SETTINGS_NODE_NAME.Interfaces.ToString()))
            {
                string interfaces = deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()];
                if (!String.IsNullOrEmpty(interfaces))
                {
                    PlchipDevices plchipDevices = new PlchipDevices();
                    plchipDevices.Parse(null, interfaces, plchipConfig.selectedPlchipDevices);
                    foreach (KeyValuePair<string, PlchipDevice> pair in plchipDevices)
                    {
                        Device.DeleteSettings(deviceSetting, pair.Value);
                        plchipConfig.inUseDevices.Remove(pair.Key);
                    }
                }
            }

            return true;
        }
    }
}

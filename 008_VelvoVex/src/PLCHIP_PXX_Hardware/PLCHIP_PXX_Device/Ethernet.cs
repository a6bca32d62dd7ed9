using System;
using System.Collections.Generic;
using System.Linq;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using VelvoVex.PLCHIP_PXX_Hardware;
using System.Xml.Linq;
using Telvotec.LDDLL;
using System.Xml.XPath;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;
using System.Windows.Forms;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Ties WiFi to the Ethernet device entry. It reserves the SPI bus and the chip-select and
    /// interrupt pins named in the Options string, then writes the start-up Init call.
    /// </summary>
    public class Ethernet : Device
    {
        // Constructor
        public Ethernet(PlchipDevice plchipDevice) : base(plchipDevice) { }


        #region TargetFunctions

        #region TargetProperties

        /// <summary>
        /// Plchip target's properties function.
        /// This method (function) is called by EzLadder main application to
        /// display the target's properties.
        /// </summary>
        /// <param name="targetFunctionInfo"></param>
        /// <param name="plchipConfig"></param>
        /// <param name="deviceSetting"></param>
        /// <param name="plchipDevice"></param>
        /// <returns></returns>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // Chips without WiFi support skip everything and report success without showing a
            // dialog.
            if (plchipConfig.plchip.SupportedPlchipDevices.ContainsKey("WiFi"))
            {
                if (targetFunctionInfo.BaseTarget != null)
                {
                    // Get the Options setting if it exists
                    string plchipModelOptionsStr;
                    // Example Options value:
                    // "WiFiSupportedModels=A|B,WifiSpi=SPI0,WifiCs=GPIO5,WifiInt=GPIO6".
                    if ((plchipModelOptionsStr = targetFunctionInfo.BaseTarget.GetTargetSupportedDeviceSetting("Ethernet", "Options")) != null)
                    {
                        string[] optionNames = {
                                           "WiFiSupportedModels",
                                           "WifiSpi",
                                           "WifiCs",
                                           "WifiInt",
                                       };

                        // Get the Part Number that was selected to be built
                        string selectedModel;
                        if (targetFunctionInfo.DeviceSettings.ContainsKey("Target")                                                           // see if the Target row exists
                            && targetFunctionInfo.DeviceSettings["Target"].ContainsKey("PartNumber")) // and the PartNumber exists
                        {
                            // Get the Part Number
                            selectedModel = targetFunctionInfo.DeviceSettings["Target"]["PartNumber"];
                        }
                        else
                        {
                            // The Part Number was not found so return
                            return false;
                        }

                        // Convert the string to an array
                        string[] plchipModelOptions = plchipModelOptionsStr.Split(',');

                        // The query is deferred, so it re-parses the Options string on every
                        // foreach over q, including the nested loop below. Entries are
                        // "Name=Value" pairs split on ','. Names match case-insensitively and
                        // unknown names are dropped. A matching name with no '=' throws
                        // IndexOutOfRangeException when optArr[1] is read.
                        var q = from opts in plchipModelOptions
                                let optArr = opts.Split('=')
                                from oName in optionNames
                                where string.Compare(optArr[0].Trim(), oName, true) == 0
                                select new KeyValuePair<string, string>(oName, optArr[1].Trim());

                        foreach (KeyValuePair<string, string> kp in q)
                        {

                            // Only the first listed model equal to the part number is used,
                            // because both dialog branches return. If no model matches, nothing is
                            // reserved and the method falls through to return true.
                            if (kp.Key == "WiFiSupportedModels")
                            {
                                // Now parse the models
                                string[] tmpArr = kp.Value.Split('|');

                                // Now see if the Target model is allowed.
                                foreach (string s in tmpArr)
                                {
                                    // The part number comparison is exact and case-sensitive. The
                                    // list is split on '|' without trimming, so "A| B" never
                                    // matches "B".
                                    if (selectedModel == s)
                                    {
                                        // Check if the device is already selected if not then
                                        // add it
                                        if (!plchipConfig.IsDeviceSelected("WiFi"))
                                        {
                                            plchipConfig.AddSelectedDevice(targetFunctionInfo, "WiFi", enumVariableTypes.Default);
                                        }
                                        // no now get the device pins (on the PLCHIP's)

                                        foreach (KeyValuePair<string, string> kp2 in q)
                                        {
                                            // The SPI bus is stored as "Interfaces", which
                                            // RemoveDevice later parses to release the same
                                            // devices, and WriteLdMainStartInit reads it for the
                                            // bus number.
                                            if (kp2.Key == "WifiSpi")
                                            {
                                                deviceSetting["Interfaces"] = kp2.Value;
                                                if (!plchipConfig.IsDeviceSelected(kp2.Value))
                                                {
                                                    plchipConfig.AddSelectedDevice(targetFunctionInfo, kp2.Value, enumVariableTypes.Default);
                                                }
                                                // The indexer assumes the SPI name is now in
                                                // selectedPlchipDevices, either from before or from
                                                // the add above. A name unknown to the configuration
                                                // throws KeyNotFoundException.
                                                plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[kp2.Value]);
                                            }
                                            else if (kp2.Key == "WifiInt")
                                            {
                                                deviceSetting["WifiINTPin"] = kp2.Value;
                                                // The interrupt pin is reserved as an input, and its
                                                // name is kept in WifiINTPin so RemoveDevice can
                                                // release it.
                                                plchipConfig.AddSelectedDevice(kp2.Value, enumVariableTypes.Input, false);
                                            }
                                            else if (kp2.Key == "WifiCs")
                                            {
                                                deviceSetting["WifiChipSelectPin"] = kp2.Value;
                                                // The chip-select pin is reserved as an input, and
                                                // its name is kept in WifiChipSelectPin so
                                                // RemoveDevice can release it.
                                                plchipConfig.AddSelectedDevice(kp2.Value, enumVariableTypes.Input, false);
                                            }
                                        }

                                        // Now show the properties form.
                                        WifiPropertiesForm ppropForm = new WifiPropertiesForm(plchipConfig, deviceSetting, plchipDevice, targetFunctionInfo, false);

                                        // return the results of showing the form.
                                        if (ppropForm.ShowDialog() == DialogResult.OK)
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Get the Properties form for this device
                    WifiPropertiesForm ppropForm = new WifiPropertiesForm(plchipConfig, deviceSetting, plchipDevice, targetFunctionInfo, true);

                    // return the results of showing the form.
                    if (ppropForm.ShowDialog() == DialogResult.OK)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // This is reached when the chip lacks WiFi, the Ethernet Options setting is absent, or
            // the part number is not in the supported list.
            return true;
        }
        #endregion

        #region RemoveDevice

        /// <summary>
        /// Target function is used to remove a device from the build
        /// </summary>
        /// <param name="targetFunctionInfo"></param>
        /// <param name="plchipConfig"></param>
        /// <param name="deviceSetting"></param>
        /// <param name="plchipDevice"></param>
        /// <param name="checkOkDeleteOnly"></param>
        /// <returns></returns>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // Get the PLCHIP Devices
            PlchipDevices plchipDevices = new PlchipDevices();
            // if the checkOkDeleteOnly is true then just return true and quit
            if (checkOkDeleteOnly)
            {
                // A delete check only confirms that removal is allowed. No settings or
                // reservations change.
                return true;
            }

            // check if WiFi is in the enabled devices.
            if (plchipConfig.selectedPlchipDevices.ContainsKey("WiFi"))
            {
                // Get the information contained in the settings that was passed to the 
                // function.
                // Remove the device.
                // It could be DCM|SPI0 it will be parsed out so the
                // settings can be removed
                String interfaces = null;
                // WiFi itself is released first, then the pins and the bus recorded in
                // deviceSetting. Each key is removed so that a second call finds nothing to
                // release.
                plchipConfig.RemoveSelectedDevice(targetFunctionInfo, "WiFi");
                if (deviceSetting.ContainsKey("WifiChipSelectPin"))
                {
                    if (deviceSetting["WifiChipSelectPin"] != null)
                    {
                        plchipConfig.RemoveSelectedDevice(null, deviceSetting["WifiChipSelectPin"]);
                    }
                    deviceSetting.Remove("WifiChipSelectPin");
                }
                if (deviceSetting.ContainsKey("WifiINTPin"))
                {
                    if (deviceSetting["WifiINTPin"] != null)
                    {
                        plchipConfig.RemoveSelectedDevice(null, deviceSetting["WifiINTPin"]);
                    }
                    deviceSetting.Remove("WifiINTPin");
                }
                if (deviceSetting.ContainsKey("Interfaces"))
                {
                    if ((interfaces = deviceSetting["Interfaces"]) != null)
                    {
                        if (!String.IsNullOrEmpty(interfaces))
                        {
                            PlchipDevices tmpPlchipDevices = new PlchipDevices();
                            // Interfaces may hold several names such as "DCM|SPI0". Each parsed
                            // device has its settings deleted and is dropped from inUseDevices,
                            // which undoes the Add made when it was reserved.
                            tmpPlchipDevices.Parse(null, interfaces, plchipConfig.selectedPlchipDevices);
                            foreach (KeyValuePair<string, PlchipDevice> kp in tmpPlchipDevices)
                            {
                                DeleteSettings(deviceSetting, kp.Value);
                                plchipConfig.inUseDevices.Remove(kp.Key);
                            }
                        }
                    }
                }
            }

            return true;
        }
        #endregion

        #region GenerateTargetCode

        /// <summary>
        /// This target function writes the WiFi initialization call into the
        /// ladder's main start-up code after the default start-up code.
        /// Returns false if the WiFi settings are incomplete.
        /// </summary>
        /// <param name="generateTargetCode"></param>
        /// <param name="deviceTypeList"></param>
        /// <param name="index"></param>
        /// <param name="plchipConfig"></param>
        /// <returns></returns>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Write the default interrupt call
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                return false;
            }
            if (plchipConfig.selectedPlchipDevices.ContainsKey("WiFi"))
            {
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                string oVal = null;
                string cs = null;
                string wifiIntReset = null;
                string wifiCs = null;
                if (GetSetting(deviceSetting, "Interfaces", out oVal))
                {
                    // remove the SPI, this
                    // should be sequential starting at 0
                    if (oVal.StartsWith("SPI"))
                    {
                        // A bare "SPI" is left as it is, so cs becomes "SPI". Any value without
                        // the prefix passes through unchanged, for example "SPI0" becomes "0".
                        if (oVal.Length > 3)
                        {
                            oVal = oVal.Remove(0, 3);
                        }
                    }
                    if (oVal.Length > 0)
                    {
                        cs = oVal;
                    }
                }

                if (GetSetting(deviceSetting, "WifiINTPin", out oVal))
                {
                    // make sure it's a GPIO
                    if (oVal.StartsWith("GPIO"))
                    {
                        // strip off the GPIO
                        if (oVal.Length > 4)
                        {
                            oVal = oVal.Remove(0, 4);
                        }
                    }
                    if (oVal.Length > 0)
                    {
                        wifiIntReset = oVal;
                    }
                }

                if (GetSetting(deviceSetting, "WifiChipSelectPin", out oVal))
                {
                    // make sure it's a GPIO
                    if (oVal.StartsWith("GPIO"))
                    {
                        // strip off the GPIO
                        if (oVal.Length > 4)
                        {
                            oVal = oVal.Remove(0, 4);
                        }
                    }
                    if (oVal.Length > 0)
                    {
                        wifiCs = oVal;
                    }
                }

                // All three values are required. Emits, for example, "WIFI::WIFI::Init(5,6,0);" in
                // the order chip-select pin, interrupt pin, SPI bus number.
                if (cs != null && wifiIntReset != null && wifiCs != null)
                {
                    // at this point the SPI needs to be initialized 
                    // before calling any other functions of the WIFI class
                    generateTargetCode.Write(
$@"WIFI::WIFI::Init({wifiCs},{wifiIntReset},{cs});");
                    return true;
                }
                // Returning false here lets the build see incomplete WiFi settings instead of
                // emitting a partial Init call.
                return false;
            }
            // A build without WiFi selected adds nothing beyond the base start-up code.
            return true;
        }
        #endregion

        #region LoadDeviceSettings

        /// <summary>
        /// Reloads the WiFi reservations from saved project options, following the same parsing
        /// rules as DisplayProperties but without a dialog. It returns false for a device not named
        /// Ethernet, a missing part number, or missing Options.
        /// </summary>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<String, String> dictOpt)
        {
            string oVal;
            // Get the plchip
            // if the plchip doesn't support the WiFi skip this device
            if (plchipDevice.Name == "Ethernet")
            {
                // A chip without WiFi needs nothing restored, so this counts as a successful load.
                if (plchipConfig.plchip.SupportedPlchipDevices.ContainsKey("WiFi"))
                {
                    string[] optionNames = {
                                           "WiFiSupportedModels",
                                           "WifiSpi",
                                           "WifiCs",
                                           "WifiInt",
                                       };

                    // Get the Part Number that was selected to be built
                    string selectedModel;
                    if (targetFunctionInfo.DeviceSettings.ContainsKey("Target")                                                           // see if the Target row exists
                        && targetFunctionInfo.DeviceSettings["Target"].ContainsKey("PartNumber")) // and the PartNumber exists
                    {
                        // Get the Part Number
                        selectedModel = targetFunctionInfo.DeviceSettings["Target"]["PartNumber"];
                    }
                    else
                    {
                        // The Part Number was not found so return
                        return false;
                    }
                    // see if Options exists if it does then see if WiFiSupportedModels exists
                    if (dictOpt.ContainsKey("Options"))
                    {
                        dictOpt.TryGetValue("Options", out oVal);

                        // Convert the string to an array
                        string[] plchipModelOptions = oVal.Split(',');

                        // Deferred like the query in DisplayProperties, so the nested loop
                        // re-parses the string. A known option name with no '=' after it throws
                        // IndexOutOfRangeException.
                        var q = from opts in plchipModelOptions
                                let optArr = opts.Split('=')
                                from oName in optionNames
                                where string.Compare(optArr[0].Trim(), oName, true) == 0
                                select new KeyValuePair<string, string>(oName, optArr[1].Trim());

                        foreach (KeyValuePair<string, string> kp in q)
                        {

                            if (kp.Key == "WiFiSupportedModels")
                            {
                                // Now parse the models
                                string[] tmpArr = kp.Value.Split('|');

                                // Now see if the Target model is allowed.
                                foreach (string s in tmpArr)
                                {
                                    // The part number comparison is exact and case-sensitive, and
                                    // the '|' list entries are not trimmed.
                                    if (selectedModel == s)
                                    {
                                        // Check if the device is already selected if not then
                                        // add it
                                        if (!plchipConfig.IsDeviceSelected("WiFi"))
                                        {
                                            plchipConfig.AddSelectedDevice(targetFunctionInfo, "WiFi", enumVariableTypes.Default);
                                        }
                                        // no now get the device pins (on the PLCHIP's)

                                        foreach (KeyValuePair<string, string> kp2 in q)
                                        {
                                            if (kp2.Key == "WifiSpi")
                                            {
                                                deviceSetting["Interfaces"] = kp2.Value;
                                                if (!plchipConfig.IsDeviceSelected(kp2.Value))
                                                {
                                                    plchipConfig.AddSelectedDevice(targetFunctionInfo, kp2.Value, enumVariableTypes.Default);
                                                }
                                                // The indexer assumes the SPI name is in
                                                // selectedPlchipDevices after the add above, or it
                                                // throws KeyNotFoundException.
                                                plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[kp2.Value]);
                                            }
                                            else if (kp2.Key == "WifiInt")
                                            {
                                                deviceSetting["WifiINTPin"] = kp2.Value;
                                                plchipConfig.AddSelectedDevice(kp2.Value, enumVariableTypes.Input, false);
                                            }
                                            else if (kp2.Key == "WifiCs")
                                            {
                                                deviceSetting["WifiChipSelectPin"] = kp2.Value;
                                                plchipConfig.AddSelectedDevice(kp2.Value, enumVariableTypes.Input, false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Succeeds whenever Options exists, even if the part number is not in the
                        // supported list and nothing was reserved.
                        return true;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion
        #endregion

    }
}

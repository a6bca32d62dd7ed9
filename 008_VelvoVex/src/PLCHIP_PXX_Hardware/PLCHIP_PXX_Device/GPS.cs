/*
 * Manages a GPS device that takes over a UART named in the target's "GPSUart" option.
 * DisplayProperties and PlchipTargetLoadDeviceSettings both parse that option, store the UART name
 * under the "Interface" setting, register the UART as selected and in use, and lock its properties
 * to the GPS. RemoveDevice undoes those changes. WriteLdMainStartInit later reads "Interface" back
 * to find the UART's bus position and emit the GPS init call, so it only finds a UART after one of
 * the first two methods has set that key.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Xml;
    using System.Xml.Linq;
    using Telvotec.Collections;
    using Telvotec.Controls;
    using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
    using Telvotec.EZLadder.Framework.LDObjs;
    using Telvotec.EZLadder.Framework.Targets;
    using Telvotec.LDDLL;
    using LDVerify.Compile;

    /// <summary>
    /// GPS device
    /// </summary>
    public class GPS : Device
    {
        /// <summary>
        /// Initializes a new instance of the GPS class.
        /// </summary>
        /// <param name="plchipDevice">current PlchipDevice object</param>
        public GPS(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }

        /// <summary>
        /// Display a properties form for a device
        /// </summary>
        /// <param name="targetFunctionInfo">function information </param>
        /// <param name="plchipConfig">Plchip configuration</param>
        /// <param name="deviceSetting">dictionary for specific device settings</param>
        /// <param name="plchipDevice">current PlchipDevice object</param>
        /// <returns>a value indicating if settings were changed</returns>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // With no base target the option parsing is skipped entirely, and the form is then
            // told so through its last argument.
            Target baseTarget = targetFunctionInfo.BaseTarget;
            if (baseTarget != null)
            {
                string supportedDevice = baseTarget.GetTargetSupportedDeviceSetting("GPS", "Options");
                if (supportedDevice != null)
                {
                    string[] optionNames = new string[] { "GPSUart" };
                    // Options are comma-separated name=value pairs; the query splits each at '=',
                    // keeps pairs whose trimmed name matches "GPSUart" ignoring case, and yields
                    // the trimmed value, so " gpsuart = Uart1 " gives optName "GPSUart" and optVal
                    // "Uart1".
                    string[] optionArr = supportedDevice.Split(new char[] { ',' });
                    var query = from opts in optionArr
                                select new
                                {
                                    optArr = opts.Split(new char[] { '=' })
                                }
                            into a
                            from oName in optionNames
                            where string.Compare(a.optArr[0].Trim(), oName, true) == 0
                            select new { optName = oName, optVal = a.optArr[1].Trim() };

                    foreach (var optNV in query)
                    {
                        if (optNV.optName == "GPSUart")
                        {
                            // The UART is claimed only when no "Interface" is stored yet, so
                            // reopening the form for a GPS that already owns its UART does not
                            // register it a second time.
                            if (!deviceSetting.ContainsKey("Interface"))
                            {
                                // When CanRemoveSelectedDevice returns false the UART is reported
                                // as already in use and the method returns false before any
                                // setting changes or the form is shown.
                                if (!plchipConfig.CanRemoveSelectedDevice(optNV.optVal))
                                {
                                    ErrorMessageBox.ShowDialog(string.Format("ERROR: Cannot add {0}. {1} is already in use.", plchipDevice.Name, optNV.optVal));
                                    return false;
                                }

                                deviceSetting["Interface"] = optNV.optVal;
                                // The UART is added to the selected devices when IsDeviceSelected
                                // says it is absent, before selectedPlchipDevices is indexed by
                                // its name on the next step.
                                if (!plchipConfig.IsDeviceSelected(optNV.optVal))
                                {
                                    plchipConfig.AddSelectedDevice(targetFunctionInfo, optNV.optVal, enumVariableTypes.Default);
                                }
                                plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[optNV.optVal]);
                                // Marks the UART's properties read-only with the GPS named as
                                // owner; RemoveDevice clears this again.
                                Uart.SetPropertyReadOnly(targetFunctionInfo, deviceSetting["Interface"], plchipDevice.Name, true);
                            }
                        }
                    }
                }
            }

            // Any settings written above stay in place even when the form is cancelled; only the
            // return value reflects the dialog result.
            if (new GPSPropertiesForm(plchipConfig, deviceSetting, plchipDevice, targetFunctionInfo, (baseTarget == null)).ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes plchip ld main code
        /// </summary>
        /// <param name="generateTargetCode">_GenerateTargetCode object</param>
        /// <param name="deviceTypeList">DeviceTypeList object</param>
        /// <param name="index">index that GPS is in the displayed list</param>
        /// <param name="plchipConfig">_plchipConfig</param>
        /// <returns>Txt for GenerateTargetCode.WriteLdMainStartInit()</returns>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Nothing is written unless the base class initialisation succeeds first.
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                DeviceSetting deviceSettings = generateTargetCode.DeviceSettings.GetProperties(this.plchipDevice.Name);
                PlchipDevices plchipDevices = new PlchipDevices();
                // Expands the stored "Interface" name into the devices it refers to, resolved
                // against the selected devices.
                plchipDevices.Parse(generateTargetCode, deviceSettings["Interface"], deviceTypeList.plchipConfig.selectedPlchipDevices);

                int busIndex = 0;
                // Only the first device whose name starts with "Uart" (case-insensitive) is used;
                // the method returns on it either way, and returns false if no such device exists.
                for (int i = 0; i < plchipDevices.Count; i++)
                {
                    PlchipDevice plchipDevice = plchipDevices.Values[i];
                    if (plchipDevice.Name.StartsWith("Uart", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceSetting uartDeviceSettings = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                        // The bus index is the UART's position among the "Bus" devices; for
                        // example, if it is the third key there, IndexOfKey gives 2 and the line
                        // written is GPS::GPS::Init(fdBusDevices[2],2,9600,4800);.
                        busIndex = deviceTypeList["Bus"].IndexOfKey(plchipDevice.Name);
                        // A UART with no settings stops generation with a logged error and false,
                        // so no init call is emitted.
                        if (uartDeviceSettings == null)
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR Finding Uart settings GPS Interface {0}", plchipDevice.Name));
                            return false;
                        }

                        generateTargetCode.Write(string.Format("GPS::GPS::Init(fdBusDevices[{0}],2,9600,4800);", busIndex));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This device is being removed.
        /// Reset any properties that might have been changed due to this device being added.
        /// </summary>
        /// <param name="targetFunctionInfo">function information</param>
        /// <param name="plchipConfig">Plchip configuration</param>
        /// <param name="deviceSetting">dictionary of device settings</param>
        /// <param name="plchipDevice">current PlchipDevice</param>
        /// <param name="checkOkDeleteOnly">flag to only check if this device can be deleted or to do the actual deletion.</param>
        /// <returns>a true if order to remove device was successful</returns>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // A check-only call returns true without touching anything, so a GPS can always be
            // deleted.
            if (!checkOkDeleteOnly)
            {
                if (deviceSetting.ContainsKey("Interface"))
                {
                    string deviceName = deviceSetting["Interface"];
                    // The UART's claim is released only when a name is stored and
                    // CanRemoveSelectedDevice returns false for it.
                    if (!string.IsNullOrEmpty(deviceName) && !plchipConfig.CanRemoveSelectedDevice(deviceName))
                    {
                        PlchipDevices devicesToReset = new PlchipDevices();
                        // Parse is given no code generator here, only the interface name and the
                        // selected devices.
                        devicesToReset.Parse(null, deviceName, plchipConfig.selectedPlchipDevices);
                        foreach (KeyValuePair<string, PlchipDevice> kvp in devicesToReset)
                        {
                            // For each device behind the interface, its entries are deleted from
                            // the GPS settings, it leaves the in-use list by key, and its
                            // properties become editable again with no owner.
                            Device.DeleteSettings(deviceSetting, kvp.Value);
                            plchipConfig.inUseDevices.Remove(kvp.Key);
                            Uart.SetPropertyReadOnly(targetFunctionInfo, kvp.Key, null, false);
                        }
                    }

                    // "Interface" is removed even when no UART was released, so a later
                    // DisplayProperties call will try to claim one again.
                    deviceSetting.Remove("Interface");
                }
            }

            // The actual removal path also always reports success.
            return true;
        }

        /// <summary>
        /// Load settings for device
        /// </summary>
        /// <param name="targetFunctionInfo">function information</param>
        /// <param name="plchipConfig">Plchip configuration</param>
        /// <param name="deviceSetting">device settings</param>
        /// <param name="plchipDevice">plchip device</param>
        /// <param name="xmlDev">Xml document (settings file) opened</param>
        /// <param name="dictOpt">dictionary of options</param>
        /// <returns>a true or false if load was successful</returns>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            // Only a device named exactly "GPS" (case-sensitive) is loaded here; any other name
            // returns false.
            if (plchipDevice.Name == "GPS")
            {
                string[] optionNames = new string[] { "GPSUart" };
                string options;
                // Returns false when the file gives no "Options" entry, and true once it does,
                // even if no "GPSUart" pair is found in it.
                if (dictOpt.ContainsKey("Options"))
                {
                    dictOpt.TryGetValue("Options", out options);
                    string[] optionArr = options.Split(new char[] { ',' });
                    // Same name=value parsing as DisplayProperties, matched against "GPSUart"
                    // ignoring case.
                    var query = from opts in optionArr
                                select new
                                {
                                    optArr = opts.Split(new char[] { '=' })
                                }
                            into a
                            from oName in optionNames
                            where string.Compare(a.optArr[0].Trim(), oName, true) == 0
                            select new { optName = oName, optVal = a.optArr[1].Trim() };

                    foreach (var optNV in query)
                    {
                        if (optNV.optName == "GPSUart")
                        {
                            // Unlike DisplayProperties, loading neither checks
                            // CanRemoveSelectedDevice nor an existing "Interface"; it overwrites
                            // the setting and claims the UART directly.
                            deviceSetting["Interface"] = optNV.optVal;
                            if (!plchipConfig.IsDeviceSelected(optNV.optVal))
                            {
                                plchipConfig.AddSelectedDevice(targetFunctionInfo, optNV.optVal, enumVariableTypes.Default);
                            }
                            // The UART is added to the selected devices first if needed, so the
                            // lookup by name finds it before it joins the in-use list.
                            plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[optNV.optVal]);
                            Uart.SetPropertyReadOnly(targetFunctionInfo, deviceSetting["Interface"], plchipDevice.Name, true);
                        }
                    }

                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Binds a cellular modem to a UART and a power GPIO output, then drives it from generated C code.
 * DisplayProperties and PlchipTargetLoadDeviceSettings both read an Options string of name=value
 * pairs. They store the chosen UART under the Interfaces key and the pin under CellPowerGpioPin in
 * deviceSetting, and register both in plchipConfig (selectedPlchipDevices, inUseDevices), with the
 * UART forced to flow control and made read-only. During generation WriteLdMainStartInit turns
 * those two keys into an EZ_Cell_Init call, WriteLDEndLadderScan and WriteLDStop_ResetCode add the
 * per-scan and stop calls, and RemoveDevice releases the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Parsing;
using LDVerify.Compile;
using Telvotec.LDDLL;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework;
using System.Xml.Linq;
using Telvotec.Util;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.Collections;
using Telvotec.Controls;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class Cellular : Device
    {
        public Cellular(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }

        /// <summary>
        /// Binds the target's Cellular options into deviceSetting, then shows the properties form.
        /// Returns true only when the form closes with OK, and returns false as soon as a UART or
        /// pin cannot be claimed, after showing an error box. When the function has no BaseTarget,
        /// option binding is skipped and the form opens with its last argument true.
        /// </summary>
        public static bool DisplayProperties(
            TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            bool retV = false;
            Target target = targetFunctionInfo.BaseTarget;

            if (target != null)
            {
                string associatedDevices;

                // if add new device or no associated device defined in PlchipDevices.xml file - backward compatiablity
                // ...then use this period of time when user adds new device to create name association for use when device
                // ...gets created along with the  associated data for use by this device's code generation
                if ((associatedDevices = target.GetTargetSupportedDeviceSetting("Cellular", EZ_SETTINGS_NODE_NAME.Options.ToString())) != null)
                {
                    string[] optionNames = new string[] { "CellUart", "CellPower" };

                    // Splits options such as "CellUart=UART1, cellpower=GPIO4" on commas and then
                    // on '='. It keeps entries whose name equals CellUart or CellPower ignoring
                    // case, and yields the canonical name with the trimmed value, here (CellUart,
                    // UART1) and (CellPower, GPIO4); other names are dropped.
                    var query =
                        from opts in associatedDevices.Split(',')
                        select new { opts, optArr = opts.Split('=') } into a
                        from oName in optionNames
                        where (string.Compare(a.optArr[0].Trim(), oName, true) == 0)
                        select new { a, oName } into a
                        select new { Name = a.oName, Value = a.a.optArr[1].Trim() };

                    foreach (var optItem in query)
                    {
                        // add to device settings
                        if (optItem.Name == "CellUart")
                        {
                            // Only binds a UART when none is stored yet, so reopening the
                            // properties of an existing device keeps its current UART.
                            if (!deviceSetting.ContainsKey(EZ_SETTINGS_NODE_NAME.Interfaces.ToString()))
                            {
                                // Fails before any state changes for this option if the UART
                                // cannot be added with flow control.
                                if (!Uart.CanAddSelectedDeviceWithFlowControl(plchipConfig, optItem.Value))
                                {
                                    ErrorMessageBox.ShowDialog(string.Format("ERROR: Cannot add {0}. {1} is already in use.", plchipDevice.Name, optItem.Value));
                                    return retV;
                                }

                                deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()] = optItem.Value;
                                // Selects the UART first when it isn't already, so the
                                // selectedPlchipDevices lookup below finds it before it is
                                // recorded as in use.
                                if (!plchipConfig.IsDeviceSelected(optItem.Value))
                                {
                                    plchipConfig.AddSelectedDevice(targetFunctionInfo, optItem.Value, enumVariableTypes.Default);
                                }
                                plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[optItem.Value]);
                                // Turns on the UART's flow control and locks that property as
                                // read-only under this device's name; RemoveDevice reverses both.
                                Uart.SetPropertyUseFlowControl(targetFunctionInfo, plchipConfig, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], true);
                                Uart.SetPropertyReadOnly(targetFunctionInfo, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], plchipDevice.Name, true);
                            }
                        }
                        else if (optItem.Name == "CellPower")
                        {
                            // Buld30 Block for new features that require multiple I/O lines including optional functionality including
                            // ...disable ability to require using of default build's general purpose input(s) / output(s).  Issue
                            // ...discovered real time, at trade show!
                            if (!deviceSetting.ContainsKey("CellPowerGpioPin"))
                            {
                                // Claims the pin as an output. A false result means it is already
                                // taken, which aborts with an error, while any UART bound earlier
                                // in this loop stays bound.
                                if (plchipConfig.AddSelectedDevice(optItem.Value, enumVariableTypes.Output,false))
                                {
                                    deviceSetting.Add("CellPowerGpioPin", optItem.Value);
                                }
                                else
                                {
                                    ErrorMessageBox.ShowDialog(string.Format("ERROR: Cannot add {0}. {1} is already in use.", plchipDevice.Name, optItem.Value));
                                    return retV;
                                }
                            }
                        }
                    }
                }

                // Whether or not options were bound, the form opens with its last argument false
                // when a target exists.
                CellularPropertiesForm dlg = new CellularPropertiesForm(plchipConfig,
                    deviceSetting, plchipDevice, targetFunctionInfo, false);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retV = true;
                }
            }
            else
            {
                CellularPropertiesForm dlg = new CellularPropertiesForm(plchipConfig,
                    deviceSetting, plchipDevice, targetFunctionInfo, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    retV = true;
                }
            }

            return retV;
        }

        /// <summary>
        /// Emits EZ_Cell_Init after the base init. It requires a CellPowerGpioPin that is still a
        /// selected device, and a UART among the Interfaces devices with CtsRtsHdwFlwCtrEnabled
        /// set. Each failure logs an error and returns false, which stops DeviceList's loop.
        /// </summary>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                return false;
            }

            DeviceSetting deviceSetting =
                    ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);

            uint gpioInitMask = 0;

            // this needs to be placed here for completion prior to seeking assoicated devices creating, using them
            // ...for PlchipDevices.Parse(...)
            if (!deviceSetting.ContainsKey("CellPowerGpioPin") ||
                !deviceTypeList.plchipConfig.selectedPlchipDevices.ContainsKey(deviceSetting["CellPowerGpioPin"]))
            {
                // A pin key that points at a device no longer selected is reported the same way as
                // a missing key.
                generateTargetCode.WriteLogOut(
                    string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));

                return false;
            }

            PlchipDevice cellularPower = deviceTypeList.plchipConfig.selectedPlchipDevices[deviceSetting["CellPowerGpioPin"]];
            // Packs the power pin's first entry as Pin2 * 32 + Pin3, e.g. Pin2 = 1 and Pin3 = 5
            // give 37.
            gpioInitMask = (uint)((cellularPower.plchipPins.Values[0].Pin2 * 32) + cellularPower.plchipPins.Values[0].Pin3);

            PlchipDevices plchipDevices = new PlchipDevices();

            // Resolves the stored Interfaces value into devices taken from selectedPlchipDevices.
            plchipDevices.Parse(generateTargetCode, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], deviceTypeList.plchipConfig.selectedPlchipDevices);
            // Stays -1 when no UART is found, which the check below reports as a settings error.
            int devIndex = -1;
            PlchipDevice device;

            for (int i = 0; i < plchipDevices.Count; i++)
            {
                device = plchipDevices.Values[i];
                // Only the first device whose name starts with UART, in any case, is checked; the
                // loop breaks after it.
                if (device.Name.StartsWith("UART", StringComparison.OrdinalIgnoreCase))
                {
                    DeviceSetting relatedUartsDeviceSetting =
                        ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(device.Name);

                    if (!relatedUartsDeviceSetting.ContainsKey("CtsRtsHdwFlwCtrEnabled") ||
                        relatedUartsDeviceSetting["CtsRtsHdwFlwCtrEnabled"].Equals(false.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        // A missing flow-control setting counts the same as an explicit False.
                        generateTargetCode.WriteLogOut(
                            String.Format(
                            "ERROR Flow control must be enabled for Cellular: {0}, check device properties", device.Name));
                        return false;
                    }

                    // The UART's position in the sorted Bus device list becomes the fdBusDevices
                    // subscript in the emitted call, e.g. EZ_Cell_Init(fdBusDevices[2], 37);.
                    devIndex = deviceTypeList[EZ_DEVICE_NAMES.Bus.ToString()].IndexOfKey(device.Name);
                    break;
                }
            }

            if (devIndex < 0)
            {
                generateTargetCode.WriteLogOut(
                String.Format(
                "ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));

                return false;
            }

            // Written only after both the pin check and the UART check pass.
            generateTargetCode.Write(string.Format("EZ_Cell_Init(fdBusDevices[{0}], {1});",
                devIndex, gpioInitMask));

            return true;
        }

        /// <summary>
        /// Adds EZ_Cell_RunEngine only on the pass with pre false, after the base's output.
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
                generateTargetCode.Write("EZ_Cell_RunEngine();");
            }

            return true;
        }

        /// <summary>
        /// Emits EZ_Cell_DeInit after the base's stop and reset code.
        /// </summary>
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (!base.WriteLDStop_ResetCode(generateTargetCode, index))
            {
                return false;
            }

            generateTargetCode.Write("EZ_Cell_DeInit();");

            return true;
        }

        /// <summary>
        /// Releases what the binding code claimed and always returns true. With null settings, or
        /// with checkOkDeleteOnly set, nothing is changed and the delete is permitted.
        /// </summary>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting,
            PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            if (deviceSetting == null)
            {
                return true;
            }

            // check here if called by "VelvoVex.LDObjects.Device.WriteLdFunctionBlockCode(GenerateCCode generateTargetCode)"
            // ...do the work here if the I/O Configuration Manager will not allow the device to be removed with its "X" buttston
            // ...but this is done by DeviceDelete.cs
            //
            // ..."checkOkDeleteOnly" variable is true when LD Object Explorer Wants Permission from device add on 
            // ...to remove a device.
            if (!checkOkDeleteOnly)
            {
                if (deviceSetting.ContainsKey(EZ_SETTINGS_NODE_NAME.Interfaces.ToString()))
                {
                    string interfaces = deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()];
                    if (!String.IsNullOrEmpty(interfaces))
                    {
                        // be sure it was not used somewhere else
                        if (!plchipConfig.CanRemoveSelectedDevice(interfaces))
                        {
                            // Runs only when CanRemoveSelectedDevice reports false. Each device
                            // parsed from Interfaces has its settings deleted, leaves
                            // inUseDevices, and gets its flow control turned off and its read-only
                            // lock cleared.
                            PlchipDevices plchipDevices = new PlchipDevices();
                            plchipDevices.Parse(null, interfaces, plchipConfig.selectedPlchipDevices);
                            foreach (KeyValuePair<string, PlchipDevice> pair in plchipDevices)
                            {
                                Device.DeleteSettings(deviceSetting, pair.Value);
                                plchipConfig.inUseDevices.Remove(pair.Key);
                                Uart.SetPropertyUseFlowControl(targetFunctionInfo, plchipConfig, pair.Key, false);
                                Uart.SetPropertyReadOnly(targetFunctionInfo, pair.Key, null, false);
                            }
                        }
                    }

                    // The Interfaces key is dropped even when it was empty or no device was
                    // released.
                    deviceSetting.Remove(EZ_SETTINGS_NODE_NAME.Interfaces.ToString());
                }

                if (deviceSetting.ContainsKey("CellPowerGpioPin"))
                {
                    // Deselects the power pin before dropping its key.
                    if (deviceSetting["CellPowerGpioPin"] != null)
                    {
                        plchipConfig.RemoveSelectedDevice(null, deviceSetting["CellPowerGpioPin"]);
                    }

                    deviceSetting.Remove("CellPowerGpioPin");
                }
            }

            return true;
        }


        /// <summary>
        /// Performs the same option binding when settings are loaded, but only for a device named
        /// Cellular that has an Options entry; any other case returns false. It overwrites stored
        /// keys instead of keeping them, and silently skips a UART that cannot take flow control.
        /// </summary>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig,
            DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            string strOpts;
            if (plchipDevice.Name == "Cellular")
            {
                string[] optionNames = new string[] { "CellUart", "CellPower" };

                if (dictOpt.ContainsKey("Options"))
                {
                    // TryGetValue cannot miss here because the key was just checked.
                    dictOpt.TryGetValue("Options", out strOpts);
                    var query =
                        from opts in strOpts.Split(',')
                        select new { opts, optArr = opts.Split('=') } into a
                        from oName in optionNames
                        where (string.Compare(a.optArr[0].Trim(), oName, true) == 0)
                        select new { a, oName } into a
                        select new { Name = a.oName, Value = a.a.optArr[1].Trim() };

                    foreach (var optItem in query)
                    {
                        // add to device settings
                        if (optItem.Name == "CellUart")
                        {
                            if (Uart.CanAddSelectedDeviceWithFlowControl(plchipConfig, optItem.Value))
                            {
                                deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()] = optItem.Value;
                                if (!plchipConfig.IsDeviceSelected(optItem.Value))
                                {
                                    plchipConfig.AddSelectedDevice(targetFunctionInfo, optItem.Value, enumVariableTypes.Default);
                                }
                                plchipConfig.inUseDevices.Add(plchipConfig.selectedPlchipDevices[optItem.Value]);
                                Uart.SetPropertyUseFlowControl(targetFunctionInfo, plchipConfig, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], true);
                                Uart.SetPropertyReadOnly(targetFunctionInfo, deviceSetting[EZ_SETTINGS_NODE_NAME.Interfaces.ToString()], plchipDevice.Name, true);
                            }
                        }
                        else if (optItem.Name == "CellPower")
                        {
                            // A pin that is already taken shows an error and returns false;
                            // bindings from earlier entries stay.
                            if (plchipConfig.AddSelectedDevice(optItem.Value, enumVariableTypes.Output, false))
                            {
                                deviceSetting["CellPowerGpioPin"] = optItem.Value;
                            }
                            else
                            {
                                ErrorMessageBox.ShowDialog(string.Format("ERROR: Cannot add {0}. {1} is already in use.", plchipDevice.Name, optItem.Value));
                                return false;
                            }
                        }
                    }

                    // Returns true once every matched option was processed, even if none matched.
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Generates the C driver calls for a PLCHIP target's analog devices and manages their settings. It
 * picks its code by the device's ClassBus and ClassDriver: the internal plchip_pxx_analog block,
 * or the SPI converters mcp3204, ads8341 and dac8552. Overrides of the Device hooks write global
 * definitions, start-up initialisation, per-scan reads and writes, and close calls. SPI settings
 * are DeviceSetting keys ending in CHnEn and CHnVar, grouped under a chip-select prefix that
 * GetPortCsPrefixes extracts for the init, read and write methods. Static helpers show property
 * dialogs, emit single AI/AO expressions, remove child devices and load the internal block's
 * channels from project XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Telvotec.Collections;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using LDVerify.Compile;

using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Analog device. The overrides that call their base hook return false as soon as that hook
    /// fails, so device-level output only follows successful base output.
    /// </summary>
    public class Analog : Device
    {
        /// <summary>
        /// Device keeps the device, and every method here reads its ClassBus, ClassDriver and Name
        /// through plchipDevice.
        /// </summary>
        public Analog(PlchipDevice plchipDevice) : base(plchipDevice) { }

        /// <summary>
        /// Returns the distinct chip-select prefixes configured for an SPI converter, in the order
        /// the setting keys enumerate. Init, ReadAllInputs and WriteAllOutputs each loop over this
        /// result.
        /// </summary>
        private string[] GetPortCsPrefixes(DeviceSetting deviceSetting)
        {
            // Other drivers have no prefix scheme and get null, so every caller tests for null
            // before looping.
            if (this.plchipDevice.ClassDriver == "mcp3204" || this.plchipDevice.ClassDriver == "ads8341" || this.plchipDevice.ClassDriver == "dac8552")
            {
                // A group is found only through its CH0En key, whatever channels it enables. A
                // group with no CH0En key is not listed at all.
                List<string> channelPorts = new List<string>(deviceSetting.Keys.Where(d => d.EndsWith("CH0En")).ToList());
                string[] portSplits;
                // There is one slot per matching key, so the array length equals the number of
                // configured groups.
                string[] CsPrefixes = new string[channelPorts.Count];
                int index = 0;
                foreach (string port in channelPorts)
                {
                    // Each matching key must contain at least two underscores, or indexing
                    // portSplits[2] throws. The leading segment and the trailing CH0En segment are
                    // dropped.
                    portSplits = port.Split(new char[] { '_' });
                    // For example, the key "X_A_B_CH0En" splits into X, A, B, CH0En and yields the
                    // prefix "A_B".
                    CsPrefixes[index++] = portSplits[1] + "_" + portSplits[2];
                }
                return CsPrefixes;
            }
            return null;
        }

        /// <summary>
        /// Emits global definitions. The base hook runs first, and only the three SPI converters
        /// add anything of their own.
        /// </summary>
        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index)) return false;

            if (this.plchipDevice.ClassBus == "SPI")
            {
                // The indexer takes the device's Name. WriteLdMainStartInit reads the same
                // settings with GetProperties instead.
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings[plchipDevice.Name];
                if (this.plchipDevice.ClassDriver == "mcp3204" || this.plchipDevice.ClassDriver == "ads8341" || this.plchipDevice.ClassDriver == "dac8552")
                {
                    // The form's own writer decides success, and its result is returned unchanged.
                    return AnalogChannelDevicePropertiesForm.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, deviceSetting, index, this.plchipDevice.ClassDriver);
                }
            }

            // Any other bus or driver needs nothing beyond the base output.
            return true;
        }

        /// <summary>
        /// Emits start-up C code after the base hook. It writes one init call for the internal
        /// analog block and one per chip-select group for ads8341.
        /// </summary>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig)) return false;

            // These settings are read before the bus check because both branches below use them.
            DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (this.plchipDevice.ClassBus == "Internal" && this.plchipDevice.ClassDriver == "plchip_pxx_analog")
            {
                // Pin bits are ORed onto this fixed starting value. If AI3 is configured, 1 << 3 =
                // 0x8 and the mask becomes 0x00210008.
                UInt32 pinMask = 0x00210000;
                if (deviceSetting.ContainsKey("AnalogInputs"))
                {
                    PlchipDevices devices = new PlchipDevices();
                    // The AnalogInputs text is rebuilt into a device collection so that the
                    // channel names can be read back as keys.
                    devices.Parse(null, deviceSetting["AnalogInputs"], deviceTypeList.plchipConfig.selectedPlchipDevices);
                    int pin;
                    for (int i = 0; i < devices.Keys.Count; i++)
                    {
                        // If the text after the first two characters is not an integer, TryParse
                        // fails and that key adds no bit.
                        if (int.TryParse(devices.Keys[i].Substring(2), out pin))	//AIxx device, where xx equals a numeric value starting with 0
                            pinMask |= (UInt32)(1 << pin);
                    }
                }
                // X8 writes eight upper-case hex digits, so index 1 with the mask above gives
                // DrvApi_io_PLCHIP_Pxx_analog_Init(fdDevices[1], 0x00210008);.
                generateTargetCode.Write(string.Format("DrvApi_io_PLCHIP_Pxx_analog_Init(fdDevices[{0}], 0x{1:X8});", index, pinMask));
            }
            else if (this.plchipDevice.ClassBus == "SPI" && (plchipDevice.ClassDriver == "ads8341"))
            {
                // Only ads8341 gets an init call here. mcp3204 and dac8552 get nothing beyond the
                // base output in this hook.
                string[] CsPrefixes = GetPortCsPrefixes(deviceSetting);
                if (CsPrefixes != null)
                {
                    foreach (string CsPrefix in CsPrefixes)
                    {
                        // With index 0 and prefix "A_B" this writes
                        // DrvApi_ads8341_Init(fdDevices[0], &sspDevCfg_ads8341_A_B, 0x01);. That
                        // symbol must be defined in the generated C under exactly this name.
                        generateTargetCode.Write(string.Format("DrvApi_ads8341_Init(fdDevices[{0}], &sspDevCfg_{1}_{2}, 0x01);", index, plchipDevice.ClassDriver, CsPrefix));
                    }
                }
            }

            // Missing settings or a null prefix list emit nothing and still count as success.
            return true;
        }

        /// <summary>
        /// Closes the handle opened for this device slot. It writes the call directly and does not
        /// call the base hook.
        /// </summary>
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            generateTargetCode.Write(string.Format("DrvApiClose(fdDevices[{0}]);", index));
            return true;
        }

        /// <summary>
        /// Opens the configuration dialog for the device's bus and driver. It returns true only
        /// when the user confirms with OK, and false on cancel or an unhandled bus or driver.
        /// </summary>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            if (plchipDevice.ClassBus == "Internal")
            {
                InternalAnalogIoPropertiesForm propertiesForm = new InternalAnalogIoPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                // The internal form edits deviceSetting itself, so only the dialog result is
                // passed back.
                if (propertiesForm.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
            }
            else if (plchipDevice.ClassBus == "SPI")
            {
                // mcp3204 uses a list form with one row per chip-select group. The callbacks below
                // fill rows and open the per-group channel editor.
                if (plchipDevice.ClassDriver == "mcp3204")
                {
                    SPIDeviceListPropertiesForm propertiesForm = new SPIDeviceListPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                    propertiesForm.AddListViewColumn("Input Channels", 90);
                    propertiesForm.AddListViewColumn("Variables", 180);
                    // Rows come only from keys ending in CH0En, which matches GetPortCsPrefixes,
                    // so each group appears once.
                    propertiesForm.ShowDevicesWhere = delegate(string d) { return d.EndsWith("CH0En"); };
                    // This builds the two extra columns. For example, CH0En "True" with CH0Var
                    // "Speed" and CH3En "TRUE" with CH3Var "Temp" give channels "0, 3" and
                    // variables "Speed, Temp".
                    propertiesForm.ShowDevicesItem = delegate(ListViewItem item, string prefix)
                    {
                        string channels = "";
                        string variables = "";
                        string enabled;
                        for (int channel = 0; channel < 4; channel++)
                        {
                            // A channel with no CHnEn key is skipped without error.
                            if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}En", channel), out enabled))
                            {
                                // The comparison ignores case, so "true" and "TRUE" both enable a
                                // channel. Any other text leaves the channel out.
                                if (enabled.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (channels.Length > 0) channels += ", ";
                                    channels += channel;
                                    // The enabled string is reused to receive the variable name. A
                                    // channel listed without a CHnVar key adds nothing to the
                                    // variables column.
                                    if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}Var", channel), out enabled))
                                    {
                                        if (variables.Length > 0) variables += ", ";
                                        variables += enabled;
                                    }
                                }
                            }
                        }
                        item.SubItems.Add(channels);
                        item.SubItems.Add(variables);
                    };
                    // The first two sub-items of the row identify the group. The final false asks
                    // for a real removal, not a check.
                    propertiesForm.RemoveDevice = delegate(ListViewItem item) { AnalogChannelDevicePropertiesForm.RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, item.SubItems[0].Text, item.SubItems[1].Text, false); };
                    // Adding passes null identifiers so the editor starts a new group with four
                    // bidirectional channels.
                    propertiesForm.AddClick = delegate()
                    {
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, null, null, 4, true/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };
                    // Editing passes the row's identifiers so the editor opens the existing group
                    // with the same channel count.
                    propertiesForm.PropertiesClick = delegate(ListViewItem item)
                    {
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, item.SubItems[0].Text, item.SubItems[1].Text, 4, true/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };

                    // Only OK reports a change. Adds or removes made through the callbacks before
                    // a cancel are not undone here.
                    if (propertiesForm.ShowDialog() == DialogResult.OK)
                    {
                        return true;
                    }
                }
                else if (plchipDevice.ClassDriver == "ads8341")
                {
                    // ads8341 is set up exactly like mcp3204, with four bidirectional channels.
                    SPIDeviceListPropertiesForm propertiesForm = new SPIDeviceListPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                    propertiesForm.AddListViewColumn("Input Channels", 90);
                    propertiesForm.AddListViewColumn("Variables", 180);
                    propertiesForm.ShowDevicesWhere = delegate(string d) { return d.EndsWith("CH0En"); };
                    propertiesForm.ShowDevicesItem = delegate(ListViewItem item, string prefix)
                    {
                        string channels = "";
                        string variables = "";
                        string enabled;
                        for (int channel = 0; channel < 4; channel++)
                        {
                            if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}En", channel), out enabled))
                            {
                                if (enabled.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (channels.Length > 0) channels += ", ";
                                    channels += channel;
                                    if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}Var", channel), out enabled))
                                    {
                                        if (variables.Length > 0) variables += ", ";
                                        variables += enabled;
                                    }
                                }
                            }
                        }
                        item.SubItems.Add(channels);
                        item.SubItems.Add(variables);
                    };
                    propertiesForm.RemoveDevice = delegate(ListViewItem item) { AnalogChannelDevicePropertiesForm.RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, item.SubItems[0].Text, item.SubItems[1].Text, false); };
                    propertiesForm.AddClick = delegate()
                    {
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, null, null, 4, true/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };
                    propertiesForm.PropertiesClick = delegate(ListViewItem item)
                    {
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, item.SubItems[0].Text, item.SubItems[1].Text, 4, true/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };

                    if (propertiesForm.ShowDialog() == DialogResult.OK)
                    {
                        return true;
                    }
                }
                else if (plchipDevice.ClassDriver == "dac8552")
                {
                    // dac8552 uses the same list form, but its editor below is opened with two
                    // channels and bidirectional set to false.
                    SPIDeviceListPropertiesForm propertiesForm = new SPIDeviceListPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                    propertiesForm.AddListViewColumn("Input Channels", 90);
                    propertiesForm.AddListViewColumn("Variables", 180);
                    propertiesForm.ShowDevicesWhere = delegate(string d) { return d.EndsWith("CH0En"); };
                    // The row builder still scans channels 0 to 3. Channels that have no keys are
                    // simply skipped.
                    propertiesForm.ShowDevicesItem = delegate(ListViewItem item, string prefix)
                    {
                        string channels = "";
                        string variables = "";
                        string enabled;
                        for (int channel = 0; channel < 4; channel++)
                        {
                            if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}En", channel), out enabled))
                            {
                                if (enabled.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (channels.Length > 0) channels += ", ";
                                    channels += channel;
                                    if (GetSetting(deviceSetting, plchipDevice, prefix, string.Format("CH{0}Var", channel), out enabled))
                                    {
                                        if (variables.Length > 0) variables += ", ";
                                        variables += enabled;
                                    }
                                }
                            }
                        }
                        item.SubItems.Add(channels);
                        item.SubItems.Add(variables);
                    };
                    propertiesForm.RemoveDevice = delegate(ListViewItem item) { AnalogChannelDevicePropertiesForm.RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, item.SubItems[0].Text, item.SubItems[1].Text, false); };
                    propertiesForm.AddClick = delegate()
                    {
                        // A new dac8552 group is edited with two channels, unlike the four used
                        // for the input converters.
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, null, null, 2, false/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };
                    propertiesForm.PropertiesClick = delegate(ListViewItem item)
                    {
                        AnalogChannelDevicePropertiesForm propertiesADCForm = new AnalogChannelDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, item.SubItems[0].Text, item.SubItems[1].Text, 2, false/*bidirectional*/);
                        propertiesADCForm.ShowDialog();
                    };

                    if (propertiesForm.ShowDialog() == DialogResult.OK)
                    {
                        return true;
                    }
                }
            }
            // Reached on cancel, on an unknown bus or on an unhandled SPI driver.
            return false;
        }

        /// <summary>
        /// Emits one ReadAdc call per enabled channel with a variable, for each mcp3204 or ads8341
        /// chip-select group. Other devices write nothing and return true.
        /// </summary>
        public override bool ReadAllInputs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // A lookup failure clears this flag without stopping, so every missing variable is
            // logged in one pass.
            bool retVal = true;

            if (this.plchipDevice.ClassBus == "SPI")
            {
                // Settings are looked up by Name here, the same key WriteAllOutputs uses.
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings[Name];
                if (this.plchipDevice.ClassDriver == "mcp3204" || this.plchipDevice.ClassDriver == "ads8341")
                {
                    string[] CsPrefixes = GetPortCsPrefixes(deviceSetting);
                    if (CsPrefixes != null)
                    {
                        string variable;
                        string fullPrefix, varName;
                        int channel;
                        foreach (string CsPrefix in CsPrefixes)
                        {
                            // Setting keys are built from the group prefix plus "_", so GetSetting
                            // receives "A_B_" for the prefix "A_B".
                            fullPrefix = CsPrefix + "_";
                            for (channel = 0; channel < 4; channel++)
                            {
                                // A missing CHnEn key skips that channel silently.
                                if (Device.GetSetting(deviceSetting, plchipDevice, fullPrefix, string.Format("CH{0}En", channel), out variable))
                                {
                                    // The && stops before the CHnVar lookup when the channel is
                                    // not enabled. If the lookup succeeds, variable now holds the
                                    // variable name, not the flag.
                                    if (variable.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase) && Device.GetSetting(deviceSetting, plchipDevice, fullPrefix, string.Format("CH{0}Var", channel), out variable))
                                    {
                                        // A null name means the variable is unknown to the
                                        // generator, and the error names both the variable and the
                                        // device.
                                        if ((varName = generateTargetCode.GetVariableName(variable)) == null)
                                        {
                                            generateTargetCode.WriteLogOut(string.Format("ERROR Variable {0} for device {1} not found, verify project settings.", variable, Name));
                                            retVal = false;
                                        }
                                        else
                                        {
                                            // With index 2, prefix "A_B", channel 1, variable v
                                            // and driver mcp3204 this writes
                                            // DrvApi_mcp3204_ReadAdc(fdDevices[2],
                                            // &sspDevCfg_mcp3204_A_B, 1, &v);, passing the
                                            // variable's address so the driver can store the
                                            // sample.
                                            generateTargetCode.Write(string.Format("DrvApi_{4}_ReadAdc(fdDevices[{0}], &sspDevCfg_{4}_{1}, {2}, &{3});",
                                                index, CsPrefix, channel, varName, plchipDevice.ClassDriver));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // False here means at least one error line was logged, though calls for the other
            // channels were still written.
            return retVal;
        }

        /// <summary>
        /// The output counterpart of ReadAllInputs, applied only to dac8552. It uses the same
        /// prefix, key and error-collection rules.
        /// </summary>
        public override bool WriteAllOutputs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            bool retVal = true;

            if (this.plchipDevice.ClassBus == "SPI")
            {
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings[Name];
                if (this.plchipDevice.ClassDriver == "dac8552")
                {
                    string[] CsPrefixes = GetPortCsPrefixes(deviceSetting);
                    if (CsPrefixes != null)
                    {
                        string variable, varName;
                        string fullPrefix;
                        int channel;
                        foreach (string CsPrefix in CsPrefixes)
                        {
                            fullPrefix = CsPrefix + "_";
                            // All four channel numbers are checked even though the dac8552 editor
                            // configures two. Absent keys are skipped.
                            for (channel = 0; channel < 4; channel++)
                            {
                                if (Device.GetSetting(deviceSetting, plchipDevice, fullPrefix, string.Format("CH{0}En", channel), out variable))
                                {
                                    if (variable.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase) && Device.GetSetting(deviceSetting, plchipDevice, fullPrefix, string.Format("CH{0}Var", channel), out variable))
                                    {
                                        if ((varName = generateTargetCode.GetVariableName(variable)) == null)
                                        {
                                            generateTargetCode.WriteLogOut(string.Format("ERROR Variable {0} for device {1} not found, verify project settings.", variable, Name));
                                            retVal = false;
                                        }
                                        else
                                        {
                                            // The variable is passed by value, for example
                                            // DrvApi_dac8552_WriteDac(fdDevices[0],
                                            // &sspDevCfg_dac8552_A_B, 1, v);.
                                            generateTargetCode.Write(string.Format("DrvApi_{4}_WriteDac(fdDevices[{0}], &sspDevCfg_{4}_{1}, {2}, {3});",
                                                index, CsPrefix, channel, varName, plchipDevice.ClassDriver));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds one read expression for an internal AI child device, using the index of its
        /// parent bus device in the device list. It returns null when the device does not match,
        /// the bus is not listed or the name does not start with AI.
        /// </summary>
        public static string GenerateCodeReadInput(TargetFunctionInfo targetFunctionInfo, DeviceTypeList deviceTypeList, PlchipDevice plchipDeviceBus, PlchipDevice plchipDevice, string varName)
        {
            if (plchipDevice.ClassBus == "Analog I/O" && plchipDevice.ClassDriver == "plchip_pxx_analog")
            {
                int deviceIndex = deviceTypeList.GetDeviceIndex(plchipDeviceBus);
                // -1 means the parent is not in the list, so no fdDevices slot exists to read
                // from.
                if (deviceIndex == -1) return null;
                if (plchipDevice.Name.StartsWith("AI"))
                {
                    // The name's suffix is copied verbatim as the channel, so AI3 on device 0 into
                    // x gives DrvApi_io_PLCHIP_Pxx_analog_ReadAdc(fdDevices[0], 3, &x), without a
                    // trailing semicolon.
                    return string.Format("DrvApi_io_PLCHIP_Pxx_analog_ReadAdc(fdDevices[{0}], {1}, &{2})", deviceIndex, plchipDevice.Name.Substring(2), varName);
                }
            }
            // Null tells the caller this helper produced no code for the device.
            return null;
        }

        /// <summary>
        /// Write counterpart for AO child devices. It uses the same null rules, and the value is
        /// passed without an address.
        /// </summary>
        public static string GenerateCodeWriteOutput(TargetFunctionInfo targetFunctionInfo, DeviceTypeList deviceTypeList, PlchipDevice plchipDeviceBus, PlchipDevice plchipDevice, string varName)
        {
            if (plchipDevice.ClassBus == "Analog I/O" && plchipDevice.ClassDriver == "plchip_pxx_analog")
            {
                int deviceIndex = deviceTypeList.GetDeviceIndex(plchipDeviceBus);
                if (deviceIndex == -1) return null;
                // An AI device on the same bus falls through to null, so each helper covers only
                // one direction.
                if (plchipDevice.Name.StartsWith("AO"))
                {
                    // AO1 on device 0 with value y gives
                    // DrvApi_io_PLCHIP_Pxx_analog_WriteDac(fdDevices[0], 1, y).
                    return string.Format("DrvApi_io_PLCHIP_Pxx_analog_WriteDac(fdDevices[{0}], {1}, {2})", deviceIndex, plchipDevice.Name.Substring(2), varName);
                }
            }
            return null;
        }
        // Remove Devices from a device list
        private static bool _RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, string devices, bool checkOkDeleteOnly)
        {
            // A null or empty list has nothing to remove and counts as success.
            if (!string.IsNullOrEmpty(devices))
            {
                PlchipDevices Devices = new PlchipDevices();
                // The stored text is parsed back into devices so that each can be deleted through
                // the collection.
                Devices.Parse(null, devices, plchipConfig.selectedPlchipDevices);
                // In check mode every device is asked in turn, and the first refusal returns false
                // so the caller can abort before deleting anything.
                if (checkOkDeleteOnly)
                {
                    foreach (KeyValuePair<string, PlchipDevice> pair in Devices)
                    {
                        if (!Devices.Delete(targetFunctionInfo, plchipConfig, pair.Value, checkOkDeleteOnly)) //then do not delete any remaining devices
                            return false;
                    }
                }
                else
                {
                    // The first value is deleted until none remain. The loop ends only because
                    // each successful Delete removes that entry, and indexing instead of
                    // enumerating keeps it valid as the collection shrinks.
                    while (Devices.Count > 0)
                    {
                        if (!Devices.Delete(targetFunctionInfo, plchipConfig, Devices.Values[0], checkOkDeleteOnly)) return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes, or with checkOkDeleteOnly only checks, the child devices owned by this analog
        /// device. It returns false at the first refusal and true when nothing blocks.
        /// </summary>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // Without settings there is nothing to remove, so the call succeeds.
            if (deviceSetting != null)
            {
                // Inputs are handled before outputs. If removing the outputs fails, the inputs
                // have already been processed when false is returned.
                if (plchipDevice.ClassBus == "Internal" && plchipDevice.ClassDriver == "plchip_pxx_analog")
                {
                    if (deviceSetting.ContainsKey("AnalogInputs"))
                    {
                        if (!_RemoveDevice(targetFunctionInfo, plchipConfig, deviceSetting, deviceSetting["AnalogInputs"], checkOkDeleteOnly))
                            return false;
                    }
                    // Outputs are handled in the same way, and a missing key is simply skipped.
                    if (deviceSetting.ContainsKey("AnalogOutputs"))
                    {
                        if (!_RemoveDevice(targetFunctionInfo, plchipConfig, deviceSetting, deviceSetting["AnalogOutputs"], checkOkDeleteOnly))
                            return false;
                    }
                }
                else if (plchipDevice.ClassBus == "SPI")
                {
                    // SPI converters keep their channels in grouped settings, so the form's bulk
                    // removal handles them and the flag is passed through unchanged.
                    if (plchipDevice.ClassDriver == "mcp3204" || plchipDevice.ClassDriver == "ads8341" || plchipDevice.ClassDriver == "dac8552")
                    {
                        if (!AnalogChannelDevicePropertiesForm.RemoveAllDevices(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, checkOkDeleteOnly))
                            return false;
                    }
                }
            }
            // Other buses and drivers own no child devices here.
            return true;
        }

        /// <summary>
        /// Load Device properties into the DeviceSetting from the proj xml. 
        /// </summary>
        /// <param name="deviceSetting">
        /// Current dictionary of device properties that we want to add the XML properties too.
        /// </param>
        /// <param name="plchipDevice">
        /// Current Plchip Device properties
        /// </param>
        /// <param name="xmlDev">
        /// Xml of properties just read from proj xml.
        /// </param>
        /// <returns>
        /// True on success, false on failure.
        /// </returns>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string,string> dictOpt)
        {
            //Do not override the deviceSetting for this device if it already is set
            if(deviceSetting.ContainsKey("AnalogInputs") && deviceSetting.ContainsKey("AnalogOutputs"))
            {
                // The early exit needs both keys. If only one exists, loading continues and may
                // overwrite that key.
                return true;
            }
            // Variable elements are searched at any depth under xmlDev, but only in the target's
            // XML namespace.
            IEnumerable<XElement> pxds = from a in xmlDev.Descendants(PLCHIP_PXX_Target.ns + "Variable") select a;
            PlchipDevices TCE1_AINs = new PlchipDevices();
            PlchipDevices TCE1_AOUTs = new PlchipDevices();
            PlchipDevice childPlchipDevice;
            foreach (XElement pxd in pxds)
            {
                // Each element needs Name, Channel and Direction attributes. If any is missing,
                // that element is skipped.
                string Direction=null;
                string Channel=null;
                string VariableName=null;
                XAttribute attribute;
                if ((attribute = pxd.Attribute("Name")) != null)
                {
                    VariableName = attribute.Value;
                }
                if ((attribute = pxd.Attribute("Channel")) != null)
                {
                    Channel = attribute.Value;
                }
                if ((attribute = pxd.Attribute("Direction")) != null)
                {
                    Direction = attribute.Value;
                }
                if (VariableName != null && Channel != null && Direction != null )
                {
                    // Channel must name a supported device. Unknown channels give null and are
                    // ignored.
                    if(plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(Channel) )
                        childPlchipDevice = plchipConfig.plchip.SupportedPlchipDevices[Channel];
                    else childPlchipDevice=null;
                    // A channel whose pins are already used elsewhere is dropped rather than
                    // assigned twice.
                    if (childPlchipDevice != null && !plchipConfig.IsDevicePinsUsed(childPlchipDevice))	//make sure that the childPlchipDevice is not used by something else
                    {
                        // Direction is compared ignoring case against In and Out. Any other value
                        // is ignored.
                        if (string.Compare(Direction, "In", true) == 0)
                        {
                            TCE1_AINs.Add(targetFunctionInfo, Channel, VariableName, plchipConfig, enumVariableTypes.Input);
                        }
                        else if (string.Compare(Direction, "Out", true) == 0)
                        {
                            TCE1_AOUTs.Add(targetFunctionInfo, Channel, VariableName, plchipConfig, enumVariableTypes.Output);
                        }
                    }
                }
            }
            // An empty set leaves any existing AnalogInputs value untouched.
            if (TCE1_AINs.Count() > 0)
            {
                deviceSetting["AnalogInputs"] = TCE1_AINs.ToString();
            }
            if (TCE1_AOUTs.Count() > 0)
            {
                deviceSetting["AnalogOutputs"] = TCE1_AOUTs.ToString();
            }
            // Skipped elements never cause failure, so this method always reports success.
            return true;
        }
    } // End Class Analog
} // End Namespace

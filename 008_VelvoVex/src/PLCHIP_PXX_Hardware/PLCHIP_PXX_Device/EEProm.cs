using System.Collections.Generic;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.Targets;
using System.Windows.Forms;
using Telvotec.Collections;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.LDDLL;
using System.Xml.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// device class for 24AA256 I2C EEProm
    /// </summary>
    public class EEProm : Device
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="plchipDevice">target device</param>
        public EEProm(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }
        /// <summary>
        ///  write global device file descriptor device defintiions
        /// </summary>
        ///<param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <param name="index">device index in plchipDeviceList</param>
        /// <param name="deviceTypeList">device type collection</param>
        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // The base class definitions are written first; the retentive size constant is added
            // only for the EEProm chosen as the low-voltage-sense store.
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
            {
                return false;
            }
            
            string lowVoltageSenseDefine = null;
            if (generateTargetCode.DeviceSettings.ContainsKey("Low Voltage Sense"))
            {
                if (generateTargetCode.DeviceSettings["Low Voltage Sense"].ContainsKey("EEProm"))
                {
                    lowVoltageSenseDefine = generateTargetCode.DeviceSettings["Low Voltage Sense"]["EEProm"];
                }
            }
            // When no EEProm is chosen, lowVoltageSenseDefine stays null and never equals a device
            // name, so nothing extra is emitted.
            if (lowVoltageSenseDefine != plchipDevice.Name)
            {
                return true;
            }
            generateTargetCode.Write(string.Format("const uint32_t EZLadder_RetentiveNumBytes = {0};", GetRetentiveSize(generateTargetCode.DeviceSettings) ?? 0));
            return true;
        }
        /// <summary>
        /// write device init start code
        /// formerly ezl_main
        /// </summary>
        /// <param name="index">device index in plchipDeviceList</param>
        /// <param name="deviceTypeList">device type collection</param>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // all EEProm plchipDevices use a bus of some type
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                if (plchipDevice.ClassBus == "I2C")
                {
                    if (busDevice == null)
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR I2C Bus not defined for {0}, check project settings", plchipDevice.Name));
                        return false;
                    }
                    // The bus's position in the sorted "Bus" list is its fdBusDevices slot in the
                    // generated C, so it must be looked up against this same device type list.
                    int busIndex = GetBusDeviceIndex(deviceTypeList);
                    if (busIndex == -1)
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR I2C Bus not defined for {0}, check project settings", plchipDevice.Name));
                        return false;
                    }
					if(plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
					{
						if(!generateTargetCode.DeviceSettings.ContainsKey("FM24XXX") || 
							!generateTargetCode.DeviceSettings["FM24XXX"].ContainsKey("PartNumber") || 
							!generateTargetCode.DeviceSettings["FM24XXX"].ContainsKey("DeviceSelect"))
						{
							generateTargetCode.WriteLogOut(string.Format("ERROR Finding FM24XXX properties, check project settings", plchipDevice.Name));
							return false;
						}
						// The part number setting picks the chip geometry; an unknown part number
						// makes this indexer fail here instead of producing C code.
						RamtronFmDevices ramtronDevices = new RamtronFmDevices();
						RamtronFmDevice ramtronFmDevice = ramtronDevices[generateTargetCode.DeviceSettings["FM24XXX"]["PartNumber"]];
						// The DeviceSelect setting is masked with the chip's select mask and
						// shifted into place inside the generated C expression, not in C#.
						generateTargetCode.Write
							(string.Format("DrvApi_RamtronFmI2cInit2(fdDevices[{0}],fdBusDevices[{1}],({2}&{6})<<{7},0x{3:X4},0x{4:X},{5}, UINT32_MAX - 1, UINT32_MAX - 1, UINT32_MAX - 2, UINT32_MAX - 2, 0xFFFF, 0xFFFF);",
								index, busIndex, generateTargetCode.DeviceSettings["FM24XXX"]["DeviceSelect"], ramtronFmDevice.pageSelect,
								ramtronFmDevice.size, ramtronFmDevice.numAddrBytes, ramtronFmDevice.deviceSelectMask,
                                ramtronFmDevice.deviceSelectShift));
						DeviceSetting devProps = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
						if(devProps != null && devProps.ContainsKey("NumRetenBytes"))
						{
							// The retentive size call is written only when NumRetenBytes is set;
							// otherwise the init call's defaults are left as they are.
							generateTargetCode.Write(string.Format("DrvApi_EEPromSetRetenSize(fdDevices[{0}], {1});", index,devProps["NumRetenBytes"]));
						}
					}
					else
					{
						generateTargetCode.Write(string.Format("DrvApi_EEpromI2cInit(fdDevices[{0}],fdBusDevices[{1}]);", index, busIndex));
					}

                    return true;
                }
                else if (plchipDevice.ClassBus == "Internal")
                {
                    generateTargetCode.Write(string.Format("DrvApi_EEpromInit2(fdDevices[{0}], UINT32_MAX - 1, UINT32_MAX - 1, UINT32_MAX - 2, UINT32_MAX - 2, 0xFFFF, 0xFFFF);", index));
                    DeviceSetting devProps = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                    if (devProps != null && devProps.ContainsKey("NumRetenBytes"))
                    {
                        generateTargetCode.Write(string.Format("DrvApi_EEPromSetRetenSize(fdDevices[{0}], {1});", index, devProps["NumRetenBytes"]));
                    }
                    return true;
                }
                else
                {
                    // Any bus class other than I2C or Internal falls through and returns false
                    // after logging the error.
                    generateTargetCode.WriteLogOut(string.Format("ERROR Unknown Bus for {0}", plchipDevice.Name));
                }
            }
            return false;

        }
        /// <summary>
        /// write end of ld scan file device defintiions
        /// </summary>
        /// <param name="index">device index in plchipDeviceList</param>
        /// <param name="pGenerateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        internal override bool WriteLDEndLadderScan(GenerateCCode pGenerateTargetCode, int index, bool pre)
        {
            if (!pre)
            {
                // The erase runs only in the post-scan pass and only when the scan return code is
                // 2.
                pGenerateTargetCode.Write(string.Format("if(__nEzEndLdScanReturn == {0}) EZLadder_EEPromEraseUserEEProm(fdDevices[{1}]);",
                    2u, index));
            }
            return true;
        }
        /// <summary>
        /// write stop and reset code for the device
        /// </summary>
        /// <param name="index">device index in plchipDeviceList</param>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            generateTargetCode.Write(string.Format("DrvApiClose(fdDevices[{0}]);", index));
            return true;
        }
        /// <summary>
        /// display properties form
        /// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceSetting">device options display, write out device options</param>
        /// <param name="plchipDevice">plchipDevice</param>
        /// <returns>true if properties accepted</returns>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // FM24XXX is checked before the generic I2C branch so that it gets its own form; the
            // order of these branches picks which form opens.
            if (plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
            {
                RamtronFmPropertiesForm ramtronFmPropertiesForm = new RamtronFmPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
                if (ramtronFmPropertiesForm.ShowDialog() == DialogResult.OK)
                {
                    return true;
				}
            }
			else if(plchipDevice.Name == "PLCHIP_Pxx_eeprom")
			{
				PLCHIP_Pxx_eepromPropertiesForm iicppf = new PLCHIP_Pxx_eepromPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
				if(iicppf.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			else if (plchipDevice.ClassBus == "I2C")
            {
                I2CPropertiesForm i2cPropertiesForm = new I2CPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
                if (i2cPropertiesForm.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }

            }
            else if (plchipDevice.ClassBus == "Internal")
            {
                // Internal EEProm has no settings form and is always accepted.
                return true;
            }
            return false;
        }

        /// <summary>
        /// create device specific device options
        /// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipConfig"></param>
        /// <param name="deviceSetting"></param>
        /// <returns></returns>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice,
            XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            if (plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
            {
                // Only FM24XXX on I2C loads stored options; every other EEProm returns false, so
                // its settings entry is not written back.
                return plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, "Bus", "PartNumber", "DeviceSelect", "NumRetenBytes");
            }
         return false;
      }
        /// <summary>
        /// get the retentive memory size
        /// </summary>
        /// <param name="devSets">device settings</param>
        /// <returns>object containing the retentive size, null for none</returns>
        public object GetRetentiveSize(Telvotec.EZLadder.Framework.Targets.DeviceSettings devSets)
        {
            string lowVoltageSenseDevice = null;
            // the compiler needs to know the number of retentive addresses
            if (devSets.ContainsKey("Low Voltage Sense"))
            {
                if (devSets["Low Voltage Sense"].ContainsKey("EEProm"))
                {
                    lowVoltageSenseDevice = devSets["Low Voltage Sense"]["EEProm"];
                }
            }
            // Retentive size applies only to the EEProm chosen for low voltage sense, and null
            // means that device holds no retentive data.
            if (lowVoltageSenseDevice != plchipDevice.Name)
            {
                return null;
            }
            if (!devSets.ContainsKey(lowVoltageSenseDevice) || !devSets[lowVoltageSenseDevice].ContainsKey("NumRetenBytes"))
            {
                return null;
            }
            // The value is returned as the stored setting, not parsed, so it goes into the
            // generated C just as it was entered.
            return devSets[lowVoltageSenseDevice]["NumRetenBytes"];
        }
    }
}

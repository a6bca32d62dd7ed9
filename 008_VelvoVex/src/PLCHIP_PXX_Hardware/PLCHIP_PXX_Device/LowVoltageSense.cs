/*
 * Generates C code for a low-voltage sense input that can save retentive variables to an EEPROM
 * when the supply drops. The "Low Voltage Sense" device setting and its optional "EEProm" entry
 * decide what is emitted. That entry names the EEPROM device to use. WriteGlobalVarDefs declares
 * the start and end symbols of the retentive sections. InitRetentiveEEProm emits startup code that
 * reads them into the retentive tables, restores values from the EEPROM, and enables the pin
 * interrupt. WriteLowVoltageSenseIsrCallback defines the LowVoltageSenseCallback function that
 * this interrupt enable names. On stop or reset, the pin interrupt is disabled again.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using LDVerify.Compile;
using LDDLL = Telvotec.LDDLL;
using EZL = Telvotec.EZLadder.Framework.Targets;
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class LowVoltageSense : Device
    {
        #region Constructor

        public LowVoltageSense(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }

        #endregion

        #region Virtual Functions

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
            {
                return false;
            }

            // The extern declarations are needed only when an EEPROM is configured, because only
            // InitRetentiveEEProm's EEPROM block takes the addresses of these symbols.
            if (generateTargetCode.DeviceSettings.ContainsKey("Low Voltage Sense") && generateTargetCode.DeviceSettings["Low Voltage Sense"].ContainsKey("EEProm"))
            {
                generateTargetCode.Write("extern uint8_t _sBoolRetentive, _eBoolRetentive, _sIntRetentive, _eIntRetentive, _sRealRetentive, _eRealRetentive, _sStructRetentive, _eStructRetentive;");
            }
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (base.WriteLDStop_ResetCode(generateTargetCode, index))
            {
                // Disables the interrupt on the first pin's Pin2/Pin3, the same pair that
                // InitRetentiveEEProm enables. This runs only if the base reset code succeeded.
                generateTargetCode.Write(string.Format("DrvApi_GpioDisablePinInt(gpio_fd, {0}, {1});", plchipDevice.plchipPins.Values[0].Pin2, plchipDevice.plchipPins.Values[0].Pin3));
                return true;
            }
            return false;
        }

        #endregion

        #region Static functions

        public static bool DisplayProperties(Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.LowVoltageSensePropertiesForm propertiesForm = new Forms.LowVoltageSensePropertiesForm(plchipConfig, deviceSetting, plchipDevice);

            return propertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Returns true when the EEPROM setting names a selected device, even if that device has no
        /// index and no block is written. The interrupt enable is emitted whenever a "Low Voltage
        /// Sense" device is selected, regardless of that result.
        /// </summary>
        public static bool InitRetentiveEEProm(LDVerify.Compile.GenerateCCode generateTargetCode, _PlchipConfig plchipConfig, DeviceTypeList deviceTypeList)
        {
            bool retBool = false;
            if (generateTargetCode.DeviceSettings.ContainsKey("Low Voltage Sense") && generateTargetCode.DeviceSettings["Low Voltage Sense"].ContainsKey("EEProm"))
            {
                EZL.DeviceSetting ds = generateTargetCode.DeviceSettings["Low Voltage Sense"];
                string plchipDeviceName = ds["EEProm"];
                if (plchipConfig.selectedPlchipDevices.ContainsKey(plchipDeviceName))
                {
                    // get the device index
                    int devIndex = deviceTypeList.GetDeviceIndex(plchipConfig.selectedPlchipDevices[plchipDeviceName]);
                    if (devIndex >= 0)
                    {
                        generateTargetCode.Write("{");

                        generateTargetCode.Write("\tuint32_t retenTickCount;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariables[0]=&_sBoolRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariables[1]=&_sIntRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariables[2]=&_sRealRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariables[3]=&_sStructRetentive;");

                        // Each length is the byte distance between a section's end and start
                        // symbols. For example, symbols at 0x100 and 0x110 give a length of 16.
                        generateTargetCode.Write("\tEZLadder_RetentiveVariableLen[0]=&_eBoolRetentive - &_sBoolRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariableLen[1]=&_eIntRetentive - &_sIntRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariableLen[2]=&_eRealRetentive - &_sRealRetentive;");
                        generateTargetCode.Write("\tEZLadder_RetentiveVariableLen[3]=&_eStructRetentive - &_sStructRetentive;");

                        // Timer restore calls run only if the EEPROM init returns nonzero. Each
                        // call is compiled only when its macro is defined, so targets without a
                        // given timer type still build.
                        generateTargetCode.Write(string.Format("\tif(EZLadder_EEPromRetentiveInit(ezStartup, fdDevices[{0}], &retenTickCount, EZLadder_RetentiveNumBytes))", devIndex));
                        generateTargetCode.Write("\t{");
                        generateTargetCode.Write("\t\t#ifdef EZ_sTmrTpRetentive");
                        generateTargetCode.Write("\t\t\tEZ_sTmrTpRetentive(retenTickCount);");
                        generateTargetCode.Write("\t\t#endif");
                        generateTargetCode.Write("\t\t#ifdef EZ_sTmrTonRetentive");
                        generateTargetCode.Write("\t\t\tEZ_sTmrTonRetentive(retenTickCount);");
                        generateTargetCode.Write("\t\t#endif");
                        generateTargetCode.Write("\t\t#ifdef EZ_sTmrToffRetentive");
                        generateTargetCode.Write("\t\t\tEZ_sTmrToffRetentive(retenTickCount);");
                        generateTargetCode.Write("\t\t#endif");
                        generateTargetCode.Write("\t}");
                        generateTargetCode.Write("}");
                    }
                    retBool = true;
                }
                if (plchipConfig.selectedPlchipDevices.ContainsKey("Low Voltage Sense"))
                {
                    PlchipDevice dev = plchipConfig.selectedPlchipDevices["Low Voltage Sense"];
                    // now enable the interrupt
                    generateTargetCode.Write(string.Format("DrvApi_GpioEnablePinInt(gpio_fd, LowVoltageSenseCallback, {0}, {1}, {2});", dev.plchipPins.Values[0].Pin2, dev.plchipPins.Values[0].Pin3, 2));
                }
            }

            return retBool;
        }

        public static bool WriteLowVoltageSenseIsrCallback(LDVerify.Compile.GenerateCCode generateTargetCode, _PlchipConfig plchipConfig, DeviceTypeList deviceTypeList)
        {
            if (generateTargetCode.DeviceSettings.ContainsKey("Low Voltage Sense"))
            {
                generateTargetCode.Write("void LowVoltageSenseCallback(uint32_t portPin, uint32_t edge)");
                generateTargetCode.Write("{");
                // Unlike the extern check, this also requires a non-empty EEPROM name. Without
                // one, the callback passes NULL and 0, so no retentive write function or byte
                // count is given.
                if (generateTargetCode.DeviceSettings["Low Voltage Sense"].ContainsKey("EEProm") && !string.IsNullOrEmpty(generateTargetCode.DeviceSettings["Low Voltage Sense"]["EEProm"]))
                {
                    generateTargetCode.Write("    EZLadder_LowVoltageSenseCallback(portPin, edge, EZLadder_EEPromRetentiveWrite, EZLadder_RetentiveNumBytes);");
                }
                else
                {
                    generateTargetCode.Write("    EZLadder_LowVoltageSenseCallback(portPin, edge, NULL, 0);");
                }
                generateTargetCode.Write("}");
            }
            // Returns true even when no low-voltage sense setting exists and nothing is written.
            return true;
        }

        public static bool PlchipTargetLoadDeviceSettings(LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, EZL.DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            // Loads device options limited to the "EEProm" key. The XML element is not used here.
            return plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, new string[] { "EEProm" });
        }

        #endregion
    }
}

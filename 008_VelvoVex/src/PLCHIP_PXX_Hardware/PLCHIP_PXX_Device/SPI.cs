/*
 * Configures an SPI bus. Generated startup code writes one DrvApi_SspInit call with the clock rate
 * from MaxClkRate and a fixed mode. Loading stores the MaxClkRate and CS options, then adds each
 * chip-select name from CS as a selected output device if it is not already selected. Removal
 * deletes those same chip-select devices, so CS links the bus to its chip-select outputs both
 * ways.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Linq;
using LDVerify;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Forms = VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class SPI : Bus
    {
        /// <summary>
        /// Members are combined with OR. Members equal to zero (TRANSFER_PIO, CPOL_IDLE_LOW,
        /// CPHA_MIDDLE) add no bits, so they are what absence of the matching bit means.
        /// </summary>
        [Flags]
        protected enum SSPMode
        {
            TRANSFER_PIO = 0,           // Transfer_Mode
            TRANSFER_INT = 1,           // Transfer_Mode

            TRANSFER_DMA = 0x00000002,  // Transfer_Mode
            FRF_SPI = 0x00000004,       // Frame_Format bit
            FRF_TI = 0x00000008,        // Frame_Format bit on Tx7200
            FRF_MICROWIRE = 0x00000010, // Frame_Format bit

            MASTER = 0x00000020,        // Device_Mode

            CPOL_IDLE_LOW = 0x00000000, // bit CPOL idle low
            CPOL_IDE_HIGH = 0x00010000, // bit CPOL idle high

            CPHA_MIDDLE = 0x00000000,   // bit CPOS clock middle
            CPHA_BEGIN = 0x00020000,    // bit CPOS clock start
        }

        public SPI(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                // The default is used only when the setting is missing or there are no settings at
                // all.
                int maxClkRate = 10000;   // default is 10000 kHz
                if ((deviceSetting != null) && (deviceSetting.ContainsKey("MaxClkRate")))
                {
                    // If the text does not parse, TryParse sets maxClkRate to 0, not back to
                    // 10000.
                    int.TryParse(deviceSetting["MaxClkRate"], out maxClkRate);
                }

                // kHz times 1000 gives Hz: 10000 becomes 10000000. Enum "X" formatting pads to
                // eight digits, so FRF_SPI|MASTER (0x04|0x20) is written as 0x00000024.
                generateTargetCode.Write(String.Format("DrvApi_SspInit(fdBusDevices[{0}], {1}, 0x{2:X}, 8);",
                    index, maxClkRate * 1000, SSPMode.FRF_SPI | SSPMode.MASTER));
                return true;
            }
            return false;
        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.SPIPropertiesForm spiPropertiesForm = new Forms.SPIPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
            if (spiPropertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // Check mode always permits removal; chip selects are removed only on the real delete.
            if (!checkOkDeleteOnly)
            {
                if (deviceSetting != null)
                {
                    string[] chipSelects = deviceSetting.SplitSetting("CS");
                    if (chipSelects != null)
                    {
                        foreach (string chipSelectName in chipSelects)
                        {
                            // Empty names from the split are skipped rather than passed to
                            // RemoveSelectedDevice.
                            if (chipSelectName.Length > 0)
                            {
                                plchipConfig.RemoveSelectedDevice(targetFunctionInfo, chipSelectName);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only if the options load, deviceSetting is non-null and CS splits to a
        /// non-null array; otherwise it returns false, even after the options are stored.
        /// </summary>
        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            if (plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, new string[] { "MaxClkRate", "CS" }))
            {
                if (deviceSetting != null)
                {
                    string[] chipSelects = deviceSetting.SplitSetting("CS");
                    if (chipSelects != null)
                    {
                        // Add any chip selects which aren't already defined
                        foreach (string chipSelectName in chipSelects)
                        {
                            // Names that are already selected are left unchanged, so reloading
                            // never duplicates a chip select.
                            if (!plchipConfig.IsDeviceSelected(chipSelectName))
                            {
                                plchipConfig.AddSelectedDevice(chipSelectName, enumVariableTypes.Output, true);
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

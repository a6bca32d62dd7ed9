/*
 * Lets the user configure LS7366R counter chips on a PLCHIP target and generates the C code that
 * declares and starts them. DisplayProperties and RemoveDevice are the editor side: they open the
 * device list and property forms or remove every configured chip. At build time,
 * WriteGlobalVarDefs emits one SPI device config constant per "MDR" setting. WriteLdMainStartInit
 * then emits an init call that refers to that constant by the same name. Both methods derive the
 * name from the same underscore-separated setting key, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using Telvotec.Collections;

using LDDLL = Telvotec.LDDLL;

using LDVerify.Compile;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

using ED = Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class LS7366R : Device
    {
        #region Constructors
        
        public LS7366R(PlchipDevice plchipDevice)
        : base(plchipDevice)
        {
        }

        #endregion

        #region Virtual Functions

        #region Static functions

        #region DisplayProperties

        /// <summary>
        /// Returns true only when the list dialog closes with OK. Add and Properties open the
        /// per-chip form modally; Add passes null for both key parts, and Properties passes the
        /// first two columns of the selected row.
        /// </summary>
        public static bool DisplayProperties(LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, ED.DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.SPIDeviceListPropertiesForm propertiesForm = new Forms.SPIDeviceListPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice)
            {
                ShowDevicesWhere = d => true,
                RemoveDevice = (item) => Forms.SPIDevicePropertiesForm.RemoveDevice(targetFunctionInfo, plchipDevice,deviceSetting, plchipConfig,item.SubItems[0].Text, item.SubItems[1].Text, false),
                AddClick = () =>
                {
                    Forms.LS7366RDevicePropertiesForm LS7366RForm = new LS7366RDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice,null, null);
                    LS7366RForm.ShowDialog();
                },
                PropertiesClick = (item) =>
                {
                    Forms.LS7366RDevicePropertiesForm LS7366RForm = new LS7366RDevicePropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, item.SubItems[0].Text, item.SubItems[1].Text);
                    LS7366RForm.ShowDialog();
                },
            };

            if (propertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region RemoveDevice

        /// <summary>
        /// Short-circuits: a check-only call or a missing setting reports success without touching
        /// any forms. Only otherwise are all chips removed through the properties form.
        /// </summary>
        public static bool RemoveDevice(LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, ED.DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            return checkOkDeleteOnly || deviceSetting == null || Forms.LS7366RDevicePropertiesForm.RemoveAllDevices(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, checkOkDeleteOnly);
        }
        #endregion
        #endregion
        #endregion

        #region Virtual Functions

        #region Instance functions

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            #region Validate
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
            {
                return false;
            }
            #endregion
            #region Initialization
            ED.DeviceSetting dsLS7366R = generateTargetCode.DeviceSettings[plchipDevice.Name];
            #endregion
            // Only keys ending in "MDR" get a config constant, one per chip. Each key must split
            // on '_' into at least three parts, or indexing below throws.
            List<string> lstLS7366_MDR = dsLS7366R.Keys.Where(d => d.EndsWith("MDR")).ToList();
            uint muxBase;
            uint muxGpioMask;
            string[] mdrNames;
            string buf = string.Empty;
            foreach (string curMdrName in lstLS7366_MDR)
            {
                mdrNames = curMdrName.Split('_');
                // The third key part is a GPIO number. If it does not parse, TryParse leaves 0,
                // which yields the first bank and mask 0x1.
                uint.TryParse(mdrNames[2], out muxGpioMask);
                //Calculate the MUX base
                muxBase = deviceTypeList.plchipConfig.plchip.GpioBase + ((deviceTypeList.plchipConfig.plchip.GpioSize * (muxGpioMask / 32)));
                muxGpioMask = 1U << (int)(muxGpioMask % 32);
                //write C device config
                buf = string.Format("const stSspDeviceConfig sspDevCfgLS7366R_{0}_{1} = {{ &FD_SPI{0}, 0x{2:X}, 0x{3:X} }};", mdrNames[1], mdrNames[2],muxBase,muxGpioMask);
                generateTargetCode.Write(buf);
            }

            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            #region Validate
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
                return false;
            #endregion
            #region Initialization
            ED.DeviceSetting setting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            #endregion
            //Find the number of MDR's this hardware has
            string[] mdrNames;
            string strDeviceAddr;
            string strDevice;
            string mdr;
            // Loops over every setting key, not only the MDR ones, and relies on GetSetting to
            // pick out the MDR entry for this chip's prefix. The emitted symbol
            // sspDevCfgLS7366R_{1}_{2} must match the constant written in WriteGlobalVarDefs. The
            // index argument selects this device's handle in fdDevices.
            foreach (string curMdrName in setting.Keys)
            {
                //Get the mdr address
                mdrNames = curMdrName.Split('_');
                strDeviceAddr = mdrNames[1]+"_"+mdrNames[2]+"_";
                //Get the mdr
                if (GetSetting(setting, plchipDevice, strDeviceAddr, "MDR", out mdr))
                {
                    strDevice = string.Format("DrvApi_Ls7366RInit(fdDevices[{0}], &sspDevCfgLS7366R_{1}_{2}, {3});", index, mdrNames[1], mdrNames[2], mdr);
                    generateTargetCode.Write(strDevice);
                }
            }

            return true;
        }
        #endregion
        #endregion

    }
}

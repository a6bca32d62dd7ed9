/*
 * Builds the C startup call that configures a quadrature encoder peripheral from a device's saved
 * settings. WriteLdMainStartInit ORs bits from the optional settings into one integer. It then
 * requires three filter settings and a maximum position. All of these go into a single
 * EZLadder_InitPlchipPxxQei call, with the flags in hexadecimal. DisplayProperties shows a modal
 * form and reports whether the user confirmed it.
 */
using System;
using System.Drawing.Design;
using System.Xml.Linq;
using System.Windows.Forms;
using LDVerify;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Forms = VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class PLCHIP_Pxx_qei : Device
    {
        /// <summary>
        /// Bits are OR'd into one int for the generated call; the INXGATE members sit at bits 16 to
        /// 19 (0x00010000 is 1 &lt;&lt; 16), apart from the low mode bits.
        /// </summary>
        [Flags]
        private enum Flags
        {
            DIRINV = 0x01,
            SIGMODE = 0x02,
            CAPMODE = 0x04,
            INVINX = 0x08,
            CRESPI = 0x10,
            INXGATE_16 = 0x00010000,
            INXGATE_17 = 0x00020000,
            INXGATE_18 = 0x00040000,
            INXGATE_19 = 0x00080000,
        }

        public PLCHIP_Pxx_qei(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; any other result gives false.
        /// </summary>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.PLCHIP_Pxx_qeiPropertiesForm propertiesForm = new Forms.PLCHIP_Pxx_qeiPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (propertiesForm.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            // Starts at zero, so any optional setting that is missing leaves its bit clear.
            int flags = 0;
            string setting;

            if (Device.GetSetting(deviceSetting, plchipDevice, "InvertDir", out setting))
            {
                // The comparison is case-insensitive against "True", so "true" or "TRUE" sets the
                // bit and any other text leaves it clear.
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.DIRINV;
                }
            }

            if (Device.GetSetting(deviceSetting, plchipDevice, "QuadMode", out setting))
            {
                // Only "0" and "2" set a bit; any other value, such as "1", sets neither SIGMODE
                // nor CAPMODE.
                if (setting == "0")
                {
                    flags |= (int)Flags.SIGMODE;
                }
                if (setting == "2")
                {
                    flags |= (int)Flags.CAPMODE;
                }
            }
            if (Device.GetSetting(deviceSetting, plchipDevice, "InvertIdx", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.INVINX;
                }
            }
            if (Device.GetSetting(deviceSetting, plchipDevice, "IdxResetCnt", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.CRESPI;
                }
            }
            // The four index-gate settings are checked independently, so any combination of bits
            // 16 to 19 can be set.
            if (Device.GetSetting(deviceSetting, plchipDevice, "IdxG16", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.INXGATE_16;
                }
            }
            if (Device.GetSetting(deviceSetting, plchipDevice, "IdxG17", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.INXGATE_17;
                }
            }
            if (Device.GetSetting(deviceSetting, plchipDevice, "IdxG18", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.INXGATE_18;
                }
            }
            if (Device.GetSetting(deviceSetting, plchipDevice, "IdxG19", out setting))
            {
                if (setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    flags |= (int)Flags.INXGATE_19;
                }
            }
            string phaFltStr;
            // These four settings are required. If one is missing, the method logs and returns
            // false before anything is written, so no partial init call is emitted.
            if (!Device.GetSetting(deviceSetting, plchipDevice, "PhaFlt", out phaFltStr))
            {
                generateTargetCode.WriteLogOut("PLCHIP_Pxx_qei: ERROR Finding PHA Digital Filter setting");
                return false;
            }
            string phbFltStr;
            if (!Device.GetSetting(deviceSetting, plchipDevice, "PhbFlt", out phbFltStr))
            {
                generateTargetCode.WriteLogOut("PLCHIP_Pxx_qei: ERROR Finding PHB Digital Filter setting");
                return false;
            }
            string inxFltStr;
            if (!Device.GetSetting(deviceSetting, plchipDevice, "InxFlt", out inxFltStr))
            {
                generateTargetCode.WriteLogOut("PLCHIP_Pxx_qei: ERROR Finding INX Digital Filter setting");
                return false;
            }
            string maxPosStr;
            if (!Device.GetSetting(deviceSetting, plchipDevice, "MaxPos", out maxPosStr))
            {
                generateTargetCode.WriteLogOut("PLCHIP_Pxx_qei: ERROR Finding Maximum Position setting");
                return false;
            }
            // Example: InvertDir "True", QuadMode "2" and IdxG16 "True" give 0x01|0x04|0x10000 =
            // 0x10005. The four other values are inserted as stored text, without parsing.
            generateTargetCode.Write(String.Format("EZLadder_InitPlchipPxxQei(0x{0:X}, {1}, {2}, {3}, {4});", flags, phaFltStr, phbFltStr, inxFltStr, maxPosStr));
            return true;
        }
    }
}

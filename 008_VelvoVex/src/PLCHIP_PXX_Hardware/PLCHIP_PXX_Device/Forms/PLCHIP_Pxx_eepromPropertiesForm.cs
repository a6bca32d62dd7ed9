using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Internal EEPROM: the bytes kept for retained variables.
    /// </summary>
    internal class PLCHIP_Pxx_eepromPropertiesForm : PlainDevicePropertiesForm
    {
        internal PLCHIP_Pxx_eepromPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            // It takes 0 to 65536 bytes, default 0. Its key has no device prefix.
            AddNumber("NumRetenBytes", "Retentive bytes:", 0, 65536, 0);
        }
    }
}

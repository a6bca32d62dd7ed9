using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// EEPROM on I2C: the bus it is on (read by Device.WriteLdMainStartInit) and its retentive bytes.
    /// </summary>
    internal class I2CPropertiesForm : PlainDevicePropertiesForm
    {
        internal I2CPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("Bus", "I2C bus:", SelectedDevices("I2C"), null, "Please select an I2C bus");
            AddNumber("NumRetenBytes", "Retentive bytes:", 0, 65536, 0);
        }
    }
}

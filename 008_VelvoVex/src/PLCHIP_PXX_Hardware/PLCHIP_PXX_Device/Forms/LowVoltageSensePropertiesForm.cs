using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Low voltage sense: the EEPROM that keeps the retained variables when the supply drops
    /// (none for no store).
    /// </summary>
    internal class LowVoltageSensePropertiesForm : PlainDevicePropertiesForm
    {
        internal LowVoltageSensePropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("EEProm", "Retentive EEPROM:", new[] { "" }.Concat(SelectedDevices("EEProm")), null, null);
        }
    }
}

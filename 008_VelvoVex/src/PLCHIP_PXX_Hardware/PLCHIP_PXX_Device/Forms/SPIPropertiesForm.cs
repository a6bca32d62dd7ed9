using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// SPI bus: the maximum clock rate in kHz (SPI writes it in Hz).
    /// </summary>
    internal class SPIPropertiesForm : PlainDevicePropertiesForm
    {
        internal SPIPropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddNumber("MaxClkRate", "Max clock rate (kHz):", 1, 100000, 10000);
        }
    }
}

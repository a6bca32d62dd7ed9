using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// LCD display: its controller and size, which Lcd writes its buffers from.
    /// </summary>
    internal class LcdPropertiesForm : PlainDevicePropertiesForm
    {
        internal LcdPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("LcdController", "Controller:", new[] { "HD44780" }, "HD44780", "Please select the LCD controller");
            AddNumber("Rows", "Rows:", 1, 8, 4);
            AddNumber("Columns", "Columns:", 1, 80, 20);
        }
    }
}

using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Serial print: the UARTs it prints to and the buffer size of each ("&lt;uart&gt;_BufferSize").
    /// </summary>
    internal class SerialPrintPropertiesForm : PlainDevicePropertiesForm
    {
        internal SerialPrintPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddList("Uarts", "UARTs:", SelectedDevices("Uart"), "Please select a UART");
            foreach (string uart in SelectedDevices("Uart"))
                AddNumber(uart + "_BufferSize", uart + " buffer size:", 16, 4096, 256);
        }
    }
}

using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Modbus master: the UARTs and Ethernet it polls on, and per interface the response timeout
    /// and RTU (else ASCII) mode, kept as "&lt;interface&gt;_ResponseTimeout" / "&lt;interface&gt;_RTU".
    /// </summary>
    internal class ModbusMasterPropertiesForm : PlainDevicePropertiesForm
    {
        internal ModbusMasterPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            var interfaces = SelectedDevices("Uart").Concat(SelectedDevices("Ethernet")).ToList();
            AddList("Interfaces", "Interfaces:", interfaces, "Please select an interface");
            foreach (string name in interfaces)
            {
                AddNumber(name + "_ResponseTimeout", name + " timeout (ms):", 1, 60000, 1000);
                if (name != "Ethernet")
                    AddFlag(name + "_RTU", name + " RTU mode:", true);
            }
        }
    }
}

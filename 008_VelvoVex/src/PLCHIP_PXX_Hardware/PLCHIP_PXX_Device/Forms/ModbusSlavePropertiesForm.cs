using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Modbus slave: the UARTs and Ethernet it answers on; per UART the slave id, RTU mode and
    /// packet delay ("&lt;uart&gt;_SlaveID", "_RTU", "_PktTxDelay"), for Ethernet the socket count.
    /// </summary>
    internal class ModbusSlavePropertiesForm : PlainDevicePropertiesForm
    {
        internal ModbusSlavePropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            var interfaces = SelectedDevices("Uart").Concat(SelectedDevices("Ethernet")).ToList();
            AddList("Interfaces", "Interfaces:", interfaces, "Please select an interface");
            foreach (string name in interfaces)
            {
                if (name == "Ethernet")
                {
                    AddNumber("Ethernet_NumTcpSockets", "TCP sockets:", 1, 8, 1);
                    continue;
                }
                AddNumber(name + "_SlaveID", name + " slave ID:", 1, 247, 1);
                AddFlag(name + "_RTU", name + " RTU mode:", true);
                AddNumber(name + "_PktTxDelay", name + " Tx delay (ms):", 0, 10000, 0);
            }
        }
    }
}

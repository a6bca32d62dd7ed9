using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;
using VelvoVex.PLCHIP_Hardware.PLCHIP_Device;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// OptiCAN: the CAN port, the node id (required), the heartbeat and the broadcast type
    /// (N, I, C or B) of the built-in registers that OptiCAN.WriteNodeRegisters reads.
    /// </summary>
    internal class OptiCANPropertiesForm : PlainDevicePropertiesForm
    {
        readonly System.Windows.Forms.TextBox textBoxNodeId;

        internal OptiCANPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            // It offers only the CAN devices already selected.
            AddChoice("Interfaces", "CAN port:", SelectedDevices("CAN"), null, "Please select a CAN port");
            textBoxNodeId = AddText("NodeId", "Node ID:", null, "Please set the Node ID");
            AddNumber("BroadcastRate", "Broadcast rate (ms):", 0, 60000, 1000);
            AddFlag("SendHeartbeat", "Send heartbeat:", true);
            // Each key is the register's number, prefixed. The label is its StringEnum text. Every
            // register defaults to "N".
            foreach (OptiCAN_Register.Registers register in new[] { OptiCAN_Register.Registers.CanRxErrors, OptiCAN_Register.Registers.CanTxErrors, OptiCAN_Register.Registers.NodeStatus })
                AddChoice(Prefixed(((int)register).ToString()), Telvotec.Util.StringEnum.GetStringValue(register) + " broadcast:", new[] { "N", "I", "C", "B" }, "N", null);
        }

        protected override bool OnOk()
        {
            int nodeId;
            // It accepts 0 to 254. Text that is not a number, a negative value, or 255 and above
            // is refused, and the form stays open.
            if (int.TryParse(textBoxNodeId.Text, out nodeId) && nodeId >= 0 && nodeId < 255)
                return true;
            System.Windows.Forms.MessageBox.Show("Invalid Node ID");
            return false;
        }
    }
}

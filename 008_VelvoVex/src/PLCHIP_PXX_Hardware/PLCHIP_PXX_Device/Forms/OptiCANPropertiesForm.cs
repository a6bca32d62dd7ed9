using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// OptiCAN: the CAN port, the node id (required) and the heartbeat.
    /// </summary>
    internal class OptiCANPropertiesForm : PlainDevicePropertiesForm
    {
        readonly System.Windows.Forms.TextBox textBoxNodeId;

        internal OptiCANPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("Interfaces", "CAN port:", SelectedDevices("CAN"), null, "Please select a CAN port");
            textBoxNodeId = AddText("NodeId", "Node ID:", null, "Please set the Node ID");
            AddNumber("BroadcastRate", "Broadcast rate (ms):", 0, 60000, 1000);
            AddFlag("SendHeartbeat", "Send heartbeat:", true);
        }

        protected override bool OnOk()
        {
            int nodeId;
            if (int.TryParse(textBoxNodeId.Text, out nodeId) && nodeId >= 0 && nodeId < 255)
                return true;
            System.Windows.Forms.MessageBox.Show("Invalid Node ID");
            return false;
        }
    }
}

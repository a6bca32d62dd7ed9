using System;
using System.Drawing;
using System.Windows.Forms;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>A node's identity and the registers its device database entry lists.</summary>
    public class NodeConfigurationForm : Form
    {
        public DBListView listViewRegisters = new DBListView();

        public NodeConfigurationForm(OptiCANNode node)
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            label.Size = new Size(400, 20);
            label.Text = String.Format("Node {0}: {1}, serial number {2:D8}", node.nodeAddress, node.name ?? "Device not in database", node.serialNumber);
            listViewRegisters.Location = new Point(12, 35);
            listViewRegisters.Size = new Size(400, 200);
            listViewRegisters.View = View.Details;
            listViewRegisters.FullRowSelect = true;
            listViewRegisters.Columns.Add("Register", 70);
            listViewRegisters.Columns.Add("Name", 240);
            listViewRegisters.Columns.Add("Access", 80);
            if (node.Registers != null)
            {
                foreach (OptiCANRegister register in node.Registers)
                {
                    ListViewItem item = new ListViewItem(register.Number.ToString());
                    item.SubItems.Add(register.Name);
                    item.SubItems.Add(register.ReadOnly ? "Read" : "Read/Write");
                    listViewRegisters.Items.Add(item);
                }
            }
            Button buttonClose = new Button();
            buttonClose.Location = new Point(337, 245);
            buttonClose.Text = "Close";
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, listViewRegisters, buttonClose });
            CancelButton = buttonClose;
            ClientSize = new Size(424, 280);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Node Configuration";
        }
    }
}

/*
 * A dialog for one node found on the bus. The constructor builds the controls by hand, adds one
 * row per register from the node's copied database entry, then calls ShowNode to read every row.
 * Each request goes through Send as a 29-bit message addressed to node.nodeAddress and handed to
 * Global.SendMessage. Replies come back only through the shared Program.lastMessage, which
 * ReadRegister clears before sending and checks after Program.pktRx is signalled or 100 ms pass.
 * Writes and id changes end with a read back. Reads run on the UI thread, blocking it up to 100 ms
 * per register.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradaNo.Interfaces;
using DradaNo.OptiCAN;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>
    /// A node's identity and the registers its device database entry lists, with the node's
    /// values. A Read/Write register can be written, and the node's id set, through the gateway.
    /// </summary>
    public class NodeConfigurationForm : Form
    {
        public DBListView listViewRegisters = new DBListView();
        /// <summary>
        /// This is the caller's node object itself, so setting a new id writes the new nodeAddress
        /// back into it.
        /// </summary>
        private OptiCANNode node;
        private Label label = new Label();
        private TextBox textBoxValue = new TextBox();
        private TextBox textBoxNodeId = new TextBox();

        public NodeConfigurationForm(OptiCANNode node)
        {
            this.node = node;
            label.Location = new Point(12, 12);
            label.Size = new Size(400, 20);
            listViewRegisters.Location = new Point(12, 35);
            listViewRegisters.Size = new Size(500, 200);
            listViewRegisters.View = View.Details;
            listViewRegisters.FullRowSelect = true;
            listViewRegisters.HideSelection = false;
            listViewRegisters.MultiSelect = false;
            listViewRegisters.Columns.Add("Register", 70);
            listViewRegisters.Columns.Add("Name", 240);
            listViewRegisters.Columns.Add("Access", 80);
            listViewRegisters.Columns.Add("Value", 100);
            // With null Registers the list stays empty, and ShowNode only fills the label.
            if (node.Registers != null)
            {
                foreach (OptiCANRegister register in node.Registers)
                {
                    ListViewItem item = new ListViewItem(register.Number.ToString());
                    item.SubItems.Add(register.Name);
                    item.SubItems.Add(register.ReadOnly ? "Read" : "Read/Write");
                    // The Value column is sub-item 3 and stays empty until ReadRegister fills it.
                    item.SubItems.Add("");
                    // Tag keeps the register, so the handlers get its number and access mode
                    // straight from the selected row.
                    item.Tag = register;
                    listViewRegisters.Items.Add(item);
                }
            }
            textBoxValue.Location = new Point(12, 246);
            Button buttonWrite = new Button();
            buttonWrite.Location = new Point(118, 245);
            buttonWrite.Text = "Write Value";
            buttonWrite.Click += new EventHandler(buttonWrite_Click);
            textBoxNodeId.Location = new Point(224, 246);
            textBoxNodeId.Width = 50;
            Button buttonSetNodeId = new Button();
            buttonSetNodeId.Location = new Point(280, 245);
            buttonSetNodeId.Width = 90;
            buttonSetNodeId.Text = "Set Node Id";
            buttonSetNodeId.Click += new EventHandler(buttonSetNodeId_Click);
            Button buttonClose = new Button();
            buttonClose.Location = new Point(437, 245);
            buttonClose.Text = "Close";
            // DialogResult.Cancel together with CancelButton lets the Close button or the Escape
            // key end a modal ShowDialog.
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, listViewRegisters, textBoxValue, buttonWrite, textBoxNodeId, buttonSetNodeId, buttonClose });
            CancelButton = buttonClose;
            ClientSize = new Size(524, 280);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Node Configuration";
            // Registers are read before the form is shown, so opening the dialog waits on the bus.
            ShowNode();
        }

        /// <summary>Shows the node's id and reads every listed register from it.</summary>
        private void ShowNode()
        {
            // For address 5 and serial 1234 the text ends "serial number 00001234", because D8
            // pads to eight digits.
            label.Text = String.Format("Node {0}: {1}, serial number {2:D8}", node.nodeAddress, node.name ?? "Device not in database", node.serialNumber);
            foreach (ListViewItem item in listViewRegisters.Items)
            {
                // This stops at the first request the gateway did not take, leaving the later rows
                // unread.
                if (!ReadRegister(item))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the row's register as the main window's status poll does; the value stays empty
        /// when the node gives no reply within 100 ms. False when the gateway took no message.
        /// </summary>
        private bool ReadRegister(ListViewItem item)
        {
            byte number = ((OptiCANRegister)item.Tag).Number;
            // Clearing first means a reply left over from an earlier request cannot pass the check
            // below.
            Program.lastMessage.Clear();
            if (!Send(OptiCANMessage.enumCommands_29Bit.ReadRegister, number, null))
            {
                return false;
            }
            // The wait's result is ignored. A reply is judged only by the fields of lastMessage.
            Program.pktRx.WaitOne(100, true);
            // Only a RegisterValue reply for this register number from this node counts. Any other
            // message, or none at all, leaves the value empty.
            bool reply = (Program.lastMessage.Command == (int)OptiCANMessage.enumCommands_11Bit.RegisterValue) && (Program.lastMessage.RegisterNumber == number) && (Program.lastMessage.Node == node.nodeAddress);
            // For example, Data 255 is shown as 0xFF.
            item.SubItems[3].Text = reply ? String.Format("0x{0:X}", Program.lastMessage.Data) : "";
            return true;
        }

        private bool Send(OptiCANMessage.enumCommands_29Bit command, byte commandSpecific, byte[] data)
        {
            OptiCANMessage msg = new OptiCANMessage(command, node.nodeAddress, commandSpecific);
            // commandSpecific carries the register number for reads and writes, or the new id for
            // SetNodeId.
            msg.SerialPort_29Bit = true;
            msg.Data = data;
            return Global.SendMessage(msg);
        }

        /// <summary>Writes the chosen Read/Write register (4 data bytes), then reads it back.</summary>
        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so this only rejects having no row selected.
            if (listViewRegisters.SelectedItems.Count != 1)
            {
                return;
            }
            ListViewItem item = listViewRegisters.SelectedItems[0];
            OptiCANRegister register = (OptiCANRegister)item.Tag;
            if (register.ReadOnly)
            {
                MessageBox.Show(this, "The register is read only.", "Write Register");
                return;
            }
            uint value;
            try
            {
                // On a parse error its message is shown and nothing is sent.
                value = Parse.UInt32Parse(textBoxValue.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Invalid value");
                return;
            }
            // BitConverter uses the machine's byte order, so on little-endian hardware 0x12345678
            // is sent as 78 56 34 12.
            if (Send(OptiCANMessage.enumCommands_29Bit.WriteRegister, register.Number, BitConverter.GetBytes(value)))
            {
                // The read back happens only if the gateway took the write. Its own result is not
                // checked.
                ReadRegister(item);
            }
        }

        /// <summary>
        /// Sends SetNodeId with the new id and the node's serial number, which tells it from other
        /// nodes at the same id (after a reset they all have 255); the node is then read at its
        /// new id.
        /// </summary>
        private void buttonSetNodeId_Click(object sender, EventArgs e)
        {
            byte id;
            try
            {
                id = Parse.ByteParse(textBoxNodeId.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Invalid node id");
                return;
            }
            // The serial number goes out as its four bytes in the machine's byte order.
            if (Send(OptiCANMessage.enumCommands_29Bit.SetNodeId, id, BitConverter.GetBytes(node.serialNumber)))
            {
                // The new address is stored as soon as the gateway takes the message, with no
                // reply from the node. ShowNode then sends every read to the new id.
                node.nodeAddress = id;
                ShowNode();
            }
        }
    }
}

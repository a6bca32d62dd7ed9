/*
 * Runs a configuration session with a CAN network over a serial packet link. Load copies the saved
 * baud rate and port into the Settings menus and checks that the device database file exists.
 * Connect opens the port, stops the network and broadcasts Announce; the receive handler appends
 * one node per reply, then each node's type is queried and the node is listed. A 500 ms timer then
 * polls each listed node's status. Every request clears the shared lastMessage, sends, and waits
 * on pktRx, which the receive handler sets after decoding a packet into lastMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using Telvotec.Serial;
using DradaNo.OptiCAN;
using XPTable.Models;


namespace OptiCAN.ConfigurationTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set only by the two-argument constructor; once the database file is found, Setup then
        /// calls Connect without a menu click.
        /// </summary>
        bool autoConnect;
        OptiCANDevices deviceDatabase = null;
        /// <summary>
        /// Chooses between the connect and disconnect branches of Connect, and blocks the database
        /// update while true.
        /// </summary>
        bool connected;
        /// <summary>
        /// Taken from Program in Setup; the receive handler sets it for every packet whose second
        /// byte is not 0x06, and each request waits on it for its reply.
        /// </summary>
        System.Threading.AutoResetEvent pktRx = null;
        /// <summary>
        /// Grown by one entry per Announce reply in the receive handler; reset to empty on connect
        /// and on disconnect.
        /// </summary>
        OptiCANNode[] nodes = null;
        /// <summary>
        /// The same object as Program.lastMessage; holds the decoded fields of the latest
        /// standard-ID frame, so callers clear it before a request to keep older fields from
        /// matching.
        /// </summary>
        OptiCANBroadcastMessage lastMessage = null;
        System.Windows.Forms.Timer checkStatusTimer = null;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the port and baud rate in the shared settings before Load runs, so Setup selects
        /// them in the menus and connects.
        /// </summary>
        public MainForm(string portName, int baudRate)
        {
            InitializeComponent();
            autoConnect = true;
            Program.currentSettings.BaudRate = baudRate;
            Program.currentSettings.ComPort = portName;
        }

        /// <summary>
        /// Setup returns true only after the user chose to run the database update dialog, so the
        /// loop checks for the file again; declining ends the loop.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            while (Setup())
            {
                ;
            }
        }

        private bool Setup()
        {
            Location = Program.currentSettings.WindowPosition;
            // Created here and started only at the end of a successful connect.
            checkStatusTimer = new System.Windows.Forms.Timer();
            checkStatusTimer.Interval = 500;
            checkStatusTimer.Tick += this.checkStatusTimer_Tick;
            connected = false;
            // Image 0 marks the disconnected state; Connect switches to image 1.
            toolStripStatusLabel1.Image = imageList1.Images[0];
            toolStripComboBoxPort.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            nodes = new OptiCANNode[0];
            lastMessage = Program.lastMessage;
            pktRx = Program.pktRx;
            deviceDatabase = Program.deviceDatabase;
            // FindStringExact gives -1 for a rate outside the five listed; e.g. a saved 4800
            // selects 9600, and the SelectedIndexChanged handler then writes 9600 back into the
            // settings.
            int index = toolStripComboBoxBaudRate.FindStringExact(Program.currentSettings.BaudRate.ToString());
            if (index >= 0)
            {
                toolStripComboBoxBaudRate.SelectedIndex = index;
            }
            else
            {
                toolStripComboBoxBaudRate.SelectedIndex = 0;
            }
            // With no serial ports present nothing is selected and the saved port stays as it was.
            index = toolStripComboBoxPort.FindStringExact(Program.currentSettings.ComPort);
            if (index >= 0)
            {
                toolStripComboBoxPort.SelectedIndex = index;
            }
            else if (toolStripComboBoxPort.Items.Count > 0)
            {
                toolStripComboBoxPort.SelectedIndex = 0;
            }
            // The database file is looked for beside the executable.
            string databaseFilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "OptiCANDevices.xml");
            if (!File.Exists(databaseFilename))
            {
                DialogResult result = MessageBox.Show(new WindowWrapper(this.Handle), "Device database is missing.\n\nWould you like to check for updates now?", "Database missing...", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                if (result == DialogResult.Yes)
                {
                    DatabaseUpdateForm updateForm = new DatabaseUpdateForm(true);
                    updateForm.ShowDialog(new WindowWrapper(this.Handle));
                    return true;
                }
                else { return false; }
            }
            else
            {
                if (autoConnect)
                {
                    Connect();
                }
                return false;
            }
        }

        /// <summary>
        /// Stopped while polling because each node's wait blocks for up to 100 ms; restarted at the
        /// end, except when a send fails and Connect runs its disconnect branch.
        /// </summary>
        private void checkStatusTimer_Tick(object sender, EventArgs e)
        {
            checkStatusTimer.Stop();
            foreach (ListViewItem item in listViewNodes.Items)
            {
                OptiCANNode node = (OptiCANNode)item.Tag;
                // Nodes whose address is 0xff are not polled and their row is left as it is.
                if (node.nodeAddress != 0xff)
                {
                    // Rewritten each tick because configuring a node may change its address.
                    item.Text = node.nodeAddress.ToString();
                    // Cleared so that only a reply to this poll updates the node.
                    lastMessage.Clear();
                    OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.ReadRegister, node.nodeAddress, (byte)OptiCANMessage.enumRegisters.NodeStatus);
                    msg.SerialPort_29Bit = true;
                    if (!Global.SendMessage(msg))
                    {
                        checkStatusTimer.Enabled = false;
                        Connect();
                        return;
                    }
                    // The wait's result is not used; the match test below decides whether a reply
                    // arrived.
                    pktRx.WaitOne(100, true);
                    if ((lastMessage.Command == (int)OptiCANMessage.enumCommands_11Bit.RegisterValue) && (lastMessage.RegisterNumber == (byte)OptiCANMessage.enumRegisters.NodeStatus) && (lastMessage.Node == node.nodeAddress))
                    {
                        // Only the low 16 bits name the status shown, while the full 32-bit value
                        // is kept on the node.
                        ushort status = (ushort)(lastMessage.Data & 0xffff);
                        item.SubItems[1].Text = ((OptiCANMessage.enumNodeStatus)status).ToString();
                        node.nodeStatus = (uint)lastMessage.Data;
                        node.Ticks = DateTime.Now.Ticks;
                        node.Lost = false;
                    }
                    // A Ticks of 0 means the node has never answered, so it is never marked Lost.
                    // Example: last reply 2.5 s ago gives TotalSeconds 2.5, above 2, so the row
                    // shows Lost until a reply arrives.
                    if (node.Ticks != 0)
                    {
                        TimeSpan span = new TimeSpan(DateTime.Now.Ticks - node.Ticks);
                        if (span.TotalSeconds > 2)
                        {
                            item.SubItems[1].Text = "Lost";
                            node.Lost = true;
                        }
                    }
                }
            }
            checkStatusTimer.Start();
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Connect();
        }

        /// <summary>
        /// Linear search for the first device whose ID equals the node type; copies its name,
        /// registers and error codes onto the node. Returns false when there is no database or no
        /// match.
        /// </summary>
        private bool DeviceLookup(OptiCANNode node)
        {
            if (deviceDatabase != null)
            {
                foreach (OptiCANDevice device in deviceDatabase.Devices)
                {
                    if (device.ID == node.nodeType)
                    {
                        node.name = device.Name;
                        node.Registers = device.Registers;
                        node.ErrorCodes = device.ErrorCodes;
                        return true;
                    }
                }
            }
            return false;
        }

        private void Connect()
        {
            OptiCANMessage msg;
            if (!connected)
            {
                if (MessageBox.Show(new WindowWrapper(this.Handle), "This version of the Configuration Tool can only support up to 10 nodes.\n\nThe network must be stopped in order to proceed.\nDo you wish to continue?", "Stop Network?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The database is reloaded on every connect and shared through Program.
                Program.deviceDatabase = deviceDatabase = Util.GetDeviceDatabase();
                // Any open port is closed before being replaced, and the handlers are attached to
                // the new object.
                if ((Program.serialPort != null) && Program.serialPort.IsOpen)
                {
                    Program.serialPort.Close();
                }
                Program.serialPort = new EZLadderPacket(500);
                Program.serialPort.OnReceivePacketEvent += new EZLadderPacket.ReceivePacketEventHandler(this.serialPort_OnReceivePacketEvent);
                Program.serialPort.OnPacketError += new EZLadderPacket.PacketErrorEventHandler(this.serialPort_OnPacketError);
                Program.serialPort.Encryption = true;
                // Opened as 8 data bits, no parity, one stop bit at the selected port and rate.
                if (!Program.serialPort.Open(Program.currentSettings.ComPort, Program.currentSettings.BaudRate, Parity.None, StopBits.One, 8))
                {
                    MessageBox.Show(new WindowWrapper(this.Handle), "Error, could not open serial port.");
                    return;
                }
                msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 0);
                msg.SerialPort_29Bit = true;
                if (!Global.SendMessage(msg))
                {
                    return;
                }
                // Emptied before Announce so that only replies to this Announce are appended.
                nodes = new OptiCANNode[0];
                msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.Announce, 0);
                msg.SerialPort_29Bit = true;
                if (!Global.SendMessage(msg))
                {
                    return;
                }
                connected = true;
                connectToolStripMenuItem.Text = "Disconnect";
                toolStripStatusLabel1.Image = imageList1.Images[1];
                toolStripStatusLabel2.Text = "Connected";
                panel1.Enabled = true;
                // Keeps waiting while packets arrive less than 100 ms apart; the first 100 ms of
                // silence ends collection of Announce replies.
                do
                {
                    ;
                } while (pktRx.WaitOne(100, true));
                if (nodes.Length > 0)
                {
                    for (int index = 0; index < nodes.Length; index++)
                    {
                        ListViewItem newItem = new ListViewItem();
                        // A node that gives no reply within one second is left out of the list but
                        // stays in nodes.
                        if (GetNodeInfo(nodes[index]))
                        {
                            // The reply's source address becomes the node address and its 32-bit
                            // data the node type; fields left null by the earlier Clear show "-"
                            // or "Error".
                            if (lastMessage.Node.HasValue)
                            {
                                nodes[index].nodeAddress = (byte)lastMessage.Node;
                                newItem.Text = nodes[index].nodeAddress.ToString();
                            }
                            else
                            {
                                newItem.Text = "-";
                            }
                            if (lastMessage.Data.HasValue)
                            {
                                nodes[index].nodeType = (uint)lastMessage.Data;
                                if (DeviceLookup(nodes[index]))
                                {
                                    newItem.SubItems.Add(nodes[index].name);
                                }
                                else
                                {
                                    newItem.SubItems.Add("Device not in database");
                                }
                            }
                            else
                            {
                                newItem.SubItems.Add("Error");
                            }
                            // Zero-padded to eight digits, e.g. 1234 shows as 00001234.
                            newItem.SubItems.Add(string.Format("{0:D8}", nodes[index].serialNumber));
                            // The timer, ConfigureNode and the reset button all read the node back
                            // from Tag.
                            newItem.Tag = nodes[index];
                            listViewNodes.Items.Add(newItem);
                        }
                    }
                }
                checkStatusTimer.Start();
            }
            else
            {
                if (MessageBox.Show(new WindowWrapper(this.Handle), "The network is stopped.\n\nDo you wish to restart the network?", "Start Network?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StartNetwork, 0);
                    msg.SerialPort_29Bit = true;
                    Global.SendMessage(msg);
                }
                System.Threading.Thread.Sleep(250);
                msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.Announce, 0xff);
                msg.SerialPort_29Bit = true;
                Global.SendMessage(msg);
                connectToolStripMenuItem.Text = "Connect";
                connected = false;
                toolStripStatusLabel1.Image = imageList1.Images[0];
                toolStripStatusLabel2.Text = "Disconnected";
                panel1.Enabled = false;
                listViewNodes.Items.Clear();
                nodes = new OptiCANNode[0];
                lastMessage.Clear();
                Program.serialPort.Close();
            }
        }

        #region OptiCAN Send/Receive

        void serialPort_OnPacketError(EZLadderPacket.enumPKT_ERR error)
        {
            string msg = String.Format("Packet Error:\n{0}", error.ToString());
            MessageBox.Show(new WindowWrapper(this.Handle), msg);
        }

        /// <summary>
        /// A packet is decoded when byte 1 is 0xfe and byte 3 is 0x02: CAN ID at bytes 4-7, flags
        /// at 8-9 (bit 0 extended, bit 1 RTR; e.g. 0x0003 sets both), length at 10-11, data from
        /// byte 12. Only standard-ID frames fill lastMessage.
        /// </summary>
        void serialPort_OnReceivePacketEvent(byte[] data)
        {
            OptiCANMessage can = new OptiCANMessage();
            if ((data[1] == 0xfe) && (data[3] == 0x02))
            {//valid packet rx'd
                can.Id = BitConverter.ToUInt32(data, 4);
                UInt16 flags = BitConverter.ToUInt16(data, 8);
                if ((flags & 0x01) > 0)
                {
                    can.ExtendedId = true;
                }
                if ((flags & 0x02) > 0)
                {
                    can.RtrFrame = true;
                }
                can.DataLengthCode = BitConverter.ToUInt16(data, 10);
                can.Data = new byte[can.DataLengthCode];
                for (int index = 0; index < can.DataLengthCode; index++)
                {
                    can.Data[index] = data[12 + index];
                }
                if (!can.ExtendedId)
                {//11 bit CAN
                    lastMessage.Node = (byte)can.SourceDestinationAddress_11Bit;
                    lastMessage.Direction = (byte)can.Direction_11Bit;
                    // The first two data bytes hold the command; network commands carry device and
                    // subcommand bytes, other commands a register and frame number, and both a
                    // 32-bit value at bytes 16-19.
                    lastMessage.Command = BitConverter.ToUInt16(data, 12);
                    if ((lastMessage.Command == (int)OptiCANMessage.enumCommands_11Bit.NetworkCommand))
                    {//node lookup
                        lastMessage.Device = data[14];
                        lastMessage.SubCommand = data[15];
                        lastMessage.Data = BitConverter.ToUInt32(data, 16);
                        if(lastMessage.SubCommand == (int)OptiCANMessage.enumNetworkCommand_Commands.Announce)
                        {//this is a response to a connect command
                          // Each Announce reply adds one node, in arrival order, holding the
                          // sender's serial number and device byte.
                          Array.Resize<OptiCANNode>(ref nodes, nodes.Length + 1);
                          nodes[nodes.Length - 1] = new OptiCANNode();
                          nodes[nodes.Length - 1].Lost = false;
                          nodes[nodes.Length - 1].Ticks = 0;
                          nodes[nodes.Length - 1].serialNumber = (uint)lastMessage.Data;
                          nodes[nodes.Length - 1].device = (byte)lastMessage.Device;
                        }
                    }
                    else
                    {
                        lastMessage.RegisterNumber = data[14];
                        lastMessage.FrameNumber = data[15];
                        lastMessage.Data = BitConverter.ToUInt32(data, 16);
                    }
                }
            }
            // Packets that failed the test above still signal a waiting request, unless byte 1 is
            // 0x06.
            if (data[1] != 0x06)
            {
                pktRx.Set();
            }
        }

        /// <summary>
        /// Sends GetNodeType with the serial number as four bytes in machine byte order, then
        /// returns whether any packet was signalled within one second; the caller reads the answer
        /// from lastMessage.
        /// </summary>
        private bool GetNodeInfo(OptiCANNode node)
        {
            lastMessage.Clear();
            OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.GetNodeType, 0x00, 0x00);
            msg.SerialPort_29Bit = true;
            msg.Data = new byte[4];
            BitConverter.GetBytes(node.serialNumber).CopyTo(msg.Data, 0);
            if (!Global.SendMessage(msg))
            {
                return false;
            }
            return pktRx.WaitOne(1000, false);
        }

        #endregion

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(new WindowWrapper(this.Handle));
        }

        /// <summary>
        /// Text that does not parse as an integer is ignored and the setting stays as it was.
        /// </summary>
        private void toolStripComboBoxBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Program.currentSettings.BaudRate = Int32.Parse(toolStripComboBoxBaudRate.Text);
            }
            catch{}
        }

        private void toolStripComboBoxPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.currentSettings.ComPort = toolStripComboBoxPort.Text;
        }

        /// <summary>
        /// Refused while connected.
        /// </summary>
        private void checkForDatabaseUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (connected)
            {
                MessageBox.Show(new WindowWrapper(this.Handle), "Please disconnect first.");
                return;
            }
            DatabaseUpdateForm updateForm = new DatabaseUpdateForm(false);
            updateForm.ShowDialog(new WindowWrapper(this.Handle));
        }

        /// <summary>
        /// The list allows one selection, so this runs only with a row selected; after the modal
        /// dialog the list is refreshed because the address may have changed.
        /// </summary>
        private void ConfigureNode()
        {
            if (listViewNodes.SelectedItems.Count == 1)
            {
                NodeConfigurationForm nodeConfigForm = new NodeConfigurationForm((OptiCANNode)listViewNodes.SelectedItems[0].Tag);
                nodeConfigForm.ShowDialog(new WindowWrapper(this.Handle));
                RefreshList();
            }
        }

        /// <summary>
        /// A row whose text does not parse as a byte, such as "-", throws into the empty catch and
        /// is left unchanged.
        /// </summary>
        private void RefreshList()
        {
            for (int i = 0; i < listViewNodes.Items.Count; i++)
            {
                try
                {
                    OptiCANNode node = (OptiCANNode)listViewNodes.Items[i].Tag;
                    Byte nodeId = Byte.Parse(listViewNodes.Items[i].Text);
                    if (node.nodeAddress != nodeId)
                    {
                        listViewNodes.Items[i].Text = node.nodeAddress.ToString();
                    }
                }
                catch { }
            }

        }

        private void buttonConfigureNode_Click(object sender, EventArgs e)
        {
            ConfigureNode();
        }

        private void listViewNodes_DoubleClick(object sender, EventArgs e)
        {
            ConfigureNode();
        }

        /// <summary>
        /// Sends ResetNode to the selected node's address.
        /// </summary>
        private void buttonResetNode_Click(object sender, EventArgs e)
        {
            if (listViewNodes.SelectedItems.Count == 1)
            {
                OptiCANNode node = (OptiCANNode)listViewNodes.SelectedItems[0].Tag;
                OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.ResetNode, (byte)node.nodeAddress);
                msg.SerialPort_29Bit = true;
                Global.SendMessage(msg);
            }
        }

        private void buttonStartNetwork_Click(object sender, EventArgs e)
        {
            OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StartNetwork, 0x00);
            msg.SerialPort_29Bit = true;
            Global.SendMessage(msg);
        }

        private void buttonStopNetwork_Click(object sender, EventArgs e)
        {
            OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 0x00);
            msg.SerialPort_29Bit = true;
            Global.SendMessage(msg);
        }

        /// <summary>
        /// Polling is off during the send and the one-second pause so no status request goes out
        /// while the nodes reset; the pause blocks the form.
        /// </summary>
        private void buttonResetAllNodes_Click(object sender, EventArgs e)
        {
            checkStatusTimer.Enabled = false;
            OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.ResetNode, 0x00);
            msg.SerialPort_29Bit = true;
            Global.SendMessage(msg);
            System.Threading.Thread.Sleep(1000);
            checkStatusTimer.Enabled = true;
        }

        private void buttonDbg_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the window position, then runs the disconnect branch of Connect if still
        /// connected, which asks whether to restart the network.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Program.currentSettings.WindowPosition = this.Location;
            if (connected)
            {
                Connect();
            }
        }

        /// <summary>
        /// Polling is paused during the modal report and then restored to whatever it was before; a
        /// report form disposed while being built is not shown.
        /// </summary>
        private void nodeListReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool statustimerEnabled = checkStatusTimer.Enabled;
            checkStatusTimer.Enabled = false;
            NodeListReportForm reportForm = new NodeListReportForm(nodes);
            if (!reportForm.IsDisposed)
            {
                reportForm.ShowDialog(new WindowWrapper(this.Handle));
            }
            checkStatusTimer.Enabled = statustimerEnabled;
        }

        private void networkConfigurationReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}

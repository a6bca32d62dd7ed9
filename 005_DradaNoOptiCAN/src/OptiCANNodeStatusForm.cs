/*
 * Lists the nodes found on an OptiCAN bus, with each node's address, type, status and serial
 * number. The static receive event only queues messages under a lock. A 10 ms Windows Forms timer
 * empties that queue on the UI thread and passes each message to ProcessCanMsg. ProcessCanMsg
 * creates or updates NodeInfo entries keyed by node address, each tied to its own list view row,
 * and answers Announce messages with a node type request. The buttons send Announce or node status
 * read requests or clear the list, and closing the form unsubscribes, stops the timer and saves
 * the form location.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN
{
    public partial class OptiCANNodeStatusForm : Form
    {
        /// <summary>
        /// This is a separate instance from the Settings.Default that the designer binds Location
        /// to, and it is written and saved only when the form closes.
        /// </summary>
        Settings settings = new Settings();
        ICanMainForm canMainForm;
        /// <summary>
        /// Stays null when OptiCANDevices.xml is missing; GetType then throws, the catch in
        /// ProcessCanMsg swallows it, and the Type column is left unchanged.
        /// </summary>
        global::OptiCAN.OptiCANDevices deviceDatabase;
        Timer checkIncoming;
        /// <summary>
        /// Keyed by node address, so each address has at most one entry and one list view row.
        /// </summary>
        SortedList<byte, NodeInfo> nodes;
        /// <summary>
        /// Shared by the receive event handler and the timer, and every access locks on the list
        /// itself.
        /// </summary>
        List<OptiCANMessage> incoming;

        public OptiCANNodeStatusForm(ICanMainForm canMainForm)
        {
            InitializeComponent();
            this.canMainForm = canMainForm;
            nodes = new SortedList<byte, NodeInfo>();
            incoming = new List<OptiCANMessage>();

            // A Windows Forms timer ticks on the UI thread, so ProcessCanMsg can touch the list
            // view directly.
            checkIncoming = new Timer();
            checkIncoming.Interval = 10;
            checkIncoming.Tick += new EventHandler(checkIncoming_Tick);
            checkIncoming.Enabled = true;

            // The device database is read from the executable's folder, not the working directory.
            string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "OptiCANDevices.xml");
            if (System.IO.File.Exists(path))
            {
                System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(global::OptiCAN.OptiCANDevices));
                System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                deviceDatabase = (global::OptiCAN.OptiCANDevices)xmlSerializer.Deserialize(fileStream);
                fileStream.Close();
            }
            // Subscribed after the database load, so no message is processed before deviceDatabase
            // is set.
            OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        void checkIncoming_Tick(object sender, EventArgs e)
        {
            List<OptiCANMessage> pending;
            // Swapping out a copy under the lock lets ProcessCanMsg run unlocked, so the event
            // handler never waits on UI work.
            lock (incoming)
            {
                pending = new List<OptiCANMessage>(incoming);
                incoming.Clear();
            }
            if (pending.Count > 0)
            {
                for (int i = 0; i < pending.Count; i++)
                {
                    ProcessCanMsg(pending[i]);
                }
            }
        }

        /// <summary>
        /// Linear search; returns the name of the first device whose ID matches, or null when none
        /// does.
        /// </summary>
        string GetType(uint type)
        {
            foreach (global::OptiCAN.OptiCANDevice device in deviceDatabase.Devices)
            {
                if (type == device.ID)
                {
                    return device.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Caller must check that the address is not yet in nodes, because SortedList.Add throws on
        /// a duplicate key. The serial number is taken from data bytes 4 to 7 only for Announce
        /// messages. For a status reply it stays 0 and its column blank until an Announce fills it.
        /// The row's subitems follow the column order ID, Type, Status, Serial Number; a serial of
        /// 1234 shows as "00001234".
        /// </summary>
        NodeInfo AddNewNode(OptiCANMessage optiCanMsg)
        {
            NodeInfo newNode = new NodeInfo();
            newNode.node = new global::OptiCAN.OptiCANNode();
            newNode.node.nodeAddress = optiCanMsg.SourceDestinationAddress_11Bit;
            if (optiCanMsg.Command_11Bit == OptiCANMessage.enumCommands_11Bit.NetworkCommand && optiCanMsg.NetworkCommand_SubCommand == OptiCANMessage.enumNetworkCommand_Commands.Announce)
                newNode.node.serialNumber = BitConverter.ToUInt32(optiCanMsg.Data, 4);
            else
                newNode.node.serialNumber = 0;
            nodes.Add(newNode.node.nodeAddress, newNode);
            newNode.listViewItem = new ListViewItem();
            newNode.listViewItem.Text = optiCanMsg.SourceDestinationAddress_11Bit.ToString();
            newNode.listViewItem.SubItems.Add("");
            newNode.listViewItem.SubItems.Add("");
            if (newNode.node.serialNumber == 0)
                newNode.listViewItem.SubItems.Add("");
            else
                newNode.listViewItem.SubItems.Add(String.Format("{0:D8}", newNode.node.serialNumber));
            listViewNodes.Items.Add(newNode.listViewItem);

            return newNode;
        }

        delegate void Delegate_ProcessCanMsg(OptiCANMessage optiCanMsg);
        private void ProcessCanMsg(OptiCANMessage optiCanMsg)
        {
            // Any exception, such as data shorter than eight bytes, drops the message silently.
            try
            {
                // Only standard 11-bit frames are handled; extended frames are ignored.
                if (!optiCanMsg.ExtendedId)
                {
                    switch (optiCanMsg.Command_11Bit)
                    {
                        case OptiCANMessage.enumCommands_11Bit.NetworkCommand:
                            if (optiCanMsg.NetworkCommand_SubCommand == OptiCANMessage.enumNetworkCommand_Commands.Announce)
                            {
                                NodeInfo nodeInfo;
                                if (!nodes.ContainsKey(optiCanMsg.SourceDestinationAddress_11Bit))
                                    nodeInfo = AddNewNode(optiCanMsg);
                                else
                                    nodeInfo = nodes[optiCanMsg.SourceDestinationAddress_11Bit];

                                // Zero marks an unknown serial, so a node first seen through a
                                // status reply gets its serial here.
                                if (nodeInfo.node.serialNumber == 0)
                                {
                                    nodeInfo.node.serialNumber = BitConverter.ToUInt32(optiCanMsg.Data, 4);
                                    nodeInfo.listViewItem.SubItems[3].Text = String.Format("{0:D8}", nodeInfo.node.serialNumber);
                                }
                                // Asks the node for its type, sending its serial as four data
                                // bytes in the same byte order that BitConverter.ToUInt32 used to
                                // read it; the reply is handled by the GetNodeType case.
                                OptiCANMessage newMsg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.GetNodeType, nodeInfo.node.nodeAddress, 0);
                                newMsg.Data = new byte[4];
                                newMsg.DataLengthCode = 4;
                                BitConverter.GetBytes(nodeInfo.node.serialNumber).CopyTo(newMsg.Data, 0);
                                canMainForm.WriteCanMessage(newMsg);
                            }
                            break;
                        case OptiCANMessage.enumCommands_11Bit.GetNodeType:
                            // Type replies from addresses not in the list are ignored rather than
                            // adding a row.
                            if (nodes.ContainsKey(optiCanMsg.SourceDestinationAddress_11Bit))
                            {
                                NodeInfo nodeInfo = nodes[optiCanMsg.SourceDestinationAddress_11Bit];
                                nodeInfo.node.nodeType = BitConverter.ToUInt32(optiCanMsg.Data, 4);
                                nodeInfo.node.name = GetType(nodeInfo.node.nodeType);
                                nodeInfo.listViewItem.SubItems[1].Text = nodeInfo.node.name;
                            }
                            break;
                        case OptiCANMessage.enumCommands_11Bit.RegisterValue:
                            if (optiCanMsg.Register_11Bit == OptiCANMessage.enumRegisters.NodeStatus)
                            {
                                NodeInfo nodeInfo;
                                if (!nodes.ContainsKey(optiCanMsg.SourceDestinationAddress_11Bit))
                                    nodeInfo = AddNewNode(optiCanMsg);
                                else
                                    nodeInfo = nodes[optiCanMsg.SourceDestinationAddress_11Bit];

                                // The low 16 bits hold a status value and the high 16 bits an
                                // error value. For example, 0x00020001 shows status enum value 1,
                                // then " - " and error enum value 2; the error part is omitted
                                // when the high half is 0.
                                nodeInfo.node.nodeStatus = BitConverter.ToUInt32(optiCanMsg.Data, 4);
                                nodeInfo.listViewItem.SubItems[2].Text = ((OptiCANMessage.enumNodeStatus)(nodeInfo.node.nodeStatus & 0xffff)).ToString();
                                if ((nodeInfo.node.nodeStatus >> 16) != 0)
                                    nodeInfo.listViewItem.SubItems[2].Text += String.Format(" - {0}", ((OptiCANMessage.enumNodeStatusErrors)(nodeInfo.node.nodeStatus >> 16)));
                            }
                            break;
                    }                    
                }
            }
            catch (Exception) { }
        }

        void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            lock (incoming)
            {
                incoming.Add(optiCanMsg);
            }
        }

        private void buttonAnnounce_Click(object sender, EventArgs e)
        {
            // Replies go through the Announce case in ProcessCanMsg, which adds each new node and
            // requests its type.
            OptiCANMessage optiCanMsg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.Announce, 0);
            canMainForm.WriteCanMessage(optiCanMsg);
        }

        private void buttonClearList_Click(object sender, EventArgs e)
        {
            listViewNodes.Items.Clear();
            // Both are cleared together so that nodes and the rows stay in step; messages still
            // queued can add nodes back on the next tick.
            nodes.Clear();
        }

        private void OptiCANNodeStatusForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removal works with a new delegate instance because delegates compare by target and
            // method; this stops the static event from holding this form.
            OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
            checkIncoming.Enabled = false;

            settings.OptiCANNodeStatusForm_Location = this.Location;
            settings.Save();
        }

        private void buttonGetNodeStatus_Click(object sender, EventArgs e)
        {
            // Replies arrive as RegisterValue messages, and only those for the NodeStatus register
            // update the Status column, adding any node not yet listed.
            OptiCANMessage optiCanMsg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.ReadRegister, 0, 0xBF);
            canMainForm.WriteCanMessage(optiCanMsg);
        }
    }
}

/*
 * Runs the emulated node on the UI thread: every received frame is marshalled there, and
 * ProcessCanMsg keeps only 29 bit frames addressed to this node or to address 0. It then
 * dispatches on the command and answers through Reply, which sends an 11 bit frame from the node
 * id through the main form. The node status and the heartbeat timer change together: start sets
 * Active and starts the timer, while stop and reset stop it. The Load handler sets Reset status
 * and announces, once on opening and again on each reset command.
 */
using System;
using System.Windows.Forms;
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// Window of one emulated OptiCAN node: it hosts an OptiCAN_Device, lists its registers, and
    /// answers the 29 bit requests sent to its node id or to address 0 with 11 bit replies
    /// (announce, node type, register reads and writes, the type test, start and stop of the
    /// network with a heartbeat once a second while it runs). It takes a new id from SetNodeId
    /// that carries its serial number, and ResetNode resets it to id 255.
    /// </summary>
    public class OptiCAN_DeviceForm : Form
    {
        private ICanMainForm canMainForm;
        private OptiCAN_Device device;
        private ListView listViewRegisters;
        private TextBox textBoxValue;
        private Label labelStatus;
        private Timer heartbeatTimer;

        private delegate void Delegate_ProcessCanMsg(OptiCANMessage optiCanMsg);

        public OptiCAN_DeviceForm(ICanMainForm canMainForm, byte nodeId, uint serialNumber)
        {
            this.canMainForm = canMainForm;
            // Controls are built first because DisplayRegisters below needs listViewRegisters, and
            // the timer must exist before a start command can arrive. The subscription comes last,
            // so no message reaches a half-built form.
            InitializeComponent();
            device = new OptiCAN_Device_HEC1100(canMainForm, this, nodeId, serialNumber, false);
            device.DisplayRegisters(listViewRegisters);
            Text = String.Format("OptiCAN Node {0}, Serial {1:D8}", nodeId, serialNumber);
            OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        public OptiCAN_Device Device
        {
            get { return device; }
        }

        /// <summary>
        /// Called by the device after a register changed; shows the change.
        /// </summary>
        public void HandleRegister(OptiCANMessage.enumRegisters reg, uint value, bool flag)
        {
            labelStatus.Text = String.Format("{0} = 0x{1:X}", device.GetRegisterName(reg), value);
        }

        private void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            try
            {
                // Invoke runs the handler on the UI thread, so the controls and the heartbeat
                // timer are used from that thread only. Exceptions, such as those from a closing
                // window, are swallowed.
                Invoke(new Delegate_ProcessCanMsg(ProcessCanMsg), new object[] { optiCanMsg });
            }
            catch (Exception)
            {
            }
        }

        private void Reply(OptiCANMessage.enumCommands_11Bit cmd, byte reg, byte frame, uint data)
        {
            canMainForm.WriteCanMessage(new OptiCANMessage(device.NodeId, OptiCANMessage.enumDirection.Out, cmd, reg, frame, data));
        }

        private void SetNodeStatus(OptiCANMessage.enumNodeStatus status)
        {
            device._SetRegisterValue(OptiCANMessage.enumRegisters.NodeStatus, (uint)status);
        }

        private void ProcessCanMsg(OptiCANMessage optiCanMsg)
        {
            // Only extended frames are requests here. Address 0 reaches every node, which is why
            // the commands below that touch identity also check the serial number.
            if (!optiCanMsg.ExtendedId || (optiCanMsg.DestinationAddress_29Bit != 0 && optiCanMsg.DestinationAddress_29Bit != device.NodeId))
            {
                return;
            }
            OptiCANMessage.enumRegisters reg = optiCanMsg.Command_Register_29BitSpecific;
            uint value = 0;
            switch (optiCanMsg.Command_29Bit)
            {
                case OptiCANMessage.enumCommands_29Bit.NetworkCommand:
                    switch (optiCanMsg.Command_NetworkCommand_29BitSpecific)
                    {
                        case OptiCANMessage.enumNetworkCommand_Commands.Announce:
                            SendNetworkCommand(OptiCANMessage.enumNetworkCommand_Commands.Announce);
                            break;
                        case OptiCANMessage.enumNetworkCommand_Commands.StartNetwork:
                            SetNodeStatus(OptiCANMessage.enumNodeStatus.Active);
                            heartbeatTimer.Start();
                            break;
                        case OptiCANMessage.enumNetworkCommand_Commands.StopNetwork:
                            heartbeatTimer.Stop();
                            SetNodeStatus(0);
                            break;
                        case OptiCANMessage.enumNetworkCommand_Commands.ResetNode:
                            heartbeatTimer.Stop();
                            // The id goes back to 0xff before the Load handler repeats the
                            // power-on status and announce.
                            device._SetRegisterValue(OptiCANMessage.enumRegisters.NodeId, 0xff);
                            OptiCAN_DeviceForm_Load(this, EventArgs.Empty);
                            break;
                    }
                    break;
                case OptiCANMessage.enumCommands_29Bit.SetNodeId:
                    // A broadcast SetNodeId reaches all nodes. The 4 byte length and the serial
                    // number match make sure only the node with that serial takes the new id from
                    // the command field.
                    if (optiCanMsg.DataLengthCode == 4 && optiCanMsg.AnnounceSerialNumber_29Bit == device.SerialNumber)
                    {
                        device._SetRegisterValue(OptiCANMessage.enumRegisters.NodeId, optiCanMsg.Command_29BitSpecific);
                    }
                    break;
                case OptiCANMessage.enumCommands_29Bit.GetNodeType:
                    if (optiCanMsg.DataLengthCode == 4 && optiCanMsg.AnnounceSerialNumber_29Bit == device.SerialNumber)
                    {
                        Reply(OptiCANMessage.enumCommands_11Bit.GetNodeType, 0, 0, device.NodeType);
                    }
                    break;
                case OptiCANMessage.enumCommands_29Bit.ReadRegister:
                    // Unknown registers get no reply, because GetRegisterValue must return true
                    // first.
                    if (device.GetRegisterValue(reg, ref value))
                    {
                        Reply(OptiCANMessage.enumCommands_11Bit.RegisterValue, (byte)reg, 0, value);
                    }
                    break;
                case OptiCANMessage.enumCommands_29Bit.WriteRegister:
                    // The conditions short-circuit in order: with another length no write is made,
                    // a refused write ends here, and any register but Test is written without a
                    // reply.
                    if (optiCanMsg.DataLengthCode == 4 && device.SetRegisterValue(reg, optiCanMsg.WriteRegisterData_29Bit)
                        && reg == OptiCANMessage.enumRegisters.Test)
                    {
                        // Example: writing 41 to Test sets TestResponse to 42 and sends 42 back.
                        // 0xFFFFFFFF wraps to 0 in the default unchecked context.
                        value = optiCanMsg.WriteRegisterData_29Bit + 1;
                        device._SetRegisterValue(OptiCANMessage.enumRegisters.TestResponse, value);
                        Reply(OptiCANMessage.enumCommands_11Bit.RegisterValue, (byte)OptiCANMessage.enumRegisters.TestResponse, 0, value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Network command from the node: Data[2] tells device (1) from controller (0), and the
        /// value carries the serial number.
        /// </summary>
        private void SendNetworkCommand(OptiCANMessage.enumNetworkCommand_Commands netCommand)
        {
            Reply(OptiCANMessage.enumCommands_11Bit.NetworkCommand, (byte)(device.IsDevice ? 1 : 0), (byte)netCommand, device.SerialNumber);
        }

        private void OptiCAN_DeviceForm_Load(object sender, EventArgs e)
        {
            // A node that has just been reset says so and announces itself.
            SetNodeStatus(OptiCANMessage.enumNodeStatus.Reset);
            SendNetworkCommand(OptiCANMessage.enumNetworkCommand_Commands.Announce);
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            // Exactly one row must be selected so the register to write is unambiguous.
            // HideSelection is off so that row stays highlighted while the text box has focus.
            if (listViewRegisters.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select 1 register");
                return;
            }
            OptiCANMessage.enumRegisters reg = device.GetRegister(listViewRegisters.SelectedItems[0]);
            try
            {
                // A parse failure throws into the catch below, and a false return means the device
                // refused the write.
                if (!device.SetRegisterValue(reg, Parse.UInt32Parse(textBoxValue.Text.Trim())))
                {
                    MessageBox.Show("Register is read only");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Invalid value");
            }
        }

        private void OptiCAN_DeviceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped so no heartbeat goes out after the window is gone, and the
            // handler is removed from the static event so it no longer calls this form.
            heartbeatTimer.Stop();
            OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        /// <summary>
        /// The heartbeat timer ticks every 1000 ms on the UI thread and sends a Heartbeart network
        /// command. It runs only from a start command until a stop or reset.
        /// </summary>
        private void InitializeComponent()
        {
            listViewRegisters = new ListView();
            listViewRegisters.View = View.Details;
            listViewRegisters.FullRowSelect = true;
            listViewRegisters.HideSelection = false;
            listViewRegisters.Columns.Add("Register", 150);
            listViewRegisters.Columns.Add("Flags", 80);
            listViewRegisters.Columns.Add("Value", 100);
            listViewRegisters.Location = new System.Drawing.Point(12, 40);
            listViewRegisters.Size = new System.Drawing.Size(360, 300);
            listViewRegisters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxValue = new TextBox();
            textBoxValue.Location = new System.Drawing.Point(12, 12);
            textBoxValue.Width = 100;
            Button buttonSet = new Button();
            buttonSet.Text = "Set Register";
            buttonSet.Location = new System.Drawing.Point(120, 10);
            buttonSet.Width = 90;
            buttonSet.Click += new EventHandler(buttonSet_Click);
            labelStatus = new Label();
            labelStatus.Location = new System.Drawing.Point(12, 346);
            labelStatus.Size = new System.Drawing.Size(360, 18);
            labelStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            heartbeatTimer = new Timer();
            heartbeatTimer.Interval = 1000;
            heartbeatTimer.Tick += delegate { SendNetworkCommand(OptiCANMessage.enumNetworkCommand_Commands.Heartbeart); };
            ClientSize = new System.Drawing.Size(384, 370);
            Controls.Add(textBoxValue);
            Controls.Add(buttonSet);
            Controls.Add(listViewRegisters);
            Controls.Add(labelStatus);
            Load += new EventHandler(OptiCAN_DeviceForm_Load);
            FormClosing += new FormClosingEventHandler(OptiCAN_DeviceForm_FormClosing);
        }
    }
}

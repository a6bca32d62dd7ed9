/*
 * Drives the OptiCAN configuration tool's forms and messaging with no hardware. Gateway bytes go
 * one by one into EZLadderPacket's private receive handler, so the same framing and events run as
 * with a port. A background thread catches each outgoing frame by polling the link's private
 * txData and clearing it. It undoes the XOR coding, records the body, and answers with an ACK plus
 * an optional reply. Program.serialPort, Program.lastMessage and Program.pktRx are static and
 * shared with MainForm. Tests copy them into the form's private fields and renew or reset the
 * reply signals before sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DradaNo.OptiCAN;
using OptiCAN;
using OptiCAN.ConfigurationTool;
using Telvotec.Serial;
using XPTable.Models;
using Xunit;
using static Toolkit.Tests.TestUi;

namespace Toolkit.Tests.OptiCANTool
{
    /// <summary>
    /// The OptiCAN configuration tool (018 with 017): start, database, forms, report, and the
    /// messages it frames for the gateway. The gateway's bytes are fed into EZLadderPacket's own
    /// receive path, since no serial port opens here.
    /// </summary>
    public class OptiCANToolTests
    {
        /// <summary>
        /// Database with one device, the HEC-1100 I/O Module with 19 registers, as the database
        /// test reads back.
        /// </summary>
        static readonly string Database = Path.Combine(TestData.Folder, "OptiCANDevices.xml");

        /// <summary>Bytes arriving from the gateway, one by one, as the serial port hands them on.</summary>
        static void Feed(EZLadderPacket pkt, params byte[][] packets)
        {
            // One handler call per byte, with a null first argument and the current tick count.
            // Framing is rebuilt across calls exactly as when the port delivers bytes.
            foreach (byte[] packet in packets)
                foreach (byte b in packet)
                    Call(pkt, "serialEvents_OnReceiveByteEvent", null, b, Environment.TickCount);
        }

        static byte[] Packet(EZLadderPacket pkt, byte type, byte[] data)
        {
            // Frame layout: start byte 1, packet type, data length, the data, then a checksum
            // slot. An empty ACK of type 6 is 1, 6, 0, checksum.
            byte[] p = new byte[] { 1, type, (byte)data.Length }.Concat(data).Concat(new byte[1]).ToArray();
            // The checksum covers every byte before it and uses the link's own CalcChecksum, so it
            // matches the receiver's check.
            p[p.Length - 1] = pkt.CalcChecksum(p, p.Length - 1);
            return p;
        }

        /// <summary>
        /// The gateway link with a fresh reply signal, as EZLadderPacket.Open makes: it is static, and a
        /// reply nobody waits for leaves it set, as in the program.
        /// </summary>
        static EZLadderPacket Link()
        {
            // PacketRx is static, so a reply no one read in an earlier test would leave it set and
            // end the next wait early. An unset event gives each test a clean start.
            typeof(EZLadderPacket).GetField("PacketRx", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new AutoResetEvent(false));
            // With Encryption on, the bodies of sent frames are XOR-coded, and Gateway undoes
            // that.
            return new EZLadderPacket(500) { Encryption = true };
        }

        /// <summary>
        /// Answers the next packets the tool sends, one for each reply (one when there is none),
        /// with an ACK and that reply (none when null); adds each sent packet with its XOR coding
        /// undone: type, length, data.
        /// </summary>
        static Thread Gateway(EZLadderPacket pkt, List<byte[]> sent, params byte[][] replies)
        {
            Thread t = new Thread(() =>
            {
                // txData holds the frame being sent. Setting it back to null after reading marks
                // it taken, so the next poll waits for a new frame.
                FieldInfo tx = typeof(EZLadderPacket).GetField("txData", Any);
                // At least one round, so a send with no reply expected still gets its ACK.
                for (int i = 0; i < Math.Max(1, replies.Length); i++)
                {
                    byte[] frame;
                    while ((frame = (byte[])tx.GetValue(pkt)) == null)
                        Thread.Sleep(1);
                    tx.SetValue(pkt, null);
                    // The last byte is both the checksum of the plain frame and the XOR key for
                    // the body. The check rebuilds the plain frame as start byte 1 plus the
                    // decoded body and compares its checksum with x.
                    byte x = frame[frame.Length - 1];
                    // Every frame the tool sends starts with byte 1 and packet type 0x1d.
                    Assert.Equal(new byte[] { 1, 0x1d }, frame.Take(2));
                    Assert.Equal(pkt.CalcChecksum(new byte[] { 1 }.Concat(frame.Skip(3).Take(frame.Length - 4).Select(b => (byte)(b ^ x))).ToArray(), frame.Length - 3), x);
                    // Records only the decoded body between the three header bytes and the
                    // checksum; the tests' offsets into sent count from there.
                    sent.Add(frame.Skip(3).Take(frame.Length - 4).Select(b => (byte)(b ^ x)).ToArray());
                    // ACK first, then this round's reply, both through the receive path. A null
                    // reply is skipped, so a send can be acknowledged without an answer.
                    Feed(pkt, Packet(pkt, 6, new byte[0]));
                    Feed(pkt, replies.Skip(i).Take(1).Where(r => r != null).ToArray());
                }
            }) { IsBackground = true };
            t.Start();
            return t;
        }

        /// <summary>A gateway packet carrying an 11 bit CAN frame from a node.</summary>
        static byte[] CanReply(EZLadderPacket pkt, byte node, ushort command, byte b2, byte b3, uint value)
        {
            // CAN data: 2-byte command, bytes b2 and b3, then a 4-byte value, all in
            // BitConverter's byte order.
            byte[] data = BitConverter.GetBytes(command).Concat(new byte[] { b2, b3 }).Concat(BitConverter.GetBytes(value)).ToArray();
            // Body: byte 2, the node shifted left one bit in a 4-byte id, two zero bytes, the data
            // length, then the data. Node 7 gives the id bytes 14,0,0,0.
            byte[] body = new byte[] { 2 }.Concat(BitConverter.GetBytes((uint)(node << 1))).Concat(BitConverter.GetBytes((ushort)0))
                .Concat(BitConverter.GetBytes((ushort)data.Length)).Concat(data).ToArray();
            // Packet type 0xfe, the same type that starts the bodies the tool sends.
            return Packet(pkt, 0xfe, body);
        }

        /// <summary>Runs the job on an STA thread, answering each message box by its caption; returns the captions.</summary>
        static List<string> WithMessageBoxes(Func<string, DialogResult> answer, Action job)
        {
            List<string> captions = new List<string>();
            // Every thread's: the serial port shows its own error box.
            OnUiThread(job, () =>
            {
                // Message boxes are found by type name on every timer tick. A caption is added
                // each time a tick finds its box still open.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    captions.Add(box.Text);
                    // Answered through BeginInvoke on the box's own thread, since the serial
                    // port's error box can belong to another thread; setting DialogResult ends the
                    // box's modal loop.
                    box.BeginInvoke(new Action(() => box.DialogResult = answer(box.Text)));
                }
            });
            return captions;
        }

        [Fact]
        public void StartShowsSettingsAndListsNodesByDatabaseName()
        {
            // Set before MainForm is built so it can read them; the baud rate box is later checked
            // for 57600.
            Program.deviceDatabase = Util.GetDeviceDatabase(Database);
            Program.currentSettings.BaudRate = 57600;
            MainForm form = null;
            List<string> captions = WithMessageBoxes(caption => DialogResult.No, () =>
            {
                form = new MainForm();
                form.Show();
                Application.DoEvents();
            });
            // The test host has no database beside it: the tool asks, and goes on when declined.
            Assert.Equal(new[] { "Database missing..." }, captions);
            ToolStripComboBox baud = Field<ToolStripComboBox>(form, "toolStripComboBoxBaudRate");
            Assert.Equal("57600", baud.Text);
            // The port list holds one item per serial port the machine reports, so it can be empty
            // here.
            Assert.Equal(System.IO.Ports.SerialPort.GetPortNames().Length, Field<ToolStripComboBox>(form, "toolStripComboBoxPort").Items.Count);

            // A node answers the request-ID broadcast with its serial number, then its type.
            EZLadderPacket pkt = new EZLadderPacket(500);
            // Binds the form's private packet handler to a link of the test's own, so fed replies
            // reach the form as if from the open port.
            pkt.OnReceivePacketEvent += (EZLadderPacket.ReceivePacketEventHandler)Delegate.CreateDelegate(typeof(EZLadderPacket.ReceivePacketEventHandler), form, form.GetType().GetMethod("serialPort_OnReceivePacketEvent", Any));
            // Node 7 answers command 2 with the value 1234, and the form adds one node carrying
            // that serial number.
            Feed(pkt, CanReply(pkt, 7, 2, 1, 4, 1234));
            OptiCANNode node = Field<OptiCANNode[]>(form, "nodes").Single();
            Assert.Equal(1234u, node.serialNumber);
            // Command 4 carries node type 12289, which the handler leaves in Program.lastMessage.
            // The database names that type HEC-1100 I/O Module, while type 1 is not in it, so that
            // lookup fails.
            Feed(pkt, CanReply(pkt, 7, 4, 0, 0, 12289));
            node.nodeType = (uint)Program.lastMessage.Data;
            Assert.True((bool)Call(form, "DeviceLookup", node));
            Assert.Equal("HEC-1100 I/O Module", node.name);
            node.nodeType = 1;
            Assert.False((bool)Call(form, "DeviceLookup", node));
        }

        [Fact]
        public void SendMessageFramesTheToolsCommandsForTheGateway()
        {
            EZLadderPacket pkt = Link();
            Program.serialPort = pkt;
            // GetNodeType carrying the serial number 1234 as its data.
            OptiCANMessage connect = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.GetNodeType, 0, 0) { Data = BitConverter.GetBytes(1234u) };
            var cases = new[]
            {
                Tuple.Create(new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 0), 0x19000201u),
                Tuple.Create(connect, 0x19000400u),
            };
            // Each case pairs a message with the 29-bit id expected in its frame.
            foreach (var c in cases)
            {
                c.Item1.SerialPort_29Bit = true;
                List<byte[]> sent = new List<byte[]>();
                Thread gateway = Gateway(pkt, sent);
                // SendMessage returns after the gateway thread's ACK. The join then ensures that
                // thread has checked and recorded the frame before it is compared.
                Assert.True(Global.SendMessage(c.Item1));
                Assert.True(gateway.Join(5000));
                byte[] data = c.Item1.Data ?? new byte[0];
                // Expected body: 0xfe, 9 plus the data length, byte 2, the 4-byte id, then 1, 0,
                // the data length, 0 and the data. StopNetwork has no data, so its length byte is
                // 9.
                byte[] expected = new byte[] { 0xfe, (byte)(9 + data.Length), 2 }.Concat(BitConverter.GetBytes(c.Item2))
                    .Concat(new byte[] { 1, 0, (byte)data.Length, 0 }).Concat(data).ToArray();
                Assert.Equal(expected, sent.Single());
            }
        }

        [Fact]
        public void SendAfterAReplyNobodyWaitedForWaitsForItsOwnAnswer()
        {
            EZLadderPacket pkt = Link();
            Program.serialPort = pkt;
            // A node reply arrives before any send and nobody reads it, which leaves the reply
            // signal set.
            Feed(pkt, CanReply(pkt, 5, 0, 191, 0, 2));
            OptiCANMessage msg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 0) { SerialPort_29Bit = true };
            List<byte[]> sent = new List<byte[]>();
            Thread gateway = Gateway(pkt, sent);
            // The send ends on the gateway's answer to its frame, not on the node's earlier reply.
            Assert.True(Global.SendMessage(msg));
            // Exactly one frame was sent and answered before SendMessage returned.
            Assert.Single(sent);
            Assert.True(gateway.Join(5000));
        }

        [Fact]
        public void StatusPollReadsEachNodesStatusFromTheReply()
        {
            MainForm form = new MainForm();
            // The form's timer and its lastMessage and pktRx fields are set by hand. Sharing
            // Program's objects lets the packet handler and the waiting send see the same message
            // and signal.
            typeof(MainForm).GetField("checkStatusTimer", Any).SetValue(form, new System.Windows.Forms.Timer());
            typeof(MainForm).GetField("lastMessage", Any).SetValue(form, Program.lastMessage);
            typeof(MainForm).GetField("pktRx", Any).SetValue(form, Program.pktRx);
            OptiCANNode node = new OptiCANNode { nodeAddress = 5 };
            // The row's Tag holds the node, and its second column receives the status text.
            ListViewItem item = new ListViewItem(new[] { "5", "", "" }) { Tag = node };
            Field<ListView>(form, "listViewNodes").Items.Add(item);
            EZLadderPacket pkt = Link();
            pkt.OnReceivePacketEvent += (EZLadderPacket.ReceivePacketEventHandler)Delegate.CreateDelegate(typeof(EZLadderPacket.ReceivePacketEventHandler), form, typeof(MainForm).GetMethod("serialPort_OnReceivePacketEvent", Any));
            Program.serialPort = pkt;

            List<byte[]> sent = new List<byte[]>();
            // Node 5 answers with b2 191 and the status value 2.
            Thread gateway = Gateway(pkt, sent, CanReply(pkt, 5, 0, 191, 0, 0x0002));
            Call(form, "checkStatusTimer_Tick", null, EventArgs.Empty);
            Assert.True(gateway.Join(5000));
            // The poll's id 0x190500BF carries node 5 and 0xBF, the 191 the reply echoes; its
            // bytes start the body at offset 3.
            Assert.Equal(BitConverter.GetBytes(0x190500BFu), sent.Single().Skip(3).Take(4));
            // Status 2 shows as Active, is stored in nodeStatus, and leaves Lost false.
            Assert.Equal("Active", item.SubItems[1].Text);
            Assert.Equal(2u, node.nodeStatus);
            Assert.False(node.Lost);

            // No reply for more than two seconds: the node is shown as lost.
            node.Ticks = DateTime.Now.AddSeconds(-3).Ticks;
            gateway = Gateway(pkt, sent);
            Call(form, "checkStatusTimer_Tick", null, EventArgs.Empty);
            Assert.True(gateway.Join(5000));
            Assert.Equal("Lost", item.SubItems[1].Text);
            Assert.True(node.Lost);
        }

        [Fact]
        public void ConnectWithoutSerialPortGivesTheToolsErrorAndStaysDisconnected()
        {
            // A port path that cannot exist, so opening it fails.
            Program.currentSettings.ComPort = "/dev/no-such-opticantool-port";
            MainForm form = null;
            // Declines the database question but answers Yes to the rest, including Stop Network?,
            // so Connect goes on to open the port.
            List<string> captions = WithMessageBoxes(caption => caption == "Database missing..." ? DialogResult.No : DialogResult.Yes, () =>
            {
                form = new MainForm();
                typeof(MainForm).GetField("lastMessage", Any).SetValue(form, Program.lastMessage);
                typeof(MainForm).GetField("pktRx", Any).SetValue(form, Program.pktRx);
                form.Show();
                Call(form, "Connect");
                Program.serialPort.Close();
            });
            Assert.Contains("Stop Network?", captions);
            Assert.Contains("ERROR Opening Serial Port", captions);
            // After the failed open, connected stays false and the menu item still offers Connect.
            Assert.False(Field<bool>(form, "connected"));
            Assert.Equal("Connect", Field<ToolStripMenuItem>(form, "connectToolStripMenuItem").Text);
        }

        [Fact]
        public void NodeConfigurationReadsAndWritesTheNodesRegistersAndSetsItsId()
        {
            // DigitalInputs (read only) and DigitalOutputs (read/write) of the node's device.
            OptiCANRegister[] registers = Util.GetDeviceDatabase(Database).Devices.Single().Registers.Take(2).ToArray();
            // The node starts at address 3, and its serial number 1234 is sent later when its id
            // changes.
            OptiCANNode node = new OptiCANNode { nodeAddress = 3, serialNumber = 1234, Registers = registers };
            MainForm main = new MainForm();
            EZLadderPacket pkt = Link();
            pkt.OnReceivePacketEvent += (EZLadderPacket.ReceivePacketEventHandler)Delegate.CreateDelegate(typeof(EZLadderPacket.ReceivePacketEventHandler), main, typeof(MainForm).GetMethod("serialPort_OnReceivePacketEvent", Any));
            typeof(MainForm).GetField("lastMessage", Any).SetValue(main, Program.lastMessage);
            typeof(MainForm).GetField("pktRx", Any).SetValue(main, Program.pktRx);
            Program.serialPort = pkt;
            // An earlier test's reply with no reader waiting leaves the signal set.
            Program.pktRx.Reset();
            List<byte[]> sent = new List<byte[]>();
            // Reads the 29-bit id from a recorded body, where it sits at offset 3 after 0xfe, the
            // length and byte 2.
            Func<int, uint> id = i => BitConverter.ToUInt32(sent[i], 3);
            List<string> captions = WithMessageBoxes(caption => DialogResult.OK, () =>
            {
                // Opening the form reads each register in turn; the gateway answers register 0
                // with 5 and register 1 with 6.
                Thread gateway = Gateway(pkt, sent, CanReply(pkt, 3, 0, 0, 0, 5), CanReply(pkt, 3, 0, 1, 0, 6));
                NodeConfigurationForm form = new NodeConfigurationForm(node);
                form.Show();
                Assert.True(gateway.Join(5000));
                // Read ids are 0x1903, then 00, then the register index: 0x19030000 and
                // 0x19030001.
                Assert.Equal(new[] { 0x19030000u, 0x19030001u }, new[] { id(0), id(1) });
                // Values are shown in hex with a 0x prefix; the name and access come from the
                // database.
                Assert.Equal(new[] { "0", "DigitalInputs", "Read", "0x5" }, form.listViewRegisters.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("0x6", form.listViewRegisters.Items[1].SubItems[3].Text);

                // Refused without a message to the node: a read-only register, a value that is no number.
                form.listViewRegisters.Items[0].Selected = true;
                Field<TextBox>(form, "textBoxValue").Text = "7";
                // Refused for the read-only register, with the Write Register box.
                Call(form, "buttonWrite_Click", null, EventArgs.Empty);
                form.listViewRegisters.Items[1].Selected = true;
                Field<TextBox>(form, "textBoxValue").Text = "seven";
                // Refused because "seven" is not a number, with the Invalid value box.
                Call(form, "buttonWrite_Click", null, EventArgs.Empty);
                // Still only the two reads from opening the form.
                Assert.Equal(2, sent.Count);

                // A value with a 0x prefix is taken as hex.
                Field<TextBox>(form, "textBoxValue").Text = "0x1f";
                // The write gets only an ACK; the read that follows gets 0x1f.
                gateway = Gateway(pkt, sent, null, CanReply(pkt, 3, 0, 1, 0, 0x1f));
                Call(form, "buttonWrite_Click", null, EventArgs.Empty);
                Assert.True(gateway.Join(5000));
                // The write id differs from the read id in its third byte, 01 instead of 00,
                // giving 0x19030101 for register 1.
                Assert.Equal(0x19030101u, id(2));
                // From offset 9 the write carries 4 (the data length), 0, then the value 0x1f in 4
                // bytes.
                Assert.Equal(new byte[] { 4, 0, 0x1f, 0, 0, 0 }, sent[2].Skip(9));
                Assert.Equal("0x1F", form.listViewRegisters.Items[1].SubItems[3].Text);

                // The new id goes with the node's serial number; the node answers at its new id.
                Field<TextBox>(form, "textBoxNodeId").Text = "9";
                // Set-id gets only an ACK; the node then answers both rereads from its new id 9.
                gateway = Gateway(pkt, sent, null, CanReply(pkt, 9, 0, 0, 0, 5), CanReply(pkt, 9, 0, 1, 0, 0x1f));
                Call(form, "buttonSetNodeId_Click", null, EventArgs.Empty);
                Assert.True(gateway.Join(5000));
                // Set-id goes to the old id with 03 and the new id 9 as its last byte; the rereads
                // use 0x1909.
                Assert.Equal(new[] { 0x19030309u, 0x19090000u, 0x19090001u }, new[] { id(4), id(5), id(6) });
                // The serial number sits at offset 11, where the data starts.
                Assert.Equal(1234u, BitConverter.ToUInt32(sent[4], 11));
                Assert.Equal(9, node.nodeAddress);
                Assert.Equal("0x1F", form.listViewRegisters.Items[1].SubItems[3].Text);
            });
            // Only the two refused writes opened message boxes.
            Assert.Equal(new[] { "Write Register", "Invalid value" }, captions);
        }

        [Fact]
        public void DatabaseUpdateLoadsAFileAndSavesIt()
        {
            string saved = Path.Combine(Path.GetTempPath(), "OptiCANDevices-test.xml");
            DatabaseUpdateForm form = new DatabaseUpdateForm(false);
            Assert.True(form.LoadDatabase(Database));
            form.SaveDatabase(saved);
            OptiCANDevices copy = Util.GetDeviceDatabase(saved);
            Assert.Equal("HEC-1100 I/O Module", copy.Devices.Single().Name);
            Assert.Equal(19, copy.Devices.Single().Registers.Length);
            File.WriteAllText(saved, "<notADatabase/>");
            // XML that is not a device database makes LoadDatabase return false instead of
            // throwing.
            Assert.False(form.LoadDatabase(saved));
            File.Delete(saved);
        }

        [Fact]
        public void NodeListReportPrintsTheListedNodesPageByPage()
        {
            // 40 nodes with addresses and serial numbers 1 to 40, enough to need a second page.
            OptiCANNode[] nodes = Enumerable.Range(1, 40).Select(i => new OptiCANNode { nodeAddress = (byte)i, serialNumber = (uint)i, name = "HEC-1100 I/O Module" }).ToArray();
            NodeListReportForm form = new NodeListReportForm(nodes);
            // The last row holds the address in decimal, the serial number zero-padded to 8 digits
            // (40 gives 00000040), the name, and an empty notes cell.
            Assert.Equal(new[] { "40", "00000040", "HEC-1100 I/O Module", null }, form.rows[39].Cells.Select(c => c.Text));

            OptiCANPrint print = new OptiCANPrint();
            // Gives the report's rows straight to the printer's private data field.
            typeof(OptiCANPrint).GetField("data", Any).SetValue(print, form.rows);
            using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(850, 1100))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(page))
            {
                // The margin box is 1000 high, the space each page's lines must fit in.
                var e = new System.Drawing.Printing.PrintPageEventArgs(g, new System.Drawing.Rectangle(50, 50, 750, 1000), new System.Drawing.Rectangle(0, 0, 850, 1100), null);
                Call(print, "TABLE_PrintPage", null, e);
                // As many lines of the font as fit between the margins, 5 for the heading and 2 for each row without notes.
                int lines = 1000 / new System.Drawing.Font("Courier New", 10).Height;
                Assert.True(e.HasMorePages);
                // index is the next row to print, so after page one it counts the rows that fit.
                Assert.Equal((lines - 5) / 2, Field<int>(print, "index"));
                Call(print, "TABLE_PrintPage", null, e);
                Assert.False(e.HasMorePages);
                // Once the last page is out, index and pageNumber return to 0 for a new print.
                Assert.Equal(0, Field<int>(print, "index"));
                Assert.Equal(0, Field<int>(print, "pageNumber"));
            }
        }
    }
}

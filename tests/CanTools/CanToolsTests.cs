/*
 * Drives the CAN plug-ins and their windows through one HostForm, opened on the "Virtual CAN Bus"
 * controller. Each test builds its forms and hands them to Run, which shows them, runs the test
 * body with the host and closes them afterwards. Frames go onto the bus through
 * HostForm.WriteCanMessage. The windows handle them on the test thread, so each test waits for
 * their results with Pump, which polls a condition, or just pumps for a set time when the
 * condition is false. Tests watch traffic by adding handlers to the static CanEvents and
 * OptiCANEvents hubs and removing them inside the test body.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CanHostExample;
using DradaNo.Interfaces;
using DradaNo.OptiCAN;
using Xunit;
using static Toolkit.Tests.TestUi;

namespace Toolkit.Tests.CanTools
{
    /// <summary>
    /// The CAN plug-ins as the host example joins them: loaded by Interfaces.Init, the adapter
    /// stand-in opened through OptiCANController, emulated nodes in OptiCAN_DeviceForm.
    /// Their windows run on the test thread, so they run alone, not beside other tests' windows.
    /// </summary>
    public class CanToolsTests
    {
        /// <summary>
        /// One host form shared by every test in the class; it is made on the first Host call and
        /// never replaced.
        /// </summary>
        private static HostForm host;

        /// <summary>
        /// OpenController is called on every Host call, not only when the form is made, and must
        /// return true each time. A controller closed by one test is therefore opened again the
        /// next time Host is called.
        /// </summary>
        private static HostForm Host()
        {
            if (host == null)
                host = new HostForm();
            Assert.True(host.OpenController("Virtual CAN Bus"));
            return host;
        }

        private static void Run(Action<HostForm> test, params Form[] forms)
        {
            HostForm h = Host();
            // The forms are shown before the body runs, so their controls are up while frames
            // arrive.
            foreach (Form f in forms) f.Show();
            try
            {
                test(h);
            }
            finally
            {
                // Closing in finally means no window from a test whose assertion threw stays open
                // into the next test.
                foreach (Form f in forms) f.Close();
            }
        }

        /// <summary>
        /// The length code is taken from the byte count, so Frame(0x123, false, 1, 2) is a two-byte
        /// frame with id 0x123. The second argument marks the id as extended.
        /// </summary>
        private static CanMessage Frame(uint id, bool ext, params byte[] data)
        {
            return new CanMessage(id, ext, false, (uint)data.Length, 0, data);
        }

        [Fact]
        public void OptiCANMessageEncodesAndDecodesBothIdForms()
        {
            // A network command to node 5 is built in the 29-bit form: the destination 5 sits in
            // the second byte of 0x18050201.
            OptiCANMessage request = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 5);
            Assert.Equal(0x18050201u, request.Id);
            // The serial number is read little-endian from the four data bytes: 0x00989681 is
            // 10000001.
            OptiCANMessage decoded = new OptiCANMessage(Frame(0x18050401, true, 0x81, 0x96, 0x98, 0x00));
            Assert.Equal(5, decoded.DestinationAddress_29Bit);
            Assert.Equal(OptiCANMessage.enumCommands_29Bit.GetNodeType, decoded.Command_29Bit);
            Assert.Equal(10000001u, decoded.AnnounceSerialNumber_29Bit);

            // The register number 191 (0xBF) goes into data byte 2. The value 0x00020001 goes
            // little-endian into bytes 4 to 7.
            OptiCANMessage reply = new OptiCANMessage(5, OptiCANMessage.enumDirection.Out, OptiCANMessage.enumCommands_11Bit.RegisterValue, 191, 0, 0x00020001);
            Assert.Equal(0x40Au, reply.Id);
            Assert.Equal(new byte[] { 0, 0, 0xBF, 0, 1, 0, 2, 0 }, reply.Data);
            // An 11-bit frame 0x20B from node 5 with value bytes 6, 0, 0xEF, 0xFF. The status text
            // shows the high word 0xFFEF with its name.
            OptiCANMessage received = new OptiCANMessage(Frame(0x20B, false, 0, 0, 0xBF, 0, 6, 0, 0xEF, 0xFF));
            Assert.True(received.SerialPort_11Bit);
            Assert.Equal(5, received.SourceDestinationAddress_11Bit);
            Assert.Equal(OptiCANMessage.enumDirection.In, received.Direction_11Bit);
            Assert.Equal(OptiCANMessage.enumRegisters.NodeStatus, received.Register_11Bit);
            Assert.Contains("Active, Error, ERROR: 0xFFEF - HeartBeatTimedOut", received.ToString());
        }

        [Fact]
        public void ParseReadsLowercaseHexOrDecimalAndRejectsTheRest()
        {
            // Hex needs the lowercase "0x" prefix; without a prefix the text is read as decimal.
            Assert.Equal(31, Parse.ByteParse("0x1F"));
            Assert.Equal(31, Parse.ByteParse("31"));
            Assert.Equal(0x18000200u, Parse.UInt32Parse("0x18000200"));
            // An uppercase "0X" is not taken as hex, and 256 does not fit a byte.
            Assert.Throws<FormatException>(() => Parse.ByteParse("0X1F"));
            Assert.Throws<OverflowException>(() => Parse.ByteParse("256"));
        }

        [Fact]
        public void CanMessagesViewListsTrafficPerIdOrEveryFrame()
        {
            CanMessagesForm form = new CanMessagesForm();
            Run(h =>
            {
                ListView rx = Find<ListView>(form, "listViewRx"), tx = Find<ListView>(form, "listViewTx");
                CheckBox all = Find<CheckBox>(form, "checkBoxShowAllMessages");
                // Enable is set first so the window records the frames that follow.
                Find<CheckBox>(form, "checkBoxEnable").Checked = true;
                // With show-all off, rx keeps one row per id and overwrites its data. Two frames
                // on 0x123 leave one row showing the later byte "0x03 ".
                all.Checked = false;
                h.WriteCanMessage(Frame(0x123, false, 1, 2));
                h.WriteCanMessage(Frame(0x123, false, 3));
                h.WriteCanMessage(Frame(0x18000200, true));
                Assert.True(Pump(() => rx.Items.Count == 2 && rx.Items[0].SubItems[4].Text == "0x03 "));
                Assert.Equal(new[] { "0x123", "0x18000200" }, rx.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Column 1 shows the extended flag; it is "True" for the 29-bit id.
                Assert.Equal("True", rx.Items[1].SubItems[1].Text);
                // The frames the host writes are also listed as sent, one row per id.
                Assert.Equal(2, tx.Items.Count);

                all.Checked = true;
                h.WriteCanMessage(Frame(0x123, false, 1));
                h.WriteCanMessage(Frame(0x123, false, 2));
                Assert.True(Pump(() => rx.Items.Count == 2));
                Assert.Equal(2, tx.Items.Count);
                // Show-all is switched off again before Run closes the window.
                all.Checked = false;
            }, form);
        }

        [Fact]
        public void TransmitWindowAddsEditsAndSendsOnceAndPeriodically()
        {
            CanTransmitMessagesForm form = new CanTransmitMessagesForm(Host());
            Run(h =>
            {
                ListView list = Field<ListView>(form, "listViewTx");
                string id = "0x7FF", data = "1 0x22", period = "50";
                // Clicking New opens a modal dialog, so PerformClick does not return until the
                // dialog closes. This timer runs on the same thread inside the modal loop, fills
                // the dialog from the captured id, data and period, and presses OK. Changing data
                // and period later changes what the next dialog gets.
                System.Windows.Forms.Timer fill = new System.Windows.Forms.Timer { Interval = 50 };
                fill.Tick += delegate
                {
                    Form dialog = Application.OpenForms.OfType<CanTransmitMessage_AddEditMessageForm>().FirstOrDefault();
                    if (dialog == null) return;
                    Find<TextBox>(dialog, "textBoxId").Text = id;
                    Find<TextBox>(dialog, "textBoxData").Text = data;
                    Find<TextBox>(dialog, "textBoxPeriod").Text = period;
                    Find<Button>(dialog, "buttonOk").PerformClick();
                };
                fill.Start();
                Field<ToolStripMenuItem>(form, "newToolStripMenuItem").PerformClick();
                // The id is shown as eight hex digits and the length as 2. The data "1 0x22" is
                // read as decimal 1 and hex 0x22.
                Assert.Equal(new[] { "0x000007FF", "False", "False", "2", "0x01 0x22 ", "50" },
                    list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(6).Select(s => s.Text));
                // Column 6 counts sends. With a 50 ms period it must reach at least 3 while the
                // test pumps.
                Assert.True(Pump(() => int.Parse(list.Items[0].SubItems[6].Text) >= 3));

                list.Items[0].Selected = true;
                data = "9";
                // A period of 0 stops the periodic sending. This is checked by reading the count
                // twice, 200 ms apart, after the edit.
                period = "0";
                Field<ToolStripMenuItem>(form, "editToolStripMenuItem").PerformClick();
                // The edit dialog has closed by now, so the timer is stopped before it could fill
                // a dialog opened later.
                fill.Stop();
                Pump(() => false, 200);
                int count = int.Parse(list.Items[0].SubItems[6].Text);
                Pump(() => false, 200);
                Assert.Equal(count, int.Parse(list.Items[0].SubItems[6].Text));
                Assert.Equal("0x09 ", list.Items[0].SubItems[4].Text);

                // A one-off send raises OnTransmitDataEvent with the message and adds exactly one
                // to the count.
                ICanMessage sent = null;
                CanEvents.TransmitDataEventHandler onTx = (c, m) => sent = m;
                CanEvents.OnTransmitDataEvent += onTx;
                Field<ToolStripMenuItem>(form, "sendMessageToolStripMenuItem").PerformClick();
                CanEvents.OnTransmitDataEvent -= onTx;
                Assert.Equal((count + 1).ToString(), list.Items[0].SubItems[6].Text);
                Assert.Equal(new byte[] { 9 }, sent.Data);
            }, form);
        }

        [Fact]
        public void LoggingRecordsViewsAndReplaysWithItsTimingAndEmptyLogThrows()
        {
            string file = Path.Combine(Path.GetTempPath(), "cantools-log.xml");
            CanLoggingForm form = new CanLoggingForm(Host());
            Run(h =>
            {
                int received = 0;
                CanEvents.ReceiveDataEventHandler onRx = (c, m) => Interlocked.Increment(ref received);
                form.textBoxLogFile.Text = file;
                // Logging starts before any frame is written, so both frames below land in the
                // file.
                Find<Button>(form, "buttonStartLogging").PerformClick();
                // After the form's handler, which the bus thread calls first, has logged the frame.
                CanEvents.OnReceiveDataEvent += onRx;
                h.WriteCanMessage(Frame(0x100, false, 0xAB));
                Assert.True(Pump(() => received == 1));
                // The 150 ms gap between the two frames is recorded in the log. The replay below
                // must reproduce it, which the 140 ms lower bound checks.
                Thread.Sleep(150);
                h.WriteCanMessage(Frame(0x1ABCDEF0, true, 1, 2, 3));
                Assert.True(Pump(() => received == 2));
                Find<Button>(form, "buttonStopLogging").PerformClick();
                // Two written frames leave four CanMsg entries in the file, and the viewer lists
                // each id twice in a row.
                Assert.Equal(4, System.Xml.Linq.XDocument.Load(file).Root.Elements("CanMsg").Count());

                CanLogging_ViewCanMessagesForm view = new CanLogging_ViewCanMessagesForm(file);
                view.Show();
                ListView rows = Find<ListView>(view, "listView1");
                Assert.Equal(new[] { "00000100", "00000100", "1ABCDEF0", "1ABCDEF0" }, rows.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("0x01 0x02 0x03 ", rows.Items[3].SubItems[4].Text);
                view.Close();

                // Reset so that only the frames the replay raises are counted; all four entries
                // come back as received frames.
                received = 0;
                Stopwatch sw = Stopwatch.StartNew();
                Find<Button>(form, "buttonReplayLog").PerformClick();
                // The replay click returns only after at least 140 ms, so the replay waits out the
                // recorded gap before the click handler returns.
                Assert.InRange(sw.ElapsedMilliseconds, 140, 2000);
                Assert.True(Pump(() => received == 4));
                CanEvents.OnReceiveDataEvent -= onRx;

                // A log with no CanMsg entries makes the replay click throw
                // IndexOutOfRangeException.
                File.WriteAllText(file, "<?xml version=\"1.0\"?><CanLog />");
                Assert.Throws<IndexOutOfRangeException>(() => Find<Button>(form, "buttonReplayLog").PerformClick());
            }, form);
        }

        [Fact]
        public void CanEventsWindowShowsTransmitErrorWhenControllerIsClosed()
        {
            CanEventsForm form = new CanEventsForm();
            Run(h =>
            {
                // With the controller closed, WriteCanMessage returns false and the events window
                // prints the controller's name with TransmitError.
                h.CanController.Close();
                Assert.False(h.WriteCanMessage(Frame(0x1, false)));
                Assert.True(Pump(() => Find<RichTextBox>(form, "richTextBox1").Text.Contains("Can Controller: Virtual CAN Bus, Error: TransmitError")));
            }, form);
        }

        [Fact]
        public void OptiCANMessagesGroupsByIdOrByCommandAndRegisterWithTotals()
        {
            OptiCANMessagesForm form = new OptiCANMessagesForm();
            Run(h =>
            {
                ListView rx = Find<ListView>(form, "listViewRx");
                CheckBox split = Find<CheckBox>(form, "checkBoxSplitByOptiCANCommand");
                Find<CheckBox>(form, "checkBoxShowAllMessages").Checked = false;
                // The list is cleared first because the same window type can hold rows from
                // earlier traffic on the shared host.
                Find<Button>(form, "buttonClearMessages").PerformClick();
                split.Checked = false;
                // Two frames with the same id but registers 191 and 190 share one row when split
                // is off. Column 11 counts both, and column 6 names the later register.
                h.WriteCanMessage(new OptiCANMessage(7, OptiCANMessage.enumDirection.Out, OptiCANMessage.enumCommands_11Bit.RegisterValue, 191, 0, 2));
                h.WriteCanMessage(new OptiCANMessage(7, OptiCANMessage.enumDirection.Out, OptiCANMessage.enumCommands_11Bit.RegisterValue, 190, 0, 0));
                Assert.True(Pump(() => Find<TextBox>(form, "textBoxRxTotal").Text == "2"));
                Assert.Single(rx.Items);
                Assert.Equal("2", rx.Items[0].SubItems[11].Text);
                Assert.Equal("CanTxErrors", rx.Items[0].SubItems[6].Text);

                // With split on, register 191 on the same id gets its own row, NodeStatus. The
                // transmit total counts all three writes.
                split.Checked = true;
                h.WriteCanMessage(new OptiCANMessage(7, OptiCANMessage.enumDirection.Out, OptiCANMessage.enumCommands_11Bit.RegisterValue, 191, 0, 2));
                Assert.True(Pump(() => rx.Items.Count == 2));
                Assert.Equal("NodeStatus", rx.Items[1].SubItems[6].Text);
                Assert.Equal("3", Find<TextBox>(form, "textBoxTxTotal").Text);
            }, form);
        }

        [Fact]
        public void NodeStatusFindsTheEmulatedNodeWithTypeAndStatus()
        {
            OptiCAN_DeviceForm node = new OptiCAN_DeviceForm(Host(), 3, 10000003);
            OptiCANNodeStatusForm form = new OptiCANNodeStatusForm(Host());
            Run(h =>
            {
                uint nodeType = 0;
                // The node's 11-bit GetNodeType reply carries its type in the data value; here it
                // is 0x3001.
                OptiCANEvents.ReceiveOptiCANMessageEventHandler onRx = (c, m) =>
                {
                    if (!m.ExtendedId && m.Command_11Bit == OptiCANMessage.enumCommands_11Bit.GetNodeType) nodeType = m.Data_11Bit;
                };
                OptiCANEvents.OnReceiveOptiCANMessageEvent += onRx;
                ListView nodes = Find<ListView>(form, "listViewNodes");
                // The list is cleared, then the nodes are asked to announce, then to report their
                // status.
                Find<Button>(form, "buttonClearList").PerformClick();
                Find<Button>(form, "buttonAnnounce").PerformClick();
                Find<Button>(form, "buttonGetNodeStatus").PerformClick();
                // The device database is read beside the program, which here is the test host,
                // so the Type column stays empty; the node's reply carries its type.
                Assert.True(Pump(() => nodes.Items.Count == 1 && nodes.Items[0].SubItems[2].Text != "" && nodeType != 0));
                OptiCANEvents.OnReceiveOptiCANMessageEvent -= onRx;
                Assert.Equal(0x3001u, nodeType);
                // The row lists id 3, an empty type, status Reset and the serial number given to
                // the node's window.
                Assert.Equal(new[] { "3", "", "Reset", "10000003" },
                    nodes.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }, node, form);
        }

        [Fact]
        public void TypeTestPassesAgainstTheEmulatedNode()
        {
            OptiCAN_DeviceForm node = new OptiCAN_DeviceForm(Host(), 4, 10000004);
            OptiCANTestForm form = new OptiCANTestForm(Host());
            Run(h =>
            {
                // The node window gets 100 ms of message pumping before the scan.
                Pump(() => false, 100);
                ListView nodes = Find<ListView>(form, "listViewNodes");
                Find<Button>(form, "buttonScan").PerformClick();
                Assert.True(Pump(() => nodes.Items.Count == 1));
                // A user who types 0 as the interval and presses Start gets the least interval the timer takes.
                NumericUpDown interval = Find<NumericUpDown>(form, "numericUpDownTestInterval");
                // The interval is typed as text, so the form sees 0 only when Start reads it. It
                // then raises the interval to 1.
                interval.Text = "0";
                Button start = Find<Button>(form, "buttonStartTest");
                start.PerformClick();
                Assert.Equal("Stop", start.Text);
                Assert.Equal(1, interval.Value);
                // Stop, set a 200 ms interval and start again.
                start.PerformClick();
                interval.Value = 200;
                start.PerformClick();
                // Stop between two ticks, once every request sent so far has its answer.
                Assert.True(Pump(() => nodes.Items[0].SubItems[3].Text.Length > 0 && int.Parse(nodes.Items[0].SubItems[3].Text) > 3 && nodes.Items[0].SubItems[3].Text == nodes.Items[0].SubItems[4].Text, 8000));
                start.PerformClick();
                Assert.Equal("Passed", nodes.Items[0].SubItems[2].Text);
                Assert.Equal(nodes.Items[0].SubItems[3].Text, nodes.Items[0].SubItems[4].Text);
                Assert.True(int.Parse(nodes.Items[0].SubItems[3].Text) > 3);
                uint value = 0;
                Assert.True(node.Device.GetRegisterValue(OptiCANMessage.enumRegisters.TestResponse, ref value));
                // The node's TestResponse register is one more than the count in column 3, as the
                // passed test leaves it.
                Assert.Equal(uint.Parse(nodes.Items[0].SubItems[3].Text) + 1, value);
                // Closing the window while a test runs ends the test: the node gets no more requests.
                uint stoppedAt = value;
                start.PerformClick();
                // The test is started again and must reach the node before the window is closed.
                Assert.True(Pump(() => node.Device.GetRegisterValue(OptiCANMessage.enumRegisters.TestResponse, ref value) && value > stoppedAt, 2000));
                form.Close();
                Pump(() => false, 100);
                Assert.True(node.Device.GetRegisterValue(OptiCANMessage.enumRegisters.TestResponse, ref value));
                uint closedAt = value;
                // At a 200 ms interval, 600 ms would carry about three more requests if the test
                // were still running; the register must not move.
                Pump(() => false, 600);
                Assert.True(node.Device.GetRegisterValue(OptiCANMessage.enumRegisters.TestResponse, ref value));
                Assert.Equal(closedAt, value);
            }, node, form);
        }

        [Fact]
        public void NodeRefusesReadOnlyWritesAndBroadcastsTriggeredChangesOnce()
        {
            OptiCAN_DeviceForm node = new OptiCAN_DeviceForm(Host(), 5, 10000005);
            Run(h =>
            {
                int broadcasts = 0;
                // Counts frames from node 5 whose register byte (Data[2], placed as in the reply
                // encoded in the first test) is 1 and whose value is 7.
                CanEvents.ReceiveDataEventHandler onRx = (c, m) =>
                {
                    OptiCANMessage msg = new OptiCANMessage(m);
                    if (!msg.ExtendedId && msg.SourceDestinationAddress_11Bit == 5 && msg.Data[2] == 1 && msg.Data_11Bit == 7) Interlocked.Increment(ref broadcasts);
                };
                CanEvents.OnReceiveDataEvent += onRx;
                OptiCAN_Device device = node.Device;
                // DigitalInputs cannot be written: SetRegisterValue returns false.
                Assert.False(device.SetRegisterValue((OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalInputs, 1));
                // Set from the node's window: the chosen row names its register.
                ListView rows = Field<ListView>(node, "listViewRegisters");
                rows.Items.Cast<ListViewItem>().First(i => device.GetRegister(i) == (OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalOutputs).Selected = true;
                Field<TextBox>(node, "textBoxValue").Text = "7";
                // The window's click handler is called by name with the chosen row and the typed
                // value.
                Call(node, "buttonSet_Click", node, EventArgs.Empty);
                uint outputs = 0;
                Assert.True(device.GetRegisterValue((OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalOutputs, ref outputs));
                Assert.Equal(7u, outputs);
                Pump(() => false, 200);
                // No trigger is set yet, so changing the outputs sends no broadcast.
                Assert.Equal(0, broadcasts);
                // Trigger 0 is set to 0x4. The outputs then go 0, 7, 7, and only the change to 7
                // is counted: writing the same 7 again sends nothing more.
                Assert.True(device.SetRegisterValue(OptiCANMessage.enumRegisters.BroadcastTrigger0, 0x4));
                Assert.True(device.SetRegisterValue((OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalOutputs, 0));
                Assert.True(device.SetRegisterValue((OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalOutputs, 7));
                Assert.True(device.SetRegisterValue((OptiCANMessage.enumRegisters)OptiCAN_Device_HEC1100.enumRegisters.DigitalOutputs, 7));
                Pump(() => false, 200);
                CanEvents.OnReceiveDataEvent -= onRx;
                Assert.Equal(1, broadcasts);
            }, node);
        }

        [Fact]
        public void NodeTakesTheIdSentWithItsSerialNumberAndResetsTo255AndAnnounces()
        {
            OptiCAN_DeviceForm node = new OptiCAN_DeviceForm(Host(), 8, 10000008);
            Run(h =>
            {
                int announces = 0;
                CanEvents.ReceiveDataEventHandler onRx = (c, m) =>
                {
                    OptiCANMessage msg = new OptiCANMessage(m);
                    if (!msg.ExtendedId && msg.Command_11Bit == OptiCANMessage.enumCommands_11Bit.NetworkCommand && msg.NetworkCommand_SubCommand == OptiCANMessage.enumNetworkCommand_Commands.Announce
                        && msg.SourceDestinationAddress_11Bit == 255 && msg.Data_11Bit == 10000008) Interlocked.Increment(ref announces);
                };
                CanEvents.OnReceiveDataEvent += onRx;
                // Another node's serial number: this node keeps its id.
                h.WriteCanMessage(new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.SetNodeId, 8, 20) { Data = BitConverter.GetBytes(10000007u), DataLengthCode = 4 });
                h.WriteCanMessage(new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.SetNodeId, 8, 9) { Data = BitConverter.GetBytes(10000008u), DataLengthCode = 4 });
                Assert.True(Pump(() => node.Device.NodeId == 9));
                // The reset goes to id 9. The node drops back to 255 and announces once from 255
                // with its serial number as the value.
                h.WriteCanMessage(new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.ResetNode, 9));
                Assert.True(Pump(() => node.Device.NodeId == 255 && announces == 1));
                CanEvents.OnReceiveDataEvent -= onRx;
                uint status = 0;
                Assert.True(node.Device.GetRegisterValue(OptiCANMessage.enumRegisters.NodeStatus, ref status));
                Assert.Equal((uint)OptiCANMessage.enumNodeStatus.Reset, status);
            }, node);
        }

        [Fact]
        public void HeartbeatAndUtilizationWindowsFollowAStartedNetwork()
        {
            OptiCAN_DeviceForm node = new OptiCAN_DeviceForm(Host(), 6, 10000006);
            OptiCANHeartbeatForm heartbeat = new OptiCANHeartbeatForm();
            NetworkUtilizationForm utilization = new NetworkUtilizationForm();
            Run(h =>
            {
                ListView nodes = Find<ListView>(heartbeat, "listViewNodes");
                h.WriteCanMessage(new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StartNetwork, 6));
                // After the start command the heartbeat window must list node 6 within 4 s, with
                // column 2 at "2".
                Assert.True(Pump(() => nodes.Items.Count == 1 && nodes.Items[0].SubItems[2].Text == "2", 4000));
                Assert.Equal(new[] { "6", "10000006" }, nodes.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(s => s.Text));
                // Column 3 is the time between heartbeats, expected near one second (900 to 1500
                // ms).
                Assert.InRange(int.Parse(nodes.Items[0].SubItems[3].Text), 900, 1500);
                Assert.StartsWith("Messages/s: ", Find<Label>(utilization, "labelUtilization").Text);
                // The utilization label must show a nonzero message rate.
                Assert.DoesNotContain("Messages/s: 0 ", Find<Label>(utilization, "labelUtilization").Text);
                // The network is stopped and 100 ms of pumping given before Run closes the node
                // and the windows.
                h.WriteCanMessage(new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.StopNetwork, 6));
                Pump(() => false, 100);
            }, node, heartbeat, utilization);
        }
    }
}

/*
 * Drives a loopback test against the nodes on a CAN bus. Scan clears the list and sends an
 * Announce network command, and each Announce reply adds one row keyed by the node's 11-bit
 * address, with a TestParameters object in its Tag. While a test runs, each timer tick writes an
 * incrementing value to every healthy node's Test register, either one message per node or one
 * broadcast. ProcessCanMsg then checks that each TestResponse reply is one more than the value
 * last sent and that transmits do not outrun replies by more than the error threshold. Received
 * messages are marshalled onto the UI thread with Invoke, so they never run at the same time as
 * timer ticks. Stop, Reset and closing the window all stop the timer.
 */
#region using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DradaNo.Interfaces;

#endregion

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// Per-node state held in a row's Tag. The error flag latches the first failure and stops
    /// further sends and checks for that node until Reset. TxCount and RxCount count writes and
    /// replies, LastSent is the last value written, and txTime and rxTime are Environment.TickCount
    /// readings in milliseconds.
    /// </summary>
    public class TestParameters
    {
        public bool error;
        public uint TxCount;
        public uint RxCount;
        public uint LastSent;
        public int txTime;
        public int rxTime;

        public TestParameters()        
        {
            error = false;
            TxCount = RxCount = LastSent = 0;
        }

    }

 
        public class OptiCANTestForm : System.Windows.Forms.Form
        {
            /// <summary>
            /// Used only for WriteCanMessage, which sends the Announce and the Test register
            /// writes.
            /// </summary>
            protected ICanMainForm canMainForm;

            private System.Windows.Forms.Timer TestTimer;
            /// <summary>
            /// Decides whether buttonStartTest starts a test or stops one.
            /// </summary>
            private bool TestRunning;
        private System.Windows.Forms.Button buttonStartTest;
        private System.Windows.Forms.ListView listViewNodes;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button buttonScan;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ColumnHeader columnHeader6;
        private CheckBox checkBoxBroadcast;
        private CheckBox checkBoxStop;
        private NumericUpDown numericUpDownTestInterval;
        private Label label1;
        private Label label2;
        private Button buttonReset;
        private Label labelTestStartTime;
        private Label labelEndTestTime;
        private Settings settings = new Settings();
        private ColumnHeader columnHeader7;
        private Label label3;
        private NumericUpDown numericUpDownErrorThreshold;

        public OptiCANTestForm(ICanMainForm canMainForm)
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                this.canMainForm = canMainForm;

                // A Windows Forms timer raises Tick on the UI thread, the same thread
                // ProcessCanMsg runs on, so TestParameters needs no locking.
                TestTimer = new Timer();
                TestTimer.Interval = 500;
                TestTimer.Tick += new EventHandler(TestTimer_Tick);
                TestRunning = false;

                OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(this.OptiCANEvents_OnReceiveOptiCANMessageEvent);
            }

            private delegate void Delegate_ProcessCanMsg(OptiCANMessage optiCanMsg);
            /// <summary>
            /// Runs on the UI thread through Invoke and ignores extended-ID messages. Rows are
            /// matched by parsing the row text back to a byte, which works because that text was
            /// written with byte.ToString.
            /// </summary>
            private void ProcessCanMsg(OptiCANMessage optiCanMsg)
            {
                if (!optiCanMsg.ExtendedId)
                {
                    switch (optiCanMsg.Command_11Bit)
                    {
                        case OptiCANMessage.enumCommands_11Bit.NetworkCommand:
                            if (optiCanMsg.NetworkCommand_SubCommand == OptiCANMessage.enumNetworkCommand_Commands.Announce)
                            {
                                ListViewItem item;

                                byte IdAddr = optiCanMsg.SourceDestinationAddress_11Bit;

                                bool dup = false;

                                for (int i = 0; i < listViewNodes.Items.Count; i++)
                                {
                                    item = listViewNodes.Items[i];
                                    byte subItemIdAddr = Byte.Parse(item.Text);
                                    if (subItemIdAddr == IdAddr)
                                    {
                                        dup = true;
                                        break;
                                    }
                                }

                                // An address already in the list raises a message box instead of
                                // adding a second row.
                                if (!dup)
                                {
                                    item = new ListViewItem(optiCanMsg.SourceDestinationAddress_11Bit.ToString());
                                    // Reads data bytes 4 to 7 in machine byte order and pads to
                                    // eight digits, for example 1234 becomes "00001234". A message
                                    // with fewer than eight data bytes throws here, and the
                                    // receive handler's catch discards the exception.
                                    item.SubItems.Add(String.Format("{0:D8}", BitConverter.ToUInt32(optiCanMsg.Data, 4)));
                                    // Five blank subitems create columns 2 to 6 (status, Tx count,
                                    // Rx count, time diff, notes), which the code below indexes
                                    // directly.
                                    item.SubItems.Add("");
                                    item.SubItems.Add("");
                                    item.SubItems.Add("");
                                    item.SubItems.Add("");
                                    item.SubItems.Add("");
                                    item.Tag = new TestParameters();
                                    listViewNodes.Items.Add(item);
                                    // Start stays disabled until at least one node has announced
                                    // itself.
                                    buttonStartTest.Enabled = true;
                                }
                                else
                                    MessageBox.Show("Duplicate Announce");
                            }
                            break;
                        case OptiCANMessage.enumCommands_11Bit.RegisterValue:
                            if (optiCanMsg.Register_11Bit == OptiCANMessage.enumRegisters.TestResponse)
                            {
                                // Set to null only to satisfy definite assignment; it is read only
                                // when found is true.
                                ListViewItem item = null;

                                byte IdAddr = optiCanMsg.SourceDestinationAddress_11Bit;

                                bool found = false;

                                for (int i = 0; i < listViewNodes.Items.Count; i++)
                                {
                                    item = listViewNodes.Items[i];
                                    byte subItemIdAddr = Byte.Parse(item.Text);
                                    if (subItemIdAddr == IdAddr)
                                    {
                                        found = true;
                                        break;
                                    }
                                }

                                if (found)
                                {
                                    TestParameters testParams = (TestParameters)item.Tag;

                                    testParams.rxTime = Environment.TickCount;
                                    // Round-trip time from this node's latest send, for example
                                    // 10012 - 10000 gives "12". It is updated even after the node
                                    // has latched an error.
                                    item.SubItems[5].Text = (testParams.rxTime - testParams.txTime).ToString();

                                    if (testParams.error == false)
                                    {
                                        UInt32 value = optiCanMsg.Data_11Bit;
                                        // The node must answer with the value sent plus one, so
                                        // after LastSent becomes 5 the reply must be 6.
                                        if (value != testParams.LastSent + 1)
                                        {
                                            testParams.error = true;
                                            item.SubItems[2].Text = "Error";
                                            item.SubItems[6].Text = String.Format("Incorrect Value: {0}, {1} {2}", value, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString());
                                            if (checkBoxStop.Checked)
                                                AbortTest();
                                        }

                                        // The reply is still counted when its value was wrong, so
                                        // the count check below also runs for this message.
                                        testParams.RxCount++;
                                        item.SubItems[4].Text = testParams.RxCount.ToString();

                                        // The threshold lets Tx lead Rx by that many messages.
                                        // With a threshold of 2, Tx 4 and Rx 2 pass, while Tx 5
                                        // and Rx 2 give 5 > 4 and set the error.
                                        if (testParams.TxCount > testParams.RxCount + (UInt32)numericUpDownErrorThreshold.Value)
                                        {
                                            testParams.error = true;
                                            item.SubItems[2].Text = "Error";
                                            item.SubItems[6].Text = "Count mismatch: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
                                            if (checkBoxStop.Checked)
                                                AbortTest();
                                        }
                                    }
                                }
                            }
                            break;
                    }

                }
            }

            /// <summary>
            /// Runs on whatever thread raises the event. Invoke waits for ProcessCanMsg to finish,
            /// and any exception from Invoke or from the processing is dropped, so that message is
            /// lost without notice.
            /// </summary>
            private void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
            {
                try
                {
                    Delegate_ProcessCanMsg del = new Delegate_ProcessCanMsg(ProcessCanMsg);
                    Object[] args = new Object[1];
                    args[0] = optiCanMsg;
                    Invoke(del, args);
                }
                catch (System.Exception)
                {
                }
            }

            private void buttonStartTest_Click(object sender, EventArgs e)
            {
                if (TestRunning == false) //not running start test
                {
                    TestRunning = true;
                    this.buttonStartTest.Text = "Stop";
                    // Timer.Interval rejects values below 1, so the interval control's minimum
                    // is 1.
                    TestTimer.Interval = (int)numericUpDownTestInterval.Value;
                    labelTestStartTime.Text = "Test Started: " +  DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
                    labelEndTestTime.Text = "";
                    // The first tick comes one interval after Start, not immediately.
                    TestTimer.Enabled = true;
                }
                else
                {
                    AbortTest();
                }

            }

            /// <summary>
            /// Stops the timer and sets every row to Passed or Failed. ProcessCanMsg and
            /// TestTimer_Tick call it when "Stop Test On Error" is checked; the Stop button always does.
            /// </summary>
            private void AbortTest()
            {
                TestRunning = false;
                TestTimer.Enabled = false;
                this.buttonStartTest.Text = "Start";
                labelEndTestTime.Text = "Test Ended: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();

                for (int i = 0; i < listViewNodes.Items.Count; i++)
                {
                    ListViewItem item = listViewNodes.Items[i];
                    TestParameters testParams = (TestParameters)item.Tag;

                    // Uses the same threshold rule as the tick check. For example, with a
                    // threshold of 1, Tx 10 and Rx 9 give Passed.
                    if (testParams.error == false && testParams.TxCount <= testParams.RxCount + (UInt32)this.numericUpDownErrorThreshold.Value)
                        item.SubItems[2].Text = "Passed";
                    else
                        item.SubItems[2].Text = "Failed";

                }

            }


            private void buttonScan_Click(object sender, EventArgs e)
            {
                // Removes every row and its TestParameters, so rows come back only from fresh
                // Announce replies.
                listViewNodes.Items.Clear();

                OptiCANMessage optiCanMsg = new OptiCANMessage(OptiCANMessage.enumNetworkCommand_Commands.Announce, (byte)0);
                canMainForm.WriteCanMessage(optiCanMsg);
            }

            /// <summary>
            /// For each row without a latched error, first checks how far Tx leads Rx. If the lead
            /// is within the threshold, it increments LastSent, stamps txTime, sends the value
            /// unless broadcast is checked, and counts the transmit.
            /// </summary>
            private void TestTimer_Tick(object sender, EventArgs e)
            {                
                TestParameters testParams;

                TestParameters data = null;
                               
                for (int i = 0; i < listViewNodes.Items.Count; i++)
                {
                    ListViewItem item = listViewNodes.Items[i];
                    testParams = (TestParameters)item.Tag;
                    // The first row's state is kept even if that row has an error; its LastSent
                    // becomes the broadcast value.
                    if(i==0)
                        data = testParams;
                    if (testParams.error == false)
                    {
                        if (testParams.TxCount > testParams.RxCount + (UInt32)this.numericUpDownErrorThreshold.Value)
                        {
                            testParams.error = true;
                            item.SubItems[2].Text = "Error";
                            item.SubItems[6].Text = "Count mismatch: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
                            if (checkBoxStop.Checked)
                            {
                                AbortTest();
                                // Returning here skips the remaining rows, the broadcast and the
                                // interval refresh.
                                return;
                            }
                        }
                        else 
                        {   
                            // Incremented before sending, so the first write after Start or Reset
                            // carries 1.
                            testParams.LastSent++;
                            testParams.txTime = Environment.TickCount;
                            if (!checkBoxBroadcast.Checked)
                            {
                                OptiCANMessage optiCanMsg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.WriteRegister, byte.Parse(item.Text), (byte)OptiCANMessage.enumRegisters.Test);
                                optiCanMsg.Data = new byte[4];
                                optiCanMsg.DataLengthCode = 4;

                                // GetBytes of a uint gives four bytes in machine byte order,
                                // copied into Data[0..3].
                                BitConverter.GetBytes(testParams.LastSent).CopyTo(optiCanMsg.Data, 0);
                                canMainForm.WriteCanMessage(optiCanMsg);
                            }
                            // Counted in broadcast mode as well, where the single broadcast after
                            // the loop stands in for a per-node message.
                            testParams.TxCount++;
                            item.SubItems[3].Text = testParams.TxCount.ToString();
                            item.SubItems[2].Text = "Running";

                        }
                    }
                }

                // data is non-null only when at least one row exists, so an empty list sends
                // nothing.
                if (checkBoxBroadcast.Checked && data != null)
                {
                    // A single write carrying the first row's value goes to address 0 instead of
                    // to each node's address.
                    OptiCANMessage optiCanMsg = new OptiCANMessage(OptiCANMessage.enumCommands_29Bit.WriteRegister, (byte)0, (byte)OptiCANMessage.enumRegisters.Test);
                    optiCanMsg.Data = new byte[4];
                    optiCanMsg.DataLengthCode = 4;

                    BitConverter.GetBytes(data.LastSent).CopyTo(optiCanMsg.Data, 0);
                    canMainForm.WriteCanMessage(optiCanMsg);
                

                }
                // Reloaded on every tick, so a changed interval takes effect without restarting
                // the test.
                TestTimer.Interval = (int)numericUpDownTestInterval.Value;
                
            }          
            
            private void OptiCANTestForm_FormClosing(object sender, FormClosingEventArgs e)
            {
                // Unsubscribing stops further Invoke calls onto this form once it closes.
                OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(this.OptiCANEvents_OnReceiveOptiCANMessageEvent);
                // A test still running ends with the window.
                TestTimer.Enabled = false;
                // Only the location is saved; this form keeps no size setting.
                settings.OptiCANTestForm_Location = this.Location;
                settings.Save();
            }

            /// <summary>
            /// Stops the test and gives every row a fresh TestParameters, which clears counters and
            /// the latched error. Columns 2 to 6 are blanked, while ID and serial number stay.
            /// </summary>
            private void buttonReset_Click(object sender, EventArgs e)
            {
                TestRunning = false;
                TestTimer.Enabled = false;
                this.buttonStartTest.Text = "Start";
                labelEndTestTime.Text = "";
                labelTestStartTime.Text = "";

                for (int i = 0; i < listViewNodes.Items.Count; i++)
                {
                    ListViewItem item = listViewNodes.Items[i];
                    item.Tag = new TestParameters();

                    for (int j = 2; j < 7; j++)
                        item.SubItems[j].Text = "";
                }
            }

            #region Windows Form Designer generated code
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }

            private void InitializeComponent()
            {
                this.buttonStartTest = new System.Windows.Forms.Button();
                this.listViewNodes = new System.Windows.Forms.ListView();
                this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
                this.buttonScan = new System.Windows.Forms.Button();
                this.numericUpDownTestInterval = new System.Windows.Forms.NumericUpDown();
                this.label1 = new System.Windows.Forms.Label();
                this.label2 = new System.Windows.Forms.Label();
                this.labelTestStartTime = new System.Windows.Forms.Label();
                this.labelEndTestTime = new System.Windows.Forms.Label();
                this.checkBoxBroadcast = new System.Windows.Forms.CheckBox();
                this.checkBoxStop = new System.Windows.Forms.CheckBox();
                this.buttonReset = new System.Windows.Forms.Button();
                this.label3 = new System.Windows.Forms.Label();
                this.numericUpDownErrorThreshold = new System.Windows.Forms.NumericUpDown();
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTestInterval)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownErrorThreshold)).BeginInit();
                this.SuspendLayout();
                // 
                // buttonStartTest
                // 
                this.buttonStartTest.Enabled = false;
                this.buttonStartTest.Location = new System.Drawing.Point(137, 12);
                this.buttonStartTest.Name = "buttonStartTest";
                this.buttonStartTest.Size = new System.Drawing.Size(57, 23);
                this.buttonStartTest.TabIndex = 0;
                this.buttonStartTest.Text = "Start";
                this.buttonStartTest.UseVisualStyleBackColor = true;
                this.buttonStartTest.Click += new System.EventHandler(this.buttonStartTest_Click);
                // 
                // listViewNodes
                // 
                this.listViewNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7,
            this.columnHeader6});
                this.listViewNodes.FullRowSelect = true;
                this.listViewNodes.Location = new System.Drawing.Point(12, 41);
                this.listViewNodes.Name = "listViewNodes";
                this.listViewNodes.Size = new System.Drawing.Size(801, 284);
                this.listViewNodes.TabIndex = 1;
                this.listViewNodes.UseCompatibleStateImageBehavior = false;
                this.listViewNodes.View = System.Windows.Forms.View.Details;
                // 
                // columnHeader1
                // 
                this.columnHeader1.Text = "ID";
                // 
                // columnHeader2
                // 
                this.columnHeader2.Text = "Serial Number";
                this.columnHeader2.Width = 135;
                // 
                // columnHeader3
                // 
                this.columnHeader3.Text = "Status";
                this.columnHeader3.Width = 90;
                // 
                // columnHeader4
                // 
                this.columnHeader4.Text = "Tx Count";
                this.columnHeader4.Width = 100;
                // 
                // columnHeader5
                // 
                this.columnHeader5.Text = "Rx Count";
                this.columnHeader5.Width = 97;
                // 
                // columnHeader7
                // 
                this.columnHeader7.Text = "Time Diff";
                // 
                // columnHeader6
                // 
                this.columnHeader6.Text = "Notes";
                this.columnHeader6.Width = 233;
                // 
                // buttonScan
                // 
                this.buttonScan.Location = new System.Drawing.Point(12, 12);
                this.buttonScan.Name = "buttonScan";
                this.buttonScan.Size = new System.Drawing.Size(54, 23);
                this.buttonScan.TabIndex = 2;
                this.buttonScan.Text = "Scan";
                this.buttonScan.UseVisualStyleBackColor = true;
                this.buttonScan.Click += new System.EventHandler(this.buttonScan_Click);
                // 
                // numericUpDownTestInterval
                // 
                this.numericUpDownTestInterval.Location = new System.Drawing.Point(284, 15);
                this.numericUpDownTestInterval.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
                this.numericUpDownTestInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
                this.numericUpDownTestInterval.Name = "numericUpDownTestInterval";
                this.numericUpDownTestInterval.Size = new System.Drawing.Size(60, 20);
                this.numericUpDownTestInterval.TabIndex = 3;
                this.numericUpDownTestInterval.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(350, 17);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(20, 13);
                this.label1.TabIndex = 4;
                this.label1.Text = "ms";
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(209, 17);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(69, 13);
                this.label2.TabIndex = 5;
                this.label2.Text = "Test Interval:";
                // 
                // labelTestStartTime
                // 
                this.labelTestStartTime.AutoSize = true;
                this.labelTestStartTime.Location = new System.Drawing.Point(12, 328);
                this.labelTestStartTime.Name = "labelTestStartTime";
                this.labelTestStartTime.Size = new System.Drawing.Size(13, 13);
                this.labelTestStartTime.TabIndex = 6;
                this.labelTestStartTime.Text = "_";
                // 
                // labelEndTestTime
                // 
                this.labelEndTestTime.AutoSize = true;
                this.labelEndTestTime.Location = new System.Drawing.Point(12, 351);
                this.labelEndTestTime.Name = "labelEndTestTime";
                this.labelEndTestTime.Size = new System.Drawing.Size(13, 13);
                this.labelEndTestTime.TabIndex = 7;
                this.labelEndTestTime.Text = "_";
                // 
                // checkBoxBroadcast
                // 
                this.checkBoxBroadcast.AutoSize = true;
                this.checkBoxBroadcast.Location = new System.Drawing.Point(519, 16);
                this.checkBoxBroadcast.Name = "checkBoxBroadcast";
                this.checkBoxBroadcast.Size = new System.Drawing.Size(174, 17);
                this.checkBoxBroadcast.TabIndex = 8;
                this.checkBoxBroadcast.Text = "Use Single Broadcast Message";
                this.checkBoxBroadcast.UseVisualStyleBackColor = true;
                // 
                // checkBoxStop
                // 
                this.checkBoxStop.AutoSize = true;
                this.checkBoxStop.Location = new System.Drawing.Point(699, 16);
                this.checkBoxStop.Name = "checkBoxStop";
                this.checkBoxStop.Size = new System.Drawing.Size(114, 17);
                this.checkBoxStop.TabIndex = 9;
                this.checkBoxStop.Text = "Stop Test On Error";
                this.checkBoxStop.UseVisualStyleBackColor = true;
                // 
                // buttonReset
                // 
                this.buttonReset.Location = new System.Drawing.Point(72, 12);
                this.buttonReset.Name = "buttonReset";
                this.buttonReset.Size = new System.Drawing.Size(59, 23);
                this.buttonReset.TabIndex = 10;
                this.buttonReset.Text = "Reset";
                this.buttonReset.UseVisualStyleBackColor = true;
                this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new System.Drawing.Point(376, 17);
                this.label3.Name = "label3";
                this.label3.Size = new System.Drawing.Size(79, 13);
                this.label3.TabIndex = 11;
                this.label3.Text = "Error Threshold";
                // 
                // numericUpDownErrorThreshold
                // 
                this.numericUpDownErrorThreshold.Location = new System.Drawing.Point(461, 15);
                this.numericUpDownErrorThreshold.Name = "numericUpDownErrorThreshold";
                this.numericUpDownErrorThreshold.Size = new System.Drawing.Size(47, 20);
                this.numericUpDownErrorThreshold.TabIndex = 12;
                // 
                // OptiCANTestForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(825, 387);
                this.Controls.Add(this.numericUpDownErrorThreshold);
                this.Controls.Add(this.label3);
                this.Controls.Add(this.buttonReset);
                this.Controls.Add(this.checkBoxStop);
                this.Controls.Add(this.checkBoxBroadcast);
                this.Controls.Add(this.labelEndTestTime);
                this.Controls.Add(this.label2);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.numericUpDownTestInterval);
                this.Controls.Add(this.buttonScan);
                this.Controls.Add(this.listViewNodes);
                this.Controls.Add(this.buttonStartTest);
                this.Controls.Add(this.labelTestStartTime);
                this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::DradaNo.OptiCAN.Settings.Default, "OptiCANTestForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                this.Location = global::DradaNo.OptiCAN.Settings.Default.OptiCANTestForm_Location;
                this.Name = "OptiCANTestForm";
                this.Text = "OptiCANTestForm";
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptiCANTestForm_FormClosing);
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTestInterval)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.numericUpDownErrorThreshold)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
        #endregion
    }
}

/*
 * Shows live CAN traffic in two lists, one for received and one for transmitted messages. The form
 * subscribes to the static CanEvents receive and transmit events when it is built and unsubscribes
 * when it closes. Each handler marshals the message onto the UI thread by passing it to AddCanMsg
 * through Invoke, together with the target list. AddCanMsg either appends every message or keeps
 * one row per id, and it computes a Time column from the previous message in the same list. The
 * Enable and Show All Messages states and the window location are bound to settings and saved on
 * close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DradaNo.Interfaces;

namespace DradaNo.Interfaces {
    public class CanMessagesForm : System.Windows.Forms.Form {

        Properties.Settings settings = new Properties.Settings();        
        /// <summary>
        /// RxTime of the last message shown in the receive list and in the transmit list; AddCanMsg
        /// uses these as the baseline for the Time column.
        /// </summary>
        private uint lastRxTime = 0;
        private uint lastTxTime = 0;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewRx;
        private System.Windows.Forms.GroupBox groupBoxRxMessages;
        private System.Windows.Forms.GroupBox groupBoxTxMessages;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private CheckBox checkBoxShowAllMessages;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ListView listViewTx;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        
        public CanMessagesForm() {
            this.InitializeComponent();

            CanEvents.OnReceiveDataEvent += new CanEvents.ReceiveDataEventHandler(this.CanEvents_OnReceiveDataEvent);
            CanEvents.OnTransmitDataEvent += new CanEvents.TransmitDataEventHandler(this.CanEvents_OnTransmitDataEvent);
        }

        private void CanMessagesForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Copies the current state into the form's own settings instance before saving it.
            this.settings.CanMessagesLocation = this.Location;
            this.settings.CanMessages_Enable = this.checkBoxEnable.Checked;
            this.settings.CanMessages_ShowAllMessags = this.checkBoxShowAllMessages.Checked;            
            this.settings.Save();
            // The static events hold a reference to this form, so the handlers must be removed on
            // close, or the events would keep calling into this form after it closes.
            CanEvents.OnReceiveDataEvent -= new CanEvents.ReceiveDataEventHandler(this.CanEvents_OnReceiveDataEvent);
            CanEvents.OnTransmitDataEvent -= new CanEvents.TransmitDataEventHandler(this.CanEvents_OnTransmitDataEvent);
        }

        private void CanEvents_OnTransmitDataEvent(ICanController canController, ICanMessage canMsg) {
            if (this.checkBoxEnable.Checked) {
                Delegate_AddCanMsg delegateAddCanMsg = new Delegate_AddCanMsg(this.AddCanMsg);
                object[] param = new object[] { this.listViewTx, canMsg};                
                // Invoke runs AddCanMsg on the thread that owns the form and blocks the raising
                // thread until it returns.
                this.Invoke(delegateAddCanMsg, param);
           }
        }

        /// <summary>
        /// Works like the transmit handler but targets the receive list.
        /// </summary>
        private void CanEvents_OnReceiveDataEvent(ICanController canController, ICanMessage canMsg) {         
            if (this.checkBoxEnable.Checked) {
                Delegate_AddCanMsg delegateAddCanMsg = new Delegate_AddCanMsg(this.AddCanMsg);
                object[] param = new object[] { this.listViewRx, canMsg };                
                this.Invoke(delegateAddCanMsg, param);
            }
        }

        
        /// <summary>
        /// Adds or updates the row for canMsg in listView. In Show All mode every message gets a
        /// new row. Otherwise rows are keyed by the formatted id text, so standard and extended ids
        /// with the same value ("0x1A3" and "0x000001A3") get separate rows. Any exception is
        /// written to the console, and the message is dropped.
        /// </summary>
        private void AddCanMsg(System.Windows.Forms.ListView listView, ICanMessage canMsg) {

            try {
                // Checked again here because the box can change between the event handler's check
                // and this call.
                if (this.checkBoxEnable.Checked) {
                    ListViewItem newItem = null;
                    String idStr;
                    uint timeDiff = 0;
                    bool newMessage = true;
                    uint tempRxTime;

                    if (listView == this.listViewRx) {
                        tempRxTime = this.lastRxTime;
                    }
                    else {
                        tempRxTime = this.lastTxTime;
                    }

                    // For the first row of a list, the baseline is the message's own time, which
                    // gives a Time of 0.
                    if (listView.Items.Count == 0) {
                        tempRxTime = canMsg.RxTime;
                    }

                    if (canMsg.ExtendedId) {
                        idStr = String.Format("0x{0:X8}", canMsg.Id);
                    }
                    else {
                        idStr = String.Format("0x{0:X3}", canMsg.Id);
                    }

                    if (this.checkBoxShowAllMessages.Checked) {
                        newItem = listView.Items.Add(idStr);
                        // Time is the gap to the previous message in this list, whatever its id: a
                        // last time of 1000 and a new time of 1250 show 250.
                        timeDiff = canMsg.RxTime - tempRxTime; ;
                    }
                    else {
                        for (int i = 0; i < listView.Items.Count; i++) {
                            if (listView.Items[i].Text == idStr) {
                                newItem = listView.Items[i];
                                break;
                            }

                        }
                        if (newItem == null) {
                            newItem = listView.Items.Add(idStr);
                            timeDiff = 0;
                        }
                        else {
                            // An existing row's Time shows the gap since the previous message in
                            // this list, not since the last message with this id.
                            if (newItem.Tag != null) {
                                timeDiff = canMsg.RxTime - tempRxTime; ;
                            }

                            newMessage = false;
                        }
                        // Tag holds the latest message for the row, and it is set only in per-id
                        // mode.
                        newItem.Tag = canMsg;
                    }

                    if (newMessage) {
                        newItem.SubItems.Add(canMsg.ExtendedId.ToString());
                        newItem.SubItems.Add(canMsg.RtrFrame.ToString());
                        newItem.SubItems.Add(canMsg.DataLengthCode.ToString());
                        newItem.SubItems.Add(canMsg.GetDataAsString());
                        newItem.SubItems.Add(timeDiff.ToString());
                    }
                    else {
                        // Sub-item indices 1 to 5 match the Ext. ID, RTR, DLC, Data and Time
                        // columns that were added when the row was new.
                        newItem.SubItems[1].Text = canMsg.ExtendedId.ToString();
                        newItem.SubItems[2].Text = canMsg.RtrFrame.ToString();
                        newItem.SubItems[3].Text = canMsg.DataLengthCode.ToString();
                        newItem.SubItems[4].Text = canMsg.GetDataAsString();
                        newItem.SubItems[5].Text = timeDiff.ToString();
                    }

                    listView.EnsureVisible(newItem.Index);

                    // The baseline moves forward after every shown message, in either mode.
                    tempRxTime = canMsg.RxTime;
                    if (listView == this.listViewRx) {
                        this.lastRxTime = tempRxTime;
                    }
                    else {
                        this.lastTxTime = tempRxTime;
                    }
                }

            }

            catch (Exception e) {
                Console.WriteLine("DradaNo.Interfaces.CanMessagesForm.AddCanMsg: {0}", e.Message);
            }            
        }

        private void checkBoxShowAllMessages_CheckedChanged(object sender, EventArgs e) {
            // Rows from the two modes differ, since per-id rows carry a Tag and are updated in
            // place, so both lists start over. With no rows left, the next message also resets its
            // list's time baseline.
            this.listViewRx.Items.Clear();
            this.listViewTx.Items.Clear();
        }

        private void CanMessagesForm_SizeChanged(object sender, EventArgs e) {
            // Splits the space below the receive box evenly. With ClientSize 493x423 and the box
            // at Y 35, height is (423-35)/2 = 194. Each box then becomes 469x189, and the transmit
            // box moves to Y 229.
            int height = ((this.ClientSize.Height - this.groupBoxRxMessages.Location.Y) / 2);            

            this.groupBoxRxMessages.Size = new Size(this.ClientSize.Width - 24, height - 5);
            this.groupBoxTxMessages.Size = new Size(this.ClientSize.Width - 24, height - 5);
            this.groupBoxTxMessages.Location = new Point(this.groupBoxTxMessages.Location.X,
                this.groupBoxRxMessages.Location.Y + height);

        }
        



        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.listViewRx = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxRxMessages = new System.Windows.Forms.GroupBox();
            this.groupBoxTxMessages = new System.Windows.Forms.GroupBox();
            this.listViewTx = new System.Windows.Forms.ListView();
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.checkBoxShowAllMessages = new System.Windows.Forms.CheckBox();
            this.groupBoxRxMessages.SuspendLayout();
            this.groupBoxTxMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewRx
            // 
            this.listViewRx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader11});
            this.listViewRx.FullRowSelect = true;
            this.listViewRx.HideSelection = false;
            this.listViewRx.Location = new System.Drawing.Point(6, 19);
            this.listViewRx.Name = "listViewRx";
            this.listViewRx.Size = new System.Drawing.Size(457, 161);
            this.listViewRx.TabIndex = 0;
            this.listViewRx.UseCompatibleStateImageBehavior = false;
            this.listViewRx.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ID";
            this.columnHeader1.Width = 76;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Ext. ID";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "RTR";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "DLC";
            this.columnHeader4.Width = 42;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Data";
            this.columnHeader5.Width = 155;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Time";
            // 
            // groupBoxRxMessages
            // 
            this.groupBoxRxMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRxMessages.Controls.Add(this.listViewRx);
            this.groupBoxRxMessages.Location = new System.Drawing.Point(12, 35);
            this.groupBoxRxMessages.Name = "groupBoxRxMessages";
            this.groupBoxRxMessages.Size = new System.Drawing.Size(469, 186);
            this.groupBoxRxMessages.TabIndex = 1;
            this.groupBoxRxMessages.TabStop = false;
            this.groupBoxRxMessages.Text = "Received Messages:";
            // 
            // groupBoxTxMessages
            // 
            this.groupBoxTxMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTxMessages.Controls.Add(this.listViewTx);
            this.groupBoxTxMessages.Location = new System.Drawing.Point(12, 227);
            this.groupBoxTxMessages.Name = "groupBoxTxMessages";
            this.groupBoxTxMessages.Size = new System.Drawing.Size(469, 186);
            this.groupBoxTxMessages.TabIndex = 2;
            this.groupBoxTxMessages.TabStop = false;
            this.groupBoxTxMessages.Text = "Transmitted Messages:";
            // 
            // listViewTx
            // 
            this.listViewTx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewTx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader12});
            this.listViewTx.FullRowSelect = true;
            this.listViewTx.HideSelection = false;
            this.listViewTx.Location = new System.Drawing.Point(6, 19);
            this.listViewTx.Name = "listViewTx";
            this.listViewTx.Size = new System.Drawing.Size(457, 161);
            this.listViewTx.TabIndex = 1;
            this.listViewTx.UseCompatibleStateImageBehavior = false;
            this.listViewTx.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "ID";
            this.columnHeader6.Width = 79;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Ext. ID";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "RTR";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "DLC";
            this.columnHeader9.Width = 38;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Data";
            this.columnHeader10.Width = 155;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Time";
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.AutoSize = true;
            this.checkBoxEnable.Checked = DradaNo.Interfaces.Properties.Settings.Default.CanMessages_Enable;
            this.checkBoxEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnable.DataBindings.Add(new System.Windows.Forms.Binding("Checked", DradaNo.Interfaces.Properties.Settings.Default, "CanMessages_Enable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxEnable.Location = new System.Drawing.Point(18, 12);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size(59, 17);
            this.checkBoxEnable.TabIndex = 3;
            this.checkBoxEnable.Text = "Enable";
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowAllMessages
            // 
            this.checkBoxShowAllMessages.AutoSize = true;
            this.checkBoxShowAllMessages.Checked = DradaNo.Interfaces.Properties.Settings.Default.CanMessages_ShowAllMessags;
            this.checkBoxShowAllMessages.DataBindings.Add(new System.Windows.Forms.Binding("Checked", DradaNo.Interfaces.Properties.Settings.Default, "CanMessages_ShowAllMessags", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxShowAllMessages.Location = new System.Drawing.Point(102, 12);
            this.checkBoxShowAllMessages.Name = "checkBoxShowAllMessages";
            this.checkBoxShowAllMessages.Size = new System.Drawing.Size(118, 17);
            this.checkBoxShowAllMessages.TabIndex = 4;
            this.checkBoxShowAllMessages.Text = "Show All Messages";
            this.checkBoxShowAllMessages.UseVisualStyleBackColor = true;
            this.checkBoxShowAllMessages.CheckedChanged += new System.EventHandler(this.checkBoxShowAllMessages_CheckedChanged);
            // 
            // CanMessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 423);
            this.Controls.Add(this.checkBoxShowAllMessages);
            this.Controls.Add(this.checkBoxEnable);
            this.Controls.Add(this.groupBoxTxMessages);
            this.Controls.Add(this.groupBoxRxMessages);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", DradaNo.Interfaces.Properties.Settings.Default, "CanMessagesLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = DradaNo.Interfaces.Properties.Settings.Default.CanMessagesLocation;
            this.Name = "CanMessagesForm";
            this.Text = "Can Messages";
            this.SizeChanged += new System.EventHandler(this.CanMessagesForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CanMessagesForm_FormClosing);
            this.groupBoxRxMessages.ResumeLayout(false);
            this.groupBoxTxMessages.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
    }
}

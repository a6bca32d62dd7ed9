/*
 * Shows OptiCAN traffic in two list views fed by the static OptiCANEvents, with received frames
 * above and transmitted frames below. The event handlers may run on another thread, so each one
 * marshals AddCanMsg and its running total onto the UI thread with Invoke. When Show All is on,
 * AddCanMsg appends one row per frame. Otherwise it finds an existing row for the same kind of
 * frame, overwrites its columns and increments its count, and each row's Tag holds its last frame
 * and count. The Enable box attaches and detaches the handlers, and the form's size and location
 * are kept in settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DradaNo.OptiCAN
{
    public partial class OptiCANMessagesForm : Form
    {
        #region Types
        #region Message
        /// <summary>
        /// Per-row state for grouped mode: the most recent frame that matched the row, and how many
        /// frames have matched it, starting at 1 for the frame that created the row.
        /// </summary>
        private class Message
        {
            public OptiCANMessage optiCanMsg;
            public int count;

            public Message( OptiCANMessage optiCanMsg )
            {
                this.optiCanMsg = optiCanMsg;
                count = 1;
            }
        }
        #endregion Message
        #endregion Types

        #region Fields
        private Settings settings = new Settings();
        /// <summary>
        /// Time of the last frame added to each list, used for the time delta when Show All is on.
        /// </summary>
        uint lastRxTime = 0;
        uint lastTxTime = 0;
        /// <summary>
        /// Running counts shown in the total boxes; they are incremented on the thread that raises
        /// the event, not inside Invoke.
        /// </summary>
        uint RxTotal = 0;
        uint TxTotal = 0;
        /// <summary>
        /// Wall-clock time of the last logged match on the single register value checked in
        /// AddCanMsg.
        /// </summary>
        DateTime lastTmpTime;
        #endregion Fields

        #region C'Tor
        public OptiCANMessagesForm()
        {
            InitializeComponent();

            // When the stored size differs from the designer size, setting it fires SizeChanged,
            // which lays out the two group boxes.
            Size = settings.OptiCANMsgForm_Size;

            // The Enable box starts checked, so the handlers are attached here to match it.
            OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler( OptiCANEvents_OnReceiveOptiCANMessageEvent );
            OptiCANEvents.OnTransmitOptiCANMessageEvent += new OptiCANEvents.TransmitOptiCANMessageEventHandler( OptiCANEvents_OnTransmitOptiCANMessageEvent );
        }
        #endregion C'Tor

        #region Event Functions
        /*************************************************************************
         Purpose : This function is called just before the messages form closes.
         *************************************************************************/
        private void OptiCANMessagesForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // When Enable is unchecked, checkBoxEnable_CheckedChanged has already removed the
            // handlers, so they are removed here only in the checked case.
            if (checkBoxEnable.Checked)
            {
                OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler( OptiCANEvents_OnReceiveOptiCANMessageEvent );
                OptiCANEvents.OnTransmitOptiCANMessageEvent -= new OptiCANEvents.TransmitOptiCANMessageEventHandler( OptiCANEvents_OnTransmitOptiCANMessageEvent );
            }
            // Location and Size go to this form's own Settings instance and are persisted together
            // here.
            settings.OptiCANMsgForm_Location = Location;
            settings.Save();
        }

        private void OptiCANEvents_OnTransmitOptiCANMessageEvent( OptiCANController canController, OptiCANMessage optiCanMsg )
        {
            try
            {
                Delegate_AddCanMsg dlgAddCanMsg = new Delegate_AddCanMsg( AddCanMsg );
                // Invoke blocks until AddCanMsg has run on the UI thread. An exception from it,
                // for example when the form's handle no longer exists, falls into the empty catch,
                // and the total is then not updated.
                this.Invoke( dlgAddCanMsg, new object[] { listViewTx, optiCanMsg } );
            
                TxTotal++;
                Delegate_SetText dlgSetText = new Delegate_SetText( SetText );
                this.Invoke( dlgSetText, new object[] { textBoxTxTotal, TxTotal.ToString() } );
            }
            catch (Exception )
            {
            }
        }

        private void OptiCANEvents_OnReceiveOptiCANMessageEvent( OptiCANController canController, OptiCANMessage optiCanMsg )
        {
            try
            {
                Delegate_AddCanMsg dlgAddCanMsg = new Delegate_AddCanMsg( AddCanMsg );
                // Same flow as the transmit handler, but against the received list and the
                // received total.
                this.Invoke( dlgAddCanMsg, new object[] { listViewRx, optiCanMsg } );

                RxTotal++;
                Delegate_SetText dlgSetText = new Delegate_SetText( SetText );
                this.Invoke( dlgSetText, new object[] { textBoxRxTotal, RxTotal.ToString() } );
            }
            catch (Exception )
            {
            }
        }

        void SetText( TextBox textBox, string txt )
        {
            textBox.Text = txt;
        }

        /*************************************************************************
        Purpose : This function is called to handle the invoke call from
         *          OptiCANEvents_OnReceiveOptiCANMessageEvent.
        *************************************************************************/
        void AddCanMsg( ListView listView, OptiCANMessage optiCanMsg )
        {
            try
            {
                DateTime dTime;

                ListViewItem item = null;
                uint timeDelta = 0;
                bool blNewItem = true;
                uint lastTime;
                Message message = null;
                // Each list keeps its own last time, chosen here by comparing against the received
                // list.
                if (listView == listViewRx)
                    lastTime = lastRxTime;
                else
                    lastTime = lastTxTime;

                // For an empty list the frame's own time is used, so the first row shows a delta
                // of 0.
                if (listView.Items.Count == 0)
                    lastTime = optiCanMsg.RxTime;

                // In Show All mode every frame gets a new row, and its delta is the time since the
                // previous frame in this list; for example, last 1000 and now 1250 gives 250.
                // Because this is uint arithmetic, a smaller new time wraps to a large value. Rows
                // added here get no Tag.
                if (checkBoxShowAllMessages.Checked)
                {
                    item = listView.Items.Add( optiCanMsg.ExtendedId.ToString() );
                    timeDelta = optiCanMsg.RxTime - lastTime;
                }
                else
                {
                    #region Find Matching Message
                    // Without splitting, a row matches on Id and the extended flag only, so frames
                    // that differ in length or data share one row.
                    if (!checkBoxSplitByOptiCANCommand.Checked)
                    {
                        for (int i = 0; i < listView.Items.Count; i++)
                        {
                            message = (Message)listView.Items[i].Tag;

                            if (message.optiCanMsg.Id == optiCanMsg.Id &&
                                message.optiCanMsg.ExtendedId == optiCanMsg.ExtendedId)
                            {
                                item = listView.Items[i];
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < listView.Items.Count; i++)
                        {
                            message = (Message)listView.Items[i].Tag;

                            // Splitting also requires an equal DLC. For 11-bit frames of length 8
                            // the command must match too, and for Read commands the register as
                            // well, so each command or register read gets its own row.
                            if (message.optiCanMsg.Id == optiCanMsg.Id &&
                                message.optiCanMsg.ExtendedId == optiCanMsg.ExtendedId &&
                                message.optiCanMsg.DataLengthCode == optiCanMsg.DataLengthCode )
                            {
                                // 11 Bit Control Command?
                                if (!optiCanMsg.ExtendedId && optiCanMsg.DataLengthCode == 8)
                                {
                                    // Yes, so check the OptiCAN command and registers
                                    if (message.optiCanMsg.Command_11Bit != optiCanMsg.Command_11Bit)
                                        continue;

                                    if ((Byte)optiCanMsg.Command_11Bit == (Byte)Command.Read)
                                    {
                                        if (message.optiCanMsg.Register_11Bit != optiCanMsg.Register_11Bit)
                                            continue;

                                        // For this one register value, prints the milliseconds
                                        // since the previous such match to the console; it does
                                        // not change the row.
                                        if ((Byte)optiCanMsg.Register_11Bit == 0x2D )
                                        {
                                            dTime = DateTime.Now;
                                            TimeSpan ts = dTime - lastTmpTime;
                                            Console.WriteLine( "45: " + ts.TotalMilliseconds.ToString() );
                                            lastTmpTime = dTime;
                                        }
                                        item = listView.Items[i];
                                        break;
                                    }

                                    item = listView.Items[i];
                                    break;
                                }

                                item = listView.Items[i];
                                break;
                            }
                        }
                    }
                    #endregion Find Matching Message

                    // No match was found, so a new row is created with its own Message and a delta
                    // of 0.
                    if (item == null)
                    {
                        item = listView.Items.Add( optiCanMsg.ExtendedId.ToString() );
                        item.Tag = new Message( optiCanMsg );
                        timeDelta = 0;
                    }
                    else
                    {
                        // Here message is the matched row's Tag, left by the search loop's break,
                        // and its frame is the one shown before, so the delta is the time between
                        // consecutive frames of this kind.
                        if (message.optiCanMsg != null)
                        {
                            timeDelta = optiCanMsg.RxTime - message.optiCanMsg.RxTime;
                        }
                        blNewItem = false;
                    }

                    // The row keeps its count but now points at the newest frame, which the next
                    // match will measure from.
                    message = (Message)item.Tag;
                    message.optiCanMsg = optiCanMsg;
                }

                #region Set List Items
                // New rows add sub-items in column order after the Ext. Id. text: Pri, Res, Srl
                // Port, Addr, Command, Cmd Specific, Dir, DLC, Data, Time and Count. The update
                // branch writes the same positions 1 to 11 by index, so both branches must stay in
                // step with the designer's columns.
                if (blNewItem)
                {
                    item.SubItems.Add( optiCanMsg.Priority.ToString() );
                    // 29-bit frames have no direction column and 11-bit frames have no reserved
                    // column; the empty strings keep the later columns aligned.
                    if (optiCanMsg.ExtendedId)
                    {
                        item.SubItems.Add( optiCanMsg.Reserved_29Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.SerialPort_29Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.DestinationAddress_29Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.Command_29Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.CommandSpecificString.ToString() );
                        item.SubItems.Add( "" ); // No Direction
                    }
                    else
                    {
                        item.SubItems.Add( "" ); // No Reserved
                        item.SubItems.Add( optiCanMsg.SerialPort_11Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.SourceDestinationAddress_11Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.Command_11Bit.ToString() );
                        item.SubItems.Add( optiCanMsg.CommandSpecificString.ToString() );
                        item.SubItems.Add( optiCanMsg.Direction_11Bit.ToString() );
                    }
                    item.SubItems.Add( optiCanMsg.DataLengthCode.ToString() );
                    item.SubItems.Add( optiCanMsg.GetDataAsString() );
                    item.SubItems.Add( timeDelta.ToString() );
                    item.SubItems.Add( "1" );
                }
                else
                {
                    item.SubItems[1].Text = optiCanMsg.Priority.ToString();
                    if (optiCanMsg.ExtendedId)
                    {
                        item.SubItems[2].Text = optiCanMsg.Reserved_29Bit.ToString();
                        item.SubItems[3].Text = optiCanMsg.SerialPort_29Bit.ToString();
                        item.SubItems[4].Text = optiCanMsg.DestinationAddress_29Bit.ToString();
                        item.SubItems[5].Text = optiCanMsg.Command_29Bit.ToString();
                        item.SubItems[6].Text = optiCanMsg.CommandSpecificString.ToString();
                        item.SubItems[7].Text = ""; // No Direction
                    }
                    else
                    {
                        item.SubItems[2].Text = ""; // No Reserved
                        item.SubItems[3].Text = optiCanMsg.SerialPort_11Bit.ToString();
                        item.SubItems[4].Text = optiCanMsg.SourceDestinationAddress_11Bit.ToString();
                        item.SubItems[5].Text = optiCanMsg.Command_11Bit.ToString();
                        item.SubItems[6].Text = optiCanMsg.CommandSpecificString.ToString();
                        item.SubItems[7].Text = optiCanMsg.Direction_11Bit.ToString();
                    }
                    item.SubItems[8].Text = optiCanMsg.DataLengthCode.ToString();
                    item.SubItems[9].Text = optiCanMsg.GetDataAsString();
                    item.SubItems[10].Text = timeDelta.ToString();
                    // The count is raised on the Message that the row's Tag shares, so it persists
                    // across later matches.
                    if (message != null)
                    {
                        message.count++;
                        item.SubItems[11].Text = message.count.ToString();
                    }
                }
                #endregion Set List Items

                item.ToolTipText = optiCanMsg.ToString();

                // Saved per list so that the next call can compute its delta in Show All mode.
                lastTime = optiCanMsg.RxTime;
                if (listView == listViewRx)
                    lastRxTime = lastTime;
                else
                    lastTxTime = lastTime;
            }
            catch (Exception ex)
            {
                // Errors are written to the console, and the frame is left out of the view.
                Console.WriteLine( "DradaNo.OptiCAN.OptiCANMessagesForm.AddCanMsg: {0}", ex.Message );
            }
        }
        
        /*************************************************************************
         Purpose : This function is called to handle the "Clear Messages" button Click
                    event.
         *************************************************************************/
        private void buttonClearMessages_Click( object sender, EventArgs e )
        {
            // Clears both lists and the totals. lastRxTime and lastTxTime are kept, but the
            // empty-list check in AddCanMsg makes the next delta 0 anyway.
            listViewRx.Items.Clear();
            listViewTx.Items.Clear();
            RxTotal = TxTotal = 0;
            textBoxRxTotal.Text = textBoxTxTotal.Text = "";
        }

        /*************************************************************************
         Purpose : This function is called to handle the "checkBoxShowAllMessages" 
                    CheckChanged event.
         *************************************************************************/
        private void checkBoxShowAllMessages_CheckedChanged( object sender, EventArgs e )
        {
            // Clearing is needed because Show All rows carry no Tag, while grouped mode casts
            // every row's Tag to Message when searching. The totals are left as they are.
            listViewRx.Items.Clear();
            listViewTx.Items.Clear();
        }

        /*************************************************************************
         Purpose : This function is called to resize the message group boxes
                    when the form is resized.
         *************************************************************************/
        private void OptiCANMessagesForm_SizeChanged( object sender, EventArgs e )
        {
            // Example with the default client size of 902 by 418 and the received box at y 35:
            // height is (418 - 35) / 2 = 191 in integer division, so both boxes become 878 by 186
            // and the transmitted box moves to y 226.
            settings.OptiCANMsgForm_Size = Size;

            // Resize the groupBoxMessages
            int height = (ClientSize.Height - groupBoxRxMessages.Location.Y)/2;
            groupBoxRxMessages.Size = new Size( ClientSize.Width - 24, height - 5 );

            groupBoxTxMessages.Size = new Size( ClientSize.Width - 24, height - 5 );
            groupBoxTxMessages.Location = new Point( groupBoxTxMessages.Location.X, groupBoxRxMessages.Location.Y + height );
        }


        /*************************************************************************
         Purpose : This function is called to handle the "Enable" Check Changed 
                    Event.
         *************************************************************************/
        private void checkBoxEnable_CheckedChanged( object sender, EventArgs e )
        {
            // Each toggle adds or removes one subscription per event, so one handler stays
            // attached while the box is checked.
            if (checkBoxEnable.Checked)
            {
                OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler( OptiCANEvents_OnReceiveOptiCANMessageEvent );
                OptiCANEvents.OnTransmitOptiCANMessageEvent += new OptiCANEvents.TransmitOptiCANMessageEventHandler( OptiCANEvents_OnTransmitOptiCANMessageEvent );
            }
            else
            {
                OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler( OptiCANEvents_OnReceiveOptiCANMessageEvent );
                OptiCANEvents.OnTransmitOptiCANMessageEvent -= new OptiCANEvents.TransmitOptiCANMessageEventHandler( OptiCANEvents_OnTransmitOptiCANMessageEvent );
            }
        }
        #endregion Event Functions
    }
}

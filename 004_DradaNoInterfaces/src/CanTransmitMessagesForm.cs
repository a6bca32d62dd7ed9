using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Timer = System.Threading.Timer;


namespace DradaNo.Interfaces
{
    public partial class CanTransmitMessagesForm : Form
    {
        /// <summary>
        /// Can be null; every send path checks it before calling WriteCanMessage.
        /// </summary>
        private ICanMainForm canMainForm; //!< Can main form reference
        private DradaNo.Interfaces.Properties.Settings settings = new DradaNo.Interfaces.Properties.Settings();


        /// <summary>
        /// A struct, so the Tag of each list item holds a boxed copy. Any change to a local copy,
        /// such as a new timer or period, takes effect only once it is written back to Tag.
        /// </summary>
        struct CanMsgData  //!< Can Transmit message data use in timer callback use in tag of listview
        {
            public ICanMessage canMsg;
            public int period;
            public Timer txTimer;

            public CanMsgData(ICanMessage canMsg, int period)
            {
                this.canMsg = canMsg;
                this.period = period;

                txTimer = null;

            }
        };


        #region CanTransmitMessagesForm
        /// <summary>
        /// Can Transmit Message Form Constructoe
        /// </summary>
        /// <param name="canMainForm">Can mainform refererence</param>
        public CanTransmitMessagesForm(ICanMainForm canMainForm)
        {
            this.canMainForm = canMainForm;
            InitializeComponent();
        }
        #endregion


        private void CanTransmitMessagesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window position is saved here, so the form reopens where it was closed.
            settings.CanTransmitMessages_Location = Location;
            settings.Save();

            //!< Stop and delete any transmit timer
            for (int i = 0; i < listViewTx.Items.Count; i++)
            {
                CanMsgData msgData = (CanMsgData)listViewTx.Items[i].Tag;
                if (msgData.txTimer != null)
                {
                    // Passing -1 as both due time and period stops the timer without firing it
                    // again.
                    msgData.txTimer.Change(-1, -1);
                }
            }



        }





        #region editToolStripMenuItem_Click
        /// <summary>
        /// Perform edit in context menu strip on selected items
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {


            //!< Must Select 1 item
            if (listViewTx.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select 1 item");
                return;
            }

            CanTransmitMessage_AddEditMessageForm form = new CanTransmitMessage_AddEditMessageForm();
            CanMsgData msgData = (CanMsgData)listViewTx.SelectedItems[0].Tag; //!< Copy Current Data
            form.canMsg = msgData.canMsg;
            form.TxPeriod = msgData.period;



            if (form.ShowDialog() == DialogResult.OK)
            {

                //!< Get Updated Can and Period
                ICanMessage canMsg = form.canMsg;
                int period = form.TxPeriod;

                msgData.period = period;


                //!< Check if Timer Needs to be updated
                if (period == 0 && msgData.txTimer != null)  //!< Update Timer
                {
                    // A due time of 0 with period -1 runs the callback once more right away, and
                    // then never again.
                    msgData.txTimer.Change(0, -1); //!< Stop Timer
                    msgData.txTimer = null;
                }
                else if (period > 0)
                {

                    if (msgData.txTimer != null)
                    {
                        // Restarts an existing timer: it fires at once, then every period ms.
                        msgData.txTimer.Change(0, period);
                    }
                    else
                    {
                        // The timer state is the ListViewItem itself. Each tick reads Tag again,
                        // so edits to the message take effect on the next tick.
                        msgData.txTimer = new Timer(new TimerCallback(TransmitTimer), listViewTx.SelectedItems[0], 0, period);
                    }

                }



                //!< Update View
                ListViewItem item = listViewTx.SelectedItems[0];
                // The Count column (index 6) is left as it is, so the count carries across edits.
                item.Text = "0x" + canMsg.Id.ToString("X8");
                item.SubItems[1].Text = canMsg.ExtendedId.ToString();
                item.SubItems[2].Text = canMsg.RtrFrame.ToString();
                item.SubItems[3].Text = canMsg.DataLengthCode.ToString();
                item.SubItems[4].Text = canMsg.GetDataAsString();
                item.SubItems[5].Text = period.ToString();        //!< Set Transmit Delay
                // Writes the updated copy back. Without this, the new period and timer would be
                // lost from Tag.
                item.Tag = msgData;                               //!< Set Tag

            }


        }
        #endregion



        #region newToolStripMenuItem_Click
        /// <summary>
        /// Perform New in context menu strip
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {

            CanTransmitMessage_AddEditMessageForm form = new CanTransmitMessage_AddEditMessageForm();
            if (form.ShowDialog() == DialogResult.OK)
            {

                //!< Get Can Message
                ICanMessage canMsg = form.canMsg;
                int period = form.TxPeriod;

                //!< Add and Format Listview
                ListViewItem item = listViewTx.Items.Add("0x" + canMsg.Id.ToString("X8"));
                item.SubItems.Add(canMsg.ExtendedId.ToString());
                item.SubItems.Add(canMsg.RtrFrame.ToString());
                item.SubItems.Add(canMsg.DataLengthCode.ToString());
                item.SubItems.Add(canMsg.GetDataAsString());
                item.SubItems.Add(period.ToString()); //!< Set Transmit Delay
                // Column order must match the designer. UpdateTransmitCount parses index 6 as the
                // count.
                item.SubItems.Add("0"); //!< Set Current Transmit Count


                //!< Set Can Message to Msg Data
                CanMsgData msgData = new CanMsgData(canMsg, period);
                item.Tag = msgData;


                //!< Set Up Timer to Start
                if (period > 0)
                {
                    msgData.txTimer = new Timer(new TimerCallback(TransmitTimer), item, 0, period);
                    // The timer was set on the local copy after Tag was first assigned, so Tag is
                    // assigned again to keep the timer reference.
                    item.Tag = msgData; //!< Keep timer reference in tag
                }

            }


        }
        #endregion



        #region deleteToolStripMenuItem_Click
        /// <summary>
        /// Perform Delete in context menu strip on selected items
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //!< Remove All the selected items
            while (listViewTx.SelectedItems.Count > 0)
            {

                //!< Stop and delete any transmit timer
                CanMsgData msgData = (CanMsgData)listViewTx.SelectedItems[0].Tag;
                if (msgData.txTimer != null)
                {
                    msgData.txTimer.Change(0, -1);
                    msgData.txTimer = null;
                }



                // Removing the item shrinks SelectedItems, so index 0 is always the next one and
                // the loop ends when nothing is selected.
                listViewTx.SelectedItems[0].Remove();
            }
        }
        #endregion


        #region sendMessageToolStripMenuItem_Click
        /// <summary>
        /// Perform Send Message in context menu strip on selected items
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void sendMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {

            for (int i = 0; i < listViewTx.SelectedItems.Count; i++)
            {
                if (listViewTx.SelectedItems[i].Tag != null)
                {
                    // Sending stops at the first failed write. Later selected items are not sent.
                    if (SendCanMessage(listViewTx.SelectedItems[i]) == false)
                    {
                        break;
                    }
                }




            }



        }
        #endregion



        #region SendCanMessage
        /// <summary>
        /// Send Can Message represented by Listview Item
        /// </summary>
        /// <param name="item">Listview item</param>
        /// <returns>true if success, false if failed</returns>
        private bool SendCanMessage(ListViewItem item)
        {

            // With no main form, every call shows this message.
            if (canMainForm == null)
            {
                MessageBox.Show("Can Controller not valid");
                return false;
            }



            ICanMessage canMsg = ((CanMsgData)item.Tag).canMsg;
            if (canMainForm.WriteCanMessage(canMsg))
            {

                //!< Update Transmit Counter
                UpdateTransmitCount(item, (CanMsgData)item.Tag);
                return true; //!< Done Here

            }

            return false; //!< Failed


        }
        #endregion



        #region UpdateTransmitCount
        /// <summary>
        /// Update Transmit Trigger Count
        /// </summary>
        /// <param name="item">Listview item</param>
        /// <param name="msgData">Can Message Data</param>
        private void UpdateTransmitCount(ListViewItem item, CanMsgData msgData)
        {
            try
            {
                // If the count text fails to parse, the exception is swallowed and the count stays
                // unchanged.
                item.SubItems[6].Text = (int.Parse(item.SubItems[6].Text) + 1).ToString();
            }
            catch (Exception)
            {

            }
        }
        #endregion







        #region listViewTx_KeyDown
        /// <summary>
        /// Called to handle keydown
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">Get keyboard data</param>
        private void listViewTx_KeyDown(object sender, KeyEventArgs e)
        {

            // KeyData includes modifiers, so Shift+Space or Ctrl+Space do not send.
            if (e.KeyData == Keys.Space)
            {
                if (listViewTx.SelectedItems.Count == 1)
                {
                    SendCanMessage(listViewTx.SelectedItems[0]);
                }
            }



        }
        #endregion


        #region TransmitTimer
        /// <summary>
        /// Callbrack to send a can message
        /// </summary>
        /// <param name="stateInfo">ListViewItem that was passed when timer was instansiated</param>
        public void TransmitTimer(Object stateInfo)
        {
            // Runs on a thread pool thread. Every exception is caught, because an unhandled one on
            // that thread ends the process. This also covers Invoke after the form is gone.
            try
            {
                if (stateInfo != null)
                {
                    ListViewItem item = (ListViewItem)stateInfo;
                    CanMsgData msgData = (CanMsgData)item.Tag;


                    if (canMainForm != null)
                    {

                        if (canMainForm.WriteCanMessage(msgData.canMsg))
                        {
                            //Let the UI thread update the transmit count
                            Delegate_UpdateTransmitCount d = new Delegate_UpdateTransmitCount(UpdateTransmitCount);
                            object[] parameters = { item, msgData };
                            // Controls may only be touched on the UI thread. Invoke marshals the
                            // update there and blocks until it is done.
                            this.Invoke(d, parameters);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("{0}: {1}", ex.Message, ex.StackTrace);

            }
        }

        #endregion




        #region Delegate Definitions

        /// <summary>
        /// The signature must match UpdateTransmitCount for Invoke.
        /// </summary>
        delegate void Delegate_UpdateTransmitCount(ListViewItem item, CanMsgData msgData);
        #endregion







    }
}

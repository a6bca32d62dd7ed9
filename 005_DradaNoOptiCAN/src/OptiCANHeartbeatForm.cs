/*
 * Filters received frames down to heartbeats and hands each one to the UI thread. There it finds
 * or adds the sender's row, counts the heartbeat and shows the gap since the previous one. Each
 * row keeps its previous receive time in its Tag, so the gap comes from receive times, while the
 * clock only fills the Last column.
 */
using System;
using System.Windows.Forms;

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// One row per node that sends heartbeats (11 bit network command Heartbeart): how many have
    /// come and the gap between the last two, from the receive times.
    /// </summary>
    public class OptiCANHeartbeatForm : Form
    {
        private ListView listViewNodes;

        private delegate void Delegate_ProcessCanMsg(OptiCANMessage optiCanMsg);

        public OptiCANHeartbeatForm()
        {
            InitializeComponent();
            OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        private void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            try
            {
                if (!optiCanMsg.ExtendedId && optiCanMsg.DataLengthCode == 8
                    && optiCanMsg.Command_11Bit == OptiCANMessage.enumCommands_11Bit.NetworkCommand
                    && optiCanMsg.NetworkCommand_SubCommand == OptiCANMessage.enumNetworkCommand_Commands.Heartbeart)
                {
                    // The event arrives on the bus thread, so the row update is marshalled with
                    // Invoke. Any exception, including one raised while the window is closing, is
                    // dropped so the sender carries on.
                    Invoke(new Delegate_ProcessCanMsg(AddHeartbeat), new object[] { optiCanMsg });
                }
            }
            catch (Exception)
            {
            }
        }

        private void AddHeartbeat(OptiCANMessage optiCanMsg)
        {
            string addr = optiCanMsg.SourceDestinationAddress_11Bit.ToString();
            ListViewItem item = null;
            foreach (ListViewItem i in listViewNodes.Items)
            {
                if (i.Text == addr) item = i;
            }
            // First heartbeat of a node: the serial number is taken from it only here. The count
            // starts at 0 and is raised to 1 below, and the interval stays empty because there is
            // no earlier time yet.
            if (item == null)
            {
                item = listViewNodes.Items.Add(addr);
                item.SubItems.Add(String.Format("{0:D8}", optiCanMsg.Data_11Bit));
                item.SubItems.Add("0");
                item.SubItems.Add("");
                item.SubItems.Add(DateTime.Now.ToLongTimeString());
            }
            else
            {
                // Example: a Tag of 5000 and a receive time of 6000 show 1000.
                item.SubItems[3].Text = (optiCanMsg.RxTime - (uint)item.Tag).ToString();
                item.SubItems[4].Text = DateTime.Now.ToLongTimeString();
            }
            item.SubItems[2].Text = (int.Parse(item.SubItems[2].Text) + 1).ToString();
            item.Tag = optiCanMsg.RxTime;
        }

        private void OptiCANHeartbeatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        private void InitializeComponent()
        {
            listViewNodes = new ListView();
            listViewNodes.Name = "listViewNodes";
            listViewNodes.View = View.Details;
            listViewNodes.FullRowSelect = true;
            listViewNodes.Columns.Add("Node", 50);
            listViewNodes.Columns.Add("Serial Number", 100);
            listViewNodes.Columns.Add("Heartbeats", 80);
            listViewNodes.Columns.Add("Interval (ms)", 90);
            listViewNodes.Columns.Add("Last", 90);
            listViewNodes.Location = new System.Drawing.Point(12, 40);
            listViewNodes.Size = new System.Drawing.Size(440, 200);
            listViewNodes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button buttonClear = new Button();
            buttonClear.Text = "Clear List";
            buttonClear.Location = new System.Drawing.Point(12, 10);
            buttonClear.Click += delegate { listViewNodes.Items.Clear(); };
            ClientSize = new System.Drawing.Size(464, 252);
            Controls.Add(buttonClear);
            Controls.Add(listViewNodes);
            Text = "OptiCAN Heartbeat";
            FormClosing += new FormClosingEventHandler(OptiCANHeartbeatForm_FormClosing);
        }
    }
}

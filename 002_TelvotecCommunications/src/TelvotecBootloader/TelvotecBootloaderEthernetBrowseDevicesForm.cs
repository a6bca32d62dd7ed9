/*
 * Lets the user pick a unit on the network. Init must run before the form is shown, because Shown
 * runs Search, which uses the Ethernet link taken from the packet. Search opens the link, hooks
 * PacketReceived, sends one UnitInfo request carrying the unit flags, and sleeps BrowseTimeMs.
 * During that time the receive handler adds each reply to the shared units list under its lock.
 * After unhooking, the list fills the ListView with one row per unit, each tagged with its Unit.
 * Select copies the chosen unit's endpoint and MAC into the link as its destination and closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Telvotec.Communications.Ethernet;
using Telvotec.Communications.Packet;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Util;

namespace Telvotec.Communications.TelvotecBootloader
{
    /// <summary>
    /// Finds the units on the network: sends the UnitInfo request to the browse address (setting
    /// EthernetBroadcastAddress), lists the units that answer, and points the Ethernet link at
    /// the one chosen.
    /// </summary>
    public class TelvotecBootloaderEthernetBrowseDevicesForm : Form
    {
        /// <summary>
        /// One answering unit: the endpoint the reply came from, the MAC address from its Ethernet
        /// header, and the decoded UnitInfo body.
        /// </summary>
        private class Unit
        {
            public IPEndPoint EndPoint;
            public byte[] MacAddr;
            public TelvotecBootloaderEthernetUnitInfo Info;
        }

        /// <summary>
        /// How long Search blocks the UI thread collecting replies after the request is sent.
        /// </summary>
        private const int BrowseTimeMs = 1000;
        private EthernetCommunications etherComms;
        private TelvotecBootloaderEthernetUnitInfo.UnitFlags unitFlags;
        /// <summary>
        /// Written by the receive handler and read by Search, so every access takes its lock.
        /// </summary>
        private readonly List<Unit> units = new List<Unit>();
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly Button buttonOk = new Button { Text = "OK", Enabled = false };

        public TelvotecBootloaderEthernetBrowseDevicesForm()
        {
            Text = "Select Ethernet Device";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(620, 300);
            foreach (string column in new[] { "Target", "Serial Number", "Target ID", "IP Address", "MAC Address", "State" })
                listView.Columns.Add(column, 100);
            Button buttonSearch = new Button { Text = "Search" };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOk, buttonSearch });
            Controls.Add(listView);
            Controls.Add(buttons);
            CancelButton = buttonCancel;
            AcceptButton = buttonOk;
            buttonSearch.Click += (s, e) => Search();
            buttonOk.Click += (s, e) => Select();
            // OK is enabled only while exactly one row is selected, which matches the check in
            // Select.
            listView.SelectedIndexChanged += (s, e) => buttonOk.Enabled = listView.SelectedIndices.Count == 1;
            listView.DoubleClick += (s, e) => Select();
            Shown += (s, e) => Search();
        }

        /// <summary>
        /// Must run before the form is shown. The cast throws InvalidCastException if the packet's
        /// link is not EthernetCommunications, and unitFlags becomes the argument of the UnitInfo
        /// request.
        /// </summary>
        public void Init(TelvotecEthernetSerialPacket packet, TelvotecBootloaderEthernetUnitInfo.UnitFlags unitFlags)
        {
            etherComms = (EthernetCommunications)packet.GetTargetCommunications;
            this.unitFlags = unitFlags;
        }

        private void Search()
        {
            Cursor = Cursors.WaitCursor;
            listView.Items.Clear();
            lock (units)
                units.Clear();
            if (etherComms.Open())
            {
                // The handler is hooked only for the browse window and removed in finally, so
                // replies that arrive after the sleep are not listed.
                etherComms.PacketReceived += etherComms_PacketReceived;
                try
                {
                    TelvotecEthernetPacket request = new TelvotecEthernetPacket(etherComms, 256);
                    // With NotExpectingReponse and a zero timeout, replies (possibly several) come
                    // only through the handler. If sending fails, the sleep is skipped and the
                    // list stays empty.
                    if (request.CreateTransmitPacket(TelvotecEthernetHeader.Commands.UnitInfo, TargetCommunications.enumPacketTransmitOptions.NotExpectingReponse, 0, (uint)unitFlags) == TargetCommunications.enumPacketError.NoError)
                        Thread.Sleep(BrowseTimeMs);
                }
                finally
                {
                    etherComms.PacketReceived -= etherComms_PacketReceived;
                }
            }
            // Rows follow the order in which replies arrived. The serial number is padded to eight
            // digits (1234 shows as 00001234), and State reads the BootloaderRunning flag.
            lock (units)
                foreach (Unit unit in units)
                    listView.Items.Add(new ListViewItem(new[] {
                        unit.Info.TargetName,
                        unit.Info.serialNumber.ToString("D8"),
                        unit.Info.targetId.ToString(),
                        unit.EndPoint.ToString(),
                        BitConverter.ToString(unit.MacAddr),
                        (unit.Info.flags & TelvotecBootloaderEthernetUnitInfo.UnitFlags.BootloaderRunning) != 0 ? "Bootloader" : "Running" }) { Tag = unit });
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Ignores any packet that is not an Ethernet UnitInfo reply. The body is decoded from
        /// offset 0 of the packet data and dropped if decoding returns null. The endpoint is read
        /// from the link at the moment of reception.
        /// </summary>
        private void etherComms_PacketReceived(TargetCommunications targetComms, IPacket packet)
        {
            TelvotecEthernetPacket reply = packet as TelvotecEthernetPacket;
            if (reply == null || reply.ethHdr.command != (ushort)TelvotecEthernetHeader.Commands.UnitInfo)
                return;
            object info = DivMarshal.FromByteArray(reply.PacketData, 0, typeof(TelvotecBootloaderEthernetUnitInfo));
            if (info != null)
                lock (units)
                    units.Add(new Unit { EndPoint = etherComms.RxEndPoint, MacAddr = reply.ethHdr.macAddr, Info = (TelvotecBootloaderEthernetUnitInfo)info });
        }

        /// <summary>
        /// Does nothing unless exactly one row is selected. Setting DialogResult closes the modal
        /// form with OK.
        /// </summary>
        private void Select()
        {
            if (listView.SelectedItems.Count != 1)
                return;
            Unit unit = (Unit)listView.SelectedItems[0].Tag;
            etherComms.DstEndPoint = unit.EndPoint;
            etherComms.DstMacAddr = unit.MacAddr;
            DialogResult = DialogResult.OK;
        }
    }
}

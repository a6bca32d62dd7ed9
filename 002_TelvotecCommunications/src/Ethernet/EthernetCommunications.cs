using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Telvotec.Communications.Packet;

namespace Telvotec.Communications.Ethernet
{
    /// <summary>
    /// Ethernet transport over UDP. The port name is "Eth:" (the unit is found by browsing, see
    /// TelvotecBootloaderEthernetBrowseDevicesForm), "Eth:host" or "Eth:host:port"; the UDP port
    /// and the browse address come from the settings EthernetUdpPort and EthernetBroadcastAddress.
    /// </summary>
    public class EthernetCommunications : TargetCommunications
    {
        public static readonly byte[] BroadcastMacAddr = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        private UdpClient udpClient;
        private Thread rxThread;
        private IPEndPoint dstEndPoint;
        private byte[] dstMacAddr = BroadcastMacAddr;

        /// <summary>The unit the packets go to; null until it is named or browsed for.</summary>
        public IPEndPoint DstEndPoint { get { return dstEndPoint; } set { dstEndPoint = value; } }

        /// <summary>The unit's MAC address put in each header; all 0xFF until it is known.</summary>
        public byte[] DstMacAddr { get { return dstMacAddr; } set { dstMacAddr = value ?? BroadcastMacAddr; } }

        /// <summary>Where the packet being received came from.</summary>
        public IPEndPoint RxEndPoint { get; private set; }

        /// <summary>Where a packet goes while no unit is chosen: the browse address.</summary>
        public static IPEndPoint BroadcastEndPoint
        {
            get
            {
                return new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.EthernetBroadcastAddress), Properties.Settings.Default.EthernetUdpPort);
            }
        }

        public EthernetCommunications(string portName)
            : base(portName)
        {
            ParsePortName();
        }

        public EthernetCommunications(string portName, Type packetClass)
            : base(portName, packetClass)
        {
            ParsePortName();
        }

        private void ParsePortName()
        {
            string[] parts = portName.Substring(4).Split(':');
            if (parts[0].Length == 0)
                return;
            IPAddress address;
            if (!IPAddress.TryParse(parts[0], out address))
                address = Array.Find(Dns.GetHostAddresses(parts[0]), a => a.AddressFamily == AddressFamily.InterNetwork);
            dstEndPoint = new IPEndPoint(address, parts.Length > 1 ? int.Parse(parts[1]) : Properties.Settings.Default.EthernetUdpPort);
        }

        public static string[] PortNames
        {
            get { return new string[] { "Eth:" }; }
        }

        public override bool IsOpen
        {
            get { return udpClient != null; }
        }

        public override bool Open()
        {
            if (IsOpen)
                return true;
            try
            {
                udpClient = new UdpClient(0);
                udpClient.EnableBroadcast = true;
            }
            catch (Exception ex)
            {
                OnException(this, ex, "EthernetCommunications.Open");
                udpClient = null;
                return false;
            }
            rxThread = new Thread(RxThread) { IsBackground = true, Name = "EthernetCommunications" };
            rxThread.Start(udpClient);
            return true;
        }

        public override bool Open(int baudRate)
        {
            return Open();
        }

        public override void Close()
        {
            UdpClient client = udpClient;
            udpClient = null;
            if (client != null)
                client.Close();
            if (rxThread != null && rxThread != Thread.CurrentThread)
                rxThread.Join(1000);
            rxThread = null;
        }

        public override enumPacketError TransmitPacket(IPacket packet, enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            enumPacketError error = base.TransmitPacket(packet, transmitOptions, rxTimeout);
            if (error != enumPacketError.NoError)
                return error;
            txPacket = packet.ToByteArray();
            return RetransmitPacket();
        }

        protected override enumPacketError RetransmitPacket()
        {
            try
            {
                byte[] data = (byte[])txPacket;
                udpClient.Send(data, data.Length, dstEndPoint ?? BroadcastEndPoint);
            }
            catch (Exception ex)
            {
                fReceivingPkt = false;
                OnException(this, ex, "EthernetCommunications.Transmit");
                return enumPacketError.TransmitError;
            }
            if (fReceivingPkt)
                rxTimer.Change(lastRxTimeout, Timeout.Infinite);
            return enumPacketError.NoError;
        }

        /// <summary>
        /// Each datagram is one packet, parsed by a packet of the class last sent. Packets that
        /// parse, or fail only their checksum, go to PacketReceived; others are dropped.
        /// </summary>
        private void RxThread(object client)
        {
            UdpClient udp = (UdpClient)client;
            while (udpClient == udp)
            {
                byte[] data;
                IPEndPoint remote = null;
                try
                {
                    data = udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue;   // e.g. an ICMP port unreachable from an earlier send; closed sockets end the loop
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                RxEndPoint = remote;
                iPacket = CreateRxPacket();
                enumPacketError error = iPacket.ReceiveData(data, 0, data.Length);
                if (error == enumPacketError.NoError || error == enumPacketError.InvalidChecksum)
                    RxPacketComplete(error);
                else
                    iPacket = null;
            }
        }
    }
}

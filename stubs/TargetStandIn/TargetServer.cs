// Part of the PLC target stand-in (see Program.cs): the UDP side. Requests and replies are read
// and built with the toolkit's own classes (TelvotecEthernetHeader, TelvotecSerialPacket).
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Util;

namespace TargetStandIn
{
    public class TargetServer : IDisposable
    {
        private static readonly int HeaderSize = Marshal.SizeOf(typeof(TelvotecEthernetHeader));
        private readonly UdpClient udp;
        private readonly Target target;
        private volatile bool closed;

        public IPEndPoint EndPoint { get; private set; }
        public Action<string> Log;

        public TargetServer(Target target, IPEndPoint endPoint)
        {
            this.target = target;
            udp = new UdpClient(endPoint);
            EndPoint = (IPEndPoint)udp.Client.LocalEndPoint;
        }

        /// <summary>Answers requests on a background thread.</summary>
        public TargetServer Start()
        {
            new Thread(Run) { IsBackground = true, Name = "TargetStandIn" }.Start();
            return this;
        }

        public void Run()
        {
            while (!closed)
            {
                byte[] request;
                IPEndPoint remote = null;
                try
                {
                    request = udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                byte[] reply;
                try
                {
                    lock (target)
                        reply = Handle(request);
                }
                catch (Exception ex)
                {
                    reply = null;
                    if (Log != null) Log("ERROR " + ex.Message);
                }
                if (reply != null && !closed)
                    udp.Send(reply, reply.Length, remote);
            }
        }

        private byte[] Handle(byte[] request)
        {
            object header = DivMarshal.FromByteArray(request, 0, typeof(TelvotecEthernetHeader));
            if (header == null)
                return null;
            TelvotecEthernetHeader hdr = (TelvotecEthernetHeader)header;
            if (!hdr.IsHeaderIdValid || (!Same(hdr.macAddr, target.MacAddr) && !Same(hdr.macAddr, Telvotec.Communications.Ethernet.EthernetCommunications.BroadcastMacAddr)))
                return null;

            if (hdr.command == (ushort)TelvotecEthernetHeader.Commands.UnitInfo)
            {
                uint flags = request.Length >= HeaderSize + 4 ? BitConverter.ToUInt32(request, HeaderSize) : 0;
                if (flags != 0 && ((uint)target.UnitInfo.flags & flags) == 0)
                    return null;
                if (Log != null) Log("UnitInfo");
                return Frame(TelvotecEthernetHeader.Commands.UnitInfo, DivMarshal.ToByteArray(target.UnitInfo));
            }
            if (hdr.command != (ushort)TelvotecEthernetHeader.Commands.SerialPacket)
                return null;

            TelvotecSerialPacket rx = new TelvotecSerialPacket(null, TelvotecSerialPacket.MaxPacketLength);
            TargetCommunications.enumPacketError error = rx.ReceiveData(request, HeaderSize, request.Length - HeaderSize);
            byte replyType;
            byte[] replyData;
            if (error == TargetCommunications.enumPacketError.InvalidChecksum)
                replyData = Target.Nack(Target.NackChecksum, out replyType);
            else if (error != TargetCommunications.enumPacketError.NoError)
                return null;
            else
                replyData = target.Handle((byte)rx.PacketType, rx.PacketData, out replyType);
            if (replyData == null)
                return null;
            if (Log != null) Log(string.Format("0x{0:X2} [{1}] -> 0x{2:X2} [{3}]", rx.PacketType, BitConverter.ToString(rx.PacketData), replyType, BitConverter.ToString(replyData)));

            TelvotecSerialPacket tx = new TelvotecSerialPacket(null, TelvotecSerialPacket.MaxPacketLength);
            tx.CreatePacket(replyType, replyData);
            tx.PacketChecksum = tx.CalcChecksum();
            return Frame(TelvotecEthernetHeader.Commands.SerialPacket, (byte[])tx.ToByteArray());
        }

        private byte[] Frame(TelvotecEthernetHeader.Commands command, byte[] payload)
        {
            byte[] header = DivMarshal.ToByteArray(new TelvotecEthernetHeader(target.MacAddr, command));
            byte[] frame = new byte[header.Length + payload.Length];
            header.CopyTo(frame, 0);
            payload.CopyTo(frame, header.Length);
            return frame;
        }

        private static bool Same(byte[] a, byte[] b)
        {
            return a != null && b != null && System.Linq.Enumerable.SequenceEqual(a, b);
        }

        public void Dispose()
        {
            closed = true;
            udp.Close();
        }
    }
}

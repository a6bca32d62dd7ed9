using System;
using System.Collections.Generic;
using System.Linq;
using Telvotec.Util;
using System.Threading;
using System.Runtime.InteropServices;
using Telvotec.Communications.Ethernet;
using Telvotec.Communications.Util;
using Telvotec.Communications.Serial;
using Telvotec.Communications.Packet;

namespace Telvotec.Communications.TelvotecPacket
{
    /// <summary>
    /// Pack = 1 with fixed-size arrays gives a 12-byte wire header: 4-byte id, 6-byte MAC, 2-byte
    /// command, no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TelvotecEthernetHeader
    {
        public enum Commands
        {
            UnitInfo = 0x0000,
            SerialPacket = 0x8000
        };

        /// <summary>
        /// Must hold exactly 4 bytes when marshalled, or marshalling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] headerId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] macAddr;

        public ushort command;

        public TelvotecEthernetHeader(byte[] macAddr, Commands cmd)
        {
            // Fixed header id; IsHeaderIdValid checks for the same four bytes.
            headerId = new byte[] { 0xEB, 0x97, 0x78, 0xEB };
            this.macAddr = macAddr;
            this.command = (ushort)cmd;
        }

        public bool IsHeaderIdValid
        {
            get
            {
                if (headerId[0] == 0xEB &&
                    headerId[1] == 0x97 &&
                    headerId[2] == 0x78 &&
                    headerId[3] == 0xEB)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }



    public partial class TelvotecEthernetSerialPacket : EthernetSerialPacket, ITelvotecPacket
    {
        /// <summary>
        /// Header of the last received frame, filled in by ReceiveData.
        /// </summary>
        public TelvotecEthernetHeader ethSerialHdr;    // Header type

        private TelvotecSerialPacket telvotecSerialPacket;
        /// <summary>
        /// Filled from the PacketReceived event and drained by the reply wait; only created when
        /// createQueueEvent is true.
        /// </summary>
        protected Queue<ITelvotecPacket> queuePackets;   // Stores any packet that's received. All can operate in the state machine.
        protected AutoResetEvent rxEvent;                 // Used to pulse the rx event and trigger the unit to wait for a single packet
        private readonly object queueLock = new object(); // Guards queuePackets between the receive and sending threads

        #region Class Constructors
        public TelvotecEthernetSerialPacket(EthernetCommunications etherComms)
            : base(etherComms, new TelvotecSerialPacket(null, false))                // Create a default uninitialized EthernetSerialPacket
        {
            telvotecSerialPacket = (TelvotecSerialPacket)serialPacket;
            this.ethernetSerialHeaderType = typeof(TelvotecEthernetHeader);
            Init(false);
        }

        public TelvotecEthernetSerialPacket(EthernetCommunications etherComms, bool createQueueEvent)
            : base(etherComms, new TelvotecSerialPacket(null, false))                // Create a default uninitialized EthernetSerialPacket
        {
            telvotecSerialPacket = (TelvotecSerialPacket)serialPacket;
            this.ethernetSerialHeaderType = typeof(TelvotecEthernetHeader);
            Init(createQueueEvent);
        }

        public TelvotecEthernetSerialPacket(EthernetCommunications etherComms, PacketDirection packetDirection, bool createQueueEvent)
            : base(etherComms, new TelvotecSerialPacket(null, packetDirection, false), packetDirection)                // Create a default uninitialized EthernetSerialPacket
        {
            telvotecSerialPacket = (TelvotecSerialPacket)serialPacket;
            this.ethernetSerialHeaderType = typeof(TelvotecEthernetHeader);
            Init(createQueueEvent);
        }

        public TelvotecEthernetSerialPacket(EthernetCommunications etherComms, int bufferSize)
            : base(etherComms, new TelvotecSerialPacket(null, bufferSize, false))       // Create an intialized EthernetSerialPacket by passing the bufferSize of the TelvotecSerialPacket
        {
            telvotecSerialPacket = (TelvotecSerialPacket)serialPacket;
            this.ethernetSerialHeaderType = typeof(TelvotecEthernetHeader);
            Init(false);
        }

        public TelvotecEthernetSerialPacket(EthernetCommunications etherComms, int bufferSize, bool createQueueEvent)
            : base(etherComms, new TelvotecSerialPacket(null, bufferSize, false))       // Create an intialized EthernetSerialPacket by passing the bufferSize of the TelvotecSerialPacket
        {
            telvotecSerialPacket = (TelvotecSerialPacket)serialPacket;
            this.ethernetSerialHeaderType = typeof(TelvotecEthernetHeader);
            Init(createQueueEvent);
        }

        private void Init(bool createQueueEvent)
        {
            // The guards keep the handler from being subscribed twice. Without the queue, the
            // overload that waits for a reply throws NullReferenceException.
            if (createQueueEvent && targetComms != null && queuePackets == null && rxEvent == null)
            {

                queuePackets = new Queue<ITelvotecPacket>();
                rxEvent = new AutoResetEvent(false);

                targetComms.PacketReceived += new TargetCommunications.PacketReceivedEventHandler(targetComms_PacketReceived);
            }

        }
        #endregion

        #region IDisposable

        public override void Dispose()
        {
            // Unsubscribing a fresh delegate works because delegates over the same method and
            // target compare equal.
            targetComms.PacketReceived -= new TargetCommunications.PacketReceivedEventHandler(targetComms_PacketReceived);
            if (telvotecSerialPacket != null)
            {
                telvotecSerialPacket.Dispose();
            }
            telvotecSerialPacket = null;
            queuePackets = null;
            rxEvent = null;
            base.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IPacket Members

        public override void BlockCopy(Array dst, int dstOffset)
        {
            Array serialPacket = this.ToByteArray(); ;
            Buffer.BlockCopy(serialPacket, 0, dst, dstOffset, serialPacket.Length);
        }

        /// <summary>
        /// Returns a byte[] representation of the current ethernet serial packet
        /// 
        /// The ethernet serial packet byte[] is made up of the serial packet with the
        /// ethernet serial header prepended
        /// </summary>
        /// <returns></returns>
        public override Array ToByteArray()
        {
            // Wire format: marshalled Ethernet header followed by the serial packet bytes.
            Array serialPacket = this.serialPacket.ToByteArray();

            TelvotecEthernetHeader ethSerialHdr = new TelvotecEthernetHeader(etherComms.DstMacAddr, TelvotecEthernetHeader.Commands.SerialPacket);

            byte[] ethSerialHdrData = DivMarshal.ToByteArray(ethSerialHdr);

            // Grows the header array, keeping the header bytes, so the serial bytes can follow
            // them.
            Packet.Packet.ArrayResize<byte>(ref ethSerialHdrData, ethSerialHdrData.Length + serialPacket.Length);

            // The copy offset is the marshalled header size, e.g. 12, which equals the header
            // array length before the resize.
            serialPacket.CopyTo(ethSerialHdrData, Marshal.SizeOf(typeof(TelvotecEthernetHeader)));

            return ethSerialHdrData;
        }

        private void targetComms_PacketReceived(TargetCommunications targetComms, IPacket packet)
        {
            // Only packets implementing ITelvotecPacket are queued, but the event is always set so
            // a waiter wakes on any receive.
            if (packet != null && packet.GetType().GetInterface(typeof(ITelvotecPacket).Name) != null)
            {
                lock (queueLock)
                {
                    queuePackets.Enqueue((ITelvotecPacket)packet);
                }
            }
            rxEvent.Set();
        }

        private bool TryDequeuePacket(out ITelvotecPacket packet)
        {
            lock (queueLock)
            {
                if (queuePackets.Count > 0)
                {
                    packet = queuePackets.Dequeue();
                    return true;
                }
            }
            packet = null;
            return false;
        }

        #endregion

        #region Functions


        /// <summary>
        /// Sets up a packet and transmits it to the remote target
        /// </summary>
        /// <param name="packetType"></param>
        /// <param name="args">Packet contents</param>
        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout, params object[] args)
        {
            // Fills the inner serial packet, which is what goes on the wire.
            this.telvotecSerialPacket.CreatePacket(packetType, args);

            TargetCommunications.enumPacketError error;
            if ((error = TransmitPacket(transmitOptions, rxTimeout)) != TargetCommunications.enumPacketError.NoError)
            {
                return error;
            }
            return TargetCommunications.enumPacketError.NoError;
        }

        /// <summary>
        /// Sets up a packet and transmits it to the remote target
        /// </summary>
        /// <param name="packetType"></param>
        /// <param name="rxPacket"></param>
        /// <param name="args">Packet contents</param>
        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args)
        {
            rxPacket = null;

            // Earlier packets are dropped so that only replies to this request are matched.
            lock (queueLock)
            {
                queuePackets.Clear();
            }
            rxEvent.Reset();    // Cause the next WaitOne to sleep until another packet is received

            TargetCommunications.enumPacketError error;
            if ((error = CreateTransmitPacket(packetType, transmitOptions, rxTimeout, args)) != TargetCommunications.enumPacketError.NoError)
            {
                return error;
            }
 
            /// This bit is critical. The targetComms.NumRetries * targetComms.LastRxTimeout calc
            /// assumes the first rx is timed at the same rate as the TxPacket sent out. This is true
            /// for all communications except for Ethernet. The TargetCommunications doesn't know
            /// about which protocol is being used. The TxPacket sent by this routine can
            /// cause a command timeout, or a command response timeout. For example, 
            /// when communicating via ethernet, here's the timeout sequence:
            ///   1) Send the packet and setup the timeout (multiply by NumRetries)
            ///      The TargetCommunications class will know the ethernet timeout calc
            ///   2) BUT - The rx event timeout is trigged by the same timeout, and waits
            ///      forever. Add a 500ms fudge factor to combat this. This fudge factor
            ///      is used to ensure that we're not waiting for the target to respond
            ///      to a rx->tx (command) response.
            int rxWaitEnd = Environment.TickCount + etherComms.LastRxTimeout * etherComms.NumRetries + 500;
            int rxWaitLeft;
            while ((rxWaitLeft = rxWaitEnd - Environment.TickCount) > 0 && rxEvent.WaitOne(rxWaitLeft, false))
            {
                // Drains everything queued; unrelated packets such as events are skipped and lost.
                ITelvotecPacket packet;
                while (TryDequeuePacket(out packet))
                {

                    /// <summary>
                    /// Single packet - Only send one command, waiting for a response
                    /// Here's the important part -> More than one packet might be
                    /// in the 'pipe' such as keystroke, events OR events AND the
                    /// original request, whatnot. The last packet sent is the
                    /// important one, and waits until it is found. We don't know
                    /// how many packets may have been received until it gets here.
                    /// </summary>
                    if (packet.PacketError == TargetCommunications.enumPacketError.NoError ||
                        packet.PacketError == TargetCommunications.enumPacketError.Nack)
                    {
                        // A Nack of any type ends the wait and is handed back to the caller.
                        if (packet.PacketType == (int)TelvotecCommonPacket.enumTelvotecCommonPacketType.Nack)
                        {
                            rxPacket = packet;
                            return TargetCommunications.enumPacketError.Nack;
                        }
                        else if (packet.PacketType == packetType ||
                            packet.PacketType == (int)TelvotecCommonPacket.enumTelvotecCommonPacketType.Ack)
                        {
                            // The reply counts if it echoes the request type or is an Ack.
                            rxPacket = packet;
                            return packet.PacketError;
                        }
                        // Else, we received a packet, but it was not the packet we were looking for
                    }
                    else if (packet.PacketError == TargetCommunications.enumPacketError.InvalidChecksum)
                    {
                        // A corrupted frame ends the wait at once, with no rxPacket.
                        return packet.PacketError;
                    }
                }
            }

            // If we're here, it's because we never received a response. 
            // As a workaround for the "two packets received" issue, it's possible that
            // we incorrectly identified the wrong packet. In this case,
            // We clear the transmitted data and reset the rx state machine back to the
            // idle state. The next packet from the remote target hopefully
            // matches the correct ending.
            etherComms.AbortRx(null);

            this.packetError = TargetCommunications.enumPacketError.RxTimeout;
            return this.PacketError;
        }

        /// <summary>
        /// Transmits the packet via ethernet.
        /// </summary>
        /// <param name="transmitOptions"></param>
        /// <param name="rxTimeout"></param>
        /// <returns></returns>
        public override TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            // The checksum is worked out before any scrambling, over the plain packet.
            telvotecSerialPacket.PacketChecksum = telvotecSerialPacket.CalcChecksum();

            if (lEncryption == 29)
            {
                byte checksum = telvotecSerialPacket.PacketChecksum;
                // Walks backwards so each byte is moved two places up before it is overwritten,
                // XORed with the checksum; the buffer needs two spare bytes past the packet.
                for (int i = PacketLength - 2; i >= 1; i--)
                {
                    byte b = (byte)(buffer[i] ^ checksum);
                    buffer[i + 2] = b;
                }
                // Marks the packet as mode 29 and adds 2 to the length byte for the inserted
                // bytes.
                buffer[1] = 29;
                buffer[2] += 2;
                telvotecSerialPacket.PacketChecksum = checksum;
            }
            return base.TransmitPacket(transmitOptions, rxTimeout);
        }


        /// <summary>
        /// Receives ethernet data by stripping out the ethernet header and parsing the serial packet.
        /// </summary>
        /// <param name="data">Received data</param>
        /// <param name="offset">Offset into the received data</param>
        /// <param name="len">Length of the received data</param>
        /// <returns>The result of parsing the serial packet, or InvalidPacketType</returns>
        public override TargetCommunications.enumPacketError ReceiveData(byte[] data, int offset, int len)
        {
            // Frames shorter than the header, with a wrong id or with a non-serial command all
            // give InvalidPacketType.
            if (len >= System.Runtime.InteropServices.Marshal.SizeOf(typeof(TelvotecEthernetHeader)))
            {
                // The header is always read from index 0, whatever offset is passed.
                ethSerialHdr = (TelvotecEthernetHeader)DivMarshal.FromByteArray(data, 0, typeof(TelvotecEthernetHeader));
                if (ethSerialHdr.IsHeaderIdValid)
                {
                    TelvotecEthernetHeader.Commands ethCmd = (TelvotecEthernetHeader.Commands)ethSerialHdr.command;
                    if (ethCmd == TelvotecEthernetHeader.Commands.SerialPacket)
                    {
                        // Parse the serial packet next
                        return serialPacket.ReceiveData(data, Marshal.SizeOf(typeof(TelvotecEthernetHeader)), len - Marshal.SizeOf(typeof(TelvotecEthernetHeader)));
                    }
                }
            }
 
            return TargetCommunications.enumPacketError.InvalidPacketType;
        }

        #endregion

        #region Properties

        public override int PacketType
        {
            get
            {
                return serialPacket.PacketType;
            }
            set
            {
                serialPacket.PacketType = value;
            }
        }

        public override int PacketDataLength
        {
            get { return serialPacket.PacketDataLength; }
            set { serialPacket.PacketDataLength = value; }
        }

        public override byte[] PacketData
        {
            get { return serialPacket.PacketData; }
            set { serialPacket.PacketData = value; }
        }

        public override TargetCommunications.enumPacketError PacketError
        {
            get
            {
                // Errors from the outer layer take priority; the serial packet's error is shown
                // only when this layer reports none.
                if (base.PacketError == TargetCommunications.enumPacketError.NoError &&
                    telvotecSerialPacket != null)
                {
                    return telvotecSerialPacket.PacketError;
                }
                else
                {
                    return base.PacketError;
                }
            }
            set
            {
                base.PacketError = value;
            }
        }

        public override string PacketErrorDescription
        {
            get
            {
                if (base.PacketError == TargetCommunications.enumPacketError.NoError &&
                    telvotecSerialPacket != null)
                {
                    return telvotecSerialPacket.PacketErrorDescription;
                }
                else
                {
                    return base.PacketErrorDescription;
                }
            }
        }

        #endregion

    }
}

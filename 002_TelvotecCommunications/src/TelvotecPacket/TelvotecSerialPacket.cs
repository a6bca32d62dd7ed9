using System;
using System.Collections.Generic;
using System.Threading;
using Telvotec.Communications.Packet;
using Telvotec.Communications.Serial;
using Telvotec.Util;

namespace Telvotec.Communications.TelvotecPacket
{
    /// <summary>
    /// The Telvotec serial packet: SOH, type, data length, data, checksum. With encryption 29 the
    /// type, length and data are XORed with the checksum and moved two places up, behind type 29
    /// and a length two larger; the checksum ends the packet again.
    /// </summary>
    public class TelvotecSerialPacket : SerialPacket, ITelvotecPacket
    {
        public const byte SOH = 0x01;
        /// <summary>SOH, type, length, 255 data bytes, checksum, and 2 bytes for encryption.</summary>
        public const int MaxPacketLength = 4 + 255 + 2;

        public enum enumPacketPosition { SOH = 0, Type = 1, Length = 2, Data = 3 }

        public enum enumPacketType { Ack = 6, Nack = 7, EncryptXor = 29 }

        private Queue<ITelvotecPacket> queuePackets;
        private AutoResetEvent rxEvent;

        #region Class Constructors
        public TelvotecSerialPacket(SerialCommunications serialComms, bool createQueueEvent)
            : this(serialComms, MaxPacketLength, PacketDirection.Request, createQueueEvent)
        {
        }

        public TelvotecSerialPacket(SerialCommunications serialComms, PacketDirection packetDirection, bool createQueueEvent)
            : this(serialComms, MaxPacketLength, packetDirection, createQueueEvent)
        {
        }

        public TelvotecSerialPacket(SerialCommunications serialComms, int bufferSize, bool createQueueEvent)
            : this(serialComms, bufferSize, PacketDirection.Request, createQueueEvent)
        {
        }

        /// <summary>
        /// The receive side: the transport creates one of these for each reply.
        /// </summary>
        public TelvotecSerialPacket(SerialCommunications serialComms, int bufferSize)
            : this(serialComms, bufferSize, PacketDirection.Response, false)
        {
        }

        public TelvotecSerialPacket(SerialCommunications serialComms, int bufferSize, PacketDirection packetDirection, bool createQueueEvent)
            : base(serialComms, Math.Max(bufferSize, 6), packetDirection)
        {
            if (createQueueEvent && serialComms != null)
            {
                queuePackets = new Queue<ITelvotecPacket>();
                rxEvent = new AutoResetEvent(false);
                serialComms.PacketReceived += targetComms_PacketReceived;
            }
        }
        #endregion

        public override void Dispose()
        {
            if (targetComms != null && queuePackets != null)
                targetComms.PacketReceived -= targetComms_PacketReceived;
            queuePackets = null;
            rxEvent = null;
            base.Dispose();
        }

        private void targetComms_PacketReceived(TargetCommunications targetComms, IPacket packet)
        {
            ITelvotecPacket telvotecPacket = packet as ITelvotecPacket;
            if (telvotecPacket != null)
                lock (queuePackets)
                    queuePackets.Enqueue(telvotecPacket);
            rxEvent.Set();
        }

        #region Properties
        public override int PacketType
        {
            get { return buffer[(int)enumPacketPosition.Type]; }
            set { buffer[(int)enumPacketPosition.Type] = (byte)value; }
        }

        public override int PacketDataLength
        {
            get { return buffer[(int)enumPacketPosition.Length]; }
            set { buffer[(int)enumPacketPosition.Length] = (byte)value; }
        }

        /// <summary>SOH, type, length, data and checksum.</summary>
        public override int PacketLength
        {
            get { return PacketDataLength + 4; }
        }

        /// <summary>
        /// A copy of the PacketDataLength data bytes; setting copies the bytes into the packet.
        /// </summary>
        public override byte[] PacketData
        {
            get
            {
                byte[] data = new byte[PacketDataLength];
                Buffer.BlockCopy(buffer, (int)enumPacketPosition.Data, data, 0, data.Length);
                return data;
            }
            set
            {
                Buffer.BlockCopy(value, 0, buffer, (int)enumPacketPosition.Data, value.Length);
            }
        }

        public byte PacketChecksum
        {
            get { return buffer[PacketLength - 1]; }
            set { buffer[PacketLength - 1] = value; }
        }
        #endregion

        /// <summary>
        /// 0xFF XOR the negated byte sum of SOH, type, length and data.
        /// </summary>
        public byte CalcChecksum()
        {
            byte checksum = 0;
            for (int i = 0; i < PacketLength - 1; i++)
                checksum -= buffer[i];
            return (byte)(checksum ^ 0xFF);
        }

        /// <summary>
        /// Sets SOH, type and data. Strings go as ASCII, byte arrays as they are, nested object
        /// arrays in order, enums as their underlying value, and other values as their marshalled
        /// bytes (so a UInt32 is 4 bytes, little-endian).
        /// </summary>
        /// <returns>The packet length.</returns>
        public int CreatePacket(byte packetType, params object[] args)
        {
            List<byte> data = new List<byte>();
            AddData(data, args);
            if (data.Count > 255 || data.Count + 4 > buffer.Length)
                throw new ArgumentException("Packet data too long");
            buffer[(int)enumPacketPosition.SOH] = SOH;
            PacketType = packetType;
            PacketDataLength = data.Count;
            PacketData = data.ToArray();
            return PacketLength;
        }

        private static void AddData(List<byte> data, object[] args)
        {
            if (args == null)
                return;
            foreach (object arg in args)
            {
                if (arg == null)
                    continue;
                if (arg is string)
                    data.AddRange(System.Text.Encoding.ASCII.GetBytes((string)arg));
                else if (arg is byte[])
                    data.AddRange((byte[])arg);
                else if (arg is object[])
                    AddData(data, (object[])arg);
                else if (arg is Enum)
                    data.AddRange(DivMarshal.ToByteArray(Convert.ChangeType(arg, Enum.GetUnderlyingType(arg.GetType()))));
                else
                    data.AddRange(DivMarshal.ToByteArray(arg));
            }
        }

        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout, params object[] args)
        {
            CreatePacket(packetType, args);
            return TransmitPacket(transmitOptions, rxTimeout);
        }

        /// <summary>
        /// Sends the packet and waits for the reply: a packet of the same type, an Ack, or a Nack
        /// (returned as Nack). A reply with a bad checksum ends the wait with InvalidChecksum;
        /// none within the retries gives RxTimeout.
        /// </summary>
        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args)
        {
            rxPacket = null;
            lock (queuePackets)
                queuePackets.Clear();
            rxEvent.Reset();

            TargetCommunications.enumPacketError error = CreateTransmitPacket(packetType, transmitOptions, rxTimeout, args);
            if (error != TargetCommunications.enumPacketError.NoError)
                return error;

            int endTick = Environment.TickCount + serialComms.LastRxTimeout * (serialComms.NumRetries + 1) + 500;
            while (rxEvent.WaitOne(Math.Max(0, endTick - Environment.TickCount), false))
            {
                while (true)
                {
                    ITelvotecPacket packet;
                    lock (queuePackets)
                    {
                        if (queuePackets.Count == 0)
                            break;
                        packet = queuePackets.Dequeue();
                    }
                    if (packet.PacketError == TargetCommunications.enumPacketError.NoError ||
                        packet.PacketError == TargetCommunications.enumPacketError.Nack)
                    {
                        if (packet.PacketType == (int)enumPacketType.Nack)
                        {
                            rxPacket = packet;
                            return TargetCommunications.enumPacketError.Nack;
                        }
                        if (packet.PacketType == packetType || packet.PacketType == (int)enumPacketType.Ack)
                        {
                            rxPacket = packet;
                            return packet.PacketError;
                        }
                    }
                    else if (packet.PacketError == TargetCommunications.enumPacketError.InvalidChecksum ||
                        packet.PacketError == TargetCommunications.enumPacketError.RxTimeout)
                    {
                        return packetError = packet.PacketError;
                    }
                }
            }
            serialComms.AbortRx(null);
            return packetError = TargetCommunications.enumPacketError.RxTimeout;
        }

        public override TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            byte checksum = PacketChecksum = CalcChecksum();
            if (lEncryption == (int)enumPacketType.EncryptXor)
            {
                for (int i = PacketLength - 2; i >= (int)enumPacketPosition.Type; i--)
                    buffer[i + 2] = (byte)(buffer[i] ^ checksum);
                buffer[(int)enumPacketPosition.Type] = (byte)enumPacketType.EncryptXor;
                buffer[(int)enumPacketPosition.Length] += 2;
                PacketChecksum = checksum;
            }
            return base.TransmitPacket(transmitOptions, rxTimeout);
        }

        /// <summary>
        /// Adds a received byte. Bytes before an SOH are skipped; a pause longer than
        /// ByteTimeoutMs starts the packet again.
        /// </summary>
        /// <returns>Busy until the packet is complete; then NoError (Nack packets included) or
        /// InvalidChecksum, or RxPacketErr when the packet does not fit the buffer.</returns>
        public override TargetCommunications.enumPacketError ReceiveData(byte data, int tickCount)
        {
            if (byteTimeoutMs > 0 && tickCount - lastTickCount > byteTimeoutMs)
                rxBufferIdx = 0;
            lastTickCount = tickCount;

            if (rxBufferIdx == (int)enumPacketPosition.SOH && data != SOH)
                return TargetCommunications.enumPacketError.Busy;

            buffer[rxBufferIdx++] = data;
            if (rxBufferIdx <= (int)enumPacketPosition.Length)
                return TargetCommunications.enumPacketError.Busy;
            if (PacketLength > buffer.Length)
            {
                rxBufferIdx = 0;
                return packetError = TargetCommunications.enumPacketError.RxPacketErr;
            }
            if (rxBufferIdx < PacketLength)
                return TargetCommunications.enumPacketError.Busy;
            rxBufferIdx = 0;
            return ProcessPacket();
        }

        private TargetCommunications.enumPacketError ProcessPacket()
        {
            if (PacketType == (int)enumPacketType.EncryptXor)
            {
                byte checksum = PacketChecksum;
                int len = PacketDataLength;
                for (int i = 0; i < len; i++)
                    buffer[(int)enumPacketPosition.Type + i] = (byte)(buffer[(int)enumPacketPosition.Type + i + 2] ^ checksum);
                PacketChecksum = checksum;
            }

            if (CalcChecksum() != PacketChecksum)
                return packetError = TargetCommunications.enumPacketError.InvalidChecksum;

            packetError = TargetCommunications.enumPacketError.NoError;
            if (PacketType == (int)enumPacketType.Nack)
            {
                packetError = TargetCommunications.enumPacketError.Nack;
                if (PacketDataLength > 0)
                    packetLastNack = buffer[(int)enumPacketPosition.Data];
            }
            return TargetCommunications.enumPacketError.NoError;
        }
    }
}

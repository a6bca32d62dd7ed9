/*
 * Builds, sends and parses radio API frames that wrap an inner packet: a 7-byte API header (start
 * byte, length, reserved byte, retry/RSSI byte, 3-byte MAC) followed by SOH, type, length, data
 * and checksum. A Request instance builds a frame with CreatePacket, TransmitPacket adds the
 * checksum and optional XOR scrambling, and CreateTransmitPacket waits first for a
 * SendDataComplete notice and then for replies that targetComms_PacketReceived queues and signals.
 * Incoming bytes go through ReceiveData, which assembles full frames or short notices and hands
 * frames to ProcessPacket for MAC filtering, unscrambling, checksum checking and RSSI capture. The
 * last RSSI lives in one static field, so every instance reads and resets the same value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telvotec.Communications.Packet;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Communications.Serial;
using Telvotec.Util;
using Telvotec.Communications.Wireless;
using System.IO.Ports;
using System.Threading;

namespace Telvotec.Communications.Wireless
{
    public sealed class TelvotecAerocommApiPacket : SerialPacket, ITelvotecPacket, IAeroCommPacket
    {
        /// <summary>
        /// Attempts made by the reply-waiting CreateTransmitPacket; a transmit error ends the loop
        /// at once without using the remaining attempts.
        /// </summary>
        private const int numRetries = 5;
        /// <summary>
        /// Minimum SignalStrength percentage for accepting a reply; with the SignalStrength formula
        /// a raw RSSI byte of 178 passes (77/255*100 = 30.2) and 179 fails (29.8).
        /// </summary>
        private const byte rssiThreshold = 30;

        /// <summary>
        /// Byte offsets in buffer: 0 to 6 are the API header, with 4 to 6 holding the MAC, and the
        /// inner packet starts at 7; the checksum has no fixed slot and sits at Data plus the data
        /// length.
        /// </summary>
        public new enum enumPacketPosition
        {
            ApiSOH = 0,
            ApiLength = 1,
            ApiReserved = 2,
            ApiRetryRssi = 3,
            ApiSrcDestMac = 4,
            SOH = 7,
            Type = 8,
            Length = 9,
            Data = 10,
        }

        /// <summary>
        /// Type codes handled here; EncryptXor marks a scrambled inner packet, and Ack and Nack are
        /// accepted as replies even when they differ from the type sent.
        /// </summary>
        public new enum enumPacketType
        {
            Ack = 6,
            Nack = 7,
            EncryptXor = 29,
        }
        public const byte SOH = 0x01;
        public const byte ApiSOH = 0x81;
        /// <summary>
        /// First byte of a 4-byte notice that ReceiveData turns into a signal on
        /// rxEventSendDataComplete rather than a packet.
        /// </summary>
        public const byte SendDataCompleteSOH = 0x82;

        /// <summary>
        /// Replies delivered by targetComms_PacketReceived; created only by Init on a Request
        /// packet with createQueueEvent set.
        /// </summary>
        private Queue<ITelvotecPacket> queuePackets;
        private AutoResetEvent rxEvent;
        /// <summary>
        /// Set by ReceiveData when a SendDataComplete notice arrives; may be borrowed from another
        /// instance, in which case ownsSendDataComplete stays false and Deinit does not close it.
        /// </summary>
        private AutoResetEvent rxEventSendDataComplete;
        private bool ownsSendDataComplete;
        /// <summary>
        /// MAC written into outgoing headers; Init sets it to FF FF FF, under which ProcessPacket
        /// accepts frames from any MAC.
        /// </summary>
        public byte[] dest;
        /// <summary>
        /// MAC bytes copied from each frame that passes the MAC check in ProcessPacket.
        /// </summary>
        public byte[] source;
        /// <summary>
        /// Raw RSSI byte of the last frame with a valid checksum, shared by all instances; 0xFF
        /// yields SignalStrength 0.
        /// </summary>
        private static byte server_rx_rssi;

        /// <summary>
        /// Constructors that take no createQueueEvent do not call Init, so Init must run before
        /// CreatePacket or ProcessPacket, both of which read dest.
        /// </summary>
        public TelvotecAerocommApiPacket(SerialCommunications targetComms)
            : base(targetComms)
        {

        }

        public TelvotecAerocommApiPacket(SerialCommunications targetComms, bool createQueueEvent)
            : base(targetComms)
        {
            Init(createQueueEvent);
        }

        public TelvotecAerocommApiPacket(SerialCommunications targetComms, Packet.Packet.PacketDirection packetDirection)
            : base(targetComms, packetDirection)
        {

        }

        public TelvotecAerocommApiPacket(SerialCommunications targetComms, int bufferSize)
            : base(targetComms, bufferSize)
        {
        }

        public TelvotecAerocommApiPacket(SerialCommunications targetComms, int bufferSize, bool createQueueEvent)
            : base(targetComms, bufferSize)
        {
            Init(createQueueEvent);
        }

        /// <summary>
        /// Switches the port to RTS/CTS hardware flow control.
        /// </summary>
        public void SetHandshake()
        {
            serialComms.serialPort.Handshake = Handshake.RequestToSend;
        }

        public bool GetCts()
        {
            return serialComms.serialPort.CtsHolding;
        }

        public void WriteBuffer(byte[] data)
        {
            serialComms.serialPort.WriteData(data, data.Length);
        }

        /// <summary>
        /// Resets the shared RSSI and sets dest to broadcast for any direction; the queue and
        /// events are set up only for Request packets, and each is created only while null, so a
        /// second call keeps the existing ones.
        /// </summary>
        public void Init(bool createQueueEvent)
        {
            server_rx_rssi = 0xFF;
            dest = new byte[] { 0xFF, 0xFF, 0xFF };
            source = new byte[3];

            if (packetDirection == PacketDirection.Request)
            {
                if (createQueueEvent && targetComms != null && queuePackets == null && rxEvent == null)
                {
                    queuePackets = new Queue<ITelvotecPacket>();
                    rxEvent = new AutoResetEvent(false);
                }

                if (targetComms != null && rxEventSendDataComplete == null)
                {
                    // If the comms' PacketClass is an instance of this class, its event is reused
                    // so the object that parses incoming bytes sets the same handle this one waits
                    // on; otherwise a new owned event is made, but only when createQueueEvent is
                    // set.
                    TelvotecAerocommApiPacket mainPacket = targetComms.PacketClass as TelvotecAerocommApiPacket;

                    if (mainPacket != null)
                    {
                        rxEventSendDataComplete = mainPacket.rxEventSendDataComplete;
                    }
                    else
                    {
                        if (createQueueEvent)
                        {
                            rxEventSendDataComplete = new AutoResetEvent(false);
                            ownsSendDataComplete = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes rxEvent and, only when owned, the SendDataComplete event; a borrowed one is just
        /// dropped so the instance that created it can keep using it.
        /// </summary>
        public void Deinit()
        {
            dest = null;
            source = null;
            queuePackets = null;

            if (rxEvent != null)
            {
                rxEvent.Close();
                rxEvent = null;
            }

            if (rxEventSendDataComplete != null)
            {
                if (ownsSendDataComplete)
                {
                    rxEventSendDataComplete.Close();
                    ownsSendDataComplete = false;
                }
                rxEventSendDataComplete = null;
            }
        }

        public override void Dispose()
        {
            Deinit();
            base.Dispose();
        }

        /// <summary>
        /// Appends the inner packet bytes, PacketLength - 7 of them from offset 7, which is SOH
        /// through checksum.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Format("TelvotecAerocommApiPacket: PktType: 0x{0:X2}, Len: {1} -> ", PacketType, PacketLength);
            for (int x = 0; x < PacketLength - 7; x++)
            {
                ret += string.Format("{0:X2} ", buffer[x + (int)enumPacketPosition.SOH]);
            }

            return ret;
        }

        #region packet_methods

        //Calculates checksum from byte 7 up to the checksum byte
        public byte CalcChecksum()
        {
            // Yields 0 instead of reading past the buffer when the length byte is too large.
            if (PacketDataLength > buffer.Length || PacketLength > buffer.Length)
                return 0;

            byte checkSum_tx = 0;

            // Covers SOH, type, length and data (data length + 3 bytes); subtracting each from 0
            // and inverting equals the byte sum minus 1, so SOH 0x01, type 0x06 and no data give 0
            // - 7 = 0xF9, and 0xF9 ^ 0xFF = 0x06.
            for (int i = 0; i < (PacketLength - 1 - 7); ++i)
            {
                checkSum_tx = (byte)(checkSum_tx - buffer[(int)enumPacketPosition.SOH + i]);
            }
            checkSum_tx = (byte)(checkSum_tx ^ 0xFF);

            return checkSum_tx;
        }

        public bool VerifyChecksum()
        {
            if (PacketDataLength > buffer.Length || PacketLength > buffer.Length)
                return false;

            // The stored checksum is the byte right after the data, at offset 10 + data length.
            return CalcChecksum() == buffer[(int)enumPacketPosition.Data + PacketDataLength];
        }



        /// <summary>
        /// Reads give 0 and writes are dropped when 10 + data length falls outside the buffer.
        /// </summary>
        public byte PacketChecksum
        {
            get
            {
                if ((int)enumPacketPosition.Data + PacketDataLength < buffer.Length)
                    return buffer[(int)enumPacketPosition.Data + PacketDataLength];
                else
                    return (byte)0;
            }

            set
            {
                if ((int)enumPacketPosition.Data + PacketDataLength < buffer.Length)
                    buffer[(int)enumPacketPosition.Data + PacketDataLength] = value;
            }
        }
        #endregion

        /// <summary>
        /// Enqueues before signalling so a woken waiter finds the packet; a null packet still sets
        /// rxEvent, waking the waiter with nothing new queued.
        /// </summary>
        public void targetComms_PacketReceived(TargetCommunications targetComms, IPacket packet)
        {
            if (packet != null)
                queuePackets.Enqueue((ITelvotecPacket)packet);

            rxEvent.Set();
        }

        /// <summary>
        /// Writes the fixed API start byte, 10 in the retry/RSSI byte and the dest MAC, then the
        /// inner SOH and type; the checksum is left for TransmitPacket.
        /// </summary>
        public int CreatePacket(byte packetType, params object[] args)
        {
            this.buffer[(int)enumPacketPosition.ApiSOH] = ApiSOH;
            this.buffer[(int)enumPacketPosition.ApiRetryRssi] = 10;
            this.buffer[(int)enumPacketPosition.ApiReserved] = 0;
            this.buffer[(int)enumPacketPosition.ApiSrcDestMac] = dest[0];
            this.buffer[(int)enumPacketPosition.ApiSrcDestMac + 1] = dest[1];
            this.buffer[(int)enumPacketPosition.ApiSrcDestMac + 2] = dest[2];

            PacketSOH = SOH;
            PacketType = packetType;

            // Args are appended in order: a string as ASCII plus a 0 terminator, a byte[]
            // unchanged, anything else as DivMarshal.ToByteArray returns it.
            if (args != null && args.Length > 0)
            {
                byte[] packetData = new byte[0];
                byte[] ret = null;
                int pos = 0;
                for (int x = 0; x < args.Length; x++)
                {
                    if (args[x].GetType() == typeof(string))
                    {
                        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                        ret = enc.GetBytes((string)args[x]);
                        ArrayResize(ref packetData, packetData.Length + ret.Length + 1);
                        ret.CopyTo(packetData, pos);
                        packetData[packetData.Length - 1] = 0;
                        pos = packetData.Length;
                        // Clearing ret keeps the shared append below from adding these bytes a
                        // second time.
                        ret = null;
                    }
                    else if (args[x].GetType() == typeof(byte[]))
                    {
                        ret = (byte[])args[x];
                        ArrayResize(ref packetData, packetData.Length + ret.Length);
                        ret.CopyTo(packetData, pos);
                        pos = packetData.Length;
                        ret = null;
                    }
                    else
                    {
                        ret = DivMarshal.ToByteArray(args[x]);
                    }

                    if (ret != null)
                    {
                        ArrayResize(ref packetData, packetData.Length + ret.Length);
                        ret.CopyTo(packetData, pos);
                        pos = packetData.Length;
                    }
                }

                // The PacketData setter only copies bytes, so the length byte is set next, and
                // ApiLength after it because PacketLength derives from it; "AB" gives 41 42 00,
                // data length 3, PacketLength 14, ApiLength 7.
                this.PacketData = packetData;
                PacketDataLength = packetData.Length;
                this.buffer[(int)enumPacketPosition.ApiLength] = (byte)(PacketLength - 7);
            }
            else
            {
                PacketDataLength = 0;
                this.buffer[(int)enumPacketPosition.ApiLength] = (byte)(PacketLength - 7);
            }

            return PacketLength;
        }

        /// <summary>
        /// Sends without waiting for a reply packet, only for the radio's SendDataComplete notice.
        /// </summary>
        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout, params object[] args)
        {
            // Clearing the queue and both events first stops replies or notices left from earlier
            // exchanges from satisfying this one.
            queuePackets.Clear();
            rxEvent.Reset();
            rxEventSendDataComplete.Reset();

            CreatePacket(packetType, args);
            TargetCommunications.enumPacketError err = TransmitPacket(transmitOptions, rxTimeout);

            if (err != TargetCommunications.enumPacketError.NoError)
            {
                return err;
            }

            // Missing the notice within 10 s is only logged; NoError is still returned.
            if (rxEventSendDataComplete.WaitOne(10000, false) == false)
            {
                Console.WriteLine("ERROR: Didn't receive SendDataComplete");
            }

            return TargetCommunications.enumPacketError.NoError;
        }

        //This method will retry the transmit and wait for a response from the remote end
        public TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args)
        {
            rxPacket = null;
            // Each attempt resends the whole packet and waits for replies; any continue below
            // moves to the next attempt.
            for (int x = 0; x < numRetries; x++)
            {
                // Resetting the shared RSSI to 255 makes SignalStrength 0 until ProcessPacket
                // accepts a new frame, so a stale reading cannot pass the threshold.
                server_rx_rssi = 255;
                TargetCommunications.enumPacketError err = CreateTransmitPacket(packetType, transmitOptions, rxTimeout, args);

                // A send failure returns at once with no further attempts.
                if (err != TargetCommunications.enumPacketError.NoError)
                {
                    //Upper layer timed out
                    return err;
                }



                // Waits the comms layer's timeout times its retry count plus 500 ms; if nothing is
                // signalled the next attempt starts.
                if (rxEvent.WaitOne((serialComms.LastRxTimeout * serialComms.NumRetries) + 500, false) == true)
                {
                    // With exactly one queued reply any packet type is accepted, unless it timed
                    // out or the signal is too weak.
                    if (queuePackets.Count == 1)
                    {
                        rxPacket = queuePackets.Dequeue();

                        if (rxPacket.PacketError == TargetCommunications.enumPacketError.RxTimeout)
                        {
                            Console.WriteLine("#ApiPacket, PktErr: {0}, PktType: {1}", rxPacket.PacketError, packetType);
                            continue;
                        }

                        // SignalStrength reads the static RSSI of the last valid frame any
                        // instance processed, not a value held in rxPacket.
                        if (this.SignalStrength < rssiThreshold)
                        {
                            Console.WriteLine("RSSI TO LOW");
                            continue;
                        }

                        packetError = rxPacket.PacketError;
                        return rxPacket.PacketError;
                    }

                    // With several replies, timeouts and low-RSSI cases are skipped; the first
                    // reply with the sent type wins, else the first Ack or Nack whose error is
                    // NoError or Nack; others are discarded, and an empty queue leads to the next
                    // attempt.
                    while (queuePackets.Count > 0)
                    {
                        ITelvotecPacket tempPacket = queuePackets.Dequeue();

                        if (tempPacket.PacketError == TargetCommunications.enumPacketError.RxTimeout)
                        {
                            Console.WriteLine("#ApiPacket, PktErr: {0}, PktType: {1}", tempPacket.PacketError, packetType);
                            continue;
                        }

                        if (this.SignalStrength < rssiThreshold)
                        {
                            Console.WriteLine("RSSI TO LOW");
                            continue;
                        }

                        if (tempPacket.PacketType == packetType)
                        {
                            rxPacket = tempPacket;
                            packetError = rxPacket.PacketError;
                            return tempPacket.PacketError;
                        }
                        else if (tempPacket.PacketError == TargetCommunications.enumPacketError.NoError ||
                            tempPacket.PacketError == TargetCommunications.enumPacketError.Nack)
                        {
                            if (tempPacket.PacketType == (byte)enumPacketType.Ack ||
                                tempPacket.PacketType == (byte)enumPacketType.Nack)
                            {
                                rxPacket = tempPacket;
                                packetError = rxPacket.PacketError;
                                return tempPacket.PacketError;
                            }
                        }
                    }
                }
            }

            //Abort any lingering rx operations
            this.serialComms.AbortRx(null);

            // After every attempt fails, sets the field to RxTimeout and returns the PacketError
            // property.
            packetError = TargetCommunications.enumPacketError.RxTimeout;
            return this.PacketError;
        }

        /// <summary>
        /// The checksum is computed over the plain bytes and always stored; scrambling happens only
        /// when lEncryption holds EncryptXor, which ProcessPacket turns on after receiving a
        /// scrambled frame.
        /// </summary>
        public override TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            PacketChecksum = CalcChecksum();

            if (lEncryption == (int)enumPacketType.EncryptXor)
            {
                byte checksum = PacketChecksum;
                // Shifts type, length and data two bytes up, XORed with the checksum, walking
                // downward so no byte is overwritten before it is read; type 6 with no data puts
                // 6^c at 10 and 0^c at 11.
                for (int x = this.PacketLength - 2; x >= (int)enumPacketPosition.Type; x--)
                {
                    byte temp = (byte)(buffer[x] ^ checksum);
                    buffer[x + 2] = temp;
                }

                // Offset 9 still holds the plain data length, so adding 2 makes the scrambled
                // type, length and data the new data; the checksum is then written unscrambled
                // after it, at 12 + original data length.
                buffer[(int)enumPacketPosition.Type] = (byte)enumPacketType.EncryptXor;
                buffer[(int)enumPacketPosition.Length] += (byte)2;
                PacketChecksum = checksum;
            }


            return base.TransmitPacket(transmitOptions, rxTimeout); ;
        }

        /// <summary>
        /// Assembles a frame one byte at a time at rxBufferIdx; Busy means more bytes are needed or
        /// the byte was dropped.
        /// </summary>
        public override TargetCommunications.enumPacketError ReceiveData(byte data, int tickCount)
        {
            // A gap longer than byteTimeoutMs since the previous byte restarts the frame at offset
            // 0; a value of 0 or less turns this off.
            if (byteTimeoutMs > 0)
            {
                if ((tickCount - lastTickCount) > byteTimeoutMs)
                {
                    rxBufferIdx = 0;
                }
            }
            lastTickCount = tickCount;

            // At offset 0 only a frame or notice start byte is kept, so stray bytes are skipped
            // until a frame begins.
            if (rxBufferIdx == (int)enumPacketPosition.ApiSOH && data != TelvotecAerocommApiPacket.ApiSOH && data != TelvotecAerocommApiPacket.SendDataCompleteSOH)
            {
                return TargetCommunications.enumPacketError.Busy;
            }

            // Bytes arriving once the index reaches the buffer end are dropped.
            if (rxBufferIdx < buffer.Length)
            {
                buffer[rxBufferIdx] = (byte)data;

                if (buffer[0] == ApiSOH)
                {
                    // The frame is complete once the checksum at offset length + 10 is stored; the
                    // length byte at 9 is in place by then, so data length 2 completes at offset
                    // 12.
                    if (rxBufferIdx >= (int)enumPacketPosition.Data &&
                        (rxBufferIdx == buffer[(int)enumPacketPosition.Length] + 3 + 7))
                    {
                        return ProcessPacket();
                    }

                    rxBufferIdx++;
                }
                else if (buffer[0] == TelvotecAerocommApiPacket.SendDataCompleteSOH)
                {
                    rxBufferIdx++;

                    // The notice is 4 bytes whose contents are not checked; it only sets the event
                    // before the index restarts.
                    if (rxBufferIdx == 4)
                    {
                        if (rxEventSendDataComplete != null)
                        {
                            rxEventSendDataComplete.Set();
                        }

                        rxBufferIdx = 0;
                    }
                }
            }

            return TargetCommunications.enumPacketError.Busy;
        }

        /// <summary>
        /// Takes a bare inner packet starting with SOH and copies it to offset 7, leaving the API
        /// header bytes as they were; len must fit between offset 7 and the buffer end, and data
        /// must hold offset + len bytes.
        /// </summary>
        public override TargetCommunications.enumPacketError ReceiveData(byte[] data, int offset, int len)
        {
            if (data[offset] == TelvotecAerocommApiPacket.SOH)
            {
                if (len < 0 || len > this.buffer.Length - (int)enumPacketPosition.SOH || offset + len > data.Length)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }

                Buffer.BlockCopy(data, offset, this.buffer, (int)enumPacketPosition.SOH, len);

                TargetCommunications.enumPacketError err = ProcessPacket();

                if (err != TargetCommunications.enumPacketError.NoError)
                    return err;

                return TargetCommunications.enumPacketError.NoError;
            }

            return TargetCommunications.enumPacketError.Busy;
        }

        /// <summary>
        /// Validates a packet already in buffer; a checksum match returns NoError even for a Nack,
        /// which is reported only through packetError.
        /// </summary>
        private TargetCommunications.enumPacketError ProcessPacket()
        {
            if (this.serialComms != null)
            {
                // Change(-1, -1) disables the comms' receive timer now that a frame has arrived.
                this.serialComms.rxTimer.Change(-1, -1);
            }
            if (buffer[(int)enumPacketPosition.SOH] != TelvotecAerocommApiPacket.SOH)
            {
                return TargetCommunications.enumPacketError.RxPacketErr;
            }

            byte[] srcDestMac = new byte[3];
            srcDestMac[0] = buffer[4];
            srcDestMac[1] = buffer[5];
            srcDestMac[2] = buffer[6];

            // Filtering applies only when none of the three dest bytes is 0xFF; a dest with any
            // 0xFF byte, including the default FF FF FF, accepts every MAC.
            if (dest[0] != 0xFF && dest[1] != 0xFF && dest[2] != 0xFF)
            {
                if (srcDestMac[0] != dest[0] || srcDestMac[1] != dest[1] || srcDestMac[2] != dest[2])
                {
                    //RX PACKET ERROR
                    //Src MAC different from dest MAC (This packet was not for us)
                    Console.WriteLine("RxPacketErr: Source MAC doesn't match destination MAC");
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }

            this.source[0] = srcDestMac[0];
            this.source[1] = srcDestMac[1];
            this.source[2] = srcDestMac[2];

            // Undoes the shift in TransmitPacket: the checksum is read at 10 + scrambled length,
            // bytes are XORed back down two places, and the restored plain length moves the
            // checksum slot, so the checksum is rewritten there before verification.
            if (buffer[(int)enumPacketPosition.Type] == (byte)TelvotecAerocommApiPacket.enumPacketType.EncryptXor)
            {
                if (PacketLength > buffer.Length)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }

                // Once a scrambled frame is seen, later TransmitPacket calls scramble too.
                if (this.lEncryption == 0)
                {
                    //Turn on encryption.
                    lEncryption = (int)TelvotecAerocommApiPacket.enumPacketType.EncryptXor;
                }

                byte checksum = PacketChecksum;
                int dataLength = PacketDataLength;
                for (int x = 0; x < dataLength; x++)
                {
                    buffer[(int)enumPacketPosition.Type + x] =
                        (byte)(buffer[(int)enumPacketPosition.Type + x + 2] ^ checksum);
                }
                PacketChecksum = checksum;
            }

            if (this.VerifyChecksum() == true)
            {
                // The retry/RSSI byte is taken as RSSI only from frames with a valid checksum.
                server_rx_rssi = buffer[(int)enumPacketPosition.ApiRetryRssi];
                unchecked
                {
                    // A single data byte in a Nack is kept in packetLastNack.
                    if (PacketType == (byte)enumPacketType.Nack)
                    {
                        packetError = TargetCommunications.enumPacketError.Nack;

                        if (PacketDataLength == 1)
                        {
                            packetLastNack = PacketData[0];
                        }
                    }
                    else
                    {
                        packetError = TargetCommunications.enumPacketError.NoError;
                    }
                }
                return TargetCommunications.enumPacketError.NoError;
            }

            return TargetCommunications.enumPacketError.InvalidChecksum;
        }


        public int PacketSOH
        {
            get
            {
                return (int)buffer[(int)enumPacketPosition.SOH];
            }
            set
            {
                buffer[(int)enumPacketPosition.SOH] = (byte)value;
            }
        }

        public override int PacketType
        {
            get
            {
                return (int)buffer[(int)enumPacketPosition.Type];
            }
            set
            {
                buffer[(int)enumPacketPosition.Type] = (byte)value;
            }
        }

        public byte server_rssi
        {
            get
            {
                return server_rx_rssi;
            }
        }

        /// <summary>
        /// Maps the raw byte linearly so 0xFF gives 0 and 0 gives 100; 127 gives 128/255*100 =
        /// 50.2, truncated to 50.
        /// </summary>
        public byte SignalStrength
        {
            get
            {
                return (byte)(((0xFF - server_rx_rssi) / 255f) * 100);
            }
        }

        /// <summary>
        /// The 7 header bytes plus SOH, type, length and checksum around the data; a data length of
        /// 3 gives 14.
        /// </summary>
        public override int PacketLength
        {
            get
            {
                return PacketDataLength + 4 + 7;
            }
        }

        public override int PacketDataLength
        {
            get
            {
                return (int)buffer[(int)enumPacketPosition.Length];
            }
            set
            {
                buffer[(int)enumPacketPosition.Length] = (byte)value;
            }
        }

        /// <summary>
        /// The getter returns null for an empty packet or a length byte that points past the
        /// buffer.
        /// </summary>
        public override byte[] PacketData
        {
            get
            {
                if (PacketDataLength > 0 && PacketDataLength <= buffer.Length && PacketLength <= buffer.Length)
                {
                    byte[] ret = new byte[PacketDataLength];

                    Buffer.BlockCopy(buffer, (int)enumPacketPosition.Data, ret, 0, ret.Length);

                    return ret;
                }

                return null;
            }
            // Copies to offset 10 without changing the length byte.
            set
            {
                Buffer.BlockCopy(value, 0, buffer, (int)enumPacketPosition.Data, value.Length);
            }
        }

        /// <summary>
        /// True only when both arrays have the same length and equal bytes at each index.
        /// </summary>
        public bool IsMacMatch(byte[] mac1, byte[] mac2)
        {
            if (mac1.Length != mac2.Length)
                return false;

            for (int x = 0; x < mac1.Length; x++)
            {
                if (mac1[x] != mac2[x])
                    return false;
            }

            return true;
        }
    }
}

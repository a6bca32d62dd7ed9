/*
 * Base for packets sent over a serial link. The Packet base constructor stores the comms object
 * and allocates the buffer. The private Init here then keeps a typed SerialCommunications
 * reference to the same object and zeroes the byte timeout. Serialising copies the first
 * PacketLength bytes of the buffer. Transmission follows the Ethernet path: it is refused while
 * the link is receiving, and otherwise handed to the comms object, with a transmitted notification
 * on success.
 */
using System;
using Telvotec.Communications.Util;
using Telvotec.Util;
using System.ComponentModel;
using Telvotec.Communications.Packet;

namespace Telvotec.Communications.Serial
{
    public abstract class SerialPacket : Packet.Packet
    {
        #region Properties and Members
        protected SerialCommunications serialComms;
        protected int byteTimeoutMs;
        protected int lastTickCount;

        /// <summary>
        /// DefaultValue only informs designers and serializers; the field itself starts at 0 from
        /// Init.
        /// </summary>
        [DefaultValue(10)]
        public int ByteTimeoutMs
        {
            get { return byteTimeoutMs; }
            set { byteTimeoutMs = value; }
        }
        #endregion

        #region Class Constructors
        protected SerialPacket(SerialCommunications targetComms)
            : base(targetComms)
        {
            Init(targetComms);
        }

        protected SerialPacket(SerialCommunications targetComms, Packet.Packet.PacketDirection packetDirection)
            : base(targetComms, packetDirection)
        {
            Init(targetComms);
        }


        protected SerialPacket(SerialCommunications targetComms, int bufferSize, Packet.Packet.PacketDirection packetDirection)
            : base(targetComms, bufferSize, packetDirection)
        {
            Init(targetComms);
        }

        protected SerialPacket(SerialCommunications targetComms, int bufferSize)
            : base(targetComms, bufferSize)
        {
            Init(targetComms);
        }

        #endregion

        /// <summary>
        /// This is a separate private overload from the virtual Packet.Init, and it runs after the
        /// base constructor has finished.
        /// </summary>
        private void Init(SerialCommunications targetComms)
        {
            this.serialComms = targetComms;
            byteTimeoutMs = 0;
        }



        public override void BlockCopy(Array dst, int dstOffset)
        {
            // PacketLength is computed by the subclass and must not exceed the buffer length, and
            // dst needs that many bytes free from dstOffset.
            Buffer.BlockCopy(buffer, 0, dst, dstOffset, PacketLength);
        }

        public override Array ToByteArray()
        {
            // A new array is allocated on every call.
            byte[] serialPacket = new byte[PacketLength];
            BlockCopy(serialPacket, 0);

            return serialPacket;
        }

        public override TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            if (serialComms.IsReceivingPacket)
            {
                packetError = TargetCommunications.enumPacketError.Busy;
                return TargetCommunications.enumPacketError.Busy;
            }

            if (serialComms.TransmitPacket(this, transmitOptions, rxTimeout) == TargetCommunications.enumPacketError.NoError)
            {
                serialComms.OnPacketTransmitted(serialComms, this);
                return TargetCommunications.enumPacketError.NoError;
            }

            return TargetCommunications.enumPacketError.TransmitError;
        }
    }
}

/*
 * Wraps a SerialPacket so it can be carried over Ethernet, sizing the Ethernet buffer to the
 * wrapped packet's buffer length. The constructor that takes no packet gives a zero-length buffer
 * and a null serialPacket.
 */
using Telvotec.Communications.Serial;
using Telvotec.Communications.Util;
using Telvotec.Util;
using System;

namespace Telvotec.Communications.Ethernet
{
    public abstract class EthernetSerialPacket : EthernetPacket
    {

        protected SerialPacket serialPacket;

        /// <summary>
        /// Not set here; the Telvotec subclass sets it to TelvotecEthernetHeader.
        /// </summary>
        protected Type ethernetSerialHeaderType;

        #region Class Constructors

        protected EthernetSerialPacket(EthernetCommunications targetComms)
            : base(targetComms, 0)
        {
            this.serialPacket = null;
        }

        protected EthernetSerialPacket(EthernetCommunications targetComms, SerialPacket serialPacket)
            : base(targetComms, serialPacket.PacketBufferLength)
        {
            this.serialPacket = serialPacket;
        }

        protected EthernetSerialPacket(EthernetCommunications targetComms, SerialPacket serialPacket, PacketDirection packetDirection)
            : base(targetComms, serialPacket.PacketBufferLength, packetDirection)
        {
            this.serialPacket = serialPacket;
        }
        #endregion

    }
}

/*
 * Base for packets sent over Ethernet. Each constructor forwards to the Packet base, which stores
 * the comms object and allocates the buffer (100 bytes when no size is given), then keeps a typed
 * EthernetCommunications reference to that object. Transmission is refused while the comms object
 * is receiving; otherwise the packet is handed to the comms object, and a transmitted notification
 * is raised only on success.
 */
using Telvotec.Communications.Util;
using Telvotec.Util;

namespace Telvotec.Communications.Ethernet
{
    public abstract class EthernetPacket : Packet.Packet
    {

        protected EthernetCommunications etherComms;

        #region Class Constructors
        protected EthernetPacket(TargetCommunications targetComms)
            : base(targetComms)
        {
            // The cast throws InvalidCastException unless targetComms is an
            // EthernetCommunications, so only Ethernet comms objects can build these packets.
            etherComms = (EthernetCommunications)targetComms;
        }

        protected EthernetPacket(TargetCommunications targetComms, PacketDirection packetDirection)
            : base(targetComms, packetDirection)
        {
            etherComms = (EthernetCommunications)targetComms;
        }

        protected EthernetPacket(TargetCommunications targetComms, int bufferSize)
            : base(targetComms, bufferSize)
        {
            etherComms = (EthernetCommunications)targetComms;
        }

        protected EthernetPacket(TargetCommunications targetComms, int bufferSize, PacketDirection packetDirection)
            : base(targetComms, bufferSize, packetDirection)
        {
            etherComms = (EthernetCommunications)targetComms;
        }

        #endregion

        public override TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            if (targetComms.IsReceivingPacket)
            {
                // Busy is also stored so that PacketError reports it afterwards.
                packetError = TargetCommunications.enumPacketError.Busy;
                return TargetCommunications.enumPacketError.Busy;
            }

            if (targetComms.TransmitPacket(this, transmitOptions, rxTimeout) == TargetCommunications.enumPacketError.NoError)
            {
                targetComms.OnPacketTransmitted(targetComms, this);
                return TargetCommunications.enumPacketError.NoError;
            }

            // Any result other than NoError from the comms object is reported as TransmitError,
            // and packetError is not changed on this path.
            return TargetCommunications.enumPacketError.TransmitError;
        }


    }
}

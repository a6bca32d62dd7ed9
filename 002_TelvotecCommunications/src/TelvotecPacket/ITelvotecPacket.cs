using Telvotec.Communications.Packet;

namespace Telvotec.Communications.TelvotecPacket
{
    /// <summary>
    /// A Telvotec packet (SOH, type, length, data, checksum) on any transport, that sends a
    /// request and can wait for its reply.
    /// </summary>
    public interface ITelvotecPacket : IPacket
    {
        TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout, params object[] args);

        TargetCommunications.enumPacketError CreateTransmitPacket(byte packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args);
    }
}

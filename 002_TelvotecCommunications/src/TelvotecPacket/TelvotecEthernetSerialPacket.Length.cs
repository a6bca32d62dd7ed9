using System.Runtime.InteropServices;

namespace Telvotec.Communications.TelvotecPacket
{
    public partial class TelvotecEthernetSerialPacket
    {
        /// <summary>
        /// Ethernet header plus the serial packet it carries.
        /// </summary>
        public override int PacketLength
        {
            get { return Marshal.SizeOf(typeof(TelvotecEthernetHeader)) + serialPacket.PacketLength; }
        }

        /// <summary>
        /// The nack code of the serial packet carried.
        /// </summary>
        public override int PacketLastNack
        {
            get { return serialPacket.PacketLastNack; }
        }
    }
}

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
    }
}

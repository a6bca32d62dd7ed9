namespace Telvotec.Communications.Packet
{
    public abstract partial class Packet
    {
        /// <summary>
        /// Adds one received byte. Packets that are only received whole (Ethernet) do not take
        /// single bytes.
        /// </summary>
        /// <returns>Busy while the packet is incomplete, else the result of the receive.</returns>
        public virtual TargetCommunications.enumPacketError ReceiveData(byte data, int tickCount)
        {
            return TargetCommunications.enumPacketError.InvalidPacketType;
        }

        /// <summary>
        /// Adds received bytes one at a time until the packet is complete.
        /// </summary>
        public virtual TargetCommunications.enumPacketError ReceiveData(byte[] data, int offset, int len)
        {
            TargetCommunications.enumPacketError error = TargetCommunications.enumPacketError.Busy;
            int tickCount = System.Environment.TickCount;
            for (int i = 0; i < len && error == TargetCommunications.enumPacketError.Busy; i++)
                error = ReceiveData(data[offset + i], tickCount);
            return error;
        }
    }
}

namespace Telvotec.Communications.Packet
{
    /// <summary>
    /// Interface for Packet
    /// Use as needed. Alternative Packet like formats
    /// implement this.
    /// Could be used to create Byte, or other CLS Compliant
    /// collections if desired for transmits or responses
    /// </summary>
    /// <remarks>
    /// Recommendation: Use an ArrayList or Generic List for storing Packet objects.
    /// Use ListDictionary to store IPacket responses to each Packet
    /// transmitted
    /// </remarks>
    public interface IPacket : System.IDisposable
    {
       #region Properties

        /// <summary>
        /// Length of Buffer allocated in the Packet object
        /// This does not mean it has been filled with anything
        /// just that this is how much has been allocated.
        /// </summary>
        /// <remarks>
        /// Allows for variable length packets up to MaxPacketLength bytes,
        /// not 65535 bytes as one might expect
        /// </remarks>
        int PacketBufferLength { get; }

        /// <summary>
        /// Device specific PacketType as specified
        /// in the Device Firmware.
        /// </summary>
        int PacketType { get; set; }
        /// <summary>
        /// Access to the data length field  or 0 if not set.
        /// This specified how much data should follow.
        /// Subtract 5 bytes from this number returned.
        /// </summary>
        int PacketLength { get; }
        /// <summary>
        /// Length of Data indicated in the packet.  Use this to verify all response Packet
        /// Data is correctly received.
        /// </summary>
        int PacketDataLength { get; set; }
        /// <summary>
        /// A byte array of data. it's length is the PacketLength -
        /// Overhead (This does not include length of Data in Data field)
        /// </summary>
        /// <remarks>
        /// This is byte array is not padded / filled with null characters
        /// to make up for the declared Data Length.  Make sure you allocate
        /// the byte array large enough.
        /// </remarks>
        byte[] PacketData { get; set; }
        /// <summary>
        /// Most recent nack sent by this packet. Cleared on ack.
        /// </summary>
        int PacketLastNack { get; }

        /// <summary>
        /// PacketError is used by a reeceive operation to indicate the result of the receive operation
        /// Use TransmitResult for the tranmit operation.
        /// </summary>
        TargetCommunications.enumPacketError PacketError { get; set; }
        /// <summary>
        /// A description of the packet error or the last packet error.
        /// </summary>
        string PacketErrorDescription { get; }
       #endregion
       #region Methods

       /// <summary>
       /// Initializes the Packet Class
       /// </summary>
       /// <param name="targetComms">TargetCommunications object.</param>
       /// <param name="bufferSize">Offers the ability to pre-allocate a larger buffer than is needed.</param>
       /// <param name="packetDirection">Granted, you should probably call both versions to set this.</param>
       void Init(TargetCommunications targetComms, int bufferSize, Telvotec.Communications.Packet.Packet.PacketDirection packetDirection);
        /// <summary>
        /// Copies the contents of this packet into another array
        /// </summary>
        /// <param name="dst">Array to copy this packet into</param>
        /// <param name="dstOffset">Offset to start copy in destination array</param>
        void BlockCopy(System.Array dst, int dstOffset);
        
        /// <summary>
        /// This method creates a new byte array full with the data contents of this.
        /// Any partially complete data from a receive operation will be deleted.
        /// </summary>
        System.Array ToByteArray();
        /// <summary>
        /// Used by Transmitters to transmit the data in the packet
        /// </summary>
        /// <returns></returns>
        TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout);

        /// <summary>
        /// Receives/converts single bytes to packets.
        /// Typical tiers for a target packet, start: 170 d0 or 170 d1
        /// length, packet id
        /// Byte Arrays maintain data integrity and can optionally compute missed data.
        /// </summary>
        /// <param name="data">data byte to add</param>
        /// <param name="tickCount">Current tick count to avoid frequent and expensive calls to System.Diagnostics.Stopwatch.GetTimestamp()</param>
        /// <returns>PacketError type</returns>
        TargetCommunications.enumPacketError ReceiveData(byte data, int tickCount);

        /// <summary>
        /// Receives/converts byte arrays to packets.
        /// Typical tiers for a target packet, start: 170 d0 or 170 d1
        /// length, packet id
        /// Byte Arrays maintain data integrity and can optionally compute missed data.
        /// </summary>
        /// <param name="data">Source byte array to add</param>
        /// <param name="offset">Offset from start of source</param>
        /// <param name="len">Length of data to move from source.</param>
        /// <returns>PacketError type</returns>
        TargetCommunications.enumPacketError ReceiveData(byte[] data, int offset, int len);
        
       #endregion
    }
}

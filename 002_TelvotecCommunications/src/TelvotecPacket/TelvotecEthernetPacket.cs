using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using Telvotec.Communications.Ethernet;
using Telvotec.Util;

namespace Telvotec.Communications.TelvotecPacket
{
    /// <summary>
    /// Defines a standardized Telvotec Ethernet packet.  
    /// This class provides methods to create, transmit and receive
    /// Telvotec standard ethernet packets.
    /// </summary>
    public class TelvotecEthernetPacket : EthernetPacket
    {
        public TelvotecEthernetHeader ethHdr;
        private int packetDataLength;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="targetComms">The target communications class that defines the destination.</param>
        public TelvotecEthernetPacket(TargetCommunications targetComms) :
            base(targetComms)
        {
        }

        /// <summary>
        /// Constructor specifying a specific buffer size.
        /// </summary>
        /// <param name="targetComms">The target communications class that defines the destination.</param>
        /// <param name="bufferSize">The packet data buffer size.</param>
        public TelvotecEthernetPacket(TargetCommunications targetComms, int bufferSize)
            : base(targetComms, bufferSize)
        {
        }

        /// <summary>
        /// Copying the buffer to another array is not supported by this packet type.
        /// </summary>
        /// <param name="dst">The destination array.</param>
        /// <param name="dstOffset">The start offset of the destination array.</param>
        public override void BlockCopy(Array dst, int dstOffset)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Return the contents of the buffer as a byte array.
        /// </summary>
        /// <returns>A byte array of containing the current buffer contents.</returns>
        public override Array ToByteArray()
        {
            // The header is marshalled first so the payload lands directly after it.
            byte[] outData = DivMarshal.ToByteArray(this.ethHdr);

            // A zero data length yields the header bytes alone, and the buffer is not read.
            if (PacketDataLength > 0)
            {
                Packet.Packet.ArrayResize<byte>(ref outData, outData.Length + PacketDataLength);
                // The payload is placed at the header size offset. With a 10-byte data length, the
                // result is the header size plus 10 bytes, matching PacketLength.
                Buffer.BlockCopy(buffer, 0, outData, Marshal.SizeOf(typeof(TelvotecEthernetHeader)), PacketDataLength);
            }

            return outData;
        }

        /// <summary>
        /// Handles receiving a Telvotec packet.
        /// </summary>
        /// <param name="data">The received data.</param>
        /// <param name="offset">The offset within the supplied data array of the start of the packet.</param>
        /// <param name="len">The length of the packet within the data array.</param>
        /// <returns>The packet error enum.</returns>
        public override TargetCommunications.enumPacketError ReceiveData(byte[] data, int offset, int len)
        {
            // Validate the data and receive the packet.
            int hdrSize = Marshal.SizeOf(typeof(TelvotecEthernetHeader));
            // The bound is written as offset <= data.Length - len rather than offset + len <=
            // data.Length, so a large offset cannot overflow the sum. The length must cover at
            // least a whole header.
            if (data != null && offset >= 0 && len >= hdrSize && offset <= data.Length - len)
            {
                // The payload is everything after the header, so a len exactly equal to the header
                // size gives zero bytes of data.
                int dataLen = len - hdrSize;
                // The payload must fit the buffer this packet already holds; no buffer is
                // allocated here. A missing or too-small buffer is reported as an invalid packet.
                if (buffer == null || dataLen > buffer.Length)
                {
                    return TargetCommunications.enumPacketError.InvalidPacketType;
                }

                // The header is decoded before its id is checked, so ethHdr holds the received
                // header even when the packet is rejected.
                this.ethHdr = (TelvotecEthernetHeader)DivMarshal.FromByteArray(data, offset, typeof(TelvotecEthernetHeader));
                if (this.ethHdr.IsHeaderIdValid)
                {
                    // The payload is copied only after the header id is accepted, always to the
                    // start of the buffer.
                    Buffer.BlockCopy(data, offset + hdrSize, buffer, 
                        0, dataLen);
                    return TargetCommunications.enumPacketError.NoError;
                }
            }

            return TargetCommunications.enumPacketError.InvalidPacketType;
        }

        /// <summary>
        /// The packet type is not supported by this packet type.
        /// </summary>
        public override int PacketType
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the length of the transmitted packet.
        /// </summary>
        public override int PacketLength
        {
            // This is always the header size plus the current data length, even when the data
            // length is zero.
            get { return Marshal.SizeOf(typeof(TelvotecEthernetHeader)) + this.packetDataLength; }
        }

        /// <summary>
        /// Gets or sets the length of the data portion of the packet.
        /// </summary>
        public override int PacketDataLength
        {
            get
            {
                return this.packetDataLength;
            }

            set
            {
                this.packetDataLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the packet's data portion.
        /// </summary>
        public override byte[] PacketData
        {
            get
            {
                return base.buffer;
            }

            set
            {
                if (value != null)
                {
                    // Values are copied into the existing buffer from index 0, and a null value
                    // leaves the buffer unchanged. This setter does not update PacketDataLength.
                    value.CopyTo(base.buffer, 0);
                }
            }
        }

        /// <summary>
        /// Create a tranmit packet using the supplied ethernet command and data.
        /// This method assembles the packet and then transmits it to the previously supplied
        /// destination using the Ethernet protocol.
        /// </summary>
        /// <param name="ethCmd">The command to be sent.</param>
        /// <param name="transmitOptions">The transmit options.</param>
        /// <param name="rxTimeout">The receive timeout.</param>
        /// <param name="args">Command data to be sent.  The data is placed in the data
        /// portion of the packet, after the ethernet header.  Data may be string or binary.</param>
        /// <returns>An enum containing packet transmit error (or success) value.</returns>
        public TargetCommunications.enumPacketError CreateTransmitPacket(
            TelvotecEthernetHeader.Commands ethCmd,
            TargetCommunications.enumPacketTransmitOptions transmitOptions,
            int rxTimeout, params object[] args)
        {
            // A fresh header with the destination hardware address and command replaces any
            // earlier header on each call.
            this.ethHdr = new TelvotecEthernetHeader(this.etherComms.DstMacAddr, ethCmd);
            this.CreatePacket(args);

            // Transmit the packet.
            TargetCommunications.enumPacketError transmitError = this.TransmitPacket(transmitOptions, rxTimeout);

            if (transmitError != TargetCommunications.enumPacketError.NoError)
            {
                return transmitError;
            }

            return TargetCommunications.enumPacketError.NoError;
        }

        /// <summary>
        /// Create a packet containing the supplied data.
        /// </summary>
        /// <param name="args">An array containing the data to be sent as the packet's payload.
        /// The data is placed in the data portion of the packet, after the ethernet header.
        /// Data may be string or binary.  String data is sent ASCII encoded.</param>
        /// <returns>The length of the packet that has been created.</returns>
        public int CreatePacket(params object[] args)
        {
            // Without arguments the packet is the header alone, and earlier buffer contents are
            // left in place.
            if( args == null || args.Length == 0 )
            {
                PacketDataLength = 0;
            }
            else
            {
                byte[] outData = new byte[0];
                byte[] buf;
                int destOffset = 0;

                foreach (object arg in args)
                {
                    // Set the new data after the header.
                    if (arg.GetType() == typeof(string))
                    {
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        buf = encoding.GetBytes((string)arg);
                    }
                    else
                    {
                        buf = DivMarshal.ToByteArray(arg);
                    }

                    // A null marshalling result adds nothing to the packet.
                    if (buf != null)
                    {
                        // Resize the packet buffer to accept the additional data.
                        Packet.Packet.ArrayResize<byte>(ref outData, outData.Length + buf.Length);
                        buf.CopyTo(outData, destOffset);
                        // Arguments are concatenated in order with no separators or length
                        // prefixes. For example, "AB" followed by a 4-byte value gives 6 bytes of
                        // data.
                        destOffset = outData.Length;
                    }
                }

                this.PacketData = outData;
                this.PacketDataLength = outData.Length;
            }

            return PacketLength;
        }
    }
}

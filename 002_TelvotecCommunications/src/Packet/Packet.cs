using Telvotec.Communications.Util;
using System;
using Telvotec.Util;

namespace Telvotec.Communications.Packet
{
    /// <summary>
    /// Abstract class of either a serial or ethernet packet.
    /// </summary>
    public abstract partial class Packet : IPacket
    {

        #region Properties and Members

        // Members
        protected TargetCommunications targetComms;
        /// <summary>
        /// Last error set on this packet; derived classes may combine it with the error of a
        /// wrapped packet.
        /// </summary>
        protected TargetCommunications.enumPacketError packetError;
        /// <summary>
        /// Raw nack code from the target, also shown as a signed byte in PacketErrorDescription.
        /// </summary>
        protected int packetLastNack = 0;
        protected byte[] buffer;
        /// <summary>
        /// Write position while a packet is being received.
        /// </summary>
        protected int rxBufferIdx;
        /// <summary>
        /// Encryption selector; TelvotecEthernetSerialPacket only acts on the value 29.
        /// </summary>
        protected int lEncryption;

        // Enums
        public enum PacketDirection
        {
            Request,
            Response
        }

        // Properties
        protected Packet.PacketDirection packetDirection;

        /// <summary>
        /// Gets and sets the encryption byte
        /// </summary>
        public int Encryption
        {
            get
            {
                return lEncryption;
            }
            set
            {
                lEncryption = value;
            }
        }

        /// <summary>
        /// Gets the length of the buffer
        /// </summary>
        public int PacketBufferLength
        {
            // Size of the allocated buffer, not the length of the packet in it; 0 after Dispose.
            get
            {
                if (buffer != null)
                {
                    return buffer.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets the packet type
        /// </summary>
        public abstract int PacketType { get; set; }

        /// <summary>
        /// Gets the packet length
        /// </summary>
        public abstract int PacketLength { get; }

        /// <summary>
        /// Gets the packet data length
        /// </summary>
        public abstract int PacketDataLength { get; set; }

        /// <summary>
        /// Gets and sets the packet data array
        /// </summary>
        public abstract byte[] PacketData { get; set; }

        /// <summary>
        /// Gets the last Nack received
        /// </summary>
        public virtual int PacketLastNack
        {
            get { return packetLastNack; }
        }

        /// <summary>
        /// Gets the current packet error. This is used as part of the error chain for processing a packet error.
        /// </summary>
        public virtual TargetCommunications.enumPacketError PacketError
        {
            get
            {
                return packetError;
            }
            set
            {
                packetError = value;
                
            }
        }

        /// <summary>
        /// Gets a string description of the packet error
        /// </summary>
        public virtual string PacketErrorDescription
        {
            get
            {
                // A nack reports its code both unsigned and signed, e.g. 255 is shown as "255 ->
                // -1".
                if (packetError == TargetCommunications.enumPacketError.Nack)
                {
                    return string.Format("{0} ({1} -> {2})", 
                        StringEnum.GetStringValue(packetError), // The Nack exception message
                        packetLastNack,
                        unchecked((sbyte)packetLastNack));     // Converted to sbyte
                }
                else
                {
                    return StringEnum.GetStringValue(packetError);
                }
            }
        }

        /// <summary>
        /// Gets a reference to the target comms
        /// </summary>
        public virtual TargetCommunications GetTargetCommunications
        {
            get
            {
                return targetComms;
            }
        }

        #endregion

        #region Class Constructors
        /// <summary>
        /// Without a size or direction, a packet gets a 100-byte buffer and Request direction.
        /// </summary>
        protected Packet(TargetCommunications targetComms)
        {
            Init(targetComms, 100, PacketDirection.Request);
        }

        protected Packet(TargetCommunications targetComms, PacketDirection packetDirection)
        {
            Init(targetComms, 100, packetDirection);
        }

        protected Packet(TargetCommunications targetComms, int bufferSize, PacketDirection packetDirection)
        {
            Init(targetComms, bufferSize, packetDirection);
        }


        protected Packet(TargetCommunications targetComms, int bufferSize)
        {
            Init(targetComms, bufferSize, PacketDirection.Request);
        }


        /// <summary>
        /// Virtual and called from the constructors, so an override runs before the derived
        /// constructor body has set its own fields.
        /// </summary>
        public virtual void Init(TargetCommunications targetComms, int bufferSize, PacketDirection packetDirection)
        {
            this.targetComms = targetComms;
            this.buffer = new byte[bufferSize];
            this.packetDirection = packetDirection;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes but does not dispose the shared comms object; the buffer is released, so the
        /// packet cannot be used afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.targetComms != null)
            {
                this.targetComms.Close();
            }

            buffer = null;
            targetComms = null;
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region IPacket Members

        /// <summary>
        /// Copies the packet into a pre-allocated byte[]. call PacketLength() to size the
        /// byte[] (i.e., byteArray = new byte[PacketLength];)
        /// </summary>
        /// <param name="dst">Destination array</param>
        /// <param name="dstOffset">Starting offset of destination array</param>
        public abstract void BlockCopy(Array dst, int dstOffset);

        /// <summary>
        /// Converts the packet into a byte array which makes it easy to send into a SerialPort. 
        /// This routine will allocate a new byte[] every time it's called, so it is not
        /// efficient for packets which have a high-frequency. Instead,
        /// the packet class will already allocate a buffer for this class to use.
        /// </summary>
        /// <returns>A byte[] which is returned as an Object. Cast it into a byte[] to use
        /// it.</returns>
        public abstract Array ToByteArray();


        #endregion

        #region Functions


        /// <summary>
        /// Redimensions an array, but does not preserve the data
        /// </summary>
        /// <typeparam name="T">Type of the array</typeparam>
        /// <param name="array">Array to resize</param>
        /// <param name="newSize">The new size in bytes</param>
        public static void ArrayResize<T>(ref T[] array, int newSize)
        {
            // Unlike the summary says, Array.Resize copies the existing elements up to the smaller
            // of the two sizes.
            Array.Resize<T>(ref array, newSize);
        }


        /// <summary>
        /// Transmits a packet
        /// </summary>
        /// <param name="transmitOptions">Packet Transmit Options</param>
        /// <param name="rxTimeout">Amount of time in ms to wait to receive a packet.</param>
        /// <returns>enumPacketError</returns>
        public abstract TargetCommunications.enumPacketError TransmitPacket(TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout);

        #endregion
    }
}

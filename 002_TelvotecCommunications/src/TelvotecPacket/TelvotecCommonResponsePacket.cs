/*
 * Sends replies to a remote target over whichever link the named comms class provides. Init asks
 * TargetCommunications to build the comms object from its name and sets two retries. It then
 * creates a response-direction Telvotec packet of the matching serial or Ethernet kind and
 * registers it as the comms object's PacketClass. Each Send method builds one reply through that
 * packet and transmits it without waiting for an answer. Open must succeed before sending, and
 * Dispose disposes the comms object and drops the references.
 */
using System;
using Telvotec.Util;
using Telvotec.Communications.Serial;
using Telvotec.Communications.Ethernet;

namespace Telvotec.Communications.TelvotecPacket
{
    public class TelvotecCommonResponsePacket : IDisposable
    {
        private TargetCommunications targetComms;
        public SerialCommunications serialComms;
        public EthernetCommunications etherComms;

        public ITelvotecPacket telvotecTxPacket;
        protected ITelvotecPacket lastRxPacket;      // Holds the last rx packet

        /// <summary>
        /// Constructor for the TelvotecCommonResponsePacket derived class
        /// </summary>
        /// <param name="portName">Name of the Comm class inside the DSP, e.g., "Telvotec.Communications.Ethernet.EthernetCommunications"</param>
        public TelvotecCommonResponsePacket(string portName)
        {
            
            Init(portName, 100);
        }

        /// <summary>
        /// Constructor for the TelvotecCommonResponsePacket derived class
        /// </summary>
        /// <param name="portName">Name of the Comm class inside the DSP, e.g., "Telvotec.Communications.Ethernet.EthernetCommunications"</param>
        /// <param name="bufferSize"></param>
        public TelvotecCommonResponsePacket(string portName, int bufferSize)
        {
            Init(portName, bufferSize);
        }

        private void Init(string portName, int bufferSize)
        {
            targetComms = TargetCommunications.CreateTargetCommunicationsClass(portName);
            // Two retries; on Ethernet this also scales the reply wait in
            // TelvotecEthernetSerialPacket.CreateTransmitPacket.
            targetComms.NumRetries = 2;
            // The test compares simple type names exactly, so a subclass of either comms class has
            // a different name and falls through to the exception.
            string className = targetComms.GetType().Name;
            if (className == typeof(SerialCommunications).Name)
            {
                serialComms = (SerialCommunications)targetComms;
                telvotecTxPacket = new TelvotecSerialPacket(serialComms, bufferSize, Packet.Packet.PacketDirection.Response, true);
                targetComms.PacketClass = telvotecTxPacket;
            }
            else if (className == typeof(EthernetCommunications).Name)
            {
                etherComms = (EthernetCommunications)targetComms;
                // bufferSize is not used on this branch; the packet sizes itself from the inner
                // serial packet it creates. true makes it create its receive queue and event and
                // subscribe to PacketReceived.
                telvotecTxPacket = new TelvotecEthernetSerialPacket(etherComms, Packet.Packet.PacketDirection.Response, true);
                targetComms.PacketClass = telvotecTxPacket;
            }
            else
            {
                throw new Exception(string.Format("Unknown TargetCommuncations Class: {0}", className));
            }
        }


        #region IDispose

        public void Dispose()
        {
            if (targetComms != null)
            {
                targetComms.Dispose();
            }
            // With targetComms null, Open returns false and Close does nothing from here on.
            targetComms = null;
            serialComms = null;
            etherComms = null;
            lastRxPacket = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        public virtual bool Open(int baudRate)
        {
            if (targetComms == null) return false;
            if (!targetComms.Open(baudRate)) return false;
            return true;
        }

        public virtual void Close()
        {
            if (targetComms != null)
            {
                targetComms.Close();
            }
        }


        protected TargetCommunications.enumPacketError CreateTransmitPacket(Enum packetType, params object[] args)
        {
            // Convert.ToByte turns the enum into the one-byte packet type, so its value must fit
            // in 0–255 or an OverflowException is thrown. NotExpectingReponse with a zero timeout
            // selects the overload that transmits without waiting for a reply.
            return telvotecTxPacket.CreateTransmitPacket(Convert.ToByte(packetType),
                    TargetCommunications.enumPacketTransmitOptions.NotExpectingReponse,
                    0,
                    args);
        }

        public TargetCommunications.enumPacketError SendAck()
        {
            // The null literal binds as the params array itself, so args is null rather than an
            // array holding one null.
            return CreateTransmitPacket(TelvotecSerialPacket.enumPacketType.Ack, null);
        }

        public TargetCommunications.enumPacketError SendAck(byte ack)
        {
            return CreateTransmitPacket(TelvotecSerialPacket.enumPacketType.Ack, ack);
        }

        public TargetCommunications.enumPacketError SendNAck(byte nack)
        {
            return CreateTransmitPacket(TelvotecSerialPacket.enumPacketType.Nack, nack);
        }

        public TargetCommunications.enumPacketError SendTargetId(UInt32 id)
        {
            return CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, id);
        }

        public TargetCommunications.enumPacketError SendTargetName(string targetName)
        {
            return CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetName, targetName);
        }

        public TargetCommunications.enumPacketError SendTargetVersion(byte[] kernelVersion)
        {
            // A byte[] is not an object[], so params wraps it: args becomes a one-element array
            // holding kernelVersion.
            return CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion, kernelVersion);
        }

        public TargetCommunications.enumPacketError SendTargetVersion(byte[] bootloaderVersion, byte[] kernelVersion)
        {
            // Here args is { bootloaderVersion, kernelVersion }, in that order.
            return CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion, bootloaderVersion, kernelVersion);
        }

    }
}

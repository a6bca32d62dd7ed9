/*
 * Builds and parses the target's HAL-specific request packets, all of type 0xFD, on top of a
 * shared common request packet object. The first payload byte selects the command, CPU info or
 * GPIO, and for GPIO the second byte selects PCB or PIN data. Send_ methods only transmit, and
 * Process_ methods check and decode a reply. The GetGPIO_ methods do both in one call and leave
 * the reply in the shared object's lastRxPacket. The GPIO readers return the payload after the two
 * header bytes as 32-bit words.
 */
using System;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Communications.Packet;
using Telvotec.Communications.NxpLpc2xxxIsp;

namespace Telvotec.Communications.TelvotecConfigTool
{
    public class HalSpecific_Packet : IDisposable
    {

        public enum enumPacketType
        {
            HalSpecific = 0xFD,
        }

        /// <summary>
        /// These values go in the first payload byte: CPU_INFO is 0 and GPIO is 1.
        /// </summary>
        public enum enumHalLpcxxxxPktType
        {
            CPU_INFO,
            GPIO,
        }

        /// <summary>
        /// These values go in the second payload byte of GPIO requests: PCB is 0 and PIN is 1.
        /// </summary>
        public  enum enumHalLpcxxxxPktType_GPIO
        {
            PCB,
            PIN,
        }

        /// <summary>
        /// The object is held but not owned. Dispose only drops the reference, so any later call
        /// fails with a NullReferenceException.
        /// </summary>
        private TelvotecCommonRequestPacket commonReqPacket;

        public HalSpecific_Packet(TelvotecCommonRequestPacket packet)
        {
            this.commonReqPacket = packet;
        }


        #region IDisposable Members

        public void Dispose()
        {
            this.commonReqPacket = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region CPU_INFO Command

        public TargetCommunications.enumPacketError Send_GetCPU_INFO()
        {
            return this.commonReqPacket.CreateTransmitPacket(enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default, (byte)enumHalLpcxxxxPktType.CPU_INFO);
        }

        /// <summary>
        /// The reply holds the command in byte 0, the part number in bytes 1 to 4 and the CPU id in
        /// bytes 5 to 8, all read in host byte order. A matching reply shorter than 9 bytes still
        /// returns true and leaves the missing fields at 0; for example, 6 bytes give a part number
        /// and a cpuid of 0.
        /// </summary>
        public bool Process_GetCPU_INFO(IPacket packet, out PartIdNumbers partNumber, out uint cpuid)
        {
            cpuid = 0;
            partNumber = (PartIdNumbers)0;

            if ((packet != null) && (packet.PacketType == (byte)HalSpecific_Packet.enumPacketType.HalSpecific) &&
                (packet.PacketData[0] == (byte)HalSpecific_Packet.enumHalLpcxxxxPktType.CPU_INFO))
            {
                if (packet.PacketDataLength >= 5)
                {
                    partNumber = (PartIdNumbers)BitConverter.ToUInt32(packet.PacketData, 1);
                }

                if (packet.PacketDataLength >= (1 + 4 + 4))
                {
                    cpuid = BitConverter.ToUInt32(packet.PacketData, 5);
                }
                return true;
            }
            return false;
        }
 
        #endregion

        #region GPIO Bits commands

        public TargetCommunications.enumPacketError Send_GetGPIO_PCB()
        {

            return this.commonReqPacket.CreateTransmitPacket(enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default, (byte)enumHalLpcxxxxPktType.GPIO, (byte)enumHalLpcxxxxPktType_GPIO.PCB);
        }

        /// <summary>
        /// Returns true for any GPIO PCB reply that has at least the two header bytes. A reply of
        /// exactly 2 bytes gives an empty array.
        /// </summary>
        public bool Process_GetGPIO_PCB(IPacket packet, out uint[] data)
        {
            data = null;

            if ((packet != null) && (packet.PacketType == (byte)HalSpecific_Packet.enumPacketType.HalSpecific) &&
                (packet.PacketDataLength >= 2) &&
                (packet.PacketData[0] == (byte)HalSpecific_Packet.enumHalLpcxxxxPktType.GPIO) &&
                (packet.PacketData[1] == (byte)HalSpecific_Packet.enumHalLpcxxxxPktType_GPIO.PCB))
            {
                // Trailing bytes that do not fill a whole word are dropped: 32 data bytes give (32
                // - 2) / 4 = 7 values, read from offsets 2, 6, and so on up to 26.
                int valCount = (packet.PacketDataLength - 2) / sizeof(uint);

                data = new uint[valCount];

                for (int i = 0; i < valCount; i++)
                {
                    data[i] = BitConverter.ToUInt32(packet.PacketData, 2 + i * 4);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the request and waits for the reply through the overload that returns it. A
        /// transport error is passed back unchanged. A reply that does not parse as GPIO PCB data
        /// gives OperationAbort and leaves data null.
        /// </summary>
        public TargetCommunications.enumPacketError GetGPIO_PCB(out uint[] data)
        {
            data = null;

            TargetCommunications.enumPacketError error;

            if ((error = commonReqPacket.CreateTransmitPacket(HalSpecific_Packet.enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default,
                out commonReqPacket.lastRxPacket,
                (byte)HalSpecific_Packet.enumHalLpcxxxxPktType.GPIO, (byte)HalSpecific_Packet.enumHalLpcxxxxPktType_GPIO.PCB)) == TargetCommunications.enumPacketError.NoError)
            {
                if (Process_GetGPIO_PCB(commonReqPacket.lastRxPacket, out data))
                {
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    return TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return error;
        }

        public TargetCommunications.enumPacketError Send_GetGPIO_PIN()
        {
            return this.commonReqPacket.CreateTransmitPacket(enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default, (byte)enumHalLpcxxxxPktType.GPIO, (byte)enumHalLpcxxxxPktType_GPIO.PIN);
        }

        /// <summary>
        /// Uses the same layout and checks as Process_GetGPIO_PCB, but for PIN replies. HalGpio
        /// reads the result as Mask, Pin, Dir triples, one per port.
        /// </summary>
        public bool Process_GetGPIO_PIN(IPacket packet, out uint[] data)
        {
            data = null;

            if ((packet != null) && (packet.PacketType == (byte)HalSpecific_Packet.enumPacketType.HalSpecific) &&
                (packet.PacketDataLength >= 2) &&
                (packet.PacketData[0] == (byte)HalSpecific_Packet.enumHalLpcxxxxPktType.GPIO) &&
                (packet.PacketData[1] == (byte)HalSpecific_Packet.enumHalLpcxxxxPktType_GPIO.PIN))
            {
                int valCount = (packet.PacketDataLength - 2) / sizeof(uint);

                data = new uint[valCount];

                for (int i = 0; i < valCount; i++)
                {
                    data[i] = BitConverter.ToUInt32(packet.PacketData, 2 + i * 4);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// HalGpio calls this on every timer tick. Errors map the same way as in GetGPIO_PCB.
        /// </summary>
        public TargetCommunications.enumPacketError GetGPIO_PIN(out uint[] data)
        {
            data = null;

            TargetCommunications.enumPacketError error;

            if ((error = commonReqPacket.CreateTransmitPacket(HalSpecific_Packet.enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default,
                out commonReqPacket.lastRxPacket,
                (byte)HalSpecific_Packet.enumHalLpcxxxxPktType.GPIO, (byte)HalSpecific_Packet.enumHalLpcxxxxPktType_GPIO.PIN)) == TargetCommunications.enumPacketError.NoError)
            {
                if (Process_GetGPIO_PIN(commonReqPacket.lastRxPacket, out data))
                {
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    return TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return error;
        }

        /// <summary>
        /// The payload is GPIO, PIN, then port and register each cut to one byte, then val and
        /// mask. HalGpio passes register 0, 1 or 2 for mask, pin or direction, with a mask that has
        /// one bit set. This method only transmits and reads no reply.
        /// </summary>
        public TargetCommunications.enumPacketError Send_SetGPIO_PIN(int port, int reg, uint val, uint mask)
        {
            return this.commonReqPacket.CreateTransmitPacket(enumPacketType.HalSpecific, TargetCommunications.enumPacketTransmitOptions.Default, (byte)enumHalLpcxxxxPktType.GPIO,
                (byte)enumHalLpcxxxxPktType_GPIO.PIN, (byte)port, (byte)reg, val, mask);
        }

        #endregion

     }
}

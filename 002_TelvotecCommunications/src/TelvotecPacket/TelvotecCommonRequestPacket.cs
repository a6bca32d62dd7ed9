/*
 * Wraps a serial or Ethernet link to a target device and offers typed request/response calls for
 * the common packet set: target identification, version, serial number, bootloader entry, restart
 * and file transfer. Each constructor picks the link from the port name and pairs it with a
 * matching packet object, which does the actual framing and transmission. Each request is passed
 * through the CreateTransmitPacket helpers, which turn an enum into a packet type byte, and most
 * callers store the reply in lastRxPacket so PacketLastNack and PacketErrorDescription can report
 * on it afterwards. The link must be opened before any request, and Dispose releases the packet
 * object and clears all references.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.Packet;
using Telvotec.Util;
using Telvotec.Communications.Util;

namespace Telvotec.Communications.TelvotecPacket
{
    /// <summary>
    /// Owns one link and one transmit packet for the life of the instance; after Dispose every
    /// request helper returns OperationAbort because the transmit packet is null.
    /// </summary>
    public class TelvotecCommonRequestPacket : IDisposable
    {
        /// <summary>
        /// The link chosen by the constructor; serialComms or etherComms holds the same object
        /// under its concrete type, and the other stays null.
        /// </summary>
        protected TargetCommunications targetComms;
        public Telvotec.Communications.Serial.SerialCommunications serialComms;
        public Telvotec.Communications.Ethernet.EthernetCommunications etherComms;
        public Telvotec.Communications.USB.UsbHidCommunications usbHidComms;

        /// <summary>
        /// Packet object that builds, sends and waits for replies; it is also installed as the
        /// link's PacketClass, so both sides share it.
        /// </summary>
        public ITelvotecPacket telvotecTxPacket;
        /// <summary>
        /// Reply from the most recent request that captured one; it is overwritten by each such
        /// call, including failed ones, so error properties always describe the latest exchange.
        /// </summary>
        protected internal ITelvotecPacket lastRxPacket;

        /// <summary>
        /// Builds the link from the port name and fits the packet class to it; any link type other
        /// than serial or Ethernet throws.
        /// </summary>
        public TelvotecCommonRequestPacket(string portName)
        {
            this.targetComms = TargetCommunications.CreateTargetCommunicationsClass(portName);
            // Every request made through this instance inherits this retry count from the link.
            this.targetComms.NumRetries = 2;

            // The link is matched by exact type name, so a subclass of either link class has a
            // different name and falls through to the exception.
            string targetCommsType = this.targetComms.GetType().Name;
            if (targetCommsType == typeof(Telvotec.Communications.Serial.SerialCommunications).Name)
            {
                this.serialComms = (Telvotec.Communications.Serial.SerialCommunications)this.targetComms;
                // The serial packet is built on the serialComms reference just cast, which is the
                // same object as targetComms.
                this.telvotecTxPacket = new TelvotecSerialPacket((Telvotec.Communications.Serial.SerialCommunications)this.serialComms, true);
                this.targetComms.PacketClass = this.telvotecTxPacket;
            }
            else if (targetCommsType == typeof(Telvotec.Communications.Ethernet.EthernetCommunications).Name)
            {
                this.etherComms = (Telvotec.Communications.Ethernet.EthernetCommunications)this.targetComms;
                // Ethernet links get TelvotecEthernetSerialPacket; EthernetGetDeviceIPAddr relies
                // on this when it casts telvotecTxPacket back to that type.
                this.telvotecTxPacket = new TelvotecEthernetSerialPacket((Telvotec.Communications.Ethernet.EthernetCommunications)this.etherComms, true);
                this.targetComms.PacketClass = this.telvotecTxPacket;
            }
            else
            {
                throw new Exception(string.Format("Unknown TargetCommuncations Class: {0}", targetCommsType));
            }
        }

        /// <summary>
        /// Same selection as the single-argument constructor, but passes bufferSize on to the
        /// packet class it creates.
        /// </summary>
        public TelvotecCommonRequestPacket(string portName, int bufferSize)
        {
            this.targetComms = TargetCommunications.CreateTargetCommunicationsClass(portName);
            this.targetComms.NumRetries = 2;

            string targetCommsType = this.targetComms.GetType().Name;
            if (targetCommsType == typeof(Telvotec.Communications.Serial.SerialCommunications).Name)
            {
                this.serialComms = (Telvotec.Communications.Serial.SerialCommunications)this.targetComms;
                this.telvotecTxPacket = new TelvotecSerialPacket((Telvotec.Communications.Serial.SerialCommunications)this.serialComms, bufferSize, true);
                this.targetComms.PacketClass = this.telvotecTxPacket;
            }
            else if (targetCommsType == typeof(Telvotec.Communications.Ethernet.EthernetCommunications).Name)
            {
                this.etherComms = (Telvotec.Communications.Ethernet.EthernetCommunications)this.targetComms;
                this.telvotecTxPacket = new TelvotecEthernetSerialPacket((Telvotec.Communications.Ethernet.EthernetCommunications)this.etherComms, bufferSize, true);
                this.targetComms.PacketClass = this.telvotecTxPacket;
            }
            else
            {
                throw new Exception(string.Format("Unknown TargetCommuncations Class: {0}", targetCommsType));
            }
        }

        /// <summary>
        /// NACK code from the last captured reply, or 0 when no reply has been captured yet.
        /// </summary>
        public int PacketLastNack
        {
            get
            {
                if (this.lastRxPacket != null)
                    return this.lastRxPacket.PacketLastNack;
                return 0;
            }
        }

        /// <summary>
        /// Prefers the last reply's error text; falls back to the transmit packet's text, and
        /// returns null only after Dispose or before any packet exists.
        /// </summary>
        public string PacketErrorDescription
        {
            get
            {
                if (this.lastRxPacket != null)
                    return this.lastRxPacket.PacketErrorDescription;
                if (this.telvotecTxPacket != null)
                    return this.telvotecTxPacket.PacketErrorDescription;
                return null;
            }
        }


        /// <summary>
        /// Checks the typed link references rather than targetComms, so after Dispose it reports
        /// false without touching the link.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                TargetCommunications t = this.GetTargetCommunications;
                if (t == null)
                    return false;
                return t.IsOpen;
            }
        }

        /// <summary>
        /// Opens the link with its existing settings; a missing link is reported in a message box
        /// as well as by the false return.
        /// </summary>
        public bool Open()
        {
            if (this.targetComms == null)
            {
                System.Windows.Forms.MessageBox.Show("targetComms == null");
                return false;
            }
            return this.targetComms.Open();
        }

        /// <summary>
        /// Same as Open but also passes a baud rate; a missing link gives false with no message
        /// box.
        /// </summary>
        public bool Open(int baudRate)
        {
            if (this.targetComms == null)
            {
                return false;
            }
            return this.targetComms.Open(baudRate);
        }

        /// <summary>
        /// Closes the link but keeps all references, so Open can be called again afterwards.
        /// </summary>
        public void Close()
        {
            if (this.targetComms != null)
            {
                this.targetComms.Close();
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes only the transmit packet; the link objects are dropped as references without a
        /// call to Close, so the caller should Close first if the port must be released.
        /// </summary>
        public void Dispose()
        {
            if (this.telvotecTxPacket != null)
            {
                this.telvotecTxPacket.Dispose();
                this.telvotecTxPacket = null;
            }
            this.targetComms = null;
            this.serialComms = null;
            this.etherComms = null;
            this.lastRxPacket = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns whichever typed link is set, serial first; null once Dispose has cleared both.
        /// </summary>
        public TargetCommunications GetTargetCommunications
        {
            get
            {
                if (this.serialComms != null)
                    return this.serialComms;
                if (this.etherComms != null)
                    return this.etherComms;
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Core send path. The enum's underlying value becomes the packet type byte through
        /// Convert.ToByte, which throws OverflowException for values above 255; the reply is not
        /// returned to the caller.
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacketWithTimeout(Enum packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, int rxTimeout, params object[] args)
        {
            if (telvotecTxPacket == null)
            {
                return TargetCommunications.enumPacketError.OperationAbort;
            }
            return this.telvotecTxPacket.CreateTransmitPacket(Convert.ToByte(packetType), transmitOptions, rxTimeout, args);
        }

        /// <summary>
        /// Same as above but also hands back the reply packet; rxPacket is set to null when there
        /// is no transmit packet so the out value is always assigned.
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacketWithTimeout(Enum packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args)
        {
            if (telvotecTxPacket == null)
            {
                rxPacket = null;
                return TargetCommunications.enumPacketError.OperationAbort;
            }

            return this.telvotecTxPacket.CreateTransmitPacket(Convert.ToByte(packetType), transmitOptions, out rxPacket, rxTimeout, args);
        }

        /// <summary>
        /// Passes 0 as the receive timeout; the packet class decides what 0 means.
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacket(Enum packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, params object[] args)
        {
            return this.CreateTransmitPacketWithTimeout(packetType, transmitOptions, 0, args);
        }

        /// <summary>
        /// Reply-returning variant with a timeout of 0; most methods below pass out
        /// this.lastRxPacket here so the reply is stored on the instance.
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacket(Enum packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, params object[] args)
        {
            rxPacket = null;
            return this.CreateTransmitPacketWithTimeout(packetType, transmitOptions, out rxPacket, 0, args);
        }

        /// <summary>
        /// Makes sure an Ethernet link has a destination before a request. Serial links, and
        /// Ethernet links that already have DstEndPoint, return true without any UI.
        /// </summary>
        public bool EthernetGetDeviceIPAddr(TelvotecBootloaderEthernetUnitInfo.UnitFlags unitFlags)
        {
            if ((this.etherComms != null) && (this.etherComms.DstEndPoint == null))
            {
                // No IP address has been determined yet, let's browse for some
                Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderEthernetBrowseDevicesForm deviceBrowserForm = new TelvotecBootloader.TelvotecBootloaderEthernetBrowseDevicesForm();
                // The browse form gets the Ethernet packet object and the unit flags; a
                // DialogResult of OK counts as success, and any other result makes the caller
                // abort.
                deviceBrowserForm.Init((TelvotecEthernetSerialPacket)this.telvotecTxPacket, unitFlags);
                if (deviceBrowserForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        #region CommonPacket functions

        #region Target Identification


        #region GetTargetID


        /// <summary>
        /// Sends the request without capturing a reply here; Process_GetTargetId decodes a packet
        /// the caller supplies.
        /// </summary>
        public TargetCommunications.enumPacketError Send_GetTargetId()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, TargetCommunications.enumPacketTransmitOptions.Default);
        }

        /// <summary>
        /// Accepts a packet only if its type is GetTargetID and it carries exactly 4 data bytes,
        /// which are read as a uint in host byte order; anything else leaves id at 0 and returns
        /// false.
        /// </summary>
        public bool Process_GetTargetId(IPacket packet, out uint id)
        {
            id = 0;

            if (packet != null)
            {
                if ((packet.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID) &&
                    (packet.PacketDataLength == 4))
                {
                    id = BitConverter.ToUInt32(packet.PacketData, 0);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Full exchange: resolve the Ethernet destination, send GetTargetID, optionally retry at
        /// the other baud rate on a serial timeout, then decode a 4-byte ID from the stored reply.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetId(out uint id, TelvotecBootloaderEthernetUnitInfo.UnitFlags unitFlags, bool fTryBootloaderBuad)
        {
            id = 0;

            if (!this.EthernetGetDeviceIPAddr(unitFlags))
            {
                // User canceled  Abort
                return TargetCommunications.enumPacketError.OperationAbort;
            }
            
            TargetCommunications.enumPacketError e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
            // The baud retry only runs on RxTimeout over a serial link; Ethernet timeouts and
            // other errors go straight to the result check.
            if (e == TargetCommunications.enumPacketError.RxTimeout && this.serialComms != null)
            {
                if (fTryBootloaderBuad)
                {
                    // Swaps between the two rates and retries once. For example, a timeout at
                    // 57600 sets the port to 115200 and resends; the port stays at the new rate
                    // whatever the outcome. Any other baud rate gets no retry.
                    if (this.serialComms.serialPort.BaudRate == 57600)
                    {
                        this.serialComms.serialPort.BaudRate = 115200;
                        e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
                    }
                    else if (this.serialComms.serialPort.BaudRate == 115200)
                    {
                        this.serialComms.serialPort.BaudRate = 57600;
                        e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
                    }
                }
            }
            // A NoError result with a null reply falls through and still returns NoError with id
            // 0.
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                if (this.lastRxPacket != null)
                {
                    // The reply must be a GetTargetID packet with exactly 4 data bytes; any other
                    // shape is reported as RxPacketErr.
                    if ((this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID) &&
                        (this.lastRxPacket.PacketDataLength == 4))
                    {
                        id = BitConverter.ToUInt32(this.lastRxPacket.PacketData, 0);
                        return TargetCommunications.enumPacketError.NoError;
                    }
                    else
                    {
                        return TargetCommunications.enumPacketError.RxPacketErr;
                    }
                }
            }
            return e;
        }

        /// <summary>
        /// Shorthand with no unit flags and the baud retry enabled.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetId(out uint id)
        {
            return this.GetTargetId(out id, TelvotecBootloaderEthernetUnitInfo.UnitFlags.None, true);
        }

        /// <summary>
        /// Shorthand with no unit flags; the caller chooses whether to try the other baud rate.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetId(out uint id, bool fTryBootloaderBuad)
        {
            return this.GetTargetId(out id, TelvotecBootloaderEthernetUnitInfo.UnitFlags.None, fTryBootloaderBuad);
        }

        #endregion


        #region GetTargetName


        /// <summary>
        /// Sends the name request without capturing a reply; Process_GetTargetName decodes it
        /// later.
        /// </summary>
        public TargetCommunications.enumPacketError Send_GetTargetName()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetName, TargetCommunications.enumPacketTransmitOptions.Default);
        }

        /// <summary>
        /// Decodes every data byte as ASCII; an empty payload or another packet type gives null and
        /// false.
        /// </summary>
        public bool Process_GetTargetName(IPacket packet, out string name)
        {
            name = null;
            if (packet != null)
            {
                if ((packet.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetName) && (packet.PacketDataLength > 0))
                {
                    name = Encoding.ASCII.GetString(packet.PacketData, 0, packet.PacketDataLength);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the targets name into the name string passed by reference.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetName(out string name)
        {
            name = null;

            // Unlike GetTargetId, this skips the Ethernet destination lookup, so an Ethernet link
            // should already have its endpoint.
            TargetCommunications.enumPacketError e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetName, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                // A GetTargetName reply is taken as the name. A GetTargetID reply with data is
                // also decoded as ASCII text into name, and only other shapes are treated as
                // RxPacketErr.
                if ((this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetName) && (this.lastRxPacket.PacketDataLength > 0))
                {
                    name = Encoding.ASCII.GetString(this.lastRxPacket.PacketData, 0, this.lastRxPacket.PacketDataLength);
                }
                else if ((this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID) && (this.lastRxPacket.PacketDataLength > 0))
                {
                    name = Encoding.ASCII.GetString(this.lastRxPacket.PacketData, 0, this.lastRxPacket.PacketDataLength);
                }
                else
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return e;
        }


        #endregion


        #region GetTargetVersion



        /// <summary>
        /// Sends the version request without capturing a reply; Process_GetTargetVersion decodes it
        /// later.
        /// </summary>
        public TargetCommunications.enumPacketError Send_GetTargetVersion()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion, TargetCommunications.enumPacketTransmitOptions.Default);
        }

        /// <summary>
        /// Payload layout: bytes 0-3 bootloader version, 4-7 kernel version, then the target name
        /// in ASCII from byte 8. Each output is filled only if enough bytes are present, and true
        /// is returned for any non-empty version packet.
        /// </summary>
        public bool Process_GetTargetVersion(IPacket packet, out byte[] bootloaderVersion, out byte[] kernelVersion, out string targetName)
        {
            bootloaderVersion = kernelVersion = null;
            targetName = null;
            if (packet != null)
            {
                if ((packet.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion) && (packet.PacketDataLength > 0))
                {
                    byte[] packetData = packet.PacketData;
                    // The checks use PacketData.Length, not PacketDataLength, so they depend on
                    // the array size the packet class supplies.
                    if (packetData.Length >= 4)
                    {
                        bootloaderVersion = new byte[4];
                        Buffer.BlockCopy(packetData, 0, bootloaderVersion, 0, 4);
                    }

                    if (packetData.Length >= 8)
                    {
                        kernelVersion = new byte[4];
                        Buffer.BlockCopy(packetData, 4, kernelVersion, 0, 4);
                    }

                    // The name needs more than 12 bytes in total. For example, 13 bytes give a
                    // 5-character name from bytes 8-12, while 12 bytes give no name even though
                    // bytes 8-11 exist.
                    if (packetData.Length > 12)
                    {
                        targetName = Encoding.ASCII.GetString(packetData, 8, packetData.Length - 8);
                    }

                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns the targets version number into the bootoader, kernel, and target name arguments.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetVersion(out byte[] bootloaderVersion, out byte[] kernelVersion, out string targetName)
        {
            bootloaderVersion = kernelVersion = null;
            targetName = null;

            // Same decoding as Process_GetTargetVersion, applied to the reply stored in
            // lastRxPacket.
            TargetCommunications.enumPacketError e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                // A NoError exchange whose reply has another type or no data becomes RxPacketErr,
                // and all outputs stay null.
                if ((this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetVersion) && (this.lastRxPacket.PacketDataLength > 0))
                {
                    byte[] packetData = this.lastRxPacket.PacketData;
                    if (packetData.Length >= 4)
                    {
                        bootloaderVersion = new byte[4];
                        Buffer.BlockCopy(packetData, 0, bootloaderVersion, 0, 4);
                    }

                    if (packetData.Length >= 8)
                    {
                        kernelVersion = new byte[4];
                        Buffer.BlockCopy(packetData, 4, kernelVersion, 0, 4);
                    }

                    if (packetData.Length > 12)
                    {
                        targetName = Encoding.ASCII.GetString(packetData, 8, packetData.Length - 8);
                    }
                }
                else
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return e;
        }

        /// <summary>
        /// Returns the target's versions as string, decimal formatted.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetVersion(out string bootloaderVersion, out string kernelVersion, out string targetName)
        {
            bootloaderVersion = kernelVersion = null;
            targetName = null;
            
            byte[] bl;
            byte[] kern;
            TargetCommunications.enumPacketError e;
            // On any error the outputs keep the nulls assigned above.
            if ((e = this.GetTargetVersion(out bl, out kern, out targetName)) == TargetCommunications.enumPacketError.NoError)
            {
                // Okay
                if (bl != null)
                {
                    bootloaderVersion = string.Format("{0}.{1}.{2}.{3}", bl[0], bl[1], bl[2], bl[3]);
                }
                if (kern != null)
                {
                    kernelVersion = string.Format("{0}.{1}.{2}.{3}", kern[0], kern[1], kern[2], kern[3]);
                }
            }
            // Else possible packet error or cancel, no need to try and get data
            
            return e;
        }
       
        /// <summary>
        /// Same as the string overload but builds System.Version objects, so {1, 2, 0, 15} gives
        /// Major 1, Minor 2, Build 0, Revision 15.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetVersion(out Version bootloaderVersion, out Version kernelVersion, out string targetName)
        {
            bootloaderVersion = kernelVersion = null;
            targetName = null;
            
            byte[] bl;
            byte[] kern;
            TargetCommunications.enumPacketError e;
            if ((e = this.GetTargetVersion(out bl, out kern, out targetName)) == TargetCommunications.enumPacketError.NoError)
            {
                // Okay
                
                if (bl != null)
                {
                    bootloaderVersion = new Version(bl[0], bl[1], bl[2], bl[3]);
                }
                if (kern != null)
                {
                    kernelVersion = new Version(kern[0], kern[1], kern[2], kern[3]);
                }
            }
            // Else possible packet error or cancel, no need to try and get data
            
            return e;

        }

        #endregion


        #region GetTargetSerialNumber


        /// <summary>
        /// Sends the serial number request without capturing a reply; Process_GetSerialNumber
        /// decodes it later.
        /// </summary>
        public TargetCommunications.enumPacketError Send_GetSerialNumber()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetSerialNumber, TargetCommunications.enumPacketTransmitOptions.Default);
        }

        /// <summary>
        /// Same rule as Process_GetTargetId: type GetSerialNumber and exactly 4 data bytes, read as
        /// a uint in host byte order.
        /// </summary>
        public bool Process_GetSerialNumber(IPacket packet, out uint id)
        {
            id = 0;

            if (packet != null)
            {
                if ((packet.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetSerialNumber) &&
                    (packet.PacketDataLength == 4))
                {
                    id = BitConverter.ToUInt32(packet.PacketData, 0);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skips the Ethernet lookup and the baud retry. It checks only the reply type before
        /// reading 4 bytes from the start of the data.
        /// </summary>
        public TargetCommunications.enumPacketError GetSerialNumber(out uint serialNumber)
        {
            serialNumber = 0;

            TargetCommunications.enumPacketError e = this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetSerialNumber, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                if (this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.GetSerialNumber)
                {
                    serialNumber = BitConverter.ToUInt32(this.lastRxPacket.PacketData, 0);
                }
                else
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return e;
        }


        #endregion

        #endregion


        #region Bootloader Commands


        /// <summary>
        /// The delay is passed as the receive timeout of the request, and the reply is stored in
        /// lastRxPacket.
        /// </summary>
        public TargetCommunications.enumPacketError EnterBootloader(int delay)
        {
            return this.CreateTransmitPacketWithTimeout(TelvotecCommonPacket.enumTelvotecCommonPacketType.EnterBootloader, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, delay);
        }


        #region ResetTarget


        /// <summary>
        /// Sends the restart request without keeping a reply; RestartTarget below is the variant
        /// that stores one.
        /// </summary>
        public TargetCommunications.enumPacketError Send_RestartTarget()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.ResartTarget, TargetCommunications.enumPacketTransmitOptions.Default);
        }

        /// <summary>
        /// Same request as Send_RestartTarget, but the reply goes into lastRxPacket so the error
        /// properties reflect it.
        /// </summary>
        public TargetCommunications.enumPacketError RestartTarget()
        {
            return this.CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.ResartTarget, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
        }


        #endregion

        #endregion


        /// <summary>
        /// Joins the port names of the requested types, serial names first and then Ethernet names.
        /// For example, Serial plus Ethernet with two serial and one Ethernet name gives a
        /// 3-element array; no matching types gives an empty array, never null.
        /// </summary>
        public static string[] PortNames(TargetCommunications.enumSupportedPortTypes portTypes)
        {
            string[] comPorts = new string[] {};
            string[] tmp;
            if ((portTypes & TargetCommunications.enumSupportedPortTypes.Serial) > 0)
            {
                tmp = Telvotec.Communications.Serial.SerialCommunications.PortNames;
                if ((tmp != null) && (tmp.Length > 0))
                {
                    int idx = comPorts.Length;
                    // Grows the result by the number of new names; CopyTo then fills the slots
                    // from the old end index onward.
                    Packet.Packet.ArrayResize(ref comPorts, idx + tmp.Length);
                    tmp.CopyTo(comPorts, idx);
                }
            }

            if ((portTypes & TargetCommunications.enumSupportedPortTypes.Ethernet) > 0)
            {
                tmp = Telvotec.Communications.Ethernet.EthernetCommunications.PortNames;
                if ((tmp != null) && (tmp.Length > 0))
                {
                    int idx = comPorts.Length;
                    Packet.Packet.ArrayResize(ref comPorts, idx + tmp.Length);
                    tmp.CopyTo(comPorts, idx);
                }
            }

            return comPorts;
        }
        #endregion

        #region FileTransfer

        /// <summary>
        /// Drive entry filled by FileTransfer_GetDrives (Name only) or FileTransfer_InitializeDrive
        /// (all fields).
        /// </summary>
        public sealed class FileTransferDriveInfo
        {
            public string Name;
            public TelvotecCommonPacket.enumFileTransferFlagsAttributes Attributes;
            public TelvotecCommonPacket.enumFileTransferVolumeStatus Status;
        }

        /// <summary>
        /// One directory entry decoded by FileTransfer_GetDirectoryContents.
        /// </summary>
        public sealed class FileTransferFileInfo
        {
            public string Name;
            public long Size;
            public TelvotecCommonPacket.enumFileTransferFatAttributes Attributes;
            public DateTime Modified;
        }

        #region Local Functions

        /// <summary>
        /// Used by file transfer functions to allow callers to pass in the file transfer subcommand packet type as first arguement
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, params object[] args)
        {
            // Wraps every file-transfer call in a FileTransfer packet. The subcommand byte goes
            // first in the argument list, followed by the caller's args array as a single element,
            // for the packet class to serialise.
            return CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.FileTransfer, transmitOptions, out rxPacket, new object[] { (byte)packetType, args });
        }

        /// <summary>
        /// Used by file transfer functions to allow callers to pass in the file transfer subcommand packet type as first arguement
        /// </summary>
        protected internal TargetCommunications.enumPacketError CreateTransmitPacketWithTimeout(TelvotecCommonPacket.enumFileTransferSubCommands packetType, TargetCommunications.enumPacketTransmitOptions transmitOptions, out ITelvotecPacket rxPacket, int rxTimeout, params object[] args)
        {
            // Same wrapping as above, with an explicit receive timeout in place of 0.
            return CreateTransmitPacketWithTimeout(TelvotecCommonPacket.enumTelvotecCommonPacketType.FileTransfer, transmitOptions, out rxPacket, rxTimeout, new object[] { (byte)packetType, args });
        }

        #endregion

        #region Get Drives

        /// <summary>
        /// Reply layout: byte 0 echoes GetDrives, byte 1 is the drive count, then 3 ASCII bytes per
        /// drive name. For example, a count of 2 reads names from bytes 2-4 and 5-7. Only Name is
        /// filled in.
        /// </summary>
        public TargetCommunications.enumPacketError FileTransfer_GetDrives(out FileTransferDriveInfo[] driveInfo)
        {
            driveInfo = null; // incase of early abort return

            TargetCommunications.enumPacketError e = this.CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands.GetDrives, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket);
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                // driveInfo stays null unless the reply has at least 2 bytes and echoes the
                // GetDrives subcommand, even when the exchange itself returned NoError.
                if ((this.lastRxPacket != null) && (this.lastRxPacket.PacketDataLength >= 2) && (this.lastRxPacket.PacketData[0] == (byte)TelvotecCommonPacket.enumFileTransferSubCommands.GetDrives))
                {
                    int idx = 1;
                    driveInfo = new FileTransferDriveInfo[(int)this.lastRxPacket.PacketData[idx++]];
                    for (int i = 0; i < driveInfo.Length; i++)
                    {
                        driveInfo[i] = new FileTransferDriveInfo()
                            {
                                Name = this.lastRxPacket.PacketData.GetAsciiString(idx + i * 3, 3),
                            };
                    }
                }
            }
            return e;
        }

        #endregion

        #region Initialize Drive

        /// <summary>
        /// Sends the GetDrives subcommand with a leading byte of 1 and the drive name, waiting up
        /// to 2000 for the reply.
        /// </summary>
        public TargetCommunications.enumPacketError FileTransfer_InitializeDrive(string drive, ref FileTransferDriveInfo drvInfo)
        {

            // Build the data packet
            TargetCommunications.enumPacketError e = this.CreateTransmitPacketWithTimeout(TelvotecCommonPacket.enumFileTransferSubCommands.GetDrives, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, 2000, new object[] { (byte)1, drive });
            if (e == TargetCommunications.enumPacketError.NoError)
            {
                // Fills drvInfo in place only if the caller passed a non-null object and the reply
                // has at least 9 bytes starting with the GetDrives echo. Layout: name in bytes
                // 1-3, attribute flags in byte 4, volume status as a uint in bytes 5-8.
                if ((this.lastRxPacket != null) && (this.lastRxPacket.PacketDataLength >= 9) && (this.lastRxPacket.PacketData[0] == (byte)TelvotecCommonPacket.enumFileTransferSubCommands.GetDrives) && (drvInfo != null))
                {
                    drvInfo.Name = this.lastRxPacket.PacketData.GetAsciiString(1, 3);
                    drvInfo.Attributes = (Telvotec.Communications.TelvotecPacket.TelvotecCommonPacket.enumFileTransferFlagsAttributes)this.lastRxPacket.PacketData[4];
                    drvInfo.Status = (Telvotec.Communications.TelvotecPacket.TelvotecCommonPacket.enumFileTransferVolumeStatus)BitConverter.ToUInt32(this.lastRxPacket.PacketData, 5);
                }
            }
            return e;
        }

        #endregion

        #region Set Working Directory

        /// <summary>
        /// Sends the directory string with the GetSetDirectory subcommand; the result code is the
        /// only output, and the reply is kept in lastRxPacket.
        /// </summary>
        public TargetCommunications.enumPacketError FileTransfer_SetDirectory(string dir)
        {
            return CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands.GetSetDirectory, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, dir);
        }

        #endregion

        #region Get Directory Contents

        /// <summary>
        /// Gets the file information for the file at the supplied fileId.  The fileId starts at 0.  When ready
        /// to start receiving the files, simply set the fileId to 0.  The routine will update the passed in 
        /// fileId variable to the next file.  When the end of the directory has been reached, the fileId will
        /// be set to:
        /// 0xFFFF
        /// 
        /// To read the data for a file, call FileTransfer_ReadFile.
        /// 
        /// </summary>
        public TargetCommunications.enumPacketError FileTransfer_GetDirectoryContents(ref int fileId, out FileTransferFileInfo fileInfo)
        {
            fileInfo = null;

            //Build the transmit packet
            TargetCommunications.enumPacketError e;
            // The file ID is sent as a 16-bit value, so only its low 16 bits reach the target.
            if ((e = this.CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands.GetDirectoryContents, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, (UInt16)fileId)) == TargetCommunications.enumPacketError.NoError)
            {
                int i = 1;
                byte[] d = this.lastRxPacket.PacketData;
                // Record layout: byte 0 subcommand, 1-2 next file ID, 3-10 date block, 11
                // attributes, 12-19 size, 20-23 name length, name from 24 onward. Replies shorter
                // than 24 bytes leave fileInfo null and fileId unchanged.
                if (d.Length >= 24)
                {
                    // Create return object
                    fileInfo = new FileTransferFileInfo();

                    // Get the fileId
                    UInt16 nextFileId = BitConverter.ToUInt16(d, i);
                    i += 2;

                    // Get the date
                    try
                    {
                        // The date block is read as hour d[3], minute d[4], second d[5], day d[6],
                        // month d[7] and a 16-bit year at d[9-10]; byte d[8] is not read.
                        fileInfo.Modified = new DateTime((int)BitConverter.ToInt16(d, i + 6), (int)d[i + 4], (int)d[i + 3], (int)d[i], (int)d[i + 1], (int)d[i + 2]);
                    }
                    catch (Exception ex)
                    {
                        // An invalid date such as month 0 is reported in a dialog, and decoding
                        // continues with Modified left at its default value.
                        Telvotec.Controls.ErrorMessageBox.ShowDialog("ERROR Setting Modified Date", ex);
                    }
                    i += 8;

                    fileInfo.Attributes = (TelvotecCommonPacket.enumFileTransferFatAttributes)d[i++];

                    fileInfo.Size = BitConverter.ToInt64(d, i);
                    i += 8;

                    int nameLen = BitConverter.ToInt32(d, i);
                    i += 4;


                    // Finish strring variables
                    fileInfo.Name = d.GetAsciiString(i, d.Length - i);
                    if (fileInfo.Name.Length != nameLen)
                    {
                        System.Windows.Forms.MessageBox.Show("ERROR Finish reading name");
                    }

                    // Set the session variables
                    fileId = nextFileId;
                }
            }
            return e;
        }

        #endregion

        #region ReadFile

        /// <summary>
        /// Reads one block of a file.  An offset of 0 starts reading the named file; any other offset
        /// requests the block at that offset.
        /// </summary>
        public TargetCommunications.enumPacketError FileTransfer_ReadFile(string fileName, uint offset, out byte[] data)
        {
            // The first block is requested by file name and later blocks by offset alone, so the
            // target has to track which file is open between calls.
            TargetCommunications.enumPacketError e;
            if (offset == 0)
            {
                e = this.CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands.ReadFile, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, fileName);
            }
            else
            {
                e = this.CreateTransmitPacket(TelvotecCommonPacket.enumFileTransferSubCommands.ReadFile, TargetCommunications.enumPacketTransmitOptions.Default, out this.lastRxPacket, offset);
            }

            // Accepts the reply only if it is a FileTransfer packet whose first data byte echoes
            // ReadFile; otherwise data is null, while e may still be NoError.
            if ((e == TargetCommunications.enumPacketError.NoError) && (this.lastRxPacket.PacketType == (byte)TelvotecCommonPacket.enumTelvotecCommonPacketType.FileTransfer) && (this.lastRxPacket.PacketData[0] == (byte)TelvotecCommonPacket.enumFileTransferSubCommands.ReadFile))
            {
                // Drops the echoed subcommand byte. For example, a 513-byte payload yields 512
                // bytes of file data.
                data = new byte[lastRxPacket.PacketDataLength - 1];
                Buffer.BlockCopy(this.lastRxPacket.PacketData, 1, data, 0, this.lastRxPacket.PacketDataLength - 1);
            }
            else
            {
                data = null;
            }

            return e;
        }
        
        #endregion

        #endregion
    }
}

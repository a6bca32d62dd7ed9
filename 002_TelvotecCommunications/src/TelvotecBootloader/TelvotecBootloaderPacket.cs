/*
 * Wraps each bootloader command as a request sent through the inherited CreateTransmitPacket or
 * CreateTransmitPacketWithTimeout helpers. Every call stores the target's reply in the shared
 * lastRxPacket field, and the caller then decodes the reply's PacketData, so a reply is valid only
 * until the next command on this object. The usual sequence is to query the target id, enter the
 * bootloader if the target is not already running one, and optionally adjust the baud rate or
 * target options. After that the caller starts a download, sends hex records and reads status.
 * Multi-byte reply fields are read with BitConverter, which uses host byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Util.ProgressForms;
using Telvotec.Communications;
using System.Windows.Forms;
using System.Threading;
namespace Telvotec.Communications.TelvotecBootloader
{
    //Title: Telvotec Bootloader Packet
    /* Comments: Define the Telvotec Bootloader Packet
     */

    /// <summary>
    /// TelvotecBootloaderPacket defines a Telvotec Bootloader packet.
    /// </summary>
    public class TelvotecBootloaderPacket : TelvotecCommonRequestPacket, ITelvotecPacketTargetOptions
    {


        /// <summary>
        /// TelvotecBootloaderPacket constructor
        /// </summary>
        public TelvotecBootloaderPacket(string portName) :
            base(portName)
        {

        }

        /// <summary>
        /// Resolves the Ethernet device address first and aborts if that fails, then sends
        /// GetTargetID. The reply must carry exactly four data bytes, for example 02 10 00 00 read
        /// on a little-endian host gives 0x1002. Any other reply length is reported as RxPacketErr,
        /// and id stays 0 on every failure path.
        /// </summary>
        public TargetCommunications.enumPacketError GetTargetId(out uint id, TelvotecBootloaderEthernetUnitInfo.UnitFlags unitFlags)
        {
            TargetCommunications.enumPacketError pktErr;
            id = 0;

            if (!EthernetGetDeviceIPAddr(unitFlags))
                return TargetCommunications.enumPacketError.OperationAbort;
            

            // On a serial link a receive timeout can mean the two ends are running at different
            // speeds, so the request is retried once at the other of the two supported rates.
            if ((pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, 0, out lastRxPacket)) == TargetCommunications.enumPacketError.RxTimeout)
            {
                if (serialComms != null)
                {
                    if (serialComms.serialPort.BaudRate == 57600)
                    {
                        // The new rate stays on the port even if the retry also fails, so the next
                        // call to this method tries the original rate again.
                        serialComms.serialPort.BaudRate = 115200;
                        pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, 0, out lastRxPacket);
                    }
                    else if (serialComms.serialPort.BaudRate == 115200)
                    {
                        serialComms.serialPort.BaudRate = 57600;
                        pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, 0, out lastRxPacket);
                    }

                  
                }
            }

            if (pktErr == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                if (lastRxPacket.PacketDataLength == 4)
                {
                    id = BitConverter.ToUInt32(lastRxPacket.PacketData, 0);
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                    return TargetCommunications.enumPacketError.RxPacketErr;
            }

            return pktErr;

        }

        /// <summary>
        /// Target identifiers defined alongside the bootloader ids; no method here reads or returns
        /// them.
        /// </summary>
        public enum enumVelvoVexId
        {
            Target_ARM_Ross_Smart_Valve = 131072,
            Target_ARM_Ross_Serial_Bus_Valve_Controller = 131073,

            Target_ARM_HEC_8000 = 12800,
            Target_ARM_Ralviro_Remote_Terminal = 12802,

        }
        /// <summary>
        /// TelvotecBootloaderTargetStatus
        /// </summary>
        public enum enumTelvotecBootloaderTargetStatus
        {
            /// <summary>
            /// NotConnected is only the default set before a status request. The status is cast
            /// from a single reply byte (0 to 255), so the target can never report -1 itself.
            /// </summary>
            NotConnected = -1,
            Waiting = 0,
            Running,
            Download,
            InvalidChecksum
        }


        /// <summary>
        /// EnterBootloader treats the three bootloader ids as meaning the target is already in its
        /// bootloader. Any other id, the simulator included, triggers a request to enter it.
        /// </summary>
        public enum enumTelvotecBootloaderTargetId
        {
            Target_Simulator = 1,
            Target_HCS12_Bootloader = 0x00001000,
            Target_Coldfire_Bootloader =  0x00001001,
            Target_ARM_Bootloader = 0x00001002,
        }

        /// <summary>
        /// The bits combine, for example Ethernet plus USB gives 5, and the supported value read in
        /// TargetOptions is cast straight to this type.
        /// </summary>
        [FlagsAttribute]
        public enum enumTelvotecBootloaderSupportedTargetOptions
        {
            Ethernet = 1,
            SdCard = 2,
            USB = 4,
            none = 0,
        }

        /// <summary>
        /// The ordinal of each member (0 to 4) is sent as the first 32-bit payload word of a
        /// TargetOptions request. The target echoes it back in the first four reply bytes, and each
        /// TargetOptions overload checks that echo.
        /// </summary>
        public enum enumTelvotecBootloaderTargetOptions
        {
            GetSupported, //return bitmapped supported options byte
            EthernetAllOptions,
            EthernetOption,  //return specific data
            GetAllOptions,
            SetAllOptions,
        };

        /// <summary>
        /// TelvotecBootloaderPacketType defines packet specific options
        /// that are available during a packet transmission.
        /// </summary>
        public enum enumTelvotecBootloaderPacketType
        {
            /// <summary>
            /// Command codes placed in the packet type field; this class sends them alongside the
            /// common packet types inherited from TelvotecCommonPacket.
            /// </summary>
            GetTargetStatus = 1,


            StartDownload = 4,
            DownloadHexRecord = 5,
           
            StopUserProgram = 9,

            EraseUserProgram = 32,

            SetBaudRate = 33,

            SetSerialNumber = 34,

            TargetOptions = 253,

            TargetSpecific = 254,
        }
        /// <summary>
        /// GetTargetStatus - Get the current status from the bootloader.
        /// </summary>
        /// <param name="status">status is updated with the current Bootload status</param>
        /// <returns>A valid TargetCommunications.enumPacketError is returned</returns>
        public TargetCommunications.enumPacketError GetTargetStatus(out enumTelvotecBootloaderTargetStatus status)
        {
            TargetCommunications.enumPacketError packetError;

            status = enumTelvotecBootloaderTargetStatus.NotConnected;

            // The status is only updated when the call succeeds and the reply holds exactly one
            // data byte. Otherwise NotConnected is returned, even if packetError is NoError.
            packetError = CreateTransmitPacket(enumTelvotecBootloaderPacketType.GetTargetStatus, 0, out lastRxPacket);

            if (packetError == TargetCommunications.enumPacketError.NoError
                && lastRxPacket != null && lastRxPacket.PacketDataLength == 1) //data length
            {
                status = (enumTelvotecBootloaderTargetStatus)lastRxPacket.PacketData[0];

            }



            return packetError;
        }

        public TargetCommunications.enumPacketError GetSerialNumber(out uint serialNumber, out uint crpValue)
        {
            TargetCommunications.enumPacketError pktErr;
            

            serialNumber = 0;
            crpValue = 0;

            // Shorter replies are accepted: 4 to 7 data bytes set only the serial number, and 8 or
            // more also set the CRP value. For example, a 6-byte reply leaves crpValue at 0.
            pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetSerialNumber, 0, out lastRxPacket);
            if (pktErr == TargetCommunications.enumPacketError.NoError)
            {
                if (lastRxPacket.PacketDataLength >= 4)
                    serialNumber = BitConverter.ToUInt32(lastRxPacket.PacketData, 0);

                if (lastRxPacket.PacketDataLength >= 8)
                    crpValue = BitConverter.ToUInt32(lastRxPacket.PacketData, 4);
            }

            return pktErr;

        }

        public TargetCommunications.enumPacketError SetSerialNumber(uint serialNumber)
        {
            TargetCommunications.enumPacketError pktErr;

           
            // The serial number travels as the request payload, with no reply data expected.
            pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.SetSerialNumber, 0, out lastRxPacket, serialNumber);

            return pktErr;
        }

        public TargetCommunications.enumPacketError SetSerialNumber(uint serialNumber, uint CRP)
        {
            TargetCommunications.enumPacketError pktErr;

            // Same command as the single-argument overload, with the CRP value appended after the
            // serial number in the payload.
            pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.SetSerialNumber, 0, out lastRxPacket, serialNumber, CRP);

            return pktErr;
        }
        public TargetCommunications.enumPacketError EnterBootloader(bool fTargetSpecific)
        {
           
            TargetCommunications.enumPacketError pktErr;

            // The false path sends the common EnterBootloader command. The true path sends the
            // target-specific command with the single byte 0x1A as its payload.
            if (!fTargetSpecific)
                pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.EnterBootloader, 0, out lastRxPacket);
            else
                pktErr = TargetSpecific((byte)0x1A);



            return pktErr;
        }
     
        /// <summary>
        /// Returns NoError at once, with targetId set, when the target already reports a bootloader
        /// id. If the first id query fails, that error is returned and targetId stays 0. Otherwise
        /// it asks the target to enter the bootloader and polls the id until a reply arrives or
        /// timeout milliseconds pass. A progress form is shown during the wait and disposed at the
        /// end of the using block.
        /// </summary>
        public TargetCommunications.enumPacketError EnterBootloader(int timeout, out enumTelvotecBootloaderTargetId targetId)
        {
            targetId = 0;

            TargetCommunications.enumPacketError pktErr;
            uint id;

           

            if ((pktErr = GetTargetId(out id)) == TargetCommunications.enumPacketError.NoError)
            {
                targetId = (enumTelvotecBootloaderTargetId)id;

                if (targetId != enumTelvotecBootloaderTargetId.Target_HCS12_Bootloader && targetId != enumTelvotecBootloaderTargetId.Target_ARM_Bootloader && targetId != enumTelvotecBootloaderTargetId.Target_Coldfire_Bootloader)
                {
                    using (ThreadedProgressFormThread STAThreadPF = new ThreadedProgressFormThread())
                    {

                        STAThreadPF.SetTitle("Enter Bootloader");
                        STAThreadPF.SetStatusText("Enter Bootloader");

                        // The target-specific fallback is only tried when there is no Ethernet
                        // link. Over Ethernet a failed common request still falls through to the
                        // polling loop below.
                        if ((pktErr = EnterBootloader(false)) != TargetCommunications.enumPacketError.NoError && etherComms == null)
                        {
                            if ((pktErr = EnterBootloader(true)) != TargetCommunications.enumPacketError.NoError)
                            {
                                MessageBox.Show("ERROR Entering bootloader");
                                return TargetCommunications.enumPacketError.OperationAbort;
                            }

                        }

                      

                        // The 500 ms pause gives the target time to restart before the first poll.
                        int tickCount = Environment.TickCount;
                        //wait for the target to respond
                        Thread.Sleep(500);
                        // Polling stops on any successful id reply, whatever id it returns, and
                        // that id becomes targetId.
                        while ((pktErr = GetTargetId(out id)) != TargetCommunications.enumPacketError.NoError)
                        {
                            if (tickCount + timeout < Environment.TickCount)
                            {
                                MessageBox.Show("ERROR Entering bootloader");
                                return TargetCommunications.enumPacketError.OperationAbort;
                            }

                            // After a receive timeout the wait has already been spent inside the
                            // request, so the extra 500 ms sleep is only added for other errors.
                            if (pktErr != TargetCommunications.enumPacketError.RxTimeout)
                                Thread.Sleep(500);

                            // Progress is the share of the timeout already used; for example,
                            // timeout 5000 with 1250 ms elapsed sets position 25.
                            STAThreadPF.SetPosition(100 * (Environment.TickCount - tickCount) / timeout);

                            
                        }

                        targetId = (enumTelvotecBootloaderTargetId)id;

                        Thread.Sleep(250);

                       
                    }
                }
            }


            return pktErr;
            
        }   

        public TargetCommunications.enumPacketError SetBaudRate(Int32 baudRate)
        {
            // No command is sent when there is no serial link or the port already runs at the
            // requested rate, and NoError is reported.
            if (serialComms == null || serialComms.serialPort.BaudRate == baudRate)
                return TargetCommunications.enumPacketError.NoError;
           
            TargetCommunications.enumPacketError pktErr;

            pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.SetBaudRate, 0, out lastRxPacket, baudRate);

            // The local port is switched only after the target has acknowledged the new rate at
            // the old speed, so both ends change together.
            if (pktErr == TargetCommunications.enumPacketError.NoError)
            {
                if (serialComms != null)
                    serialComms.serialPort.BaudRate = baudRate;
                else
                {
                    targetComms.Close();
                    targetComms.Open(baudRate);
                }
            }

            return pktErr;
        }

        public TargetCommunications.enumPacketError StartDownload()
        {
           // Uses a fixed 2000 ms reply timeout, which is also the default in the other
           // StartDownload overloads except the one taking an explicit timeout.
           return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.StartDownload, 0, out lastRxPacket, 2000);
        }
        public TargetCommunications.enumPacketError StartDownload(int timeout)
        {
            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.StartDownload, 0, out lastRxPacket, timeout);
        }

        public TargetCommunications.enumPacketError StartDownload_Type(out int type)
        {
            TargetCommunications.enumPacketError pktErr;

            // type stays -1 unless the call succeeds and the reply carries exactly one data byte.
            type = -1;

            pktErr = CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.StartDownload, 0, out lastRxPacket, 2000);

            if (pktErr == TargetCommunications.enumPacketError.NoError && lastRxPacket.PacketDataLength == 1)
                type = lastRxPacket.PacketData[0];

            return pktErr;
        }

        public TargetCommunications.enumPacketError StartDownload(uint chksum)
        {
            // Sends the image checksum as the payload of StartDownload.
            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.StartDownload, 0, out lastRxPacket, 2000, chksum);
        }

        public TargetCommunications.enumPacketError DownloadHexRecord(string record)
        {
            
            // Each hex record, given as a string or as raw bytes, is one request, and each request
            // waits up to 2000 ms for its acknowledgement.
            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.DownloadHexRecord, 0, out lastRxPacket, 2000, record);
        }

        public TargetCommunications.enumPacketError DownloadHexRecord(byte[] record)
        {

            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.DownloadHexRecord, 0, out lastRxPacket, 2000, record);
        }

        public TargetCommunications.enumPacketError EraseUserProgram()
        {
           // Uses the default timeout of CreateTransmitPacket, unlike the download commands, which
           // set 2000 ms explicitly.
           return CreateTransmitPacket(enumTelvotecBootloaderPacketType.EraseUserProgram, 0, out lastRxPacket);
        }


        public TargetCommunications.enumPacketError StopUserProgram(Int32 delay)
        {
            // delay is passed as the reply timeout of the request, not as data for the target.
            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.StopUserProgram, 0, out lastRxPacket, delay);
        }

        

        public TargetCommunications.enumPacketError EnterISP()
        {
            TargetCommunications.enumPacketError pktErr;

            // Sends the common EnterBootloader command with a one-byte payload of 1. The
            // payload-free form of that command is what EnterBootloader(false) sends.
            pktErr = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.EnterBootloader, 0, out lastRxPacket, (byte)1);


            return pktErr;
        }



        #region ITelvotecPacketTargetOptions Members

        /// <summary>
        /// Sends option 0 (GetSupported). A reply that echoes a different option sets RxPacketErr.
        /// An array shorter than 8 bytes returns false while pktErr stays NoError, so callers must
        /// check the bool result. bootloaderDataVersion defaults to 1 and is read from bytes 8 to
        /// 11 only when the array is at least 12 bytes long.
        /// </summary>
        public bool TargetOptions(out enumTelvotecBootloaderSupportedTargetOptions supportedOptions, out UInt32 bootloaderDataVersion, out TargetCommunications.enumPacketError pktErr)
        {
            supportedOptions = 0;
            bootloaderDataVersion = 1;

            if ((pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.TargetOptions, 0, out lastRxPacket, 0u))
                == TargetCommunications.enumPacketError.NoError && lastRxPacket.PacketDataLength >= 4)
            {

                byte[] pkt = lastRxPacket.PacketData;

                enumTelvotecBootloaderTargetOptions option;

                option = (enumTelvotecBootloaderTargetOptions)BitConverter.ToUInt32(pkt, 0);

                if (option != enumTelvotecBootloaderTargetOptions.GetSupported)
                {
                    pktErr = TargetCommunications.enumPacketError.RxPacketErr;
                    return false;
                }

                if (pkt.Length < 8)
                    return false;

                supportedOptions = (enumTelvotecBootloaderSupportedTargetOptions)BitConverter.ToUInt32(pkt, 4);

                if( pkt.Length >= 12 )
                    bootloaderDataVersion = BitConverter.ToUInt32(pkt, 8);



                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends option 1 (EthernetAllOptions). The reply array must be exactly the setup structure
        /// size plus the four-byte echo. On failure ethSetup is left as a freshly constructed
        /// instance rather than null.
        /// </summary>
        public bool TargetOptions(out TelvotecBootloaderEthernetSetup ethSetup, out TargetCommunications.enumPacketError pktErr)
        {
            ethSetup = new TelvotecBootloaderEthernetSetup();


            if ((pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.TargetOptions, 0, out lastRxPacket, 1u))
                == TargetCommunications.enumPacketError.NoError && lastRxPacket.PacketDataLength >= 4)
            {

                byte[] pkt = lastRxPacket.PacketData;

                enumTelvotecBootloaderTargetOptions option;

                option = (enumTelvotecBootloaderTargetOptions)BitConverter.ToUInt32(pkt, 0);

                if (option != enumTelvotecBootloaderTargetOptions.EthernetAllOptions)
                {
                    pktErr = TargetCommunications.enumPacketError.RxPacketErr;
                    return false;
                }

                if (pkt.Length != ethSetup.StructSize + 4)
                    return false;

                ethSetup = TelvotecBootloaderEthernetSetup.FromByteArray(pkt, 4);

                

                return true;
            }

            return false;
        }

        public TargetCommunications.enumPacketError TargetOptions(TelvotecBootloaderEthernetSetup ethSetup)
        {      


            // The same option code 1 used for reading is sent here followed by the setup, with a
            // 1000 ms reply timeout.
            return CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.TargetOptions, 0, out lastRxPacket, 1000, 1u, ethSetup);

        }

        /// <summary>
        /// Sends option 3 (GetAllOptions) followed by a 16-bit key of 0. Everything after the
        /// four-byte echo becomes the setup data; for example, a 10-byte reply gives 6 bytes of
        /// setup data. Replies shorter than 6 data bytes, or with a wrong echo, return false with
        /// setup set to null.
        /// </summary>
        public bool TargetOptions(enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions, out TelvotecBootloaderAllOptions setup, out TargetCommunications.enumPacketError pktErr)
        {
            UInt16 AnyKey = 0;

            if ((pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.TargetOptions, 0, out lastRxPacket, 3u, AnyKey))
                == TargetCommunications.enumPacketError.NoError)
            {

                byte[] pkt = lastRxPacket.PacketData;

                enumTelvotecBootloaderTargetOptions option;

                option = (enumTelvotecBootloaderTargetOptions)BitConverter.ToUInt32(pkt, 0);

                if (option != enumTelvotecBootloaderTargetOptions.GetAllOptions)
                {
                    pktErr = TargetCommunications.enumPacketError.RxPacketErr;
                    setup = null;
                    return false;
                }

                if (lastRxPacket.PacketDataLength >= 6)
                {
                    byte[] setupData = new byte[pkt.Length - 4];

                    System.Buffer.BlockCopy(pkt, 4, setupData, 0, setupData.Length);

                  

                    setup = new TelvotecBootloaderAllOptions(setupData, supportedTargetOptions);


                    return true;
                }
            }

            setup = null;

            return false;
        }

        public TargetCommunications.enumPacketError TargetOptions(TelvotecBootloaderAllOptions setup)
        {

            UInt16 AnyKey = 0;


            TargetCommunications.enumPacketError pktErr;

            // Sends option 4 (SetAllOptions), the 16-bit key of 0 and the raw setup bytes, with a
            // 1000 ms reply timeout.
            pktErr = CreateTransmitPacketWithTimeout(enumTelvotecBootloaderPacketType.TargetOptions, 0, out lastRxPacket, 1000, 4u, AnyKey, setup.data);

            return pktErr;

        }
        #endregion

        /// <summary>
        /// The arguments are passed unchanged as the payload of a TargetSpecific command, so the
        /// target defines their meaning.
        /// </summary>
        public TargetCommunications.enumPacketError TargetSpecific(params object[] args)
        {
            
            return CreateTransmitPacket(enumTelvotecBootloaderPacketType.TargetSpecific, 0, out lastRxPacket, args);
        }

        /// <summary>
        /// rxData stays null when the call fails or the reply has no data bytes. Otherwise it
        /// receives its own copy of the reply data, so it stays intact after later commands replace
        /// lastRxPacket.
        /// </summary>
        public TargetCommunications.enumPacketError TargetSpecific(byte[] txData, out byte[] rxData)
        {
            TargetCommunications.enumPacketError pktErr;
            rxData = null;

            if ((pktErr = CreateTransmitPacket(enumTelvotecBootloaderPacketType.TargetSpecific, 0, out lastRxPacket, txData)) == TargetCommunications.enumPacketError.NoError)
            {
                if (lastRxPacket.PacketDataLength > 0)
                {
                    rxData = new byte[lastRxPacket.PacketDataLength];
                    lastRxPacket.PacketData.CopyTo(rxData, 0);
                }
            }

            return pktErr;
        }
    }

   
    
}

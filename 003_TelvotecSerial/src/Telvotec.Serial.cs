namespace Telvotec.Serial
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using System.IO.Ports; 
    public class EZLadderPacket
    {
        private const int DefaultTimeout = 500;

        public delegate void ReceivePacketEventHandler(byte[] data);
        public delegate void PacketErrorEventHandler(EZLadderPacket.enumPKT_ERR error); 
        public delegate void ReceiveByteEventHandler(byte data); 

        public enum enumPKT
        {
            PKT_SOH = 0x01,
        };
            
        public enum enumFlowControl
        {
            XON = 0x11,
            XOFF = 0x13,
        };

        /// <summary>
        /// Byte offsets in a plain packet; the checksum follows the LEN data bytes.
        /// </summary>
        public enum enumPKT_POS
        {
            PKT_POS_SOH = 0,    /* packet start charactor */
            PKT_POS_TYPE = 1,   /* packet type */
            PKT_POS_LEN = 2,    /* length of packet data */
            PKT_POS_DATA = 3    /* position of packet data */
        }

        public enum enumPKT_POS_TYPE
        {
            PKT_TYPE_STATUS = 1,                    /* returns  STATUS */
            PKT_TYPE_RMEM = 2,                      /* receive memory packet */
            PKT_TYPE_WMEM = 3,                      /* transmit memory packet */
            PKT_TYPE_DOWNLOAD = 4,                  /* Starts Download */
            PKT_TYPE_HEX = 5,                       /* packet containing an hex record to be programmed */
            PKT_TYPE_ACK = 6,                       /* acknowledgment of a received packet */
            PKT_TYPE_NACK = 7,                      /* ackack */
            PKT_TYPE_START = 8,                     /* starts logical device */
            PKT_TYPE_STOP = 9,                      /* stops logical device */
            PKT_TYPE_GET_LDINFO = 10,               /* get the logical device download and scan status */
            PKT_TYPE_GET_TAR_INFO = 11,             /* get the target information */
            PKT_TYPE_RAW_EX_ADDR = 12,              /* packet containing bits 32..4 of base address where raw data will be programmed */
            PKT_TYPE_RAW_OFFSET = 13,               /* packet containing raw data packet offset */
            PKT_TYPE_RAW_DATA = 14,                 /* packet containing raw data records to be programmed */
            PKT_TYPE_RAW_EXSEG_ADDR = 15,           /* packet containing address of first HEC hex record from external segment 0x40300 */
            PKT_TYPE_RAW_EOF = 16,                  /* end of binary data transfer */
            PKT_TYPE_RD_BOOL = 17,                  /* read bool */
            PKT_TYPE_RD_INT = 18,                   /* read integer */
            PKT_TYPE_RD_REAL = 19,                  /* read real */
            PKT_TYPE_WR_BOOL = 20,                  /* write bool */
            PKT_TYPE_WR_INT = 21,                   /* write integer */
            PKT_TYPE_WR_REAL = 22,                  /* write real */
            PKT_TYPE_GET_SCAN_TIME = 23,            /* return ladder scan time */
            PKT_TYPE_GET_TARGET_ID = 24,            /* returns target ID */
            PKT_TYPE_PING = 25,                     /* just returns an ACK */
            PKT_TYPE_BOOTLOADER = 26,               /* enter bootloader - device specific */
            PKT_TYPE_RESTART_TARGET = 27,           /* restart target controller */
            PKT_TYPE_GET_ENCRYPT = 28,              /* returns encrypt type */
            PKT_TYPE_ENCRYPT_XOR = 29,              /* XOR encryption */
            PKT_TYPE_GET_TARGET_ID_STR = 30,        /* returns target ID string */
            PKT_TYPE_ERASE_EEPROM = 31,             /* erases the EEPROM */
            PKT_TYPE_ERASE_USER_PROGRAM = 32,       /* erase all program sectors not in BOOT CODE or SYSTEM CODE areas */
            PKT_TYPE_SET_BAUD_RATE = 33,            /* Sets baud rate - device specific */
            PKT_TYPE_SET_SERIAL_NUMBER = 34,        /* program the serial # */
            PKT_TYPE_GET_SERIAL_NUMBER = 35,        /* return the serial # */
            
            PKT_TYPE_TARGET_SPECIFIC = 0xfe,        /* target specific packets */
        };

        /* enumerations for target specific commands */
        public enum enumPKT_TYPE_TARGET_SPECIFIC
        {
            /* DF10x and J1939 targets only  */
            CMD_TARGET_SPECIFIC_GET_DATETIME = 0,   /* get the date and time from the target */
            CMD_TARGET_SPECIFIC_SET_DATETIME = 1,   /* set the date and time of the target */

            CMD_TARGET_SPECIFIC_OPTICAN = 2,

            CMD_TARGET_SPECIFIC__BOOTLOADER = 26,   /* enter bootloader - device specific */
        };
        
        public enum enumDWNLD
        {
            DWNLD_HEX = 1,
            DWNLD_RAW_DATA = 2,
        };
            
        /// <summary>
        /// These values also arrive from the target as the signed data byte of a NACK reply; see
        /// BuildTxRxPacket.
        /// </summary>
        public enum enumPKT_ERR
        {
            PKT_ERR_FILE_CLOSED = -1,
            PKT_ERR_INVALID_TYPE = -2,                  /* invalid packet type */
            PKT_ERR_TX_ERROR = -3,
            PKT_ERR_RX_TIMEOUT = -4,                    /* rx timeout */
            PKT_ERR_RX_NO_RESPONSE = -5,                /* command doesn't warrant a response packet */
            PKT_ERR_RX_PKT_ERR = -6,                    /* command doesn't warrant a response packet */
            PKT_ERR_CHKSUM = -7,
            PKT_ERR_NACK = -8,
            PKT_ERR_LEN = -9,
            PKT_ERR_PP_BUSY = -11,
            PKT_ERR_PKT_FORMAT_ERROR = -12,

            /* programming errors different from 0x7F status */
            PKT_ERR_PRG_FLASH_PROGRAM_FAILED = -20,
            PKT_ERR_PRG_FLASH_NOT_READY = -21,
            PKT_ERR_PRG_NO_USER_PROGRAM = -22, /* no user program after erase */

            /* S-record errors */
            PKT_ERR_SREC_NOT_SREC = -25,
            PKT_ERR_SREC_LEN_TO_BIG = -26,
            PKT_ERR_SREC_CHKSUM_ERR = -27,
            PKT_ERR_SREC_INVALID_DOWNLOAD_ADDR = -28,

        };

        public enum enumTAR
        { // supported targets, keep in sync with EZTalk and ez_dwnld_tar and ldApp.h
            RESERVED                            = 0x0000,
            TAR_SIMULATOR                       = 0x0001,
            TAR_TTA_NORVODEX                       = 0x0007,
            TAR_TTA_VALBERA						= 0x0008,
            TAR_HCS12_PLC_ON_CHIP						= 0x0101,
            TAR_HCS12_VELRAVIK_RLC					= 0x0103,
            TAR_HCS12_PLC_ON_CHIP_MODULE				= 0x0104,
			TAR_HCS12_PCS_1XX							= 0x0105,
			TAR_HCS12_PCS_2XX							= 0x0106,
            TAR_COLDFIRE_MCF5282_GENERIC                = 0x0800,
            TAR_ARM_LPC2XXX_GENERIC                 = 0x0801,   // LPC2378-201
            TAR_HCS12_BOOTLLOADER                       = 0x1000,
            TAR_COLDFIRE_BOOTLLOADER                    = 0x1001,
            TAR_HCS12_EBB_128K							= 0x2000,
            TAR_HCS12_EBB_256K							= 0x2001,
            TAR_HCS12_SOLVES_IT							= 0x2010,
            TAR_HCS12_HEC_1000							= 0x3000,
            TAR_HCS12_HEC_1100							= 0x3001,
            TAR_HCS12_JALRITO_FILLER_HEAD_CNTRL		= 0x10000,
            TAR_HCS12_NORTANOR_ADVANTAGE_SERIES		= 0x10100,
            TAR_HCS12_EVLETRO_WPS					= 0x10200,
        }

        public event ReceivePacketEventHandler OnReceivePacketEvent;        // received a packet. Called from the Serial thread
        public event PacketErrorEventHandler OnPacketError;                 // packed error. Called from the Serial thread
        public event ReceiveByteEventHandler OnReceiveByteEvent;            // received a byte. Called from the Serial thread

        private byte[] packet;
        private int packetIndex;
        private int packetLength;
        private int lastRx;
        private enumPKT_ERR _error;
        private bool _xorEncryption;
        
        byte[] rxPkt;
        byte[] txData;
        static AutoResetEvent PacketRx = new AutoResetEvent(false);
        public SerialPort port;
        Thread SerialThread;
        
        volatile bool transmit;	// used to determine if we're ready to tx
        volatile bool _abort;	// abort the thread

        private string ComPort;
        private int BaudRate;
        private Parity parity;
        private StopBits stopBits;
        private int dataBits;

        public enumPKT_ERR GetLastError
        {
            get
            {
                return _error;
            }
            set
            {
            }
        }

        private int _timeout;
        /// <summary>
        /// Longest gap in ms allowed between bytes of one received packet. The reply wait in
        /// BuildTxRxPacket uses its own timeout.
        /// </summary>
        public int Timeout  // timeout value in ms
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        public bool Encryption  // true if encryption is used
        {
            get
            {
                return _xorEncryption;
            }
            set
            {
                _xorEncryption = value;
            }
        }

        private bool _IsOpen;
        public bool IsOpen  // true if the port is open
        {
            get
            {
                return _IsOpen;
            }
            set
            {
            } 
        }

        public EZLadderPacket(int Timeout)
        {
            packetIndex = 0;
            packetLength = -1;
            lastRx = 0;
            packet = new byte[0];
            _abort = false;
            _IsOpen = false;
            _timeout = Timeout;
            transmit = false;
        }
        
        public bool Open(string ComPort, int BaudRate, Parity parity, StopBits stopBits, int dataBits)
        {
            this.ComPort = ComPort;
            this.BaudRate = BaudRate;
            this.parity = parity;
            this.stopBits = stopBits;
            this.dataBits = dataBits;
            _abort = false;
            // PacketRx is static, so all instances share one event, and each Open replaces it.
            PacketRx = new AutoResetEvent(false);
			port = new Telvotec.Serial.SerialPort();
            port.serialEvents.OnReceiveByteEvent += new Telvotec.Serial.SerialEvents.ReceiveByteEventHandler(serialEvents_OnReceiveByteEvent);
            // On failure no thread is started and IsOpen stays false.
            if (!port.Open(ComPort, BaudRate, parity, stopBits, dataBits))
                return false;

            try
            {
				SerialThread = new Thread(new ThreadStart(ThreadProc));
				SerialThread.Start();
				// Spins until the thread is running, so IsOpen becomes true only once packets can
				// be sent.
				do
				{

				} while (SerialThread.IsAlive == false);
                
                _IsOpen = true;
            }

            catch
            {
                return false;
            }     
            return true;
        }

        public void Close()
        {
            _abort = true;  // tell thread to exit

            // SerialThread is null if Open never got as far as starting it.
            while (SerialThread != null && SerialThread.IsAlive)
            {
                Thread.Sleep(1);
            }
            _IsOpen = false;

        }

        public void ThreadProc()
        {
            while (!_abort)    // if true exit thread
            {
                if (transmit)   // do we have a request to transmit?
                {
                    // Writes happen only on this thread, which polls the transmit flag about once
                    // a millisecond.
                    port.WriteData(txData, txData.Length); // then send the data
                    transmit = false;
                }
                Thread.Sleep(1);
            }
            // The port is closed on this thread after the loop ends, so Close only has to wait for
            // the thread to exit.
            port.Close();
        }

        /// <summary>
        /// Only the first count bytes are summed. Callers pass the index of the checksum slot, so
        /// the checksum itself is excluded.
        /// </summary>
        public byte CalcChecksum(byte[] data, int count)
        {
            byte chk = 0;
            for(int i=0; i<count; i++)
            {
                chk -= data[i];
            }
            // Subtracting each byte from zero and then inverting gives the byte sum minus one, mod
            // 256. For a PING request 01 19 00 the sum is 0x1A, so the checksum is 0x19.
            return (byte)(chk ^ 0xFF);
        }

        // Build a packet upon receiving a binary byte

        private void serialEvents_OnReceiveByteEvent(Telvotec.Serial.SerialPort serialPort, byte data, int tickCount)
    {
        if (OnReceiveByteEvent != null)
            OnReceiveByteEvent(data);

        // Bytes before an SOH are ignored, which resynchronises the stream after noise or a
        // dropped packet.
        if (packetIndex == 0 && data != 1)
        { // SOH char must be 1st byte in packet
        }
        else if (packetIndex == 0)
        {
        	Array.Resize<byte>(ref packet, packet.Length + 1);
            packet[packetIndex++] = data;
            lastRx = tickCount;
        }
        // if Rx timeout then reset
        // no need to detect timeout on 1st byte because indexRx is set = 0
        else if (tickCount - lastRx > _timeout)  
        {
        	// A gap longer than _timeout ms between bytes of one packet drops the partial packet.
        	// The gap is only noticed when the next byte arrives, and that byte is discarded too,
        	// so a new packet must begin with a fresh SOH. Subtracting int TickCount values stays
        	// correct when the counter wraps.
        	packet = new byte[0];
            packetIndex = 0;
            packetLength = -1;
            if (OnPacketError != null)
                OnPacketError(enumPKT_ERR.PKT_ERR_RX_TIMEOUT);
        }
        // Rx 2nd byte
        else if (packetIndex == (int)enumPKT_POS.PKT_POS_LEN) 
        {
            // The length byte counts data bytes only, and packetIndex is compared as a zero-based
            // index. A packet is therefore LEN + 4 bytes: SOH, TYPE, LEN, data, checksum. With LEN
            // = 2, packetLength is 5 and the checksum arrives at index 5, the sixth byte.
            packetLength = data + 3;  // now we know how many bytes there should be, +1 for SOH, +1 for LEN, +1 for chksum
            Array.Resize<byte>(ref packet, packet.Length + 1);
            packet[packetIndex++] = data;
            lastRx = tickCount;
        }
        // We havre the last byte
        else if (packetIndex == packetLength)
        {
            {
                Array.Resize<byte>(ref packet, packet.Length + 1);
                packet[packetIndex] = data;
            }

            // decrypt
            if (packet[(int)enumPKT_POS.PKT_POS_TYPE] == (int)enumPKT_POS_TYPE.PKT_TYPE_ENCRYPT_XOR)  // if encrypted
            {
                // An encrypted frame is SOH, 29, LEN+2, then TYPE, LEN and data each XORed with
                // the key, then the key itself as the last byte. The key is the plain packet's
                // checksum. This rebuilds the plain packet in place: bytes from index 3 move down
                // two places while being XORed, and the key is put back after the data as the
                // checksum. With one data byte D and checksum C, 01 1D 03 T^C 01^C D^C C becomes
                // 01 T 01 D C.
                byte xorchar = packet[packetIndex];
                byte len = packet[(int)enumPKT_POS.PKT_POS_LEN];
                int i;
                {
                    for (i = 0; i < len; i++)
                    {
                        packet[1 + i] = (byte)(packet[(1 + i + 2)] ^ xorchar);
                    }
                }
                packet[1 + i] = xorchar;

                // Here packetLength is the plain LEN + 5. Subtracting 3 and adding 2 below gives
                // LEN + 4, the plain packet size, so the two leftover bytes at the end are
                // dropped.
                packetLength -= 3;	// remove length due to xor encryption

                // extract packet
                rxPkt = new byte[packetLength + 2];// trim off junk at end due to xor encryption
                Array.Copy(packet, rxPkt, packetLength + 2);
            }
            else
            {
                rxPkt = new byte[packet.Length];
                Array.Copy(packet, rxPkt, packet.Length);
            }

            byte chk;
            // The checksum is checked on the plain packet, after decryption, over every byte but
            // the last.
            chk = CalcChecksum(rxPkt, rxPkt.Length-1);
            if (rxPkt[rxPkt.Length - 1] != chk)
            {
                if (OnPacketError != null)
                    OnPacketError(enumPKT_ERR.PKT_ERR_CHKSUM);
            }
            else
            {
                // Signal and callback happen only when the checksum matches. rxPkt is assigned
                // before Set, so a thread released in BuildTxRxPacket reads this packet.
                PacketRx.Set();
                if (OnReceivePacketEvent != null)
                {
                    OnReceivePacketEvent(rxPkt);
                }
            }
            packet = new byte[0];
            packetIndex = 0;
            packetLength = -1;
        }
        else
        {
	        Array.Resize<byte>(ref packet, packet.Length+1);
	        packet[packetIndex++] = data;
            lastRx = tickCount;
        }
    }


        public bool BuildTxPacket(enumPKT_POS_TYPE pktType, byte[] data)
        {
            int i = 0;
            int j;
            // Four bytes hold SOH, TYPE, LEN and checksum; data goes after LEN. LEN is data.Length
            // cast to a byte, so data must be at most 255 bytes, or 253 with encryption since LEN
            // grows by 2.
            byte[] transmitData = new byte[4];  // at least this much
            if (data != null)
            {
                Array.Resize<byte>(ref transmitData, transmitData.Length + data.Length);
            }
            transmitData[i++] = (byte)enumPKT.PKT_SOH;
            transmitData[i++] = (byte)pktType;
            if (data != null)
            {
                transmitData[i++] = (byte)data.Length;
                Buffer.BlockCopy(data, 0, transmitData, i, data.Length);
                i += data.Length;
            }
            else
            {
                // Null data is sent as LEN 0 with no data bytes.
                transmitData[i++] = 0;
            }
            transmitData[i] = CalcChecksum(transmitData, i);
            i++;

            // XOR encryption
            if (Encryption)
            {
                Array.Resize<byte>(ref transmitData, transmitData.Length + 2);

                byte xorchar = transmitData[i - 1];
                // Runs backwards because each byte moves two places right within the same buffer.
                // Going forwards would overwrite TYPE, LEN and data before they were read. The key
                // is the checksum just computed, so the receiver uses the last byte both to
                // decrypt and to verify.
                for (j = i - 2; j >= (int)enumPKT_POS.PKT_POS_TYPE; j--)
                {
                    byte temp = (byte)(transmitData[j] ^ xorchar);
                    transmitData[j + 2] = temp;
                }
                transmitData[(int)enumPKT_POS.PKT_POS_TYPE] = (byte)enumPKT_POS_TYPE.PKT_TYPE_ENCRYPT_XOR;
                // Counts the encrypted TYPE and LEN copies, so the receiver's LEN + 3 rule still
                // lands on the key byte.
                transmitData[(int)enumPKT_POS.PKT_POS_LEN] += 2;
                transmitData[i + 1] = xorchar;
                i += 2;
            }


            // This only queues the packet: ThreadProc sends txData when it sees transmit set, so
            // txData must be assigned first. A second call before the thread sends replaces the
            // queued packet. Always returns true.
            txData = transmitData;
            transmit = true;
            return true;
        }


        public bool BuildTxPacket(enumPKT_POS_TYPE pktType)
        {
            return BuildTxPacket(pktType, null);
        }

            
        public bool BuildTxRxPacket(enumPKT_POS_TYPE pktType, byte[] data, int nCommTimeout)
        {
            // At most two sends, 20 ms apart; a timeout on the first send just resends the same
            // packet.
            int nRetry = 2;
            // Clearing the event and rxPkt first means only a packet arriving after this point can
            // satisfy the wait.
            PacketRx.Reset();
            rxPkt = null;

            while (nRetry-- > 0)
            {
                if (BuildTxPacket(pktType, data))
                {
                    if (PacketRx.WaitOne(nCommTimeout, true))
                    {

                        if (rxPkt != null)
                        {
                            // Any reply other than NACK, including a plain ACK, counts as success
                            // and is left in rxPkt for the caller.
                            if (rxPkt[(int)EZLadderPacket.enumPKT_POS.PKT_POS_TYPE] == (int)EZLadderPacket.enumPKT_POS_TYPE.PKT_TYPE_NACK)
                            {
                                int val = rxPkt[(int)EZLadderPacket.enumPKT_POS.PKT_POS_DATA];
                                // The first data byte is a signed error code: 0xF9 becomes 249 -
                                // 256 = -7, PKT_ERR_CHKSUM.
                                if ((val & 0x80) > 0)
                                {
                                    val -= 0x100;
                                }
                                _error = (EZLadderPacket.enumPKT_ERR)val;
                                return false;
                            }
                            return true;
                        }
                        _error = EZLadderPacket.enumPKT_ERR.PKT_ERR_RX_PKT_ERR;
                        return false;
                    }
                    else if (nRetry == 0)
                    {
                        _error = EZLadderPacket.enumPKT_ERR.PKT_ERR_RX_TIMEOUT;
                        return false;
                    }
                }
                else
                {

                }
                Thread.Sleep(20);
            }
            _error = EZLadderPacket.enumPKT_ERR.PKT_ERR_RX_TIMEOUT;
            return false;
        }

        public bool BuildTxRxPacket(enumPKT_POS_TYPE pktType, byte[] data)
        {
            return BuildTxRxPacket(pktType, data, DefaultTimeout);
        }
        public bool BuildTxRxPacket(enumPKT_POS_TYPE pktType)
        {
            return BuildTxRxPacket(pktType, null);
        }

        public bool BuildTxRxPacket(enumPKT_POS_TYPE pktType, int nCommTimeout)
        {
            return BuildTxRxPacket(pktType, null, nCommTimeout);
        }
        
        public bool GetTargetID(out uint id)
        {
            id = 0;
            if (BuildTxRxPacket(enumPKT_POS_TYPE.PKT_TYPE_GET_TARGET_ID, DefaultTimeout))
            {
                // The ID is accepted only when the reply carries exactly four data bytes.
                // BitConverter reads them in the host byte order.
                if (rxPkt[(int)enumPKT_POS.PKT_POS_LEN] == 4)
                {
                    id = BitConverter.ToUInt32(this.rxPkt, (int)enumPKT_POS.PKT_POS_DATA);
                    return true;
                }
            }
            return false;
        }

        public bool SendTargetSpecific(byte[] data)
        {
            return BuildTxRxPacket(enumPKT_POS_TYPE.PKT_TYPE_TARGET_SPECIFIC, data);
        }

        public bool SendTargetSpecific(byte[] data, int nCommTimeout)
        {
            return BuildTxRxPacket(enumPKT_POS_TYPE.PKT_TYPE_TARGET_SPECIFIC, data, nCommTimeout);
        }
    }

    public class SerialPort : System.IO.Ports.SerialPort
    {
        public SerialEvents serialEvents;


        public string Name
        {
            get
            {
                return "SerialPort";
            }
        }

        public string Description
        {
            get
            {
                return "Serial Port";
            }
        }

        public bool EnableProperties
        {
            get
            {
                return true;
            }
        }

        public SerialPort()
            : base()
        {
            serialEvents = new SerialEvents();
        }

        ~SerialPort()
        {
            serialEvents = null;
        }

        public virtual void Open()
        {
            base.Open();
            Handshake = Handshake.None;
            WriteTimeout = 500;
            DiscardNull = false;
            ReadTimeout = 10;
            // Anything buffered before this point is dropped.
            DiscardInBuffer();
            DiscardOutBuffer();
            // The handler is added on every Open and removed in Close, so each Open must be paired
            // with a Close or bytes are delivered more than once.
            DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        /// <summary>
        /// Opens a serial port with the specified configuration settings.
        /// </summary>
        /// <param name="name">Name of the port, e.g. COM1.</param>
        /// <param name="baudRate">Baud rate.</param>
        /// <param name="parity">Parity.</param>
        /// <param name="stopBits">Stop bits.</param>
        /// <param name="dataBits">Data bits.</param>
        /// <param name="encoding">Text encoding of the port.</param>
        /// <returns>Returns true if the port was opened.</returns>
        public bool Open(
            string name,
            int baudRate,
            Parity parity,
            StopBits stopBits,
            int dataBits,
            System.Text.Encoding encoding
            )
        {

            PortName = name;
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
            Encoding = encoding;
            try
            {
                Open();
            }
            catch (Exception e)
            {
                // On failure the port is disposed and the error is shown in a modal message box;
                // callers only see false.
                Dispose(); // must call to release the SerialPort.
                MessageBox.Show(e.Message, "ERROR Opening Serial Port");
                return false;
            }
            return true;
        }

        public bool Open(
            string name,
            int baudRate,
            Parity parity,
            StopBits stopBits,
            int dataBits
            )
        {
            // Encoding only affects text methods; this class reads and writes raw bytes.
            return Open(name, baudRate, parity, stopBits, dataBits, System.Text.Encoding.UTF8);

        }

        public virtual void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // DataReceived runs on a thread-pool thread, so every receive callback, including the
            // packet parser, runs there. Each byte gets its own TickCount stamp for the inter-byte
            // timeout.
            while (BytesToRead > 0)
                serialEvents.Raise_ReceiveByteEvent(this, (byte)ReadByte(), Environment.TickCount);
        }


        public virtual bool Close()
        {
            try
            {
                base.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "ERROR Closing Serial Port");
            }
            // The port is disposed after closing; EZLadderPacket.Open creates a new port object
            // each time.
            DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
            Dispose(); // must call to release the SerialPort.
            return true;
        }

        /// <summary>
        /// Writes data to the current SerialPort.
        /// </summary>
        public bool WriteData(byte[] data, int numBytes)
        {
            // Returns false without writing when the port is closed or Write throws, for example
            // on exceeding the 500 ms WriteTimeout. Exceptions go to OnExceptionEventHandler, not
            // to the caller.
            if (IsOpen)
            {
                try
                {
                    Write(data, 0, numBytes);
                }
                catch (Exception e)
                {
                    serialEvents.Raise_ExceptionEventHandler(this, e, "Telvotec.Serial.SerialPort.WriteData", Environment.TickCount);
                    return false;
                }

                // The copy gives listeners an array of exactly numBytes, separate from the
                // caller's buffer.
                byte[] tmp = new byte[numBytes];
                Buffer.BlockCopy(data, 0, tmp, 0, numBytes);
                serialEvents.Raise_TransmitDataEvent(this, tmp, Environment.TickCount);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Serial port properties are not displayed; always returns false.
        /// </summary>
        public bool DisplayProperties()
        {
            return false;
        }
    }

    public class SerialEvents
    {
        public delegate void ReceiveByteEventHandler(SerialPort serialPort, byte data, int tickCount);
        public delegate void TransmitDataEventHandler(SerialPort serialPort, byte[] data, int tickCount);
        public delegate void ExceptionEventHandler(SerialPort serialPort, Exception ex, string src, int tickCount);

        public event ReceiveByteEventHandler OnReceiveByteEvent;
        public event TransmitDataEventHandler OnTransmitDataEvent;
        public event ExceptionEventHandler OnExceptionEventHandler;

        public SerialEvents()
        {
        }

        public void Raise_ReceiveByteEvent(SerialPort serialPort, byte data, int tickCount)
        {
            if (OnReceiveByteEvent != null)
                OnReceiveByteEvent(serialPort, data, tickCount);
        }

        public void Raise_TransmitDataEvent(SerialPort serialPort, byte[] data, int tickCount)
        {
            if (OnTransmitDataEvent != null)
                OnTransmitDataEvent(serialPort, data, tickCount);
        }

        public void Raise_ExceptionEventHandler(SerialPort serialPort, Exception ex, string src, int tickCount)
        {
            if (OnExceptionEventHandler != null)
                OnExceptionEventHandler(serialPort, ex, src, tickCount);
        }

    }

    /// <summary>
    /// This class loads plugin dll's and populates the interface menu with their MainMenuItem's
    /// </summary>
    public class Interfaces
    {
        static System.Collections.ArrayList listSerialPorts = null;
        static System.Collections.ArrayList listMainMenuItems = null;


        /// <summary>
        /// Initialize the list of Interfaces
        /// </summary>
        /// <param name="path">path of dlls to look for</param>
        public static void Init(String path)
        {
            // If not list start, create it on the first pass.
            if (listSerialPorts == null) listSerialPorts = FindInterfaces(path, typeof(Telvotec.Serial.SerialPort));

            // If not list start, create it on the first pass.
            if (listMainMenuItems == null) listMainMenuItems = FindInterfaces(path, typeof(IMainMenuItem));
        }

        /// <summary>
        /// Loads every .dll in path and creates one instance of each public concrete class
        /// assignable to typeInterface, using its parameterless constructor. A file or type that
        /// fails is written to the console and skipped, so the result can be empty but never null.
        /// </summary>
        private static System.Collections.ArrayList FindInterfaces(String path, System.Type typeInterface)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            string[] asmfiles;
            asmfiles = System.IO.Directory.GetFiles(path, "*.dll");
            for (int i2 = 0; i2 < asmfiles.Length; i2++)
            {
                try
                {
                    System.Reflection.Assembly Asm;
                    // Load the assembly from the file.
                    Asm = System.Reflection.Assembly.LoadFile(asmfiles[i2]);

                    if (Asm != null)
                    {
                        // Get a list of all exported types in this assembly.
                        System.Type[] types = Asm.GetExportedTypes();

                        // If any types are found...
                        if (types != null)
                        {
                            // Scan the list of defined Types in the assembly for the specific interface.
                            for (int i = 0; i < types.Length; i++)
                            {
                                // Check to see that we are a known Class type.
                                if (types[i].IsClass && !types[i].IsAbstract)
                                {
                                    // if this thing has the requested interface, add it to the list.
                                    try
                                    {
                                        if (typeInterface.IsAssignableFrom(types[i])) list.Add(System.Activator.CreateInstance(types[i]));
                                    }
                                    catch (Exception e)
                                    {
                                        System.Console.WriteLine(e.Message);
                                    }
                                }
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
            }
            return list;
        } 


        /// <summary>
        /// Returns false only when Init has not run; an empty list still returns true.
        /// </summary>
        public static bool GetISerialPorts(ComboBox comboBox)
        {
            if (listSerialPorts != null)
            {
                for (int i = 0; i < listSerialPorts.Count; i++)
                {
                    Telvotec.Serial.SerialPort itf = (Telvotec.Serial.SerialPort)listSerialPorts[i];
                    comboBox.Items.Add(itf.Name);
                }
                return true;
            }
            return false;
        }

        public static void AddMainMainItems(MenuStrip mainMenu, IMainForm mainForm)
        {
            // Init must have run first, since listMainMenuItems is null until then.
            for (int i = 0; i < listMainMenuItems.Count; i++)
            {
                IMainMenuItem itf = (IMainMenuItem)listMainMenuItems[i];
                itf.MainForm = mainForm;
                itf.AddMenuItems(mainMenu);
            }
        }
    }
}

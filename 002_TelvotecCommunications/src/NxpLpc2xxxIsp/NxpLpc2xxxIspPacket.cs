/*
 * Talks a line-based text protocol over a serial port to a microcontroller boot loader. It
 * synchronizes, reads the part ID and boot code version, unlocks, and loads a flash image from
 * .hex, .axf or .dat files into the flash model that GetPartId creates. The port's DataReceived
 * handler collects received characters into a shared buffer under bufferLock; ReadLine takes
 * CRLF-terminated lines out of it, and WriteLine clears it before each send. Programming and
 * verifying split each sector into 256-byte chunks, upload each chunk as eight UU-encoded 32-byte
 * lines into device RAM, then copy RAM to flash or compare it. Callers must run Open, Synchronize
 * and GetPartId before LoadFile, ProgramFlash or VerifyFlash, because flash stays null until a
 * known part ID is read.
 */
#region Using statements

using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using System.Collections.Generic;

using Telvotec;
using Telvotec.Util;
using Telvotec.Util.ProgressForms;

using Telvotec.Communications;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.SupportFiles;

using Telvotec.Elf;
using Telvotec.Elf.Isp;
using Path = System.IO.Path;

#endregion

namespace Telvotec.Communications.NxpLpc2xxxIsp
{
    /// <summary>
    /// Holds one serial port and one flash model per target. Dispose nulls the port, so a disposed
    /// object cannot be reopened, while Close leaves the port object in place so Open can be called
    /// again.
    /// </summary>
    public class NxpLpc2xxxIspPacket : IDisposable
    {
        /// <summary>
        /// Tags each read and write with the exchange it belongs to; OnIspDataTransfer reports only
        /// Synchronize traffic, so text tagged with any other value never reaches listeners.
        /// </summary>
        private enum ReadWriteFunction
        {
            Synchronize,
            GetPartId,
            GetBootcodeVersion,
            Unlock,
            ProgramFlash,
            PrepareSectors,
            EraseFlashSectors,
            CopyRamToFlash,
            Go,
            ReadMemory,
            VerifyFlash,
            CompareRamToFlash
        };

        #region Private Field Variables

        /// <summary>
        /// Device RAM address for the next 32-byte block. Callers reset it to flash.ramWriteAddr
        /// before each 256-byte chunk and the block loops add 32, so one chunk fills ramWriteAddr
        /// to ramWriteAddr + 255.
        /// </summary>
        private uint writeAddr;
        /// <summary>
        /// Flash-model address the SerialNumber setter writes to; unlike the MAC and CRP addresses,
        /// zero is not checked here.
        /// </summary>
        private uint serialNumberAddress;
        /// <summary>
        /// Address for the six MAC bytes; zero means not configured and makes the EthernetMac
        /// setter throw.
        /// </summary>
        private uint ethernetMacAddress;
        /// <summary>
        /// Address of the CRP word; zero means not configured and makes the CRPAddress getter
        /// throw.
        /// </summary>
        private uint crpAddress;
        private string portName;
        private SerialPort serialPort;
        /// <summary>
        /// Receive buffer filled by serialPort_DataReceived on the port's event thread and drained
        /// by ReadLine; every access goes through bufferLock. Open creates it and Close sets it to
        /// null.
        /// </summary>
        private StringBuilder stringBuilder;
        /// <summary>
        /// Set by the receive handler whenever a chunk containing a newline arrives; ReadLine
        /// resets it before waiting, so only arrivals after the reset wake it.
        /// </summary>
        private ManualResetEvent serialNewLineReceived;
        private readonly object bufferLock = new object();
        /// <summary>
        /// Flash model for the detected part. GetPartId sets it to null and then builds a new one
        /// for a known ID; loading, programming and verifying all read and fill it.
        /// </summary>
        internal NxpLpc2xxxIspFlash flash;

        #endregion  Private Field Variables

        #region public delegate declarations

        /// <summary>
        /// rx is true for text read from the device and false for text sent to it. On receive the
        /// CRLF has already been removed; on send it has not yet been added.
        /// </summary>
        public delegate void DelegateIspDataTransfer(bool rx, string data);

        #endregion public delegate declarations

        #region public events


        private DelegateIspDataTransfer ispDataTransfer = null;
        public event DelegateIspDataTransfer IspDataTransfer
        {
            add
            {
                // Lock-free subscribe: combine onto a snapshot and publish the result with
                // CompareExchange. If another thread changed the field in between, the returned
                // value differs from the snapshot and the loop retries with the newer value.
                DelegateIspDataTransfer current = ispDataTransfer;
                DelegateIspDataTransfer two;
                do
                {
                    two = current;
                    DelegateIspDataTransfer three = (DelegateIspDataTransfer)Delegate.Combine(two, value);
                    current = System.Threading.Interlocked.CompareExchange<DelegateIspDataTransfer>(ref ispDataTransfer, three, two);
                }
                while (current != two);
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove on the snapshot
                // instead.
                DelegateIspDataTransfer current = ispDataTransfer;
                DelegateIspDataTransfer two;
                do
                {
                    two = current;
                    DelegateIspDataTransfer three = (DelegateIspDataTransfer)Delegate.Remove(two, value);
                    current = System.Threading.Interlocked.CompareExchange<DelegateIspDataTransfer>(ref ispDataTransfer, three, two);
                }
                while (current != two);
            }
        }

        private void OnIspDataTransfer(bool rx, string data, ReadWriteFunction function)
        {
            // Only the synchronization handshake is passed on, so listeners see the sync dialogue
            // but none of the bulk programming traffic.
            if ((function == ReadWriteFunction.Synchronize) && (ispDataTransfer != null))
            {
                ispDataTransfer(rx, data);
            }
        }

        #endregion public events

        #region Constructors

        /// <summary>
        /// Defaults to 115200 baud. The port is not opened here, and the 1000 ms read timeout is
        /// lowered to 50 ms by Open.
        /// </summary>
        public NxpLpc2xxxIspPacket(string portName)
        {
            this.portName = portName;
            this.serialPort = new SerialPort(portName, 115200);
            this.serialPort.ReadTimeout = 1000;
        }
        /// <summary>
        /// Same as the other constructor but with a caller-chosen baud rate.
        /// </summary>
        public NxpLpc2xxxIspPacket(string portName, int baudRate)
        {
            this.portName = portName;
            this.serialPort = new SerialPort(portName, baudRate); 
            this.serialPort.ReadTimeout = 1000;
        }

        #endregion Constructors

        #region Properties

        public int BaudRate
        {
            get { return this.serialPort.BaudRate; }
            set { this.serialPort.BaudRate = value; }
        }

        /// <summary>
        /// Write-only. The value 2 or 3 stores one of two fixed 32-bit patterns at CRPAddress in
        /// the flash model; any other value stores nothing. Reading CRPAddress throws when it is
        /// zero, and flash must already exist, so GetPartId has to run first. The result of
        /// SetFlashData is not checked here.
        /// </summary>
        public uint CRP
        {
            set
            {
                if (value == 2)
                {
                    flash.SetFlashData(this.CRPAddress, BitConverter.GetBytes((uint)0x87654321));
                }
                else if (value == 3)
                {
                    flash.SetFlashData(this.CRPAddress, BitConverter.GetBytes((int)0x43218765));
                }
            }
        }

        /// <summary>
        /// Stores the value as four bytes in BitConverter's host order at serialNumberAddress in
        /// the flash model, and throws if SetFlashData reports failure. Example: 0x01020304 on a
        /// little-endian host becomes bytes 04 03 02 01.
        /// </summary>
        public uint SerialNumber
        {
            set
            {
                if (!flash.SetFlashData(this.serialNumberAddress, BitConverter.GetBytes(value)))
                {
                    throw new Exception("Serial Number not set");
                }
            }
        }

        public uint SerialNumberAddress
        {
            get { return this.serialNumberAddress; }
            set { this.serialNumberAddress = value; }
        }

        /// <summary>
        /// Checks run in this order: address configured, then exactly six bytes, then the flash
        /// model accepts them. Each failure throws, and only the last check touches the model.
        /// </summary>
        public byte[] EthernetMac
        {
            set
            {
                if (this.ethernetMacAddress == 0)
                {
                    throw new Exception("EthernetMacAddress not set");
                }
                if ((value == null) || (value.Length != 6))
                {
                    throw new ArgumentException("Invalid EthernetMacAddress value");
                }
                if (!flash.SetFlashData(this.ethernetMacAddress, value))
                {
                    throw new Exception("Serial Number not set");
                }
            }
        }

        public uint EthernetMacAddress
        {
            get { return this.ethernetMacAddress; }
            set { this.ethernetMacAddress = value; }
        }

        /// <summary>
        /// Zero is treated as unset and throws, so CRP can only be written after this property has
        /// been given a non-zero address.
        /// </summary>
        public uint CRPAddress
        {
            get
            {
                if (this.crpAddress == 0)
                {
                    throw new Exception("ERROR CRP Address is not set");
                }
                return this.crpAddress;
            }
            set { this.crpAddress = value; }
        }
        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Closes and releases the port, then nulls it. A later Open then hits a null port inside
        /// its try block and returns false after showing the message box.
        /// </summary>
        public void Dispose()
        {
            if (this.serialPort != null)
            {
                this.serialPort.Close();
                this.serialPort.Dispose();
            }
            this.serialPort = null;
            this.portName = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The buffer and event are created before the handler is attached, and the handler is
        /// attached only after the port opens, so the handler always finds both in place. The 50 ms
        /// read timeout replaces the constructor's 1000 ms. Any failure is shown in a message box
        /// and reported as false.
        /// </summary>
        public bool Open()
        {
            try
            {
                this.stringBuilder = new StringBuilder();
                this.serialNewLineReceived = new ManualResetEvent(false);
                this.serialPort.Open();
                this.serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                this.serialPort.ReadTimeout = 50;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR Opening Serial Port");
            }
            return false;
        }

        /// <summary>
        /// Removing a newly built delegate works because delegates compare by target and method.
        /// The buffer and event are nulled before the port closes. Any exception raised here is
        /// discarded.
        /// </summary>
        public void Close()
        {
            try
            {
                this.serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                this.stringBuilder = null;
                this.serialNewLineReceived = null;
                this.serialPort.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the SerialPort event thread. It reads as many chars as BytesToRead reported, and
        /// the port's encoding turns the bytes into chars. The append is locked against ReadLine
        /// and WriteLine. The event is set only for a chunk that contains a newline, so a line
        /// split across two events wakes the reader on its second half.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                Int32 bytesAvailable = this.serialPort.BytesToRead;
                char[] chars = new char[bytesAvailable];
                this.serialPort.Read(chars, 0, chars.Length);
                string data = new string(chars);
                lock (this.bufferLock)
                {
                    this.stringBuilder.Append(data);
                }
                if (data.Contains("\n"))
                {
                    this.serialNewLineReceived.Set();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #region private functions

        /// <summary>
        /// Returns the first CRLF-terminated line in the buffer, without its line ending, and
        /// removes it. With an empty buffer it first waits up to 500 ms for a newline. If the text
        /// still lacks a trailing CRLF it waits up to 500 ms more, so one reply can take about a
        /// second. With no CRLF at all, the whole buffer is returned and left in place, and the
        /// result only reflects whether the event fired. Exceptions give false.
        /// </summary>
        private bool ReadLine(out string str, ReadWriteFunction function)
        {
            str = null;
            try
            {
                bool success = false;
                if (this.stringBuilder.Length == 0)
                {
                    // Reset before waiting, so a newline from an earlier, already consumed line
                    // does not satisfy the wait.
                    this.serialNewLineReceived.Reset();
                    if (this.serialNewLineReceived.WaitOne(500))
                    {
                        success = true;
                    }
                }
                lock (this.bufferLock)
                {
                    str = this.stringBuilder.ToString();
                }
                // A buffer that ends mid-line gets one more wait and is then re-read, so the tail
                // that arrived meanwhile is included.
                if (!str.EndsWith("\r\n"))
                {
                    this.serialNewLineReceived.Reset();
                    if (this.serialNewLineReceived.WaitOne(500))
                    {
                        success = true;
                    }
                    lock (this.bufferLock)
                    {
                        str = this.stringBuilder.ToString();
                    }
                }
                // Only the text up to and including the first CRLF is taken, and that many
                // characters are cut from the front of the buffer. Example: buffer "A 0\r\n0\r\n"
                // gives "A 0" and leaves "0\r\n" for the next call.
                int index = str.IndexOf("\r\n");
                if (index != -1)
                {
                    str = str.Substring(0, index + 2);
                    lock (this.bufferLock)
                    {
                        this.stringBuilder.Remove(0, str.Length);
                    }
                    success = true;
                    str = str.TrimEnd(new char[] { '\r', '\n' });
                }
                OnIspDataTransfer(true, str, function);
                return success;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

        private void WriteLine(string str, ReadWriteFunction function)
        {
            // Clears the receive buffer before sending, so an unread reply from an earlier
            // exchange cannot be taken as the answer to this line. The CRLF is appended here, so
            // callers pass bare text.
            lock (this.bufferLock)
            {
                this.stringBuilder.Length = 0;
            }
            OnIspDataTransfer(false, str, function);
            this.serialPort.Write(str + "\r\n");
        }

        /// <summary>
        /// Reads one line and parses the text after its last carriage return as the numeric code,
        /// so "P 3 3\r0" is cut down to "0". A missing or non-numeric line returns false with
        /// retCode set to UndefinedProcessorCore, and several callers pass that on as their own
        /// result.
        /// </summary>
        private bool ReadReturnCode(out IspReturnCodes retCode, ReadWriteFunction function)
        {
            string str;
            if (ReadLine(out str, function))
            {
                if (str.Contains("\r"))
                {
                    str = str.Substring(str.LastIndexOf('\r') + 1);
                }
                Int32 ret;
                if (int.TryParse(str, out ret))
                {
                    retCode = (IspReturnCodes)ret;
                    return true;
                }
            }
            retCode = IspReturnCodes.UndefinedProcessorCore;
            return false;
        }

        /// <summary>
        /// Each command is one character taken from the IspCmds value; the overloads below append
        /// decimal arguments, each preceded by a space.
        /// </summary>
        private bool WriteCommand(ReadWriteFunction function, IspCmds cmd)
        {
            WriteLine(String.Format("{0}", (char)cmd), function);
            return true;
        }

        /// <summary>
        /// Example: PrepareSectors(3, 5) sends the command character followed by " 3 5", and
        /// WriteLine adds the CRLF. The method always returns true; success is judged only from the
        /// reply.
        /// </summary>
        private bool WriteCommand(ReadWriteFunction function, IspCmds cmd, params Int32[] param)
        {
            string cmdString = String.Format("{0}", (char)cmd);
            for (int i = 0; i < param.Length; i++)
            {
                cmdString = cmdString + String.Format(" {0}", param[i]);
            }
            WriteLine(cmdString, function);
            return true;
        }

        /// <summary>
        /// Chosen for uint arguments, including calls like (writeAddr, 32) where the constant 32
        /// converts to uint. Addresses print as unsigned decimals, for example 0x10000000 as
        /// 268435456.
        /// </summary>
        private bool WriteCommand(ReadWriteFunction function, IspCmds cmd, params UInt32[] param)
        {
            string cmdString = String.Format("{0}", (char)cmd);
            for (int i = 0; i < param.Length; i++)
            {
                cmdString = cmdString + String.Format(" {0}", param[i]);
            }
            WriteLine(cmdString, function);
            return true;
        }

        /// <summary>
        /// Used by Go: the address in decimal, then the mode text exactly as given.
        /// </summary>
        private bool WriteCommand(ReadWriteFunction function, IspCmds cmd, uint addr, string mode)
        {
            string cmdString = String.Format("{0}", (char)cmd);
            cmdString = cmdString + String.Format(" {0} {1}", addr, mode);
            WriteLine(cmdString, function);
            return true;
        }

        #endregion private functions

        #region LoadingFiles

        private IspReturnCodes ProgramFlash_Axf(PartIdNumbers partId, string filename)
        {
            MessageBox.Show("axf");
            return IspReturnCodes.UndefinedProcessorCore;
        }

        /// <summary>
        /// Adds the hex records to whatever the flash model already holds. It then erases every
        /// sector that has data and programs each of those sectors in 256-byte chunks through
        /// device RAM. Unlike ProgramFlash(ref string), it sends all-0xFF chunks too and writes
        /// address 0 in its normal order. Most failures return UndefinedProcessorCore; a failed
        /// copy returns the device's own code.
        /// </summary>
        private IspReturnCodes ProgramFlash_Hex(PartIdNumbers partId, string filename)
        {
            uint addr = 0;
            IspReturnCodes retCode;
            string str;
            uint fullSize = 0;
            uint progSize = 0;
            // Disposed in the finally block on every path out of the method, including the early
            // returns that skip Destroy.
            ThreadedProgressFormThread progressForm = new ThreadedProgressFormThread();
            try 
            {
                progressForm.SetStatusText("Loading hex file");
                string line;
                byte[] buf;
                using (StreamReader sr = new StreamReader(filename))
                {
                    try
                    {
                        while (!sr.EndOfStream)
                        {
                            line = sr.ReadLine();
                            // Only lines the decoder reports with result 1 and a data buffer are
                            // stored; every other line is skipped.
                            if ((Telvotec.Communications.SupportFiles.Encoding.DecodeIntelHex(line, out addr, out buf) == 1) && (buf != null))
                            {
                                if (!flash.AddFlashData(addr, buf))
                                {
                                    return IspReturnCodes.UndefinedProcessorCore;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return IspReturnCodes.UndefinedProcessorCore;
                    }
                }

                // First pass: add up the sizes of sectors with data for the progress bar, and
                // erase each of those sectors, always preparing the same sector just before the
                // erase.
                for (int i = 0; i < flash.NumSectors; ++i)
                {
                    uint sectorSize;
                    if (flash.GetSector(i, out addr, out buf, out sectorSize) && buf != null)
                    {
                        fullSize += sectorSize;
                        progressForm.SetStatusText(string.Format("Erasing sector {0}", i));
                        if (PrepareSectors(i, i) != IspReturnCodes.CMD_SUCCESS)
                        {
                            return IspReturnCodes.UndefinedProcessorCore;
                        }
                        if (EraseFlashSectors(i, i) != IspReturnCodes.CMD_SUCCESS)
                        {
                            return IspReturnCodes.UndefinedProcessorCore;
                        }
                    }
                }
                // Second pass: program every sector that holds data, in 256-byte chunks.
                for (int j = 0; j < flash.NumSectors; ++j)
                {
                    if (flash.GetSector(j, out addr, out buf) && buf != null)
                    {
                        #region update cortex crp checksum
                        // ARM7 parts use word 5 (offset 0x14) and other cores use word 7
                        // (offset 0x1C).
                        if (j == 0)
                        {
                            // Sums the first eight words of sector 0, leaving out crcWord, and
                            // stores the two's complement of that sum in crcWord, so all eight
                            // words add to zero modulo 2^32. Example: if the other seven sum to
                            // 0x00000010, the stored word is 0xFFFFFFF0.
                            uint crcTable = 0;
                            int crcWord = (ProcessorCoreEnum.GetValue(flash.PartId) == ProcessorCore.Arm7TMDI_S) ? 5 : 7;
                            for (int i = 0; i < 8; ++i)
                            {
                                if (i != crcWord)
                                {
                                    crcTable += BitConverter.ToUInt32(buf, i * 4);
                                }
                            }
                            BitConverter.GetBytes((uint)(0 - crcTable)).CopyTo(buf, crcWord * 4);
                        }
                        #endregion update cortex crp checksum
                        // This assumes buf.Length is a multiple of 256; otherwise buf[m] runs past
                        // the end. A failed line stops programming.
                        for (int i = 0; i < buf.Length; i += (256))
                        {
                            // Every chunk is staged from the start of the RAM area again.
                            writeAddr = flash.ramWriteAddr;
                            progressForm.SetStatusText(string.Format("Programming addr 0x{0:X8}", addr + i));
                            // Percent done from bytes sent so far, using integer division; for
                            // example, fullSize 4096 and progSize 768 give 18.
                            progressForm.SetPosition((int)((progSize * 100) / fullSize));
                            progSize += 256;
                            {
                                string uuString;
                                uint lineCheckSum;
                                // Eight 32-byte blocks per chunk. For each block it sends the
                                // write command with RAM address and count, then reads a return
                                // code, then sends the UU-encoded line and the decimal sum of the
                                // block's 32 bytes. A line of exactly OK must come back before the
                                // next block. Example: 32 bytes of 0x01 send the checksum 32.
                                for (int k = 0; k < 256; k += 32)
                                {
                                    uuString = Telvotec.Communications.SupportFiles.Encoding.UUEncode(buf, i + k, 32);
                                    lineCheckSum = 0;
                                    for (int m = i + k; m < i + k + 32; m++)
                                    {
                                        lineCheckSum += buf[m];
                                    }
                                    WriteCommand(ReadWriteFunction.ProgramFlash, IspCmds.WriteSmallBlock, writeAddr, 32);
                                    if (!ReadReturnCode(out retCode, ReadWriteFunction.ProgramFlash) || (retCode != IspReturnCodes.CMD_SUCCESS))
                                    {
                                        progressForm.Destroy();
                                        MessageBox.Show(StringEnum.GetStringValue(retCode));
                                        return IspReturnCodes.UndefinedProcessorCore;
                                    }
                                    WriteLine(uuString, ReadWriteFunction.ProgramFlash);
                                    WriteLine(lineCheckSum.ToString(), ReadWriteFunction.ProgramFlash);
                                    if (!ReadLine(out str, ReadWriteFunction.ProgramFlash) || str != "OK")
                                    {
                                        progressForm.Destroy();
                                        MessageBox.Show(string.Format("ERROR: {0}", str));
                                        return IspReturnCodes.UndefinedProcessorCore;
                                    }
                                    // Moves to the next 32-byte slot in RAM.
                                    writeAddr += 32;
                                }
                            }
                            // The sector is prepared again before every 256-byte copy, not once
                            // per sector.
                            if (PrepareSectors(j, j) != IspReturnCodes.CMD_SUCCESS)
                            {
                                return IspReturnCodes.UndefinedProcessorCore;
                            }
                            // Copies the 256 staged bytes from ramWriteAddr to addr + i; on
                            // failure the device's code is returned.
                            if ((retCode = CopyRamToFlash(addr + (uint)i, flash.ramWriteAddr, 256)) != IspReturnCodes.CMD_SUCCESS)
                            {
                                return retCode;
                            }
                        }
                    }
                }
            }
            finally 
            {
                if(progressForm != null) progressForm.Dispose();
            }
            return IspReturnCodes.CMD_SUCCESS;
        }

        /// <summary>
        /// Adds the bytes of each ELF program header at its physical address. Headers without data
        /// are skipped and the result of AddFlashData is not checked, so only a failed ELF load
        /// returns false.
        /// </summary>
        private bool LoadFile_Axf(string filename)
        {
            Elf32 elf = new Elf32();
            if (!elf.Load(filename))
            {
                return false;
            }
            Elf32.ProgramHeader[] progHeaders = elf.ProgramHeaders;
            for (int i = 0; i < progHeaders.Length; i++)
            {
                byte[] sectionData = elf.GetProgramSectionData(progHeaders[i]);
                if (sectionData != null)
                {
                    flash.AddFlashData((uint)progHeaders[i].physicalAddr, sectionData);
                }
            }
            return true;
        }

        /// <summary>
        /// Same record handling as the first half of ProgramFlash_Hex, but without touching the
        /// device. A rejected record or an exception while reading returns false and keeps the
        /// records already added in the model. A missing file throws from the StreamReader
        /// constructor, which sits outside the try.
        /// </summary>
        private bool LoadFile_Hex(string filename)
        {
            uint addr = 0;
            byte[] buf;
            
            using (StreamReader sr = new StreamReader(filename))
            {
                try
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        if ((Telvotec.Communications.SupportFiles.Encoding.DecodeIntelHex(line, out addr, out buf) == 1) && (buf != null))
                        {
                            if (!flash.AddFlashData(addr, buf))
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        private bool LoadFile_Dat(string datFilename, string axfFileName)
        {
            TelvotecBootloaderKernelUpdateFile datFile = new TelvotecBootloaderKernelUpdateFile();
            if (!datFile.Load(datFilename,""))
            {
                return false;
            }
            string[] srecords = datFile.GetSRecords();
            uint addr = 0;
            {
                byte[] buf;
                for (int i = 0; i < srecords.Length; i++)
                {
                    // Each S-record that the decoder returns with result 1 and data goes into the
                    // flash model; a rejected record stops the load with false.
                    if ((Telvotec.Communications.SupportFiles.Encoding.DecodeS19(srecords[i], out addr, out buf) == 1) && (buf != null))
                    {
                        if (!flash.AddFlashData(addr, buf))
                        {
                            return false;
                        }
                    }
                }
            }
            // The companion ELF only tells where the checksum goes. The first symbol name is
            // tried, then the second; if both are missing, the load fails with a message box.
            if (axfFileName != null)
            {
                Elf32 elf = new Elf32();
                uint physicalAddress = 0;
                if (!elf.Load(axfFileName))
                {
                    MessageBox.Show(string.Format("ERROR loading {0}", axfFileName));
                    return false;
                }
                if (!elf.FindSymbolAddress("KERNEL_SD_UPDATE_CRC32", out physicalAddress))
                {
                    if (!elf.FindSymbolAddress("UPDATE_KERNEL_CRC32", out physicalAddress))
                    {
                        MessageBox.Show("ERROR Finding KERNEL_SD_UPDATE_CRC32");
                        return false;
                    }
                }
                // Writes the dat file's checksum as four bytes. BitConverter gives host order, and
                // the bytes are reversed when the ELF is not little-endian. Example: 0x11223344
                // becomes 44 33 22 11 on a little-endian host, then 11 22 33 44 for a big-endian
                // ELF.
                byte[] val = BitConverter.GetBytes((UInt32)datFile.CheckSum);
                if (!elf.IsLittleEndian)
                {
                    byte[] swapped = new byte[4];
                    for (int j = 0; j < 4; j++)
                    {
                        swapped[3 - j] = val[j];
                    }
                    val = swapped;
                }
                if (!flash.AddFlashData(physicalAddress,val))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion LoadingFiles

        /// <summary>
        /// Finishes the handshake after the device has answered "Synchronized". The reply comes
        /// either as separate lines ("Synchronized" then "OK") or joined by a carriage return on
        /// one line, and each form has its own branch. error starts as null and first gains
        /// "_Synchronize", since concatenating onto null gives the empty string, so it is non-null
        /// on return.
        /// </summary>
        private IspReturnCodes _Synchronize(ref string error)
        {
            error += "_Synchronize\n";
            // Sends the word back, then waits 100 ms before reading the reply.
            WriteLine("Synchronized", ReadWriteFunction.Synchronize);
            Thread.Sleep(100);
            string buf;
            if (ReadLine(out buf, ReadWriteFunction.Synchronize))
            {
                if (buf == "Synchronized")
                {
                    if (ReadLine(out buf, ReadWriteFunction.Synchronize))
                    {
                        if (buf == "OK")
                        {
                            // Sends OK and expects two OK lines back before the echo command is
                            // sent.
                            WriteLine("OK", ReadWriteFunction.Synchronize);
                            ReadLine(out buf, ReadWriteFunction.Synchronize);
                            if (buf != "OK")
                            {
                                error += string.Format("  Error 1 '{0}' Should be 'OK'", buf);
                                return IspReturnCodes.UndefinedProcessorCore;
                            }

                            ReadLine(out buf, ReadWriteFunction.Synchronize);
                            if (buf != "OK")
                            {
                                error += string.Format("  Error  2 '{0}' Should be 'OK'", buf);
                                return IspReturnCodes.UndefinedProcessorCore;
                            }
                            // Echo command with argument 0. The code expects "A 0" back, followed
                            // by a numeric return code that becomes the result.
                            WriteCommand(ReadWriteFunction.Synchronize, IspCmds.Echo, 0);
                            ReadLine(out buf, ReadWriteFunction.Synchronize);
                            if (buf == "A 0")
                            {
                                IspReturnCodes retCode;
                                ReadReturnCode(out retCode, ReadWriteFunction.Synchronize);
                                return retCode;
                            }
                            else
                            {
                                // A reply other than "A 0" is recorded in error, but the method
                                // still returns CMD_SUCCESS.
                                error += string.Format("  Error '{0}' Should be 'A 0'", buf);
                                return IspReturnCodes.CMD_SUCCESS;
                            }
                        }
                    }
                    else
                    {
                        error += "  Error reading 'OK'";
                    }
                }
                else if (buf == ("Synchronized\rOK"))
                {
                    // Joined form: the echo reply is expected as "A 0\rOK". After that the echo
                    // command is sent once more, and its reply is read but not checked.
                    WriteCommand(ReadWriteFunction.Synchronize, IspCmds.Echo, 0);
                    ReadLine(out buf, ReadWriteFunction.Synchronize);
                    if (buf == "A 0\rOK")
                    {
                        WriteCommand(ReadWriteFunction.Synchronize, IspCmds.Echo, 0);
                        ReadLine(out buf, ReadWriteFunction.Synchronize);
                        return IspReturnCodes.CMD_SUCCESS;
                    }
                    else
                    {
                        error += string.Format("  Error '{0}' Should be 'A 0'", buf);
                    }
                }
                else
                {
                    error += string.Format("  Error '{0}' Should be 'Synchronized'", buf);
                }
            }
            else
            {
                error += "  Error reading 'Synchronized'\n";
                Int32 remaining = this.serialPort.BytesToRead;
            }
            // Every path that did not return above ends here. That includes a line other than OK
            // after "Synchronized" in the first branch, which adds nothing to error.
            return IspReturnCodes.UndefinedProcessorCore;
        }

        public IspReturnCodes Synchronize(out string error)
        {
            // Starts from empty port buffers and sends "?"; the receive buffer itself is cleared
            // by WriteLine.
            error = null;
            this.serialPort.DiscardInBuffer();
            this.serialPort.DiscardOutBuffer();
            WriteLine("?", ReadWriteFunction.Synchronize);
            string buf;
            if (!ReadLine(out buf, ReadWriteFunction.Synchronize))
            {
                if (buf.Length == 0)
                {
                    error = "ERROR Reading 'Synchronized'";
                }
                else
                {
                    error = string.Format("Unexpected string recevied: '{0}'",buf);
                }
            }
            else
            {
                // "Synchronized" runs the handshake. A reply of "1", alone or after "?\r", is
                // taken to mean the device is already past synchronization: it returns
                // CMD_SUCCESS, with error saying so. Any other reply returns
                // UndefinedProcessorCore and puts the received text in error.
                if (buf == "Synchronized")
                {
                    return _Synchronize(ref error);
                }
                else if (buf == "1" || buf == "?\r1")
                {
                    error = "Already Synchronized";
                    return IspReturnCodes.CMD_SUCCESS;
                }
                else
                {
                    error = string.Format("Unexpected string recevied: '{0}'",buf);
                }
            }
            return IspReturnCodes.UndefinedProcessorCore;
        }


        public PartIdNumbers GetPartId(out string error)
        {
            // Clearing flash first means that after a failed call, LoadFile returns false and the
            // programming methods have no model until a later call succeeds.
            error = null;
            flash = null;

            WriteCommand(ReadWriteFunction.GetPartId, IspCmds.ReadPartId);
            IspReturnCodes returnCode;
            string buf;
            Int32 partId;
            // Requires a success code followed by a decimal ID that PartIdNumbers defines. An
            // unknown ID is reported in hex, for example 12345 as 0x3039. Any failure returns 0,
            // which ProgramFlash(string) checks for.
            if (ReadReturnCode(out returnCode, ReadWriteFunction.GetPartId)
                && returnCode == IspReturnCodes.CMD_SUCCESS
                && ReadLine(out buf, ReadWriteFunction.GetPartId)
                && int.TryParse(buf, out partId))
            {
                if (Enum.IsDefined(typeof(PartIdNumbers), partId) == true)
                {
                    flash = new NxpLpc2xxxIspFlash((PartIdNumbers)partId);
                    return (PartIdNumbers)partId;
                }
                else
                {
                    error = string.Format("Unknown Part ID: 0x{0:X}", partId);
                }
            }
            return (PartIdNumbers)0;
        }

        /// <summary>
        /// After a success code the device sends two lines, and the second is printed first, so
        /// lines "13" and "2" give "2.13". Returns null if any step fails.
        /// </summary>
        public string GetBootcodeVersion()
        {
            WriteCommand(ReadWriteFunction.GetBootcodeVersion, IspCmds.ReadBootCodeVersion);
            IspReturnCodes returnCode;
            string buf, buf2;
            if (ReadReturnCode(out returnCode, ReadWriteFunction.GetBootcodeVersion)
                && returnCode == IspReturnCodes.CMD_SUCCESS
                && ReadLine(out buf, ReadWriteFunction.GetBootcodeVersion)
                && ReadLine(out buf2, ReadWriteFunction.GetBootcodeVersion))
            {
                return (string.Format("{0}.{1}", buf2, buf));
            }
            return null;
        }

        /// <summary>
        /// Sends the unlock command with a fixed numeric code and returns the device's code, or
        /// UndefinedProcessorCore if no number comes back. ProgramFlash(string) and Go both call
        /// this before doing their work.
        /// </summary>
        public IspReturnCodes Unlock()
        {
            IspReturnCodes retCode;
            WriteCommand(ReadWriteFunction.Unlock, IspCmds.Unlock, 23130);
            ReadReturnCode(out retCode, ReadWriteFunction.Unlock);
            return retCode;
        }

        /// <summary>
        /// If filename = "" then just resets flash
        /// </summary>
        public bool LoadFile(string filename, bool fResetFlash, bool prgKernelSdUpdateCrc)
        {
            // Needs the model from GetPartId; without it nothing is reset or loaded and false is
            // returned, even for an empty filename.
            if (flash == null)
            {
                return false;
            }
            if (fResetFlash)
            {
                flash.ResetFlashData();
            }
            if (filename.Length == 0)
            {
                return true;
            }
            // The extension match is exact and case-sensitive, so "image.HEX" or any unlisted
            // extension returns false.
            if (Path.GetExtension(filename) == ".axf")
            {
                return(LoadFile_Axf(filename));
            }
            else if (Path.GetExtension(filename) == ".hex")
            {
                return (LoadFile_Hex(filename));
            }
            else if (Path.GetExtension(filename) == ".dat")
            {
                // With prgKernelSdUpdateCrc set, the companion ELF is the same path with an axf
                // extension; for example "kernel.dat" uses "kernel.axf".
                if (prgKernelSdUpdateCrc)
                {
                    return (LoadFile_Dat(filename, System.IO.Path.ChangeExtension(filename, "axf")));
                }
                else
                {
                    return (LoadFile_Dat(filename, null));
                }
            }
            return false;
        }


        /// <summary>
        /// Uploads one 256-byte chunk, starting at data[off], into device RAM at writeAddr, which
        /// the caller must first set to flash.ramWriteAddr. It then prepares the sector and copies
        /// 256 bytes from ramWriteAddr to addr. Messages go into error only when error is non-null,
        /// so a caller passing null gets codes without text. A rejected write command returns -5, a
        /// missing OK after the data returns -4, and prepare or copy failures return the device's
        /// code.
        /// </summary>
        private IspReturnCodes ProgramFlash(uint addr, int sector, byte[] data, int off, uint len, ref string error)
        {
            IspReturnCodes retCode;
            {
                string uuString;
                string str;
                uint lineCheckSum;
                for (int k = 0; k < 256; k += 32)
                {
                    uuString = Telvotec.Communications.SupportFiles.Encoding.UUEncode(data, off + k, 32);
                    lineCheckSum = 0;
                    for (int m = off + k; m < off + k + 32; m++)
                    {
                        lineCheckSum += data[m];
                    }
                    WriteCommand(ReadWriteFunction.ProgramFlash, IspCmds.WriteSmallBlock, writeAddr, 32);
                    if (!ReadReturnCode(out retCode, ReadWriteFunction.ProgramFlash) || (retCode != IspReturnCodes.CMD_SUCCESS))
                    {
                        if (error != null)
                        {
                            error = string.Format("ERROR Sending write command, addr: 0x{0:X}", writeAddr);
                        }
                        return (IspReturnCodes)(-5);
                    }
                    WriteLine(uuString, ReadWriteFunction.ProgramFlash);
                    WriteLine(lineCheckSum.ToString(), ReadWriteFunction.ProgramFlash);
                    // Accepts any reply ending in OK, so a line with other text before the OK
                    // still passes.
                    if (!ReadLine(out str, ReadWriteFunction.ProgramFlash) || !str.EndsWith("OK"))
                    {
                        if (error != null)
                        {
                            error = string.Format("ERROR Programming flash at: 0x{0:X}", (addr + k));
                        }
                        return (IspReturnCodes)(-4);
                    }
                    writeAddr += 32;
                }
            }

            if ((retCode = PrepareSectors(sector, sector)) != IspReturnCodes.CMD_SUCCESS)
            {
                if (error != null)
                {
                    error = string.Format("ERROR Preparing sector {0} for program", sector);
                }
                return retCode;
            }
            if ((retCode = CopyRamToFlash(addr, flash.ramWriteAddr, 256)) != IspReturnCodes.CMD_SUCCESS)
            {
                if (error != null)
                {
                    error = string.Format("ERROR Copy Ram To Flash Failed: 0x{0:X}", addr);
                }
                return retCode;
            }
            return IspReturnCodes.CMD_SUCCESS;
        }

        /// <summary>
        /// Same RAM upload as ProgramFlash, but instead of prepare and copy it asks the device to
        /// compare the 256 staged bytes with flash at addr. The RAM staging area is overwritten
        /// during verification, and the error texts are the same as for programming.
        /// </summary>
        private IspReturnCodes VerifyFlash(uint addr, int sector, byte[] data, int off, uint len, ref string error)
        {
            IspReturnCodes retCode;
            {
                string uuString;
                string str;
                uint lineCheckSum;
                for (int k = 0; k < 256; k += 32)
                {
                    uuString = Telvotec.Communications.SupportFiles.Encoding.UUEncode(data, off + k, 32);
                    lineCheckSum = 0;
                    for (int m = off + k; m < off + k + 32; m++)
                    {
                        lineCheckSum += data[m];
                    }
                    WriteCommand(ReadWriteFunction.VerifyFlash, IspCmds.WriteSmallBlock, writeAddr, 32);
                    if (!ReadReturnCode(out retCode, ReadWriteFunction.VerifyFlash) || (retCode != IspReturnCodes.CMD_SUCCESS))
                    {
                        if (error != null)
                        {
                            error = string.Format("ERROR Sending write command, addr: 0x{0:X}", writeAddr);
                        }
                        return (IspReturnCodes)(-5);
                    }
                    WriteLine(uuString, ReadWriteFunction.VerifyFlash);
                    WriteLine(lineCheckSum.ToString(), ReadWriteFunction.VerifyFlash);
                    if (!ReadLine(out str, ReadWriteFunction.VerifyFlash) || !str.EndsWith("OK"))
                    {
                        if (error != null)
                        {
                            error = string.Format("ERROR Programming flash at: 0x{0:X}", (addr + k));
                        }
                        return (IspReturnCodes)(-4);
                    }
                    writeAddr += 32;
                }
            }

            if ((retCode = CompareRamToFlash(addr, flash.ramWriteAddr, 256)) != IspReturnCodes.CMD_SUCCESS)
            {
                if (error != null)
                {
                    error = string.Format("ERROR Compare Ram To Flash Failed: 0x{0:X}", addr);
                }
                return retCode;
            }
            return IspReturnCodes.CMD_SUCCESS;
        }

        /// <summary>
        /// Writes the whole flash model to the device in three passes. First it erases every sector
        /// holding data. Then it programs every non-blank 256-byte chunk except the one at address
        /// 0. Finally it programs address 0, so the checksummed first words reach flash only after
        /// every other chunk has succeeded. Failures return device codes, or -2 and -3 from here
        /// and -4 and -5 from the chunk helper.
        /// </summary>
        public IspReturnCodes ProgramFlash(ref string error)
        {
            uint curAddr = 0;              //flash current sector being programed
            uint sectorSize;
            byte[] data;
            IspReturnCodes retCode;        //generic isp return code

            uint fullSize = 0;
            uint progSize = 0;
            ThreadedProgressFormThread progressForm = new ThreadedProgressFormThread();
            try
            {
                progressForm.SetTitle("Programming...");
                //Calc full size and erase
                for (int i = 0; i < flash.NumSectors; ++i)
                {
                    if (flash.GetSector(i, out curAddr, out data, out sectorSize) && data != null)
                    {
                        fullSize += sectorSize;
                        progressForm.SetStatusText(string.Format("Erasing sector {0}", i));
                        if (PrepareSectors(i, i) != IspReturnCodes.CMD_SUCCESS)
                        {
                            if (error != null)
                            {
                                error = string.Format("ERROR Preparing sector {0} for erase", i);
                            }
                            return IspReturnCodes.UndefinedProcessorCore;
                        }
                        //Begin Erase
                        if ((retCode = EraseFlashSectors(i, i)) != IspReturnCodes.CMD_SUCCESS)
                        {
                            // Only a read-protection refusal on sector 0 is recovered. In that
                            // case all sectors are prepared and erased in one command, and the
                            // erase loop ends because every sector is now blank. Any other erase
                            // failure returns the device's code.
                            if ((retCode == IspReturnCodes.CODE_READ_PROTECTION_ENABLED)
                                && (i == 0))
                            {
                                if (PrepareSectors(0, flash.NumSectors - 1) != IspReturnCodes.CMD_SUCCESS)
                                {
                                    if (error != null)
                                    {
                                        error = string.Format("ERROR Preparing all sectors for full chip erase");
                                    }
                                    return (IspReturnCodes)(-2);
                                }
                                if (EraseFlashSectors(0, flash.NumSectors-1) != IspReturnCodes.CMD_SUCCESS)
                                {
                                    if (error != null)
                                    {
                                        error = string.Format("ERROR Performing full chip erase");
                                    }
                                    return (IspReturnCodes)(-3);
                                }
                                //Add up the size of the sectors erased by the full chip erase
                                while (i < flash.NumSectors)
                                {
                                    // Adds the sizes of the remaining sectors with data, so the
                                    // progress total covers them.
                                    if (flash.GetSector(i, out curAddr, out data, out sectorSize) && data != null)
                                    {
                                        fullSize += sectorSize;
                                    }
                                    ++i;
                                }
                                break;
                            }
                            else
                            {
                                return retCode;
                            }
                        }//End do Erase
                    }
                }//End Erase

                progressForm.SetStatusText(string.Format("Num bytes to write: {0}", fullSize));

                //Begin Program Flash
                for (int i = 0; i < flash.NumSectors; ++i)
                {
                    if (flash.GetSector(i, out curAddr, out data) && data != null)
                    {
                        #region Compute crp checksum
                        // Makes the first eight words of sector 0 sum to zero modulo 2^32 by
                        // storing the negated sum of the other seven: word 5 at offset 20 for
                        // ARM7, word 7 at offset 28 for Cortex-M0, M3 and M4. Example: seven words
                        // summing to 0x100 give 0xFFFFFF00. Any other core stops the run before
                        // any chunk is programmed.
                        if (i == 0)
                        {
                            uint crcTable = 0;
                            switch (ProcessorCoreEnum.GetValue(flash.PartId))
                            {
                                case ProcessorCore.Arm7TMDI_S:
                                    for (int j = 0; j < 8; ++j)
                                    {
                                        if (j != 5)
                                        {
                                            crcTable += BitConverter.ToUInt32(data, j * 4);
                                        }
                                    }
                                    BitConverter.GetBytes((uint)(0 - crcTable)).CopyTo(data, 20);
                                    break;
                                case ProcessorCore.CortexM0:
                                case ProcessorCore.CortexM3:
                                case ProcessorCore.CortexM4:
                                    for (int j = 0; j < 7; ++j)
                                    {
                                        crcTable += BitConverter.ToUInt32(data, j * 4);
                                    }
                                    BitConverter.GetBytes((uint)(0 - crcTable)).CopyTo(data, 28);
                                    break;
                                default:
                                    System.Windows.Forms.MessageBox.Show("Undefined Processor Core");
                                    return IspReturnCodes.UndefinedProcessorCore;
                            }
                        }
                        #endregion compute crp checksum
                        // Each step reads 256 bytes from data[j], so the sector buffer is expected
                        // to be a whole number of 256-byte chunks.
                        for (int j = 0; j < data.Length; j += (256))
                        {
                            //Don't write to address 0, it will be written to last
                            if ((curAddr + j) != 0)
                            {
                                // Each chunk is staged from the start of the RAM area again.
                                writeAddr = flash.ramWriteAddr;

                                //skip if data is all 0xFF
                                int k;
                                // A chunk of all 0xFF is skipped because erased flash already
                                // reads 0xFF; progress and progSize advance only for chunks that
                                // are actually sent.
                                for (k = 0; k < 256; k++)
                                {
                                    if (data[j + k] != 0xFF)
                                    {
                                        break;
                                    }
                                }
                                if (k != 256)   //256 because data[256] doesn't exist
                                {
                                    progressForm.SetStatusText(string.Format(
                                        "Programming addr 0x{0:X8}{1}Num Bytes Left: {2}",
                                        curAddr + j, Environment.NewLine, fullSize - progSize));
                                    // Percent complete; for example, fullSize 8192 and progSize
                                    // 2048 give 25.
                                    progressForm.SetPosition((int)((progSize * 100) / fullSize));
                                    if ((retCode = ProgramFlash(curAddr + (uint)j, i, data, j, 256, ref error)) != IspReturnCodes.CMD_SUCCESS)
                                    {
                                        progressForm.Destroy();
                                        return retCode;
                                    }
                                    progSize += 256;
                                }
                            }
                        }
                    }
                }//End program flash

                //Program address 0 last
                if (flash.GetSector(0, out curAddr, out data) && data != null)
                {
                    // Programs the first 256 bytes of sector 0 at that sector's start address,
                    // even when they are all 0xFF. writeAddr is reset first because the loop above
                    // left it advanced.
                    progressForm.SetStatusText(string.Format("Programming addr 0x{0:X8}", curAddr));
                    writeAddr = flash.ramWriteAddr;
                    if ((retCode = ProgramFlash(curAddr, 0, data, 0, 256, ref error)) != IspReturnCodes.CMD_SUCCESS)
                    {
                        progressForm.Destroy();
                        return retCode;
                    }
                }
                // Destroy closes the form on success, and the Dispose in finally runs on every
                // path.
                progressForm.Destroy();
            }
            finally
            {
                if (progressForm != null)
                    progressForm.Dispose();
            }
            return IspReturnCodes.CMD_SUCCESS;
        }
        public IspReturnCodes ProgramFlash(string filename)
        {
            string error;
            // Reading the part ID also rebuilds the flash model, and the device is unlocked before
            // the method dispatches on the exact extension. A .hex file goes to ProgramFlash_Hex,
            // which loads and programs in one step.
            PartIdNumbers partId = (PartIdNumbers)this.GetPartId(out error);
            if (partId == 0)
            {
                MessageBox.Show("Couldn't get part id:\n" + error);
                return IspReturnCodes.UndefinedProcessorCore;
            }
            if (Unlock() != IspReturnCodes.CMD_SUCCESS)
            {
                return IspReturnCodes.UndefinedProcessorCore;
            }
            if (System.IO.Path.GetExtension(filename) == ".axf")
            {
                return ProgramFlash_Axf(partId, filename);
            }
            else if (System.IO.Path.GetExtension(filename) == ".hex")
            {
                return ProgramFlash_Hex(partId, filename);
            }
            else if (System.IO.Path.GetExtension(filename) == ".dat")
            {
                MessageBox.Show("dat");
            }
            return IspReturnCodes.UndefinedProcessorCore;
        }

        /// <summary>
        /// Sends prepare for the inclusive sector range and returns the device's code, or
        /// UndefinedProcessorCore when no number comes back; erase, copy and compare below follow
        /// the same pattern.
        /// </summary>
        public IspReturnCodes PrepareSectors(int startSec, int endSec)
        {
            IspReturnCodes retCode;
            WriteCommand(ReadWriteFunction.PrepareSectors, IspCmds.PrepareSectors, startSec, endSec);
            ReadReturnCode(out retCode, ReadWriteFunction.PrepareSectors);
            return retCode;
        }

        /// <summary>
        /// Erases the inclusive sector range; every caller here prepares the same range just
        /// before.
        /// </summary>
        public IspReturnCodes EraseFlashSectors(int startSec, int endSec)
        {
            IspReturnCodes retCode;
            WriteCommand(ReadWriteFunction.EraseFlashSectors, IspCmds.EraseFlash, startSec, endSec);
            ReadReturnCode(out retCode, ReadWriteFunction.EraseFlashSectors);
            return retCode;
        }

        /// <summary>
        /// Arguments go out as destination flash address, source RAM address, then byte count, all
        /// in decimal; every caller here passes 256.
        /// </summary>
        public IspReturnCodes CopyRamToFlash(uint dstAddr, uint srcAddr, uint len)
        {
            IspReturnCodes retCode;
            WriteCommand(ReadWriteFunction.CopyRamToFlash, IspCmds.CopyRamToFlash, dstAddr, srcAddr, len);
            ReadReturnCode(out retCode, ReadWriteFunction.CopyRamToFlash);
            return retCode;
        }

        /// <summary>
        /// Same argument order as CopyRamToFlash; VerifyFlash calls this after staging a chunk in
        /// RAM.
        /// </summary>
        public IspReturnCodes CompareRamToFlash(uint dstAddr, uint srcAddr, uint len)
        {
            IspReturnCodes retCode;
            WriteCommand(ReadWriteFunction.CompareRamToFlash, IspCmds.CompareFLashToRam, dstAddr, srcAddr, len);
            ReadReturnCode(out retCode, ReadWriteFunction.CompareRamToFlash);
            return retCode;
        }

        /// <summary>
        /// Unlocks, then sends the go command with the address and mode text. A missing or
        /// non-numeric reply shows up as UndefinedProcessorCore and is reported as CMD_SUCCESS, so
        /// only an explicit device code counts as failure.
        /// </summary>
        public IspReturnCodes Go(uint addr, string mode)
        {
            if (Unlock() != IspReturnCodes.CMD_SUCCESS)
            {
                return IspReturnCodes.UndefinedProcessorCore;
            }
            WriteCommand(ReadWriteFunction.Go, IspCmds.Go, addr, mode);
            IspReturnCodes retCode;
            ReadReturnCode(out retCode, ReadWriteFunction.Go);
            if (retCode == IspReturnCodes.UndefinedProcessorCore)
                return IspReturnCodes.CMD_SUCCESS;
            else
                return (retCode);
        }

        /// <summary>
        /// Reads len bytes as UU-encoded lines, appending each decoded line to data and adding its
        /// bytes to a running sum. After every 20th line, unless all bytes are already in, the
        /// device sends the sum, which must match. The host then answers OK and the sum restarts.
        /// Example: if 20 lines already deliver len bytes, only the final sum is read.
        /// </summary>
        public IspReturnCodes ReadMemory(uint addr, uint len, out byte[] data)
        {
            IspReturnCodes retCode = IspReturnCodes.UndefinedProcessorCore;
            data = null;
            string str;

            //Send read command
            WriteCommand(ReadWriteFunction.ReadMemory, IspCmds.ReadMemory, addr, len);
            if (!ReadReturnCode(out retCode, ReadWriteFunction.ReadMemory))
            {
                return IspReturnCodes.UndefinedProcessorCore;
            }
            if (retCode != IspReturnCodes.CMD_SUCCESS)
            {
                return retCode;
            }
            uint rxLen = 0;
            uint checkSum = 0;
            int lineCount = 0;
            //Read string and decode until length is correct
            while(rxLen != len && ReadLine(out str, ReadWriteFunction.ReadMemory))
            {
                byte[] decodedBytes = Telvotec.Communications.SupportFiles.Encoding.UUDecode(str);
                for (int j = 0; j < decodedBytes.Length; j++)
                {
                    checkSum += decodedBytes[j];
                }
                if (data == null)
                {
                    data = new byte[decodedBytes.Length];
                }
                else
                {
                    // Grows data by the size of each decoded line and copies the line onto the new
                    // tail, so data holds every received byte in order.
                    Array.Resize(ref data, (int)(data.Length + decodedBytes.Length));
                }
                Buffer.BlockCopy(decodedBytes, 0, data, data.Length - decodedBytes.Length,decodedBytes.Length);
                rxLen += (uint)decodedBytes.Length;
                if (++lineCount % 20 == 0 && rxLen != len)
                {
                    if (!ReadLine(out str, ReadWriteFunction.ReadMemory) || str != checkSum.ToString())
                    {
                        return IspReturnCodes.UndefinedProcessorCore;
                    }
                    WriteLine("OK", ReadWriteFunction.ReadMemory);
                    checkSum = 0;
                }
            }   
            //Read checkSum
            if (ReadLine(out str, ReadWriteFunction.ReadMemory) && uint.Parse(str) == checkSum)
            {
                retCode = IspReturnCodes.CMD_SUCCESS;
            }
            //Send ok
            WriteLine("OK", ReadWriteFunction.ReadMemory);
            return retCode;
        }

        /// <summary>
        /// Walks the same non-blank 256-byte chunks as ProgramFlash, including the one at address
        /// 0. Each chunk is staged in RAM and the device compares it with flash. The sector 0
        /// checksum is not recomputed here, so those words are compared as the flash model holds
        /// them. fullSize counts every sector with data, for the progress bar.
        /// </summary>
        public IspReturnCodes VerifyFlash(ref string error)
        {
            uint curAddr = 0;              //flash current sector being programed
            uint sectorSize;
            byte[] data;
            IspReturnCodes retCode;        //generic isp return code

            uint fullSize = 0;
            uint progSize = 0;
            ThreadedProgressFormThread progressForm = new ThreadedProgressFormThread();
            try
            {
                progressForm.SetTitle("Verifing...");
                //Calc full size
                for (int i = 0; i < flash.NumSectors; ++i)
                {
                    if (flash.GetSector(i, out curAddr, out data, out sectorSize) && data != null)
                    {
                        fullSize += sectorSize;
                    }
                }
                progressForm.SetStatusText(string.Format("Num bytes to write: {0}", fullSize));


                for (int i = 0; i < flash.NumSectors; ++i)
                {
                    if (flash.GetSector(i, out curAddr, out data) && data != null)
                    {
                        for (int j = 0; j < data.Length; j += (256))
                        {
                            // Staging starts again at the base of the RAM area for every chunk.
                            writeAddr = flash.ramWriteAddr;

                            //skip if data is all 0xFF
                            int k;
                            // All-0xFF chunks are not compared, which matches the skip during
                            // programming.
                            for (k = 0; k < 256; k++)
                            {
                                if (data[j + k] != 0xFF)
                                {
                                    break;
                                }
                            }
                            if (k != 256)   //256 because data[256] doesn't exist
                            {
                                progressForm.SetStatusText(string.Format("Verifing addr 0x{0:X8}{1}Num Bytes Left: {2}", curAddr + j, Environment.NewLine, fullSize - progSize));
                                progressForm.SetPosition((int)(((progSize) * 100) / fullSize));
                                if ((retCode = VerifyFlash(curAddr + (uint)j, i, data, j, 256, ref error)) != IspReturnCodes.CMD_SUCCESS)
                                {
                                    progressForm.Destroy();
                                    return retCode;
                                }
                                progSize += 256;
                            }
                        }
                    }
                }//End verify flash
                progressForm.Destroy();
            }
            finally
            {
                if(progressForm != null)
                    progressForm.Dispose();
            }
            return IspReturnCodes.CMD_SUCCESS;
        }
        #endregion Public Functions
    }
}

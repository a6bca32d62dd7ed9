/*
 * Wraps a Win32 COM port handle opened through CreateFile and drives it directly. Open stores the
 * line settings, configures the DCB, timeouts and driver buffers, and in event-driven mode opens
 * the handle for overlapped I/O and starts a background thread. That thread waits in WaitCommEvent
 * for received characters or errors, reads whatever the driver has queued, and hands it to
 * subscribers through the ByteReceived, DataReceived and CommError events. WriteData uses an
 * overlapped write with a completion callback when that thread exists, and a blocking write
 * otherwise. Property setters update the stored settings and, while the port is open, also patch
 * the live DCB or timeouts; Close signals the thread, waits briefly, then releases the handle and
 * the write event.
 */
using System;
using System.Collections.Generic;                                               // For queues
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO.Ports;
using System.IO;
using System.Threading;
using Win32;
using Microsoft.Win32.SafeHandles;
using Telvotec.Communications.Packet;
using Telvotec.Controls;

namespace Telvotec.Communications.Serial
{
    /// <summary>
    /// Serial port built on Kernel32 calls rather than System.IO.Ports.SerialPort, though it reuses
    /// that namespace's Parity, StopBits and Handshake enums. One instance owns one handle
    /// (hComPort); the settings fields are kept while the port is closed so a later parameterless
    /// Open can reuse them.
    /// </summary>
    public class Win32SerialPort : System.IDisposable
    {
        #region delegates
        /// <summary>
        /// Event Handler for received byte
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tickCount"></param>
        public delegate void ByteReceivedEventHandler(Win32SerialPort serialPort, byte data, int tickCount);
        /// <summary>
        /// Event Handler for received block
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tickCount"></param>
        public delegate void DataReceivedEventHandler(Win32SerialPort serialPort, byte[] data, int tickCount);
        /// <summary>
        /// Event Handler for transmitted data - not implemented yet
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bytesWritten"></param>
        /// <param name="tickCount"></param>
        /// <param name="errorCode"></param>
        public delegate void DataTransmittedEventHandler(Win32SerialPort serialPort, byte[] data, Int32 bytesWritten, Int32 tickCount, Int32 errorCode);
        /// <summary>
        /// Event Handler for comm errors
        /// </summary>
        /// <param name="comErr"></param>
        public delegate void CommErrorEventHandler(Win32SerialPort serialPort, Win32.Kernel.ClearCommError_ErrorFlags comErr);
        #endregion delegates

        #region consts and vars
        /// <summary>
        /// Largest DWORD value
        /// </summary>
        private const UInt32 MAXDWORD = 0xFFFFFFFF;
        /// <summary>
        /// Holds the name of the port
        /// </summary>
        private String portName;
        /// <summary>
        /// holds the baud rate
        /// </summary>
        private int baudRate;
        /// <summary>
        /// Holds the parity
        /// </summary>
        private Parity parity;
        /// <summary>
        /// Holds the stopbits
        /// </summary>
        private StopBits stopBits;
        /// <summary>
        /// Holds the handshake (flow control) for this port
        /// </summary>
        private Handshake handShake;
        /// <summary>
        /// Holds the number of data bits
        /// </summary>
        private int dataBits;
        /// <summary>
        /// Holds the Comm Timeouts
        /// </summary>
        private Win32.COMMTIMEOUTS commTimeouts;
        /// <summary>
        /// holds the serial port handle
        /// </summary>
        private SafeFileHandle hComPort;
        /// <summary>
        /// Holds the thread for managing the serial port (Win32SerialPort.Thread_Serial)
        /// </summary>
        private Thread threadSerialThread;
        /// <summary>
        /// Event to send to the thread to signal close
        /// </summary>
        private ManualResetEvent eventSerialThreadExit;
        /// <summary>
        /// Event send to the write function when overlapped write ends
        /// </summary>
        private AutoResetEvent eventWriteOverlapped;
        /// <summary>
        /// For overlapped writes, holds the number of bytes written
        /// </summary>
        private uint uiDataWritten;
        /// <summary>
        /// Event handler called when ByteReceived is received
        /// </summary>
        private ByteReceivedEventHandler evntByteReceived;
        /// <summary>
        /// Event handler called when Data is received
        /// </summary>
        private DataReceivedEventHandler evntDataReceived;
        /// <summary>
        /// Event handler called for notification of when Data is transmitted
        /// </summary>
        private DataTransmittedEventHandler evntDataTransmitted;
        /// <summary>
        /// Event handler called when comm errors are received
        /// </summary>
        private CommErrorEventHandler evntCommErrEventHandler;
        #endregion consts and vars

        #region properties
        /// <summary>
        /// Reads or sets the name of this port
        /// </summary>
        public String PortName
        {
            // Changing the name of an open port has no effect until the next Open, which builds
            // the device path from this field.
            get { return portName; }
            set { portName = value; }
        }
        /// <summary>
        /// Reads or sets the baud rate
        /// </summary>
        public int BaudRate
        {
            get { return baudRate; }
            set
            {
                // The value is always stored first, so on a closed port the setter just records it
                // for Open; on an open port the live DCB is read, patched and written back, and
                // any failure throws.
                baudRate = value;
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        // The DCB takes the baud rate as a plain number, so 9600 is written as
                        // 9600 with no table lookup.
                        dcb.BaudRate = (UInt32)value;
                        if (SetDcb(ref dcb))
                            return;
                    }
                    throw new Win32SerialPortException("ERROR setting baud rate");
                }
            }
        }
        public Parity Parity
        {
            get { return (Parity)parity; }
            set
            {
                // Parity values from System.IO.Ports (None 0, Odd 1, Even 2, Mark 3, Space 4) are
                // cast straight into the DCB byte.
                parity = value;
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        dcb.Parity = (byte)value;
                        if (SetDcb(ref dcb))
                            return;
                    }
                    throw new Win32SerialPortException("ERROR setting baud rate");
                }
            }
        }
        public StopBits StopBits
        {
            get { return (StopBits)stopBits; }
            set
            {
                // Same read-modify-write pattern as BaudRate; the stored enum value is what Open
                // uses later.
                stopBits = value;
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        // The enum value is lowered by one before it goes into the DCB, so
                        // StopBits.One (1) is written as 0, the same conversion Open applies.
                        dcb.StopBits = (byte)((byte)value - 1);
                        if (SetDcb(ref dcb))
                            return;
                    }
                    throw new Win32SerialPortException("ERROR setting baud rate");
                }
            }
        }
        public int DataBits
        {
            get { return dataBits; }
            set
            {
                // Stored for Open and, if the port is open, written to the DCB ByteSize field; for
                // example 8 data bits is written as 8.
                dataBits = value;
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        dcb.ByteSize = (byte)value;
                        if (SetDcb(ref dcb))
                            return;
                    }
                    throw new Win32SerialPortException("ERROR setting baud rate");
                }
            }
        }
        public Handshake Handshake
        {
            get { return handShake; }
            set
            {
                // Open also reads this field through DcbHandshakeBits, so setting it before Open
                // decides the flow control the port starts with.
                handShake = value;
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        // 0x00003304 clears fOutxCtsFlow (bit 2), fOutX (bit 8), fInX (bit 9) and
                        // both bits of fRtsControl (bits 12 and 13). The new handshake bits are then
                        // ORed in.
                        dcb.fBitFields &= ~(UInt32)0x00003304;
                        // For example Handshake.XOnXOff adds bits 8 and 9 (0x0300); Handshake.None
                        // adds only bit 12 (0x1000).
                        dcb.fBitFields |= DcbHandshakeBits(handShake);
                        if (SetDcb(ref dcb))
                            return;
                    }
                    throw new Win32SerialPortException("ERROR setting handshake");
                }
            }
        }
        public bool CtsHolding
        {
            get
            {
                // Reads the live modem lines from the driver on every call; nothing is cached. The
                // result of GetCommModemStatus is not checked before modemStatus is tested.
                Win32.Kernel.ModemStatus modemStatus;
                Win32.Kernel.GetCommModemStatus(hComPort, out modemStatus);
                return (modemStatus & Win32.Kernel.ModemStatus.ModemStatus_CTS_ON) != 0;
            }
        }
        public bool RtsEnable
        {
            get
            {
                if (IsOpen)
                {
                    Win32.DCB dcb = new Win32.DCB();
                    if (GetDcb(ref dcb))
                    {
                        // Only bit 12, the low bit of fRtsControl, is tested. With Handshake.None,
                        // DcbHandshakeBits sets exactly that bit, so this reads true; with
                        // RequestToSend, bit 13 is set instead, so it reads false.
                        return ((dcb.fBitFields & (1 << 12)) != 0);
                    }
                }
                return false;
            }
            set
            {
                // There is no IsOpen test here, but GetDcb returns false on a closed port, so the
                // setter then does nothing and the value is not kept for a later Open. The result
                // of SetDcb is ignored.
                Win32.DCB dcb = new Win32.DCB();
                if (GetDcb(ref dcb))
                {
                    if (value == true)
                        dcb.fBitFields |= (1 << 12);
                    else
                        dcb.fBitFields &= ~(uint)(1 << 12);
                    SetDcb(ref dcb);
                }
            }
        }
        public bool IsOpen
        {
            // Every DCB accessor and the timeout setters gate on this: the handle must exist, be
            // valid and not yet closed.
            get { return ((hComPort != null) && !hComPort.IsInvalid && !hComPort.IsClosed); }
        }
        public int ReadTimeout
        {
            get
            {
                // A stored constant of MAXDWORD - 1 casts to -2 as an int; that is how the -1
                // (infinite) setting is recognised. For example, after Open's defaults this
                // returns 2.
                int result = (int)commTimeouts.ReadTotalTimeoutConstant;
                if (result == -2)
                    return -1;
                return result;
            }
            set
            {
                // Accepts 0, -1 or any positive millisecond count; other negatives throw before
                // anything is changed.
                if ((value < 0) && (value != -1))
                {
                    throw new ArgumentOutOfRangeException("ReadTimeout");
                }
                // The old read fields are saved so they can be restored if the driver rejects the
                // new timeouts.
                int oldReadTotalTimeoutConstant = (int)commTimeouts.ReadTotalTimeoutConstant;
                int oldReadIntervalTimeout = (int)commTimeouts.ReadIntervalTimeout;
                int oldReadTotalTimeoutMultiplier = (int)commTimeouts.ReadTotalTimeoutMultiplier;
                if (value == 0)
                {
                    // With the interval at MAXDWORD and both totals at 0, Win32 makes a read
                    // return at once with whatever bytes are already queued, even none.
                    commTimeouts.ReadTotalTimeoutConstant = 0;
                    commTimeouts.ReadTotalTimeoutMultiplier = 0;
                    commTimeouts.ReadIntervalTimeout = MAXDWORD;
                }
                else if (value == -1)
                {
                    // Interval and multiplier at MAXDWORD with a constant below MAXDWORD make a
                    // read return as soon as any byte arrives. Here the constant is MAXDWORD - 1
                    // ms, so the wait for the first byte is effectively unbounded.
                    commTimeouts.ReadTotalTimeoutConstant = (UInt32)(MAXDWORD - 1);
                    commTimeouts.ReadTotalTimeoutMultiplier = MAXDWORD;
                    commTimeouts.ReadIntervalTimeout = MAXDWORD;
                }
                else
                {
                    // Same MAXDWORD pattern, with the wait for the first byte limited to value
                    // milliseconds; for example 500 makes an empty read give up after about 500
                    // ms.
                    commTimeouts.ReadTotalTimeoutConstant = (UInt32)value;
                    commTimeouts.ReadTotalTimeoutMultiplier = MAXDWORD;
                    commTimeouts.ReadIntervalTimeout = MAXDWORD;
                }

                // On a closed port the new values are only stored, and Open applies them. On an
                // open port they take effect at once, and a failure restores the saved fields
                // before throwing.
                if ((hComPort != null) && (!(hComPort.IsInvalid)) && (!(hComPort.IsClosed)) && (!Win32.Kernel.SetCommTimeouts(hComPort, ref commTimeouts)))
                {
                    commTimeouts.ReadTotalTimeoutConstant = (uint)oldReadTotalTimeoutConstant;
                    commTimeouts.ReadTotalTimeoutMultiplier = (uint)oldReadTotalTimeoutMultiplier;
                    commTimeouts.ReadIntervalTimeout = (uint)oldReadIntervalTimeout;
                    throw new System.IO.IOException(Win32.Kernel.FormatMessage());
                }
            }
        }
        public int WriteTimeout
        {
            get
            {
                // A write constant of 0 is reported as -1 (no total write timeout), mirroring how
                // the setter stores -1.
                int val = (int)(Int32)commTimeouts.WriteTotalTimeoutConstant;
                if (val == 0)
                    return -1;
                return val;
            }
            set
            {
                // Unlike ReadTimeout, 0 is rejected here, because 0 is the stored form of -1.
                if ((value <= 0) && (value != -1))
                {
                    throw new System.ArgumentOutOfRangeException("WriteTimeout");
                }
                int oldWriteTotalTimeoutConstant = (int)(UInt32)commTimeouts.WriteTotalTimeoutConstant;
                // For example, 200 is stored as a 200 ms constant and -1 as 0. If the write
                // multiplier is also still 0 when Open runs, Open replaces both with its 2 ms per
                // byte plus 20 ms default.
                commTimeouts.WriteTotalTimeoutConstant = (uint)(value == -1 ? 0 : value);
                if ((hComPort != null) && (!(hComPort.IsInvalid)) && (!(hComPort.IsClosed)) && (!Win32.Kernel.SetCommTimeouts(hComPort, ref commTimeouts)))
                {
                    commTimeouts.WriteTotalTimeoutMultiplier = 1;
                    commTimeouts.WriteTotalTimeoutConstant = (uint)oldWriteTotalTimeoutConstant;
                    throw new System.IO.IOException(Win32.Kernel.FormatMessage());
                }
            }
        }
        #endregion properties

        #region constructors/destructors
        private byte[] writeIoCompData = new byte[1024];
        public Win32SerialPort()
        {
            threadSerialThread = null;
            eventSerialThreadExit = null;
        }
        #endregion constructors/destructors

        #region destructors
        /// <summary>
        /// The finalizer runs the same teardown as Dispose and also closes the write event.
        /// </summary>
        ~Win32SerialPort()
        {
            if (hComPort != null)
            {
                if (!hComPort.IsInvalid && !hComPort.IsClosed) 
                {
                    hComPort.Close();
                    Close();
                }
            }
            if (eventWriteOverlapped != null)
            {
                eventWriteOverlapped.Close();
                eventWriteOverlapped = null;
            }
        }
        #endregion destructors

        #region operations
        /// <summary>
        /// The handle is closed first and then Close signals the serial thread and releases the
        /// remaining objects. On an instance whose handle is already closed or was never opened,
        /// nothing happens.
        /// </summary>
        public void Dispose()
        {
            if (hComPort != null)
            {
                if (!hComPort.IsInvalid && !hComPort.IsClosed) 
                {
                    hComPort.Close();
                    Close();
                }
            }
        }
        /// <summary>
        /// Opens an instance of a serial port using the current settings
        /// </summary>
        public bool Open()
        {
            // Reuses the stored settings and always asks for event-driven mode.
            return Open(portName, baudRate, parity, stopBits, dataBits, true);
        }
        /// <summary>
        /// Opens an instance of a serial port
        /// </summary>
        /// <param name="name">The name of the port (e.g. "COM3"</param>
        /// <param name="baudRate"></param>
        /// <param name="parity">See SerialParity for a list</param>
        /// <param name="stopBits">See SerialStopBits for a list</param>
        /// <param name="dataBits">Data bits (nominally 8)</param>
        public bool Open(String name, int baudRate, Parity parity, StopBits stopBits, int dataBits)
        {
            return Open(name, baudRate, parity, stopBits, dataBits, true);
        }

        /// <summary>
        /// Opens an instance of a serial port
        /// </summary>
        /// <param name="name">The name of the port (e.g. "COM3"</param>
        /// <param name="baudRate"></param>
        /// <param name="parity">See SerialParity for a list</param>
        /// <param name="stopBits">See SerialStopBits for a list</param>
        /// <param name="dataBits">Data bits (nominally 8)</param>
        /// <param name="fEventDriven">Will run in event driven mode if true</param>
        public bool Open(String name, int baudRate, Parity parity, StopBits stopBits, int dataBits, bool fEventDriven)
        {
            // All settings are stored before the handle is opened, so the properties report them
            // even if Open later fails.
            this.baudRate = baudRate;
            this.parity = parity;
            this.stopBits = stopBits;
            this.dataBits = dataBits;
            portName = name;
            // The \\.\ prefix turns a name such as COM3 into the device path \\.\COM3. Share mode
            // 0 gives this instance exclusive use of the port, and FILE_FLAG_OVERLAPPED is added
            // only in event-driven mode; the serial thread and the overlapped WriteData path need
            // it.
            hComPort = Win32.Kernel.CreateFile("\\\\.\\" + name,                                         // COM port name
                (UInt32)0x0012019F,                                                                         // desired access (FILE_GENERIC_READ | FILE_GENERIC_WRITE)
                (UInt32)0,                                                                                  // exclusive access
                (IntPtr)0,                                                                                  // default security attributes
                Win32.CreationDisposition.OPEN_EXISTING,                                                    // dwCreationDisposition
                Win32.FileAttribute.FILE_ATTRIBUTE_NORMAL | 
                ((fEventDriven) ? (Win32.FileAttribute.FILE_FLAG_OVERLAPPED) : 0),   // dwFlagsAndAttributes
                (IntPtr)0);                                                                                 // hTemplateFile
            // On failure the error is shown in a dialog box and false is returned; no exception
            // escapes Open for these Win32 failures.
            if (hComPort.IsInvalid)
            {
                ErrorMessageBox.ShowDialog(String.Format("ERROR Opening {0}: {1}", name, Win32.Kernel.FormatMessage()));
                return false;
            }

            // Binds the handle to the thread pool's completion port, so the callbacks given to
            // Overlapped.Pack, such as WriteIOCompletionCallback, run on pool threads when
            // overlapped operations finish.
            System.Threading.ThreadPool.BindHandle(hComPort);
            Win32.DCB dcb = new Win32.DCB();
            // The DCB is read first so fields this method does not set keep the driver's current
            // values.
            if (!GetDcb(ref dcb))
            {
                ErrorMessageBox.ShowDialog(System.String.Format("GetCommState ERROR for {0}: {1}", name, Win32.Kernel.FormatMessage()));
                Close();
                return false;
            }
            dcb.BaudRate = (UInt32)baudRate;
            // Replaces all flag bits: bit 0 is fBinary, bit 1 fParity (set unless Parity.None),
            // bit 14 fAbortOnError, plus the handshake bits. With fAbortOnError set, the driver
            // fails I/O after a line error until ClearCommError is called, which the serial thread
            // does on every event.
            dcb.fBitFields = (UInt32)(1 |
                    ((parity != Parity.None ? (byte)1 : (byte)0) << 1) |
                    (1 << 14)) | DcbHandshakeBits(handShake);
            dcb.ByteSize = (byte)dataBits;
            dcb.Parity = (byte)parity;
            // Same stop-bit conversion as the StopBits setter: StopBits.One (1) becomes 0.
            dcb.StopBits = (byte)((byte)stopBits - 1);
            if (!Win32.Kernel.SetCommState(hComPort, ref dcb))
            {
                ErrorMessageBox.ShowDialog(System.String.Format("SetCommState ERROR for {0}: {1}", name, Win32.Kernel.FormatMessage()));
                Close();
                return false;
            }
            // Defaults apply only when no read timeout was set before Open (all three fields still
            // zero). A read may then take 2 ms per byte plus 2 ms in total, so 100 bytes allow 202
            // ms, and a gap of more than 10 ms between bytes also ends the read.
            if ((commTimeouts.ReadIntervalTimeout == 0) && (commTimeouts.ReadTotalTimeoutConstant == 0) && (commTimeouts.ReadTotalTimeoutMultiplier == 0))
            {
                commTimeouts.ReadIntervalTimeout = 10;
                commTimeouts.ReadTotalTimeoutConstant = 2;
                commTimeouts.ReadTotalTimeoutMultiplier = 2;
            }
            // Write default is 2 ms per byte plus 20 ms, so a 100-byte write may take up to 220
            // ms.
            if ((commTimeouts.WriteTotalTimeoutConstant == 0) && (commTimeouts.WriteTotalTimeoutMultiplier == 0))
            {
                commTimeouts.WriteTotalTimeoutMultiplier = 2;
                commTimeouts.WriteTotalTimeoutConstant = 20;
            }
            if (!Win32.Kernel.SetCommTimeouts(hComPort, ref commTimeouts))
            {
                ErrorMessageBox.ShowDialog(String.Format("SetCommTimeouts ERROR for {0}: {1}", name, Win32.Kernel.FormatMessage()));
                Close();
                return false;
            }

            // Suggests 512-byte input and output queues to the driver.
            if (!Win32.Kernel.SetupComm(hComPort, (uint)512, (uint)512))
            {
                ErrorMessageBox.ShowDialog(String.Format("SetupComm ERROR for {0}", name, Win32.Kernel.FormatMessage()));
                Close();
                return false;
            }
            // Aborts any pending I/O and empties both driver queues, so stale bytes from before
            // Open are not reported.
            Win32.Kernel.PurgeComm(hComPort, Win32.Constants.PURGE_TXABORT | Win32.Constants.PURGE_RXABORT | Win32.Constants.PURGE_TXCLEAR | Win32.Constants.PURGE_RXCLEAR);
            // The thread is created only in overlapped mode, and WriteData uses the presence of
            // threadSerialThread to choose the overlapped path.
            if (fEventDriven)
            {
                if (eventWriteOverlapped == null)
                    eventWriteOverlapped = new AutoResetEvent(false);
                threadSerialThread = new Thread(new ThreadStart(this.Thread_Serial));
                threadSerialThread.Name = String.Format("Serial Thread {0}", portName);
                // A background thread does not keep the process alive, and the raised priority
                // helps it drain the small driver queue quickly.
                threadSerialThread.Priority = ThreadPriority.AboveNormal;
                threadSerialThread.IsBackground = true;
                threadSerialThread.Start();
            }

            return true;
        }
        public bool Close()
        {
            // The exit event is created by the serial thread itself when it starts, so it is set
            // only if the thread has got that far.
            if (eventSerialThreadExit != null)
                eventSerialThreadExit.Set();
            if (threadSerialThread != null)
            {
                // The thread gets 100 ms to leave its loop and run its finally block; if it has
                // not, it is aborted.
                if (!threadSerialThread.Join(100))
                {
                    threadSerialThread.Abort();
                }
                threadSerialThread = null;
            }
            if (hComPort != null && !hComPort.IsInvalid)
            {
                // After disposal the field is set to null, so IsOpen reports false and the DCB
                // accessors refuse to act.
                hComPort.Dispose();
                hComPort = null;
            }
            if (eventWriteOverlapped != null)
            {
                eventWriteOverlapped.Close();
                eventWriteOverlapped = null;
            }
            return true;
        }
        #region thread
        /// <summary>
        /// Loop of the event-driven reader. Each pass starts one overlapped WaitCommEvent, then
        /// waits for either the exit event or the overlapped event. When data or an error is
        /// signalled, it clears and reports line errors and reads exactly the queued byte count.
        /// All native resources it allocates are released in its finally block.
        /// </summary>
        unsafe private void Thread_Serial()
        {
            UInt32 dwEvOccurred = 0;
            UInt32 dwBytesTransferred;
            int tickCount;
            UInt32 comErr;
            byte[] rd;
            // This buffer is only pinned by Pack; received data goes into a fresh array on each
            // event.
            byte[] lpInBuffer = new byte[1024];
            eventSerialThreadExit = new ManualResetEvent(false);
            Win32.COMSTAT comStat;

            EventWaitHandle eventReadOverlapped = new ManualResetEvent(false);
            // WaitCommEvent writes the event mask asynchronously, so the target must be unmanaged
            // memory that cannot move; 4 bytes hold the DWORD mask.
            IntPtr comEvents = Marshal.AllocHGlobal(4);
            Overlapped overlapped = new Overlapped();
            // Completion of the wait, and of the ReadFile that reuses this overlapped, signals
            // eventReadOverlapped.
            overlapped.EventHandleIntPtr = eventReadOverlapped.SafeWaitHandle.DangerousGetHandle();
            overlapped.OffsetHigh = 0;
            overlapped.OffsetLow = 0;

            // Only received-character and error events wake the thread; a failure here is reported
            // but the loop still starts.
            if (!Win32.Kernel.SetCommMask(hComPort, (UInt32)0x0081))                                  // EV_RXCHAR | EV_ERR
                ErrorMessageBox.ShowDialog(String.Format("SetCommMask ERROR: {0}", Win32.Kernel.FormatMessage()));

            // The same native overlapped is used for every wait and read until the thread ends; it
            // is freed only in the finally block.
            NativeOverlapped* eventOverlap = overlapped.Pack(ThreadIOCompletionCallback, lpInBuffer);
            try
            {
                while (true)
                {
                    // An immediate success means an event was already waiting; it is handled the
                    // same way as a completed pending wait.
                    bool waitCompleted = Win32.Kernel.WaitCommEvent(hComPort, comEvents, eventOverlap);
                    if (waitCompleted)
                    {
                        eventReadOverlapped.Set();
                    }
                    {
                        // Maps an immediate success to the pending code so both cases go through
                        // the same WaitAny branch below.
                        uint errNum = waitCompleted ? 997u : Win32.Kernel.GetLastError();
                        if (errNum == 997)       // ERROR_IO_PENDING
                        {
                            // WaitAny returns the lowest signalled index, so if both are set, the
                            // exit request wins.
                            int objectIndex = WaitHandle.WaitAny(new WaitHandle[] { eventSerialThreadExit, eventReadOverlapped });
                            if (objectIndex == 0)
                            {
                                // Clearing the mask completes the pending WaitCommEvent; it must
                                // finish before its buffers are released in the finally block.
                                Win32.Kernel.SetCommMask(hComPort, (UInt32)0);
                                Win32.Kernel.GetOverlappedResult(hComPort, eventOverlap, out dwBytesTransferred, true);
                                break;
                            }
                            else if (objectIndex == 1)
                            {
                                // Completes the wait without blocking, since the event already
                                // signalled; the byte count is not used afterwards.
                                Win32.Kernel.GetOverlappedResult(hComPort, eventOverlap, out dwBytesTransferred, false);                     // Get # bytes transferred, don't wait
                                // Reads the mask that WaitCommEvent stored in the unmanaged DWORD.
                                dwEvOccurred = (uint)Marshal.ReadInt32(comEvents);

                                // Called on every event: it fetches the queued input count in
                                // comStat and also clears error state, which fAbortOnError
                                // requires before further I/O is accepted.
                                if (Win32.Kernel.ClearCommError(hComPort, out comErr, out comStat))
                                {
                                    if (comErr != 0)
                                    {
                                        // Subscribers are told about every nonzero error set
                                        // first. For either of the two bits tested next, the
                                        // receive queue is also discarded, so bytes received
                                        // around the error are dropped.
                                        OnCommError(this, (Win32.Kernel.ClearCommError_ErrorFlags)comErr);
                                        if ((comErr & 0x0008) != 0)
                                        {
                                            Win32.Kernel.PurgeComm(hComPort, Win32.Constants.PURGE_RXCLEAR);
                                        }
                                        else if ((comErr & 0x0010) != 0)
                                        {
                                            Win32.Kernel.PurgeComm(hComPort, Win32.Constants.PURGE_RXCLEAR);
                                        }
                                    }

                                    if ((dwEvOccurred & 0x0401) != 0)                   // EV_RXCHAR | EV_RX80FULL
                                    {
                                        // Requests exactly the count the driver says is queued.
                                        // For example, if cbInQue is 8 but only 5 bytes come back,
                                        // the array is trimmed to 5 before the events are raised.
                                        rd = new byte[comStat.cbInQue];
                                        // Events are raised only when ReadFile completes
                                        // immediately; the read reuses the wait's overlapped
                                        // structure.
                                        if (Win32.Kernel.ReadFile(hComPort, rd, (uint)rd.Length, out dwBytesTransferred, eventOverlap))
                                        {
                                            if (rd.Length > dwBytesTransferred)
                                                Packet.Packet.ArrayResize(ref rd, (int)dwBytesTransferred);
                                            // One tick count stamps the whole block, so every
                                            // per-byte event and the block event carry the same
                                            // time.
                                            tickCount = Environment.TickCount;
                                            OnByteReceived(this, rd, tickCount);
                                            OnDataReceived(this, rd, tickCount);
                                        }
                                    }
                                }
                            }
                        }
                        else if (errNum == 995)      // ERROR_OPERATION_ABORTED
                        {
                            // A WaitCommEvent aborted because of a line error (fAbortOnError)
                            // lands here; ClearCommError reports the flags and re-enables I/O for
                            // the next pass of the loop.
                            if (Win32.Kernel.ClearCommError(hComPort, out comErr, out comStat))
                            {
                                if (comErr != 0)
                                    OnCommError(this, (Win32.Kernel.ClearCommError_ErrorFlags)comErr);
                                else
                                    ErrorMessageBox.ShowDialog("comErr == 0");
                            }
                            else
                                ErrorMessageBox.ShowDialog("ERROR Calling ClearCommError");
                        }
                        else
                            ErrorMessageBox.ShowDialog(String.Format("WaitCommEvent ERR: 0x{0:X}, {0}", errNum));
                    }
                }
            }
            catch(Exception e)
            {
                // Exceptions end the loop. The abort raised by Close also passes through here, and
                // the finally block still runs.
                Console.WriteLine("{0}\n{1}\n{2}", e.Message, e.Source, e.StackTrace);
            }
            finally
            {
                // Unpack and Free release the pinned buffer and the native structure; this is safe
                // only once no overlapped call still uses them.
                Overlapped.Unpack(eventOverlap);
                Overlapped.Free(eventOverlap);

                if (comEvents != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(comEvents);
                    comEvents = IntPtr.Zero;
                }

                // The thread owns this event: it is created at the thread's start and nulled here,
                // which is why Close checks it for null.
                eventSerialThreadExit.Close();
                eventSerialThreadExit = null;
                eventReadOverlapped.Close();
            }
        }
        /// <summary>
        /// Completion routine required by Overlapped.Pack for the reader's overlapped; completion
        /// is handled through the event instead, so it does nothing.
        /// </summary>
        private unsafe void ThreadIOCompletionCallback(uint errorCode, uint numBytes, NativeOverlapped* nativeOverlapped)
        {
        }
        #endregion thread
        /// <summary>
        /// Gets the DCB
        /// </summary>
        /// <param name="dcb"></param>
        /// <returns></returns>
        protected bool GetDcb(ref Win32.DCB dcb)
        {
            // Returns false on a closed port, which every caller treats as failure. DCBlength must
            // be filled in before GetCommState accepts the structure.
            if (IsOpen)
            {
                dcb.DCBlength = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(dcb);
                return Win32.Kernel.GetCommState(hComPort, ref dcb);
            }
            return false;
        }
        /// <summary>
        /// Call this function to set the DCB
        /// </summary>
        /// <param name="dcb"></param>
        /// <returns></returns>
        protected bool SetDcb(ref Win32.DCB dcb)
        {
            // Writes the DCB as given; callers fill it from GetDcb first so unrelated fields keep
            // their live values.
            if(IsOpen)
                return Win32.Kernel.SetCommState(hComPort, ref dcb);
            return false;
        }

        /// <summary>
        /// Returns the DCB flag bits for handshake
        /// </summary>
        /// <param name="handShake"></param>
        /// <returns>bits to set in DCB structure &= ~0x00003304
        ///   and  |=fBitFields and return value</returns>
        protected UInt32 DcbHandshakeBits(Handshake handShake)
        {
            // Combines XON/XOFF bits 8 and 9 with RTS/CTS bits 13 and 2. For example,
            // RequestToSendXOnXOff yields 0x2304. When neither applies, RTS is simply held on (bit
            // 12, 0x1000).
            UInt32 bits = 0;
            if (handShake == Handshake.XOnXOff || handShake == Handshake.RequestToSendXOnXOff)
                bits |= (1 << 8) | (1 << 9);
            if(handShake == Handshake.RequestToSend || handShake == Handshake.RequestToSendXOnXOff)
                bits |= (1 << 13) | (1 << 2);
            if(bits == 0)
                bits = (1 << 12);
            return bits;
        }

        #region reads and writes
        /// <summary>
        /// Reads data from the input buffer
        /// </summary>
        /// <param name="buffer">The buffer to fill with data</param>
        /// <param name="offset">Offset at which the buffer is filled</param>
        /// <param name="count">The number of bytes requested from the port</param>
        /// <returns>The number of bytes actually read from the port</returns>
        public int Read(byte[] buffer, int offset, int count)
        {
            uint bytesRead = 0;
            // Returns 0 on a closed port. A read that ends with no bytes (the read timeouts ran
            // out) raises TimeoutException, so a positive return always means data.
            if (!IsOpen)
                return (0);
            // Synchronous ReadFile with no overlapped structure; it blocks according to the
            // current read timeouts.
            if (!Win32.Kernel.ReadFile(hComPort, buffer, (uint)count, out bytesRead, (IntPtr)0))
            {
                throw new System.IO.IOException();
            }
            if (bytesRead == 0)
                throw new System.TimeoutException();
            return (int)bytesRead;
        }
        unsafe private void WriteIOCompletionCallback(uint errorCode, uint numBytes, NativeOverlapped* nativeOverlapped)
        {
            // Runs on a thread-pool thread because the handle was bound in Open. It records the
            // byte count that WriteData compares against len, then releases the native overlapped
            // and the data pinning.
            uiDataWritten = numBytes;
            Overlapped.Unpack(nativeOverlapped);
            Overlapped.Free(nativeOverlapped);
        }
        /// <summary>
        /// Writes data to the serial port; Overlapped if threaded, otherwise non-overlapped
        /// </summary>
        /// <param name="data"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        unsafe public bool WriteData(byte[] data, int len)
        {
            UInt32 dwErr = 0;
            bool bWriteSuccess;

            // The overlapped path is chosen exactly when Open started the serial thread, which is
            // also when the handle was opened with FILE_FLAG_OVERLAPPED.
            if (threadSerialThread != null)
            {
                Overlapped overlap = new Overlapped();
                overlap.EventHandleIntPtr = eventWriteOverlapped.SafeWaitHandle.DangerousGetHandle();
                overlap.OffsetHigh = 0;
                overlap.OffsetLow = 0;
                // Pack pins data for the life of the write; WriteIOCompletionCallback frees it
                // when the write completes.
                NativeOverlapped* nativeOverlapped = overlap.Pack(WriteIOCompletionCallback, data);

                try
                {
                    eventWriteOverlapped.Reset();
                    // The count written by WriteFile or by GetOverlappedResult is stored in dwErr.
                    bWriteSuccess = Win32.Kernel.WriteFile(hComPort, data, (uint)len, out dwErr, nativeOverlapped);
                    if (!bWriteSuccess)
                    {
                        int errorNum = Marshal.GetLastWin32Error();
                        if (errorNum == Win32.Kernel.ERROR_IO_PENDING)
                        {
                            // Waits at most 500 ms for the write's event; bWriteSuccess becomes
                            // false if that time passes first.
                            bWriteSuccess = eventWriteOverlapped.WaitOne(500);
                            if (!Win32.Kernel.GetOverlappedResult(hComPort, nativeOverlapped, out dwErr, false))
                            {
                            }
                        }
                        else
                        {
                            bWriteSuccess = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("{1}: {0}", ex.StackTrace, ex.Message);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Blocking write, limited by the write timeouts set in Open or through
                    // WriteTimeout.
                    bWriteSuccess = Win32.Kernel.WriteFile(hComPort, data, (uint)len, out dwErr, 0); // non-overlapped write
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Exception: {0}\n{1}", ex.Message, ex.StackTrace);
                    return false;
                }
            }

            // Success needs the full length to have been written, per either dwErr or the
            // completion callback's count. For example, writing 10 bytes of which only 7 went out
            // returns false.
            if (len == dwErr || len == uiDataWritten)
                return bWriteSuccess;
            return false;
        }
        public bool WriteData(byte[] data)
        {
            return WriteData(data, (int)data.Length);
        }
        public bool WriteData(Array data)
        {
            // The cast requires the Array to actually be a byte[].
            return WriteData((byte[])data, (int)data.Length);
        }
        public void DiscardInBuffer()
        {
            // Aborts a pending read and empties the driver's input queue; bytes already delivered
            // to subscribers are not affected.
            Win32.Kernel.PurgeComm(hComPort, Win32.Constants.PURGE_RXABORT | Win32.Constants.PURGE_RXCLEAR);
        }
        public void DiscardOutBuffer()
        {
            Win32.Kernel.PurgeComm(hComPort, Win32.Constants.PURGE_TXABORT | Win32.Constants.PURGE_TXCLEAR);
        }
        #endregion reads and writes
        #endregion operations

        #region events
        /// <summary>
        /// Raised when a byte has been received
        /// </summary>
        public event ByteReceivedEventHandler ByteReceived
        {
            add
            {
                // Lock-free subscribe: combine with the current list and publish with
                // CompareExchange. If another thread changed the field meanwhile, the loop retries
                // with the value it found.
                ByteReceivedEventHandler ev = evntByteReceived;
                ByteReceivedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    ByteReceivedEventHandler evValue = (ByteReceivedEventHandler)Delegate.Combine(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntByteReceived, evValue, evCombined);
                } while(ev != evCombined);
            }
            remove
            {
                // Same retry loop for removal; removing a handler that is not subscribed leaves
                // the list unchanged and the loop ends at once.
                ByteReceivedEventHandler ev = evntByteReceived;
                ByteReceivedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    ByteReceivedEventHandler evValue = (ByteReceivedEventHandler)Delegate.Remove(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntByteReceived, evValue, evCombined);
                } while(ev != evCombined);
            }
        }
        /// <summary>
        /// Raised when a block of data has been received
        /// </summary>
        public event DataReceivedEventHandler DataReceived
        {
            add
            {
                DataReceivedEventHandler ev = evntDataReceived;
                DataReceivedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    DataReceivedEventHandler evValue = (DataReceivedEventHandler)Delegate.Combine(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntDataReceived, evValue, evCombined);
                } while(ev != evCombined);
            }
            remove
            {
                DataReceivedEventHandler ev = evntDataReceived;
                DataReceivedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    DataReceivedEventHandler evValue = (DataReceivedEventHandler)Delegate.Remove(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntDataReceived, evValue, evCombined);
                } while(ev != evCombined);
            }
        }
        /// <summary>
        /// Not yet implemented for notification of transmitted data
        /// </summary>
        public event DataTransmittedEventHandler DataTransmitted
        {
            add
            {
                DataTransmittedEventHandler ev = evntDataTransmitted;
                DataTransmittedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    DataTransmittedEventHandler evValue = (DataTransmittedEventHandler)Delegate.Combine(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntDataTransmitted, evValue, evCombined);
                } while(ev != evCombined);
            }
            remove
            {
                DataTransmittedEventHandler ev = evntDataTransmitted;
                DataTransmittedEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    DataTransmittedEventHandler evValue = (DataTransmittedEventHandler)Delegate.Remove(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntDataTransmitted, evValue, evCombined);
                } while(ev != evCombined);
            }
        }
        /// <summary>
        /// Notification for comm errors
        /// </summary>
        public event CommErrorEventHandler CommError
        {
            add
            {
                CommErrorEventHandler ev = evntCommErrEventHandler;
                CommErrorEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    CommErrorEventHandler evValue = (CommErrorEventHandler)Delegate.Combine(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntCommErrEventHandler, evValue, evCombined);
                } while(ev != evCombined);
            }
            remove
            {
                CommErrorEventHandler ev = evntCommErrEventHandler;
                CommErrorEventHandler evCombined;
                do 
                {
                    evCombined = ev;
                    CommErrorEventHandler evValue = (CommErrorEventHandler)Delegate.Remove(evCombined, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref evntCommErrEventHandler, evValue, evCombined);
                } while(ev != evCombined);
            }
        }

        /// <summary>
        /// Raises ByteReceived event
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tickCount"></param>
        public void OnByteReceived(Win32SerialPort serialPort, byte data, int tickCount)
        {
            if (evntByteReceived != null)
            {
                try{evntByteReceived(serialPort, data, tickCount);}
                catch(Exception ex) {System.Console.WriteLine(ex.Message);}
            }
        }
        /// <summary>
        /// Raises ByteReceived event for each byte in the array
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tickCount"></param>
        public void OnByteReceived(Win32SerialPort serialPort, byte[] data, int tickCount)
        {
            if (evntByteReceived != null)
            {
                // Each byte of the block raises one call with the same tick count: for 3 bytes,
                // three ByteReceived calls, then one DataReceived from the serial thread. An
                // exception from a handler ends the loop for the rest of the block and is written
                // to the console.
                try { for (int i = 0; i < data.Length; i++) { evntByteReceived(serialPort, data[i], tickCount); } }
                catch(Exception ex) {System.Console.WriteLine(ex.Message);}
            }
        }
        /// <summary>
        /// Raises DataReceived event
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tickCount"></param>
        public void OnDataReceived(Win32SerialPort serialPort, byte[] data, int tickCount)
        {
            if (evntDataReceived != null)
            {
                // Handlers run on the serial thread, so a slow handler delays the next
                // WaitCommEvent.
                try{evntDataReceived(serialPort, data, tickCount);}
                catch(Exception ex) {System.Console.WriteLine(ex.Message);}
            }
        }
        /// <summary>
        /// Not currnetly implemented
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bytesWritten"></param>
        /// <param name="tickCount"></param>
        /// <param name="errorCode"></param>
        public void OnDataTransmitted(Win32SerialPort serialPort, byte[] data, Int32 bytesWritten, Int32 tickCount, Int32 errorCode)
        {
            if (evntDataTransmitted != null)
            {
                try { evntDataTransmitted(serialPort, data, bytesWritten, tickCount, errorCode); }
                catch(Exception ex) {System.Console.WriteLine(ex.Message);}
            }
        }
        public void OnCommError(Win32SerialPort serialPort, Win32.Kernel.ClearCommError_ErrorFlags comErr)
        {
            if (evntCommErrEventHandler != null)
            {
                // Any exception from a CommError handler is discarded, so the serial thread keeps
                // running.
                try { evntCommErrEventHandler(serialPort, comErr); }
                catch { }
            }
        }
        #endregion events
    }
}

using System;
using System.Collections.Generic;
using System.Management;
using System.IO.Ports;
using System.Text;
using Telvotec.Controls;
using System.Threading;

namespace Telvotec.Communications.Serial
{
    /// <summary>
    /// Serial port with byte-level receive events and asynchronous transmit.
    /// </summary>
    public class SerialPort : System.IO.Ports.SerialPort
    {
        #region Delegates and Events
        /// <summary>
        /// Delegate definition for byte received event.
        /// </summary>
        public delegate void ByteReceivedEventHandler(SerialPort serialPort, byte data, int tickCount);

        /// <summary>
        /// Delegate definition for byte transmitted event.
        /// </summary>
        public delegate void DataTransmittedEventHandler(SerialPort serialPort, byte[] data, int tickCount);

        /// <summary>
        /// Delegate definition for exception event.
        /// </summary>
        public delegate void ExceptionEventHandler(SerialPort serialPort, Exception ex, string src, int tickCount);

        /// <summary>
        /// ByteReceived Event
        /// Raised when a byte is received at the serial port.
        /// </summary>
        public event ByteReceivedEventHandler ByteReceived;

        /// <summary>
        /// DataTransmitted Event
        /// Raised when bytes have been sent through the serial port.
        /// </summary>
        public event DataTransmittedEventHandler DataTransmitted;

        /// <summary>
        /// Exception Event
        /// Raised when an exception occurs while writing to the serial port.
        /// </summary>
        public event ExceptionEventHandler Exception;

        /// <summary>
        /// On Byte Received
        /// This event is raised if there are one or more event handlers for the ByteReceived event
        /// </summary>
        public void OnByteReceived(SerialPort serialPort, byte data, int tickCount)
        {
            if (ByteReceived!=null)
                ByteReceived(serialPort, data, tickCount);
        }

        /// <summary>
        /// On Data Transmitted
        /// This event is raised if there are one or more event handlers for the DataTransmitted event
        /// </summary>
        public void OnDataTransmitted(SerialPort serialPort, byte[] data, int tickCount)
        {
            if (DataTransmitted != null)
                DataTransmitted(serialPort, data, tickCount);
        }

        /// <summary>
        /// On Exeption
        /// This event is raised if there are one or more event handlers for the Exception event
        /// </summary>
        public void OnException(SerialPort serialPort, Exception ex, string src, int tickCount)
        {
            if (Exception != null)
                Exception(serialPort, ex, src, tickCount);
        }
        #endregion

        /// <summary>
        /// Write Callback
        /// Called when a write is successfully completed.
        /// </summary>
        private AsyncCallback writeCallback;

        /// <summary>
        /// Transmit Complete Event
        /// Signals when the pending write operation is complete.
        /// </summary>
        private AutoResetEvent transmitComplete;


        #region Constructors and Destructors
        /// <summary>
        /// ctor
        /// Performs any necessary once-time initializtion.
        /// </summary>
        public SerialPort():base()
        {
            // Set the callback definition for transmit data.
            writeCallback = new AsyncCallback(AsyncWriteCallback);

            // Construct the transmit event AutoResetEvent.
            transmitComplete = new AutoResetEvent(false);
        }

        //! Dispose
        protected override void Dispose(bool disposing)
        {
            //Base class Dispose will call Close, if needed.
            base.Dispose(disposing);
        }
        #endregion

        #region Public Port Handling Functions
        /// <summary>
        /// Open
        /// Opens a connection to the serial port using the currently set port parameters.
        /// </summary>
        public void Open(bool fEventDriven)
        {
            // Settings below are applied after the port is open, so they replace whatever
            // Handshake and timeout values were set before Open.
            base.Open();
            
            // We'll use our own handshaking because the TxEmpty interrupt doesn't seem to be reliable.
            Handshake = Handshake.None;

            // Set the time-out values (the values below are defaults set to ensure operation across a wide variety of machines.)
            WriteTimeout = 1000;
            ReadTimeout = 100;

            // Keep NULL bytes in the received data.
            DiscardNull = false;

            // This is always a good idea, even with a new port with no data coming at it, it never hurts to be careful.
            DiscardInBuffer();
            // Clearing both buffers at open time makes sure the first byte reported comes from
            // after Open.
            DiscardOutBuffer();
            
            // Only enable the event if the port is to be event driven.  It is possible to open the port without event handlers and still use
            // the transmit and receive functions.
            if (fEventDriven)
                DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        /// <summary>
        /// Open
        /// Opens an event driven connection to the serial port using the currently set port parameters.
        /// </summary>
        public virtual void Open()
        {
            // This overload always subscribes to DataReceived; call Open(false) to use the port
            // without receive events.
            Open(true);
        }

        /// <summary>
        /// Open
        /// Overload function to first set the passed in port parameters into the base serial port.
        /// </summary>
        /// <param name="name">Port name (i.e. "COM1")</param>
        /// <param name="baudRate">Communications speed (i.e., 9600)</param>
        /// <param name="parity">Parity bit</param>
        /// <param name="stopBits">Stop Bits</param>
        /// <param name="dataBits">Number of data bits, typically 8</param>
        /// <param name="encoding">Text encoding</param>
        /// <returns>True on success, false if the port could not be opened.</returns>
        public bool Open(string name, int baudRate, Parity parity, StopBits stopBits, int dataBits, Encoding encoding)
        {
            // Set the port information.
            PortName = name;
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
            Encoding = encoding;

            // Open the port.
            try
            {
                Open(true);
            }
            catch(Exception ex)
            {
                // Disposing here leaves this instance unusable for another attempt, so a new
                // SerialPort is needed to retry.
                base.Dispose();
                // The dialog blocks the calling thread until it is closed, and the method then
                // returns false instead of throwing.
                ErrorMessageBox.ShowDialog("ERROR Opening Serial Port", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Open
        /// Overload function to first set the passed in port parameters into the base serial port.
        /// </summary>
        /// <param name="name">Port name (i.e. "COM1")</param>
        /// <param name="baudRate">Communications speed (i.e., 9600)</param>
        /// <param name="parity">Parity bit</param>
        /// <param name="stopBits">Stop Bits</param>
        /// <param name="dataBits">Number of data bits, typically 8</param>
        /// <returns>True on success, false if the port could not be opened.</returns>
        public bool Open(string name, int baudRate, Parity parity, StopBits stopBits, int dataBits)
        {
            // If no encoding is given, UTF-8 is used.
            return Open(name, baudRate, parity, stopBits, dataBits, Encoding.UTF8);
        }

        /// <summary>
        /// Close
        /// Closes the current serial port (if open.)
        /// </summary>
        /// <returns>Always TRUE.</returns>
        public virtual bool Close()
        {
            // Close the port if it isn't already closed.
            if (this.IsOpen)
            {
                // Release our event handlers
                DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);

                // Close the port
                try
                {
                    base.Close();
                }
                catch (Exception ex)
                {
                    // A close failure is only shown to the user; the caller still gets true back.
                    ErrorMessageBox.ShowDialog("ERROR Closing Serial Port", ex);
                }
            }

            return true;
        }
        #endregion

        #region Receive Event Handlers
        /// <summary>
        /// DataReceived
        /// Called when data is received at the serial port.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // No need to bother reading the port unless it's still open.
            if (IsOpen)
            {
                // Keep reading bytes while the port is open and has data to read.
                while (IsOpen && BytesToRead > 0)
                {
                    try
                    {
                        // Each byte is raised as its own event on the port's receive thread,
                        // stamped with the tick count at read time, so handlers should return
                        // quickly or later bytes wait behind them.
                        OnByteReceived(this, (byte)ReadByte(), Environment.TickCount);
                    }
                    catch (Exception ex)
                    {
                        // A read failure is reported and the loop goes on; if the port stays open
                        // with bytes still pending, the same error can be shown once per pass.
                        ErrorMessageBox.ShowDialog("serialPort_DataReceived :: ERROR reading Serial Port", ex);
                    }
                }
            }
        }
        #endregion

        #region Asynchronous Transmit Functionality
        /// <summary>
        /// Asynchronous Write Callback
        /// This method is called when a call to BaseStream.BeginWrite() w/ the write callback as a parameter is completed.
        /// </summary>
        protected void AsyncWriteCallback(IAsyncResult result)
        {
            try
            {
                this.BaseStream.EndWrite(result);
            }
            catch (Exception ex)
            {
                OnException(this, ex, "SerialPort.AsyncWriteCallback", Environment.TickCount);
            }

            // Signal the transmit completed event.
            transmitComplete.Set();
        }

        /// <summary>
        /// WriteData
        /// Asynchronous function to write the passed in data to the serial port.
        /// </summary>
        /// <param name="data">1-D array of data to be transmitted.</param>
        /// <param name="numBytes">Number of bytes to transmit out.</param>
        /// <returns>True on successful completion.</returns>
        public bool WriteData(byte[] data, int numBytes)
        {
            return WriteData(data, 0, numBytes);
        }

        /// <summary>
        /// WriteData
        /// Asynchronous function to write the passed in data to the serial port.
        /// </summary>
        /// <param name="data">1-D array of data to be transmitted.</param>
        /// <param name="offset">Starting index of the data to transmit.</param>
        /// <param name="numBytes">Number of bytes to transmit out.</param>
        /// <returns>True on successful completion.</returns>
        public bool WriteData(byte[] data, int offset, int numBytes)
        {
            if (this.IsOpen)
            {
                try
                {
                    // Discard any data that she's send us in the past.
                    DiscardInBuffer();

                    // Likewise, discard anything that's already in the transmit buffer.
                    DiscardOutBuffer();

                    // Write the data to the port
                    this.BaseStream.BeginWrite(data, offset, numBytes, this.writeCallback, this);
                }
                catch (Exception ex)
                {
                    OnException(this, ex, "Telvotec.Serial.SerialPort.WriteData", Environment.TickCount);
                    // A failure to start the write is reported through the Exception event, not
                    // thrown, and no DataTransmitted event is raised for it.
                    return false;
                }

                // Raise the DataTransmitted Event if there are any event handlers defined.
                if (DataTransmitted != null)
                {
                    // The event gets its own copy of just the sent range, so handlers never see
                    // the caller's array or bytes outside offset..offset+numBytes. For offset 4
                    // and numBytes 3 it holds data[4], data[5] and data[6].
                    byte[] xmitData = new byte[numBytes];
                    Buffer.BlockCopy(data, offset, xmitData, 0, numBytes);
                    // This fires as soon as the write has been started, before the bytes have
                    // actually left the port; use WaitTransmitFinsihed to know when the send is
                    // done.
                    OnDataTransmitted(this, xmitData, Environment.TickCount);
                }

                return true;
            }

            // A closed port sends nothing and raises no event, and transmitComplete stays unset,
            // so an untimed wait after this would block.
            return false;
        }

        /// <summary>
        /// WriteData
        /// Asynchronous function to write the passed in data to the serial port.
        /// </summary>
        /// <param name="data">1-D array of data to be transmitted.</param>
        /// <returns>True on successful completion.</returns>
        public bool WriteData(System.Array data)
        {
            // The cast throws InvalidCastException for any array that is not byte[], and that
            // error is thrown to the caller, not reported through the Exception event.
            return WriteData((byte[])data, 0, data.Length);
        }

        /// <summary>
        /// Wait For Transmit Complete
        /// Blocking function that is called to wait until the transmit of a block of data is complete.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool WaitTransmitFinsihed()
        {
            // The AutoResetEvent clears itself when a waiter is released, so each completed write
            // lets exactly one wait through. If a write finishes before the wait begins, the
            // signal is kept until the next wait takes it.
            return transmitComplete.WaitOne();
        }

        /// <summary>
        /// Wait For Transmit Complete
        /// Blocking function that is called to wait until the transmit of a block of data is complete.
        /// </summary>
        /// <returns>True on success.</returns>
        public bool WaitTransmitFinsihed(int timeout)
        {
            // Returns false if no write finished within timeout milliseconds; a timeout of -1
            // waits without limit.
            return transmitComplete.WaitOne(timeout);
        }
        #endregion

        #region Port Discovery Functionality
        /// <summary>
        /// Retrieves a list of system ports with descriptions.
        /// </summary>
        /// <returns></returns>
        public static string[] GetLongPortNames()
        {
            // Set up the string list
            System.Collections.Generic.List<string> portNames = new List<string>();

            try
            {
                // Build the query string
                ManagementObjectSearcher ms = new ManagementObjectSearcher("root\\WMI", "SELECT * FROM MSSerial_PortName");

                // Run the query
                ManagementObjectCollection queryResult = ms.Get();

                // Get the port names from the query
                // Note, we *may* be able get away with just returning these, but it'll be harder to tell what device the port represents.
                foreach (ManagementObject port in queryResult)
                    portNames.Add(GetPortNameDescription(port["PortName"].ToString()));
            }

            catch (ManagementException xcpt)
            {
            }

            // Return results
            return portNames.ToArray();
        }

        /// <summary>
        /// Retrieve Port Name Description
        /// Returns the description of the device associated with the passed in port string.
        /// </summary>
        /// <param name="port">Name of the port to look up.</param>
        /// <returns>Description of the device if found, otherwise the passed in port string.</returns>
        public static string GetPortNameDescription(string port)
        {
            // Build the port description query
            try
            {
                // Escape the port name so it is matched literally inside the query.
                string safePort = (port ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")
                    .Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");

                // The escaping keeps backslashes, quotes and LIKE wildcards in the name from
                // changing the query, so "COM1" matches only captions ending in "(COM1)". A null
                // port is searched as empty, and null is then returned.
                ManagementObjectSearcher ms = new ManagementObjectSearcher("root\\CIMV2", 
                    string.Format("SELECT * FROM Win32_PnPEntity WHERE Caption LIKE '%({0})'", safePort));

                // Find the caption and return it without the device info
                foreach (ManagementObject obj in ms.Get())
                    return string.Format("{0}: {1}", port, obj["Description"]);
            }
            catch (ManagementException xcpt)
            {
            }

            // If not found or on some exception, just return the port string.
            return port;
        }
        #endregion
    }
}

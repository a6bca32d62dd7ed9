/*
 * A serial-port transport: Open configures and opens the port with a fixed 8N1 frame, then starts
 * a background thread that reads raw bytes. Those bytes are fed one at a time into the current
 * receive packet, and each non-Busy result is reported through RxPacketComplete. TransmitPacket
 * lets the base class check the request, keeps the packet's bytes in txPacket, and sends them
 * through RetransmitPacket. RetransmitPacket can send the same bytes again and restarts the reply
 * timer. Close stops the reader before closing the port.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Telvotec.Communications.Packet;

namespace Telvotec.Communications.Serial
{
    /// <summary>
    /// Serial transport ("COMn"). The port is opened without receive events and a thread reads
    /// it, so it also runs where SerialPort.DataReceived is never raised.
    /// </summary>
    public class SerialCommunications : TargetCommunications
    {
        public const int DefaultBaudRate = 57600;

        public SerialPort serialPort;
        private Thread rxThread;
        private volatile bool rxThreadRun;

        public SerialCommunications(string portName)
            : base(portName)
        {
            // The port object exists from construction so IsOpen, Open and Close can use it, but
            // it is opened only by Open.
            serialPort = new SerialPort();
        }

        public SerialCommunications(string portName, Type packetClass)
            : base(portName, packetClass)
        {
            serialPort = new SerialPort();
        }

        public static string[] PortNames
        {
            get { return System.IO.Ports.SerialPort.GetPortNames(); }
        }

        public override bool IsOpen
        {
            get { return serialPort != null && serialPort.IsOpen; }
        }

        public override bool Open()
        {
            return Open(DefaultBaudRate);
        }

        public override bool Open(int baudRate)
        {
            // An open port is kept as it is, baud rate included. For example, Open(115200) on a
            // port already open at 57600 returns true and stays at 57600.
            if (IsOpen)
                return true;
            try
            {
                serialPort.PortName = portName;
                serialPort.BaudRate = baudRate;
                serialPort.Parity = Parity.None;
                serialPort.DataBits = 8;
                serialPort.StopBits = StopBits.One;
                serialPort.Open(false);
            }
            catch (Exception ex)
            {
                OnException(this, ex, "SerialCommunications.Open");
                // On failure the port is closed and no reader thread starts, so a later Open can
                // try again from a clean state.
                serialPort.Close();
                return false;
            }
            rxThreadRun = true;
            rxThread = new Thread(RxThread) { IsBackground = true, Name = "SerialCommunications " + portName };
            rxThread.Start();
            return true;
        }

        public override void Close()
        {
            // The flag is cleared before the port closes. An exception that the close raises in a
            // blocked Read then ends the loop without being reported through OnException.
            rxThreadRun = false;
            // The join waits at most one second and is skipped on the reader thread itself, where
            // it would deadlock.
            if (rxThread != null && rxThread != Thread.CurrentThread)
                rxThread.Join(1000);
            rxThread = null;
            if (serialPort != null)
                serialPort.Close();
        }

        public override enumPacketError TransmitPacket(IPacket packet, enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            enumPacketError error = base.TransmitPacket(packet, transmitOptions, rxTimeout);
            if (error != enumPacketError.NoError)
                return error;
            // The bytes are kept in txPacket so RetransmitPacket can resend exactly the same data.
            txPacket = packet.ToByteArray();
            return RetransmitPacket();
        }

        protected override enumPacketError RetransmitPacket()
        {
            if (!serialPort.WriteData(txPacket))
            {
                fReceivingPkt = false;
                return enumPacketError.TransmitError;
            }
            // Restarting the timer here times the reply from the latest send. With
            // Timeout.Infinite as the period, the timer fires once after lastRxTimeout.
            if (fReceivingPkt)
                rxTimer.Change(lastRxTimeout, Timeout.Infinite);
            return enumPacketError.NoError;
        }

        private void RxThread()
        {
            byte[] data = new byte[256];
            while (rxThreadRun)
            {
                int count;
                try
                {
                    count = serialPort.Read(data, 0, data.Length);
                }
                catch (TimeoutException)
                {
                    // A read timeout only loops back so that rxThreadRun is checked again.
                    continue;
                }
                catch (Exception ex)
                {
                    if (rxThreadRun)
                        OnException(this, ex, "SerialCommunications.RxThread");
                    break;
                }
                // Every byte from one Read gets the same tick count.
                int tickCount = Environment.TickCount;
                for (int i = 0; i < count; i++)
                {
                    // A receive packet is created whenever none is in progress, so the first byte
                    // after a finished packet starts a new one.
                    if (iPacket == null)
                        iPacket = CreateRxPacket();
                    enumPacketError error = iPacket.ReceiveData(data[i], tickCount);
                    if (error != enumPacketError.Busy)
                        RxPacketComplete(error);
                }
            }
        }
    }
}

using System;
using System.Threading;
using Telvotec.Util;
using Telvotec.Communications.Packet;

namespace Telvotec.Communications
{
    public abstract class TargetCommunications:IDisposable
    {

        /// <summary>
        /// Negative values are failures. Busy and RxAborted are positive, so code that tests only
        /// for a value below zero will not treat them as errors.
        /// </summary>
        public enum enumPacketError { [StringValue("No ERRROR")]
                                      NoError=0                    //no error 
                                    , [StringValue("Attempt to write to closed file")]
                                      FileClosed =-1               //Attempt to write to closed file
                                    , [StringValue("Invalid Packet Type")]
                                      InvalidPacketType = -2       //Invalid Packet Type
                                    , [StringValue("ERROR transmitting data")]
	                                  TransmitError = -3           //error transmitting
                                    , [StringValue("Timed out while waiting for response")]
                                      RxTimeout = -4               //Timed out waiting for response
                                    , [StringValue("Invalid checksum in packet")]
                                      InvalidChecksum = -7         //packet received but checksum was invalid
                                    , [StringValue("NACK received from target")]
                                      Nack = -8                    //packet nacked
                                    , [StringValue("ERROR in received packet")]
                                      RxPacketErr = -9             //unable to rx packet
                                    , [StringValue("Operation Aborted")]
	                                  OperationAbort = -10         //the current operation was aborted
                                    , [StringValue("Busy")]
                                      Busy = 5
                                    , [StringValue("Receiving of packet was aborted")]
                                      RxAborted=6                  //Receive was Aborted
                                    };

        [Flags]
        public enum enumSupportedPortTypes { Serial = 0x01, Ethernet = 0x02,
                                USB=0X04};
        [Flags]	
        public enum enumPacketTransmitOptions {Default = 0, NotExpectingReponse = 0x01};
        protected string portName;
        public string PortName { 
            get { return portName; } 
        }
        public abstract bool Open();
        public abstract bool Open(int baudRate);
        public abstract void Close();
        public abstract bool IsOpen { get; }
        /// <summary>
        /// Stores the packet Type given to the constructor. It is not used in this class.
        /// </summary>
        protected object packetClass;                       //the packet class that will be returned when packets are received
        protected Telvotec.Communications.Packet.IPacket iPacket;
        /// <summary>
        /// Public so that subclasses and callers can arm and stop the receive timeout.
        /// </summary>
        public Timer rxTimer;
        protected int numRetries = 0;
        protected int curRetryNum = 0;
        protected bool fReceivingPkt = false;
        protected int lastRxTimeout = 0;
        protected int defaultRxTimeout;
        protected Array txPacket = null;
        protected Telvotec.Communications.Packet.IPacket lastTxPacket = null;

        public int NumRetries { 
            get { return (numRetries);} 
            set {numRetries=value;}}

        public bool IsReceivingPacket { get { return fReceivingPkt; }}
        public int DefaultRxTimeout {
            get { return (defaultRxTimeout); }
            set { defaultRxTimeout = value; }
        }
        public int LastRxTimeout { 
            get { return (lastRxTimeout); }
            set { lastRxTimeout = value; }
        }

        public object PacketClass { 
            get {return(packetClass);}
            set {packetClass=value;}
        }
        internal IPacket RxPacket
        {
            get { return (iPacket); }
        }

        #region Events
        public delegate void PacketReceivedEventHandler(TargetCommunications targetComms, IPacket packet);
        public event PacketReceivedEventHandler PacketReceived;

        public delegate void PacketTransmittedEventHandler(TargetCommunications targetComms, IPacket packet);
        public event PacketTransmittedEventHandler PacketTransmitted;

        public delegate void ExceptionEventHandler(TargetCommunications targetComms, Exception ex, String src);
        public event ExceptionEventHandler Exception;

        public void OnPacketReceived(TargetCommunications targetComms, IPacket packet)
        {
            if (PacketReceived != null)
                PacketReceived(targetComms, packet);

        }
        public void OnPacketTransmitted(TargetCommunications targetComms, IPacket packet)
        {
            if (PacketTransmitted != null)
                PacketTransmitted(targetComms, packet);

        }

        public void OnException(TargetCommunications targetComms, Exception ex, String src)
        {
            if (Exception != null)
                Exception(targetComms, ex, src);

        }
        #endregion

        #region Constructors
        protected TargetCommunications(String portName)
        {
            this.portName = portName;
            // Fields are zero at this point, so the default timeout is always 250 here.
            if (defaultRxTimeout == 0)
                defaultRxTimeout = 250;
            // The timer is created stopped, because no due time is given. Subclasses start it when
            // they wait for a reply.
            rxTimer=new Timer(RxTimerTimeout_Callback);

        }

        protected TargetCommunications(String portName, Type packetClass)
        {
            this.portName=portName;
            this.PacketClass= packetClass;
            if(defaultRxTimeout ==0)
                defaultRxTimeout =250;
            rxTimer=new Timer(RxTimerTimeout_Callback);

        }

        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Close runs first so the port is shut down while the timer and packet references still
        /// exist. Calling Dispose twice calls Close again.
        /// </summary>
        public virtual void Dispose()
        {
            Close();
            portName = null;
            packetClass = null;
            if (iPacket != null)
                iPacket.Dispose();
            iPacket = null;
            // After disposal rxTimer is null, so AbortRx would throw.
            if (rxTimer != null)
                rxTimer.Dispose();
            rxTimer = null;
            txPacket = null;
            lastTxPacket = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        public virtual enumPacketError TransmitPacket(IPacket packet,
                enumPacketTransmitOptions transmitOptions, int rxTimeout)
        {
            // The packet is marked Busy before the check below, so a packet refused because a
            // receive is in progress comes back carrying Busy.
            packet.PacketError = enumPacketError.Busy;
            if (fReceivingPkt)
                return enumPacketError.Busy;
            // Stops a packet object that is reused for a new transmit from still being held as the
            // last received packet.
            if (iPacket == packet)
                iPacket = null;
            // This base only sets up state. Subclasses are expected to call it first, and to go on
            // sending only if it returns NoError.
            fReceivingPkt = (transmitOptions & enumPacketTransmitOptions.NotExpectingReponse) == 0;
            curRetryNum = 0;
            lastTxPacket = packet;
            // With NotExpectingReponse the previous timeout is kept. If that timeout is 0, the
            // default is used.
            if ((transmitOptions & enumPacketTransmitOptions.NotExpectingReponse) == 0)
                this.lastRxTimeout = rxTimeout;
            // A timeout of 0 means use the default, for example 250 ms.
            if (lastRxTimeout == 0)
                lastRxTimeout = defaultRxTimeout;
            return enumPacketError.NoError;
        }

        public virtual void AbortRx(IPacket packet)
        {
            fReceivingPkt = false;
            // Passing -1 as both due time and period stops the timer without disposing it, so it
            // can be restarted for the next packet.
            rxTimer.Change(-1, -1);
            if (packet != null)
                packet.PacketError = enumPacketError.RxAborted;

        }

        /// <summary>
        /// Creates a new TargetCommunications object
        /// </summary>
        /// <param name="portName">name of port which is a string which starts
        /// with either COM(serial) or Eth:(ethernet), or is USB(USB) </param>
        /// <returns>new TargetCommunications object
        /// </returns>
        /// <remarks>
        /// The portName parameter indicates the type of port that will be
        /// contained in the returned TargetCommunications object.
        /// </remarks>
        public static TargetCommunications CreateTargetCommunicationsClass(String portName)
        {

            // The prefix checks are case-sensitive, and only the exact name "USB" selects USB. A
            // null portName throws NullReferenceException before any of these checks.
            if (portName.StartsWith("COM"))
                return (new Serial.SerialCommunications(portName));
            if (portName.StartsWith("Eth:"))
                return (new Ethernet.EthernetCommunications(portName));
            if (portName == "USB")
                return (new USB.UsbHidCommunications(portName));

            throw (new Exception("Invalid Port Name"));
        }

        /// <summary>
        /// Creates the packet that receives the next reply: of the same class as the packet last
        /// sent (else the packet class), with that packet's buffer size.
        /// </summary>
        protected IPacket CreateRxPacket()
        {
            object o = (object)lastTxPacket ?? packetClass;
            Type type = o as Type ?? o.GetType();
            int bufferSize = lastTxPacket != null ? lastTxPacket.PacketBufferLength : 300;
            return (IPacket)Activator.CreateInstance(type, this, bufferSize);
        }

        /// <summary>
        /// Ends the receive of iPacket: stops the timer and hands the packet, with the receive
        /// error when there is one, to PacketReceived.
        /// </summary>
        protected void RxPacketComplete(enumPacketError error)
        {
            IPacket packet = iPacket;
            iPacket = null;
            rxTimer.Change(-1, -1);
            fReceivingPkt = false;
            if (error != enumPacketError.NoError)
                packet.PacketError = error;
            OnPacketReceived(this, packet);
        }

        /// <summary>
        /// Retransmits the packet
        /// </summary>
        /// <returns> NoError if packet retransmitted</returns>
        protected abstract enumPacketError RetransmitPacket();

        /// <summary>
        /// called when the receive timer times out
        /// </summary>
        /// <param name="obj"></param>
        /// <remarks>
        /// If the number of retransmits has not been exceeded, another packet
        /// is transmitted.  Otherwise <see cref="OnPacketReceived"/> is calld with 
        /// packet having an error of <see cref="enumPacketError.RxTimeout"/>
        /// </remarks>
        protected virtual void RxTimerTimeout_Callback(object obj)
        {
            // Runs on a thread-pool thread. If AbortRx or a completed receive has already cleared
            // fReceivingPkt, a late timer tick does nothing.
            if (fReceivingPkt)
            {
                // Retries only if a subclass has stored the raw packet in txPacket. This base
                // never sets it, so while it stays null every timeout ends the receive at once.
                if (curRetryNum < numRetries && txPacket != null)
                {
                    curRetryNum++;
                    // A successful retransmit raises PacketTransmitted again for the same packet.
                    // The receive stays open, and the next timer tick either retries again or
                    // gives up.
                    if (RetransmitPacket() == enumPacketError.NoError)
                        OnPacketTransmitted(this, lastTxPacket);
                    else
                    {
                        // Clears the receiving flag before raising the event, so a handler that
                        // calls TransmitPacket is not refused with Busy.
                        fReceivingPkt = false;
                        lastTxPacket.PacketError = enumPacketError.TransmitError;
                        // A failed retransmit is reported through PacketReceived, not Exception,
                        // with the error carried on the transmitted packet. Handlers must check
                        // PacketError before using the contents.
                        OnPacketReceived(this, lastTxPacket);
                    }


                }
                else
                {
                    // Once retries are used up, the timeout is reported on the sent packet. For
                    // example, with NumRetries = 2 the packet is sent up to 3 times before
                    // RxTimeout is reported.
                    fReceivingPkt = false;
                    lastTxPacket.PacketError = enumPacketError.RxTimeout;
                    OnPacketReceived(this, lastTxPacket);
                }
            }

        }
    }
}

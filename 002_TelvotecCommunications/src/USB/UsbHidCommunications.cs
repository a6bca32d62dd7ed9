/*
 * Sends and receives packets over a USB HID device as fixed-size reports. Open picks a device,
 * through a browse dialog when none is set. It then opens the device path for overlapped I/O and
 * starts a chain of asynchronous reads, where each finished read starts the next. TransmitPacket
 * splits a packet into output reports, each led by report ID 0. AsyncReadCompleted joins input
 * reports back into one packet buffer and raises OnPacketReceived when the buffer is full. rxLock
 * guards the reassembly state that both paths touch, and Close ends the read chain and forgets the
 * device.
 */
using System;

namespace Telvotec.Communications.USB {
	public class UsbHidCommunications : TargetCommunications {
        private HID.HidDevice hidDevice;
        /// <summary>
        /// Setting this before Open skips the browse dialog; Close sets it back to null.
        /// </summary>
        public HID.HidDevice HidDevice { get { return hidDevice; } set { hidDevice = value; } }
        protected Microsoft.Win32.SafeHandles.SafeFileHandle handle;
        private System.IO.FileStream fileStream;
		

        public UsbHidCommunications(string portName) : base(portName) {}

		public UsbHidCommunications(string portName, Type packetClass) : base(portName, packetClass)
		{}
	
        /// <summary>
        /// Any earlier handle is closed and marked invalid first, so a second Open starts from a
        /// fresh handle.
        /// </summary>
        public override bool Open() {
            if (handle != null) {
                if (!handle.IsInvalid && !handle.IsClosed) {
                    handle.Close();
                    handle.SetHandleAsInvalid();
                }
            }

            numRetries = 0;

            // With no device chosen, the dialog gets this object, and after OK the code goes
            // straight to hidDevice.DevicePath, so it relies on the dialog having set HidDevice.
            // Any other result returns false.
            if (hidDevice == null) {
                Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderUsbBrowseDevicesForm usbBrowseDevicesForm;
                usbBrowseDevicesForm = new Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderUsbBrowseDevicesForm(this);
                if (usbBrowseDevicesForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
            }

            // Share mode 0 opens the device exclusively. FILE_FLAG_OVERLAPPED is needed because
            // the FileStream below is created for asynchronous I/O on this handle.
            handle = Win32.Kernel.CreateFile(hidDevice.DevicePath,
                Win32.FileAccess.GENERIC_READ | Win32.FileAccess.GENERIC_WRITE, 0, IntPtr.Zero, Win32.CreationDisposition.OPEN_EXISTING, Win32.FileAttributes.FILE_FLAG_OVERLAPPED, IntPtr.Zero);

            if (handle.IsInvalid)
                return false;

            // The stream's buffer is one input report long.
            fileStream = new System.IO.FileStream(handle, System.IO.FileAccess.ReadWrite, (int) hidDevice.InputReportByteLength, true);

            // Starts the read loop, which keeps going until a read throws or Close clears the
            // stream.
            BeginAsyncRead();
            return true;
        }

        public override bool Open(int baudRate) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The stream is disposed before its handle. Clearing hidDevice makes the next Open show
        /// the browse dialog again and makes a pending read callback return without reading.
        /// </summary>
        public override void Close() {
            if (fileStream != null) {
                fileStream.Dispose();
                fileStream = null;
            }

            if (handle != null) {
                if (!handle.IsInvalid && !handle.IsClosed) {
                    handle.Close();
                    handle.SetHandleAsInvalid();
                }
            }

            hidDevice = null;
        }

        protected override enumPacketError RetransmitPacket() {
            throw new NotSupportedException();
        }

        public override enumPacketError TransmitPacket(Packet.IPacket packet, enumPacketTransmitOptions transmitOptions, int rxTimeout) {
            enumPacketError packetError;
            // The base class runs its checks first, and any error it returns stops the send before
            // anything is written.
            packetError = base.TransmitPacket (packet, transmitOptions, rxTimeout);
            if (packetError != enumPacketError.NoError)
                return packetError;

            // Throws away any partly reassembled reply before a new exchange starts. The lock keeps
            // this from landing while the read callback is copying a report into the buffer.
            lock (rxLock)
                rxPktBuffer = null;
            txPacket = packet.ToByteArray();
            // Byte 0 of each report is the report ID, so a report carries OutputReportByteLength -
            // 1 packet bytes. With 65-byte reports, a 100-byte packet goes out as two writes:
            // bytes 0 to 63, then bytes 64 to 99.
            byte[] txBuffer = new byte[hidDevice.OutputReportByteLength];
            txBuffer[0] = 0;    //Report Id
            int cnt = 0;
            while (cnt < txPacket.Length) {
                int bytesToWrite;
                if (txPacket.Length - cnt > txBuffer.Length - 1)
                    bytesToWrite = txBuffer.Length - 1;
                else
                    bytesToWrite = txPacket.Length - cnt;
                Buffer.BlockCopy(txPacket, cnt, txBuffer, 1, bytesToWrite);
                cnt += bytesToWrite;

                try {
                    // Each write sends the full report length, one output report at a time. A
                    // failure shows an error dialog and returns TransmitError.
                    fileStream.Write(txBuffer, 0, txBuffer.Length);
                } catch (Exception ex) {
                    Telvotec.Controls.ErrorMessageBox.ShowDialog(ex);
                    return enumPacketError.TransmitError;
                }
            }
            // Unless no reply is expected, rxTimer is armed once for lastRxTimeout, with no repeat
            // period.
            if ((transmitOptions & enumPacketTransmitOptions.NotExpectingReponse) == 0)
                rxTimer.Change(lastRxTimeout, System.Threading.Timeout.Infinite);
            return enumPacketError.NoError;
        }

        private void BeginAsyncRead() {
            if (hidDevice == null || fileStream == null)
                return;

            // Each read gets a new buffer, passed as the async state, so every callback works on
            // the bytes of its own report.
            byte[] buffer = new byte[hidDevice.InputReportByteLength];
            fileStream.BeginRead(buffer, 0, (int) hidDevice.InputReportByteLength, AsyncReadCompleted, buffer);
        }

        /// <summary>
        /// Runs on a thread-pool thread. A failed read is only logged and ends the read chain; a
        /// report or packet that fails is dropped, and reading goes on.
        /// </summary>
        private void AsyncReadCompleted(System.IAsyncResult iResult) {
            byte[] buffer;

            buffer = iResult.AsyncState as byte[];
            // After Close the callback returns here without starting another read, which ends the
            // chain.
            if (hidDevice == null || fileStream == null)
                return;

            try {
                int bytesRead;
                bytesRead = fileStream.EndRead(iResult);

                lock (rxLock) {
                    try {
                        if (bytesRead > 0) {
                            // A packet object is made on the first report of a reply, from
                            // packetClass's runtime type. When a packet has been sent before, its
                            // PacketBufferLength is also passed to the constructor.
                            if (iPacket == null) {
                                if (lastTxPacket != null)
                                    iPacket = Activator.CreateInstance(packetClass.GetType(), this, lastTxPacket.PacketBufferLength) as Packet.IPacket;
                                else
                                    iPacket = Activator.CreateInstance(packetClass.GetType(), this) as Packet.IPacket;
                            }

                            // Packet data starts at report byte 1, after the report ID. A report
                            // with 0x01 there starts a packet only if none is in progress. The
                            // total length is report byte 3 plus 4. For example, 70 gives 74
                            // bytes: with 65-byte reports, the first report copies 64 and one more
                            // report adds the last 10.
                            if (buffer[1] == 0x01 && rxPktBuffer == null) {
                                rxPktBufferOffset = 0;
                                rxPktBufferLength = buffer[3] + 4;
                                rxPktBuffer = new byte[rxPktBufferLength];

                                if (rxPktBufferLength > hidDevice.InputReportByteLength - 1) {
                                    Buffer.BlockCopy(buffer, 1, rxPktBuffer, 0, (int) hidDevice.InputReportByteLength - 1);
                                    rxPktBufferOffset += (int) hidDevice.InputReportByteLength - 1;
                                } else {
                                    Buffer.BlockCopy(buffer, 1, rxPktBuffer, 0, rxPktBufferLength);
                                    rxPktBufferOffset = rxPktBufferLength;
                                }
                            } else if (rxPktBuffer != null) {
                                // Continuation reports are appended up to the length still missing. The
                                // extra bytes in the last report are ignored. A report that arrives while
                                // no packet is being assembled is dropped.
                                if (rxPktBufferLength - rxPktBufferOffset > hidDevice.InputReportByteLength - 1) {
                                    Buffer.BlockCopy(buffer, 1, rxPktBuffer, rxPktBufferOffset, (int) hidDevice.InputReportByteLength - 1);
                                    rxPktBufferOffset += (int) hidDevice.InputReportByteLength - 1;
                                } else {
                                    Buffer.BlockCopy(buffer, 1, rxPktBuffer, rxPktBufferOffset, rxPktBufferLength - rxPktBufferOffset);
                                    rxPktBufferOffset += rxPktBufferLength - rxPktBufferOffset;
                                }
                            }

                            if (rxPktBuffer != null) {
                                // Only a full buffer goes to the packet, and OnPacketReceived is
                                // raised only on NoError. The state is reset either way, so the
                                // next 0x01 report can start a new packet.
                                if (rxPktBufferOffset == rxPktBufferLength) {
                                    if (iPacket.ReceiveData(rxPktBuffer, 0, rxPktBufferLength) == enumPacketError.NoError)
                                        OnPacketReceived(this, iPacket);
                                    fReceivingPkt = false;
                                    iPacket = null;
                                    rxPktBuffer = null;
                                }
                            }
                        }
                    } catch (Exception ex) {
                        // The report or packet that failed is dropped, and reading goes on.
                        Console.WriteLine(ex.Message);
                        fReceivingPkt = false;
                        iPacket = null;
                        rxPktBuffer = null;
                    }
                }
                // The next read starts only after the lock is released and only if EndRead did not
                // throw. A zero-byte read changes nothing but still continues the chain.
                BeginAsyncRead();
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// rxLock guards the three fields below, which TransmitPacket and the read callback both
        /// use. rxPktBuffer is null when no packet is being assembled; otherwise rxPktBufferOffset
        /// counts the bytes copied so far, out of rxPktBufferLength.
        /// </summary>
        private readonly object rxLock = new object();
        private byte[] rxPktBuffer;
        private int rxPktBufferOffset;
        private int rxPktBufferLength;

        /// <summary>
        /// Judged by the handle's state alone; the stream and the chosen device are not checked.
        /// </summary>
        public override bool IsOpen { get { return handle != null && !handle.IsInvalid && !handle.IsClosed; } }

		/// <summary>
		/// Always returns the single name "USB".
		/// </summary>
		public static string[] PortNames { get { string[] s = {"USB"}; return s;} }
	}
}

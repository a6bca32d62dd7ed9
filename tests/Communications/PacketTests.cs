/*
 * Exercises the packet layers from both ends. RequestErrorTests runs a loopback UDP socket on a
 * background thread. That thread reads each Ethernet-framed request, hands its serial part to a
 * reply function and sends back the request's own header with the chosen serial bytes. The tests
 * then check which enumPacketError the request returns and how many requests arrived.
 * PacketFormatTests builds frames with one class and parses them with the same class or another,
 * reaching private handlers and fields by reflection where no public path feeds bytes in. It also
 * checks the decoding of GPS sentences, ISP reply lines and hex records with worked inputs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Telvotec.Communications;
using Telvotec.Communications.GPS;
using Telvotec.Communications.NxpLpc2xxxIsp;
using Telvotec.Elf.Isp;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Communications.Wireless;
using Telvotec.Serial;
using Xunit;
using Error = Telvotec.Communications.TargetCommunications.enumPacketError;
using Records = Telvotec.Communications.SupportFiles.Encoding;

namespace Toolkit.Tests.Communications
{
    /// <summary>
    /// The error paths of a request over the Ethernet link, against a unit that answers badly.
    /// </summary>
    public class RequestErrorTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free loopback port; Serve reads it back from LocalEndPoint
        /// to build the connection string, so tests never share a fixed port.
        /// </summary>
        private readonly UdpClient unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        /// <summary>
        /// Counted on the server thread with Interlocked and read only after the request packet is
        /// disposed, to see how many times a request was sent, retries included.
        /// </summary>
        private int requests;
        private byte[] late;   // when set, sent 200 ms ahead of each answer: a slow unit's late reply to an earlier request

        public void Dispose()
        {
            // Closing the socket makes the server thread's blocking Receive throw, and the catch
            // clauses in Serve end that thread quietly.
            unit.Close();
        }

        /// <summary>Answers each request with the packet that reply builds from it (null: no answer).</summary>
        private TelvotecCommonRequestPacket Serve(Func<TelvotecSerialPacket, byte[]> reply)
        {
            // A background thread, so one still blocked in Receive cannot keep the test process
            // alive; it loops until the socket is closed.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint remote = null;
                        byte[] request = unit.Receive(ref remote);
                        Interlocked.Increment(ref requests);
                        // A request is an Ethernet header struct followed by a serial packet; the
                        // struct's marshalled size is the offset where the serial bytes start.
                        int header = Marshal.SizeOf(typeof(TelvotecEthernetHeader));
                        TelvotecSerialPacket rx = new TelvotecSerialPacket(null, 300);
                        // Parsing the serial part lets reply echo the request's PacketType, as the
                        // checksum and late-reply tests do.
                        rx.ReceiveData(request, header, request.Length - header);
                        byte[] serial = reply(rx);
                        if (late != null)
                        {
                            // Every frame sent back reuses the request's own header bytes, so only
                            // its serial part differs from what the client sent.
                            unit.Send(request.Take(header).Concat(late).ToArray(), header + late.Length, remote);
                            // The pause keeps the late packet well ahead of the real answer, so
                            // the client reads it first.
                            Thread.Sleep(200);
                        }
                        // A null reply sends nothing, leaving the client to time out and retry.
                        if (serial != null)
                        {
                            byte[] frame = request.Take(header).Concat(serial).ToArray();
                            unit.Send(frame, frame.Length, remote);
                        }
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            TelvotecCommonRequestPacket packet = new TelvotecCommonRequestPacket("Eth:127.0.0.1:" + ((IPEndPoint)unit.Client.LocalEndPoint).Port);
            // The packet must open before any request is made; each test disposes it with using.
            Assert.True(packet.Open());
            return packet;
        }

        /// <summary>
        /// Builds a serial packet of the given type and data as bytes. A bad checksum is the right
        /// one XORed with 0x55, which always changes it: a correct 0x12 becomes 0x47.
        /// </summary>
        private static byte[] Build(int type, byte[] data, bool goodChecksum)
        {
            TelvotecSerialPacket tx = new TelvotecSerialPacket(null, 300);
            tx.CreatePacket((byte)type, data);
            tx.PacketChecksum = (byte)(tx.CalcChecksum() ^ (goodChecksum ? 0 : 0x55));
            return (byte[])tx.ToByteArray();
        }

        [Fact]
        public void NoAnswerTimesOutAfterRetries()
        {
            uint id;
            using (TelvotecCommonRequestPacket packet = Serve(rx => null))
            {
                packet.GetTargetCommunications.DefaultRxTimeout = 1000;   // room for the retries on a busy machine
                Assert.Equal(Error.RxTimeout, packet.GetTargetId(out id, false));
            }
            Assert.Equal(3, requests);   // sent once and retried NumRetries (2) times
        }

        [Fact]
        public void NackIsReturnedWithItsCode()
        {
            // A reply of type 7 is read as a NAK, and its single data byte becomes PacketLastNack.
            using (TelvotecCommonRequestPacket packet = Serve(rx => Build(7, new byte[] { 0xE5 }, true)))
            {
                string name;
                Assert.Equal(Error.Nack, packet.GetTargetName(out name));
                Assert.Equal(0xE5, packet.PacketLastNack);
                // 0xE5 read as a signed byte is -27, the form the description is expected to show.
                Assert.Contains("-27", packet.PacketErrorDescription);
            }
        }

        [Fact]
        public void BadChecksumEndsTheWait()
        {
            uint id;
            using (TelvotecCommonRequestPacket packet = Serve(rx => Build(rx.PacketType, BitConverter.GetBytes(5u), false)))
                Assert.Equal(Error.InvalidChecksum, packet.GetTargetId(out id, false));
            // Only one request arrived: a reply with a bad checksum ends the request at once,
            // unlike the silent unit whose request goes out three times.
            Assert.Equal(1, requests);
        }

        [Fact]
        public void WrongReplyIsAPacketError()
        {
            uint id;
            // The reply is well formed and its checksum is good, but GetTargetId does not accept
            // type 6 as its answer. It is therefore reported as a packet error, not a timeout.
            using (TelvotecCommonRequestPacket packet = Serve(rx => Build(6, BitConverter.GetBytes(5u), true)))
                Assert.Equal(Error.RxPacketErr, packet.GetTargetId(out id, false));
        }

        [Fact]
        public void LateReplyToAnEarlierRequestIsPassedOver()
        {
            uint id;
            // A type 30 packet arrives before each real answer.
            late = Build(30, new byte[] { 65, 0 }, true);
            // GetTargetId passes over the earlier packet and keeps waiting; the matching reply
            // carries BitConverter's bytes for 5u, which become id.
            using (TelvotecCommonRequestPacket packet = Serve(rx => Build(rx.PacketType, BitConverter.GetBytes(5u), true)))
                Assert.Equal(Error.NoError, packet.GetTargetId(out id, false));
            Assert.Equal(5u, id);
        }
    }

    /// <summary>
    /// The framings and sentences the communications parts build and parse.
    /// </summary>
    public class PacketFormatTests
    {
        /// <summary>003's serial framing, sent and received by its own code (with and without the XOR option).</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EZLadderPacketFraming(bool xor)
        {
            // Encryption switches the XOR option, which the theory runs both ways.
            EZLadderPacket packet = new EZLadderPacket(500) { Encryption = xor };
            byte[] received = null;
            EZLadderPacket.enumPKT_ERR? error = null;
            packet.OnReceivePacketEvent += data => received = data;
            packet.OnPacketError += e => error = e;
            // The byte handler is private, so it is found by name and given one byte per call with
            // a null sender and the current tick count.
            MethodInfo receiveByte = typeof(EZLadderPacket).GetMethod("serialEvents_OnReceiveByteEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            Action<byte[]> receive = frame => { foreach (byte b in frame) receiveByte.Invoke(packet, new object[] { null, b, Environment.TickCount }); };

            packet.BuildTxPacket(EZLadderPacket.enumPKT_POS_TYPE.PKT_TYPE_WR_INT, new byte[] { 1, 2, 3, 250 });
            // BuildTxPacket keeps the finished frame in the private txData field, read here to get
            // the frame bytes without a port.
            byte[] frame = (byte[])typeof(EZLadderPacket).GetField("txData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(packet);
            // Byte 1 holds the type: 21 in plain form, 0x1D with the XOR option on.
            Assert.Equal(xor ? 0x1D : 21, frame[1]);
            receive(frame);
            // In both runs the delivered bytes begin 1, 21, 4 and the four data bytes, so the XOR
            // is undone before the event fires; only the first seven bytes are compared.
            Assert.Equal(new byte[] { 1, 21, 4, 1, 2, 3, 250 }, received.Take(7).ToArray());
            Assert.Null(error);

            // The same frame read by 002's TelvotecSerialPacket, which shares the framing.
            TelvotecSerialPacket serial = new TelvotecSerialPacket(null, 300);
            // This passes in both runs, so TelvotecSerialPacket also reads the XOR form of the
            // frame.
            Assert.Equal(Error.NoError, serial.ReceiveData(frame, 0, frame.Length));
            Assert.Equal(21, serial.PacketType);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, serial.PacketData);

            // Flipping one bit of the final byte must lose the frame: no data event, and a
            // checksum error instead.
            frame[frame.Length - 1] ^= 0x20;
            // Cleared so that the Null check passes only when the damaged frame delivers nothing.
            received = null;
            receive(frame);
            Assert.Null(received);
            Assert.Equal(EZLadderPacket.enumPKT_ERR.PKT_ERR_CHKSUM, error);
        }

        [Fact]
        public void AerocommApiPacket()
        {
            TelvotecAerocommApiPacket tx = new TelvotecAerocommApiPacket(null, true);
            tx.dest = new byte[] { 0x12, 0x34, 0x56 };
            // Type 24 with a uint payload, addressed to the three-byte dest set just before.
            tx.CreatePacket(24, 0xCAFEu);
            tx.PacketChecksum = tx.CalcChecksum();
            byte[] frame = (byte[])tx.ToByteArray();
            // Expected head of the frame: 0x81, then a second byte of 11 - 7 + 4, which is 8, then
            // 0 and 10, then the dest address in bytes 4 to 6, then 1, the type 24 and 4.
            Assert.Equal(new byte[] { 0x81, 11 - 7 + 4, 0, 10, 0x12, 0x34, 0x56, 1, 24, 4 }, frame.Take(10).ToArray());

            TelvotecAerocommApiPacket rx = new TelvotecAerocommApiPacket(null, true);
            Error result = Error.Busy;
            // Bytes are fed one at a time and only the result for the last byte is kept; it starts
            // as Busy so an empty loop could not pass.
            foreach (byte b in frame)
                result = rx.ReceiveData(b, 0);
            Assert.Equal(Error.NoError, result);
            Assert.Equal(24, rx.PacketType);
            Assert.Equal(0xCAFEu, BitConverter.ToUInt32(rx.PacketData, 0));
            // The receiver places the address field into source, so the sender's dest comes back
            // there.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, rx.source);

            frame[frame.Length - 1] ^= 1;
            // A fresh packet, so no state left in rx from the good frame affects the result.
            TelvotecAerocommApiPacket bad = new TelvotecAerocommApiPacket(null, true);
            foreach (byte b in frame)
                result = bad.ReceiveData(b, 0);
            Assert.Equal(Error.InvalidChecksum, result);
        }

        [Fact]
        public void GpsSentences()
        {
            GPRMC rmc = new GPRMC();
            // 4807.038 N is 48 degrees plus 7.038/60, giving 48.1173. 01131.000 W is 11 plus
            // 31/60, giving 11.5167, made negative for west. 123519 and 230394 give 12:35:19 UTC
            // on 23 March 1994. 022.4 is the speed, and the W after 003.1 is the variation
            // direction.
            rmc.Parse("$GPRMC,123519,A,4807.038,N,01131.000,W,022.4,084.4,230394,003.1,W*6A");
            Assert.Equal(GPRMC.StatusEnum.OK, rmc.Status);
            Assert.Equal(48.1173, rmc.Position.Latitude, 4);
            Assert.Equal(-11.5167, rmc.Position.Longitude, 4);
            Assert.Equal(new DateTime(1994, 3, 23, 12, 35, 19, DateTimeKind.Utc), rmc.TimeOfFix);
            Assert.Equal(22.4, rmc.Speed);
            Assert.Equal('W', rmc.MagneticVariationDirection);

            GPVTG vtg = new GPVTG();
            // The fields in order are true course, magnetic course, knots and km/h, each followed
            // by its unit letter.
            vtg.Parse("$GPVTG,054.7,T,034.4,M,005.5,N,010.2,K*48");
            Assert.Equal(54.7, vtg.CourseTrue);
            Assert.Equal(34.4, vtg.CourseMagnetic);
            Assert.Equal(5.5, vtg.SpeedKnots);
            Assert.Equal(10.2, vtg.SpeedKph);
        }

        /// <summary>The NXP ISP reply lines (the chip echoes the command, then sends its return code).</summary>
        [Fact]
        public void IspReturnCodeParsing()
        {
            // The port is named but never opened; reply text goes straight into the private
            // buffer.
            NxpLpc2xxxIspPacket isp = new NxpLpc2xxxIspPacket("COM9");
            Type type = typeof(NxpLpc2xxxIspPacket);
            MethodInfo readReturnCode = type.GetMethod("ReadReturnCode", BindingFlags.NonPublic | BindingFlags.Instance);
            // Value 0 of the private nested ReadWriteFunction enum is passed as the second
            // argument of ReadReturnCode.
            object function = Enum.ToObject(type.GetNestedType("ReadWriteFunction", BindingFlags.NonPublic), 0);
            // Set once to a fresh, unsignalled event before any read.
            type.GetField("serialNewLineReceived", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(isp, new ManualResetEvent(false));
            Func<string, object[]> read = received =>
            {
                // Each call replaces the private stringBuilder with the given text, as if it had
                // just been received.
                type.GetField("stringBuilder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(isp, new System.Text.StringBuilder(received));
                object[] args = { null, function };
                // After Invoke the out parameter sits in args[0]; it is paired with the bool
                // return value so one comparison checks both.
                args = new object[] { readReturnCode.Invoke(isp, args), args[0] };
                return args;
            };
            // An echoed J line is passed over and 0 is read as success. 19 maps to
            // CODE_READ_PROTECTION_ENABLED. A line that is not a number returns false with
            // UndefinedProcessorCore.
            Assert.Equal(new object[] { true, IspReturnCodes.CMD_SUCCESS }, read("J\r0\r\n"));
            Assert.Equal(new object[] { true, IspReturnCodes.CODE_READ_PROTECTION_ENABLED }, read("19\r\n"));
            Assert.Equal(new object[] { false, IspReturnCodes.UndefinedProcessorCore }, read("OK\r\n"));
        }

        /// <summary>The line formats the ISP and download code read and write.</summary>
        [Fact]
        public void RecordAndIspLineFormats()
        {
            uint address;
            byte[] data;
            // Return 1 marks a data record, 0 a record without data and -1 a checksum failure.
            // This type 04 record sets the upper address to 0x0001; its bytes 02 00 00 04 00 01
            // sum to 7, so the checksum is 0xF9.
            Assert.Equal(0, Records.DecodeIntelHex(":020000040001F9", out address, out data));
            Assert.Equal(1, Records.DecodeIntelHex(":0400100001020304E2", out address, out data));
            // The data record's offset 0x0010 under the upper address 0x0001 gives 0x10010, so
            // that address carries over from the previous call.
            Assert.Equal(0x10010u, address);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data);
            // The same record with the checksum one off, E3 in place of E2.
            Assert.Equal(-1, Records.DecodeIntelHex(":0400100001020304E3", out address, out data));
            Assert.Equal(0, Records.DecodeIntelHex(":00000001FF", out address, out data));

            // A count of 07 covers the two address bytes, four data bytes and the checksum. The
            // bytes 07 01 00 AA BB CC DD sum to 0x316, and the complement of 0x16 is 0xE9.
            Assert.Equal(1, Records.DecodeS19("S1070100AABBCCDDE9", out address, out data));
            Assert.Equal(0x100u, address);
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC, 0xDD }, data);
            Assert.Equal(-1, Records.DecodeS19("S1070100AABBCCDDE8", out address, out data));

            // i * 9 wraps within a byte and starts at 0, so the block holds a zero byte to encode.
            byte[] block = Enumerable.Range(0, 32).Select(i => (byte)(i * 9)).ToArray();
            // A 32-byte block fits one line, whose first character gives the length: 32 + 0x20 is
            // 0x40, the character '@'.
            string line = Records.UUEncode(block, 0, 32);
            Assert.Equal('@', line[0]);                       // 32 bytes
            Assert.DoesNotContain(' ', line);                 // zero is written as '`'
            Assert.Equal(block, Records.UUDecode(line));
        }
    }
}

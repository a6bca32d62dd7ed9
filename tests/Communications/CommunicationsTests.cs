using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using TargetStandIn;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.Communications.TelvotecPacket;
using Xunit;
using Error = Telvotec.Communications.TargetCommunications.enumPacketError;

namespace Toolkit.Tests.Communications
{
    /// <summary>
    /// The communications jobs, run over the Ethernet link against the target stand-in.
    /// </summary>
    public class TargetJobsTests : IDisposable
    {
        /// <summary>
        /// Shared by test and server: tests seed and check its fields directly, while the server's
        /// background thread answers requests against the same object.
        /// </summary>
        private readonly Target target = new Target();
        private readonly TargetServer server;
        private readonly string port;

        public TargetJobsTests()
        {
            // Port 0 lets the system pick a free port, so tests running side by side don't
            // collide; EndPoint then reads back the port actually bound.
            server = new TargetServer(target, new IPEndPoint(IPAddress.Loopback, 0)).Start();
            // Every packet class below is created with this port name.
            port = "Eth:127.0.0.1:" + server.EndPoint.Port;
        }

        public void Dispose()
        {
            // Sets the server's closed flag and closes its socket, which ends the receive loop on
            // the background thread.
            server.Dispose();
        }

        private T Open<T>(Func<string, T> create) where T : TelvotecCommonRequestPacket
        {
            T packet = create(port);
            Assert.True(packet.Open());
            return packet;
        }

        /// <summary>S-records of data at address: one S3 record per 16 bytes.</summary>
        private static string SRecords(uint address, byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i += 16)
            {
                // Record body: the 32-bit address reversed into big-endian (on a little-endian
                // host), then up to 16 data bytes. Address 0x2010 gives 00 00 20 10.
                byte[] rec = Enumerable.Reverse(BitConverter.GetBytes(address + (uint)i)).Concat(data.Skip(i).Take(16)).ToArray();
                // The count covers address, data and the checksum byte: 4 + 16 + 1 = 21 (0x15) for
                // a full record, fewer for a short last one.
                byte count = (byte)(rec.Length + 1);
                // Checksum is the ones' complement of the low byte of count plus every body byte;
                // only the low byte is kept by the cast.
                byte sum = (byte)~(rec.Aggregate((int)count, (s, b) => s + b));
                sb.AppendFormat("S3{0:X2}{1}{2:X2}\n", count, BitConverter.ToString(rec).Replace("-", ""), sum);
            }
            // The S7 terminator has count 05 and address 0, so its checksum is ~0x05 = 0xFA.
            return sb.Append("S70500000000FA\n").ToString();
        }

        private static byte[] Blowfish(byte[] key, string text)
        {
            // Pads with newlines to a multiple of 8, Blowfish's block size: 43 characters become
            // (43+7)/8*8 = 48, and a length already a multiple of 8 gets no padding.
            byte[] data = Encoding.ASCII.GetBytes(text.PadRight((text.Length + 7) / 8 * 8, '\n'));
            BlowfishEngine engine = new BlowfishEngine();
            engine.Init(true, new KeyParameter(key));
            // Each 8-byte block is encrypted on its own and in place, with no chaining between
            // blocks.
            for (int i = 0; i < data.Length; i += 8)
                engine.ProcessBlock(data, i, data, i);
            return data;
        }

        private static byte[] WithCrc(byte[] data)
        {
            // The CRC-32 of the data is appended as 4 bytes in BitConverter's host byte order.
            return data.Concat(BitConverter.GetBytes(System.IO.Hashing.Crc32.HashToUInt32(data))).ToArray();
        }

        /// <summary>
        /// A kernel update file as the bootloader reads it: target name, version, then the image's
        /// S-records Blowfish-encrypted under the target's key, then the CRC-32 of all that.
        /// </summary>
        internal static byte[] KernelFile(string name, byte[] version, uint address, byte[] image)
        {
            byte[] key = Encoding.ASCII.GetBytes("EB" + name + ".s19");
            // Layout: NUL-terminated name, the version bytes as given, the encrypted S-records,
            // then a CRC-32 over everything before it.
            return WithCrc(Encoding.ASCII.GetBytes(name + "\0").Concat(version).Concat(Blowfish(key, SRecords(address, image))).ToArray());
        }

        [Fact]
        public void IdentifyTarget()
        {
            using (TelvotecCommonRequestPacket packet = Open(p => new TelvotecCommonRequestPacket(p)))
            {
                uint id, serial;
                string name, bootloader, kernel, versionName;
                Assert.Equal(Error.NoError, packet.GetTargetId(out id));
                Assert.Equal(Error.NoError, packet.GetTargetName(out name));
                Assert.Equal(Error.NoError, packet.GetTargetVersion(out bootloader, out kernel, out versionName));
                Assert.Equal(Error.NoError, packet.GetSerialNumber(out serial));
                Assert.Equal(target.UserTargetId, id);
                Assert.Equal(target.Name, name);
                Assert.Equal(target.Name, versionName);
                Assert.Equal(target.SerialNumber, serial);
                Assert.Contains("3", kernel);
            }
        }

        [Fact]
        public void UpdateKernel()
        {
            // The pattern wraps at a byte: i = 37 gives 259, stored as 3.
            byte[] image = Enumerable.Range(0, 100).Select(i => (byte)(i * 7)).ToArray();
            string name = target.Name;
            // 100 bytes at 0x2000 make seven S3 records (six of 16 bytes, one of 4), plus the S7.
            byte[] file = KernelFile(name, new byte[] { 5, 6, 0, 0 }, 0x2000, image);
            string path = Path.Combine(Path.GetTempPath(), "kernel-test.dat");
            File.WriteAllBytes(path, file);
            string fileName;
            byte[] version;
            uint crc;
            Assert.True(TelvotecBootloaderKernelFileInfo.GetFileInfo(path, out fileName, out version, out crc));
            Assert.Equal(name, fileName);
            Assert.Equal(new byte[] { 5, 6, 0, 0 }, version);

            using (TelvotecBootloaderPacket packet = Open(p => new TelvotecBootloaderPacket(p)))
            using (BinaryReader reader = new BinaryReader(new MemoryStream(file)))
            {
                // The bootloader is entered before UpdateKernel streams the file's bytes, from 0
                // to its full length, through the same packet.
                Assert.Equal(Error.NoError, packet.EnterBootloader(false));
                Assert.True(TelvotecBootloaderKernelFileInfo.UpdateKernel(reader, 0, (uint)file.Length, name, packet, null));
                Assert.Equal(crc, target.KernelChecksum);
                Assert.Equal(Error.NoError, packet.RestartTarget());
            }
            // Only bytes at 0x2000 and above are compared with the image.
            Assert.Equal(image, target.Kernel.Where(kv => kv.Key >= 0x2000).Select(kv => kv.Value).ToArray());
            Assert.False(target.InBootloader);
        }

        [Fact]
        public void BootloaderCommands()
        {
            // Seeded so that the commands below are seen to change things: the erase must empty
            // Memory, and SetSerialNumber must replace this serial.
            target.SerialNumber = uint.MaxValue;
            target.Memory[0x100] = 1;
            using (TelvotecBootloaderPacket packet = Open(p => new TelvotecBootloaderPacket(p)))
            {
                uint id, serial, crp;
                TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId bootloaderId;
                Assert.Equal(Error.NoError, packet.StopUserProgram(200));
                Assert.Equal(Error.NoError, packet.EraseUserProgram());
                Assert.Empty(target.Memory);
                Assert.Equal(Error.NoError, packet.EnterBootloader(3000, out bootloaderId));
                Assert.Equal(TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_ARM_Bootloader, bootloaderId);
                Assert.Equal(Error.NoError, packet.GetTargetId(out id, TelvotecBootloaderEthernetUnitInfo.UnitFlags.BootloaderRunning));
                Assert.Equal(target.BootloaderTargetId, id);

                Assert.Equal(Error.NoError, packet.SetSerialNumber(4242u, 7u));
                Assert.Equal(Error.NoError, packet.GetSerialNumber(out serial, out crp));
                Assert.Equal(4242u, serial);
                Assert.Equal(7u, crp);
                Assert.Equal(Error.Nack, packet.SetSerialNumber(1u));   // read protection set: no more changes
                // The refused write leaves the serial set just before in place.
                Assert.Equal(4242u, target.SerialNumber);

                TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supported;
                uint dataVersion;
                Error error;
                // The first query only reports which option groups the target supports. The second
                // reads them, and the changed set is written back and read again through the
                // Ethernet setup.
                Assert.True(packet.TargetOptions(out supported, out dataVersion, out error));
                Assert.Equal(TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.Ethernet, supported);
                TelvotecBootloaderAllOptions options;
                Assert.True(packet.TargetOptions(supported, out options, out error));
                // A first byte of 2 makes this a locally administered unicast address.
                options.Ethernet.MacAddr = new byte[] { 2, 1, 2, 3, 4, 5 };
                Assert.Equal(Error.NoError, packet.TargetOptions(options));
                TelvotecBootloaderEthernetSetup setup;
                Assert.True(packet.TargetOptions(out setup, out error));
                // The setup formats the MAC as hyphen-separated hex bytes.
                Assert.Equal("02-01-02-03-04-05", setup.macAddrString);
                Assert.True(setup.EthernetEnabled);
            }
        }

        /// <summary>A ladder program file: BN2 header (little-endian, version found by name), target id, name, encrypted S-records, CRC-32.</summary>
        private static byte[] ProgramFile(string fileName, uint targetId, byte[] image)
        {
            byte[] name = Encoding.ASCII.GetBytes("TARGET\0");
            // The key is two zero bytes followed by the file name; the download below is given the
            // same name, "ladder.bin".
            byte[] key = new byte[] { 0, 0 }.Concat(Encoding.ASCII.GetBytes(fileName)).ToArray();
            byte[] payload = Blowfish(key, SRecords(0x10000, image));
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("BN2"));
            w.Write(2u);
            // Header length: the 13 bytes written next (1+4+4+4), the 4-byte field, the target id,
            // the name length and the name; with "TARGET\0" that is 13+4+4+4+7 = 32.
            w.Write((uint)(13 + 4 + 4 + 4 + name.Length));
            w.Write((byte)1); w.Write(40u); w.Write(1u); w.Write(0u);
            w.Write(new byte[] { 1, 0, 0, 0 });
            w.Write(targetId);
            w.Write((uint)name.Length);
            w.Write(name);
            w.Write(payload);
            // A zero word, then a CRC-32 over the payload alone, unlike KernelFile, whose CRC
            // covers the whole file.
            w.Write(0u);
            w.Write(System.IO.Hashing.Crc32.HashToUInt32(payload));
            return ms.ToArray();
        }

        private static byte[] LdInfoImage(string name)
        {
            // A 40-byte info block followed by 60 filler bytes 0..59, so the image is 100 bytes
            // long.
            byte[] info = new byte[40];
            // The name sits at offset 0, NUL-padded by the zeroed array; a name longer than 20
            // bytes would run into the version field.
            Encoding.ASCII.GetBytes(name).CopyTo(info, 0);
            new byte[] { 4, 3, 2, 1 }.CopyTo(info, 20);             // version 1.2.3.4, little-endian
            BitConverter.GetBytes(77u).CopyTo(info, 24);            // build number
            BitConverter.GetBytes(0x20000u).CopyTo(info, 28);       // bool, int, real starts
            BitConverter.GetBytes(0x21000u).CopyTo(info, 32);
            BitConverter.GetBytes(0x22000u).CopyTo(info, 36);
            return info.Concat(Enumerable.Range(0, 60).Select(i => (byte)i)).ToArray();
        }

        [Fact]
        public void DownloadLadderProgram()
        {
            byte[] file = ProgramFile("ladder.bin", target.UserTargetId, LdInfoImage("ladder"));
            string path = Path.Combine(Path.GetTempPath(), "ladder.bin");
            File.WriteAllBytes(path, file);
            uint id, build;
            string targetName;
            Version minVersion, version;
            Assert.True(TelvotecEZLadderProgramHexFileInfo.GetFileInfo(path, out id, out targetName, out minVersion, out version, out build));
            Assert.Equal(target.UserTargetId, id);
            Assert.Equal("TARGET", targetName);
            Assert.Equal(new Version(1, 2, 3, 4), version);
            Assert.Equal(77u, build);

            using (TelvotecEZLadderPacket packet = Open(p => new TelvotecEZLadderPacket(p)))
            using (BinaryReader reader = new BinaryReader(new MemoryStream(file)))
            {
                Assert.True(TelvotecEZLadderProgramHexFileInfo.UpdateLadderProgram(reader, 0, (uint)file.Length, "ladder.bin", "ladder", packet, null));
                Assert.Equal(Error.NoError, packet.RestartTarget());
                TelvotecEZLadderPacket.LdInfo info;
                Assert.Equal(Error.NoError, packet.GetLdInfo(out info));
                Assert.Equal("ladder", info.name);
                Assert.Equal(new Version(1, 2, 3, 4), info.version);
                // intStart is the second start word, at offset 32 of the info block.
                Assert.Equal(0x21000u, info.intStart);
            }
            Assert.True(target.ProgramRunning);
        }

        [Fact]
        public void EZLadderRuntime()
        {
            // Places the info image byte by byte at 0x10000, the address the download test's
            // S-records use, without running a download.
            foreach (var kv in LdInfoImage("prog").Select((b, i) => new { b, i }))
                target.Memory[0x10000u + (uint)kv.i] = kv.b;
            string folder = Path.Combine(Path.GetTempPath(), "standin-files");
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            // 250 x's plus "END" make 253 bytes, and the two reads below must cover them together.
            File.WriteAllText(Path.Combine(folder, "logs", "day1.csv"), new string('x', 250) + "END");
            target.FilesFolder = folder;

            using (TelvotecEZLadderPacket packet = Open(p => new TelvotecEZLadderPacket(p)))
            {
                uint val2;
                // The reply is the value sent, XORed with the user target id.
                Assert.Equal(Error.NoError, packet.GetTargetId(0x55AA, out val2));
                Assert.Equal(0x55AAu ^ target.UserTargetId, val2);

                int value = 123456;
                object read = null;
                byte[] bytes = BitConverter.GetBytes(value);
                var handle = System.Runtime.InteropServices.GCHandle.Alloc(bytes, System.Runtime.InteropServices.GCHandleType.Pinned);
                // The bytes are pinned so that their address can be passed; the handle is freed
                // straight after the write.
                Assert.Equal(Error.NoError, packet.WriteVariable(21, 3, handle.AddrOfPinnedObject(), 4));
                handle.Free();
                Assert.Equal(Error.NoError, packet.ReadVariable(18, 3, ref read));
                Assert.Equal(value, read);
                byte[] memory;
                // The value written shows up at 0x21000, the int start from the info block, plus
                // 12 = 3 × 4, index 3 with 4-byte ints.
                Assert.Equal(Error.NoError, packet.ReadMemory(0x21000 + 12, out memory, 4));
                Assert.Equal(bytes, memory);
                // Reading 100 bytes from 0x10000 returns the whole info image, and it begins with
                // its name.
                Assert.Equal(Error.NoError, packet.ReadMemory(0x10000, out memory, 100));
                Assert.Equal(Encoding.ASCII.GetBytes("prog"), memory.Take(4).ToArray());

                // A leap day, 29 February 2024, checks that the date survives the round trip.
                DateTime set = new DateTime(2024, 2, 29, 13, 14, 15);
                int[] date, time;
                Assert.Equal(Error.NoError, packet.SetDateTime(set));
                Assert.Equal(Error.NoError, packet.GetDateTime(out date, out time));
                // The date comes back as month, day, year.
                Assert.Equal(new[] { 2, 29, 2024 }, date.Take(3).ToArray());
                Assert.Equal(13, time[0]);

                TelvotecCommonRequestPacket.FileTransferDriveInfo[] drives;
                Assert.Equal(Error.NoError, packet.FileTransfer_GetDrives(out drives));
                Assert.Equal("A:\\", drives.Single().Name);
                Assert.Equal(Error.NoError, packet.FileTransfer_SetDirectory("logs"));
                // A fileId of 0 starts the listing; after the last entry it comes back as 0xFFFF.
                int fileId = 0;
                TelvotecCommonRequestPacket.FileTransferFileInfo fileInfo;
                Assert.Equal(Error.NoError, packet.FileTransfer_GetDirectoryContents(ref fileId, out fileInfo));
                Assert.Equal("day1.csv", fileInfo.Name);
                Assert.Equal(253, fileInfo.Size);
                Assert.Equal(0xFFFF, fileId);
                byte[] block1, block2;
                Assert.Equal(Error.NoError, packet.FileTransfer_ReadFile("day1.csv", 0, out block1));
                // The second read starts at the offset where the first one ended.
                Assert.Equal(Error.NoError, packet.FileTransfer_ReadFile("day1.csv", (uint)block1.Length, out block2));
                Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "logs", "day1.csv")), block1.Concat(block2).ToArray());
            }
        }
    }
}

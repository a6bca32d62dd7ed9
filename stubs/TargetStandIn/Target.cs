// Part of the PLC target stand-in (see Program.cs): the target's own state and its answers to
// the toolkit's packets. Nothing is canned: every answer is read from, or changes, this state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Path = System.IO.Path;
using Records = Telvotec.Communications.SupportFiles.Encoding;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Util;
using Common = Telvotec.Communications.TelvotecPacket.TelvotecCommonPacket.enumTelvotecCommonPacketType;
using Boot = Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderPacket.enumTelvotecBootloaderPacketType;
using FileCmd = Telvotec.Communications.TelvotecPacket.TelvotecCommonPacket.enumFileTransferSubCommands;

namespace TargetStandIn
{
    public class Target
    {
        public const sbyte NackChecksum = -7, NackInvalidType = -2, NackNotReady = -21, NackNoUserProgram = 22, NackSRecord = -27, NackLocked = -12;
        private const byte ReadBool = 17, ReadInt = 18, ReadReal = 19, WriteBool = 20, WriteInt = 21, WriteReal = 22, GetLdInfo = 10, HalSpecific = 0xFD;
        private const uint Seed = 0x12345678;   // the identification seed of the EZLadder runtime packets

        public uint UserTargetId = 0x0801;
        public uint BootloaderTargetId = (uint)TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_ARM_Bootloader;
        public string Name = "ARM-LPC2XXX";
        public byte[] BootloaderVersion = { 1, 2, 0, 0 };
        public byte[] KernelVersion = { 3, 4, 0, 0 };
        public uint SerialNumber = 1001;
        public uint SerialProtection = uint.MaxValue;
        public byte[] MacAddr = { 0x02, 0x00, 0x00, 0x00, 0x03, 0xE9 };
        public bool InBootloader;
        /// <summary>
        /// Only a flag: no downloaded program ever runs here, so ProgramRunning changes nothing
        /// else. The variables in Memory hold only what the download and the write packets put
        /// there, whereas a PLC target runs its program and updates its variables itself.
        /// </summary>
        public bool ProgramRunning;
        public string FilesFolder;

        /// <summary>Kernel image written by the bootloader downloads, by address.</summary>
        public readonly SortedDictionary<uint, byte> Kernel = new SortedDictionary<uint, byte>();
        /// <summary>User program image and RAM (the variables live here too), by address.</summary>
        public readonly SortedDictionary<uint, byte> Memory = new SortedDictionary<uint, byte>();
        public uint? KernelChecksum;
        public TimeSpan ClockOffset;
        public uint[] Gpio = new uint[5 * 3];   // mask, pin, dir per port
        public byte[] Options;                  // the options block: Ethernet setup first, then 3 reserved bytes
        private string directory = "";
        private string readFile;

        public Target()
        {
            TelvotecBootloaderEthernetSetup setup = new TelvotecBootloaderEthernetSetup();
            setup.macAddr = MacAddr;
            setup.EthernetEnabled = true;
            setup.ipAddr = new byte[] { 127, 0, 0, 1 };
            setup.subnetMask = new byte[] { 255, 0, 0, 0 };
            Options = DivMarshal.ToByteArray(setup).Concat(new byte[3]).ToArray();
            for (int port = 0; port < 5; port++)
                Gpio[port * 3] = 0xFFFFFFFF;
        }

        public TelvotecBootloaderEthernetUnitInfo UnitInfo
        {
            get
            {
                byte[] name = new byte[20];
                System.Text.Encoding.ASCII.GetBytes(Name, 0, Math.Min(Name.Length, 19), name, 0);
                return new TelvotecBootloaderEthernetUnitInfo
                {
                    flags = InBootloader ? TelvotecBootloaderEthernetUnitInfo.UnitFlags.BootloaderRunning : TelvotecBootloaderEthernetUnitInfo.UnitFlags.None,
                    targetId = InBootloader ? BootloaderTargetId : UserTargetId,
                    serialNumber = SerialNumber,
                    targetName = name,
                };
            }
        }

        public static byte[] Nack(sbyte code, out byte type)
        {
            type = (byte)Common.Nack;
            return new[] { unchecked((byte)code) };
        }

        private static byte[] Ack(out byte type)
        {
            type = (byte)Common.Ack;
            return new byte[0];
        }

        private static byte[] Join(params object[] parts)
        {
            List<byte> bytes = new List<byte>();
            foreach (object part in parts)
                bytes.AddRange(part as byte[] ?? (part is string ? System.Text.Encoding.ASCII.GetBytes((string)part) : DivMarshal.ToByteArray(part)));
            return bytes.ToArray();
        }

        /// <summary>
        /// Answers one request: returns the reply data and sets its packet type, or null for no reply.
        /// </summary>
        public byte[] Handle(byte type, byte[] data, out byte replyType)
        {
            replyType = type;
            switch (type)
            {
                case (byte)Common.GetTargetID:
                    if (data.Length >= 4 && !InBootloader)
                    {
                        uint value = BitConverter.ToUInt32(data, 0) ^ Seed;
                        return Join(value, value ^ UserTargetId);
                    }
                    return Join(InBootloader ? BootloaderTargetId : UserTargetId);
                case (byte)Common.GetTargetVersion:
                    return Join(BootloaderVersion, KernelVersion, Name);
                case (byte)Common.GetTargetName:
                    return Join(Name);
                case (byte)Common.GetSerialNumber:
                    return Join(SerialNumber, SerialProtection);
                case (byte)Common.EnterBootloader:
                    if (data.Length == 0)
                    {
                        InBootloader = true;
                        ProgramRunning = false;
                    }
                    return Ack(out replyType);
                case (byte)Common.ResartTarget:
                    InBootloader = false;
                    ProgramRunning = Memory.Count > 0;
                    return Ack(out replyType);
                case (byte)Common.FileTransfer:
                    return FileTransfer(data, out replyType);
                case (byte)Boot.GetTargetStatus:
                    return new[] { (byte)(InBootloader ? (KernelChecksum.HasValue ? TelvotecBootloaderPacket.enumTelvotecBootloaderTargetStatus.Download : TelvotecBootloaderPacket.enumTelvotecBootloaderTargetStatus.Waiting) : TelvotecBootloaderPacket.enumTelvotecBootloaderTargetStatus.Running) };
                case (byte)Boot.StartDownload:
                    if (data.Length >= 4)
                    {
                        if (!InBootloader)
                            return Nack(NackNotReady, out replyType);
                        Kernel.Clear();
                        // The kernel's S-records are only kept byte by byte in the Kernel
                        // dictionary and are never started, unlike a bootloader, which writes the
                        // kernel into the target's program memory. The checksum given here is only
                        // tested for presence, which makes GetTargetStatus answer Download rather
                        // than Waiting.
                        KernelChecksum = BitConverter.ToUInt32(data, 0);
                        return Ack(out replyType);
                    }
                    if (InBootloader)
                    {
                        Kernel.Clear();
                        KernelChecksum = 0;
                        return Ack(out replyType);
                    }
                    Memory.Clear();
                    ProgramRunning = false;
                    return new byte[] { 1 };   // download type 1: plain S-records
                case (byte)Boot.DownloadHexRecord:
                    {
                        uint address;
                        byte[] bytes;
                        int result = Records.DecodeS19(System.Text.Encoding.ASCII.GetString(data), out address, out bytes);
                        if (result < 0)
                            return Nack(NackSRecord, out replyType);
                        if (result == 1)
                            for (int i = 0; i < bytes.Length; i++)
                                (InBootloader ? Kernel : Memory)[address + (uint)i] = bytes[i];
                        return Ack(out replyType);
                    }
                case (byte)Boot.StopUserProgram:
                    ProgramRunning = false;
                    return Ack(out replyType);
                case (byte)Boot.EraseUserProgram:
                    Memory.Clear();
                    ProgramRunning = false;
                    return Ack(out replyType);
                case (byte)Boot.SetBaudRate:
                    // Acks whatever data it is given and changes no state, whereas a target
                    // switches its serial link to the requested rate.
                    return Ack(out replyType);
                case (byte)Boot.SetSerialNumber:
                    if (data.Length < 4 || SerialProtection != uint.MaxValue)
                        return Nack(NackLocked, out replyType);
                    SerialNumber = BitConverter.ToUInt32(data, 0);
                    if (data.Length >= 8)
                        SerialProtection = BitConverter.ToUInt32(data, 4);
                    return Ack(out replyType);
                case (byte)Boot.TargetOptions:   // 0xFD: target options in the bootloader, HAL packets in the kernel
                    return InBootloader ? TargetOptions(data, out replyType) : Hal(data, out replyType);
                case (byte)Boot.TargetSpecific:
                    return TargetSpecific(data, out replyType);
                case GetLdInfo:
                    {
                        byte[] info = LdInfo();
                        return info == null ? Nack(NackNoUserProgram, out replyType) : info;
                    }
                case ReadBool:
                case ReadInt:
                case ReadReal:
                    if (data.Length == 7 && type == ReadInt)
                        return Read(BitConverter.ToUInt32(data, 0), BitConverter.ToUInt16(data, 4));
                    if (data.Length != 4)
                        return Nack(NackInvalidType, out replyType);
                    return Read(VariableAddress(type - ReadBool, BitConverter.ToUInt32(data, 0)), type == ReadBool ? 1 : 4);
                case WriteBool:
                case WriteInt:
                case WriteReal:
                    {
                        if (data.Length < 5)
                            return Nack(NackInvalidType, out replyType);
                        uint address = VariableAddress(type - WriteBool, BitConverter.ToUInt32(data, 0));
                        for (int i = 4; i < data.Length; i++)
                            Memory[address + (uint)i - 4] = data[i];
                        return Ack(out replyType);
                    }
                default:
                    return Nack(NackInvalidType, out replyType);
            }
        }

        /// <summary>
        /// The program's LdInfo block (name[20], version, build number, bool, int and real
        /// starts): the first 40 bytes of the downloaded program; null if none is stored.
        /// </summary>
        public byte[] LdInfo()
        {
            if (Memory.Count == 0)
                return null;
            return Read(Memory.Keys.First(), TelvotecEZLadderLdInfoSize);
        }

        private const int TelvotecEZLadderLdInfoSize = Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket.LdInfo.Size;

        /// <summary>Where variable offset of kind 0 (bool), 1 (int) or 2 (real) is stored.</summary>
        private uint VariableAddress(int kind, uint offset)
        {
            byte[] info = LdInfo();
            uint start = info != null ? BitConverter.ToUInt32(info, 28 + kind * 4) : 0x40000000u + (uint)kind * 0x1000u;
            return start + offset * (kind == 0 ? 1u : 4u);
        }

        public byte[] Read(uint address, int length)
        {
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                Memory.TryGetValue(address + (uint)i, out bytes[i]);
            return bytes;
        }

        private byte[] TargetOptions(byte[] data, out byte replyType)
        {
            replyType = (byte)Boot.TargetOptions;
            uint option = data.Length >= 4 ? BitConverter.ToUInt32(data, 0) : uint.MaxValue;
            int setupSize = new TelvotecBootloaderEthernetSetup().StructSize;
            switch ((TelvotecBootloaderPacket.enumTelvotecBootloaderTargetOptions)option)
            {
                case TelvotecBootloaderPacket.enumTelvotecBootloaderTargetOptions.GetSupported:
                    return Join(option, (uint)TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.Ethernet, 2u);
                case TelvotecBootloaderPacket.enumTelvotecBootloaderTargetOptions.EthernetAllOptions:
                    if (data.Length == 4)
                        return Join(option, Options.Take(setupSize).ToArray());
                    if (data.Length != 4 + setupSize)
                        return Nack(NackInvalidType, out replyType);
                    Buffer.BlockCopy(data, 4, Options, 0, setupSize);
                    return Ack(out replyType);
                case TelvotecBootloaderPacket.enumTelvotecBootloaderTargetOptions.GetAllOptions:
                    return Join(option, Options);
                case TelvotecBootloaderPacket.enumTelvotecBootloaderTargetOptions.SetAllOptions:
                    if (data.Length != 6 + Options.Length)
                        return Nack(NackInvalidType, out replyType);
                    Buffer.BlockCopy(data, 6, Options, 0, Options.Length);
                    return Ack(out replyType);
                default:
                    return Nack(NackInvalidType, out replyType);
            }
        }

        /// <summary>
        /// HAL packets: [0] CPU info; [1,1] GPIO mask, pin and direction of each port;
        /// [1,1,port,register,value,mask] sets the masked bits of a register (0 mask, 1 pin, 2 dir).
        /// </summary>
        private byte[] Hal(byte[] data, out byte replyType)
        {
            replyType = HalSpecific;
            if (data.Length >= 1 && data[0] == 0)
                return Join((byte)0, (uint)Telvotec.Communications.NxpLpc2xxxIsp.PartIdNumbers.LPC1768, 0x412FC230u);
            if (data.Length == 2 && data[0] == 1 && data[1] == 1)
                return Join((byte)1, (byte)1, Gpio.SelectMany(BitConverter.GetBytes).ToArray());
            if (data.Length == 12 && data[0] == 1 && data[1] == 1 && data[2] < 5 && data[3] < 3)
            {
                int index = data[2] * 3 + data[3];
                uint value = BitConverter.ToUInt32(data, 4), mask = BitConverter.ToUInt32(data, 8);
                Gpio[index] = (Gpio[index] & ~mask) | (value & mask);
                return Ack(out replyType);
            }
            return Nack(NackInvalidType, out replyType);
        }

        /// <summary>[0] date and time; [1,month,day,year(2),weekday,h,m,s] sets them; [26] enters the bootloader.</summary>
        private byte[] TargetSpecific(byte[] data, out byte replyType)
        {
            replyType = (byte)Boot.TargetSpecific;
            // The clock is the host's DateTime.Now shifted by ClockOffset, and setting the date
            // and time only changes that offset; a target keeps a clock of its own.
            DateTime now = DateTime.Now + ClockOffset;
            if (data.Length == 1 && data[0] == 0)
                return Join((byte)0, (byte)now.Month, (byte)now.Day, (ushort)now.Year, (byte)now.DayOfWeek, (byte)now.Hour, (byte)now.Minute, (byte)now.Second);
            if (data.Length == 9 && data[0] == 1)
            {
                ClockOffset = new DateTime(BitConverter.ToUInt16(data, 3), data[1], data[2], data[6], data[7], data[8]) - DateTime.Now;
                return Ack(out replyType);
            }
            if (data.Length == 1 && data[0] == 26)
            {
                InBootloader = true;
                ProgramRunning = false;
                return Ack(out replyType);
            }
            return Nack(NackInvalidType, out replyType);
        }

        private const string DriveName = "A:\\";

        /// <summary>
        /// Drive A: is the host folder given with --files, with directory relative to it, whereas a
        /// target serves files from its own storage.
        /// </summary>
        private string CurrentPath { get { return Path.Combine(FilesFolder, directory); } }

        /// <summary>The file transfer commands, on the folder given with --files (drive A:).</summary>
        private byte[] FileTransfer(byte[] data, out byte replyType)
        {
            replyType = (byte)Common.FileTransfer;
            if (data.Length == 0 || FilesFolder == null)
                return Nack(NackInvalidType, out replyType);
            byte[] args = data.Skip(1).ToArray();
            switch ((FileCmd)data[0])
            {
                case FileCmd.GetDrives:
                    if (args.Length > 0 && args[0] == 1)
                        return Join((byte)FileCmd.GetDrives, DriveName, (byte)TelvotecCommonPacket.enumFileTransferFlagsAttributes.FAT, (uint)TelvotecCommonPacket.enumFileTransferVolumeStatus.Mount);
                    return Join((byte)FileCmd.GetDrives, (byte)1, DriveName);
                case FileCmd.GetSetDirectory:
                    {
                        string dir = System.Text.Encoding.ASCII.GetString(args).Replace('\\', '/').Trim('/');
                        string next = dir.StartsWith(DriveName.Substring(0, 2)) ? dir.Substring(2).Trim('/') : Path.Combine(directory, dir);
                        string full = Path.GetFullPath(Path.Combine(FilesFolder, next));
                        if (!full.StartsWith(Path.GetFullPath(FilesFolder)) || !Directory.Exists(full))
                            return Nack(NackInvalidType, out replyType);
                        directory = full.Substring(Path.GetFullPath(FilesFolder).Length).Trim('/');
                        return Ack(out replyType);
                    }
                case FileCmd.GetDirectoryContents:
                    {
                        string[] entries = Directory.GetFileSystemEntries(CurrentPath).OrderBy(e => e, StringComparer.Ordinal).ToArray();
                        int id = args.Length >= 2 ? BitConverter.ToUInt16(args, 0) : 0;
                        if (id >= entries.Length)
                            return new[] { (byte)FileCmd.GetDirectoryContents };
                        FileSystemInfo entry = Directory.Exists(entries[id]) ? (FileSystemInfo)new DirectoryInfo(entries[id]) : new FileInfo(entries[id]);
                        DateTime t = entry.LastWriteTime;
                        bool isDirectory = entry is DirectoryInfo;
                        return Join((byte)FileCmd.GetDirectoryContents, (ushort)(id + 1 < entries.Length ? id + 1 : 0xFFFF),
                            new[] { (byte)t.Hour, (byte)t.Minute, (byte)t.Second, (byte)t.Day, (byte)t.Month, (byte)0 }, (ushort)t.Year,
                            (byte)(isDirectory ? TelvotecCommonPacket.enumFileTransferFatAttributes.Directory : TelvotecCommonPacket.enumFileTransferFatAttributes.Archive),
                            isDirectory ? 0L : ((FileInfo)entry).Length, entry.Name.Length, entry.Name);
                    }
                case FileCmd.ReadFile:
                    {
                        string name = System.Text.Encoding.ASCII.GetString(args);
                        uint offset = 0;
                        if (args.Length > 0 && args.All(b => b >= 0x20 && b < 0x7F) && File.Exists(Path.Combine(CurrentPath, name)))
                            readFile = Path.Combine(CurrentPath, name);
                        else if (args.Length == 4 && readFile != null)
                            offset = BitConverter.ToUInt32(args, 0);
                        else
                            return Nack(NackInvalidType, out replyType);
                        byte[] content = File.ReadAllBytes(readFile);
                        int count = (int)Math.Max(0, Math.Min(200, content.Length - (long)offset));
                        return Join((byte)FileCmd.ReadFile, content.Skip((int)offset).Take(count).ToArray());
                    }
                default:
                    return Nack(NackInvalidType, out replyType);
            }
        }
    }
}

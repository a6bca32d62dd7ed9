using System;
using System.Runtime.InteropServices;
using Telvotec.Util;

namespace Telvotec.Communications.TelvotecBootloader
{
    /// <summary>
    /// What a unit answers to the Ethernet UnitInfo broadcast (after the Ethernet header, which
    /// holds its MAC address).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TelvotecBootloaderEthernetUnitInfo
    {
        [Flags]
        public enum UnitFlags : uint
        {
            None = 0,
            BootloaderRunning = 1,
        }

        public UnitFlags flags;
        public uint targetId;
        public uint serialNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] targetName;

        public string TargetName { get { return DivMarshal.GetAsciiString(targetName, 0, 20); } }
    }

    /// <summary>
    /// A unit's Ethernet options as its bootloader stores them (data version 1), and the start of
    /// the options block of later versions.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TelvotecBootloaderEthernetSetup
    {
        public UInt16 stSize;
        public byte enabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] macAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ipAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] subnetMask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] gateway;

        public TelvotecBootloaderEthernetSetup()
        {
            stSize = (UInt16)Marshal.SizeOf(typeof(TelvotecBootloaderEthernetSetup));
            enabled = 0;
            macAddr = new byte[6];
            ipAddr = new byte[4];
            subnetMask = new byte[4];
            gateway = new byte[4];
        }

        public int StructSize { get { return Marshal.SizeOf(typeof(TelvotecBootloaderEthernetSetup)); } }

        public bool EthernetEnabled { get { return enabled != 0; } set { enabled = (byte)(value ? 1 : 0); } }

        public string macAddrString { get { return macAddr == null ? "" : BitConverter.ToString(macAddr); } }

        public static TelvotecBootloaderEthernetSetup FromByteArray(byte[] data, int offset)
        {
            return (TelvotecBootloaderEthernetSetup)DivMarshal.FromByteArray(data, offset, typeof(TelvotecBootloaderEthernetSetup));
        }
    }

    /// <summary>
    /// A unit's whole options block (data version 2 on), kept as the bytes the target sent; the
    /// Ethernet options, when supported, are its first bytes.
    /// </summary>
    public class TelvotecBootloaderAllOptions
    {
        public byte[] data;
        public EthernetOptions Ethernet;

        public TelvotecBootloaderAllOptions(byte[] data, TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions)
        {
            this.data = data;
            if ((supportedTargetOptions & TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.Ethernet) != 0 &&
                data.Length >= Marshal.SizeOf(typeof(TelvotecBootloaderEthernetSetup)))
                Ethernet = new EthernetOptions(this);
        }

        public class EthernetOptions
        {
            private readonly TelvotecBootloaderAllOptions options;

            internal EthernetOptions(TelvotecBootloaderAllOptions options)
            {
                this.options = options;
            }

            /// <summary>The Ethernet options; setting writes them into the options block.</summary>
            public TelvotecBootloaderEthernetSetup Setup
            {
                get { return TelvotecBootloaderEthernetSetup.FromByteArray(options.data, 0); }
                set { DivMarshal.ToByteArray(value).CopyTo(options.data, 0); }
            }

            public byte[] MacAddr
            {
                get { return Setup.macAddr; }
                set { TelvotecBootloaderEthernetSetup s = Setup; s.macAddr = value; Setup = s; }
            }

            public bool EthernetEnabled
            {
                get { return Setup.EthernetEnabled; }
                set { TelvotecBootloaderEthernetSetup s = Setup; s.EthernetEnabled = value; Setup = s; }
            }
        }
    }
}

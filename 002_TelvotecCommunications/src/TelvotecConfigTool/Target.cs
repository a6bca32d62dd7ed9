/*
 * Holds the identity and firmware versions of a connected device, with string properties for
 * display; currentTarget is one static slot shared by the whole program.
 */
using System;
using System.Windows.Forms;
using Telvotec.Communications;

namespace Telvotec.Communications.TelvotecConfigTool
{
    public class Target
    {
        public static Target currentTarget = null;
        public Version kernelVersion = null;
        public Version bootloaderVersion = null;
        public uint targetId;
        public uint serialNumber;
        public string targetName;

        public string KernelVersion
        {
            get { return kernelVersion.ToString(); }
        }

        public string BootloaderVersion
        {
            get { return bootloaderVersion.ToString(); }
        }

        public string SerialNumber
        {
            // uint.MaxValue marks an unset serial number; any other value prints zero-padded to 8
            // digits, so 42 shows as 00000042.
            get { return (serialNumber == uint.MaxValue) ? "NOT SET" : serialNumber.ToString("D08"); }
        }
    }
}

using System;
using System.Windows.Forms;
using Telvotec.Controls;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecEZLadder;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets
{
    /// <summary>
    /// Holds the DCPN, Target ID and minimum target version of a target.
    /// </summary>
    internal class PLCHIP_PXX_TargetInfo
    {
        public string DCPN;
        public UInt32 TargetId;
        /// <summary>
        /// Minimum target version; a System.Version compares by major, minor, build, then revision.
        /// </summary>
        public Version MinTgtVer;
    }
}

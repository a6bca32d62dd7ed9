/*
 * Wraps _PlchipConfig, built from an existing config or a Plchip, and adds a one-argument
 * AddSelectedDevice that forwards with 0 and varUnknown as the other arguments.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Telvotec.LDDLL;
using Telvotec;
using LDVerify.Target;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    public class PlchipConfig : _PlchipConfig
    {
        internal PlchipConfig(_PlchipConfig plchipConfig)
            : base(plchipConfig)
        {
        }

        internal PlchipConfig(Plchip plchip)
            : base(plchip)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal bool AddSelectedDevice(string deviceName)
        {
            return AddSelectedDevice(0, deviceName, enumVariableType.varUnknown);
        }
    }
}

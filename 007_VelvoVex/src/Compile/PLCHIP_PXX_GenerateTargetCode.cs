using System;
using System.Runtime.InteropServices;
using LDVerify.Compile;

namespace VelvoVex.Compile
{
    internal class PLCHIP_PXX_GenerateTargetCode : GenerateCCode
    {
        public override unsafe int GetDeviceIndex(string name)
        {
            // Reads an int 88 bytes into pGenerateCCode and hands it to Module1.cvd, which does
            // the name lookup.
            return Module1.cvd(*(int*)((IntPtr)pGenerateCCode + 88)).GetDeviceIndex(name);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;

namespace VelvoVex.Compile
{
    internal class PLCHIP_P1X_GenerateTargetCode : GenerateCCode
    {
        /// <summary>
        /// The selected devices grouped by class type; device indexes are looked up in it.
        /// </summary>
        internal DeviceTypeList deviceTypeList;

        public PLCHIP_P1X_GenerateTargetCode(LDData ldData) : base(ldData)
        {
        }

        public override int GetDeviceIndex(string name)
        {
            return deviceTypeList.GetDeviceIndex(name);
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

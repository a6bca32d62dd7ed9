using System.Windows.Forms;

using Telvotec.Collections;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using LDVerify.Compile;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Base class for bus devices. It opens the bus driver at start, closes it on stop,
    /// and defines a handle name for the bus in the generated code.
    /// </summary>
    public abstract class Bus : Device
    {
        internal Bus(PlchipDevice plchipDevice) : base(plchipDevice) { }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Opens the bus driver by its driver name. The handle is stored at this bus's slot,
            // and that slot is what FD_<name> refers to.
            generateTargetCode.Write(string.Format("fdBusDevices[{0}] = DrvApiOpen(\"{1}\", 0);", index, plchipDevice.ClassDriver));
            return true;
        }

        //Return true to succeed, false to abort after writing an error.
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            generateTargetCode.Write(string.Format("DrvApiClose(fdBusDevices[{0}]);", index));
            return true;
        }

        //Return true to succeed, false to abort after writing an error.
        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index)) return false;

            // Gives the generated code a name for this bus handle. For example, a bus named SPI0
            // at index 1 produces #define FD_SPI0 fdBusDevices[1].
            generateTargetCode.Write(string.Format("#define FD_{0} \t fdBusDevices[{1}]", plchipDevice.Name, index));
            return true;
        }

    }
}

/*
 * Base for bus drivers: opens each bus into fdBusDevices at its index and closes that slot at
 * stop.
 */
using System;
using Telvotec.LDDLL;
using LDVerify.Compile;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	abstract class Bus : Device
	{
		internal Bus(PlchipDevice plchipDevice) : base(plchipDevice) { }

		internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// Does not call the base, so no settings lookup or bus resolution happens for a bus
			// itself.
			generateTargetCode.Write(String.Format("fdBusDevices[{0}] = DrvApiOpen(\"{1}\", 0);", index, plchipDevice.ClassDriver));
			return true;
		}
		internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
		{
			generateTargetCode.Write(String.Format("DrvApiClose(fdBusDevices[{0}]);", index));
			return true;
		}
	}
}

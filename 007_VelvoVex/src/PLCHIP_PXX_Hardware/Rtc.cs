/*
 * Emits the RTC driver init call for an RTC device on the internal bus and logs an error for any
 * other bus. DisplayProperties shows no dialog and returns true only for the internal bus.
 */
using System;

using LDVerify.Compile;
using Telvotec.Forms;
using Telvotec.Collections;
using Telvotec.LDDLL;
using Telvotec.Controls;
using Telvotec.Util;
using SampleTarget;
using System.Windows.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
	namespace PLCHIP_PXX_Device
	{
		class Rtc : Device
		{
			public Rtc(PlchipDevice plchipDevice)
				: base(plchipDevice)
			{
			}

			internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
			{
				if(base.WriteLdMainStartInit(generateTargetCode, deviceTypeList,index))
				{
					if(plchipDevice.ClassBus == "Internal")
					{
						// index picks this device's entry in the generated fdDevices array. For
						// index 2 this writes "DrvApi_RtcInit(fdDevices[2],-1,0,0);".
						generateTargetCode.Write(String.Format("DrvApi_RtcInit(fdDevices[{0}],-1,0,0);",index));
						return true;
					}
					((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("ERROR Unknown Bus for {0}", plchipDevice.Name));
				}
				return false;

			}

			internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
			{

				if(plchipDevice.ClassBus == "Internal")
				{			

					return true;
				}
				return false;

			}



		}


	}
}

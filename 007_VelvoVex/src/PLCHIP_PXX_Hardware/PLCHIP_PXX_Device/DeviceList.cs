/*
 * Holds the devices of one class type, keyed by name and created by reflection. Each code-writing
 * hook runs over them in sorted name order, passing each device's position as its array index.
 * Every hook stops at the first device that returns false.
 */
using System;
using System.Collections.Generic;
using Telvotec.Collections;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	class DeviceList : SortedList<string, Device>
	{
		internal bool Add(PlchipDevice plchipDevice)
		{
			if (ContainsKey(plchipDevice.Name))
				return false;
			try
			{
				// Looks up the class named by ClassName in this namespace and builds it with the
				// PlchipDevice as constructor argument. A duplicate name, unknown class,
				// non-Device type or any exception gives false.
				string targetClassName = GetType().Namespace+"."+plchipDevice.ClassName;
				System.Type targetClass = System.Reflection.Assembly.GetExecutingAssembly().GetType(targetClassName);
				if (targetClass == null)
					return false;
				object newClass = Activator.CreateInstance(targetClass, plchipDevice);
				if (newClass == null)
					return false;
				Device newDevice = newClass as Device;
				if (newDevice != null)
				{
					Add(plchipDevice.Name, newDevice);
					return true;
				}
			}
			catch (Exception exc)
			{
			}
			return false;
		}
		internal bool WriteGlobalVarDefs(LDVerify.Compile.GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList)
		{
			for (int i = 0; i < Count; i++)
			{
				// Position i follows the string sort, so "AI10" comes before "AI2", and it is the
				// slot used in fdDevices or fdBusDevices.
				if (!Values[i].WriteGlobalVarDefs(generateTargetCode, deviceTypeList, i))
					return false;
			}
			return true;
		}
		internal bool WriteLdMainStartInit(LDVerify.Compile.GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList)
		{
			for (int i = 0; i < Count; i++)
			{
				if (!Values[i].WriteLdMainStartInit(generateTargetCode, deviceTypeList, i))
					return false;
			}
			return true;
		}
		internal bool WriteLDStop_ResetCode(LDVerify.Compile.GenerateCCode generateTargetCode)
		{
			for (int i = 0; i < Count; i++)
			{
				if (!Values[i].WriteLDStop_ResetCode(generateTargetCode, i))
					return false;
			}
			return true;
		}
		internal bool WriteLDEndLadderScan(LDVerify.Compile.GenerateCCode generateTargetCode, bool pre)
		{
			for (int i = 0; i < Count; i++)
			{
				if (!Values[i].WriteLDEndLadderScan(generateTargetCode, i, pre))
					return false;
			}
			return true;
		}
		internal bool WriteFunctions(LDVerify.Compile.GenerateCCode generateTargetCode)
		{
			for (int i = 0; i < Count; i++)
			{
				if (!Values[i].WriteFunctions(generateTargetCode, i))
					return false;
			}
			return true;
		}
	}
}

/*
 * Groups devices by class type and drives C code generation across the groups. The "Bus" group is
 * written first for declarations and init, and last for stop, end-of-scan and function code, so
 * bus handles open before the devices and close after them. WriteGlobalVarDefs must run before
 * WriteLdMainStartInit and WriteLDStop_ResetCode on the same instance, because it sets the flag
 * that makes them emit the GPIO lines. The class also finds indices by name and, through
 * reflection, calls a device class's public static DisplayProperties or RemoveDevice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvotec.Collections;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.LDDLL;
using Telvotec.Collections.Sort;
using LDVerify.Compile;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	class DeviceTypeList : SortedList<string, DeviceList>
	{
		/// <summary>
		/// Shared config that devices use when parsing child lists, as Analog does for its inputs.
		/// </summary>
		internal _PlchipConfig plchipConfig;
		private bool enableGpio;

		internal DeviceTypeList(_PlchipConfig plchipConfig)
		{
			this.plchipConfig = plchipConfig;
		}
		internal bool Add(PlchipDevice plchipDevice)
		{
			DeviceList deviceList = null;
			// A new class type gets its own empty list; the result is false when that list refuses
			// the device.
			if (ContainsKey(plchipDevice.ClassType))
				deviceList = this[plchipDevice.ClassType];
			else
			{
				deviceList = new DeviceList();
				Add(plchipDevice.ClassType, deviceList);
			}
			if (deviceList != null)
			{
				return deviceList.Add(plchipDevice);
			}
			return false;
		}
		/// <summary>
		/// Gets the index of a bus device, given the name of the bus.
		/// </summary>
		/// <param name="name">The given bus name.</param>
		/// <returns>The bus index.</returns>
		internal int GetBusDeviceIndex(string name)
		{
			if (ContainsKey("Bus"))
			{
				DeviceList busList = this["Bus"];
				if (busList.ContainsKey(name))
					return busList.IndexOfKey(name);
			}
			return -1;
		}
		internal Device GetBusDevice(string name)
		{
			if (ContainsKey("Bus"))
			{
				DeviceList busList = this["Bus"];
				if (busList.ContainsKey(name))
					return busList[name];
			}
			return null;
		}
		internal int GetDeviceIndex(PlchipDevice device)
		{
			for (int i = 0; i < Count; i++)
			{
				// Searches groups in key order and returns the position inside the first group
				// holding the name, so devices in different groups can share an index.
				if (Values[i].ContainsKey(device.Name))
					return Values[i].IndexOfKey(device.Name);
			}
			return -1;
		}
		internal int GetDeviceIndex(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				if (Values[i].ContainsKey(name))
					return Values[i].IndexOfKey(name);
			}
			return -1;
		}
		internal bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList)
		{
			// Always write the Bus device code first
			if(ContainsKey("Bus"))
			{
				DeviceList busDevice = this["Bus"];
				// Sized by the bus count, so three buses give int32_t fdBusDevices[3];
				generateTargetCode.Write(String.Format("int32_t fdBusDevices[{0}];", busDevice.Count));
				if (!busDevice.WriteGlobalVarDefs(generateTargetCode, deviceTypeList))
					return false;
			}
			// Enumerate through each device type
			for (int i = 0; i < Count; i++)
			{
				// fdDevices is declared when the loop reaches the "Device" group, just before that
				// group's own definitions, and is sized by that group alone.
				if (Keys[i] == "Device")
				{
					DeviceList deviceList = this["Device"];
					generateTargetCode.Write(String.Format("int32_t fdDevices[{0}];", deviceList.Count));
				}
				if (Keys[i] != "Bus")
				{
					if (!Values[i].WriteGlobalVarDefs(generateTargetCode, deviceTypeList))
						return false;
				}
			}
			// GPIO code is turned on only by a device named "Low Voltage Sense" in the "Device2"
			// group.
			if (ContainsKey("Device2") && this["Device2"].ContainsKey("Low Voltage Sense"))
			{
				enableGpio = true;
				generateTargetCode.Write("int32_t gpio_fd;");
			}
			return true;
		}
		internal bool WriteLdMainStartInit(GenerateCCode generateTargetCode)
		{
			if (enableGpio)
			{
				// The GPIO handle is opened before any bus or device init.
				generateTargetCode.Write("gpio_fd = DrvApiOpen(\"gpio\", 0);");
				generateTargetCode.Write("DrvApi_GpioInit(gpio_fd, 15);");
			}
			// Always write the Bus device code first
			if (ContainsKey("Bus"))
			{
				DeviceList busDevice = this["Bus"];
				if (!busDevice.WriteLdMainStartInit(generateTargetCode, this))
					return false;
			}
			// Enumerate through each device type
			for (int i = 0; i < Count; i++)
			{
				if (Keys[i] != "Bus")
				{
					if (!Values[i].WriteLdMainStartInit(generateTargetCode, this))
						return false;
				}
			}
			return true;
		}
		internal bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode)
		{
			// Enumerate through each device type
			for (int i = 0; i < Count; i++)
			{
				if (Keys[i] != "Bus")
				{
					if (!Values[i].WriteLDStop_ResetCode(generateTargetCode))
						return false;
				}
			}
			// Always write the Bus device code last
			if (ContainsKey("Bus"))
			{
				DeviceList busDevice = this["Bus"];
				if (!busDevice.WriteLDStop_ResetCode(generateTargetCode))
					return false;
			}
			if (enableGpio)
			{
				// The GPIO handle is closed after all devices and buses.
				generateTargetCode.Write("DrvApiClose(gpio_fd);");
			}
			return true;
		}
		internal bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, bool pre)
		{
			// Enumerate through each device type
			for (int i = 0; i < Count; i++)
			{
				if (Keys[i] != "Bus")
				{
					if (!Values[i].WriteLDEndLadderScan(generateTargetCode, pre))
						return false;
				}
			}
			// Always write the Bus device code after everything else
			if (ContainsKey("Bus"))
			{
				DeviceList busDevice = this["Bus"];
				if (!busDevice.WriteLDEndLadderScan(generateTargetCode, pre))
					return false;
			}
			return true;
		}
		internal bool WriteFunctions(GenerateCCode generateTargetCode)
		{
			// Enumerate through each device type
			for (int i = 0; i < Count; i++)
			{
				if (Keys[i] != "Bus")
				{
					if (!Values[i].WriteFunctions(generateTargetCode))
						return false;
				}
			}
			// Always write the Bus device code after everything else
			if (ContainsKey("Bus"))
			{
				DeviceList busDevice = this["Bus"];
				if (!busDevice.WriteFunctions(generateTargetCode))
					return false;
			}
			return true;
		}
		private static System.Reflection.MethodInfo GetMethod(PlchipDevice plchipDevice, string methodName)
		{
			// Same class lookup as DeviceList.Add; null means no such class, or no public static
			// method of that name.
			string targetClassName = typeof(DeviceTypeList).Namespace + "." + plchipDevice.ClassName;
			System.Type targetClass = System.Reflection.Assembly.GetExecutingAssembly().GetType(targetClassName);
			if (targetClass == null)
				return null;
			return targetClass.GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
		}
		internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo,_PlchipConfig plchipConfig, PlchipDevice plchipDevice)
		{
			try
			{
				DeviceSettings deviceSettings = targetFunctionInfo.DeviceSettings;
				System.Reflection.MethodInfo methodInfo = GetMethod(plchipDevice, "DisplayProperties");
				// A class without the method needs no dialog, which counts as success.
				if (methodInfo == null)
					return true;
				DeviceSetting deviceProperties;
				if (!deviceSettings.ContainsKey(plchipDevice.Name))
				{
					// The settings entry is created before the dialog so the method has an object
					// to edit.
					deviceProperties = deviceSettings.AddProperties(plchipDevice.Name);
				}
				else
					deviceProperties = deviceSettings[plchipDevice.Name];
				object result = methodInfo.Invoke(null, System.Reflection.BindingFlags.Static, null, new object[] { targetFunctionInfo, plchipConfig,deviceProperties,plchipDevice }, null);
				bool bResult = false;
				// A non-bool result counts as false. On true, the edited settings are stored back
				// under the device name.
				if (result.GetType() == typeof(System.Boolean))
					bResult = (bool)result;
				if (bResult)
				{
					deviceSettings[plchipDevice.Name] = deviceProperties;
				}
				return bResult;
			}
			catch (Exception exc)
			{
			}
			// Reached only when something in the try block throws.
			return false;
		}
		internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
		{
			System.Reflection.MethodInfo methodInfo = GetMethod(plchipDevice, "RemoveDevice");
			if (methodInfo != null)
			{
				// The class's own check or removal runs first; a false result stops before any
				// settings are touched.
				object result = methodInfo.Invoke(null, System.Reflection.BindingFlags.Static, null, new object[] { targetFunctionInfo, plchipConfig, plchipDevice, checkOkDeleteOnly }, null);
				bool bResult = false;
				if (result.GetType() == typeof(System.Boolean))
					bResult = (bool)result;
				if (!bResult)
					return false;
			}
			// In check mode nothing is deleted, and a class without the method passes the check.
			if(!checkOkDeleteOnly)
				targetFunctionInfo.DeviceSettings.DeleteProperties(plchipDevice.Name);
			return true;
		}
	}
}

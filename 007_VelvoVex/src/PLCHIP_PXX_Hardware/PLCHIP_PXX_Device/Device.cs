/*
 * Base for every generated device. It holds the device description and, after init code is
 * written, the bus the device is attached to. Its hooks are called by the device lists to write
 * each section of C code. Only WriteLdMainStartInit does work here; the other hooks return true,
 * so subclasses override just the sections they need. Static helpers keep per-device settings
 * under keys prefixed with the device name.
 */
using System;
using System.Collections.Generic;
using Telvotec.LDDLL;
using LDVerify.Compile;
using LinqBridge;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	abstract class Device
	{
		protected PlchipDevice plchipDevice;
		/// <summary>
		/// Set only by WriteLdMainStartInit when the settings name a "Bus"; null until then.
		/// </summary>
		protected Device busDevice;

		internal Device(PlchipDevice plchipDevice)
		{
			this.plchipDevice = plchipDevice;
		}
		/// <summary>
		/// Gets the index of this device, which is derived from the busDevice.
		/// </summary>
		/// <param name="deviceTypeList"></param>
		/// <returns>Returns the index of the busDevice.</returns>
		internal int GetBusDeviceIndex(DeviceTypeList deviceTypeList)
		{
			// Reads busDevice, so a bus must already have been resolved by WriteLdMainStartInit,
			// or this throws on null.
			return deviceTypeList.GetBusDeviceIndex(busDevice.plchipDevice.Name);
		}
		internal virtual bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			return true;
		}
		internal virtual bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// A device with no driver emits nothing and succeeds. One with a driver but no bus
			// class opens without any settings lookup.
			if(!String.IsNullOrEmpty(this.plchipDevice.ClassDriver))
			{
				generateTargetCode.Write(String.Format("fdDevices[{0}] = DrvApiOpen(\"{1}\", 0);",index,plchipDevice.ClassDriver));
				if (!String.IsNullOrEmpty(this.plchipDevice.ClassBus))
				{
					DeviceSetting deviceProperties = generateTargetCode.DeviceSettings.GetProperties(this.plchipDevice.Name);
					if (deviceProperties == null)
					{
						generateTargetCode.WriteLogOut(String.Format("ERROR Properties not found for {0}, check project settings", this.plchipDevice.Name));
						return false;
					}
					if (deviceProperties.ContainsKey("Bus"))
					{
						// GetBusDevice returns null for an unknown bus name, which leaves
						// busDevice null.
						busDevice = deviceTypeList.GetBusDevice(deviceProperties["Bus"]);
					}
				}
			}
			return true;
		}
		internal virtual bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode,int index)
		{
			return true;
		}
		internal virtual bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
		{
			return true;
		}
		internal virtual bool WriteFunctions(GenerateCCode generateTargetCode,int index)
		{
			return true;
		}
		internal static bool SetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string name, string value)
		{
			if (value == null)
			{
				if (deviceProperties.ContainsKey(String.Format("{0}_{1}", plchipDevice.Name, name)))
					deviceProperties.Remove(String.Format("{0}_{1}", plchipDevice.Name, name));
				return true;
			}
			// Keys are "{device}_{name}", so device "AI1" and name "Range" give "AI1_Range". A
			// null value removes that key instead.
			deviceProperties[String.Format("{0}_{1}", plchipDevice.Name, name)] = value;
			return true;
		}
		internal static bool GetSetting(DeviceSetting deviceProperties, string plchipDeviceName, string name, out string value)
		{
			string key = String.Format("{0}_{1}", plchipDeviceName, name);
			value = null;
			if(deviceProperties.ContainsKey(key))
			{
				value = deviceProperties[key];
				return true;
			}
			return false;
		}
		internal static bool GetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string name, out string value)
		{
			return GetSetting(deviceProperties, plchipDevice.Name, name, out value);
		}
		internal static void DeleteSettings(DeviceSetting deviceProperties, PlchipDevice plchipDevice)
		{
			// Keys are copied to a list first because removing entries while enumerating Keys
			// would fail. The trailing underscore keeps "AI1" from matching "AI10_Range".
			List<string> matches = new List<string>(deviceProperties.Keys.Where(key => key.StartsWith(plchipDevice.Name+"_")));
			foreach (string key in matches)
				deviceProperties.Remove(key);
		}
	}
}

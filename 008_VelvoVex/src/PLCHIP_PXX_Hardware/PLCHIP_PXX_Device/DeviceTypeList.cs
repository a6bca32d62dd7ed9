using System;
using System.Collections.Generic;
using LDVerify.Compile;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;
using System.Xml.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// container for plchipDevices types where a type contains a collection of plchipDevices
    /// ex: Device Types = SRAM, I2C Devices
    ///     Plchip Devices = 23LC512 Serial SRAM, FM20C04 I2C FRAM
    /// </summary>
    public class DeviceTypeList:SortedList<string,DeviceList>
    {
        /// <summary>
        /// target configuration items
        /// </summary>
        internal _PlchipConfig plchipConfig;
        /// <summary>
        /// true to enable gpio
        /// </summary>
        private bool enableGpio;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="plchipConfig"></param>
        public DeviceTypeList(_PlchipConfig plchipConfig)
        {
            // The list keeps this reference and the code writers below read it, so the caller's
            // config object is the one being shared.
            this.plchipConfig = plchipConfig;
        }
        /// <summary>
        /// add a plchipDevice to the collection
        /// </summary>
        /// <param name="plchipDevice">the plchipDevice to be added</param>
        /// <returns>true for success</returns>
        public bool Add(PlchipDevice plchipDevice)
        {
            DeviceList plchipDeviceList = null;
            // Devices are grouped by ClassType; the first device of a type creates its DeviceList,
            // so a type key never exists with no list behind it.
            if (ContainsKey(plchipDevice.ClassType))
            {
                plchipDeviceList = this[plchipDevice.ClassType];
            }
            else
            {
                // create a new plchipDevice type list
                plchipDeviceList = new DeviceList();
                // add the plchipDevice type list to the collection
                Add(plchipDevice.ClassType, plchipDeviceList);
            }
            // add the plchipDevice to the plchipDevice type list; a device with no class here is
            // refused and leaves no empty type list behind
            if (plchipDeviceList.Add(plchipDevice))
                return true;
            if (plchipDeviceList.Count == 0)
                Remove(plchipDevice.ClassType);
            return false;
        }
        /// <summary>
        /// get the index of a bus device by name
        /// </summary>
        /// <param name="name">name of device</param>
        /// <returns>index if found, -1 if not found</returns>
        internal int GetBusDeviceIndex(string name)
        {
            // Bus devices are always grouped under the literal key "Bus"; with no such group every
            // lookup here returns -1.
            if (ContainsKey("Bus"))
            {
                DeviceList busDevs = this["Bus"];
                if (busDevs.ContainsKey(name))
                {
                    // The index is the device's position in the sorted bus list, which is also its
                    // slot in the generated fdBusDevices array, so it shifts when bus names are
                    // added or removed.
                    return busDevs.IndexOfKey(name);
                }
            }
            return -1;
        }
        /// <summary>
        /// get the device < returns>NULL if not found 
        /// same method as GetBusDeviceIndex excpet less opertunity to screw up
        /// </summary>
        /// <param name="name">device name</param>
        /// <returns></returns>
        internal Device GetBusDevice(string name)
        {
            if (ContainsKey("Bus"))
            {
                DeviceList busDevs = this["Bus"];
                if (busDevs.ContainsKey(name))
                {
                    return busDevs[name];
                }
            }
            return null;
        }
        /// <summary>
        /// get the global index of currDevice
        /// </summary>
        /// <param name="device">device to get index of</param>
        /// <returns>index of found device, -1 if not found</returns>
        internal int GetDeviceIndex(PlchipDevice device)
        {
            // Only the first type group holding the name counts, and the result is the position
            // inside that group, not a position across all groups, so devices in different groups
            // can share an index.
            for (int i = 0; i < Count; i++)
            {
                if (this.Values[i].ContainsKey(device.Name))
                {
                    return this.Values[i].IndexOfKey(device.Name);
                }
            }
            // not found
            return -1;
        }
        /// <summary>
        /// get the global index of currDevice
        /// </summary>
        /// <param name="name">device name</param>
        /// <returns>index of found device, -1 if not found</returns>
        public int GetDeviceIndex(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this.Values[i].ContainsKey(name))
                {
                    return this.Values[i].IndexOfKey(name);
                }
            }
            // not found
            return -1;
        }
        /// <summary>
        /// write global device file descriptor device defintiions
        /// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <param name="deviceTypeList">device type collection</param>
        public bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList)
        {
            // bus device file defs
            if (ContainsKey("Bus"))
            {
                DeviceList plchipDeviceList = this["Bus"];
                // The C array is sized from the bus list count so that every index from
                // GetBusDeviceIndex fits inside fdBusDevices.
                generateTargetCode.Write(string.Format("int32_t fdBusDevices[{0}];", plchipDeviceList.Count));
                // write init code for bus devices
                if (!plchipDeviceList.WriteGlobalVarDefs(generateTargetCode, deviceTypeList))
                {
                    return false;
                }
            }
            // normal device file def
            for (int index = 0; index < Count; index++)
            {
                // normal device file def
                if (Keys[index] == "Device")
                {
                    DeviceList plchipDeviceList = this["Device"];
                    // fdDevices is declared before the "Device" group writes its own definitions,
                    // which index into this array.
                    generateTargetCode.Write(string.Format("int32_t fdDevices[{0}];", plchipDeviceList.Count));
                }
                // bus device we've already done it
                if (Keys[index] != "Bus")
                {
                    if (!Values[index].WriteGlobalVarDefs(generateTargetCode, deviceTypeList))
                    {
                        return false;
                    }
                }
            }
            if (ContainsKey("Device2"))
            {
                // The gpio handle is declared only when "Low Voltage Sense" is in "Device2", and
                // the flag set here also drives the gpio open and close in the start and stop
                // writers, so this method must run before them.
                if (this["Device2"].ContainsKey("Low Voltage Sense"))
                {
                    enableGpio = true;
                    generateTargetCode.Write("int32_t gpio_fd;");
                }
            }
            return true;
        }
        /// <summary>
        /// write device init start code
        /// formerly ezl_main
		/// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        public bool WriteLdMainStartInit(GenerateCCode generateTargetCode, _PlchipConfig plchipConfig)
        {
            // startup code
            if (enableGpio)
            {
                // The gpio handle is opened before any device init, so device start code written
                // after it can use gpio_fd.
                generateTargetCode.Write("gpio_fd = DrvApiOpen(\"gpio\", 0);");
                generateTargetCode.Write("DrvApi_GpioInit(gpio_fd, 15);");
            }
            // do the buss devices first
            if (ContainsKey("Bus"))
            {
                // Bus devices are started before every other group because device init code passes
                // fdBusDevices entries that must already be open.
                DeviceList busDevs = this["Bus"];
                if (!busDevs.WriteLdMainStartInit(generateTargetCode, this, plchipConfig))
                {
                    return false;
                }
            }
            for (int j = 0; j < Count; j++)
            {
                if (Keys[j] != "Bus")
                {
                    if (!Values[j].WriteLdMainStartInit(generateTargetCode, this, plchipConfig))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// write stop and reset code for the devices
        /// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        public bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode)
        {
            // Shutdown runs in the reverse order of startup: devices are closed first, then their
            // buses, then gpio.
            for (int index = 0; index < Count; index++)
            {
                // bus we do it last
                if (Keys[index] != "Bus")
                {
                    if (!Values[index].WriteLDStop_ResetCode(generateTargetCode))
                    {
                        return false;
                    }
                }
            }
            // bus devices last
            if (ContainsKey("Bus"))
            {
                DeviceList plchipDeviceList = this["Bus"];
                if (!plchipDeviceList.WriteLDStop_ResetCode(generateTargetCode))
                {
                    return false;
                }
            }
            if (enableGpio)
            {
                // add close gpio
                generateTargetCode.Write("DrvApiClose(gpio_fd);");
            }
            return true;
        }

		/// <summary>
		/// write end of ld scan file device defintiions
		/// </summary>
		/// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
		/// <param name="pre"></param>
		/// <returns></returns>
        public bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, bool pre)
        {
            // Bus end-of-scan code is written after all other groups, the same bus-last order used
            // for stop and functions.
            for (int index = 0; index < Count; index++)
            {
                // bus we do it last
                if (Keys[index] != "Bus")
                {
                    if (!Values[index].WriteLDEndLadderScan(generateTargetCode, pre))
                    {
                        return false;
                    }
                }
            }
            // bus devices last
            if (ContainsKey("Bus"))
            {
                DeviceList plchipDeviceList = this["Bus"];
                if (!plchipDeviceList.WriteLDEndLadderScan(generateTargetCode, pre))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// read all inputs for plchipDevices
        /// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        public bool ReadAllInputs(GenerateCCode generateTargetCode)
        {
            // bus devices we don't do it up front
            for (int index = 0; index < Count; index++)
            {
                // Only the "Device" group gets per-scan input reads; j is both the loop position
                // and the device's fdDevices slot.
                if (Keys[index] == "Device")
                {
                    DeviceList plchipDeviceList = this["Device"];
                    for (int j = 0; j < plchipDeviceList.Values.Count; j++)
                    {
                        if (!plchipDeviceList.Values[j].ReadAllInputs(generateTargetCode, this, j))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// write all outputs for plchipDevices
        /// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        /// <returns>true for success</returns>
        public bool WriteAllOutputs(GenerateCCode generateTargetCode)
        {
            // Same rule as inputs: only the "Device" group writes outputs, with j used as its
            // fdDevices slot.
            for (int index = 0; index < Count; index++)
            {
                // bus devices we don't do it up front
                if (Keys[index] == "Device")
                {
                    DeviceList plchipDeviceList = this["Device"];
                    for (int j = 0; j < plchipDeviceList.Values.Count; j++)
                    {
                        if (!plchipDeviceList.Values[j].WriteAllOutputs(generateTargetCode, this, j))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// write function definitions for device
        /// </summary>
        /// <param name="generateTargetCode">reference to the generate code manager, allows writing and error display</param>
        public bool WriteFunctions(GenerateCCode generateTargetCode)
        {
            for (int index = 0; index < Count; index++)
            {
                // bus we do it last
                if (Keys[index] != "Bus")
                {
                    if (!Values[index].WriteFunctions(generateTargetCode))
                    {
                        return false;
                    }
                }
            }
            // bus devices last
            if (ContainsKey("Bus"))
            {
                DeviceList plchipDeviceList = this["Bus"];
                if (!plchipDeviceList.WriteFunctions(generateTargetCode))
                {
                    return false;
                }
            }
            return true;
        }

        private static System.Reflection.MethodInfo GetMethod(PlchipDevice plchipDevice, string methodName)
        {
            // The handler type is looked up by name as a class in this namespace inside the
            // running assembly; if ClassName names no such type, null is returned and the caller
            // treats the device as needing no handler.
            string plChipDeviceName = typeof(DeviceTypeList).Namespace + "." + plchipDevice.ClassName;
            Type devDllType;
            if ((devDllType = System.Reflection.Assembly.GetExecutingAssembly().GetType(plChipDeviceName)) == null)
            {
                return null;
            }

            // Static methods are searched, public and non-public; a missing method gives null
            // rather than an exception.
            return devDllType.GetMethod(methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
        }

		/// <summary>
		/// display properties form
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipConfig">target configuration</param>
		/// <param name="plchipDevice">plchipDevice</param>
		/// <returns></returns>
        internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice)
        {
            try
            {
                Telvotec.EZLadder.Framework.Targets.DeviceSettings devSets = targetFunctionInfo.DeviceSettings;
                System.Reflection.MethodInfo methodInfo = GetMethod(plchipDevice, "DisplayProperties");
                if (methodInfo == null)
                {
                    // A device type with no DisplayProperties method counts as accepted, so the
                    // dialog step is skipped without an error.
                    return true;
                }

                DeviceSetting deviceOptions;
                if (!devSets.ContainsKey(plchipDevice.Name))
                {
                    // The settings entry is created before the dialog opens so the handler always
                    // gets a non-null DeviceSetting to fill.
                    deviceOptions = devSets.AddProperties(plchipDevice.Name);
                }
                else
                {
                    deviceOptions = devSets[plchipDevice.Name];
                }

				// get properties for device
				_PlchipConfig plchipCfg = Telvotec.Util.CloneCopy.Clone<_PlchipConfig>(plchipConfig);

				object ret = methodInfo.Invoke(null, System.Reflection.BindingFlags.Static, null,
					new object[] { targetFunctionInfo, plchipCfg, deviceOptions, plchipDevice }, null);
	            bool retVal = false;
				// A handler that returns a non-bool value counts as false, so its changes are not
				// kept.
				if(ret.GetType() == typeof(bool))
					retVal = (bool)ret;
				if(retVal)
				{
					Telvotec.Util.CloneCopy.CopyTo<_PlchipConfig>(plchipCfg, plchipConfig);

					devSets[plchipDevice.Name] = deviceOptions; ;
				}
				return retVal;
			}
			catch (Exception)
			{
			}
            // Any exception from the handler or from reflection ends up here and is reported as
            // false, with no message.
            return false;

        }
        /// <summary>
        /// remove a plchipDevice, checkOkDeleteOnly is needed for run time
        /// </summary>
        /// <param name="targetFunctionInfo"></param>
        /// <param name="plchipDevice">plchipDevice type</param>
        /// <param name="checkOkDeleteOnly"></param>
        /// <returns></returns>
        internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            System.Reflection.MethodInfo methodInfo = GetMethod(plchipDevice, "RemoveDevice");
            if (methodInfo != null)
            {
                Telvotec.EZLadder.Framework.Targets.DeviceSettings devSets = targetFunctionInfo.DeviceSettings;
                DeviceSetting opt = null;
                // Settings are looked up under the device name first, then under its bus class
                // name; opt stays null when neither exists.
                if (devSets.ContainsKey(plchipDevice.Name))
                {
                    opt = devSets[plchipDevice.Name];
                }
                else if ((plchipDevice.ClassBus != null) && devSets.ContainsKey(plchipDevice.ClassBus))
                {
                    opt = devSets[plchipDevice.ClassBus];
                }
                object ret = methodInfo.Invoke(null, System.Reflection.BindingFlags.Static, null,
                    new object[] { targetFunctionInfo, plchipConfig, opt, plchipDevice, checkOkDeleteOnly }, null);
                bool retVal = false;
                if (ret.GetType() == typeof(bool))
                    retVal = (bool)ret;
                if (!retVal)
                {
                    return false;
                }
            }
            // With checkOkDeleteOnly set, the handler is only asked whether deletion is allowed
            // and the stored settings are kept.
            if (!checkOkDeleteOnly && (targetFunctionInfo != null))
            {
                targetFunctionInfo.DeviceSettings.DeleteProperties(plchipDevice.Name);
            }
            return true;
        }
        /// <summary>
        /// create device specific device options
        /// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipConfig"></param>
		/// <param name="plchipDevice"></param>
        /// <param name="xmlDev"></param>
        /// <returns></returns>
        internal static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, XElement xmlDev)
        {
            // The supported-device option dictionary for this device name is fetched here and
            // passed through to the full overload.
            return PlchipTargetLoadDeviceSettings(targetFunctionInfo, plchipConfig, plchipDevice, xmlDev, targetFunctionInfo.BaseTarget.TargetSupportedDevices.GetDictionary(plchipDevice.Name));
        }
        /// <summary>
        /// create device specific device options
        /// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipConfig"></param>
        /// <param name="plchipDevice"></param>
        /// <param name="xmlDev"></param>
        /// <param name="dictOpt"></param>
        /// <returns></returns>
        internal static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, 
            XElement xmlDev, Dictionary<string,string> dictOpt)
        {
            try
            {
                Telvotec.EZLadder.Framework.Targets.DeviceSettings devSets = targetFunctionInfo.DeviceSettings;
                System.Reflection.MethodInfo methodInfo = GetMethod(plchipDevice, "PlchipTargetLoadDeviceSettings");
                if (methodInfo == null)
                {
                    return true;
                }

                DeviceSetting deviceOptions;
                if (!devSets.ContainsKey(plchipDevice.Name))
                {
                    deviceOptions = devSets.AddProperties(plchipDevice.Name);
                }
                else
                {
                    deviceOptions = devSets[plchipDevice.Name];
                }
                // Unlike DisplayProperties, this call edits the live plchipConfig directly with no
                // copy, so a handler that fails partway can leave partial changes.
                object ret = methodInfo.Invoke(null, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null,
                    new object[] { targetFunctionInfo, plchipConfig, deviceOptions, plchipDevice, xmlDev, dictOpt }, null);
                bool retVal = false;
                if (ret.GetType() == typeof(bool))
                    retVal = (bool)ret;
                if (retVal)
                {
                    // The settings are stored back only on success; an entry created above stays
                    // in devSets even when loading fails.
                    devSets[plchipDevice.Name] = deviceOptions; ;
                }
                return retVal;
            }
            catch (Exception)
            {
            }
            return false;
      }
    }
}

/*
 * Base class for hardware devices that write C code into a generated PLC program. Each Device
 * wraps a PlchipDevice and writes global #defines and start-up driver open calls; virtual hooks
 * for stop, scan, I/O and function code write nothing here and return true. WriteLdMainStartInit
 * also sets busDevice from the "Bus" setting, so it must run before GetBusDeviceIndex, which
 * dereferences busDevice. Static helpers read, write and delete DeviceSetting entries keyed as
 * "<deviceName>_<name>".
 */
using Telvotec.Collections;
using Telvotec.EZLadder.Framework.Targets;
using LDVerify.Compile;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public abstract class Device
    {
        internal string Name { get { return plchipDevice.Name; } }

        protected PlchipDevice plchipDevice;
        /// <summary>
        /// Set only in WriteLdMainStartInit, and only when the device has a driver, a bus class and
        /// a "Bus" setting; otherwise it stays null.
        /// </summary>
        protected Device busDevice;

        internal Device(PlchipDevice plchipDevice)
        {
            this.plchipDevice = plchipDevice;
        }
        /// <summary>
        /// Finds the bus device's position in deviceTypeList by name, so busDevice must already be
        /// set.
        /// </summary>
        internal int GetBusDeviceIndex(DeviceTypeList deviceTypeList)
        {
            return deviceTypeList.GetBusDeviceIndex(busDevice.plchipDevice.Name);
        }

        /// <summary>
        /// index is the slot in the generated fdDevices array, and only devices whose ClassType is
        /// "Device" get a define: name X with index 3 gives "#define FD_X \t fdDevices[3]".
        /// </summary>
        internal virtual bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // create the device pointer
            if (plchipDevice.ClassType == "Device")
                generateTargetCode.Write(String.Format("#define FD_{0} \t fdDevices[{1}]", plchipDevice.Name, index));

            return true;
        }
        internal virtual bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // add the device initialization code
            if (!String.IsNullOrEmpty(plchipDevice.ClassDriver))
            {
                // The generated call stores the opened driver handle in fdDevices slot index, the
                // same slot an FD_ define for this device names.
                generateTargetCode.Write(String.Format("fdDevices[{0}] = DrvApiOpen(\"{1}\", 0);", index, plchipDevice.ClassDriver));

                if (!String.IsNullOrEmpty(plchipDevice.ClassBus))
                {
                    // The device's own settings are looked up by its name, and the bus is resolved
                    // only when they contain a "Bus" key.
                    DeviceSettings deviceSettings = generateTargetCode.DeviceSettings as DeviceSettings;
                    DeviceSetting deviceSetting = deviceSettings.GetProperties(plchipDevice.Name) as DeviceSetting;
                    if (deviceSetting != null)
                        if (deviceSetting.ContainsKey("Bus"))
                            busDevice = deviceTypeList.GetBusDevice(deviceSetting["Bus"]);
                }
            }
            return true;
        }
        /// <summary>
        /// These hooks write no code and return true; subclasses override the phases they need.
        /// </summary>
        internal virtual bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            return true;
        }
        internal virtual bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {
            return true;
        }
        public virtual bool ReadAllInputs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            return true;
        }
        public virtual bool WriteAllOutputs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            return true;
        }
        internal virtual bool WriteFunctions(GenerateCCode generateTargetCode, int index)
        {
            return true;
        }

        #region .NET Device Settings Utilities
        /// <summary>
        /// A null value removes the key instead of storing null; either way the result is true.
        /// </summary>
        internal static bool SetSetting(DeviceSetting deviceProperties, string name, string value)
        {
            if (value == null)
            {
                if (deviceProperties.ContainsKey(name))
                    deviceProperties.Remove(name);
                return true;
            }

            deviceProperties[name] = value;
            return true;
        }
        /// <summary>
        /// The device name and an underscore are prefixed, so device "A" with name "Baud" uses key
        /// "A_Baud".
        /// </summary>
        internal static bool SetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string name, string value)
        {
            return Device.SetSetting(deviceProperties, String.Format("{0}_{1}", plchipDevice.Name, name), value);
        }
        /// <summary>
        /// prefix is joined to name directly, with no separator.
        /// </summary>
        internal static bool SetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string prefix, string name, string value)
        {
            return Device.SetSetting(deviceProperties, plchipDevice, prefix + name, value);
        }
        /// <summary>
        /// When the key is absent, value is null and the result is false.
        /// </summary>
        internal static bool GetSetting(DeviceSetting deviceProperties, string name, out string value)
        {
            value = null;
            if (deviceProperties.ContainsKey(name))
            {
                value = deviceProperties[name];
                return true;
            }
            return false;
        }
        internal static bool GetSetting(DeviceSetting deviceProperties, string plchipDeviceName, string name, out string value)
        {
            return Device.GetSetting(deviceProperties, String.Format("{0}_{1}", plchipDeviceName, name), out value);
        }
        internal static bool GetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string name, out string value)
        {
            return Device.GetSetting(deviceProperties, plchipDevice.Name, name, out value);
        }

        internal static bool GetSetting(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string prefix, string name, out string value)
        {
            return Device.GetSetting(deviceProperties, plchipDevice.Name, prefix + name, out value);
        }

        internal static void DeleteSettings(DeviceSetting deviceProperties, PlchipDevice plchipDevice)
        {
            // Matching keys are copied to a list first, because removing entries while enumerating
            // Keys would throw. Any key starting with the name and an underscore matches, so
            // device "A" also removes keys beginning "A_B_".
            List<string> properties = (from d in deviceProperties.Keys where d.StartsWith(plchipDevice.Name + "_") select d).ToList();

            foreach (string prop in properties)
                deviceProperties.Remove(prop);
        }
        internal static void DeleteSettings(DeviceSetting deviceProperties, PlchipDevice plchipDevice, string prefix)
        {
            // Removes only keys beginning with "<deviceName>_<prefix>".
            List<string> properties = (from d in deviceProperties.Keys where d.StartsWith(plchipDevice.Name + "_" + prefix) select d).ToList();

            foreach (string prop in properties)
                deviceProperties.Remove(prop);
        }
        #endregion
    }
}

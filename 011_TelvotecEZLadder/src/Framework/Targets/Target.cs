using System;
using System.Collections.Generic;

namespace Telvotec.EZLadder.Framework.Targets
{
    /// <summary>
    /// Identifies a target kind; plug-ins cast their numeric ids to it.
    /// </summary>
    public enum enumTargetId : uint
    {
        None = 0,
    }

    /// <summary>
    /// The I/O kinds a licence may allow on a target.
    /// </summary>
    [Flags]
    public enum enumLicenseOptions : int
    {
        None = 0,
        LicenseDigitalInputs = 0x01,
        LicenseDigitalOutputs = 0x02,
        LicenseAnalogInputs = 0x04,
        LicenseAnalogOutputs = 0x08,
    }

    /// <summary>
    /// A target a plug-in supports: its name, id, byte order and part numbers, the types that
    /// hold its function information and its code generator, and the devices and GPIO it offers.
    /// </summary>
    public abstract class Target
    {
        protected Target(string name, string description, enumTargetId id, bool bigEndian, string[] partNumbers)
        {
            Name = name;
            Description = description;
            Id = id;
            BigEndian = bigEndian;
            PartNumbers = partNumbers;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public enumTargetId Id { get; private set; }
        public bool BigEndian { get; private set; }
        public string[] PartNumbers { get; private set; }

        public TargetSupportedGPIOList GPIO { get; set; }
        public TargetSupportedDevices TargetSupportedDevices { get; set; }

        public abstract Version MinTgtVer { get; }
        public abstract Type TargetType { get; }
        public abstract Type GenerateTargetCodeType { get; }
        public virtual enumLicenseOptions LicenseOptions { get { return enumLicenseOptions.None; } }
        public virtual string TargetDigitialInputs { get { return null; } }
        public virtual string TargetDigitialOutputs { get { return null; } }
        public virtual string TargetAnalogInputs { get { return null; } }
        public virtual string TargetAnalogOutputs { get { return null; } }

        /// <summary>
        /// Fills TargetSupportedDevices; the base has nothing to load.
        /// </summary>
        public virtual bool LoadTargetSupportedDevices(params object[] args)
        {
            return false;
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// Shows the devices the connected target reports; the base has none to show.
        /// </summary>
        public virtual void DisplayDevicePropertiesDialog(Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket ezPacket)
        {
        }

        /// <summary>
        /// The settings of a supported device, or null when the target does not list it.
        /// </summary>
        public virtual Dictionary<string, string> GetTargetSupportedDeviceSettings(string deviceName)
        {
            return TargetSupportedDevices == null ? null : TargetSupportedDevices.GetDictionary(deviceName);
        }

        /// <summary>
        /// One setting of a supported device, or null when the device or setting is missing.
        /// </summary>
        public string GetTargetSupportedDeviceSetting(string deviceName, string settingName)
        {
            var settings = GetTargetSupportedDeviceSettings(deviceName);
            string value;
            return (settings != null && settings.TryGetValue(settingName, out value)) ? value : null;
        }

        /// <summary>
        /// Two targets are the same when their ids and names match.
        /// </summary>
        public static bool Compare(Target a, Target b)
        {
            if (a == null || b == null) return ReferenceEquals(a, b);
            return a.Id == b.Id && a.Name == b.Name;
        }
    }

    /// <summary>
    /// What the program knows of the chosen target for the open project.
    /// </summary>
    public interface ITargetFunctionInfo
    {
        Target BaseTarget { get; }
        DeviceSettings DeviceSettings { get; }
    }

    /// <summary>
    /// The settings of one device of the project, by name.
    /// </summary>
    public class DeviceSetting : Dictionary<string, string>
    {
        /// <summary>
        /// A setting's value; null when the device has no such setting yet.
        /// </summary>
        public new string this[string key]
        {
            get { string value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }

        /// <summary>
        /// The comma separated values of a setting; null when the setting is absent.
        /// </summary>
        public string[] SplitSetting(string key)
        {
            string value;
            if (!TryGetValue(key, out value) || value == null) return null;
            return value.Split(',');
        }
    }

    /// <summary>
    /// The device settings of a project, by device name.
    /// </summary>
    public class DeviceSettings : SortedList<string, DeviceSetting>
    {
        /// <summary>
        /// The settings of a device, or null when it has none.
        /// </summary>
        public DeviceSetting GetProperties(string name)
        {
            DeviceSetting setting;
            return TryGetValue(name, out setting) ? setting : null;
        }

        /// <summary>
        /// The settings of a device, created empty when it has none.
        /// </summary>
        public DeviceSetting AddProperties(string name)
        {
            DeviceSetting setting = GetProperties(name);
            if (setting == null) Add(name, setting = new DeviceSetting());
            return setting;
        }

        public void DeleteProperties(string name)
        {
            Remove(name);
        }
    }
}

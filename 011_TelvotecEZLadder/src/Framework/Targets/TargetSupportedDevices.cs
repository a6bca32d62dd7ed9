using System.Collections.Generic;
using System.Linq;

namespace Telvotec.EZLadder.Framework.Targets
{
    /// <summary>
    /// The dictionary contains the following key value pairs
    /// {"Description", string}
    /// {"Cmn_Name", string}
    /// {"Nvm_Name", string}
    /// {"Portable", bool}
    /// {"PartNumbers", string}-comma divied list of part numbers
    /// </summary>
    public class TargetSupportedDevices : SortedList<string, Dictionary<string, string>>
    {
        /// <summary>
        /// A null part number accepts any listed device, as does a device without a "PartNumbers"
        /// entry.
        /// </summary>
        public bool IsSupported(string deviceName, string partNumber)
        {
            if (!ContainsKey(deviceName))
                return false;

            if (partNumber == null)
                return true;

            if (this[deviceName] == null || !this[deviceName].ContainsKey("PartNumbers")) //device is a generic device type and should be selectable just by the deviceName
                return true;
            
            // Matching is exact and case-sensitive with no trimming, so in "A, B" the entry " B"
            // does not match "B"; a part number listed twice counts as unsupported.
            return this[deviceName]["PartNumbers"].Split(',').Where((v) => v == partNumber).Count() == 1;
        }

        /// <summary>
        /// Returns null when the device, its dictionary or the key is missing.
        /// </summary>
        public string GetDictionaryValue(string deviceName, string name)
        {
            if (ContainsKey(deviceName) && this[deviceName] != null && this[deviceName].ContainsKey(name))
                return this[deviceName][name];

            return null;
        }

        /// <summary>
        /// Returns null for an unknown device or one with no dictionary.
        /// </summary>
        public Dictionary<string, string> GetDictionary(string deviceName)
        {
            if (ContainsKey(deviceName) && this[deviceName] != null)
            {
                return this[deviceName];
            }

            return null;
        }
    }
}

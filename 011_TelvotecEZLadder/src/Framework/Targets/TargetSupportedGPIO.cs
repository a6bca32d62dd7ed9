/*
 * Describes the GPIO lines a target offers. Each entry pairs a name and a GPIO number with a
 * dependent device and a variable-definition description, and entries are grouped in a sorted list
 * of named dictionaries.
 */
using System.Collections.Generic;

namespace Telvotec.EZLadder.Framework.Targets
{
    public class TargetSupportedGPIO
    {
        public readonly string Name;
        public readonly int Gpio;
        public readonly string DependantDevice;
        public readonly string VarDefDesc;

        public TargetSupportedGPIO(string name, int gpio, string dependantDev, string varDefDesc)
        {
            Name = name;
            Gpio = gpio;
            DependantDevice = dependantDev;
            VarDefDesc = varDefDesc;
        }
    }

    public class TargetSupportedGPIOList : SortedList<string, Dictionary<string, TargetSupportedGPIO>>
    { }
}

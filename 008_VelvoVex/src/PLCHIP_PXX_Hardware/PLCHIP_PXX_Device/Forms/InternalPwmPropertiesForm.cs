/*
 * Shows the two frequencies and a checked list of every PWM class device the chip supports. On OK
 * it compares the list with the channels already saved under PwmChannels and adds or deletes only
 * the differences, using the target info kept from the constructor.
 */
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Internal PWM: the frequency of each PWM unit ("Frequency" unit 1, "Frequency2" unit 0) and
    /// its channels ("PwmChannels"): a checked channel is selected with a variable of its name, an
    /// unchecked one is removed.
    /// </summary>
    internal class InternalPwmPropertiesForm : PlainDevicePropertiesForm
    {
        readonly TargetFunctionInfo targetFunctionInfo;
        readonly CheckedListBox listChannels;

        internal InternalPwmPropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            AddNumber("Frequency", "Unit 1 frequency (Hz):", 1, 1000000, 1000);
            AddNumber("Frequency2", "Unit 0 frequency (Hz):", 1, 1000000, 1000);
            listChannels = AddList("PwmChannels", "Channels:",
                plchipConfig.plchip.SupportedPlchipDevices.Values.Where(d => d.ClassType == "PWM").Select(d => d.Name), null);
        }

        protected override bool OnOk()
        {
            PlchipDevices channels = new PlchipDevices();
            channels.Parse(null, GetValue("PwmChannels"), plchipConfig.selectedPlchipDevices);
            // Example: with A saved and both A and B checked, only B is added as an output.
            // Unchecking A would delete it, and a checked channel that is already saved is left as
            // it is.
            foreach (string name in listChannels.Items.Cast<string>())
            {
                bool isChecked = listChannels.CheckedItems.Contains(name);
                if (isChecked && !channels.ContainsKey(name))
                    channels.Add(targetFunctionInfo, name, name, plchipConfig, enumVariableTypes.Output);
                else if (!isChecked && channels.ContainsKey(name))
                    channels.Delete(targetFunctionInfo, plchipConfig, name);
            }
            // No check can fail here, so OK is always accepted.
            return true;
        }
    }
}

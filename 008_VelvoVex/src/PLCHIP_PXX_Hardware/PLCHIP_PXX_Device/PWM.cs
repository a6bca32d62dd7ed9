/*
 * Generates code for the PWM device on the internal bus, shows its property form and handles its
 * removal. Startup code emits an init call, and stop/reset code emits a deinit call, for each
 * frequency setting present. Frequency maps to channel 1 and Frequency2 to channel 0. Both
 * generators run the base class first and write nothing of their own if it fails. A non-Internal
 * bus makes them return false. RemoveDevice checks or deletes the channel devices listed under the
 * PWM entry's PwmChannels setting.
 */
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using LDVerify.Compile;
using System;
using System.Drawing;
using System.Xml.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class PWM : Device
    {
        public PWM(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // PWM lines are written only if the base init succeeds; otherwise the method falls
            // through to false.
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                if (deviceSetting == null)
                {
                    generateTargetCode.WriteLogOut(String.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                    return false;
                }

                if (plchipDevice.ClassBus == "Internal")
                {
                    if (deviceSetting.ContainsKey("Frequency"))
                    {
                        // The value is written unparsed; for example, Frequency "1000" emits
                        // EZLadder_PwmInit(1, 1000);.
                        generateTargetCode.Write(String.Format("EZLadder_PwmInit(1, {0});", deviceSetting["Frequency"]));
                    }
                    if (deviceSetting.ContainsKey("Frequency2"))
                    {
                        generateTargetCode.Write(String.Format("EZLadder_PwmInit(0, {0});", deviceSetting["Frequency2"]));
                    }
                    // Returns true even when neither frequency key exists, in which case no init
                    // line is written.
                    return true;
                }
            }
            return false;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (base.WriteLDStop_ResetCode(generateTargetCode, index))
            {
                if (plchipDevice.ClassBus == "Internal")
                {
                    // Settings are looked up only on the Internal path, unlike init, which looks
                    // them up before checking the bus.
                    DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                    if (deviceSetting == null)
                    {
                        generateTargetCode.WriteLogOut(String.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                        return false;
                    }

                    // Key presence decides which channels are deinitialised, mirroring the init
                    // method, so the same settings produce matching init and deinit lines.
                    if (deviceSetting.ContainsKey("Frequency"))
                    {
                        generateTargetCode.Write("EZLadder_PwmDeInit(1);");
                    }
                    if (deviceSetting.ContainsKey("Frequency2"))
                    {
                        generateTargetCode.Write("EZLadder_PwmDeInit(0);");
                    }
                    return true;
                }
            }
            return false;
        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // A non-Internal bus returns false without showing a form.
            if (plchipDevice.ClassBus == "Internal")
            {
                Forms.InternalPwmPropertiesForm internalPwmPropertiesForm = new Forms.InternalPwmPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                if (internalPwmPropertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With checkOkDeleteOnly true, it only checks usage, warning and returning false if PWM or
        /// any channel device is in use; with false, it deletes the channel devices.
        /// </summary>
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // Check PwmChannels for InternalPwm assigned to PWM
            PlchipDevices plchipDevices = new PlchipDevices();
            // Channels come from the "PWM" entry in targetFunctionInfo, not from the deviceSetting
            // argument. If that entry or key is absent, the list stays empty.
            if (targetFunctionInfo.DeviceSettings.ContainsKey("PWM") && targetFunctionInfo.DeviceSettings["PWM"].ContainsKey("PwmChannels"))
            {
                plchipDevices.Parse(null, targetFunctionInfo.DeviceSettings["PWM"]["PwmChannels"], plchipConfig.selectedPlchipDevices);
            }

            // Deletion Checking
            if (checkOkDeleteOnly)
            {
                Point point;
                // A return of 1 is treated as in use, and point gives the location shown to the
                // user.
                if (LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131092u, "PWM", out point) == 1)
                {
                    System.Windows.Forms.MessageBox.Show(String.Format("ERROR PWM is used at: ({0}, {1})", point.X, point.Y));
                    return false;
                }

                // Check for hidden Internal Pwms being used
                foreach (PlchipDevice device in plchipDevices.Values)
                {
                    // Each parsed channel device is checked by name, so any single use blocks
                    // removal.
                    if (LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131093u, device.Name, out point) == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})", point.X, point.Y, device.Name));
                        return false;
                    }
                }

                return true;
            }

            // Delete plchipDevices
            while (plchipDevices.Count > 0)
            {
                // Always deletes Values[0] while Count is above zero, so the loop ends only as
                // each Delete shrinks this collection.
                plchipDevices.Delete(targetFunctionInfo, plchipConfig, plchipDevices.Values[0].Name);
            }
            return true;
        }
    }
}

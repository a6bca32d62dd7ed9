/*
 * Generates the C start-up and stop code for the internal PWM unit, opens its properties dialog,
 * and checks or removes its PWM channels. Both code writers look up the device's settings by name
 * and emit one call for each frequency key present: "Frequency" maps to unit argument 1 and
 * "Frequency2" to unit argument 0. Any bus other than "Internal" makes a writer return false.
 * RemoveDevice builds the channel list from the "PWM" settings and either checks that list for use
 * or deletes every entry in it.
 */
using System;
using System.Windows.Forms;

using Telvotec.Collections;
using Telvotec.LDDLL;
using LDVerify.Compile;
using Telvotec.Forms;
using Telvotec.Util;
using SampleTarget;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    namespace PLCHIP_PXX_Device
    {
        internal class PWM : Device
        {
            public PWM(PlchipDevice plchipDevice) : base(plchipDevice) { }

            /// <summary>
            /// Runs only after the base init succeeds, and returns false if the settings are
            /// missing or the bus is not "Internal". For example, settings holding only
            /// Frequency=1000 emit a single line, "EZLadder_PwmInit(1, 1000);".
            /// </summary>
            internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
            {
                if(!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index))
                    return false;

                DeviceSetting ds = ((GenerateTargetCode)generateTargetCode).DeviceSettings.GetProperties(plchipDevice.Name);
                if(ds == null)
                {
                    ((GenerateTargetCode)generateTargetCode).WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                    return false;
                }

                // A non-internal bus falls through to false without this method writing any log
                // entry.
                if(plchipDevice.ClassBus == "Internal")
                {
                    if(ds.ContainsKey("Frequency"))
                        generateTargetCode.Write(string.Format("EZLadder_PwmInit(1, {0});", ds["Frequency"]));
                    if(ds.ContainsKey("Frequency2"))
                        generateTargetCode.Write(string.Format("EZLadder_PwmInit(0, {0});", ds["Frequency2"]));
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Mirrors the init writer by emitting a DeInit call for the same keys, so each unit
            /// that was initialised is also torn down. Here the settings lookup happens inside the
            /// Internal branch, so a device on another bus returns false without any lookup.
            /// </summary>
            internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
            {
                if(!base.WriteLDStop_ResetCode(generateTargetCode, index))
                    return false;

                if(plchipDevice.ClassBus == "Internal")
                {
                    DeviceSetting ds = ((GenerateTargetCode)generateTargetCode).DeviceSettings.GetProperties(plchipDevice.Name);
                    if(ds == null)
                    {
                        ((GenerateTargetCode)generateTargetCode).WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                        return false;
                    }

                    if(ds.ContainsKey("Frequency"))
                        generateTargetCode.Write("EZLadder_PwmDeInit(1);");
                    if(ds.ContainsKey("Frequency2"))
                        generateTargetCode.Write("EZLadder_PwmDeInit(0);");

                    return true;
                }

                return false;
            }

            /// <summary>
            /// A dialog opens only for the Internal bus. True comes back only when the user closes
            /// the dialog with OK.
            /// </summary>
            internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            {
                if(plchipDevice.ClassBus == "Internal")
                {
                    Forms.InternalPwmPropertiesForm ipf = new Forms.InternalPwmPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                    if(ipf.ShowDialog() == DialogResult.OK)
                        return true;
                }
                return false;
            }

            /// <summary>
            /// With checkOkDeleteOnly set, nothing is deleted: the method reports the first use it
            /// finds and returns false. Otherwise it deletes every parsed channel. The channel list
            /// comes from the "PwmChannels" entry under "PWM", parsed against the selected devices.
            /// If that entry is missing, the list is empty, so the check covers only the PWM device
            /// itself and the delete does nothing.
            /// </summary>
            internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
            {


                System.Drawing.Point p = new System.Drawing.Point();
                PlchipDevices pcip = new PlchipDevices();
                if(targetFunctionInfo.DeviceSettings.ContainsKey("PWM"))
                    if(targetFunctionInfo.DeviceSettings["PWM"].ContainsKey("PwmChannels"))
                        pcip.Parse(null, targetFunctionInfo.DeviceSettings["PWM"]["PwmChannels"], plchipConfig.selectedPlchipDevices);




                if(checkOkDeleteOnly)
                {
                    // The PWM device is checked before its channels. A result of 1 counts as in
                    // use, and p holds the location shown to the user.
                    if(LdObjInterface.IsDeviceUsed(targetFunctionInfo, (uint)TargetTypes.PLCHIP_PXX.PWM, "PWM", ref p) == 1)
                    {
                        MessageBox.Show(String.Format("ERROR PWM is used at: ({0}, {1})",
                            p.X, p.Y));
                        return false;
                    }
                    foreach(PlchipDevice pd in pcip.Values)
                    {
                        if(LdObjInterface.IsDeviceUsed(targetFunctionInfo, (uint)TargetTypes.PLCHIP_PXX.PWM_CHANNEL, pd.Name, ref p) == 1)
                        {
                            MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})",
                            p.X, p.Y, pd.Name));
                            return false;
                        }
                    }
                }
                else
                    while(pcip.Count > 0)
                        pcip.Delete(targetFunctionInfo, plchipConfig, pcip.Values[0].Name);


                return true;
            }



        }
    }

}

/*
 * Defines the choices a timer/counter device offers, each stored as its StringValue text, together
 * with static hooks for showing properties, removing the device and finding its base clock. The
 * enums are internal because TmrCntrChannel parses the stored texts back into them and writes
 * their numbers into generated init calls. RemoveDevice works on the channels listed in the
 * "Channels" entry of the "TimerCounter" setting. It either checks that none of them is used in
 * the ladder diagram or deletes all of them.
 */
using Telvotec.Controls;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.Util;
using LDVerify.Compile;
#pragma warning disable 1591

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class TimerCounter : Device
    {
        /// <summary>
        /// TmrCntrChannel shifts these values left by 16 bits into the Timer-mode configuration
        /// word.
        /// </summary>
        internal enum TimerMode
        {
            [StringValue("Measure Frequency")]
            MeasureFrequency = 1,
            [StringValue("Measure Period")]
            MeasurePeriod = 2,
        };
        internal enum CounterEventMode
        {
            [StringValue("Rising Edge")]
            RisingEdge = 1,
            [StringValue("Falling Edge")]
            FallingEdge = 2,
            [StringValue("Both Edges")]
            BothEdges = 3,
        };
        /// <summary>
        /// These values fill the low two bits of the Counter-mode configuration word.
        /// </summary>
        internal enum CaptureMode
        {
            [StringValue("Rising Edge")]
            RisingEdge = 1,
            [StringValue("Falling Edge")]
            FallingEdge = 2,
            [StringValue("Both Edges")]
            BothEdges = 3,
        };
        /// <summary>
        /// The number is written in hex as the second argument of EZLadder_TimerCounter_Init, and
        /// the text is what the "Mode" setting holds.
        /// </summary>
        internal enum Mode
        {
            [StringValue("Free Running Timer")]
            FreeRunningTimer = 1,
            [StringValue("Counter")]
            Counter = 2,
            [StringValue("Timer")]
            Timer = 3,
        };

        public TimerCounter(PlchipDevice plchipDevice) : base(plchipDevice)
        {

        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {

            // Only devices on the "Internal" class bus get a dialog; any other bus returns false
            // without showing anything.
            if (plchipDevice.ClassBus == "Internal")
            {
                Forms.InternalTimerCounterPropertiesForm form = new Forms.InternalTimerCounterPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    return true;
            }
            return false;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // The channel list is parsed from the stored "Channels" setting; if that entry is
            // absent, d stays empty, so the check returns true and the delete loop does nothing.
            PlchipDevices d = new PlchipDevices();
            if (targetFunctionInfo.DeviceSettings.ContainsKey("TimerCounter") && targetFunctionInfo.DeviceSettings["TimerCounter"].ContainsKey("Channels"))
            {
                d.Parse(null, targetFunctionInfo.DeviceSettings["TimerCounter"]["Channels"], plchipConfig.selectedPlchipDevices);
            }
            // In check-only mode nothing is deleted; the first channel found in use is reported
            // and the method returns false.
            if (checkOkDeleteOnly)
            {
                foreach (PlchipDevice pd in d.Values)
                {
                    System.Drawing.Point pos;
                    // A return of 1 means the channel is used, and pos receives the location shown
                    // in the message.
                    if (LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131094u, pd.Name, out pos) == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("ERROR {2} is used at: ({0}, {1})", pos.X, pos.Y, pd.Name));
                        return false;
                    }
                }
                return true;
            }
            // Always deleting the first entry ends the loop only because Delete takes the named
            // entry out of d.
            while (d.Count > 0)
            {
                d.Delete(targetFunctionInfo, plchipConfig, d.Values[0].Name);
            }
            return true;
        }

        /// <summary>
        /// TimerCounter base frequency
        /// </summary>
        internal static int TmrBaseFreq(_PlchipConfig plchipConfig)
        {
            // Only this part number has a known base clock of 24 MHz; any other yields 0, which
            // Timer mode writes unchanged into its init call.
            switch (plchipConfig.plchip.Dcpn)
            {
                case "PLCHIP-P13-5122X":
                    return 24000000;
                default:
                    return 0;
            }
        }
    }
}

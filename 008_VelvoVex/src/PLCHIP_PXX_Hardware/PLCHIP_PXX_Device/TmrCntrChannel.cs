/*
 * Emits the C start-up and stop code for one timer/counter channel, and releases its pin when the
 * channel is removed. WriteLdMainStartInit reads the channel's values from the parent
 * "TimerCounter" setting and opens the driver into fdDevices[index]. It then writes one
 * EZLadder_TimerCounter_Init call, whose arguments depend on the chosen Mode.
 * WriteLDStop_ResetCode closes the same fdDevices slot.
 */
using System;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.Util;
using LDVerify.Compile;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class TmrCntrChannel : Device
    {
        public TmrCntrChannel(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {

        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // A channel with no driver name emits nothing and still counts as success.
            if (!String.IsNullOrEmpty(plchipDevice.ClassDriver))
            {
                // Channel values come from the parent's setting, and GetSetting picks out the
                // entries for this channel.
                DeviceSetting dSetting = generateTargetCode.DeviceSettings.GetProperties("TimerCounter");//parent device
                if (dSetting == null)
                {
                    generateTargetCode.WriteLogOut("ERROR finding properties for TimerCounter");
                    return false;
                }
                // The handle goes into fdDevices[index]; the init and close lines use that same
                // index.
                generateTargetCode.Write(string.Format("fdDevices[{0}] = DrvApiOpen(\"{1}\", 0);", index, plchipDevice.ClassDriver));

                string value;
                if (!GetSetting(dSetting, plchipDevice, "Mode", out value))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                    return false;
                }
                // The stored text is mapped back to its enum, e.g. "Counter" becomes Mode.Counter,
                // which is 2.
                TimerCounter.Mode tcMode = (TimerCounter.Mode)StringEnum.Parse(typeof(TimerCounter.Mode), value);
                // ltPrintScale gathers a bit-packed configuration word: pin fields first, then the
                // bits for the mode.
                int ltPrintScale = 0;
                // Free running mode keeps this fixed rate; Timer mode replaces it with the chip's
                // base clock.
                int tcFreq = 1000000;
                // Only Counter and Timer need a pin, and "Pin" must name an entry in
                // SupportedPlchipDevices.
                if (tcMode != TimerCounter.Mode.FreeRunningTimer)
                {
                    if (!GetSetting(dSetting, plchipDevice, "Pin", out value)
                        || !plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(value))
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                        return false;
                    }
                    // Shifts bind tighter than |, so each field is shifted before the OR; e.g.
                    // Pin2=1, Pin3=2, Pin4=3 gives 0x10|0x100|0x3000 = 0x3110. Only the first pin
                    // entry is read.
                    ltPrintScale |= plchipConfig.plchip.SupportedPlchipDevices[value].plchipPins.Values[0].Pin2 << 4
                        | plchipConfig.plchip.SupportedPlchipDevices[value].plchipPins.Values[0].Pin3 << 7
                        | plchipConfig.plchip.SupportedPlchipDevices[value].plchipPins.Values[0].Pin4 << 12;
                }
                switch (tcMode)
                {
                    case TimerCounter.Mode.FreeRunningTimer:
                        // Free running mode passes no configuration word.
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},{2});", index, (int)tcMode, tcFreq));
                        break;
                    case TimerCounter.Mode.Timer:
                        tcFreq = TimerCounter.TmrBaseFreq(plchipConfig);
                        if (!GetSetting(dSetting, plchipDevice, "TimerMode", out value))
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                            return false;
                        }
                        // The timer mode goes into bits 16 and up, and bit 0 is always set; e.g.
                        // MeasurePeriod (2) with pin bits 0x3110 gives 0x23111.
                        ltPrintScale |= ((int)StringEnum.Parse(typeof(TimerCounter.TimerMode), value)<<16) | 0x01;  //timer input synch           
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},{2},0x{3:X});", index, (int)tcMode, tcFreq, ltPrintScale));
                        break;
                    case TimerCounter.Mode.Counter:
                        if (!GetSetting(dSetting, plchipDevice, "CaptureMode", out value))
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                            return false;
                        }
                        // The capture mode fills the low bits; e.g. BothEdges (3) with 0x3110
                        // gives 0x3113. The Counter call takes no frequency argument.
                        ltPrintScale |= ((int)StringEnum.Parse(typeof(TimerCounter.CaptureMode), value));           
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},0x{2:X});", index, (int)tcMode, ltPrintScale));
                        break;

                }
            }
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            // Closes the handle that the start-up code opened at the same index.
            generateTargetCode.Write(string.Format("DrvApiClose(fdDevices[{0}]);", index));
            return true;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // A check-only call returns true at once; the channel has nothing to check.
            if (!checkOkDeleteOnly)
            {
                if (deviceSetting == null)
                    return false;
                string value;
                // With no "Pin" setting there is nothing to release, and removal still succeeds.
                if (GetSetting(deviceSetting, plchipDevice, "Pin", out value))
                {
                    if (!plchipConfig.RemoveSelectedDevice(targetFunctionInfo, value))
                        return false;
                }
            }
            return true;
        }
    }
}

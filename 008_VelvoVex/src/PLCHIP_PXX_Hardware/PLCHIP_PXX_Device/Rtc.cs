/*
 * Emits real-time clock startup code for a device on the internal bus and accepts property
 * requests without showing a form. Startup writes DrvApi_RtcInit, then EZLadder_InitRtcFd, both on
 * the same fdDevices handle selected by index. A non-Internal bus logs an error and returns false.
 * If the base init fails, it returns false without logging.
 */
using System;
using System.Drawing.Design;
using LDVerify;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class Rtc : Device
    {
        public Rtc(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                if (plchipDevice.ClassBus == "Internal")
                {
                    // For example, index 2 emits DrvApi_RtcInit(fdDevices[2],-1,0,0); followed by
                    // EZLadder_InitRtcFd(fdDevices[2]);.
                    generateTargetCode.Write(String.Format("DrvApi_RtcInit(fdDevices[{0}],-1,0,0);", index));
                    generateTargetCode.Write(String.Format("EZLadder_InitRtcFd(fdDevices[{0}]);", index));
                    return true;
                }
                generateTargetCode.WriteLogOut(String.Format("ERROR Unknown Bus for {0}", plchipDevice.Name));
            }
            return false;
        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // No dialog exists; true only signals that an Internal device's properties are
            // accepted.
            if (plchipDevice.ClassBus == "Internal")
            {
                return true;
            }
            return false;
        }
    }
}

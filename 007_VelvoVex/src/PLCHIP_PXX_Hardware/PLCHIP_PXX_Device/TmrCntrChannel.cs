/*
 * Emits the C lines that open, set up and close a timer/counter device in the generated target
 * code. At start-up, if the device has a class driver, it fetches the "TimerCounter" settings and
 * writes a DrvApiOpen into fdDevices[index]. It then reads the device's Mode and writes an
 * EZLadder_TimerCounter_Init call whose arguments depend on that mode. At stop it writes
 * DrvApiClose for the same slot, so the index links the handle opened at start to the one closed.
 * Failures are reported through WriteLogOut and a false return.
 */
using LDVerify.Compile;
using Telvotec.LDDLL;
using System.Windows.Forms;
using Telvotec.Collections;
using System.Text.RegularExpressions;
using System.Drawing.Design;
using Telvotec.Util;
using LdHelper.Windows;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    internal class TmrCntrChannel : Device
    {
        public TmrCntrChannel(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }

        #region API_FUNCTION
                    
        #region VERIFY
        #endregion

        #region DRIVER
        #endregion

        #region COMPILE

        /// <summary>
        /// Returns true without writing anything when ClassDriver is null or empty, and returns
        /// false when a required setting cannot be found.
        /// </summary>
        internal override bool  WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList,int index)
        {
            if (!string.IsNullOrEmpty(plchipDevice.ClassDriver))
            {
                int captureMode;
                string property;
                // Settings come from the fixed "TimerCounter" entry, not one keyed by device name;
                // GetSetting then picks this device's values out of it.
                DeviceSetting subProperties = generateTargetCode.DeviceSettings.GetProperties("TimerCounter");
                if (subProperties == null)
                {
                    generateTargetCode.WriteLogOut("ERROR finding properties for TimerCounter");
                    return false;
                }
                
                // The open call is written before Mode is looked up, so a missing Mode returns
                // false with the DrvApiOpen line already in the output.
                generateTargetCode.Write(string.Format("fdDevices[{0}] = DrvApiOpen(\"{1}\", 0);", index, plchipDevice.ClassDriver));

                // find mode
                if (!GetSetting(subProperties, plchipDevice, "Mode", out property))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                    return false;
                }

                // The enum's integer value is printed in hex as the second Init argument.
                TimerCounter.Mode mode = (TimerCounter.Mode)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.Mode), property);
                int intTimeOut = 1000000; // 1 second
                switch (mode)
                {
                    // Delay passes the default timeout as a decimal third argument and no packed
                    // mode word.
                    case TimerCounter.Mode.Delay:
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},{2});", index, (int)mode, intTimeOut));
                        break;

                    // create the capture mode setting
                    // bits 0-3 are capture mode, and bits 4-7 are the pin number.
                    case TimerCounter.Mode.Capture:
                        if (!GetSetting(subProperties, plchipDevice, "CaptureMode", out property))
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                            return false;
                        }
                        captureMode = (int)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.CaptureMode), property);
                        // get the pin
                        if (GetSetting(subProperties, plchipDevice, "Pin", out property))
                        {
                            // Uses the last character of the pin name as a digit; a pin ending in
                            // '3' adds 3 << 4 = 0x30. If Pin is absent, bits 4-7 stay zero.
                            captureMode |= ((int)(property[property.Length - 1] - '0')) << 4;
                        }
                        // The capture call has no timeout argument, only the mode and the packed
                        // word.
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},0x{2:X});", index, (int)mode, captureMode));
                        break;

                    // create the timer mode setting.
                    // bits 8-11 are timer mode, and bits 4-7 are the pin number.
                    case TimerCounter.Mode.Timer:
                        intTimeOut = 18000000; // 18 seconds
                        if (!GetSetting(subProperties, plchipDevice, "TimerMode", out property))
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR finding properties for {0}", plchipDevice.Name));
                            return false;
                        }
                        // Setting bit 0 marks the word for timer use; a TimerMode of 2 with a pin
                        // ending in '5' gives 0x200 | 1 | 0x50 = 0x251.
                        captureMode = ((int)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.TimerMode), property)) << 8;
                        captureMode |= 1;
                        // get the pin
                        if (GetSetting(subProperties, plchipDevice, "Pin", out property))
                        {
                            captureMode |= ((int)(property[property.Length - 1] - '0')) << 4;
                        }
                        // Unlike capture, this call carries the timeout as a decimal third
                        // argument before the packed word.
                        generateTargetCode.Write(string.Format("EZLadder_TimerCounter_Init(fdDevices[{0}],0x{1:X},{2},0x{3:X});", index, (int)mode, intTimeOut, captureMode));
                        break;
                }

            }
            // A Mode value not matched by any case writes no Init call and still returns true.
            return true;
        }

        /// <summary>
        /// Writes the close unconditionally, even for a device whose empty ClassDriver meant no
        /// open was written.
        /// </summary>
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            generateTargetCode.Write(string.Format("DrvApiClose(fdDevices[{0}]);", index));
            return true;
        }
        #endregion

        #region CONVERT_HEX_FILE
        #endregion

        #endregion
    }

}

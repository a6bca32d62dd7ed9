/*
 * Handles one UART bus: its properties dialog with a read-only lock, the generated C for its
 * optional software buffers and driver init, and the bookkeeping for its RTS GPIO pin and
 * companion "<name>_FlowControl" device. Settings are strings in a DeviceSetting keyed by the
 * device name, and flags are compared with "True" ignoring case. WriteGlobalVarDefs declares the
 * buffers and stUartInfo_<name>, and the EZ_UartInit line from WriteLdMainStartInit later refers
 * to them when StBuffersEnabled is on. Turning flow control on adds the companion device as an
 * Output, and turning it off or removing the UART takes the companion away. SetPropertyReadOnly
 * lets another device lock this UART's settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Telvotec.Controls;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.Util;
using LDVerify.Compile;
using System.Xml.Linq;
#pragma warning disable 1591

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class Uart : Bus
    {
        internal enum StopBits
        {
            Bits_1 = 1,
            Bits_2 = 2,
        };
        /// <summary>
        /// Enum.Parse reads the stored name, e.g. "Odd", and the number becomes the third init
        /// argument.
        /// </summary>
        internal enum Parity
        {
            None = 0,
            Odd = 1,
            Even = 2,
        };
        internal enum BaudRate
        {
            Baud_4800 = 4800,
            Baud_9600 = 9600,
            Baud_19200 = 19200,
            Baud_38400 = 38400,
            Baud_57600 = 57600,
            Baud_115200 = 115200,
        };
        internal enum DataBits
        {
            Bits_5 = 5,
            Bits_6 = 6,
            Bits_7 = 7,
            Bits_8 = 8,
        };
        /// <summary>
        /// The flags are ORed into the hex mode word; e.g. RS-485 with hardware flow control gives
        /// 0x0001|0x0010|0x0200 = 0x0211.
        /// </summary>
        [Flags]
        internal enum UartMode
        {
            TransferPio = 0,
            TransferInt = 0x0001,
            HwFlowCtrl = 0x0010,
            Ascii = 0x0020,

            [StringValue("RS-232")]
            RS_232 = 0x0100,
            [StringValue("RS-485")]
            RS_485 = 0x0200,
            [StringValue("RS-422")]
            RS_422 = 0x0400,
        };

        public Uart(PlchipDevice plchipDevice) : base(plchipDevice)
        {

        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // A locked device shows a message and returns true, as if accepted, without opening
            // the form.
            if (deviceSetting.ContainsKey("ReadOnlyProperties"))
            {
                if (deviceSetting["ReadOnlyProperties"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    if(deviceSetting.ContainsKey("ReadOnlyPropertiesOwner"))
                        ErrorMessageBox.ShowDialog(string.Format("Device in use by {0}. Can not change settings.", deviceSetting["ReadOnlyPropertiesOwner"]));
                     else ErrorMessageBox.ShowDialog(string.Format("Device in use. Can not change settings."));
                   return true;
                }
            }
            Forms.UartPropertiesForm form = new Forms.UartPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
            if (form.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // The base definitions come first, and a base failure stops this method.
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
                return false;

            DeviceSetting dSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (dSetting != null)
            {
                if (dSetting.ContainsKey("StBuffersEnabled"))
                {
                    if (dSetting["StBuffersEnabled"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        // Once buffers are enabled, both sizes are required.
                        if ((!dSetting.ContainsKey("StRxBufSize")) || (!dSetting.ContainsKey("StTxBufSize")))
                        {
                            generateTargetCode.WriteLogOut(string.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
                            return false;
                        }
                        int rxBufSize;
                        int txBufSize;
                        // A size that does not parse is left at 0 and written unchanged.
                        Int32.TryParse(dSetting["StRxBufSize"], out rxBufSize);
                        Int32.TryParse(dSetting["StTxBufSize"], out txBufSize);
                        generateTargetCode.Write(string.Format("uint8_t {0}_RxBuf[{1}];", plchipDevice.Name, rxBufSize));
                        generateTargetCode.Write(string.Format("uint8_t {0}_TxBuf[{1}];", plchipDevice.Name, txBufSize));
                        // Doubled braces put literal braces into the output. Substring(4) drops
                        // the first four characters of the name and throws if the name is shorter
                        // than four characters. The receive buffer is passed as (buffer, size) and
                        // the transmit buffer as (size, buffer).
                        generateTargetCode.Write(string.Format("stSTUartInfo stUartInfo_{0} = {{{1}, -1, Fifo<uint8_t>({0}_RxBuf, {2}), STArray<uint8_t>({3}, {0}_TxBuf)}};",
                            plchipDevice.Name, plchipDevice.Name.Substring(4), rxBufSize, txBufSize));

                    }
                }
            }
            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Nothing UART-specific is emitted unless the base init succeeds.
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            {
                DeviceSetting dSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);

                if (dSetting != null)
                {
                    // A locked UART skips its own init and still returns true.
                    if (dSetting.ContainsKey("ReadOnlyProperties"))
                    {
                        if (dSetting["ReadOnlyProperties"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
                // All five settings must exist before any line is written.
                if ((dSetting == null) || (!dSetting.ContainsKey("Parity")) || (!dSetting.ContainsKey("CommMode"))
                    || (!dSetting.ContainsKey("BaudRate")) || (!dSetting.ContainsKey("DataBits")) || (!dSetting.ContainsKey("StopBits")))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                    return false;
                }
                UInt32 ltPrintScaleEncoderInitAsync = 0;
                // Enum.Parse throws if the stored value names no Parity member.
                Parity uartParity = (Parity)Enum.Parse(typeof(Parity), dSetting["Parity"]);
                // Interrupt transfer is always set, and CommMode holds the StringValue text, e.g.
                // "RS-485", which maps to its interface flag.
                UartMode uartMode = UartMode.TransferInt | (UartMode)StringEnum.Parse(typeof(UartMode), dSetting["CommMode"]);
                if (dSetting.ContainsKey("CtsRtsHdwFlwCtrEnabled"))
                {
                    if(dSetting["CtsRtsHdwFlwCtrEnabled"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                        uartMode |= UartMode.HwFlowCtrl;
                }
                // Modes other than RS-232 need RtsGpioPin to name a selected device. Its first pin
                // gives Pin2 in the low byte and Pin3 shifted by 8, e.g. Pin2=5, Pin3=1 gives
                // 0x0105. For RS-232 the word stays 0.
                if ((uartMode & UartMode.RS_232) != UartMode.RS_232)
                {
                    if ((!dSetting.ContainsKey("RtsGpioPin")) || (!deviceTypeList.plchipConfig.selectedPlchipDevices.ContainsKey(dSetting["RtsGpioPin"])))
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                        return false;
                    }
                    PlchipDevice encoderPin = deviceTypeList.plchipConfig.selectedPlchipDevices[dSetting["RtsGpioPin"]];
                    ltPrintScaleEncoderInitAsync = (UInt32)(encoderPin.plchipPins.Values[0].Pin2 | (encoderPin.plchipPins.Values[0].Pin3 << 8));
                }
                // Baud rate, data bits and stop bits are written as their raw setting strings,
                // while parity and mode are written as numbers; X4 pads the hex to four digits.
                generateTargetCode.Write(string.Format("DrvApi_UartInit(fdBusDevices[{0}],{1},{2},{3},{4},0x{5:X4},0x{6:X4});",
                    index, dSetting["BaudRate"], (UInt32)uartParity, dSetting["DataBits"], dSetting["StopBits"], (UInt32)uartMode, ltPrintScaleEncoderInitAsync));
                if (dSetting.ContainsKey("StBuffersEnabled"))
                {
                    if (dSetting["StBuffersEnabled"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        // The init refers to stUartInfo_<name>, which WriteGlobalVarDefs declares
                        // under the same StBuffersEnabled condition.
                        generateTargetCode.Write(string.Format("EZ_UartInit(fdBusDevices[{0}], &stUartInfo_{1});", index, plchipDevice.Name));          
                    }
                }
                return true;
            }
            return false;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // A check-only call has nothing to check and returns true.
            if (!checkOkDeleteOnly)
            {
                if ((deviceSetting != null) && deviceSetting.ContainsKey("RtsGpioPin"))
                {
                    // The GPIO pin is released and its key dropped, so a later load does not
                    // select it again.
                    plchipConfig.RemoveSelectedDevice(null, deviceSetting["RtsGpioPin"]);
                    deviceSetting.Remove("RtsGpioPin");
                }
                if ((deviceSetting != null) && deviceSetting.ContainsKey("CtsRtsHdwFlwCtrEnabled"))
                {
                    deviceSetting.Remove("CtsRtsHdwFlwCtrEnabled");
                    // The companion device is removed only if it is selected.
                    if(plchipConfig.IsDeviceSelected(plchipDevice.Name +"_FlowControl"))
                        plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice.Name +"_FlowControl");
                }
            }

            return true;
        }

        public static bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev, Dictionary<string, string> dictOpt)
        {
            // The listed option keys are loaded first. If flow control is then on, the companion
            // device is selected so the selection matches the settings.
            if (plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, new string[] { "Parity", "DataBits", "StopBits", "BaudRate", "CommMode", "RtsGpioPin", "StBuffersEnabled", "CtsRtsHdwFlwCtrEnabled" }))
            {
                string value;
                if ((deviceSetting != null) && (deviceSetting.TryGetValue("CtsRtsHdwFlwCtrEnabled", out value)))
                {
                    if (value.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if(!plchipConfig.IsDeviceSelected(plchipDevice.Name +"_FlowControl"))
                           plchipConfig.AddSelectedDevice(targetFunctionInfo, plchipDevice.Name+ "_FlowControl", enumVariableTypes.Output);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the selected UART buses whose chip supports a companion flow-control device, and
        /// whose companion is either already selected or uses free pins.
        /// </summary>
        public static List<string> UartFlowControlGetAvailableList(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            List<string> list = new List<string>();
            List<string> availList = new List<string>();
            plchipConfig.GetSelectedBus("Uart", list);
            foreach (var devName in list)
            {
                if (plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(devName +"_FlowControl"))
                {
                    if(plchipConfig.SelectedPlchipDevices.ContainsKey(devName +"_FlowControl"))
                        availList.Add(devName);
                    else if(!plchipConfig.IsDevicePinsUsed(plchipConfig.plchip.SupportedPlchipDevices[devName+"_FlowControl"]))
                        availList.Add(devName);
                }
            }
            return availList;
        }

        public static bool CanAddSelectedDeviceWithFlowControl(_PlchipConfig plchipConfig, string device)
        {
            // Both the device and its companion must be supported, and the device must not be in
            // InUseDevices.
            if((plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(device))&&(plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(device+"_FlowControl")))
            {
                if (!plchipConfig.InUseDevices.ContainsKey(device))
                {
                    if(plchipConfig.SelectedPlchipDevices.ContainsKey(device +"_FlowControl"))
                        return true;
                    else if(!plchipConfig.IsDevicePinsUsed(plchipConfig.plchip.SupportedPlchipDevices[device + "_FlowControl"]))
                      return true;
                }
            }
            return false;
        }

        public static bool SetPropertyReadOnly(TargetFunctionInfo targetFunctionInfo, string deviceName, string settingDeviceName, bool value)
        {
            // Passing true stores "True" and the owner's name; passing false removes both keys,
            // because remove is !value.
            _setProperty(targetFunctionInfo, deviceName, "ReadOnlyProperties", value.ToString(), !value);
            _setProperty(targetFunctionInfo, deviceName, "ReadOnlyPropertiesOwner", settingDeviceName, !value);
            return true;
        }

        public static bool SetPropertyUseFlowControl(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, string device, bool value)
        {
            // The setting is changed before the companion is checked. Enabling returns false if
            // the companion is already selected, and disabling returns false if it is not.
            if (_setProperty(targetFunctionInfo, device, "CtsRtsHdwFlwCtrEnabled", value.ToString(), (!value)))
            {
                if (value)
                {
                    if (!plchipConfig.IsDeviceSelected(device + "_FlowControl"))
                        plchipConfig.AddSelectedDevice(targetFunctionInfo, device + "_FlowControl", enumVariableTypes.Output);
                    else return false;
                }
                else
                {
                    if (plchipConfig.IsDeviceSelected(device + "_FlowControl"))
                        plchipConfig.RemoveSelectedDevice(targetFunctionInfo, device + "_FlowControl");
                    else return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A remove never creates an entry, so removing from an unknown device does nothing. Every
        /// path returns true.
        /// </summary>
        internal static bool _setProperty(TargetFunctionInfo targetFunctionInfo, string device, string propertyName, string value, bool remove)
        {
            DeviceSetting ds;
            if (!remove && !targetFunctionInfo.DeviceSettings.ContainsKey(device))
            {
                ds = new DeviceSetting();
                targetFunctionInfo.DeviceSettings.Add(device, ds);
            }
            if (targetFunctionInfo.DeviceSettings.ContainsKey(device))
            {
                ds = targetFunctionInfo.DeviceSettings[device];
                if (remove)
                    ds.Remove(propertyName);
                else ds[propertyName] = value;
            }
            return true;
        }
    }
}

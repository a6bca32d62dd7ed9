/*
 * Describes UART settings and emits the C call that initializes a UART bus in the generated code.
 * UartMode packs the transfer method, flow control, ASCII and line standard bits into one word
 * passed to the driver; the other enums give the allowed baud, data-bit, parity and stop-bit
 * values. WriteLdMainStartInit first runs the Bus start-up code, then reads this device's settings
 * by name. It builds the mode word and, for a line standard other than RS-232, a GPIO word from
 * the chosen RTS pin, and writes DrvApi_UartInit for fdBusDevices[index]. DisplayProperties shows
 * a modal properties form.
 */
using System;
using System.Text;
using LdHelper.Windows;
using LDVerify.Compile;
using Telvotec.Util;
using System.Drawing.Design;
using System.Windows.Forms;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.TypeEditors;
using Telvotec.LDDLL;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.Design;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    internal class Uart  : Bus
    {
        public Uart(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }

        #region ENUMS
        
        // Shared with the driver.
        [Flags]
        internal enum UartMode
        {
            // which transfer method, we support INT and PIO, so lets initialize it
            // to the INT always.
            TransferPio = 0,
            TransferInt = (1 << 0),
            HwFlowCtrl = (1 << 4),
            Ascii = (1 << 5),
            /// <summary>
            /// The line standards occupy bits 8-10, clear of the transfer and option bits in the
            /// low byte, so one can be OR-ed with TransferInt without overlap.
            /// </summary>
            [StringValue("RS-232")]
            RS_232 = (1 << 8),
            [StringValue("RS-485")]
            RS_485 = (1 << 9),
            [StringValue("RS-422")]
            RS_422 = (1 << 10),
        }

        /// <summary>
        /// Each member's value is the number it names, e.g. Baud_9600 is 9600.
        /// </summary>
        internal enum BaudRate
        {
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
        /// The integer value is what reaches the driver as the parity argument; the setting text is
        /// parsed by member name.
        /// </summary>
        internal enum Parity
        {
            None = 0,
            Odd = 1,
            Even = 2,
        };

        internal enum StopBits
        {
            Bits_1 = 1,
            Bits_2 = 2,
        };
        #endregion
        #region API_FUNCTION

        #region VERIFY
        #endregion

        #region DRIVER
        #endregion

        #region COMPILE

        /// <summary>
        /// Returns true only when the form closes with OK; any other result returns false.
        /// </summary>
        private static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            // just open the dialog, we don't keep the setting.
            UartPropertiesForm uartSettingPropertyDialog = new UartPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (uartSettingPropertyDialog.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }


        // DrvApi_UartInit(DRVAPI_DEVICE_HNDL hDrvApi,uint32_t uiBaudrate,uint32_t uiParity,uint32_t uiWordLenght,uint32_t uiStopBits, uint32_t uiMode, uint32_t uiGpioIoBitCtrl)
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // If the Bus start-up code fails, nothing more is written and false is returned.
            if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index))
            {
             

                // Unlike the timer/counter, settings are looked up under the device's own name.
                DeviceSetting subProperties = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
                // All five keys must exist before any parsing; RtsGpioPin is checked later, and
                // only for non-RS-232 modes.
                if (subProperties == null  || 
                    !subProperties.ContainsKey("Parity") || 
                    !subProperties.ContainsKey("CommMode") || 
                    !subProperties.ContainsKey("BaudRate") ||
                    !subProperties.ContainsKey("DataBits") || 
                    !subProperties.ContainsKey("StopBits"))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties",plchipDevice.Name));
                    return false;
                }
                
               
                // get the parity setting
                Parity parity;
                parity = (Parity)Enum.Parse(typeof(Parity), subProperties["Parity"]);
                
                // get the comm mode setting (this includes TransferMode, such as PIO or INT
                UartMode mode = UartMode.TransferInt;
                // TransferInt is always OR-ed in, so "RS-485" gives 0x200 | 0x1 = 0x201, printed
                // as 0x0201.
                mode |= (UartMode)StringEnum.Parse(typeof(UartMode), subProperties["CommMode"]);

                uint uiGpioConf = 0; // default to no GPIO config for RS-232

                // setup the additional GPIO if we need it for RS-485 or RS-422
                if ((mode & UartMode.RS_232) != UartMode.RS_232)
                {
                    if (!subProperties.ContainsKey("RtsGpioPin") ||
                        !deviceTypeList.plchipConfig.selectedPlchipDevices.ContainsKey(subProperties["RtsGpioPin"]))
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties",plchipDevice.Name));
                        return false;
                    }
                    PlchipDevice device = deviceTypeList.plchipConfig.selectedPlchipDevices[subProperties["RtsGpioPin"]]; 
                    // first byte is port, second is pin.
                    uiGpioConf = (uint)((device.plchipPins.Values[0].Pin2) | (device.plchipPins.Values[0].Pin3 << 8));
                }

                // BaudRate, DataBits and StopBits are copied as the raw setting strings, while
                // parity and mode are numbers; mode and GPIO words are printed as four-digit hex.
                generateTargetCode.Write(string.Format("DrvApi_UartInit(fdBusDevices[{0}],{1},{2},{3},{4},0x{5:X4},0x{6:X4});", index,
                                                                                                                  subProperties["BaudRate"],
                                                                                                                  (uint)parity,
                                                                                                                  subProperties["DataBits"], 
                                                                                                                  subProperties["StopBits"], 
                                                                                                                  (uint)mode,
                                                                                                                  uiGpioConf));



                return true;
            }
            return false;
        }

        #endregion

        #region CONVERT_HEX_FILE
        #endregion

        #endregion
    }

}

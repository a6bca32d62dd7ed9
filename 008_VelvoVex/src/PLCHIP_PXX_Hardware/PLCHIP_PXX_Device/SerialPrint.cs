/*
 * Generates buffered serial-print support for the UARTs named in the comma-separated "Uarts"
 * setting. WriteGlobalVarDefs must run before WriteLdMainStartInit on the same instance. It fills
 * the uarts and sizes fields, then declares the serialPrintBuffers array and one char buffer per
 * UART. Init code then points each array entry at its buffer and sets its length. RemoveDevice, in
 * delete mode, clears settings and in-use entries for the listed UARTs.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Linq;
using System.Windows.Forms;
using LDVerify;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Forms = VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class SerialPrint : Device
    {
        /// <summary>
        /// Filled only by WriteGlobalVarDefs; still null before it runs, which the init method
        /// checks.
        /// </summary>
        string[] uarts;
        string[] sizes;

        public SerialPrint(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.SerialPrintPropertiesForm propertiesForm = new Forms.SerialPrintPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (propertiesForm.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            DeviceSetting deviceSetting = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (deviceSetting == null)
            {
                generateTargetCode.WriteLogOut(String.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
                return false;
            }
            if (!deviceSetting.ContainsKey("Uarts"))
            {
                generateTargetCode.WriteLogOut(String.Format("ERROR Uarts not found for {0}, check project settings", plchipDevice.Name));
                return false;
            }
            // For example, "UART0,UART2" gives two entries and a two-element array; entries are
            // not trimmed.
            uarts = deviceSetting["Uarts"].Split(new char[] { ',' });
            sizes = new string[uarts.Length];

            // Declare array
            generateTargetCode.Write(String.Format("SerialPrintBuffer_t serialPrintBuffers[{0}];", uarts.Length));

            // Declare buffers
            for (int i = 0; i < uarts.Length; i++)
            {
                // BufferSize is looked up per UART name. A missing value logs and returns false
                // after the array and earlier buffers have already been written.
                if (!GetSetting(deviceSetting, uarts[i], "BufferSize", out sizes[i]))
                {
                    generateTargetCode.WriteLogOut(String.Format("ERROR BufferSize not found for {0}, check project settings", uarts[i]));
                    return false;
                }
                // For example, UART0 with size "256" emits char UART0_Buffer[256];.
                generateTargetCode.Write(String.Format("char {0}_Buffer[{1}];", uarts[i], sizes[i]));
            }
            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Fails if variable definitions never ran on this instance, since no buffers exist to
            // point at.
            if ((uarts == null) || (sizes == null))
            {
                generateTargetCode.WriteLogOut(String.Format("ERROR Generating init code for {0}", plchipDevice.Name));
                return false;
            }

            // Initialize array
            for (int i = 0; i < uarts.Length; i++)
            {
                // Index i follows the same order as the declarations, so entry i points at the
                // i-th UART's buffer.
                generateTargetCode.Write(String.Format("serialPrintBuffers[{0}].pBuffer = {1}_Buffer;", i, uarts[i]));
                generateTargetCode.Write(String.Format("serialPrintBuffers[{0}].bufferLen = {1};", i, sizes[i]));
            }
            return true;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // Check mode always permits removal.
            if (checkOkDeleteOnly)
            {
                return true;
            }
            if (deviceSetting != null)
            {
                if (deviceSetting.ContainsKey("Uarts"))
                {
                    // Delete Uarts
                    string uartsStr = deviceSetting["Uarts"];
                    if (!String.IsNullOrEmpty(uartsStr))
                    {
                        PlchipDevices plchipDevices = new PlchipDevices();
                        // Resolves the UART names against the selected devices. Each match has its
                        // settings deleted from this deviceSetting and its key removed from
                        // inUseDevices.
                        plchipDevices.Parse(null, uartsStr, plchipConfig.selectedPlchipDevices);
                        foreach (KeyValuePair<string, PlchipDevice> plchipDeviceKV in plchipDevices)
                        {
                            Device.DeleteSettings(deviceSetting, plchipDeviceKV.Value);
                            plchipConfig.inUseDevices.Remove(plchipDeviceKV.Key);
                        }
                    }
                }
            }
            return true;
        }
    }
}

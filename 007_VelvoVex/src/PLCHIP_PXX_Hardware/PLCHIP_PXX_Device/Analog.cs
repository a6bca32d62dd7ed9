/*
 * Emits the C code that opens, initialises and closes the internal analog device, and builds read
 * and write expressions for its AI and AO channels. WriteLdMainStartInit relies on Device's
 * version to emit the open call first, then adds an init call that carries an input bit mask.
 * Child channels are listed in the device's settings under "AnalogInputs" and "AnalogOutputs".
 * These lists are parsed into PlchipDevices both to build the mask and to delete the channels.
 */
using System;
using System.Collections.Generic;
using Telvotec.Collections;
using Telvotec.LDDLL;
using LDVerify.Compile;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	class Analog : Device
	{
		public Analog(PlchipDevice plchipDevice) : base(plchipDevice) { }

		internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// Base emits DrvApiOpen and returns false when this device has no settings. Inside the
			// branch below, where bus and driver are both set, deviceProperties is therefore
			// non-null.
			if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index))
				return false;
			DeviceSetting deviceProperties = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
			if (plchipDevice.ClassBus == "Internal" && plchipDevice.ClassDriver == "plchip_pxx_analog")
			{
				// Bits 16 and 21 are always set, so with no inputs listed the mask is 0x00210000.
				UInt32 dioInputMask = (UInt32)((1 << 16) | (1 << 21));
				if (deviceProperties.ContainsKey("AnalogInputs"))
				{
					PlchipDevices pinDevices = new PlchipDevices();
					pinDevices.Parse(null, deviceProperties["AnalogInputs"], deviceTypeList.plchipConfig.selectedPlchipDevices);
					for (int i = 0; i < pinDevices.Keys.Count; i++)
					{
						int n;
						// Drops the first two characters of each key and sets that bit. For
						// example, key "AI3" gives n = 3 and mask 0x00210008. Keys whose remainder
						// isn't an integer are skipped.
						if(int.TryParse(pinDevices.Keys[i].Substring(2), out n))
							dioInputMask |= (UInt32)(1 << n);
					}
				}
				// With index 2 and that mask the line is
				// DrvApi_io_PLCHIP_Pxx_analog_Init(fdDevices[2], 0x00210008);
				generateTargetCode.Write(String.Format("DrvApi_io_PLCHIP_Pxx_analog_Init(fdDevices[{0}], 0x{1:X8});",index, dioInputMask));
			}
			return true;
		}
		internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
		{
			generateTargetCode.Write(String.Format("DrvApiClose(fdDevices[{0}]);",index));
			return true;
		}
		internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
		{
			if (plchipDevice.ClassBus == "Internal")
			{
				InternalAnalogIoPropertiesForm propertiesForm = new InternalAnalogIoPropertiesForm(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice);
				// True only when the dialog closes with OK; Cancel or any bus other than
				// "Internal" gives false.
				if(propertiesForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					return true;
				}
			}
			return false;
		}
		internal static string GenerateCodeReadInput(TargetFunctionInfo targetFunctionInfo, DeviceTypeList deviceTypeList, PlchipDevice plchipDeviceBus, PlchipDevice plchipDevice, string varName)
		{
			if(plchipDevice.ClassBus == "Analog I/O" && plchipDevice.ClassDriver == "plchip_pxx_analog")
			{
				// The channel's index comes from its parent bus device; a parent not in the list
				// yields null, meaning no code.
				int iDevice = deviceTypeList.GetDeviceIndex(plchipDeviceBus);
				if(iDevice == -1)
					return null;
				if(plchipDevice.Name.StartsWith("AI"))
					return String.Format("DrvApi_io_PLCHIP_Pxx_analog_ReadAdc(fdDevices[{0}], {1}, &{2})", iDevice, plchipDevice.Name.Substring(2), varName);
			}
			return null;
		}
		internal static string GenerateCodeWriteOutput(TargetFunctionInfo targetFunctionInfo, DeviceTypeList deviceTypeList, PlchipDevice plchipDeviceBus, PlchipDevice plchipDevice, string varName)
		{
			if (plchipDevice.ClassBus == "Analog I/O" && plchipDevice.ClassDriver == "plchip_pxx_analog")
			{
				int iDevice = deviceTypeList.GetDeviceIndex(plchipDeviceBus);
				if (iDevice == -1)
					return null;
				if (plchipDevice.Name.StartsWith("AO"))
					return String.Format("DrvApi_io_PLCHIP_Pxx_analog_WriteDac(fdDevices[{0}], {1}, {2})", iDevice, plchipDevice.Name.Substring(2), varName);
			}
			return null;
		}
		private static bool _RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, string devices, bool checkOkDeleteOnly)
		{
			// Make sure each device is deleted.
			if (!String.IsNullOrEmpty(devices))
			{
				PlchipDevices plchipDevices = new PlchipDevices();
				plchipDevices.Parse(null, devices, plchipConfig.selectedPlchipDevices);
				// In check mode each entry is only asked whether it may be deleted, and the first
				// refusal returns false.
				if (checkOkDeleteOnly)
				{
					foreach (KeyValuePair<string, PlchipDevice> entry in plchipDevices)
					{
						if (!plchipDevices.Delete(targetFunctionInfo, plchipConfig, entry.Value, checkOkDeleteOnly))
							return false;
					}
				}
				else
				{
					// Takes the first entry on each pass instead of enumerating, so the loop ends
					// only once successful Deletes have emptied plchipDevices. A failed delete
					// returns false at once.
					while (plchipDevices.Count > 0)
					{
						if (!plchipDevices.Delete(targetFunctionInfo, plchipConfig, plchipDevices.Values[0], checkOkDeleteOnly))
							return false;
					}
				}
			}
			return true;
		}
		internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
		{
			// Remove any child device settings.
			if (targetFunctionInfo.DeviceSettings.ContainsKey(plchipDevice.Name))
			{
				// Inputs are handled before outputs, so a failure on inputs leaves outputs
				// untouched. A device with no saved settings has no children and succeeds.
				DeviceSetting deviceSetting = targetFunctionInfo.DeviceSettings[plchipDevice.Name];
				if (deviceSetting.ContainsKey("AnalogInputs") && !_RemoveDevice(targetFunctionInfo, plchipConfig, deviceSetting, deviceSetting["AnalogInputs"], checkOkDeleteOnly))
					return false;
				if (deviceSetting.ContainsKey("AnalogOutputs") && !_RemoveDevice(targetFunctionInfo, plchipConfig, deviceSetting, deviceSetting["AnalogOutputs"], checkOkDeleteOnly))
					return false;
			}
			return true;
		}
	}
}

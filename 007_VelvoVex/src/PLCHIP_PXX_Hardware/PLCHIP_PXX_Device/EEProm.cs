/*
 * Emits the C source lines and shows the properties dialog for an EEPROM device on a PLCHIP
 * target, for either an I2C bus part or an internal one. WriteGlobalVarDefs, WriteLdMainStartInit
 * and WriteLDEndLadderScan each write text through the GenerateCCode object they are given. They
 * return false to stop generation when a base step fails or a required project setting is missing.
 * A device named FM24XXX on I2C takes a separate path throughout: its NumRetenBytes, PartNumber
 * and DeviceSelect settings are read from the FM24XXX entry of DeviceSettings.
 */
using System.Windows.Forms;
using LDDLL;
using Telvotec.LDDLL;
using Telvotec.Collections;
using Telvotec.Collections.Sort;
using LDVerify.Compile;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

//------------------------------------------------------------------------------------------------------
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	/// <summary>
	/// Only the FM24XXX-on-I2C case adds extra output beyond the shared Device behaviour; every
	/// other I2C or internal EEPROM uses the generic driver calls.
	/// </summary>
	class EEProm : Device
	{
		//-----------------------------------------------------
		public EEProm(PlchipDevice plchipDevice)
			: base(plchipDevice)
		{
		}

		//-----------------------------------------------------
		internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// The base definitions are written first, so if they fail no retentive-size constant
			// is emitted.
			if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
			{
				return false;
			}
			if (plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
			{
				if (!generateTargetCode.DeviceSettings.ContainsKey("FM24XXX") || !generateTargetCode.DeviceSettings["FM24XXX"].ContainsKey("NumRetenBytes"))
				{
					generateTargetCode.WriteLogOut(string.Format("ERROR Finding FM24XXX properties, check project settings", plchipDevice.Name));
					return false;
				}
				generateTargetCode.Write(string.Format("const uint32_t EZLadder_RetentiveNumBytes = {0};", generateTargetCode.DeviceSettings["FM24XXX"]["NumRetenBytes"]));
			}
			return true;
		}

		//-----------------------------------------------------
		internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// Initialisation code is emitted only after the base step succeeds; any failure,
			// including an unknown bus, falls through to return false.
			if (base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index))
			{
				if (plchipDevice.ClassBus == "I2C")
				{
					if (busDevice == null)
					{
						generateTargetCode.WriteLogOut(string.Format("ERROR I2C Bus not defined for {0}, check project settings", plchipDevice.Name));
						return false;
					}
					// The bus index says which fdBusDevices slot the generated init call uses; -1
					// means no matching bus device in deviceTypeList.
					int busDeviceIndex = GetBusDeviceIndex(deviceTypeList);
					if (busDeviceIndex == -1)
					{
						generateTargetCode.WriteLogOut(string.Format("ERROR I2C Bus not defined for {0}, check project settings", plchipDevice.Name));
						return false;
					}
					if (plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
					{
						// PartNumber selects the part's geometry and DeviceSelect supplies the
						// address bits; both are needed to build the call below.
						if (!generateTargetCode.DeviceSettings.ContainsKey("FM24XXX") || !generateTargetCode.DeviceSettings["FM24XXX"].ContainsKey("PartNumber") || !generateTargetCode.DeviceSettings["FM24XXX"].ContainsKey("DeviceSelect"))
						{
							generateTargetCode.WriteLogOut(string.Format("ERROR Finding FM24XXX properties, check project settings", plchipDevice.Name));
							return false;
						}
						RamtronFmDevices ramtronFmDevices = new PLCHIP_PXX_Device.Forms.RamtronFmDevices();
						// The part number string picks one entry whose pageSelect, size,
						// address-byte count and select mask/shift fill the generated call.
						RamtronFmDevice ramtronFmDevice = ramtronFmDevices[generateTargetCode.DeviceSettings["FM24XXX"]["PartNumber"]];
						// Placeholders 6 and 7 build the expression (DeviceSelect & mask) <<
						// shift, which the C compiler evaluates. pageSelect is written with X4 and
						// size with X, each after a literal 0x.
						generateTargetCode.Write(string.Format("DrvApi_RamtronFmI2cInit(fdDevices[{0}],fdBusDevices[{1}],({2}&{6})<<{7},0x{3:X4},0x{4:X},{5});", index, busDeviceIndex, generateTargetCode.DeviceSettings["FM24XXX"]["DeviceSelect"], ramtronFmDevice.pageSelect, ramtronFmDevice.size, ramtronFmDevice.numAddrBytes, ramtronFmDevice.deviceSelectMask, ramtronFmDevice.deviceSelectShift));
					}
					else
					{
						generateTargetCode.Write(string.Format("DrvApi_EEpromI2cInit(fdDevices[{0}],fdBusDevices[{1}]);", index, busDeviceIndex));
					}
					return true;
				}
				else if (plchipDevice.ClassBus == "Internal")
				{
					// An internal EEPROM needs no bus, so only its own device slot is passed.
					generateTargetCode.Write(string.Format("DrvApi_EEpromInit(fdDevices[{0}]);", index));
					return true;
				}
				generateTargetCode.WriteLogOut(string.Format("ERROR Unknown Bus for {0}", plchipDevice.Name));
			}
			return false;
		}

		//-----------------------------------------------------
		internal override bool WriteLDEndLadderScan(GenerateCCode pGenerateTargetCode, int index, bool pre)
		{
			if (!pre)
			{
				string numBytes;
				// The lookup uses the device's own name rather than a fixed key, so any EEPROM can
				// supply a retentive byte count.
				DeviceSetting deviceSetting = pGenerateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
				if (deviceSetting != null && deviceSetting.ContainsKey("NumRetenBytes"))
				{
					numBytes = deviceSetting["NumRetenBytes"];
				}
				else
				{
					numBytes = "0";	// Just put 0 if not specified.
				}
				// Only the post-scan pass writes this line. For example, index 4 with no
				// NumRetenBytes gives "if(__nEzEndLdScanReturn == 2)
				// EZLadder_EEPromEraseUserEEProm(fdDevices[4], 0);".
				pGenerateTargetCode.Write(string.Format("if(__nEzEndLdScanReturn == {0}) EZLadder_EEPromEraseUserEEProm(fdDevices[{1}], {2});", 2, index, numBytes));
			}
			return true;
		}

		//-----------------------------------------------------
		internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
		{
			// FM24XXX must be tested before the generic I2C branch, because it also matches
			// ClassBus "I2C".
			if (plchipDevice.ClassBus == "I2C" && plchipDevice.Name == "FM24XXX")
			{
				RamtronFmPropertiesForm ramtronFmPropertiesForm = new PLCHIP_PXX_Device.Forms.RamtronFmPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
				if (ramtronFmPropertiesForm.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			else if (plchipDevice.ClassBus == "I2C")
			{
				I2CPropertiesForm i2CPropertiesForm = new PLCHIP_PXX_Device.Forms.I2CPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
				if (i2CPropertiesForm.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			else if (plchipDevice.ClassBus == "Internal")
			{
				// Internal EEPROMs have nothing to configure, so they count as accepted without a
				// dialog.
				return true;
			}
			return false;
		}
	}
}

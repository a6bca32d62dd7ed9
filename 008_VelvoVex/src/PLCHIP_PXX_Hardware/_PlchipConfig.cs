/*
 * Keeps one target's PLC chip configuration: the chosen chip, the devices selected from its
 * catalog, the pins those devices hold, and three pending lists of ladder-variable additions,
 * renames and removals. Devices enter through the AddSelectedDevice overloads, which reserve pins
 * in the used-pin table and can queue variables. They leave through RemoveSelectedDevice, which
 * runs check-only passes before it deletes anything. Queued variable changes are held until
 * TargetPropertiesClosed applies them to the ladder variable store and clears the lists. Query
 * helpers fill WinForms combo boxes, string lists and a tree view from the selected and supported
 * devices.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Telvotec.Collections;
	using Telvotec.Collections.Sort;
	using Telvotec.EZLadder.Framework.LDObjs;
	using Telvotec.EZLadder.Framework.Targets;
	using Telvotec.LDDLL;
	using Telvotec.Util;
	using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;
	using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets;
	using System.Reflection;
	using System.Xml.Linq;

	/// <summary>
	/// _PlchipConfig
	/// Purpose: Maintains the target configuration
	/// selectedPlchipDevices: The list of selected devices
	/// inUseDevices: A list of the devices currently in use by the LD
	/// HelperMethods for Showing/Compiling
	/// </summary>
	[Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class _PlchipConfig : ICloneCopy<_PlchipConfig>
	{
		#region Job
		/// <summary>
		/// iLdObjInterface
		/// </summary>
		public static ILdObjInterface iLdObjInterface;
		#endregion

		#region Variables
		/// <summary>
		/// The chip whose SupportedPlchipDevices catalog every name lookup in this class goes
		/// through; ChangeDcpn replaces it.
		/// </summary>
		[ICloneCopy(ICloneCopyFlags.CopyNewAndReference)]
		internal Plchip plchip;
		/// <summary>
		/// Selected devices keyed by device name. The name-based overloads store the catalog's own
		/// device instance here, so settings written onto an entry also change the catalog object.
		/// </summary>
		internal PlchipDevices selectedPlchipDevices;
		/// <summary>
		/// Devices listed here cannot be removed (CanRemoveSelectedDevice), and GetSelectedBus
		/// hides the non-shared ones.
		/// </summary>
		internal PlchipDevices inUseDevices;
		/// <summary>
		/// Pin reservations, each recording the device that holds the pin; it is filled by
		/// AddSelectedDevice and AddReservedPins and emptied by DeleteVarDefs and RemoveGpioDevice.
		/// </summary>
		internal PlchipUsedPins plchipUsedPins;

		/// <summary>
		/// Variables waiting to be created, keyed by ioNum so each IO number has at most one
		/// pending add. The list stays null until its first entry and goes back to null once
		/// TargetPropertiesClosed applies it.
		/// </summary>
		[ICloneCopy]
		SortedList<string, PlchipConfigVariables> plchipVariableAddList;
		/// <summary>
		/// Pending renames keyed by ioNum, with the same null-until-used lifetime as the add list.
		/// </summary>
		[ICloneCopy]
		SortedList<string, PlchipConfigVariables> plchipVariableRenameList;
		/// <summary>
		/// Pending deletions keyed by ioNum; an entry added here also cancels any pending add for
		/// the same ioNum.
		/// </summary>
		[ICloneCopy]
		SortedList<string, PlchipConfigVariables> plchipVariableRemoveList;
		#endregion

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public _PlchipConfig()
		{
			// An object built this way has no chip or collections. Methods such as
			// IsDeviceSelected read them without a null check, so the fields must be set before
			// use.
			this.plchip = null;
			this.selectedPlchipDevices = null;
			this.inUseDevices = null;
			this.plchipUsedPins = null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plchip"></param>
		public _PlchipConfig(Plchip plchip)
		{
			// Starts with empty selections and no reserved pins for the given chip.
			this.plchip = plchip;
			this.selectedPlchipDevices = new PlchipDevices();
			this.inUseDevices = new PlchipDevices();
			this.plchipUsedPins = new PlchipUsedPins();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plchipConfig"></param>
		public _PlchipConfig(_PlchipConfig plchipConfig)
		{
			// The fields are assigned directly rather than cloned, so this object and the source
			// refer to the same chip, device lists and pin table.
			this.plchip = plchipConfig.plchip;
			this.selectedPlchipDevices = plchipConfig.selectedPlchipDevices;
			this.inUseDevices = plchipConfig.inUseDevices;
			this.plchipUsedPins = plchipConfig.plchipUsedPins;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~_PlchipConfig()
		{
			this.plchip = null;

			if (this.selectedPlchipDevices != null)
				this.selectedPlchipDevices = null;

			if (this.plchipUsedPins != null)
				this.plchipUsedPins = null;
		}
		#endregion

		#region Properties
		/// <summary>
		/// SelectedPlchip
		/// </summary>
		public Plchip SelectedPlchip
		{
			get
			{
				return this.plchip;
			}
		}

		/// <summary>
		/// SelectedPlchipDevices
		/// </summary>
		public PlchipDevices SelectedPlchipDevices
		{
			get
			{
				return this.selectedPlchipDevices;
			}
		}

		/// <summary>
		/// InUseDevices
		/// </summary>
		public PlchipDevices InUseDevices
		{
			get
			{
				return this.inUseDevices;
			}
		}

		/// <summary>
		/// PlchipUsedPins
		/// </summary>
		public PlchipUsedPins PlchipUsedPins
		{
			get
			{
				return this.plchipUsedPins;
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Determines if device pins are currently used on this target
		/// </summary>
		/// <param name="plchipDevice"></param>
		/// <returns></returns>
		internal Boolean IsDevicePinsUsed(PlchipDevice plchipDevice)
		{
			// A device without a pin table never conflicts. Otherwise each pin's Pin1 is looked up
			// in the used-pin table, and the first hit reports the device as blocked.
			if (plchipDevice.plchipPins == null)
				return false;

			for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
				if (this.plchipUsedPins.ContainsKey(plchipDevice.plchipPins.Values[i].Pin1))
					return true;

			return false;
		}

		/// <summary>
		/// Is the DeviceName currently selected
		/// </summary>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		public Boolean IsDeviceSelected(String deviceName)
		{
			return this.selectedPlchipDevices.ContainsKey(deviceName);
		}

		/// <summary>
		/// Determines if the DeviceName is supported
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		public Boolean IsDeviceSupported(TargetFunctionInfo targetFunctionInfo, String deviceName)
		{
			// Without target info, "supported" only means the name is in the chip catalog. With a
			// base target that has a supported-devices table, the device must also pass that
			// table's check for the part number stored under
			// DeviceSettings["Target"]["PartNumber"]; null is passed when no part number is set. A
			// base target without such a table yields false.
			if (targetFunctionInfo == null || targetFunctionInfo.BaseTarget == null)
			{
				if (this.plchip.SupportedPlchipDevices == null)
					return false;
				else
					return this.plchip.SupportedPlchipDevices.ContainsKey(deviceName);
			}
			else if (targetFunctionInfo.BaseTarget.TargetSupportedDevices != null)
			{
				String partNum = null;
				if (targetFunctionInfo.DeviceSettings.ContainsKey("Target") && targetFunctionInfo.DeviceSettings["Target"].ContainsKey("PartNumber"))
					partNum = targetFunctionInfo.DeviceSettings["Target"]["PartNumber"];

				// Keys are matched exactly, so the result is true only when the named device
				// exists in the catalog and the target accepts it for this part number.
				return this.plchip.SupportedPlchipDevices.Where(dev => dev.Key == deviceName && targetFunctionInfo.BaseTarget.TargetSupportedDevices.IsSupported(dev.Key, partNum)).Count() > 0;
			}
			else
				return false;
		}

		/// <summary>
		/// Is the ClassName currently selected? ClassName is a group of devices such as UART,I2CMASTER,SPI,MOTOR,ETC
		/// </summary>
		/// <param name="className"></param>
		/// <returns></returns>
		public Boolean IsDeviceClassNameSelected(String className)
		{
			// True if at least one selected device belongs to the class, for example any selected
			// UART when className is "UART".
			return this.selectedPlchipDevices.Where(dev => dev.Value.ClassName == className).Count() > 0;
		}

		/// <summary>
		/// Determines if the ClassName is supported
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="className"></param>
		/// <returns></returns>
		public Boolean IsDeviceClassNameSupported(TargetFunctionInfo targetFunctionInfo, String className)
		{
			// Works like IsDeviceSupported, but looks for any catalog device of the class instead
			// of one name. It is true as soon as one device of that class passes the target check.
			if (targetFunctionInfo == null || targetFunctionInfo.BaseTarget == null)
			{
				if (this.plchip.SupportedPlchipDevices == null)
					return false;
				else
					return this.plchip.SupportedPlchipDevices.Where(dev => dev.Value.ClassName == className).Count() > 0;
			}
			else if (targetFunctionInfo.BaseTarget.TargetSupportedDevices != null)
			{
				String partNum = null;
				if (targetFunctionInfo.DeviceSettings.ContainsKey("Target") && targetFunctionInfo.DeviceSettings["Target"].ContainsKey("PartNumber"))
					partNum = targetFunctionInfo.DeviceSettings["Target"]["PartNumber"];

				return this.plchip.SupportedPlchipDevices.Where(dev => dev.Value.ClassName == className && targetFunctionInfo.BaseTarget.TargetSupportedDevices.IsSupported(dev.Key, partNum)).Count() > 0;
			}
			else
				return false;
		}

		/// <summary>
		/// GetSelectedDevices
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="deviceName"></param>
		/// <param name="fMatchExact"></param>
		public void GetSelectedDevices(ComboBox comboBox, String deviceName, Boolean fMatchExact)
		{
			// With fMatchExact set, only the exact key qualifies. Otherwise any key that starts
			// with deviceName qualifies, so "UART" matches both "UART0" and "UART1". Matches are
			// appended; existing combo box items are kept.
			var devicesQuery = from dev in this.selectedPlchipDevices.Keys
							 where fMatchExact && dev == deviceName || !fMatchExact && dev.StartsWith(deviceName)
							 select dev;

			if (devicesQuery.Count() > 0)
				comboBox.Items.AddRange(devicesQuery.ToArray());
		}

		/// <summary>
		/// Returns a list of devices of className type
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="className"></param>
		public void GetSelectedDevices_ByClassName(ComboBox comboBox, String className)
		{
			// Adds each device's Name, not its dictionary key, and leaves existing items in place.
			var devicesQuery = from dev in this.selectedPlchipDevices.Values
							 where dev.ClassName == className
							 select dev;

			if (devicesQuery.Count() > 0)
				foreach (var dev in devicesQuery)
					comboBox.Items.Add(dev.Name);
		}

		/// <summary>
		/// GetSelectedDevicePins
		/// </summary>
		/// <param name="deviceName"></param>
		/// <param name="pins"></param>
		/// <returns></returns>
		public bool GetSelectedDevicePins(String deviceName, out Int32[] pins)
		{
			// pins is null on every false return. The device must be selected, but its pins are
			// read from the chip catalog entry of the same name. Only the first pin entry's Pin1,
			// Pin2 and Pin3 are returned.
			pins = null;
			if (IsDeviceSelected(deviceName) != true)
				return false;

			PlchipDevice plchipDevice = this.plchip.SupportedPlchipDevices[deviceName];

			if (plchipDevice.plchipPins == null || plchipDevice.plchipPins.Count <= 0)
				return false;

			pins = new Int32[]{ plchipDevice.plchipPins.Values[0].Pin1, plchipDevice.plchipPins.Values[0].Pin2, plchipDevice.plchipPins.Values[0].Pin3};

			return true;
		}

		/// <summary>
		/// GetSelectedBus
		/// </summary>
		/// <param name="busName"></param>
		/// <param name="comboBox"></param>
		internal void GetSelectedBus(String busName, ComboBox comboBox)
		{
			// Offers displayed devices of the bus class that are either shared or not yet in use.
			// A non-shared bus already claimed by an in-use device is left out, while a shared one
			// stays available to several users.
			var devicesQuery = from dev in this.selectedPlchipDevices
							   where dev.Value.Display && (dev.Value.Shared || !dev.Value.Shared && !this.inUseDevices.ContainsKey(dev.Key)) &&
                               dev.Value.ClassName == busName
							   select dev;

			foreach (var dev in devicesQuery)
				comboBox.Items.Add(dev.Value.Name);
		}

		/// <summary>
		/// GetSelectedBus
		/// </summary>
		/// <param name="busName"></param>
		/// <param name="list"></param>
		internal void GetSelectedBus(String busName, List<string> list)
		{
			// Same filter as the ComboBox overload, but the names are appended to a
			// caller-supplied list.
			var devicesQuery = from dev in this.selectedPlchipDevices
							   where dev.Value.Display && (dev.Value.Shared || !dev.Value.Shared && !this.inUseDevices.ContainsKey(dev.Key)) &&
							   dev.Value.ClassName == busName
							   select dev;

			foreach (var dev in devicesQuery)
				list.Add(dev.Value.Name);
		}


		/// <summary>
		/// GetUnusedGpioPins
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="selectedValue"></param>
		internal void GetUnusedGpioPins(ComboBox comboBox, String selectedValue)
		{
			// Candidates are catalog GPIO entries that are not selected and whose pins are free.
			// selectedValue is always let through when it is a catalog key, so the control's
			// current choice stays in the list even though its pins are already taken.
			var supportedDevicesQuery = from pair in plchip.SupportedPlchipDevices
										where (pair.Key.StartsWith("GPIO") && !IsDeviceSelected(pair.Key) && !IsDevicePinsUsed(pair.Value) ||
										      (pair.Key == selectedValue))
									   	select pair.Key;

			var ary = supportedDevicesQuery.ToList();

			// The names are sorted with ComparerAlphaNumeric before being added to the combo box.
			ary.Sort(new ComparerAlphaNumeric());

			comboBox.Items.AddRange(ary.ToArray());
		}

		/// <summary>
		/// GetUnusedGpioPins
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="selectedValue"></param>
		/// <param name="pins"></param>
		internal void GetUnusedGpioPins(ComboBox comboBox, String selectedValue, List<String> pins)
		{
			// Only names in the caller's pins list are considered. Because || binds looser than
			// &&, a name equal to selectedValue qualifies even when it is not in the catalog.
			var supportedDevicesQuery = from pin in pins
										where (plchip.SupportedPlchipDevices.ContainsKey(pin) && !IsDeviceSelected(pin) && !IsDevicePinsUsed(plchip.SupportedPlchipDevices[pin]) ||
											   (pin == selectedValue))
										select pin;

			var ary = supportedDevicesQuery.ToList();

			ary.Sort(new ComparerAlphaNumeric());

			comboBox.Items.AddRange(ary.ToArray());
		}
		#endregion

		#region Device Handlers
		/// <summary>
		/// AddSelectedDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipDevice"></param>
		/// <param name="varType"></param>
		/// <param name="gpio"></param>
		/// <param name="varName"></param>
		/// <returns></returns>
		internal Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, enumVariableTypes varType, TargetSupportedGPIO gpio, String varName)
		{
			// Refuses the whole device if any of its pins is taken, before any state changes.
			// Ladder variables are queued only when target info is given and the device's VarType
			// is not Undefined.
			if (IsDevicePinsUsed(plchipDevice))
				return false;

			// The default constructor leaves the pin table null, so it is created here on first
			// use.
			if (this.plchipUsedPins == null)
				this.plchipUsedPins = new PlchipUsedPins();

			selectedPlchipDevices.Add(plchipDevice.Name, plchipDevice);

			if (plchipDevice.plchipPins != null)
			{
				for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
				{
					// Each pin key is reserved together with a record of the device and the pin
					// entry that claimed it.
					this.plchipUsedPins.Add(plchipDevice.plchipPins.Keys[i], new PlchipUsedPin(plchipDevice, plchipDevice.plchipPins.Values[i]));

					// Automatically add a the variable to the list if this s a GPIO  function
					if (targetFunctionInfo != null && plchipDevice.VarType != enumVariableAttributes.Undefined)
					{
						// Does this device have multiple pins
						if (plchipDevice.plchipPins.Count > 1)
						{
							// Multi-pin devices get one variable per pin, keyed by the pin's name.
							// The variable is named varName when given, otherwise after the pin.
							PlchipConfigVariables plchipConfigVar = new PlchipConfigVariables();
							plchipConfigVar.ioNum = plchipDevice.plchipPins.Values[i].Name;
							plchipConfigVar.VariableName = (varName != null ? varName : plchipDevice.plchipPins.Values[i].Name);
							plchipConfigVar.VariableType = varType;
							plchipConfigVar.VariableAttribute = plchipDevice.VarType;

							this.AddPlchipVariableAddList(plchipConfigVar);
						}
						else
						{
							// If a bidirectional device is added without a variable type, take the type from the pin direction
							if (plchipDevice.plchipPins.Count == 1 && varType == enumVariableTypes.Default && plchipDevice.VarType == enumVariableAttributes.BIDRECTIONAL)
							{
								// Example: a BIDRECTIONAL device with one pin whose IODir is
								// "OUTPUT", added with varType Default, gets an Output variable.
								// An IODir other than "OUTPUT" or "INPUT" leaves the type at
								// Default.
								if (plchipDevice.plchipPins.Values[0].IODir == "OUTPUT")
									varType = enumVariableTypes.Output;
								else if (plchipDevice.plchipPins.Values[0].IODir == "INPUT")
									varType = enumVariableTypes.Input;
							}

							// Multiple devices in GPIO file have same pin number, ie UDP(pin) and IN(pin)
							PlchipConfigVariables plchipConfigVar = new PlchipConfigVariables();
							// The single-pin key is the device name rather than the pin name. For
							// the variable name, gpio.Name wins, then varName, then the pin name,
							// and the description comes only from gpio.
							plchipConfigVar.ioNum = plchipDevice.Name;
							plchipConfigVar.VariableName = (gpio != null ? gpio.Name : (varName != null ? varName : plchipDevice.plchipPins.Values[i].Name));
							plchipConfigVar.VariableType = varType;
							plchipConfigVar.VariableAttribute = plchipDevice.VarType;
							plchipConfigVar.VarDefDesc = (gpio != null ? gpio.VarDefDesc : null);

							this.AddPlchipVariableAddList(plchipConfigVar);
						}
					}
				}
			}

			// Reports success even when a queued variable was dropped because its ioNum was
			// already pending.
			return true;
		}

		/// <summary>
		/// AddSelectedDevice
		/// NB: Used by target 754B05
		/// ISPSPI(MISO_PIN)
		/// ISPSPI(MOSI_PIN)
		/// ISPSPI(SCK_PIN)
		/// ISPSPI(RST_PIN)
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipDevice"></param>
		/// <param name="varType"></param>
		/// <returns></returns>
		internal Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, enumVariableTypes varType)
		{
			// Passes no GPIO entry and no name, so any queued variables are named after the
			// device's pins.
			return this.AddSelectedDevice(targetFunctionInfo, plchipDevice, varType, null, null);
		}

		/// <summary>
		/// AddSelectedDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceName"></param>
		/// <param name="varType"></param>
		/// <param name="varName"></param>
		/// <returns></returns>
		public Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, String deviceName, enumVariableTypes varType, String varName)
		{
			// Unknown names return false before any state is touched; known names resolve to the
			// catalog instance.
			if (this.plchip.SupportedPlchipDevices.ContainsKey(deviceName) != true)
				return false;

			return this.AddSelectedDevice(targetFunctionInfo, this.plchip.SupportedPlchipDevices[deviceName], varType, null, varName);
		}

		/// <summary>
		/// AddSelectedDevice
		/// AddDevice(target, "GPIO_15", enumVariableTypes.Default)
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		public Boolean AddSelectedDevice(TargetFunctionInfo targetFunctionInfo, String deviceName, enumVariableTypes varType)
		{
			// Passes a null variable name, so the pin or GPIO name is used instead.
			return this.AddSelectedDevice(targetFunctionInfo, deviceName, varType, null);
		}

		/// <summary>
		/// AddSelectedDevice
		/// </summary>
		/// <param name="plchipDevice"></param>
		/// <param name="varType"></param>
		/// <param name="initOutputState"></param>
		/// <returns></returns>
		internal Boolean AddSelectedDevice(PlchipDevice plchipDevice, enumVariableTypes varType, Boolean initOutputState)
		{
			// This overload queues no variables. It reserves a pin only for single-pin devices, so
			// a multi-pin device added here is selected but holds no pins.
			if (IsDevicePinsUsed(plchipDevice))
				return false;

			selectedPlchipDevices.Add(plchipDevice.Name, plchipDevice);

			if (plchipDevice.plchipPins != null && plchipDevice.plchipPins.Count == 1)
			{
				this.plchipUsedPins.Add(plchipDevice.plchipPins.Keys[0], new PlchipUsedPin(plchipDevice, plchipDevice.plchipPins.Values[0]));

				// The type and initial output state are stored on the device object itself, which
				// is why RemoveSelectedDevice resets them.
				plchipDevice.configVarType = varType;
				plchipDevice.configInitOutputState = initOutputState;
			}

			return true;
		}

		/// <summary>
		/// AddSelectedDevice
		/// </summary>
		/// <param name="deviceName"></param>
		/// <param name="varType"></param>
		/// <param name="initOutputState"></param>
		public Boolean AddSelectedDevice(String deviceName, enumVariableTypes varType, Boolean initOutputState)
		{
			if (this.plchip.SupportedPlchipDevices.ContainsKey(deviceName) != true)
				return false;

			return this.AddSelectedDevice(this.plchip.SupportedPlchipDevices[deviceName], varType, initOutputState);
		}

		/// <summary>
		/// DeleteVarDefs
		/// RemoveDevice(target, "GPIO_15", checkNotUsedOnly)
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipDevice"></param>
		/// <returns></returns>
		private Boolean DeleteVarDefs(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, Boolean checkNotUsedOnly)
		{
			// Runs in two modes. With checkNotUsedOnly true, it only verifies that no ladder
			// variable bound to these pins is in use. With false, it also queues the variables for
			// removal and releases the pins. Only pins with a non-empty IODir have variables
			// looked up, but in delete mode every pin is released.
			if (plchipDevice.plchipPins != null)
			{
				for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
				{
					if (targetFunctionInfo != null && targetFunctionInfo != null && plchipDevice.plchipPins.Values[i].IODir != null && plchipDevice.plchipPins.Values[i].IODir != "")
					{
						String varDefName = null;

						// Delete the variable name if this is a GPIO function
						String ioNum;
						VarDef varDef;

						// The ioNum lookup mirrors AddSelectedDevice: the pin name for multi-pin
						// devices and the device name for single-pin ones.
						if (plchipDevice.plchipPins.Count > 1)
							varDef = LDData.VarDef_FindIONum(targetFunctionInfo, ioNum = plchipDevice.plchipPins.Values[i].Name);
						else
							varDef = LDData.VarDef_FindIONum(targetFunctionInfo, ioNum = plchipDevice.Name);

						if (varDef != null)
							varDefName = varDef.sName;

						// Is this variable in use at at one and device cannot be deleted
						if (LDData.VarDef_IsVarDefUsed(targetFunctionInfo, varDefName) == true)
						{
							// Stops at the first variable still used by the ladder logic.
							// RemoveSelectedDevice runs this check mode before the delete mode.
							MessageBox.Show(String.Format("ERROR {0} is used and can not be deleted", varDefName));
							return false;
						}

						// Only queues the removal; the variable is deleted when
						// TargetPropertiesClosed applies the remove list.
						if (checkNotUsedOnly == false)
							this.AddPlchipVariableRemoveList(ioNum);
					}

					if (checkNotUsedOnly == false)
						this.plchipUsedPins.Remove(plchipDevice.plchipPins.Keys[i]);
				}
			}

			return true;
		}

		/// <summary>
		/// CanRemoveSelectedDevice
		/// </summary>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		internal Boolean CanRemoveSelectedDevice(String deviceName)
		{
			// Removal is allowed for any device not listed as in use, including names that are not
			// selected.
			return this.inUseDevices.ContainsKey(deviceName) ? false : true;
		}

		/// <summary>
		/// RemoveSelectedDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipDevice"></param>
		/// <param name="checkOkDeleteOnly"></param>
		/// <returns></returns>
		internal Boolean RemoveSelectedDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
		{
			// Both check passes (variables, then DeviceTypeList.RemoveDevice in check mode) must
			// succeed before anything is deleted. With checkOkDeleteOnly true, the method only
			// reports that removal would be allowed.
			Boolean fDelete = false;

			if (DeleteVarDefs(targetFunctionInfo, plchipDevice, true) == false)
				return false;

			if (PLCHIP_PXX_Device.DeviceTypeList.RemoveDevice(targetFunctionInfo, this, plchipDevice, true) == false)
				return false;

			fDelete = true;

			if (checkOkDeleteOnly == false)
			{
				// &= does not short-circuit, so all three steps run even if an earlier one returns
				// false. The result is true only if all of them succeed.
				fDelete &= PLCHIP_PXX_Device.DeviceTypeList.RemoveDevice(targetFunctionInfo, this, plchipDevice, false);
				fDelete &= this.DeleteVarDefs(targetFunctionInfo, plchipDevice, false);
				fDelete &= this.selectedPlchipDevices.Remove(plchipDevice.Name);

				// Clears the per-device settings written by the second AddSelectedDevice form,
				// since the selected entry is the catalog object.
				plchipDevice.configVarType = enumVariableTypes.Default;
				plchipDevice.configInitOutputState = false;
			}

			return fDelete;
		}

		/// <summary>
		/// RemoveSelectedDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		public Boolean RemoveSelectedDevice(TargetFunctionInfo targetFunctionInfo, String deviceName)
		{
			// Only selected devices can be removed; the instance is taken from the selected list.
			if (!this.selectedPlchipDevices.ContainsKey(deviceName))
				return false;

			PlchipDevice plchipDevice = this.selectedPlchipDevices[deviceName];
			return this.RemoveSelectedDevice(targetFunctionInfo, plchipDevice, false);
		}

		/// <summary>
		/// RemoveGpioDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="varDef"></param>
		/// <param name="deleteVarDef"></param>
		/// <returns></returns>
		public Boolean RemoveGpioDevice(TargetFunctionInfo targetFunctionInfo, VarDef varDef, Boolean deleteVarDef)
		{
			// The full removal path is tried by the variable's IO number, and its result is
			// ignored.
			if (deleteVarDef)
			{
				// Remove the IO Device if it exists
				this.RemoveSelectedDevice(targetFunctionInfo, varDef.sIONum);
			}

			// Remove the plchipPin and selectedPlchipDevices
			if (this.selectedPlchipDevices.ContainsKey(varDef.sIONum))
			{
				// Whether or not the full removal ran or succeeded, a device still selected under
				// this IO number is dropped and its first pin's Pin1 released, without the in-use
				// checks. Any exception here, such as a device without pins, becomes false.
				try
				{
					PlchipDevice plchipDevice = this.selectedPlchipDevices[varDef.sIONum];
					this.plchipUsedPins.Remove(plchipDevice.plchipPins.Values[0].Pin1);
					this.selectedPlchipDevices.Remove(varDef.sIONum);
				}
				catch (Exception )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// RemoveGpioDevice
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="pinNum"></param>
		/// <returns></returns>
		internal Boolean RemoveGpioDevice(TargetFunctionInfo targetFunctionInfo, int pinNum)
		{
			// Maps a pin number to its GPIO name, then looks for it in the comma-separated
			// "Inputs" list and then in "Outputs". Only the first list that contains the name is
			// changed.
			if (!targetFunctionInfo.DeviceSettings.ContainsKey("GPIO"))
				return false;

			DeviceSetting gpioSetting = (targetFunctionInfo.DeviceSettings)["GPIO"];

			String gpioName = this.plchip.SupportedPlchipDevices.GetGPIONameFromPin(pinNum);

			if (gpioName == null)
				return false;

			// Remove From Inputs
			if (gpioSetting.ContainsKey("Inputs"))
			{
				// Example: Inputs "GPIO_1,GPIO_2" with the pin of GPIO_2 becomes "GPIO_1". Remove
				// takes out only the first exact match, so entries with spaces around them would
				// not match.
				List<String> list = (gpioSetting)["Inputs"].Split(',').ToList();

				if (list.Remove(gpioName))
				{
					// Remove the IO device from the list
					this.RemoveSelectedDevice(targetFunctionInfo, gpioName);

					// Modify the Properties List
					gpioSetting["Inputs"] = String.Join(",", list);

					// Returns true once the name is removed from the setting, even if
					// RemoveSelectedDevice refused to remove the device.
					return true;
				}
			}

			// Remove From Outputs
			if (gpioSetting.ContainsKey("Outputs"))
			{
				List<String> list = (gpioSetting)["Outputs"].Split(',').ToList();

				if (list.Remove(gpioName))
				{
					// Remove the IO device from the list
					this.RemoveSelectedDevice(targetFunctionInfo, gpioName);

					// Modify the Properties List
					gpioSetting["Outputs"] = String.Join(",", list);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// AddReservedPins
		/// </summary>
		/// <param name="plchipDevice"></param>
		/// <returns></returns>
		internal bool AddReservedPins(PlchipDevice plchipDevice)
		{
			// Reserves pins without selecting the device or queuing variables. Pins already taken
			// are skipped and keep their earlier owner, so this never fails on a conflict.
			if (this.plchipUsedPins == null)
				this.plchipUsedPins = new PlchipUsedPins();

			for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
				if (!this.plchipUsedPins.ContainsKey(plchipDevice.plchipPins.Keys[i]))
					this.plchipUsedPins.Add(plchipDevice.plchipPins.Keys[i], new PlchipUsedPin(plchipDevice, plchipDevice.plchipPins.Values[i]));

			return true;
		}

		/// <summary>
		/// AddReservedPins(String deviceName)
		/// </summary>
		/// <param name="deviceName"></param>
		/// <returns></returns>
		internal bool AddReservedPins(String deviceName)
		{
			// Unknown device names return false and reserve nothing.
			if (this.plchip.SupportedPlchipDevices.ContainsKey(deviceName) != true)
				return false;

			return this.AddReservedPins(this.plchip.SupportedPlchipDevices[deviceName]);
		}
		#endregion

		#region UI Helpers
		/// <summary>
		/// ShowSelectedDevices
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="excludeGpio"></param>
		internal void DisplaySelectedDevices(TreeView treeView, Boolean excludeGpio, Telvotec.EZLadder.Framework.Targets.DeviceSettings deviceSettings)
		{
			// Rebuilds the tree from the selected devices into four groups: Bus, Device, Internal
			// and Network. Groups with no children are left out, and the result is sorted and
			// fully expanded.
			treeView.Nodes.Clear();

			TreeNode nodesBus = new TreeNode("Bus");
			TreeNode nodesDevice = new TreeNode("Device");
			TreeNode nodesInternal = new TreeNode("Internal");
			TreeNode nodesNetwork = new TreeNode("Network");

			var cfgQuery = from dev in this.selectedPlchipDevices
						where dev.Value.ClassType == "Bus"
						select dev;

			foreach (var device in cfgQuery)
			{
				// Bus devices are grouped under one child per ClassName, keyed by that name, so
				// UART0 and UART1 share a "UART" parent.
				if (nodesBus.Nodes.ContainsKey(((PlchipDevice)device.Value).ClassName))
					nodesBus.Nodes[((PlchipDevice)device.Value).ClassName].Nodes.Add(device.Key, device.Key);
				else
				{
					var node = nodesBus.Nodes.Add(((PlchipDevice)device.Value).ClassName, ((PlchipDevice)device.Value).ClassName);
					node.Nodes.Add(device.Key, device.Key);
				}
			}

			cfgQuery = from dev in this.selectedPlchipDevices
						where dev.Value.ClassType == "Network"
						select dev;

			foreach (var device in cfgQuery)
				nodesNetwork.Nodes.Add(device.Key, device.Key);

			// Devices whose ClassType starts with "Device" and whose Display is not false are
			// placed by ClassBus: "Internal" goes to the Internal group, an empty ClassBus goes to
			// the Device group, and any other value goes under a matching bus node.
			cfgQuery = from dev in this.selectedPlchipDevices
						where dev.Value.ClassType != null && dev.Value.ClassType.StartsWith("Device")
						select dev;

			foreach (var device in cfgQuery)
			{
				if ((device.Value).Display != false)
				{
					if ((device.Value).ClassBus == "Internal")
					{
						nodesInternal.Nodes.Add(device.Key, device.Key);
					}
					else if ((device.Value).ClassBus != null && (device.Value).ClassBus.Length > 0)
					{
						TreeNode[] node = null;

						// The device's own "Bus" setting is tried first. After that come nodes
						// keyed by ClassBus in Internal and then in Bus. Find searches all levels
						// by key, and a result counts only when exactly one node matches.
						DeviceSetting deviceSetting = deviceSettings.GetProperties(device.Key);

						if (deviceSetting != null && deviceSetting.ContainsKey("Bus"))
							node = nodesBus.Nodes.Find(deviceSetting["Bus"], true);

						if (node == null || node.Length != 1)
						{
							node = nodesInternal.Nodes.Find(((PlchipDevice)device.Value).ClassBus, true);

							if (node == null || node.Length != 1)
							{
								node = nodesBus.Nodes.Find(((PlchipDevice)device.Value).ClassBus, true);

								if (node == null || node.Length != 1)
								{
									// With no single match, a new child labelled with the ClassBus
									// is added to the Bus group and the device is placed under it.
									var n = nodesBus.Nodes.Add(((PlchipDevice)device.Value).ClassBus);
									n.Nodes.Add(device.Key, device.Key);
									continue;
								}
							}
						}

						if (node != null && node.Length == 1)
						{
							node[0].Nodes.Add(device.Key, device.Key);
							continue;
						}
					}
					else
					{
						nodesDevice.Nodes.Add(device.Key, device.Key);
					}
				}
			}

			if (nodesBus.Nodes.Count > 0)
				treeView.Nodes.Add(nodesBus);

			if (nodesDevice.Nodes.Count > 0)
				treeView.Nodes.Add(nodesDevice);

			if (nodesInternal.Nodes.Count > 0)
				treeView.Nodes.Add(nodesInternal);

			if (nodesNetwork.Nodes.Count > 0)
				treeView.Nodes.Add(nodesNetwork);

			treeView.Sort();
			treeView.ExpandAll();
		}

		/// <summary>
		/// GetDevicePinName
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		public String GetDevicePinName(String device)
		{
			// Returns the pin name only for a selected device with exactly one pin; every other
			// case returns null.
			if (this.selectedPlchipDevices.ContainsKey(device))
				if (this.selectedPlchipDevices[device].plchipPins.Count == 1)
					return this.selectedPlchipDevices[device].plchipPins.Values[0].Name;

			return null;
		}
		#endregion

		#region DCPN
		/// <summary>
		/// ChangeDcpn
		/// </summary>
		/// <param name="newDcpn"></param>
		/// <returns></returns>
		internal Boolean ChangeDcpn(String newDcpn)
		{
			// Checks that the new part number exists before loading its device catalog.
			if (_Plchips.plchips.ContainsKey(newDcpn) == false)
			{
				MessageBox.Show(String.Format("Invalid DCPN: {0}", newDcpn));
				return false;
			}

			// Get the plchip and load it
			Plchip plchip_ = _Plchips.plchips[newDcpn];
			// Loading comes before the check below, which reads this chip's
			// SupportedPlchipDevices.
			_Plchips.plchips.LoadPlchipDevices(newDcpn);

			// Make sure selected plchip contains currently selected devices
			foreach (KeyValuePair<String, PlchipDevice> pair in this.selectedPlchipDevices)
				if (plchip_.SupportedPlchipDevices.ContainsKey(pair.Key) == false)
				{
					MessageBox.Show(String.Format("ERROR {0} is not supported", pair.Key));
					return false;
				}

			// Only the chip reference changes; the selected devices and reserved pins are kept as
			// they are.
			this.plchip = plchip_;
			return true;
		}
		#endregion

		#region PlchipConfigVariables

		/// <summary>
		/// _AddPlchipVariableList
		/// </summary>
		/// <param name="list"></param>
		/// <param name="cfgVar"></param>
		/// <returns></returns>
		private bool _AddPlchipVariableList(ref SortedList<string, PlchipConfigVariables> list, PlchipConfigVariables cfgVar)
		{
			// ref lets the field itself be created on first use. A second entry with the same
			// ioNum is refused and the first one is kept.
			if (list == null)
				list = new SortedList<string, PlchipConfigVariables>();
			else if (list.ContainsKey(cfgVar.ioNum))
				return false;

			list.Add(cfgVar.ioNum, cfgVar);

			return true;
		}

		/// <summary>
		/// AddPlchipVariableAddList
		/// </summary>
		/// <param name="cfgVar"></param>
		/// <returns></returns>
		internal bool AddPlchipVariableAddList(PlchipConfigVariables cfgVar)
		{
			return this._AddPlchipVariableList(ref this.plchipVariableAddList, cfgVar);
		}

		/// <summary>
		/// AddPlchipVariableRenameList
		/// </summary>
		/// <param name="oldName"></param>
		/// <param name="newName"></param>
		/// <param name="ioNum"></param>
		/// <returns></returns>
		internal bool AddPlchipVariableRenameList(String oldName, String newName, String ioNum)
		{
			// The rename is keyed by ioNum, so only one rename per IO number can be pending.
			PlchipConfigVariables cfgVar = new PlchipConfigVariables();
			cfgVar.OldVariableName = oldName;
			cfgVar.VariableName = newName;
			cfgVar.ioNum = ioNum;

			return this._AddPlchipVariableList(ref this.plchipVariableRenameList, cfgVar);
		}

		/// <summary>
		/// AddPlchipVariableRemoveList
		/// </summary>
		/// <param name="ioNum"></param>
		/// <returns></returns>
		internal bool AddPlchipVariableRemoveList(String ioNum)
		{
			// Removing cancels a pending add for the same ioNum, so a variable added and then
			// removed before closing is never created. The removal entry is queued anyway and only
			// deletes a variable that exists.
			if (this.plchipVariableAddList != null && this.plchipVariableAddList.ContainsKey(ioNum))
				this.plchipVariableAddList.Remove(ioNum);

			PlchipConfigVariables cfgVarRemove = new PlchipConfigVariables();
			cfgVarRemove.ioNum = ioNum;

			return this._AddPlchipVariableList(ref this.plchipVariableRemoveList, cfgVarRemove);
		}

		#endregion

	#region Required Methods

		/// <summary>
		/// TargetPropertiesClosed
		/// </summary>
		/// <param name="acceptChanges"></param>
		public void TargetPropertiesClosed(TargetFunctionInfo targetFunctionInfo, Boolean acceptChanges)
		{
			// On cancel or with no target info, nothing is applied and the pending lists stay
			// queued for a later close. The PLCHIP_PXX_Target gets its own close handling before
			// the lists are applied.
			if (targetFunctionInfo == null || acceptChanges == false)
				return;

			if (targetFunctionInfo.BaseTarget != null)
			{
				PLCHIP_PXX_Target plchipPxxTarget = targetFunctionInfo.BaseTarget as PLCHIP_PXX_Target;
				if (plchipPxxTarget != null)
					plchipPxxTarget.TargetPropertiesClosed(targetFunctionInfo, this, acceptChanges);
			}

			// Removals run before renames and additions. A variable queued for adding under an
			// ioNum that is also queued for removal is therefore not yet present when the removal
			// pass looks that ioNum up.
			if (this.plchipVariableRemoveList != null && this.plchipVariableRemoveList.Count > 0)
			{
				foreach (PlchipConfigVariables var in this.plchipVariableRemoveList.Values)
				{
					VarDef varDef;
					if ((varDef = LDData.VarDef_FindIONum(targetFunctionInfo, var.ioNum)) != null)
						LDData.VarDef_Delete(targetFunctionInfo, varDef.sName);
				}

				// Each list is cleared and set to null after it is applied, so a later close does
				// not apply it again.
				this.plchipVariableRemoveList.Clear();
				this.plchipVariableRemoveList = null;
			}

			{
				VarDef varDef;
				if (this.plchipVariableRenameList != null && this.plchipVariableRenameList.Count > 0)
				{
					foreach (PlchipConfigVariables var in this.plchipVariableRenameList.Values)
					{
						// Renames are found by IO number, so a rename whose variable no longer
						// exists is skipped.
						if ((varDef = LDData.VarDef_FindIONum(targetFunctionInfo, var.ioNum)) != null)
							LDData.VarDef_Rename(targetFunctionInfo, ref varDef, var.VariableName);
					}

					this.plchipVariableRenameList.Clear();
					this.plchipVariableRenameList = null;
				}

				if (this.plchipVariableAddList != null && this.plchipVariableAddList.Count > 0)
				{
					foreach (PlchipConfigVariables var in this.plchipVariableAddList.Values)
					{
						// Creates each queued variable with the name, IO number, description,
						// attribute and type captured when it was queued.
						LDData.VarDef_Add(targetFunctionInfo, var.VariableName, var.ioNum, var.VarDefDesc, var.VariableAttribute, var.VariableType);
					}

					this.plchipVariableAddList.Clear();
					this.plchipVariableAddList = null;
				}
			}
		}
		#endregion
		#region Target Methods

		/// <summary>
		/// PlchipTargetLoadDeviceOptions
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="deviceSetting"></param>
		/// <param name="plchipDevice"></param>
		/// <param name="dictOpt"></param>
		/// <param name="optionNames"></param>
		/// <returns></returns>
		internal bool PlchipTargetLoadDeviceOptions(TargetFunctionInfo targetFunctionInfo, DeviceSetting deviceSetting, PlchipDevice plchipDevice, Dictionary<string, string> dictOpt, params string[] optionNames)
		{
			// Parses a value such as "Baud=9600, Mode=Fast" into name/value pairs and copies those
			// whose name matches one of optionNames, ignoring case, into deviceSetting. Example:
			// with optionNames "baud", the entry is stored as deviceSetting["baud"] = "9600",
			// using the spelling from optionNames.
			if (dictOpt != null && dictOpt.ContainsKey("Options"))
			{
				String options = dictOpt["Options"];

				String[] results = options.Split(',');

				var rs = from opts in results
						 select new { opts, optArr = opts.Split('=') };

				var foundSetting = from myOpt in rs
								   from oName in optionNames
								   where String.Compare(myOpt.optArr[0].Trim(), oName, true) == 0
								   select new {Name = oName, Value = myOpt.optArr[1].Trim()};

				foreach (var set in foundSetting)
				{
					deviceSetting[set.Name] = set.Value;
				}

				// True means an Options entry was present, even if none of its names matched;
				// false means there was none to read.
				return true;
			}

			return false;
		}

		#endregion 
	}
}

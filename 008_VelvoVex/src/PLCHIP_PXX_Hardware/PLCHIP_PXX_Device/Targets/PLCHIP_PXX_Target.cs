/*
 * Represents a PLCHIP target whose definition is an XML document embedded as a manifest resource
 * in the executing assembly. The static Load validates that resource, reads its first Target
 * element and builds a target from it. The instance Load rereads the same resource and rebuilds
 * the expansion object from it. LoadTargetSupportedDevices and InitDefaultTargetSettings then read
 * I/O descriptions, GPIO, configured devices and supported devices into shared instance state
 * (dictIoDescriptions, GPIO, TargetSupportedDevices, expansion) and into a _PlchipConfig passed
 * in. TargetPropertiesClosed reconciles GPIO variables with the current device selection and drops
 * the expansion, so the instance Load must run again before expansion-dependent members see it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

using System.Xml.Linq;
using System.Xml.Schema;

using Telvotec.Collections;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.Controls;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets
{
	/// <summary>
	/// Instances come only from the static Load, since the constructor is protected; rcName lets
	/// each instance reopen its own XML resource later.
	/// </summary>
	internal class PLCHIP_PXX_Target : Target
	{
		#region Constructors
		/// <summary>
		/// The resource name is kept so the instance Load reads the same XML that the static Load
		/// validated.
		/// </summary>
		protected PLCHIP_PXX_Target(string rcName, string name, string description, PLCHIP_PXX_TargetInfo plchipInfo, enumTargetId id, bool bigEndian, string[] partNumbers) : base(name, description, id, bigEndian, partNumbers) 
		{
			this.rcName = rcName;
			this.targetInfo = plchipInfo;
		}

		/// <summary>
		/// Load the target from the specified resource stream.
		/// </summary>
		/// <returns></returns>
		public XDocument Load()
		{
			#region Continue
			{
				using(System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(this.rcName))
				{
					XDocument doc			= XDocument.Load(manifestResourceStream);

					#region Expansion
					// Only the first Expansion element anywhere in the document is used. The where
					// clause filters nothing.
					XElement expansion		=
						(
						from _a in doc.Descendants(ns + "Expansion")
						where true == true
						select
							_a
						).FirstOrDefault();

					// Each call replaces the expansion object, and sets it to null when the
					// element is absent, so state held by an earlier expansion is discarded.
					if(expansion != null)
					{
						this.expansion	= new PLCHIP_PXX_TargetExpansion(expansion);
					}
					else
					{
						this.expansion	= null;
					}
					#endregion

					// The parsed document is returned so callers can read its other sections
					// without opening the resource again.
					return doc;
				}
			}
			#endregion
		}
		#endregion

		#region Target overrides

		/// <summary>
		/// System.Version
		/// </summary>
		public override System.Version MinTgtVer { get { return this.targetInfo.MinTgtVer; } }

		/// <summary>
		/// Type
		/// Type of the target function information.
		/// </summary>
		public override Type TargetType
		{
			get
			{
				// Type.GetType returns null when the assembly-qualified name cannot be resolved.
				return Type.GetType("VelvoVex.Plchip_PXX_Target_TargetFunctionInfo, VelvoVex");
			}
		}

		/// <summary>
		/// Type
		/// Type of the target compiler.
		/// </summary>
		public override Type GenerateTargetCodeType
		{
			get
			{
				// Only a DCPN beginning "PLCHIP-P1" has a code generator. Any other DCPN, for
				// example one beginning "PLCHIP-P2", yields null.
				if(this.targetInfo.DCPN.StartsWith("PLCHIP-P1"))
				{
					return Type.GetType("VelvoVex.Compile.PLCHIP_P1X_GenerateTargetCode, VelvoVex");
				}

				#region Not Supported
				return null;
				#endregion
			}
		}
		public PLCHIP_PXX_TargetExpansion Expansion { get { return this.expansion; } }
		internal string Dcpn { get { return this.targetInfo.DCPN; } }

		/// <summary>
		/// Dictionary of the target supported device settings.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, string> GetTargetSupportedDeviceSettings(string deviceName)
		{
			// The base result may be null. A dictionary is created only when an expansion with
			// current supported boards exists.
			var dictionary = base.GetTargetSupportedDeviceSettings(deviceName);

			#region CurrentSupportedExpansion
			if(this.expansion != null)
			{
				var currentSupportedExpansion	= this.expansion.CurrentSupportedExpansion;

				// The query below skips slots whose selected board is "None" and looks up each
				// remaining board by its selected name, which must therefore be a key of
				// SupportedExpansionBoards. It keeps boards whose TargetSupportedDevices contain
				// deviceName and yields that device's settings dictionary.
				if(currentSupportedExpansion != null)
				{
					#region Expansion Boards
					/*
					From the current supported expansion boards
					find the deviceName setting.
					*/
					var deviceSettings			= 
						from a
						in currentSupportedExpansion
						where
							a.SelectedExpansionBoardName != "None"
						select
							a.SupportedExpansionBoards[a.SelectedExpansionBoardName]
						into b 
						where 
							b.TargetSupportedDevices != null && b.TargetSupportedDevices.Count > 0 
						select 
							b.TargetSupportedDevices
						into c
						where
							c != null 
						&&
							c.ContainsKey(deviceName)
						select
							c
						[
							deviceName
						];
							
					// This is an identity projection. Both queries are deferred and run only in
					// the foreach below.
					var deviceSettingsList		= 
						from a 
						in deviceSettings
						select
							a
						;
						
					if(dictionary == null)
					{
						dictionary	= new Dictionary<string, string>();
					}

					foreach(var a in deviceSettingsList)
					{
						// Each board's settings are merged in turn. For a group of values, the
						// lambda keeps only the first and the last, joined by a comma: a group of
						// "3" and "7" gives "3,7", and a group of three values drops the middle
						// one.
						dictionary	= Telvotec.Collections.Extensions.Merge
							(dictionary, a, group => 
							    {
									return group.First() + "," + group.Last();
								});
					}
					#endregion
				}
			}
			#endregion

			return dictionary;
		}

		/// <summary>
		/// Target enumLicenseOptions 
		/// </summary>
		public override enumLicenseOptions LicenseOptions
		{
			get
			{
				// Every PLCHIP target grants all four analog and digital I/O license options.
				const enumLicenseOptions tlicenseOptions =
						enumLicenseOptions.LicenseAnalogInputs 
					|	enumLicenseOptions.LicenseAnalogOutputs
					|	enumLicenseOptions.LicenseDigitalInputs
					|	enumLicenseOptions.LicenseDigitalOutputs;

				return tlicenseOptions;
			}
		}

		#endregion

		#region Load
		/// <summary>
		/// Load the target from the specified XmlSchemaSet and resource name.
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="rc">rc ex. VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets.P100.xml</param>
		/// <returns>If the target exists, and the target is the expected plchip target then a PLCHIP_PXX_Target</returns>
		internal static PLCHIP_PXX_Target Load(XmlSchemaSet schema, string rc)
		{
			using(System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(rc))
			{
				XDocument doc		= XDocument.Load(manifestResourceStream);

				#region Verify Schema
				bool errors			= false;

				// With a null schema, no validation is done and the document is accepted as is.
				if(schema != null)
				{
					// Each validation error shows its own dialog and sets errors, so one document
					// can raise several dialogs. Any error makes Load return null.
					doc.Validate(
						schemas		: schema, 
						validationEventHandler
									: (o1, e1) => 
										{
											ErrorMessageBox.ShowDialog(e1.Message);		
											errors = true;
											return;
										});

				}
				#endregion Verify Schema

				if(!errors)
				{
					// A document with any other root name, or the same name outside ns, yields
					// null.
					if(doc.Root.Name == ns + "PLCHIP_PXX_Target")
					{
						#region Target
						var target								= 
							(
							from targetElement 
							in doc.Descendants(ns + "Target") 
							select
								new
								{
									// Only the first Target element is read. Name, Description,
									// PLCHIP/DCPN and PLCHIP/MinTgtVer must be present, because
									// .Value is read directly. TargetId is kept as an element so
									// that it may be absent.
									Name					= targetElement.Elements(ns + "Name").FirstOrDefault().Value,
									Description				= targetElement.Elements(ns + "Description").FirstOrDefault().Value,
									plchipDCPN				= targetElement.Elements(ns + "PLCHIP").Elements(ns + "DCPN").FirstOrDefault().Value,
									plchipTargetId			= targetElement.Elements(ns + "PLCHIP").Elements(ns + "TargetId").FirstOrDefault(),
									plchipMinTgtVersion		= targetElement.Elements(ns + "PLCHIP").Elements(ns + "MinTgtVer").FirstOrDefault().Value,
									PartNumbers				= 
										(	
										from d 
										in targetElement.Elements(ns + "PartNumbers").Descendants(ns + "PartNumber") 
										select d.Value
										).ToArray()
								}
							).FirstOrDefault();
						#endregion Target

						if(target != null)
						{
							
							#region DCPN
							// The id comes out as follows. If TargetId is present but does not
							// parse, the result is null. If TargetId is absent, or parses to 0,
							// and the DCPN begins "PLCHIP-P", the id is 0x3800. Otherwise it stays
							// 0 and the result is null. For example, TargetId "0" with DCPN
							// "PLCHIP-P13" gives 0x3800.
							uint id										= 0;

							if(target.plchipTargetId != null && !Parse.TryParseUInt32(target.plchipTargetId.Value, out id))
							{
								return null;
							}
							else if(id == 0 && target.plchipDCPN.StartsWith("PLCHIP-P"))
							{
								id										= 0x3800;
							}
							#endregion

							if(id != 0)
							{
								#region Info
								PLCHIP_PXX_TargetInfo info	= new PLCHIP_PXX_TargetInfo
								{
									DCPN		= target.plchipDCPN,
									TargetId	= id,
									MinTgtVer	= Version.Parse(target.plchipMinTgtVersion),
								};
								#endregion Info

								// PLCHIP targets are always created little-endian, and the
								// resource name is stored for the instance Load.
								return new PLCHIP_PXX_Target(rc, target.Name, target.Description, info, (enumTargetId)id, false, target.PartNumbers);
							}
						}
					}
				}
			}

			return null;
		}


		private void LoadIoDescriptions(XElement descs, string partNumber)
		{
			// The dictionary is replaced on each call, so descriptions loaded for an earlier part
			// number are discarded. Each of the four categories is then added at most once.
			dictIoDescriptions	= new Dictionary<string, List<string>>();

			_LoadIoDescriptions(descs, partNumber, "DigitalInputs");
			_LoadIoDescriptions(descs, partNumber, "DigitalOutputs");

			_LoadIoDescriptions(descs, partNumber, "AnalogInputs");
			_LoadIoDescriptions(descs, partNumber, "AnalogOutputs");
		}


		/// <summary>
		/// Load the target's gpio elements.
		/// </summary>
		/// <param name="gpio"></param>
		/// <returns></returns>
		internal static TargetSupportedGPIOList LoadTargetGPIO(_PlchipConfig plchipConfig, XElement gpio)
		{
			TargetSupportedGPIOList gpioDevs		= new TargetSupportedGPIOList();
			_LoadTargetGPIO(plchipConfig, gpio, gpioDevs, "Inputs");
			_LoadTargetGPIO(plchipConfig, gpio, gpioDevs, "Outputs");

			// Null, rather than an empty list, signals that neither Inputs nor Outputs produced an
			// entry. InitDefaultTargetSettings tests for that null.
			return gpioDevs.Count > 0 ? gpioDevs : null;
		}
		private static void _LoadTargetGPIO(_PlchipConfig plchipConfig, XElement gpio, TargetSupportedGPIOList gpioDevs, string type)
		{
			// All elements of this name at any depth under gpio are taken, so several Inputs
			// blocks are combined.
			var gpioSettings						= 
				from _a in gpio.Descendants(ns + type) 
				where true == true 
				select
					_a;

			if(gpioSettings != null && gpioSettings.Count() > 0)
			{
				/*
				Elements are named Device.
				GPIO is the index.
				Name is the name of the variable representing the GPIO.

				The GPIO elements themselves mean nothing. They are used simply for organization.
				*/
				var gdevs	=
					from 
						_i 
					in 
						gpioSettings.Elements()
					where
						_i.Attribute("GPIO")	!= null
					&&
						_i.Attribute("Name")	!= null
					select
						new
						{
							Name							= 	_i.Attribute("Name").Value,
							GPIO							=	int.Parse(_i.Attribute("GPIO").Value),
							DependantDevice					=	_i.Attribute("DependantDevice"),
							VarDefDesc						=	_i.Attribute("VarDefDesc"),
						};

				if(gdevs.Count() > 0)
				{
					// Keys are "GPIO" plus the index, so GPIO="5" becomes "GPIO5", the same form
					// used for reserved pins and for SupportedPlchipDevices lookups. ToDictionary
					// throws if two entries of one type share an index. DependantDevice and
					// VarDefDesc become null when absent.
					gpioDevs[type]							= gdevs.ToDictionary
						(
						_i									=> "GPIO" + _i.GPIO, 
						_i									=>	new TargetSupportedGPIO
								(
								_i.Name,
								_i.GPIO,
								_i.DependantDevice != null ? _i.DependantDevice.Value : null,
								_i.VarDefDesc != null ? _i.VarDefDesc.Value : null
								)
						);
				}
			}
		}


		/// <summary>
		/// Load attributes are to be saved with a supported device.
		/// </summary>
		/// <param name="dev"></param>
		/// <param name="devName"></param>
		/// <param name="supportedDevs"></param>
		private static void _LoadSupportDeviceAttributes(_PlchipConfig plchipConfig, XElement dev, string devName, TargetSupportedDevices supportedDevs)
		{
			Dictionary<string, string> devAttributes	= null;

			#region Continue
			// The first occurrence of a device name wins, and later elements with the same name
			// are ignored.
			if(!supportedDevs.ContainsKey(devName))
			{
				#region Load Attributes
				foreach(var devAttr in dev.Attributes())
				{
					// The XName comparison matches only the unqualified Name attribute. Every
					// other attribute is stored by local name with surrounding spaces trimmed. A
					// device with no other attributes is stored with a null dictionary.
					if(devAttr.Name != "Name")
					{
						#region Init devAttributes
						if(devAttributes == null)
						{
							devAttributes						= new Dictionary<string, string>();
						}
						#endregion

						#region Add	
						devAttributes.Add(devAttr.Name.LocalName, devAttr.Value.Trim(' '));
						#endregion
					}
				}
				#endregion

				supportedDevs.Add(devName, devAttributes);
			}
			#endregion
		}

		/// <summary>
		/// Load the target supported device elements.
		/// </summary>
		/// <param name="supDev"></param>
		/// <returns></returns>
		internal static void LoadTargetSupportedDevices(_PlchipConfig plchipConfig, XElement supDev, TargetSupportedDevices targetSupportedDevices)
		{
			// Only direct children of the SupportedDevices element are read. Children without Name
			// are skipped silently.
			foreach(var _a in supDev.Elements())
			{
				XAttribute nameAttribute						= _a.Attribute("Name");

				if(nameAttribute != null)
				{
					string devName								= nameAttribute.Value;

					#region Load Attributes
					// An unsupported name shows one dialog per element and is not recorded.
					if(!plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(devName))
					{
						ErrorMessageBox.ShowDialog(string.Format("ERROR Device: {0}, is not supported by: {1}", devName, plchipConfig.plchip.Dcpn));
					}
					else
					{
						_LoadSupportDeviceAttributes(plchipConfig, _a, nameAttribute.Value, targetSupportedDevices);
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Load the target configured device elements.
		/// </summary>
		/// <param name="cfgdevs"></param>
		/// <returns></returns>
		internal static void LoadConfiguredDevices(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, XElement cfgDevs, string partNumber, TargetSupportedDevices targetSupportedDevices)
		{
			// Unlike supported devices, Device elements are taken from any depth below cfgDevs.
			var devices		= 
				from a 
				in cfgDevs.Descendants(ns + "Device") 
				where 
					true == true 
				select
					a
					;

			if(devices.Count() > 0)
			{
				#region Devices
				foreach(var device in devices)
				{
					XAttribute nameAttribute						= device.Attribute("Name");

					if(nameAttribute != null)
					{
						string devName								= nameAttribute.Value;

						#region Load Attributes
						if(!plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(devName))
						{
							ErrorMessageBox.ShowDialog(string.Format("ERROR Device: {0}, is not supported by: {1}", devName, plchipConfig.plchip.Dcpn));
						}
						else
						{
							#region Load Device Support Device Attributes
							// Attributes are recorded even when targetFunctionInfo is null, which
							// is how LoadTargetSupportedDevices uses this method.
							_LoadSupportDeviceAttributes(plchipConfig, device, devName, targetSupportedDevices);
							#endregion

							#region Load Variables
							/*
							If this is the VerifyLd.exe version then TargetFunctionInfo will be null
							and the devices cannot be updated.
							*/
							if(targetFunctionInfo != null)
							{
								#region Device
								/*
								partNumber is necessary because the PL32/25 I/O list is based on the target partNumber.
								*/
								if(partNumber == null || targetSupportedDevices.IsSupported(devName, partNumber))
								{
									#region Load Device
									// A device is selected only when targetFunctionInfo is
									// non-null, partNumber is null or the device supports it, the
									// device is not already selected, and
									// PlchipTargetLoadDeviceSettings returns true. Devices that
									// are already selected are left unchanged.
									if(!plchipConfig.SelectedPlchipDevices.ContainsKey(devName))
									{
										var plchipDevice								= plchipConfig.plchip.SupportedPlchipDevices[devName];

										if(DeviceTypeList.PlchipTargetLoadDeviceSettings(targetFunctionInfo, plchipConfig, plchipDevice, device))
										{
											plchipConfig.AddSelectedDevice(targetFunctionInfo, plchipDevice, enumVariableTypes.None);
										}
									}
									#endregion
								}
								#endregion
							}
							#endregion
						}
						#endregion
					}
				}
				#endregion Devices
			}
		}


		/// <summary>
		/// Load the target io descriptions for a partNumber.
		/// </summary>
		/// <param name="descs"></param>
		/// <param name="partNumber"></param>
		private void _LoadIoDescriptions(XElement descs, string partNumber, string type)
		{
			var ioDescs					=
				from 
					_d 
				in 
					descs.Descendants(ns + type)
				where
					true == true
				select
					_d;

			if(ioDescs != null && ioDescs.Count() > 0)
			{
				List<string> descriptions							= new List<string>();

				foreach(var item in ioDescs)
				{
					XAttribute partNumbersAttribute					= item.Attribute("PartNumbers");

					if(partNumbersAttribute != null)
					{
						// Only spaces at the ends of the whole attribute are trimmed. "P100,P200"
						// matches part number "P200", but "P100, P200" yields " P200", which does
						// not. A null partNumber matches no list, so only entries without
						// PartNumbers remain.
						string partNr								= partNumbersAttribute.Value.Trim(' ');
						string[] partNrs							= partNr.Split(',');

						if(!partNrs.Contains(partNumber))
						{
							continue;
						}
					}

					XAttribute descriptionAttribute					= item.Attribute("Description");
					// An entry that passes the filter but has no Description adds nothing.
					if(descriptionAttribute != null)
					{
						descriptions.Add(descriptionAttribute.Value);
					}
				}

				if(descriptions.Count > 0)
				{
					dictIoDescriptions.Add(type, descriptions);
				}
			}
		}


		/// <summary>
		/// verify target elements against a specific plchip and an optional target part number.
		/// </summary>
		/// <param name="args">plchipConfig, partNumber</param>
		/// <returns></returns>
		public override bool LoadTargetSupportedDevices(params object[] args)
		{
			#region Validate
			// args[0] must be a _PlchipConfig and args[1] the part number. A wrong type for
			// args[1] becomes null, which is allowed and disables part-number filtering.
			if(args == null || args.Length < 2)
			{
				return false;
			}

			var plchipConfig								= args[0] as _PlchipConfig;
			var partNumber									= args[1] as string;

			if(plchipConfig == null)
			{
				return false;
			}
			#endregion

			// This also rebuilds the expansion object from the resource.
			XDocument doc									= this.Load();

			if(doc == null)
			{
				return false;
			}

			#region Continue
			{
				#region IO Descriptions
				XElement iodescs							= 
					(
					from _c in doc.Descendants(ns + "IODescriptions")
					where true == true
					select
						_c
					).FirstOrDefault();

				if(iodescs != null)
				{
					LoadIoDescriptions(iodescs, partNumber);
				}
				#endregion


				#region Configured Devices
				XElement cfgdevs						= 
					(
					from _c in doc.Descendants(ns + "Devices")
					where true == true
					select
						_c
					).FirstOrDefault();

				if(cfgdevs != null)
				{
					#region Validate TargetSupportedDevices
					if(this.TargetSupportedDevices == null)
					{
						this.TargetSupportedDevices				= new TargetSupportedDevices();
					}
					#endregion


					// Configured devices are read before supported devices. Because the first
					// occurrence wins, attributes from Devices take precedence for duplicate
					// names. With a null TargetFunctionInfo, only attributes are recorded and
					// nothing is selected.
					LoadConfiguredDevices
						(
						null/*targetFunctionInfo*/, 
						plchipConfig, 
						cfgdevs, 
						partNumber,
						this.TargetSupportedDevices
						);
				}
				#endregion

				#region Supported Devices
				XElement supdevs						= 
					(
					from _a in doc.Descendants(ns + "SupportedDevices")
					where true == true
					select
						_a
					).FirstOrDefault();

				if(supdevs != null)
				{
					#region Validate TargetSupportedDevices
					if(this.TargetSupportedDevices == null)
					{
						this.TargetSupportedDevices				= new TargetSupportedDevices();
					}
					#endregion


					LoadTargetSupportedDevices(plchipConfig, supdevs, this.TargetSupportedDevices);
				}
				#endregion
			}
			#endregion

			return true;
		}
		#endregion


		#region Property Page Events
		/// <summary>
		/// Each property joins that category's descriptions with CRLF, or returns null when none
		/// were loaded.
		/// </summary>
		public override string TargetDigitialInputs
		{
			get
			{
				return _GetIoDescriptions("DigitalInputs");
			}
		}

		public override string TargetDigitialOutputs
		{
			get
			{
				return _GetIoDescriptions("DigitalOutputs");
			}
		}


		public override string TargetAnalogInputs
		{
			get
			{
				return _GetIoDescriptions("AnalogInputs");
			}
		}

		public override string TargetAnalogOutputs
		{
			get
			{
				return _GetIoDescriptions("AnalogOutputs");
			}
		}

		/// <summary>
		/// Display the DevicePropertiesWindow.
		/// </summary>
		/// <param name="ezPacket"></param>
		public override void DisplayDevicePropertiesDialog(TelvotecEZLadderPacket ezPacket)
		{
			#region Validate
			if(ezPacket == null)
			{
				return;
			}
			#endregion

			DevicePropertiesWindow devicePropertiesDialog	= new DevicePropertiesWindow(ezPacket);
			// When there is an active window, the dialog is owned by it. A handle of 0 means there
			// is none, and the dialog opens without an owner.
			int hwnd										= Win32.User.GetActiveWindow();

			if(hwnd != 0)
			{

				var w										= new System.Windows.Interop.WindowInteropHelper(devicePropertiesDialog);
				w.Owner										= new System.IntPtr(hwnd);
			}
			
			devicePropertiesDialog.ShowDialog();
		}

		/// <summary>
		/// Reset
		/// </summary>
		public override void Reset()
		{
			base.Reset();
		}
		#endregion

		#region GPIO
		/// <summary>
		/// Initialize the target's default settings.
		/// </summary>
		/// <param name="xDoc"></param>
		/// <param name="targetFunctionInfo"></param>
		internal void InitDefaultTargetSettings(XDocument xDoc, TargetFunctionInfo targetFunctionInfo, ref _PlchipConfig plchipConfig, string dcpn, string partNumber)
		{
			#region Validate PLCHIP
			// An unknown DCPN shows a dialog and returns before plchipConfig or any target state
			// is touched.
			if(!_Plchips.plchips.ContainsKey(dcpn))
			{
				ErrorMessageBox.ShowDialog(string.Format("ERROR Finding PLCHIP DCPN: {0}", dcpn));
				return;
			}
			#endregion

			#region PlchipConfig, LoadPlchipDevices
			// A config is created only when the caller passes null, and it reaches the caller
			// through the ref parameter.
			if(plchipConfig == null)
			{
				plchipConfig						= new _PlchipConfig(_Plchips.plchips[dcpn]);
			}

			// The DCPN's devices are loaded before GPIO and device lookups use
			// SupportedPlchipDevices.
			_Plchips.plchips.LoadPlchipDevices(dcpn);
			#endregion


			#region ReservedPins
			XElement reservedPins					= 
				(	
				from _r 
				in xDoc.Descendants(ns + "ReservedPins") 
				select
					_r
				).FirstOrDefault();

			if(reservedPins != null)
			{
				XAttribute pins			= reservedPins.Attribute("Pins");

				#region Pins
				if(pins != null && pins.Value.Length > 0)
				{
					// Pins="3,4,,7" reserves GPIO3, GPIO4 and GPIO7, with the empty entry skipped.
					// Entries are not trimmed.
					string[] pinstrs	= pins.Value.Split(',');

					foreach(string pinstr in pinstrs)
					{
						if(pinstr.Length > 0)
						{
							plchipConfig.AddReservedPins("GPIO" + pinstr);
						}
					}
				}
				#endregion
			}
			#endregion

			#region GPIO
			XElement devGPIO					= 
				(	
				from _g 
				in xDoc.Descendants(ns + "GPIO") 
				select
					_g
				).FirstOrDefault();

			if(devGPIO != null)
			{
				// GPIO is overwritten on each call and may become null, in which case no GPIO
				// defaults are applied.
				this.GPIO						= LoadTargetGPIO(plchipConfig, devGPIO);

				if(this.GPIO != null)
				{
					// Inputs are processed before Outputs, so an Input entry whose pins are taken
					// first can block an Output entry that uses the same pins.
					var gpioSettings				= targetFunctionInfo.DeviceSettings.AddProperties("GPIO");

					this.InitDefaultTargetGPIO(targetFunctionInfo, plchipConfig, gpioSettings, "Inputs", enumVariableTypes.Input);
					this.InitDefaultTargetGPIO(targetFunctionInfo, plchipConfig, gpioSettings, "Outputs", enumVariableTypes.Output);
				}
			}
			#endregion

			#region Devices
			XElement devDevices					= 
				(	
				from _d 
				in xDoc.Descendants(ns + "Devices") 
				select
					_d
				).FirstOrDefault();

			if(devDevices != null)
			{
				#region Validate TargetSupportedDevices
				if(this.TargetSupportedDevices == null)
				{
					this.TargetSupportedDevices			= new TargetSupportedDevices();
				}
				#endregion

				// Configured devices are handled here with the real TargetFunctionInfo, so they
				// can be selected, not just recorded.
				LoadConfiguredDevices
					(
					targetFunctionInfo, 
					plchipConfig, 
					devDevices, 
					partNumber,
					this.TargetSupportedDevices
					);
			}
			#endregion

			#region SupportedDevices
			XElement supppotedDevices			= 
				(	
				from _s 
				in xDoc.Descendants(ns + "SupportedDevices") 
				select
					_s
				).FirstOrDefault();

			if(supppotedDevices != null)
			{
				#region Validate TargetSupportedDevices
				if(this.TargetSupportedDevices == null)
				{
					this.TargetSupportedDevices			= new TargetSupportedDevices();
				}
				#endregion

				LoadTargetSupportedDevices(plchipConfig, supppotedDevices, this.TargetSupportedDevices);
			}
			#endregion

			#region Expansion
			// The expansion is only present if the instance Load ran, found an Expansion element,
			// and TargetPropertiesClosed has not cleared it since.
			if(this.expansion != null)
			{
				this.expansion.Update(targetFunctionInfo, plchipConfig, partNumber);
			}
			#endregion
		}

		/// <summary>
		/// Initialize the target's default settings.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="devSet"></param>
		/// <param name="varType"></param>
		internal void InitDefaultTargetGPIO(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting devSet, string type, enumVariableTypes varType)
		{
			// The static overload dereferences gpio, so this instance form needs GPIO to have been
			// loaded.
			InitDefaultTargetGPIO(targetFunctionInfo, plchipConfig, gpio: this.GPIO, devSet: devSet, type: type, varType: varType);
		}

		/// <summary>
		/// Initialize the target's default settings.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="gpio"></param>
		/// <param name="varType"></param>
		internal static void InitDefaultTargetGPIO(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, TargetSupportedGPIOList gpio, DeviceSetting devSet, string type, enumVariableTypes varType)
		{
			if(gpio.ContainsKey(type))
			{
				var devices							= new PlchipDevices();

				#region Parse Devices
				// The device list already stored under this type is parsed, missing GPIO devices
				// are appended, and the result is written back.
				devices.Parse(null, devSet[type], plchipConfig.selectedPlchipDevices);
				#endregion

				foreach(var g in gpio[type])
				{
					#region Add Device
					/*
					Always add the device in the event that a dependant device is now valid.

					The default GPIO was not checked for available dependencies in the event that 
					a dependant device was not selected but is now valid:
					*/
					if(!devices.ContainsKey(g.Key))
					{
						#region Continue

						// The dependency is satisfied when the entry names none or when the named
						// device is currently selected.
						bool dependantDevice			= g.Value.DependantDevice == null || plchipConfig.selectedPlchipDevices.ContainsKey(g.Value.DependantDevice);

						{
							#region Add Device
							// An entry whose dependency is unmet is skipped silently, and so is
							// one whose pins are already used. A satisfied dependency on a device
							// that the PLCHIP does not support shows an error dialog.
							if
								(
								dependantDevice
							&&
								plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(g.Key)
								)
							{
								#region SelectedPlchipDevices
								var plchipDevice		= plchipConfig.plchip.SupportedPlchipDevices[g.Key];

								if(!plchipConfig.IsDevicePinsUsed(plchipDevice))
								{
									if(!plchipConfig.AddSelectedDevice(targetFunctionInfo, plchipDevice, varType, g.Value, null))
									{
										ErrorMessageBox.ShowDialog(string.Format("ERROR Adding {0} -> {1}", g.Key, g.Value.Name));
									}
									else
									{
										devices.Add(plchipDevice);
									}
								}
								#endregion
							}
							else if(dependantDevice)
							{
								ErrorMessageBox.ShowDialog(string.Format("ERROR Adding {0} -> {1}", g.Key, g.Value.Name));
							}
							#endregion
						}
						#endregion
					}
					#endregion
				}

				// The setting is rewritten even when no device was added.
				devSet[type]							= devices.ToString();
			}
		}
		#endregion

		#region EzPacketExpansionBoardEvent
		/// <summary>
		/// PropertyPageWindow Closed.
		/// </summary>
		internal void TargetPropertiesClosed(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, bool acceptChanges)
		{
			// The "GPIO" settings and this.GPIO are both dereferenced below, so
			// InitDefaultTargetSettings must have loaded them.
			var gpioSettings				= targetFunctionInfo.DeviceSettings.GetProperties("GPIO");

			#region GPIO.Inputs
			{
				_UpdateGpgioVariables(targetFunctionInfo, plchipConfig, gpioSettings, "Inputs", enumVariableTypes.Input);
			}
			#endregion

			#region GPIO.Outputs
			{
				_UpdateGpgioVariables(targetFunctionInfo, plchipConfig, gpioSettings, "Outputs", enumVariableTypes.Output);
			}
			#endregion

			// After the dialog closes, the expansion is dropped. GetTargetSupportedDeviceSettings
			// then returns only base settings until Load runs again.
			this.expansion					= null;
		}

		/// <summary>
		/// Update the target's io variables.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="devSet"></param>
		/// <param name="varType"></param>
		private void _UpdateGpgioVariables(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting devSet, string type, enumVariableTypes varType)
		{
			#region Continue
			if(devSet.ContainsKey(type) && this.GPIO.ContainsKey(type))
			{
				var devices							= new PlchipDevices();
				bool devicesWasModified				= false;

				#region Parse Devices
				devices.Parse(null, devSet[type], plchipConfig.selectedPlchipDevices);
				#endregion

				#region GPIO
				foreach(var g in this.GPIO[type])
				{
					// This is false for entries with no dependant device, so the removal test
					// below affects only entries that are missing from the list.
					bool selected					= g.Value.DependantDevice != null ? plchipConfig.selectedPlchipDevices.ContainsKey(g.Value.DependantDevice) : false;

					#region Add Device
					if
						(
						!devices.ContainsKey(g.Key) 
					&&
						g.Value.DependantDevice != null
					)
					{
						if(selected)
						{
							// The GPIO key must exist in SupportedPlchipDevices. The result of
							// AddSelectedDevice is ignored, and the device is listed even if
							// adding it fails.
							var plchipDevice		= plchipConfig.plchip.SupportedPlchipDevices[g.Key];

							/*
							Do not allow I/O with pin conflicts to be added.
							*/
							if(!plchipConfig.IsDevicePinsUsed(plchipDevice))
							{
								#region Add I/O Variable
								plchipConfig.AddSelectedDevice(targetFunctionInfo, plchipDevice, varType, g.Value, null);
								devices.Add(plchipDevice.Name, plchipDevice);
								#endregion

								devicesWasModified		= true;
							}
						}
					}
					#endregion
						
					#region Remove Device
					// An entry is queued for removal when it is absent from the list or when its
					// dependency is no longer selected. If GPIO5 depends on a device that was just
					// deselected, GPIO5 is queued even though the saved list still contains it.
					if
						(
						!devices.ContainsKey(g.Key)
					||
						 (g.Value.DependantDevice != null && !selected)
						)
					{
						plchipConfig.AddPlchipVariableRemoveList(g.Key);
					}
					#endregion
				}
				#endregion
    
				// Only additions trigger a save. Queued removals leave the stored list unchanged.
				if(devicesWasModified)
				{
					#region Save
					devSet[type]					= devices.ToString();
					#endregion
				}
			}
			#endregion
		}
		#endregion

		private string _GetIoDescriptions(string type)
		{
			if(dictIoDescriptions != null && dictIoDescriptions.ContainsKey(type))
			{
				string description									= "";

				// Descriptions are separated by CRLF without a trailing one, so ["DI1","DI2"]
				// gives "DI1\r\nDI2".
				foreach(string desc in dictIoDescriptions[type])
				{
					#region Append description
					
					if(description.Length > 0)
					{
						description += "\r\n";
					}

					description									+= desc;
					#endregion
				}

				return description;
			}

			return null;
		}

		/// <summary>
		/// Returns true if all ExpansionBoards are supported.
		/// </summary>
		/// <returns></returns>
		internal bool AreExpansionBoardsValid(string partNumber, out List<string> unsupportedItems)
		{
			unsupportedItems	= null;

			#region Validate
			// With no expansion there is nothing to check, so the method reports valid and leaves
			// unsupportedItems null.
			if(expansion == null)
			{
				return true;
			}
			#endregion
			
			return expansion.AreExpansionBoardsValid(partNumber, out unsupportedItems);	
		}


		#region Data
		/// <summary>
		/// This is the manifest resource name that the instance Load reopens.
		/// </summary>
		protected string			rcName;
		private PLCHIP_PXX_TargetInfo targetInfo;

		/// <summary>
		/// Set by the instance Load and cleared by TargetPropertiesClosed. Null means there is no
		/// expansion data.
		/// </summary>
		private PLCHIP_PXX_TargetExpansion			expansion;

		/// <summary>
		/// All element lookups are qualified with this namespace. Attributes are read unqualified.
		/// </summary>
		public static XNamespace ns			= "urn:schemas-telvotec-com:Telvotec-EZ";

		/// <summary>
		/// Dictionary of I/O descripions.
		/// </summary>
		Dictionary<string, List<string>> dictIoDescriptions;
		#endregion
	}
}

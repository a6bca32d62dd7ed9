/*
 * Reads device descriptions from XML into PlchipDevice objects, each with its pins, and keeps sets
 * of devices in lists sorted by name. PlchipDevice.Load walks one Device element and hands a Pins
 * child to PlchipPins.Load, which in turn hands each Pin child to PlchipPin.Load. All three share
 * one XmlReader, and each leaves it positioned so its caller can go on reading. PlchipDevices
 * fills itself from a comma-separated name string or by looking names up in a _PlchipConfig; its
 * config-taking Add and Delete overloads also call AddSelectedDevice or RemoveSelectedDevice on
 * that config.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Telvotec.Controls;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using LDVerify.Compile;

#endregion

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    public class PlchipDevice
    {
        protected string _Name;
        public string Name { get { return _Name; } }

        protected string _Description;
        public string Description { get { return _Description; } }

        protected string _InitFunction;
        public string InitFunction { get { return _InitFunction; } }

        protected string _ResetFunction;
        public string ResetFunction { get { return _ResetFunction; } }

        protected string _ClassType;
        public string ClassType { get { return _ClassType; } }

        protected string _ClassName;
        public string ClassName { get { return _ClassName; } }

        protected string _ClassDriver;
        public string ClassDriver { get { return _ClassDriver; } }

        protected string _ClassDriver2;
        public string ClassDriver2 { get { return _ClassDriver2; } }

        protected string _ClassBus;
        public string ClassBus { get { return _ClassBus; } }

        protected bool _Display;
        public bool Display { get { return _Display; } }

        protected bool _Shared;
        public bool Shared { get { return _Shared; } }

        protected string _Flags;
        public string Flags { get { return _Flags; } }

        protected enumVariableAttributes _VarType;
        public enumVariableAttributes VarType
        {
            get { return _VarType; }
        }

        /// <summary>
        /// Exposed read-only; Load does not assign it.
        /// </summary>
        internal enumVariableTypes configVarType;
        public enumVariableTypes ConfigVarType { get { return configVarType; } }

        internal bool configInitOutputState;
        public bool ConfigInitOutputState { get { return configInitOutputState; } }
        /// <summary>
        /// Stays null until Load meets a Pins element.
        /// </summary>
        internal PlchipPins plchipPins;
        public PlchipPins SupportedPlchipPins { get { return plchipPins; } }

        public PlchipDevice()
        {
        }

        /// <summary>
        /// Fills the fields from the children of a Device element until its end tag or the end of
        /// input. Every recognised child is stored whether or not the DCPN matches. The result only
        /// reports whether some DCPN child equalled dcpn exactly (case-sensitive string.Compare).
        /// </summary>
        public bool Load(string dcpn, XmlReader xml)
        {
            string sTemp;
            bool bFoundDCPN = false;
            while (xml.Read() )
            {
                if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "Device")
                    break;
                // Each ReadElementContentAs call consumes the whole element and leaves the reader
                // on the next node, so consecutive siblings are handled here without an outer
                // Read. A whitespace or end node falls back to the outer loop. An unrecognised
                // element is entered with Read, so its children are dispatched as if they were
                // direct children of Device.
                while( xml.NodeType == XmlNodeType.Element )
                {
                    if (xml.Name == "DCPN")
                    {
                        sTemp = xml.ReadElementContentAsString();
                        if (string.Compare(sTemp, dcpn) == 0)
                            bFoundDCPN = true;
                    }
                    else if (xml.Name == "Name")
                        _Name = xml.ReadElementContentAsString();
                    else if (xml.Name == "Description")
                        _Description = xml.ReadElementContentAsString();
                    else if (xml.Name == "InitFunction")
                        _InitFunction = xml.ReadElementContentAsString();
                    else if (xml.Name == "ResetFunction")
                        _ResetFunction = xml.ReadElementContentAsString();
                    else if (xml.Name == "Display")
                        _Display = xml.ReadElementContentAsBoolean();
                    else if (xml.Name == "Flags")
                        _Flags = xml.ReadElementContentAsString();
                    else if (xml.Name == "VarType")
                        _VarType = (enumVariableAttributes)xml.ReadElementContentAsInt();
                    else if (xml.Name == "Pins")
                    {
                        // A later Pins element replaces the earlier list. PlchipPins.Load stops on
                        // the Pins end tag, which ends this inner loop.
                        plchipPins = new PlchipPins();
                        plchipPins.Load(xml);
                    }
                    else if (xml.Name == "Class")
                    {
                        // Break leaves the inner loop, and the outer Read steps past the empty
                        // element.
                        if (xml.IsEmptyElement)
                            break;
                        if (xml.Read())
                        {
                            // Name here goes to _ClassName, not _Name, because this loop sees it
                            // before the outer dispatch can.
                            while (!xml.EOF && !((xml.NodeType == XmlNodeType.EndElement) && (xml.Name == "Class")))
                            {
                                if (xml.NodeType == XmlNodeType.Element)
                                {
                                    if (xml.Name == "Type")
                                        this._ClassType = xml.ReadElementContentAsString();
                                    else if (xml.Name == "Name")
                                        this._ClassName = xml.ReadElementContentAsString();
                                    else if (xml.Name == "Driver")
                                        this._ClassDriver = xml.ReadElementContentAsString();
                                    else if (xml.Name == "Driver2")
                                        this._ClassDriver2 = xml.ReadElementContentAsString();
                                    else if (xml.Name == "Bus")
                                        this._ClassBus = xml.ReadElementContentAsString();
                                    else
                                        xml.Read();
                                }
                                else
                                {
                                    // Steps over text, whitespace and nested end tags inside
                                    // Class.
                                    xml.Read();
                                }
                            }
                        }
                    }
                    else if( xml.Name == "Shared")
                    {
                        _Shared = xml.ReadElementContentAsBoolean();
                    }
                    else if (!xml.Read())
                        break;
                }
            }
            return bFoundDCPN;
        }
    }
    /// <summary>
    /// Keyed by device name, so Keys and Values come out in key order.
    /// </summary>
    public class PlchipDevices:SortedList<string, PlchipDevice>
    {
        public PlchipDevices()
        {
        }

        internal bool Parse(GenerateCCode pGenerateTargetCode, string devices, PlchipDevices selectedPlchipDevices)
        {
            if( string.IsNullOrEmpty(devices))
                return true;
            bool rtn = true;
            // Names are not trimmed, so "A, B" looks up " B".
            string[] DeviceNames = devices.Split(new char[] { ',' });
            for (int i = 0; i < DeviceNames.Length; i++)
            {
                try
                {
                    if (selectedPlchipDevices.ContainsKey(DeviceNames[i]))
                    {
                        // If the name is already present, Add throws, and the empty catch skips it
                        // without changing the result.
                        this.Add(DeviceNames[i], selectedPlchipDevices[DeviceNames[i]]);
                    }
                    else
                    {
                        // A missing name goes to the generator's log if one is given, otherwise to
                        // a dialog. Either way the result becomes false and the remaining names
                        // are still processed.
                        if (pGenerateTargetCode != null)
                        {
                            pGenerateTargetCode.WriteLogOut(string.Format("Device not found: {0}", DeviceNames[i]));
                            rtn = false;
                        }
                        else
                        {
                            ErrorMessageBox.ShowDialog(string.Format("Device not found: {0}", DeviceNames[i]));
                            rtn = false;
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            return rtn;
        }

        /// <summary>
        /// Produces the comma-separated form Parse reads, in key order; for example, keys GPIO1 and
        /// ADC0 give "ADC0,GPIO1".
        /// </summary>
        internal string ToString()
        {
            return string.Join(",", Keys);
        }

        /// <summary>
        /// A device whose Name is already a key is ignored instead of throwing.
        /// </summary>
        public void Add(PlchipDevice device)
        {
            if (!this.ContainsKey(device.Name))
                this.Add(device.Name, device);
        }

        /// <summary>
        /// Names missing from the platform's supported devices are ignored silently. variableName
        /// goes only to AddSelectedDevice; the list key is devName, which must not already be
        /// present because SortedList.Add throws on duplicates.
        /// </summary>
        internal void Add(TargetFunctionInfo targetFunctionInfo, string devName, string variableName, _PlchipConfig plchipConfig, enumVariableTypes varType)
        {
            if (plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(devName))
            {
                PlchipDevice device = plchipConfig.plchip.SupportedPlchipDevices[devName];
                plchipConfig.AddSelectedDevice(targetFunctionInfo, device, varType, null, variableName);
                this.Add(devName, device);
            }
        }

        /// <summary>
        /// Each device name doubles as its variable name.
        /// </summary>
        internal void Add(TargetFunctionInfo targetFunctionInfo, string[] devices, _PlchipConfig plchipConfig, enumVariableTypes varType)
        {
            foreach (string devName in devices)
            {
                this.Add(targetFunctionInfo, devName, devName, plchipConfig, varType);
            }
        }

        /// <summary>
        /// Removes the device from this list only when the config reports it removed.
        /// </summary>
        internal void Delete(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, string device)
        {
            if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, device))
                this.Remove(device);
        }

        /// <summary>
        /// When checkOkDeleteOnly is true, this list stays untouched and the result just reports
        /// what RemoveSelectedDevice returned.
        /// </summary>
        internal bool Delete(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice, checkOkDeleteOnly))
            {
                if (!checkOkDeleteOnly)
                    this.Remove(plchipDevice.Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first device, in name order, whose name starts with GPIO and whose pins
        /// contain this key (a pin's Pin1). Returns null when none matches.
        /// </summary>
        internal string GetGPIONameFromPin(int pin)
        {
            PlchipDevice plchipDevice = this.Values.Where(p => p.Name.StartsWith("GPIO") && p.SupportedPlchipPins.ContainsKey(pin)).FirstOrDefault();
            if (plchipDevice != null)
                return plchipDevice.Name;
            else
                return null;
        }
    }
    public class PlchipPin
    {
        public string Name;
        public string IODir;
        /// <summary>
        /// Pin1 to Pin5 come from the comma-separated Pin child; PlchipPins uses Pin1 as the key.
        /// </summary>
        public int Pin1;
        public int Pin2;
        public int Pin3;
        public int Pin4;
        public int Pin5;

        public PlchipPin()
        {

        }

        /// <summary>
        /// Expects the reader on a Pin element and reads its Name, Pin and IODir children in any
        /// order. It returns true when a non-element node such as the end tag is reached. Any other
        /// child name returns false and leaves the reader on that element.
        /// </summary>
        internal bool Load(XmlReader xml)
        {
            if (!xml.Read())
                return false;
            while (xml.NodeType == XmlNodeType.Element)
            {
                if (xml.Name == "Name")
                {
                    this.Name = xml.ReadElementContentAsString();
                }
                else if (xml.Name == "Pin")
                {
                    string[] pin = xml.ReadElementContentAsString().Split(new char[] { ',' } );
                    if (pin != null)
                    {
                        // Positions missing from the list keep these defaults, and int.TryParse
                        // writes 0 where text does not parse. For example, "12,3" gives Pin1 12,
                        // Pin2 3, Pin3 0, Pin4 0, Pin5 2.
                        this.Pin1 = this.Pin2 = this.Pin3 = this.Pin4 = 0;
                        this.Pin5 = 2;
                        if (pin.Length >= 1)
                            int.TryParse(pin[0], out this.Pin1);
                        if (pin.Length >= 2)
                            int.TryParse(pin[1], out this.Pin2);
                        if (pin.Length >= 3)
                            int.TryParse(pin[2], out this.Pin3);
                        if (pin.Length >= 4)
                            int.TryParse(pin[3], out this.Pin4);
                        if (pin.Length >= 5)
                            int.TryParse(pin[4], out this.Pin5);
                    }
                }
                else if (xml.Name == "IODir")
                {
                    this.IODir = xml.ReadElementContentAsString();
                }
                else
                    return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Keyed by each pin's Pin1, so entries sharing a first number collide.
    /// </summary>
    public class PlchipPins : SortedList<int, PlchipPin>
    {
        /// <summary>
        /// Nested Pin end tags do not stop the loop; only the Pins end tag does. It always returns
        /// true.
        /// </summary>
        internal bool Load(XmlReader xml)
        {
            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.EndElement)
                {
                    if (xml.Name == "Pins")
                        break;
                }
                while (xml.NodeType == XmlNodeType.Element && xml.Name == "Pin")
                {
                    try
                    {
                        PlchipPin pin = new PlchipPin();
                        // A duplicate Pin1 makes Add throw, which is shown in a dialog and the pin
                        // is skipped. A pin whose Load fails is dropped silently.
                        if (pin.Load(xml))
                            this.Add(pin.Pin1, pin);
                    }
                    catch (Exception ex)
                    {
                        ErrorMessageBox.ShowDialog(ex);
                    }
                }
            }
            return true;
        }
    }
}

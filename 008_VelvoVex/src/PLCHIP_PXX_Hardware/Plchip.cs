/*
 * Holds one device's memory layout and limits, filled by LoadPlchip from the elements inside a
 * PLCHIP element of an XML reader. Each recognized child element sets one field, unrecognized ones
 * are read and dropped, and fields with no element keep their defaults. The properties expose the
 * results read-only, except SupportedPlchipDevices, which LoadPlchip never sets and callers assign
 * directly.
 */
using System;
using System.Xml;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    public class Plchip
    {
        internal string dcpn;
        protected PlchipDevices supportedPlchipDevices = null;
        protected uint userProgramStart;
        protected uint userProgramLength;
        protected uint userRamStart;
        protected uint userRamLength;
        protected System.Version minKernelVersion = null;
        protected uint gpioBase = 0;
        protected uint gpioSize = 0;
        
        public string Dcpn { get { return dcpn; } }
        public PlchipDevices SupportedPlchipDevices { get { return supportedPlchipDevices; } set { supportedPlchipDevices = value; } }
        public uint UserProgramStart { get { return userProgramStart; } }
        public uint UserProgramLength { get { return userProgramLength; } }
        public uint UserRamStart { get { return userRamStart; } }
        public uint UserRamLength { get { return userRamLength; } }
        public System.Version MinKernelVersion { get { return minKernelVersion; } }
        public uint GpioBase { get { return gpioBase; } }
        public uint GpioSize { get { return gpioSize; } }

        public void LoadPlchip(XmlReader xml)
        {
            string Name;
            string Value;

            while (xml.Read())
            {
                // ReadElementContentAsString moves the reader past the element's end tag, often
                // onto the next sibling element, so this loop keeps consuming elements without
                // calling Read, which would skip the element the reader already sits on.
                while (xml.NodeType == XmlNodeType.Element)
                {
                    Name = xml.Name;
                    // This call throws if the element holds child elements, so every field element
                    // must contain text only.
                    Value = xml.ReadElementContentAsString();

                    if (Name == "DCPN")
                    {
                        dcpn = Value;
                    }
                    else if (Name == "UserProgramStart")
                    {
                        userProgramStart = Parse.ParseUInt32(Value);
                    }
                    else if (Name == "UserProgramLength")
                    {
                        userProgramLength = Parse.ParseUInt32(Value);
                    }
                    else if (Name == "UserRamStart")
                    {
                        userRamStart = Parse.ParseUInt32(Value);
                    }
                    else if (Name == "UserRamLength")
                    {
                        userRamLength = Parse.ParseUInt32(Value);
                    }
                    else if (Name == "MinKernelVersion")
                    {
                        // The Version constructor throws unless the text has at least a major and
                        // a minor part, e.g. "1.2".
                        minKernelVersion = new System.Version(Value);
                    }
                    else if (Name == "GPIOBase")
                    {
                        gpioBase = Parse.ParseUInt32(Value);
                    }
                    else if (Name == "GPIOSize")
                    {
                        gpioSize = Parse.ParseUInt32(Value);
                    }
                }

                // Checked after the inner loop, so a </PLCHIP> reached right after the last field
                // stops reading before Read moves beyond it.
                if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "PLCHIP")
                {
                    // </PLCHIP>
                    break;
                }
            }
        }
    }
}

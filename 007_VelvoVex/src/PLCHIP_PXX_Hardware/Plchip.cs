/*
 * Holds one PLCHIP entry from XML: catalog part number, user program and RAM ranges, and the
 * minimum kernel version, filled by LoadPlchip.
 */
using System;

using Telvotec.LDDLL;
using Telvotec.Util;
using System.Xml;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
	public class Plchip
	{
		internal string CatalogPartNumber;

		internal PlchipDevices supportedPlchipDevices;

		internal uint UserProgramStart;

		internal uint UserProgramLength;

		internal uint UserRamStart;

		internal uint UserRamLength;

		internal Version minKernelVersion;

		internal void LoadPlchip(XmlReader xml)
		{
			while (xml.Read())
			{
				// ReadElementContentAsString moves past each element, so sibling elements are read
				// without another Read; unknown names are skipped.
				while (xml.NodeType == XmlNodeType.Element)
				{
					string lower = xml.Name;
					string item = xml.ReadElementContentAsString();
					if (lower == "DCPN")
					{
						CatalogPartNumber = item;
					}
					else if (lower == "UserProgramStart")
					{
						this.UserProgramStart = Parse.ParseUInt32(item);
					}
					else if (lower == "UserProgramLength")
					{
						this.UserProgramLength = Parse.ParseUInt32(item);
					}
					else if (lower == "UserRamStart")
					{
						this.UserRamStart = Parse.ParseUInt32(item);
					}
					else if (lower == "UserRamLength")
					{
						this.UserRamLength = Parse.ParseUInt32(item);
					}
					else if (lower == "MinKernelVersion")
					{
						// Throws on a malformed version string.
						this.minKernelVersion = new Version(item);
					}
				}
				// Fields without an element keep their defaults.
				if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "PLCHIP")
				{
					break;
				}
			}
		}
	}
}

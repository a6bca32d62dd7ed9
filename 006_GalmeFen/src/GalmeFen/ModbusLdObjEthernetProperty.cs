/*
 * Holds one property key, 0x00010000, labelled with the string "TCP Port".
 */
using Telvotec.Util;

namespace GalmeFen
{
	public enum ModbusLdObjEthernetProperty
	{
		[StringValue("TCP Port")]
		SlaveId = 0x00010000
	}
}

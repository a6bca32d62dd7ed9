/*
 * Holds one property key, value 1, labelled with the string "Slave ID".
 */
using Telvotec.Util;

namespace GalmeFen
{
	public enum ModbusLdObjUartProperty
	{
		[StringValue("Slave ID")]
		SlaveId = 1
	}
}

/*
 * Names two interface kinds, each a distinct single bit in the top byte.
 */
namespace GalmeFen
{
	public enum ModbusLdObjInterfaceType
	{
		Uart=0x10000000,
		Ethernet=0x20000000
	}
}

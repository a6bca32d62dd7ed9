/*
 * Holds one property key, value 1, labelled with the string "Baud Rate".
 */
using Telvotec.Util;

namespace GalmeFen
{
	public enum UartLdObjProperty
	{
		[StringValue("Baud Rate")]
		BaudRate = 1
	}
}

/*
 * Parses text into byte, 16-bit and 32-bit unsigned values. Text starting with "0x" is read as
 * hexadecimal, and anything else as decimal.
 */
using System;
using System.Globalization;

namespace DradaNo.Interfaces
{
	public class Parse
	{
		public static byte ByteParse(string txt)
		{
			// Only a lowercase "0x" selects hex. "0xFF" gives 255, but "0XFF" is parsed as decimal
			// and throws FormatException.
			if (txt.StartsWith("0x"))
			{
				return byte.Parse(txt.Substring(2), NumberStyles.HexNumber);
			}
			else
			{
				return byte.Parse(txt);
			}
		}

		public static UInt16 UInt16Parse(string txt)
		{
			if (txt.StartsWith("0x"))
			{
				return UInt16.Parse(txt.Substring(2), NumberStyles.HexNumber);
			}
			else
			{
				return UInt16.Parse(txt);
			}
		}
		public static UInt32 UInt32Parse(string txt)
		{
			if (txt.StartsWith("0x"))
			{
				return UInt32.Parse(txt.Substring(2), NumberStyles.HexNumber);
			}
			else
			{
				return UInt32.Parse(txt);
			}
		}
	}
}

/*
 * Parses unsigned 32-bit values written in decimal or in hexadecimal with a lowercase "0x" prefix.
 */
using System;
using System.Globalization;

namespace Telvotec.LdHelper
{
    public static class Utility {
        public static UInt32 ParseUInt(string str)
        {
            // The prefix check is case-sensitive, so "0X1F" falls through to the decimal parse and
            // fails; a null string throws here.
            if (str.StartsWith("0x"))
            {
                str = str.Substring(2);
                return UInt32.Parse(str, NumberStyles.HexNumber);
            }
            return UInt32.Parse(str);
        }
        public static bool TryParseUInt(string str, out UInt32 result)
        {
            if (str.StartsWith("0x"))
            {
                str = str.Substring(2);
                return UInt32.TryParse(str, NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out result);
            }
            return UInt32.TryParse(str, out result);
        }
    }
}

using System;
using System.Globalization;

namespace Telvotec.Util
{
    /// <summary>
    /// Provides static helper methods
    /// </summary>
    public static class Parse
    {

        /// <summary>
        /// Parse a base 10 or hex string to a UInt32 using the current culture
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <returns>The parsed result</returns>
        public static UInt32 ParseUInt32(string str)
        {
            // The "0x" prefix is case sensitive, so "0X1F" falls to the decimal branch and fails;
            // hex parsing uses the current culture, while decimal parsing takes the default
            // integer style.
            if (str.StartsWith("0x"))
                return UInt32.Parse(str.Substring(2), NumberStyles.HexNumber);
            else
                return UInt32.Parse(str);

        }
        /// <summary>
        /// Preserved for compatibility. Use TryParse instead.
        /// </summary>
        [Obsolete("See TryParse")]
        public static bool TryParseUInt32(string str, out UInt32 result)
        {
            // Kept only for older callers; it behaves exactly like the UInt32 TryParse overload
            // below.
            if (str.StartsWith("0x"))
                return UInt32.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat , out result);
            else
                return UInt32.TryParse(str, out result);
        }
        /// <summary>
        /// Returns false instead of throwing on bad input, but a null str still throws at
        /// StartsWith. Example: "0x1F" gives 31, "31" gives 31.
        /// </summary>
        public static bool TryParse(string str, out UInt32 result)
        {
            if (str.StartsWith("0x"))
                return UInt32.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat , out result);
            else
                return UInt32.TryParse(str, out result);
        }
        /// <summary>
        /// Parse a base 10 or hex string to an Int32 using the current culture
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <returns>The parsed result</returns>
        public static Int32 ParseInt32(string str)
        {
            // HexNumber reads the digits as a raw two's complement bit pattern, so "0xFFFFFFFF"
            // parses to -1, while "-1" must go through the decimal branch.
            if (str.StartsWith("0x"))
                return Int32.Parse(str.Substring(2), NumberStyles.HexNumber);
            else
                return Int32.Parse(str);

        }
        /// <summary>
        /// Preserved for compatibility. Use TryParse instead.
        /// </summary>
        [Obsolete("See TryParse")]
        public static bool TryParseInt32(string str, out Int32 result)
        {
            if (str.StartsWith("0x"))
                return Int32.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat , out result);
            else
                return Int32.TryParse(str, out result);
        }
        /// <summary>
        /// A leading minus sign after "0x" is rejected, because HexNumber allows no sign.
        /// </summary>
        public static bool TryParse(string str, out Int32 result)
        {
            if (str.StartsWith("0x"))
                return Int32.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out result);
            else
                return Int32.TryParse(str, out result);
        }
        /// <summary>
        /// Parse a base 10 or hex string to a UInt64 using the current culture
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <returns>The parsed result</returns>
        [Obsolete("See TryParse")]
        public static UInt64 ParseUInt64(string str)
        {
            // "0x" followed by nothing leaves an empty string, which makes Parse throw a
            // FormatException.
            if (str.StartsWith("0x"))
                return UInt64.Parse(str.Substring(2), NumberStyles.HexNumber);
            else
                return UInt64.Parse(str);

        }
        /// <summary>
        /// The overloads differ only in the out parameter type, so the caller's variable type picks
        /// the target width.
        /// </summary>
        public static bool TryParse(string str, out UInt64 result)
        {
            if (str.StartsWith("0x"))
                return UInt64.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out result);
            else
                return UInt64.TryParse(str, out result);
        }
        /// <summary>
        /// Preserved for compatibility. Use TryParse instead.
        /// </summary>
        public static bool TryParseUInt64(string str, out UInt64 result)
        {
            // Same as the UInt64 TryParse overload; it lacks the Obsolete attribute, unlike its
            // siblings.
            if (str.StartsWith("0x"))
                return UInt64.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat , out result);
            else
                return UInt64.TryParse(str, out result);
        }
        /// <summary>
        /// Parse a base 10 or hex string to a Int64 using the current culture
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <returns>The parsed result</returns>
        public static Int64 ParseInt64(string str)
        {
            // As with Int32, "0xFFFFFFFFFFFFFFFF" parses to -1 rather than overflowing.
            if (str.StartsWith("0x"))
                return Int64.Parse(str.Substring(2), NumberStyles.HexNumber);
            else
                return Int64.Parse(str);

        }
        /// <summary>
        /// Preserved for compatibility. Use TryParse instead.
        /// </summary>
        [Obsolete("See TryParse")]
        public static bool TryParseInt64(string str, out Int64 result)
        {
            if (str.StartsWith("0x"))
                return Int64.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat , out result);
            else
                return Int64.TryParse(str, out result);
        }
        /// <summary>
        /// An overflowing decimal value such as "9223372036854775808" makes this return false with
        /// result set to 0.
        /// </summary>
        public static bool TryParse(string str, out Int64 result)
        {
            if (str.StartsWith("0x"))
                return Int64.TryParse(str.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out result);
            else
                return Int64.TryParse(str, out result);
        }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace BELMEZA.SharpTools.Xml.Internal
{
  /// <summary>
  /// Provides static methods to convert a string input value to various types.
  /// </summary>
  internal static class Converter
  {
    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 64-bit floating point number.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Double"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static double ToDouble(string value, double fallback)
    {
      double result;
      // Float allows surrounding whitespace, a leading sign, a decimal point and an exponent, so
      // "1.5e3" reads as 1500. Thousands separators are not allowed. A null value or a failed
      // parse gives fallback.
      return double.TryParse(
        value,
        NumberStyles.Float,
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 32-bit signed integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Int32"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static int ToInt32(string value, int fallback)
    {
      int result;
      // Integer allows only surrounding whitespace and a leading sign. "3.0" and "1,000" fail and
      // give fallback, and so does a value above 2147483647.
      return int.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into <see cref="System.Boolean"/>.
    /// </summary>
    /// <remarks>
    /// True and false strings are case-insensitive.
    /// </remarks>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Boolean"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static bool ToBoolean(string value, bool fallback)
    {
      bool result;
      // Only "True" or "False" parse, in any letter case and with surrounding whitespace. "1", "0"
      // and "yes" give fallback.
      return bool.TryParse(value, out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a <see cref="System.TimeSpan"/>
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.TimeSpan"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static TimeSpan ToTimeSpan(string value, TimeSpan fallback)
    {
      TimeSpan result;
      // The culture decides which separators are accepted. A null value gives fallback.
      return TimeSpan.TryParse(value, ParserSettings.ParserCulture, out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into exactly one way of a <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.TimeSpan"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// format is a <see langword="null"/> reference.
    /// </exception>
    internal static TimeSpan ToTimeSpanExact(string value, string format, TimeSpan fallback)
    {
      TimeSpan result;
      // A null format throws rather than returning fallback. A value that fails to match format
      // gives fallback.
      return TimeSpan.TryParseExact(value, format, ParserSettings.ParserCulture, out result) ? 
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into exactly one way of a <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.TimeSpan"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// formats is a <see langword="null"/> reference.
    /// </exception>
    internal static TimeSpan ToTimeSpanExact(string value, string[] formats, TimeSpan fallback)
    {
      TimeSpan result;
      // The value has to match one of the formats. A null array throws.
      return TimeSpan.TryParseExact(value, formats, ParserSettings.ParserCulture, out result) ? 
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 8-bit unsigned integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Byte"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static byte ToByte(string value, byte fallback)
    {
      byte result;
      // "256" and "-1" are out of range and give fallback.
      return byte.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a character.
    /// </summary>
    /// <remarks>
    /// The  string needs only to include one character.
    /// </remarks>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Char"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static char ToChar(string value, char fallback)
    {
      char result;
      // The value must be exactly one character long. "ab", "" and null give fallback.
      return char.TryParse(value, out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 16-bit signed integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Int16"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static short ToInt16(string value, short fallback)
    {
      short result;
      // "40000" is out of range and gives fallback.
      return short.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 64-bit signed integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Int64"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static long ToInt64(string value, long fallback)
    {
      long result;
      // Integer style, so decimals and group separators give fallback.
      return long.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 16-bit unsigned integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.UInt16"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static ushort ToUInt16(string value, ushort fallback)
    {
      ushort result;
      // The type is unsigned. "-0" reads as 0, but "-1" gives fallback.
      return ushort.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 32-bit unsigned integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.UInt32"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static uint ToUInt32(string value, uint fallback)
    {
      uint result;
      // The type is unsigned. Values above 4294967295 give fallback.
      return uint.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a 64-bit unsigned integer.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.UInt64"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static ulong ToUInt64(string value, ulong fallback)
    {
      ulong result;
      // The type is unsigned. Values above 18446744073709551615 give fallback.
      return ulong.TryParse(
        value, 
        NumberStyles.Integer, 
        ParserSettings.ParserCulture, 
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a decimal.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Decimal"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static decimal ToDecimal(string value, decimal fallback)
    {
      decimal result;
      // Number allows group separators and a decimal point but no exponent. "1e3" gives fallback,
      // while "1,000.5" can parse, depending on the culture.
      return decimal.TryParse(
        value,
        NumberStyles.Number,
        ParserSettings.ParserCulture,
        out result) ?
        result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a <see cref="System.Guid"/>.
    /// </summary>
    /// <remarks>
    /// Guids are parsed by wrapping valid Guids in curly brackets.
    /// </remarks>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.Guid"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static Guid ToGuid(string value, Guid fallback)
    {
      Guid result;
      // Guid.TryParse accepts the hyphenated, plain 32-digit, braced, parenthesized and
      // hex-structure forms. Braces are not required.
      return Guid.TryParse(value, out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.DateTime"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    internal static DateTime ToDateTime(string value, DateTime fallback)
    {
      DateTime result;
      // The culture and styles both come from ParserSettings, so changing those settings affects
      // every date read.
      return DateTime.TryParse(
        value, 
        ParserSettings.ParserCulture,
        ParserSettings.DateTimeStyles,
        out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into exactly one way of a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.DateTime"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// format is a <see langword="null"/> reference.
    /// </exception>
    internal static DateTime ToDateTimeExact(string value, string format, DateTime fallback)
    {
      DateTime result;
      // A null format throws. A non-matching value gives fallback.
      return DateTime.TryParseExact(
        value, 
        format,
        ParserSettings.ParserCulture,
        ParserSettings.DateTimeStyles,
        out result) ? result : fallback;
    }

    /// <summary>
    /// Converts a <see cref="System.String"/> value into exactly one way of a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// A <see cref="System.DateTime"/> that represents the converted value of <paramref name="value"/> 
    /// in case of success; otherwise <paramref name="fallback"/>.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// formats is a <see langword="null"/> reference.
    /// </exception>
    internal static DateTime ToDateTimeExact(string value, string[] formats, DateTime fallback)
    {
      DateTime result;
      // The value has to match one of the formats. A null array throws.
      return DateTime.TryParseExact(
        value, 
        formats,
        ParserSettings.ParserCulture,
        ParserSettings.DateTimeStyles, 
        out result) ? 
        result : fallback;
    }
  }
}

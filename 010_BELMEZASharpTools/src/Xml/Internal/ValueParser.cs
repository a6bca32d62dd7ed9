/*
 * Reads typed values from XML elements. Each single-value method passes its element to Parse,
 * which returns the caller's fallback for a missing element. Otherwise Parse hands the element's
 * text to a Converter method along with the same fallback. Each collection method passes its
 * elements to ParseAll, which maps every element's text through the same conversion. A null name
 * throws ArgumentNullException before any element is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BELMEZA.SharpTools.Xml.Internal
{
  /// <summary>
  /// Converts the value of an element, or of each element of a sequence, through <see cref="Converter"/>.
  /// A missing element gives the fallback; in a sequence, a value that does not parse keeps its place as the fallback.
  /// </summary>
  internal static class ValueParser
  {
    /// <summary>
    /// A null element gives the fallback without calling convert, while a present element, even an
    /// empty one, is always converted. For example, ToInt32(null, "n", 5) returns 5.
    /// </summary>
    private static T Parse<T>(XElement element, string name, Func<string, T> convert, T fallback)
    {
      if (name == null)
        throw new ArgumentNullException("name");
      return element == null ? fallback : convert(element.Value);
    }

    /// <summary>
    /// The check on name happens at call time, but Select is lazy. The elements are converted only
    /// when the result is enumerated, and again on each enumeration. A null elements sequence makes
    /// Select throw ArgumentNullException.
    /// </summary>
    private static IEnumerable<T> ParseAll<T>(IEnumerable<XElement> elements, string name, Func<string, T> convert)
    {
      if (name == null)
        throw new ArgumentNullException("name");
      return elements.Select(e => convert(e.Value));
    }

    internal static string ToString(XElement element, string name, string fallback)
    {
      // Because the conversion returns the text unchanged, an element that is present but empty
      // gives "", not the fallback.
      return Parse(element, name, v => v, fallback);
    }

    internal static IEnumerable<string> ToStringCollection(IEnumerable<XElement> elements, string name)
    {
      // No fallback is needed here: each element's text is returned unchanged, so two elements
      // with the text x and y yield "x" and then "y".
      return ParseAll(elements, name, v => v);
    }

    internal static double ToDouble(XElement element, string name, double fallback)
    {
      // The fallback serves twice: Parse uses it for a missing element, and Converter receives it
      // along with the text of a present one.
      return Parse(element, name, v => Converter.ToDouble(v, fallback), fallback);
    }

    internal static IEnumerable<double> ToDoubleCollection(IEnumerable<XElement> elements, string name, double fallback)
    {
      // Elements keep their order and count, and none are dropped, since each maps to exactly one
      // result.
      return ParseAll(elements, name, v => Converter.ToDouble(v, fallback));
    }

    internal static int ToInt32(XElement element, string name, int fallback)
    {
      return Parse(element, name, v => Converter.ToInt32(v, fallback), fallback);
    }

    internal static IEnumerable<int> ToInt32Collection(IEnumerable<XElement> elements, string name, int fallback)
    {
      return ParseAll(elements, name, v => Converter.ToInt32(v, fallback));
    }

    internal static bool ToBoolean(XElement element, string name, bool fallback)
    {
      return Parse(element, name, v => Converter.ToBoolean(v, fallback), fallback);
    }

    internal static IEnumerable<bool> ToBooleanCollection(IEnumerable<XElement> elements, string name, bool fallback)
    {
      return ParseAll(elements, name, v => Converter.ToBoolean(v, fallback));
    }

    internal static TimeSpan ToTimeSpan(XElement element, string name, TimeSpan fallback)
    {
      // This is the plain TimeSpan conversion. The ToTimeSpanExact methods below also pass a
      // format for the text.
      return Parse(element, name, v => Converter.ToTimeSpan(v, fallback), fallback);
    }

    internal static IEnumerable<TimeSpan> ToTimeSpanCollection(IEnumerable<XElement> elements, string name, TimeSpan fallback)
    {
      return ParseAll(elements, name, v => Converter.ToTimeSpan(v, fallback));
    }

    internal static TimeSpan ToTimeSpanExact(XElement element, string name, string format, TimeSpan fallback)
    {
      // The lambda captures the format and passes it to Converter with the element's text.
      return Parse(element, name, v => Converter.ToTimeSpanExact(v, format, fallback), fallback);
    }

    internal static IEnumerable<TimeSpan> ToTimeSpanExactCollection(IEnumerable<XElement> elements, string name, string format, TimeSpan fallback)
    {
      return ParseAll(elements, name, v => Converter.ToTimeSpanExact(v, format, fallback));
    }

    /// <summary>
    /// Same as the single-format overload, but a list of accepted formats goes to Converter.
    /// </summary>
    internal static TimeSpan ToTimeSpanExact(XElement element, string name, string[] formats, TimeSpan fallback)
    {
      return Parse(element, name, v => Converter.ToTimeSpanExact(v, formats, fallback), fallback);
    }

    internal static IEnumerable<TimeSpan> ToTimeSpanExactCollection(IEnumerable<XElement> elements, string name, string[] formats, TimeSpan fallback)
    {
      return ParseAll(elements, name, v => Converter.ToTimeSpanExact(v, formats, fallback));
    }

    /// <summary>
    /// Each remaining type repeats the same pair: one value through Parse, and a sequence through
    /// ParseAll.
    /// </summary>
    internal static byte ToByte(XElement element, string name, byte fallback)
    {
      return Parse(element, name, v => Converter.ToByte(v, fallback), fallback);
    }

    internal static IEnumerable<byte> ToByteCollection(IEnumerable<XElement> elements, string name, byte fallback)
    {
      return ParseAll(elements, name, v => Converter.ToByte(v, fallback));
    }

    internal static char ToChar(XElement element, string name, char fallback)
    {
      return Parse(element, name, v => Converter.ToChar(v, fallback), fallback);
    }

    internal static IEnumerable<char> ToCharCollection(IEnumerable<XElement> elements, string name, char fallback)
    {
      return ParseAll(elements, name, v => Converter.ToChar(v, fallback));
    }

    internal static short ToInt16(XElement element, string name, short fallback)
    {
      return Parse(element, name, v => Converter.ToInt16(v, fallback), fallback);
    }

    internal static IEnumerable<short> ToInt16Collection(IEnumerable<XElement> elements, string name, short fallback)
    {
      return ParseAll(elements, name, v => Converter.ToInt16(v, fallback));
    }

    internal static long ToInt64(XElement element, string name, long fallback)
    {
      return Parse(element, name, v => Converter.ToInt64(v, fallback), fallback);
    }

    internal static IEnumerable<long> ToInt64Collection(IEnumerable<XElement> elements, string name, long fallback)
    {
      return ParseAll(elements, name, v => Converter.ToInt64(v, fallback));
    }

    internal static ushort ToUInt16(XElement element, string name, ushort fallback)
    {
      return Parse(element, name, v => Converter.ToUInt16(v, fallback), fallback);
    }

    internal static IEnumerable<ushort> ToUInt16Collection(IEnumerable<XElement> elements, string name, ushort fallback)
    {
      return ParseAll(elements, name, v => Converter.ToUInt16(v, fallback));
    }

    internal static uint ToUInt32(XElement element, string name, uint fallback)
    {
      return Parse(element, name, v => Converter.ToUInt32(v, fallback), fallback);
    }

    internal static IEnumerable<uint> ToUInt32Collection(IEnumerable<XElement> elements, string name, uint fallback)
    {
      return ParseAll(elements, name, v => Converter.ToUInt32(v, fallback));
    }

    internal static ulong ToUInt64(XElement element, string name, ulong fallback)
    {
      return Parse(element, name, v => Converter.ToUInt64(v, fallback), fallback);
    }

    internal static IEnumerable<ulong> ToUInt64Collection(IEnumerable<XElement> elements, string name, ulong fallback)
    {
      return ParseAll(elements, name, v => Converter.ToUInt64(v, fallback));
    }

    internal static decimal ToDecimal(XElement element, string name, decimal fallback)
    {
      return Parse(element, name, v => Converter.ToDecimal(v, fallback), fallback);
    }

    internal static IEnumerable<decimal> ToDecimalCollection(IEnumerable<XElement> elements, string name, decimal fallback)
    {
      return ParseAll(elements, name, v => Converter.ToDecimal(v, fallback));
    }

    internal static Guid ToGuid(XElement element, string name, Guid fallback)
    {
      return Parse(element, name, v => Converter.ToGuid(v, fallback), fallback);
    }

    internal static IEnumerable<Guid> ToGuidCollection(IEnumerable<XElement> elements, string name, Guid fallback)
    {
      return ParseAll(elements, name, v => Converter.ToGuid(v, fallback));
    }

    internal static DateTime ToDateTime(XElement element, string name, DateTime fallback)
    {
      return Parse(element, name, v => Converter.ToDateTime(v, fallback), fallback);
    }

    internal static IEnumerable<DateTime> ToDateTimeCollection(IEnumerable<XElement> elements, string name, DateTime fallback)
    {
      return ParseAll(elements, name, v => Converter.ToDateTime(v, fallback));
    }

    /// <summary>
    /// DateTime has the same shapes as TimeSpan: plain, exact with one format, and exact with
    /// several, each as a single value or a collection.
    /// </summary>
    internal static DateTime ToDateTimeExact(XElement element, string name, string format, DateTime fallback)
    {
      return Parse(element, name, v => Converter.ToDateTimeExact(v, format, fallback), fallback);
    }

    internal static IEnumerable<DateTime> ToDateTimeExactCollection(IEnumerable<XElement> elements, string name, string format, DateTime fallback)
    {
      return ParseAll(elements, name, v => Converter.ToDateTimeExact(v, format, fallback));
    }

    internal static DateTime ToDateTimeExact(XElement element, string name, string[] formats, DateTime fallback)
    {
      return Parse(element, name, v => Converter.ToDateTimeExact(v, formats, fallback), fallback);
    }

    internal static IEnumerable<DateTime> ToDateTimeExactCollection(IEnumerable<XElement> elements, string name, string[] formats, DateTime fallback)
    {
      // As in every collection method, the formats array is read when the sequence is enumerated,
      // not when this method is called, so changes made to it in between are seen.
      return ParseAll(elements, name, v => Converter.ToDateTimeExact(v, formats, fallback));
    }
  }
}

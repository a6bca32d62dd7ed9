using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BELMEZA.SharpTools.Xml.Internal;

namespace BELMEZA.SharpTools.Xml
{
  /// <summary>
  /// Provides static methods to safely convert an <see cref="System.Xml.Linq.XContainer"/>'s first descendant value to various types.
  /// </summary>
  public static class DescendantsParser
  {
    /// <summary>
    /// Safely parses the specified container's first descendant value into a string.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.String"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static string ToString(XContainer container, string name, string fallback)
    {
      // Descendants searches the whole subtree in document order, so the first match may be nested
      // deeper than a later direct child with the same name. If there is no match, FirstOrDefault
      // yields null and ValueParser gets no element.
      return ValueParser.ToString(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of strings.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.String"/> 
    /// that contains the strings transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<string> ToStringCollection(XContainer container, string name)
    {
      // The descendant sequence is deferred. It is walked only when ValueParser or the caller
      // enumerates it, so later changes to the tree show up in the result.
      return ValueParser.ToStringCollection(container.Descendants(name), name);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into a 64-bit floating point number.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Double"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static double ToDouble(XContainer container, string name, double fallback)
    {
      // Only the first descendant in document order is read. Later matches are ignored even if the
      // first one cannot be parsed.
      return ValueParser.ToDouble(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 64-bit floating point numbers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Double"/> 
    /// that contains the 64-bit floating point numbers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<double> ToDoubleCollection(
      XContainer container, string name, double fallback)
    {
      // Each matching descendant gives one item, including nested matches. Whether a failed parse
      // keeps its place depends on ValueParser.
      return ValueParser.ToDoubleCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into a 32-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int32"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static int ToInt32(XContainer container, string name, int fallback)
    {
      // Nested matches count too. In <a><b><n>1</n></b><n>2</n></a>, the value 1 is read.
      return ValueParser.ToInt32(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 32-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int32"/> 
    /// that contains the 32-bit signed integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<int> ToInt32Collection(
      XContainer container, string name, int fallback)
    {
      // An element named name inside another element named name is listed after its parent, in
      // document order.
      return ValueParser.ToInt32Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into a <see cref="System.Boolean"/>.
    /// </summary>
    /// <remarks>
    /// True and false strings are case-insensitive.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Boolean"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static bool ToBoolean(XContainer container, string name, bool fallback)
    {
      // A missing element passes null, so the fallback path comes from ValueParser rather than
      // from bool parsing.
      return ValueParser.ToBoolean(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 
    /// <see cref="System.Boolean"/> values.
    /// </summary>
    /// <remarks>
    /// True and false strings are case-insensitive.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Boolean"/> 
    /// that contains the <see cref="System.Boolean"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<bool> ToBooleanCollection(
      XContainer container, string name, bool fallback)
    {
      // The sequence is deferred, like the other collection overloads.
      return ValueParser.ToBooleanCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static TimeSpan ToTimeSpan(XElement container, string name, TimeSpan fallback)
    {
      // This overload takes an XElement, so an XDocument cannot be passed even though Descendants
      // exists on XContainer.
      return ValueParser.ToTimeSpan(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains the <see cref="System.TimeSpan"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<TimeSpan> ToTimeSpanCollection(XElement container, string name, TimeSpan fallback)
    {
      // Matches come from all depths in document order, and only within this element.
      return ValueParser.ToTimeSpanCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into exactly one way of a
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static TimeSpan ToTimeSpanExact(
      XElement container, string name, string format, TimeSpan fallback)
    {
      // format is passed through unchanged. A null format reaches TimeSpan.TryParseExact only when
      // a value is actually parsed.
      return ValueParser.ToTimeSpanExact(container.Descendants(name).FirstOrDefault(), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into sequence of exactly one way of 
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains <see cref="System.TimeSpan"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<TimeSpan> ToTimeSpanExactCollection(
      XElement container, string name, string format, TimeSpan fallback)
    {
      // The same format applies to every matching descendant.
      return ValueParser.ToTimeSpanExactCollection(container.Descendants(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into exactly one way of a
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static TimeSpan ToTimeSpanExact(
      XElement container, string name, string[] formats, TimeSpan fallback)
    {
      // formats is passed through unchanged and applies to the first descendant only.
      return ValueParser.ToTimeSpanExact(container.Descendants(name).FirstOrDefault(), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into sequence of exactly one way of 
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains <see cref="System.TimeSpan"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<TimeSpan> ToTimeSpanExactCollection(
      XElement container, string name, string[] formats, TimeSpan fallback)
    {
      // Every descendant is tried against the same formats array.
      return ValueParser.ToTimeSpanExactCollection(container.Descendants(name), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a 8-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Byte"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static byte ToByte(XElement container, string name, byte fallback)
    {
      // Values outside 0 to 255 cannot be parsed as a byte.
      return ValueParser.ToByte(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 8-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Byte"/> 
    /// that contains the 8-bit unsigned integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<byte> ToByteCollection(XElement container, string name, byte fallback)
    {
      // Each descendant is parsed on its own, so one bad value does not stop the others.
      return ValueParser.ToByteCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a character.
    /// </summary>
    /// <remarks>
    /// The  string needs only to include one character.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Char"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static char ToChar(XElement container, string name, char fallback)
    {
      // Only a value of exactly one character parses. Whitespace around the character counts
      // toward the length.
      return ValueParser.ToChar(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of characters.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Char"/> 
    /// that contains the characters transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<char> ToCharCollection(XElement container, string name, char fallback)
    {
      // Each matching descendant must hold exactly one character.
      return ValueParser.ToCharCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a 16-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int16"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static short ToInt16(XElement container, string name, short fallback)
    {
      // The range is -32768 to 32767. Anything outside it cannot be parsed.
      return ValueParser.ToInt16(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 16-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int16"/> 
    /// that contains the 16-bit signed integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<short> ToInt16Collection(XElement container, string name, short fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToInt16Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a 64-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int64"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static long ToInt64(XElement container, string name, long fallback)
    {
      // Only the first descendant in document order is read.
      return ValueParser.ToInt64(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 64-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int64"/> 
    /// that contains the 64-bit signed integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<long> ToInt64Collection(XElement container, string name, long fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToInt64Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified descendant value of the specified container into a 16-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt16"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static ushort ToUInt16(XElement container, string name, ushort fallback)
    {
      // The range is 0 to 65535.
      return ValueParser.ToUInt16(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 16-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt16"/> 
    /// that contains the 16-bit unsigned integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<ushort> ToUInt16Collection(XElement container, string name, ushort fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToUInt16Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into a 32-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt32"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static uint ToUInt32(XElement container, string name, uint fallback)
    {
      // Only the first descendant in document order is read.
      return ValueParser.ToUInt32(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 32-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt32"/> 
    /// that contains the 32-bit unsigned integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<uint> ToUInt32Collection(XElement container, string name, uint fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToUInt32Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into a 64-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt64"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static ulong ToUInt64(XElement container, string name, ulong fallback)
    {
      // Only the first descendant in document order is read.
      return ValueParser.ToUInt64(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 64-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt64"/> 
    /// that contains the 64-bit unsigned integers transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<ulong> ToUInt64Collection(XElement container, string name, ulong fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToUInt64Collection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant value into a decimal.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Decimal"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static decimal ToDecimal(XElement container, string name, decimal fallback)
    {
      // Only the first descendant in document order is read.
      return ValueParser.ToDecimal(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of decimals.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Decimal"/> 
    /// that contains the decimals transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<decimal> ToDecimalCollection(XElement container, string name, decimal fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToDecimalCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant value into a <see cref="System.Guid"/>.
    /// </summary>
    /// <remarks>
    /// Guids are parsed by wrapping valid Guids in curly brackets.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Guid"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static Guid ToGuid(XElement container, string name, Guid fallback)
    {
      // Only the first descendant in document order is read.
      return ValueParser.ToGuid(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 
    /// <see cref="System.Guid"/> values.
    /// </summary>
    /// <remarks>
    /// Guids are parsed by wrapping valid Guids in curly brackets.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Guid"/> 
    /// that contains the <see cref="System.Guid"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<Guid> ToGuidCollection(XElement container, string name, Guid fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToGuidCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant value into a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.DateTime"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static DateTime ToDateTime(XElement container, string name, DateTime fallback)
    {
      // The culture and styles used come from ParserSettings, not from this class.
      return ValueParser.ToDateTime(container.Descendants(name).FirstOrDefault(), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into a sequence of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains the <see cref="System.DateTime"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<DateTime> ToDateTimeCollection(XElement container, string name, DateTime fallback)
    {
      // Matches come from all depths in document order.
      return ValueParser.ToDateTimeCollection(container.Descendants(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant value into exactly one way of a 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.DateTime"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static DateTime ToDateTimeExact(XElement container, string name, string format, DateTime fallback)
    {
      // format is passed through unchanged.
      return ValueParser.ToDateTimeExact(container.Descendants(name).FirstOrDefault(), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into sequence of exactly one way of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains <see cref="System.DateTime"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<DateTime> ToDateTimeExactCollection(
      XElement container, string name, string format, DateTime fallback)
    {
      // The same format applies to every matching descendant.
      return ValueParser.ToDateTimeExactCollection(container.Descendants(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's first descendant value into exactly one way of a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant element.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.DateTime"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static DateTime ToDateTimeExact(
      XElement container, string name, string[] formats, DateTime fallback)
    {
      // formats is passed through unchanged.
      return ValueParser.ToDateTimeExact(container.Descendants(name).FirstOrDefault(), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's descendant values into sequence of exactly one way of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XElement"/> to parse.</param>
    /// <param name="name">The name of the descendant elements.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains <see cref="System.DateTime"/> values transformated from the descendant elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<DateTime> ToDateTimeExactCollection(
      XElement container, string name, string[] formats, DateTime fallback)
    {
      // Every descendant is tried against the same formats array.
      return ValueParser.ToDateTimeExactCollection(container.Descendants(name), name, formats, fallback);
    }
  }
}

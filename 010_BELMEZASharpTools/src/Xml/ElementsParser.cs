using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BELMEZA.SharpTools.Xml.Internal;

namespace BELMEZA.SharpTools.Xml
{
  /// <summary>
  /// Provides static methods to safely convert an <see cref="System.Xml.Linq.XContainer"/> value to various types.
  /// </summary>
  public static class ElementsParser
  {
    /// <summary>
    /// Safely parses the specified container's value into a string.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.String"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static string ToString(XContainer container, string name, string fallback)
    {
      // Element looks only at direct children and returns the first one with this name.
      // Grandchildren with the same name are never seen.
      return ValueParser.ToString(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of strings.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.String"/> 
    /// that contains the strings transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<string> ToStringCollection(XContainer container, string name)
    {
      // Elements returns a deferred sequence of direct children only, in document order.
      return ValueParser.ToStringCollection(container.Elements(name), name);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 64-bit floating point number.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Double"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static double ToDouble(XContainer container, string name, double fallback)
    {
      // Only the first direct child with this name is read. Later siblings with the same name are
      // ignored.
      return ValueParser.ToDouble(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 64-bit floating point numbers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Double"/> 
    /// that contains the 64-bit floating point numbers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<double> ToDoubleCollection(XContainer container, string name, double fallback)
    {
      // Only direct children are listed. Nested matches are skipped.
      return ValueParser.ToDoubleCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 32-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int32"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static int ToInt32(XContainer container, string name, int fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToInt32(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 32-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int32"/> 
    /// that contains the 32-bit signed integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<int> ToInt32Collection(XContainer container, string name, int fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToInt32Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a <see cref="System.Boolean"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Boolean"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static bool ToBoolean(XContainer container, string name, bool fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToBoolean(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 
    /// <see cref="System.Boolean"/> values.
    /// </summary>
    /// <remarks>
    /// True and false strings are case-insensitive.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Boolean"/> 
    /// that contains the <see cref="System.Boolean"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<bool> ToBooleanCollection(XContainer container, string name, bool fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToBooleanCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static TimeSpan ToTimeSpan(XElement container, string name, TimeSpan fallback)
    {
      // This overload takes an XElement, so an XDocument root cannot be passed here.
      return ValueParser.ToTimeSpan(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains the <see cref="System.TimeSpan"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<TimeSpan> ToTimeSpanCollection(XElement container, string name, TimeSpan fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToTimeSpanCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into exactly one way of a
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static TimeSpan ToTimeSpanExact(
      XElement container, string name, string format, TimeSpan fallback)
    {
      // format is passed through unchanged.
      return ValueParser.ToTimeSpanExact(container.Element(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into sequence of exactly one way of 
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains <see cref="System.TimeSpan"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<TimeSpan> ToTimeSpanExactCollection(
      XElement container, string name, string format, TimeSpan fallback)
    {
      // The same format applies to every direct child with this name.
      return ValueParser.ToTimeSpanExactCollection(container.Elements(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into exactly one way of a
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.TimeSpan"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static TimeSpan ToTimeSpanExact(
      XElement container, string name, string[] formats, TimeSpan fallback)
    {
      // formats is passed through unchanged.
      return ValueParser.ToTimeSpanExact(container.Element(name), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into sequence of exactly one way of 
    /// <see cref="System.TimeSpan"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.TimeSpan"/> 
    /// that contains <see cref="System.TimeSpan"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<TimeSpan> ToTimeSpanExactCollection(
      XElement container, string name, string[] formats, TimeSpan fallback)
    {
      // Every direct child is tried against the same formats array.
      return ValueParser.ToTimeSpanExactCollection(container.Elements(name), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 8-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Byte"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static byte ToByte(XElement container, string name, byte fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToByte(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 8-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Byte"/> 
    /// that contains the 8-bit unsigned integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<byte> ToByteCollection(XElement container, string name, byte fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToByteCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a character.
    /// </summary>
    /// <remarks>
    /// The  string needs only to include one character.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Char"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static char ToChar(XElement container, string name, char fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToChar(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of characters.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Char"/> 
    /// that contains the characters transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<char> ToCharCollection(XElement container, string name, char fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToCharCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 16-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int16"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static short ToInt16(XElement container, string name, short fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToInt16(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 16-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int16"/> 
    /// that contains the 16-bit signed integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<short> ToInt16Collection(XElement container, string name, short fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToInt16Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 64-bit signed integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Int64"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static long ToInt64(XElement container, string name, long fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToInt64(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 64-bit signed integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Int64"/> 
    /// that contains the 64-bit signed integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<long> ToInt64Collection(XElement container, string name, long fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToInt64Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 16-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt16"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static ushort ToUInt16(XElement container, string name, ushort fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToUInt16(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 16-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt16"/> 
    /// that contains the 16-bit unsigned integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<ushort> ToUInt16Collection(XElement container, string name, ushort fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToUInt16Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 32-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt32"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static uint ToUInt32(XElement container, string name, uint fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToUInt32(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 32-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt32"/> 
    /// that contains the 32-bit unsigned integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<uint> ToUInt32Collection(XElement container, string name, uint fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToUInt32Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a 64-bit unsigned integer.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.UInt64"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static ulong ToUInt64(XElement container, string name, ulong fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToUInt64(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 64-bit unsigned integers.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.UInt64"/> 
    /// that contains the 64-bit unsigned integers transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<ulong> ToUInt64Collection(XElement container, string name, ulong fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToUInt64Collection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a decimal.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Decimal"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static decimal ToDecimal(XElement container, string name, decimal fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToDecimal(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of decimals.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Decimal"/> 
    /// that contains the decimals transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<decimal> ToDecimalCollection(XElement container, string name, decimal fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToDecimalCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a <see cref="System.Guid"/>.
    /// </summary>
    /// <remarks>
    /// Guids are parsed by wrapping valid Guids in curly brackets.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.Guid"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static Guid ToGuid(XElement container, string name, Guid fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToGuid(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 
    /// <see cref="System.Guid"/> values.
    /// </summary>
    /// <remarks>
    /// Guids are parsed by wrapping valid Guids in curly brackets.
    /// </remarks>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.Guid"/> 
    /// that contains the <see cref="System.Guid"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<Guid> ToGuidCollection(XElement container, string name, Guid fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToGuidCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.DateTime"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static DateTime ToDateTime(XElement container, string name, DateTime fallback)
    {
      // Only the first direct child with this name is read.
      return ValueParser.ToDateTime(container.Element(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into a sequence of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains the <see cref="System.DateTime"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">container or name is a <see langword="null"/> reference.</exception>
    public static IEnumerable<DateTime> ToDateTimeCollection(XElement container, string name, DateTime fallback)
    {
      // Only direct children are listed.
      return ValueParser.ToDateTimeCollection(container.Elements(name), name, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into exactly one way of a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>A <see cref="System.DateTime"/> that represents the parsed value or fallback value.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static DateTime ToDateTimeExact(XElement container, string name, string format, DateTime fallback)
    {
      // format is passed through unchanged.
      return ValueParser.ToDateTimeExact(container.Element(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into sequence of exactly one way of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="format">A format string.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains <see cref="System.DateTime"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or format is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<DateTime> ToDateTimeExactCollection(
      XElement container, string name, string format, DateTime fallback)
    {
      // The same format applies to every direct child with this name.
      return ValueParser.ToDateTimeExactCollection(container.Elements(name), name, format, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's value into exactly one way of a <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the element.</param>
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
      return ValueParser.ToDateTimeExact(container.Element(name), name, formats, fallback);
    }

    /// <summary>
    /// Safely parses the specified container's values into sequence of exactly one way of 
    /// <see cref="System.DateTime"/>.
    /// </summary>
    /// <param name="container">An <see cref="System.Xml.Linq.XContainer"/> to parse.</param>
    /// <param name="name">The name of the elements.</param>
    /// <param name="formats">A sequence of accepted format strings.</param>
    /// <param name="fallback">The fallback value.</param>
    /// <returns>
    /// An <see cref="System.Collections.Generic.IEnumerable{T}"/> of <see cref="System.DateTime"/> 
    /// that contains <see cref="System.DateTime"/> values transformated from the elements.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// container, name or formats is a <see langword="null"/> reference.
    /// </exception>
    public static IEnumerable<DateTime> ToDateTimeExactCollection(
      XElement container, string name, string[] formats, DateTime fallback)
    {
      // Every direct child is tried against the same formats array.
      return ValueParser.ToDateTimeExactCollection(container.Elements(name), name, formats, fallback);
    }
  }
}

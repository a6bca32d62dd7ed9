/*
 * Reads a named attribute from an XElement and turns its text into a typed value, with the
 * caller's fallback used when the attribute is absent. Each typed method first calls ToString,
 * handing it the fallback already written as text in ParserSettings.ParserCulture. It then passes
 * that text and the fallback to the matching Converter method, so a missing attribute and a
 * present one take the same parse path. ToDateTime alone returns the fallback without calling
 * Converter when the attribute is missing or empty.
 */
using System;
using System.Xml.Linq;

using BELMEZA.SharpTools.Xml.Internal;

namespace BELMEZA.SharpTools.Xml
{
	public static class AttributeParser
	{
		// String methods

		public static String ToString(XElement element, String name, String fallback)
		{
			// An attribute that exists but holds an empty string is returned as "", not replaced
			// by the fallback; only an absent attribute gives the fallback. A null element throws
			// NullReferenceException here.
			var attribute = element.Attribute(name);
			if (attribute != null)
				return attribute.Value;
			return fallback;
		}

		// Numeric types

		public static Double ToDouble(XElement element, String name, Double fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToDouble(str, fallback);
		}

		public static Int32 ToInt32(XElement element, String name, Int32 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToInt32(str, fallback);
		}

		// Boolean type

		public static Boolean ToBoolean(XElement element, String name, Boolean fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToBoolean(str, fallback);
		}

		// TimeSpan methods

		public static TimeSpan ToTimeSpan(XElement element, String name, TimeSpan fallback)
		{
			// Format "c" is the culture-invariant constant TimeSpan layout, so a fallback of 1
			// hour 30 minutes becomes "01:30:00" before it is handed to Converter.
			var str = ToString(element, name, fallback.ToString("c", ParserSettings.ParserCulture));
			return Converter.ToTimeSpan(str, fallback);
		}

		public static TimeSpan ToTimeSpanExact(XElement element, String name, String format, TimeSpan fallback)
		{
			// When the attribute is missing, the text is still written in the "c" layout whatever
			// format the caller passes. If format differs from that layout, the fallback's text
			// reaches Converter in a shape that format does not describe.
			var str = ToString(element, name, fallback.ToString("c", ParserSettings.ParserCulture));
			return Converter.ToTimeSpanExact(str, format, fallback);
		}

		public static TimeSpan ToTimeSpanExact(XElement element, String name, String[] format, TimeSpan fallback)
		{
			var str = ToString(element, name, fallback.ToString("c", ParserSettings.ParserCulture));
			return Converter.ToTimeSpanExact(str, format, fallback);
		}

		// Numeric types

		public static Byte ToByte(XElement element, String name, Byte fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToByte(str, fallback);
		}

		public static Char ToChar(XElement element, String name, Char fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToChar(str, fallback);
		}

		public static Int16 ToInt16(XElement element, String name, Int16 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToInt16(str, fallback);
		}

		public static Int64 ToInt64(XElement element, String name, Int64 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToInt64(str, fallback);
		}

		public static UInt16 ToUInt16(XElement element, String name, UInt16 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToUInt16(str, fallback);
		}

		public static UInt32 ToUInt32(XElement element, String name, UInt32 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToUInt32(str, fallback);
		}

		public static UInt64 ToUInt64(XElement element, String name, UInt64 fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToUInt64(str, fallback);
		}

		public static Decimal ToDecimal(XElement element, String name, Decimal fallback)
		{
			var str = ToString(element, name, fallback.ToString(ParserSettings.ParserCulture));
			return Converter.ToDecimal(str, fallback);
		}

		// GUID type

		public static System.Guid ToGuid(XElement element, String name, System.Guid fallback)
		{
			// Guid.ToString() takes no culture and writes the 36-character hyphenated form, 32 hex
			// digits in groups of 8-4-4-4-12.
			var str = ToString(element, name, fallback.ToString());
			return Converter.ToGuid(str, fallback);
		}

		// DateTime methods

		public static System.DateTime ToDateTime(XElement element, String name, System.DateTime fallback)
		{
	        // Unlike the other methods, the fallback is not turned into text here. The empty
	        // default plus the IsNullOrEmpty check means an absent attribute and an empty one both
	        // return the fallback untouched.
	        var str = ToString(element, name, "");
	        if (!String.IsNullOrEmpty(str))
				return Converter.ToDateTime(str, fallback);
			return fallback;
		}

		public static System.DateTime ToDateTimeExact(XElement element, String name, String format, System.DateTime fallback)
		{
			// "G" is ParserCulture's general date pattern with long time. As with ToTimeSpanExact,
			// a missing attribute sends text in that pattern to an exact parse governed by format.
			var str = ToString(element, name, fallback.ToString("G", ParserSettings.ParserCulture));
			return Converter.ToDateTimeExact(str, format, fallback);
		}

		public static System.DateTime ToDateTimeExact(XElement element, String name, String[] formats, System.DateTime fallback)
		{
			var str = ToString(element, name, fallback.ToString("G", ParserSettings.ParserCulture));
			return Converter.ToDateTimeExact(str, formats, fallback);
		}
	}
}

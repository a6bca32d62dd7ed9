using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvotec.Util
{
	/// <summary>
	/// String Extension Class
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Joins a <see cref="IEnumerable"/> into a single string with a specified seperator separating the items/>, optionally enclosing each item with specified prefix and postFix
		/// </summary>
		public static string Join( string seperator, System.Collections.IEnumerable source, string prefix, string postFix )
		{
			Boolean firstPass = true;
			StringBuilder output = new StringBuilder();
			// A null source throws here; an empty source gives an empty string.
			foreach (object obj in source)
			{
				if (!firstPass)
					output.Append( seperator );
				else
					firstPass = false;

				// A null item or a null prefix formats as an empty string.
				output.Append( String.Format( "{0}{1}{2}", prefix, obj, postFix ) );
			}

			return output.ToString();
		}
		/// <summary>
		/// Joins a <see cref="IEnumerable"/> into a single string with a specified seperator separating the items, optionally formatting exported items with a specified format string.
		/// </summary>
		/// <param name="seperator">The seperator string</param>
		/// <param name="source">The collection to join</param>
		/// <param name="sourceFormat">Formating for exported items in collection</param>
		public static string Join( string seperator, System.Collections.IEnumerable source, string sourceFormat )
		{
			bool firstPass = true;
			StringBuilder output = new StringBuilder();
			foreach (object obj in source)
			{
				if (!firstPass)
					output.Append( seperator );
				else
					firstPass = false;

				// sourceFormat is spliced into the format string, so it must not contain a brace.
				// Example: with ", " as the separator, items 1 and 2 and format "X2" give "01,
				// 02".
				output.Append( String.Format( "{0:" + sourceFormat + "}", obj ) );
			}

			return output.ToString();
		}

		/// <summary>
		/// Joins a <see cref="IEnumerable"/> into a single string with a specified seperator separating the items, optionally formatting exported items with a specified format string, optionally enclosing each item with specified prefix and postFix
		/// </summary>
		public static string Join( string seperator, System.Collections.IEnumerable source, string sourceFormat, string prefix, string postFix )
		{
			bool firstPass = true;
			StringBuilder output = new StringBuilder();
			foreach (object obj in source)
			{
				if (!firstPass)
					output.Append( seperator );
				else
					firstPass = false;

				// An item that does not implement IFormattable ignores sourceFormat and prints its
				// ToString result.
				output.Append( String.Format( "{0}{1:" + sourceFormat + "}{2}", prefix, obj, postFix ) );
			}

			return output.ToString();
		}

		/// <summary>
		/// Gets the string between a string
		/// </summary>
		/// <param name="value">source string</param>
		/// <param name="a">first index string in source</param>
		/// <param name="b">last index string in source</param>
		/// <returns>string between a and b in source</returns>
		public static string Between(this string value, string a, string b) 
		{
			// The first a is paired with the last b, so inner copies of the delimiters stay inside
			// the result. Example: "[x][y]" with "[" and "]" gives "x][y".
			int posA = value.IndexOf(a);
			int posB = value.LastIndexOf(b);
			if (posA == -1)
			{
				return "";
			}
			if (posB == -1)
			{
				return "";
			}
			int adjustedPosA = posA + a.Length;
			// Overlapping or touching delimiters give an empty string instead of a negative
			// Substring length.
			if (adjustedPosA >= posB)
			{
				return "";
			}
			return value.Substring(adjustedPosA, posB - adjustedPosA);
		}
	}
}

using System;
using System.Collections.Generic;

using System.Reflection;

namespace Telvotec.Util {
    /// <summary>
    /// StringValue Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Field|AttributeTargets.Property)]
    public sealed class StringValueAttribute : Attribute{

        private string value;

        /// <summary>
        /// The value is taken as given; null is accepted and later returned as the display string.
        /// </summary>
        public StringValueAttribute(string value) {
            this.value = value;
        }

        public string Value {
            get { return value; }
        }

    }
    /// <summary>
    /// Provides helper methods for string enumerations
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Retrieve the string value for an enum
        /// </summary>
        public static string GetStringValue(Enum value) {
            // Get the type
            string outputString = null;
            // value must not be null; GetType throws before the try block can catch it.
            Type type = value.GetType();

            // Get fieldinfo for this type
            FieldInfo fieldInfo = type.GetField(value.ToString());
            try {
                StringValueAttribute[] attribs;
                // A null field means value.ToString() matched no single member name, which is the
                // case for combined flag values or undefined numbers.
                if (fieldInfo == null)
                {
                    object[] f = type.GetCustomAttributes(typeof(FlagsAttribute), false);
                    if (f != null && f.Length == 1)
                    {
                        System.Text.StringBuilder builder = new System.Text.StringBuilder();
                        Array fieldNames = type.GetEnumValues();
                        // Converting to ulong lets one bit test serve every underlying type; a
                        // negative signed value sign-extends, so its high bits are set.
                        ulong numericValue = Convert.ToUInt64(value);
                        foreach (Enum innerEnum in fieldNames)
                        {
                            ulong innerValue = Convert.ToUInt64(innerEnum);
                            // A zero-valued member never matches here, and a composite member is
                            // listed along with its parts. Example: Read=1, Write=2 and value 3
                            // give "Read | Write" or their attribute strings.
                            if (innerValue != 0 && (numericValue & innerValue) == innerValue)
                            {
                                if (builder.Length > 0)
                                    builder.Append(" | ");
                                // The recursion ends because each member found by GetEnumValues
                                // has its own field.
                                builder.Append(StringEnum.GetStringValue(innerEnum));
                            }
                        }
                        // An empty builder means no member had all its bits set, so the raw
                        // ToString result is used instead.
                        if (builder.Length > 0)
                            return builder.ToString();
                    }
                    return value.ToString();
                }
                // Get the stringvalue attributes
                attribs = fieldInfo.GetCustomAttributes(
                    typeof(StringValueAttribute), false) as StringValueAttribute[];
                // Splash the string from the first one
                if (attribs != null && attribs.Length > 0) outputString = attribs[0].Value;
                else outputString = value.ToString();
                // Return the first if there was a match.
                return outputString;
            }
            catch (System.Exception)
            {
                // Any reflection or conversion failure falls back to the plain enum name, so this
                // method never throws from inside the try block.
                return value.ToString();
            }
        }

        /// <summary>
        /// Parse a string value to an enum
        /// </summary>
        public static object Parse(Type type, string stringValue)
        {
            // Matching is case sensitive; null is returned when nothing matches.
            return StringEnum.Parse(type, stringValue, false);
        }
        /// <summary>
        /// Parse a string value to an enum
        /// </summary>
        public static object Parse(Type type, string stringValue, bool ignoreCase) 
        {
            object output = null;
            string enumStringValue = null;

            // The check comes before reflection so that a non-enum type fails with a clear
            // message.
            if (!type.IsEnum)
                throw new ArgumentException(String.Format(
                    "Supplied type must be an Enum.  Type was {0}",
                    type.ToString()));

            // Look for our string value associated with fields in this enum
            foreach (FieldInfo fi in type.GetFields())
            {
                // Check for our custom attribute
                StringValueAttribute[] attrs = fi.GetCustomAttributes(
                    typeof( StringValueAttribute), false) as StringValueAttribute[];
                // enumStringValue is never cleared, so a field without the attribute is compared
                // against the previous field's string.
                if (attrs.Length > 0)
                    enumStringValue = attrs[0].Value;

                // Check for equality then select actual enum value.
                if (string.Compare(enumStringValue, stringValue, ignoreCase) == 0)
                {
                    // The first matching field wins, so two members sharing a string always parse
                    // to the earlier one.
                    output = Enum.Parse(type, fi.Name, true);
                    break;
                }
            }

            // The result is a boxed enum value or null, so callers must check for null before
            // casting.
            return output;
        }

        /// <summary>
        /// Return a string values associated with an enum
        /// </summary>
        /// <param name="type">An enum type</param>
        /// <returns>Array of string values</returns>
        public static string[] GetStrings(Type type)
        {
            List<string> outputStrings = new List<string>();

            if (!type.IsEnum)
                throw new ArgumentException(String.Format(
                    "Supplied type must be an Enum.  Type was {0}",
                    type.ToString()));

            // Look for our string value associated with fields in this enum
            foreach (FieldInfo fi in type.GetFields())
            {
                // Check for our custom attribute
                StringValueAttribute[] attrs = fi.GetCustomAttributes(
                    typeof(StringValueAttribute), false) as StringValueAttribute[];
                // Only fields that carry the attribute contribute, in reflection order; an enum
                // without attributes gives an empty array.
                if (attrs.Length > 0)
                    outputStrings.Add(attrs[0].Value);
            }

            return outputStrings.ToArray();
        }
    }
}

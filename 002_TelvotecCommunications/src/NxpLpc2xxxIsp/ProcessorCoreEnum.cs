using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telvotec.Communications.NxpLpc2xxxIsp
{
    /// <summary>
    ///  Used to associate a value with the ProcessorCore enumeration.  Used only with ProcessorCoreEnum class.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    sealed class ProcessorCoreValueAttribute : Attribute
    {
        private ProcessorCore value;
        /// <summary>
        /// Initializes the attribute with a given ProcessorCore value.
        /// </summary>
        /// <param name="value">A ProcessorCore value.</param>
        public ProcessorCoreValueAttribute(ProcessorCore value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets the ProcessorCore value associated with the specificed enum.
        /// </summary>
        public ProcessorCore Value { get { return this.value; } }
    }

    /// <summary>
    /// Reads the ProcessorCoreValueAttribute placed on enum constants, such as a chip name enum, to
    /// find each constant's processor core.
    /// </summary>
    static class ProcessorCoreEnum
    {
        /// <summary>
        /// Returns the ProcessorCore value asscoiated with the given enumerated constant.
        /// </summary>
        /// <param name="value">ChipName enumeration</param>
        /// <returns>The ProcessorCore associated with the given ChipName.</returns>
        public static ProcessorCore GetValue(Enum value)
        {
            ProcessorCore result = ProcessorCore.Undefined;          
            Type type = value.GetType();
            // Null when the value matches no named constant, for example a numeric value or a
            // combination of flags.
            FieldInfo fi = type.GetField(value.ToString());
            try
            {
                if (fi == null)
                {
                    // With no named constant the numeric value is cast straight to ProcessorCore.
                    return (ProcessorCore)value;
                }
                ProcessorCoreValueAttribute[] attrs =
                   fi.GetCustomAttributes(typeof(ProcessorCoreValueAttribute),
                                           false) as ProcessorCoreValueAttribute[];
                
                // A named constant without the attribute yields ProcessorCore.Undefined; only the
                // first attribute is used.
                if (attrs != null && attrs.Length > 0)
                {
                    result = attrs[0].Value;
                }
                return result;
            }
            catch (Exception)
            {
                return (ProcessorCore)value;
            }
        }

        /// <summary>
        /// Returns an array of ProcessorCore which contains all of the unique ProcessorCore values associated with attributes for the supplied enum.
        /// </summary>
        /// <param name="type">ChipName Enum type.</param>
        /// <returns>An array of ProcessorCore</returns>
        public static ProcessorCore[] GetValues(Type type)
        {
            List<ProcessorCore> result = new List<ProcessorCore>();

            if (!type.IsEnum)
            {
                throw new ArgumentException(String.Format("Supplied type must be an Enum.  Type was {0}", type.ToString()));
            }

            // Fields are returned in no guaranteed order, and duplicate cores are not removed, so
            // the array has one entry per attributed constant.
            foreach (FieldInfo fi in type.GetFields())
            {
                ProcessorCoreValueAttribute[] attrs =
                    fi.GetCustomAttributes(typeof(ProcessorCoreValueAttribute), false) as ProcessorCoreValueAttribute[];

                if (attrs.Length > 0)
                {
                    result.Add(attrs[0].Value);
                }
            }
            return result.ToArray();
        }
    }
}

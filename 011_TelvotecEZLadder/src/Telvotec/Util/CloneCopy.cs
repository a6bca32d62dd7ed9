using System;
using System.Reflection;

namespace Telvotec.Util
{
    /// <summary>
    /// Marks a class whose instances CloneCopy can clone and copy.
    /// </summary>
    public interface ICloneCopy<T>
    {
    }

    [Flags]
    public enum ICloneCopyFlags
    {
        /// <summary>The member's value is cloned.</summary>
        CopyNew = 0x01,
        /// <summary>The member's reference is copied as it is.</summary>
        CopyNewAndReference = 0x02,
    }

    /// <summary>
    /// Marks a field CloneCopy treats by its flags; unmarked fields are copied by value or
    /// reference as they are.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ICloneCopyAttribute : Attribute
    {
        public ICloneCopyAttribute() : this(ICloneCopyFlags.CopyNew)
        {
        }

        public ICloneCopyAttribute(ICloneCopyFlags flags)
        {
            Flags = flags;
        }

        public ICloneCopyFlags Flags { get; private set; }
    }

    /// <summary>
    /// Clones objects field by field, for editing a copy that is copied back on OK.
    /// </summary>
    public static class CloneCopy
    {
        public static T Clone<T>(this ICloneCopy<T> from) where T : class
        {
            return Clone((T)from);
        }

        public static T Clone<T>(T from) where T : class
        {
            if (from == null) return null;
            T to = (T)Activator.CreateInstance(from.GetType(), true);
            CopyTo(from, to);
            return to;
        }

        /// <summary>
        /// Copies every instance field. A field marked [ICloneCopy] without CopyNewAndReference
        /// gets a new value: a clone when the value is ICloneCopy, else a copy made by the
        /// value type's copy constructor (a list or sorted list with the same entries).
        /// </summary>
        public static void CopyTo<T>(T from, T to) where T : class
        {
            for (Type type = from.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    var attr = field.GetCustomAttribute<ICloneCopyAttribute>();
                    if (attr != null && (attr.Flags & ICloneCopyFlags.CopyNewAndReference) == 0 && value != null)
                        value = IsCloneCopy(value.GetType()) ? Clone(value) : Activator.CreateInstance(value.GetType(), value);
                    field.SetValue(to, value);
                }
            }
        }

        private static bool IsCloneCopy(Type type)
        {
            foreach (Type i in type.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICloneCopy<>)) return true;
            return false;
        }
    }
}

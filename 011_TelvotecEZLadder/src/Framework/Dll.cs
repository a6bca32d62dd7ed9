using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Reflection;
using Telvotec.EZLadder.Framework.Targets;

namespace Telvotec.EZLadder.Framework
{
    /// <summary>
    /// Static registry over the MEF IDll exports. Init must run after the composition container is
    /// created.
    /// </summary>
    public static class Dll
    {
        #region Member Variables
        [ImportMany]
        static IEnumerable<IDll> dlls;
        /// <summary>
        /// Cache keyed by interface full name; each value is a List of that interface type, stored
        /// as object.
        /// </summary>
        static SortedList<string, object> dllList;
        #endregion Member Variables

        /// <summary>
        /// Init the external dlls.
        /// </summary>
        public static void Init()
        {
            try
            {
                dlls = CompositionContainer.GetExportedValues<IDll>();
                // cache get dll values.This dictionary will hold results from GetDlls (instead of painfully slow getattribute)
                dllList = new SortedList<string, object>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Get the specified type of Dll.
        /// </summary>
        /// <typeparam name="T">ITarget</typeparam>
        /// <returns>IEnumerable of ITarget types.</returns>
        public static IEnumerable<T> GetDlls<T>()
        {
            // if there are no dlls found, then return null.
            if (dlls == null || dllList == null) return null;

            // if targets are cached, then return them
            Type type = typeof(T);
            // The first call for a given T filters the exports by reflection and caches the list.
            // Later calls return the same list until Init runs again.
            if (!dllList.ContainsKey(type.FullName))
            {
                // Matching uses GetInterface, so only interface types of T find anything. ToList
                // stops the cached query from running again.
                IEnumerable<T> retVal = dlls.Where(d => d.GetType().GetInterface(type.FullName) != null).Select(d => (T)d);
                dllList.Add(type.FullName, retVal.ToList());
            }
            return (IEnumerable<T>)dllList[type.FullName];
        }

        /// <summary>
        /// Get the specified type of Dll.
        /// </summary>
        /// <typeparam name="T">ITarget</typeparam>
        /// <returns>IEnumerable of ITarget types.</returns>
        public static IEnumerable<T> GetDlls<T, TD>(PropertyInfo property)
        {
            // Joins the values of one property across all plugins of type TD. A plugin whose
            // getter throws is skipped. Returns null rather than an empty sequence when nothing is
            // found.
            if (property == null) return null;
            // Get a list of target types.
            var dlls = GetDlls<TD>();
            if ((dlls == null) || (dlls.Count() == 0)) return null;
            // Enumerate each Target to find the correct one.
            List<T> retVal = null;
            IEnumerable<T> newValues;
            foreach (var dll in dlls)
            {
                try
                {
                    if ((newValues = property.GetValue(dll, null) as IEnumerable<T>) != null)
                    {
                        if (retVal == null) retVal = new List<T>();
                        retVal.AddRange(newValues);
                    }
                }
                catch (Exception)
                {
                    // continue
                }
            }
            if (retVal == null) return null;
            return retVal.AsEnumerable();
        }

        /// <summary>
        /// Gets the Dll that provides a value matching the given one.
        /// </summary>
        public static TD FindDllType<T, TD>(PropertyInfo property, T match, System.Func<T, T, bool> compare)
        {
            // The first plugin, in export order, whose list contains a match wins. Here exceptions
            // from the property getter reach the caller.
            if (property == null) return default;
            // Get a list of target types.
            var dlls = GetDlls<TD>();
            if ((dlls == null) || (dlls.Count() == 0)) return default;
            // Enumerate each Target to find the correct one.
            foreach (var dll in dlls)
            {
                if (property.GetValue(dll, null) is IEnumerable<T> targets)
                {
                    foreach (var target in targets)
                    {
                        if (compare(target, match)) return dll;
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// Gets the matching value and the Dll that provides it.
        /// </summary>
        public static Tuple<T, TD> FindDllType2<T, TD, TM>(PropertyInfo property, TM match, System.Func<T, TM, bool> compare)
        {
            // Like FindDllType, but also returns the matched value, and the match can be of a
            // different type TM.
            if (property == null) return null;
            // Get a list of target types.
            var dlls = GetDlls<TD>();
            if ((dlls == null) || (dlls.Count() == 0)) return null;
            // Enumerate each Target to find the correct one.
            foreach (var dll in dlls)
            {
                if (property.GetValue(dll, null) is IEnumerable<T> targets)
                {
                    foreach (var target in targets)
                    {
                        if (compare(target, match)) return new Tuple<T, TD>(target, dll);
                    }
                }
            }
            return null;
        }

        public static Target FindTarget(uint id)
        {
            // The target's Id is cast to uint before comparing.
            return GetDlls<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets"))?.Where(t => (uint)t.Id == id).FirstOrDefault();
        }

        public static string SerializeObject(object obj)
        {
            var xs = new XmlSerializer(obj.GetType());
            using (var ms = new MemoryStream())
            {
                using (var writer = new XmlTextWriter(ms, Encoding.ASCII))
                {
                    xs.Serialize(writer, obj);
                    writer.Flush();
                    // Rewinds after Flush so the reader starts at the beginning. ASCII bytes read
                    // back the same under the reader's default UTF-8.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }

        public static object DeserializeObject(string data, Type objectType)
        {
            var xs = new XmlSerializer(objectType);
            using (var ms = new MemoryStream())
            {
                using (var sw = new StreamWriter(ms))
                {
                    sw.Write(data);
                    sw.Flush();  // must flush here
                    ms.Seek(0, SeekOrigin.Begin); // rewind
                    return xs.Deserialize(ms);
                }
            }
        }
    }
}

/*
 * Loads plug-in assemblies and asks them which ladder object uses a given target device. Load
 * creates one instance of each concrete class in the assembly that implements ILdObjInterface and
 * appends it to a static list shared by all callers. IsDeviceUsed then asks the instances in load
 * order and returns the first answer that is not negative. If Load has not run or found nothing,
 * every query returns -1 with a zero grid point.
 */
using Telvotec.EZLadder.Framework.Targets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvotec.LDDLL
{
    /// <summary>
    /// A DLL that knows which ladder objects use a target device.
    /// </summary>
    public interface ILdObjInterface
    {
        /// <summary>
        /// A negative result means this plug-in gives no answer, so the static IsDeviceUsed moves
        /// on to the next one; zero or more is taken as final.
        /// </summary>
        int IsDeviceUsed(ITargetFunctionInfo targetFunctionInfo, uint ldObjType, string deviceName, out Point ptGrid);
    }

    public static class LdObjInterface
    {
        /// <summary>
        /// IsDeviceUsed results.
        /// </summary>
        public enum IsDeviceUsedState : int
        {
            NotUsed = 0,
            Used = 1,
        }

        /// <summary>
        /// Filled only by Load; the order of Load calls and of types within an assembly sets which
        /// plug-in is asked first.
        /// </summary>
        static List<ILdObjInterface> ldObjInterface = new List<ILdObjInterface>();

        public static void Load(string fileName)
        {
            // Any failure to load the file or enumerate its types is swallowed, leaving the list
            // as it was.
            try
            {
                // GetInterface matches by simple name, so an unrelated interface with the same
                // name also passes this filter; the "as" cast below drops such types.
                foreach (var type in System.Reflection.Assembly.LoadFile(fileName).GetTypes().Where((Type t) => t.IsClass && !t.IsAbstract && t.GetInterface(typeof(ILdObjInterface).Name) != null))
                {
                    try
                    {
                        // A type with no public parameterless constructor makes GetConstructor
                        // return null, and the resulting exception is caught, so that type is
                        // skipped and the rest still load.
                        ILdObjInterface lo = type.GetConstructor(new Type[0]).Invoke(new object[0]) as ILdObjInterface;
                        if (lo != null)
                        {
                            ldObjInterface.Add(lo);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public static int IsDeviceUsed(ITargetFunctionInfo targetFunctionInfo, uint ldObjType, string deviceName, out Point ptGrid)
        {
            int rv;
            foreach (ILdObjInterface lo in ldObjInterface)
            {
                // The first plug-in returning zero or more wins, and its ptGrid is passed back as
                // is.
                if ((rv = lo.IsDeviceUsed(targetFunctionInfo, ldObjType, deviceName, out ptGrid)) >= 0)
                {
                    return rv;
                }
            }
            // The out parameter must be set on every path, so the no-answer case reports (0, 0).
            ptGrid = new Point(0, 0);
            return -1;
        }
    }
}

using System;
using System.IO;
using System.Reflection;
namespace EZLadder
{
    class LDApp
    {
        public static Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The requested name is the full display name, and its first comma-separated token is
            // the simple assembly name.
            string[] tokens = args.Name.Split(',');
            string requestAssemblyName = tokens[0];
            string requestAssemblyPath = Path.Combine(dir, requestAssemblyName + ".dll");
            if (File.Exists(requestAssemblyPath))
            {
                Assembly libraryAssembly = Assembly.LoadFile(requestAssemblyPath);
                return libraryAssembly;
            }
            else
            {
                // Returning null lets the runtime report the assembly as not found.
                return null;
            }
        }
    }
}

using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
namespace Telvotec.EZLadder.Framework
{
    /// <summary>
    /// Process-wide MEF container built from the main assembly plus every DLL beside it whose name
    /// contains "Target".
    /// </summary>
    public static class CompositionContainer
    {
        private static System.ComponentModel.Composition.Hosting.CompositionContainer _container;

        /// <summary>
        /// Create the MEF composition container.
        /// </summary>
        public static void Init()
        {
            // create the MEF catalogs.
            if (_container == null)
            {
                var root = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var files = System.IO.Directory.GetFiles(root, "*Target*.dll");
                // Init only builds the container when none exists; Dll.Init runs on every call.
                var catalog = new AggregateCatalog(Catalog(Path.Combine(root, "Telvotec.EZLadder.dll")));
                // The plug-ins the program ships beside this assembly are cataloged by name too.
                foreach (var file in files.Concat(new[] { "LDVerify.dll", "VelvoVex.dll", "GalmeFen.dll" }.Select(f => Path.Combine(root, f)).Where(File.Exists)))
                {
                    catalog.Catalogs.Add(Catalog(file));
                }
                _container = new System.ComponentModel.Composition.Hosting.CompositionContainer(catalog);
            }
            // setup for loading the plugins
            Dll.Init();
        }

        /// <summary>
        /// The parts of one assembly. Where some of its types cannot load (the WPF windows under
        /// Mono, which has no WPF), the parts come from the types that do.
        /// </summary>
        private static ComposablePartCatalog Catalog(string file)
        {
            Assembly assembly = Assembly.LoadFrom(file);
            try
            {
                assembly.GetTypes();
                return new AssemblyCatalog(assembly);
            }
            catch (ReflectionTypeLoadException ex)
            {
                return new TypeCatalog(ex.Types.Where(t => t != null && IsInspectable(t)));
            }
        }

        /// <summary>
        /// False for a type whose members name an assembly that cannot load.
        /// </summary>
        private static bool IsInspectable(Type type)
        {
            try
            {
                return new TypeCatalog(type).Parts.Count() >= 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Dispose of the MEF composition container.
        /// </summary>
        public static void Dispose()
        {
            if (_container != null)
            {
                _container.Dispose();
                _container = null;
            }
        }

        /// <summary>
        /// Gets the specified exported type from the MEF composition container.
        /// </summary>
        /// <typeparam name="T">Export type</typeparam>
        /// <returns>Objects that implement the Export type.</returns>
        public static IEnumerable<T> GetExportedValues<T>()
        {
            try
            {
                // Errors are shown to the user and null is returned, so callers must handle null.
                // Calling this before Init ends up here too.
                return _container.GetExportedValues<T>();
            }
            catch (Exception ex)
            {
                Telvotec.Controls.ErrorMessageBox.ShowDialog(ex);
                return null;
            }
        }
    }
}

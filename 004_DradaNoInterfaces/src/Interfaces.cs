using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
	/// <summary>
	/// Handles the dynamic loading of the plug-ins
	/// </summary>
	public class Interfaces
	{
		private static ArrayList listCanControllers;
		private static ArrayList listMainMenuItems;
		private static ArrayList listCanLoggingMainMenuItems;

		public static void Init(string path)
		{
			// Each list is built only on the first call; later calls ignore the path, so a
			// different folder passed afterwards has no effect.
			if (listCanControllers == null) listCanControllers = FindInterfaces(path, typeof(ICanController));
			if (listMainMenuItems == null) listMainMenuItems = FindInterfaces(path, typeof(ICanMainMenuItem));
			if (listCanLoggingMainMenuItems == null) listCanLoggingMainMenuItems = FindInterfaces(path, typeof(ICanLoggingMainMenuItem));
		}

		/// <summary>
		/// Scans every *.dll in the folder and creates one instance per exported class implementing
		/// the interface, so each contract type loads the files again.
		/// </summary>
		private static ArrayList FindInterfaces(string path, Type typeInterface)
		{
			ArrayList list = new ArrayList();

			// load all assembly files from the given directory
			string[] assemblyFiles = Directory.GetFiles(path, "*.dll");
			for (int j=0; j<assemblyFiles.Length; j++)
			{
				// A file that fails to load, or a class whose constructor throws, is reported on
				// the console; the remaining classes and files are still scanned.
				try
				{
					// load the assembly file
					Assembly assembly = Assembly.LoadFile(assemblyFiles[j]);
					if (assembly != null)
					{
						Type[] types = assembly.GetExportedTypes();
						if (types != null)
						{
							for (int i=0; i<types.Length; i++)
							{
								// only a class can implement the interface
								if (types[i].IsClass && !types[i].IsAbstract)
								{
									// finds the requested interface
									Type iface = types[i].GetInterface(typeInterface.FullName);
									if (iface != null)
									{
										// adds the object to the list
										try
										{
											list.Add(Activator.CreateInstance(types[i]));
										}
										catch (Exception ex)
										{
											Console.WriteLine("ERROR with type {0} in assembly file: {1}", types[i].FullName, assemblyFiles[j]);
											Console.WriteLine(ex.Message);
										}
									}								
								}
							}

						}
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("ERROR with assembly file: {0}", assemblyFiles[j]);
					Console.WriteLine(e.Message);
				}
			}

			return list;
		}

		/// <summary>
		/// Fills a combobox with the CAN controller's names
		/// </summary>
		/// <param name="comboBox">The combobox</param>
		/// <returns>true if any CAN controllers have been initialized</returns>
		public static bool GetICanControllers(ComboBox comboBox)
		{
			if (listCanControllers != null)
			{
				for (int i = 0; i < listCanControllers.Count; i++)
				{
					ICanController canController = (ICanController)listCanControllers[i];
					comboBox.Items.Add(canController.Name);

				}
				// Returns true even when no controller was found, as long as Init has run.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the CAN controller with the the given name
		/// </summary>
		/// <param name="name">The name from the CAN controller</param>
		/// <returns>null if the CAN controller could not be found</returns>
		public static ICanController GetCanController(string name)
		{
			if (listCanControllers != null)
			{
				for (int i = 0; i < listCanControllers.Count; i++)
				{
					ICanController canController = (ICanController)listCanControllers[i];
					// Names are compared exactly; with duplicates the first loaded match wins.
					if (canController.Name == name) return canController;
				}
			}
			return null;
		}

		public static void AddMainMainItems(MenuStrip mainMenu, ICanMainForm canMainForm)
		{
			// Init must run first; otherwise the list is null and this throws.
			for (int i = 0; i < listMainMenuItems.Count; i++)
			{
				ICanMainMenuItem menuItem = (ICanMainMenuItem)listMainMenuItems[i];
				menuItem.CanMainForm = canMainForm;
				menuItem.AddMenuItems(mainMenu);
			}
		}

		public static void AddCanLoggingMainMainItems(MenuStrip mainMenu, CanLoggingForm canLoggingForm)
		{
			for (int i = 0; i < listCanLoggingMainMenuItems.Count; i++)
			{
				ICanLoggingMainMenuItem menuItem = (ICanLoggingMainMenuItem)listCanLoggingMainMenuItems[i];
				menuItem.CanLoggingForm = canLoggingForm;
				menuItem.AddMenuItems(mainMenu);
			}
		}

	}
}

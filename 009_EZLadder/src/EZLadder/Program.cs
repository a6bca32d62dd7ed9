using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace EZLadder
{
    class LDApp
    {
        /// <summary>
        /// The program's start: the program's DLLs resolve from its folder, the licence level is
        /// asked for (the splash shows it), then the main window runs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
            Run();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Run()
        {
            Application.EnableVisualStyles();
            // As on Windows, an error in a screen is shown and the program goes on (Mono would end it).
            Application.ThreadException += (s, e) => Telvotec.Controls.ErrorMessageBox.ShowDialog(e.Exception);
            int level = new Telvotec.EZLadder.ActivateEZLadder().Activate(new Telvotec.Licensing.License(), false);
            SplashScreen.ShowSplashScreen((uint)level, false);
            Application.Run(new MainForm());
        }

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
                return Assembly.LoadFile(requestAssemblyPath);
            }
            else
            {
                // Returning null lets the runtime report the assembly as not found.
                return null;
            }
        }
    }
}

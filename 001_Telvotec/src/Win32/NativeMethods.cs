using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Win32
{
    /// <summary>
    /// user32.dll imports. Under Mono on Linux the DLL does not exist and a call throws DllNotFoundException.
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }

    /// <summary>
    /// shlwapi.dll imports. Under Mono on Linux the DLL does not exist and a call throws DllNotFoundException.
    /// </summary>
    public static class ShlwApi
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);
    }
}

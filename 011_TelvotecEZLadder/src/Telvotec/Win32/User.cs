using System;
using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// The user32 calls the toolbar buttons and window helpers use (Windows only). Internal, so it
    /// shadows 002's Win32.User only inside this assembly, until 002's holds these members.
    /// </summary>
    internal static class User
    {
        public const int WM_COMMAND = 0x0111;
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}

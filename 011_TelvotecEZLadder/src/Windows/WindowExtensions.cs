/*
 * Provides extension methods that show WPF windows as modal dialogs owned by a WinForms form, a
 * raw window handle or another WPF window. Each owner overload sets the owner and then calls the
 * parameterless overload. That overload hides the taskbar button and centres the dialog on its
 * owner. Two more helpers change only the window's z-order through the Win32 SetWindowPos call.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Telvotec.EZLadder.Windows
{
    public static class WindowExtensions
    {
        public static IntPtr handleMainWnd;

        public static bool? ShowDialog(this Window child, System.Windows.Forms.Form parent)
        {
            // The form's Win32 handle becomes the owner, since a WPF Owner property cannot hold a
            // WinForms form.
            return child.ShowDialog(parent.Handle);
        }
        public static bool? ShowDialog(this Window child, IntPtr parent)
        {
            // A zero handle shows the dialog with no owner.
            if (parent != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(child);
                helper.Owner = parent;
            }

            return ShowDialog(child);
        }
        public static bool? ShowDialog(this Window child, Window parent)
        {
            child.Owner = parent;

            return ShowDialog(child);
        }
        public static bool? ShowDialog(this Window child)
        {
            child.ShowInTaskbar = false;
            child.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            return child.ShowDialog();
        }
        static public void SetHwndTopMost(this Window window)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            // SWP_NOMOVE and SWP_NOSIZE make SetWindowPos ignore the zero position and size, so
            // only the z-order changes.
            Win32.User.SetWindowPos(helper.Handle, Win32.User.HWND_TOPMOST, 0, 0, 0, 0, Win32.User.SWP_NOMOVE | Win32.User.SWP_NOSIZE);
        }
        static public void SetHwndTop(this Window window)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            Win32.User.SetWindowPos(helper.Handle, Win32.User.HWND_TOP, 0, 0, 0, 0, Win32.User.SWP_NOMOVE | Win32.User.SWP_NOSIZE);
        }
    }
}

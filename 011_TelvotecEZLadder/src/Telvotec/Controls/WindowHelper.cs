using System.Windows;

namespace Telvotec.Controls
{
    public static class WindowHelper
    {
        /// <summary>
        /// Moves and shrinks a window whose saved bounds lie outside the desktop work area back
        /// into it.
        /// </summary>
        public static void VerifyDisplayedInWorkingArea(Window window)
        {
            Rect area = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
            if (window.Width > area.Width) window.Width = area.Width;
            if (window.Height > area.Height) window.Height = area.Height;
            if (window.Left < area.Left || window.Left + window.Width > area.Right) window.Left = area.Left;
            if (window.Top < area.Top || window.Top + window.Height > area.Bottom) window.Top = area.Top;
        }
    }
}

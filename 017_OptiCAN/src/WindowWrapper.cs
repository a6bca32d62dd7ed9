using System;
using System.Windows.Forms;

namespace OptiCAN
{
    /// <summary>Gives a window handle to dialogs as their owner.</summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr handle;

        /// <summary>
        /// Mono on Linux reports no main window handle for the process, and its message boxes need
        /// an owner that is an open form, so the program's first open form stands in for it.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            if ((handle == IntPtr.Zero) && (Application.OpenForms.Count > 0))
            {
                handle = Application.OpenForms[0].Handle;
            }
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}

using System;
using System.Windows.Forms;

namespace OptiCAN
{
    /// <summary>Gives a window handle to dialogs as their owner.</summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr handle;

        public WindowWrapper(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}

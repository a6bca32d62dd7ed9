/*
 * Button that, when clicked, posts its command ID as a WM_COMMAND message to the main window of
 * the process. A negative ID, such as the default -1, makes the click do nothing.
 */
namespace Telvotec.EZLadder.Windows.Toolbars
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Toolbar button that supports MFC commands
    /// </summary>
    class ToolbarButton : System.Windows.Controls.Button
    {
        #region Fields

        public static DependencyProperty MfcCommandIdProperty =
            DependencyProperty.Register("MfcCommandId", typeof(int), typeof(ToolbarButton));

        private IntPtr hwndDst;

        #endregion Fields

        #region Constructors

        public ToolbarButton() : base()
        {
            Background = Brushes.Transparent;
            BorderBrush = Brushes.Transparent;
            MfcCommandId = -1;
            Click += ToolbarButton_Click;
        }

        #endregion Constructors

        #region Properties

        public int MfcCommandId { get; set; }

        #endregion Properties

        #region Event Handlers

        private void ToolbarButton_Click(object sender, RoutedEventArgs e)
        {
            if (MfcCommandId >= 0)
            {
                // The target window handle is looked up on the first click that posts, then kept
                // in hwndDst for later clicks.
                if (hwndDst.ToInt32() == 0)
                {
                    hwndDst = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                }
                // The command ID goes in the wParam slot with 0 as lParam; posting queues the
                // message rather than waiting for it to be handled.
                Win32.User.PostMessage(hwndDst, (uint)Win32.User.WM_COMMAND, MfcCommandId, 0);
                
            }
        }

        #endregion Event Handlers
    }
}

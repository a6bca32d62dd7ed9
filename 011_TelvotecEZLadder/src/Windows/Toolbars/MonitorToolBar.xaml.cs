/*
 * Hosts a toolbar that reports its size changes to a native host through a stdcall callback, and
 * shows or hides its Ethernet device combo box on demand. Init must run before resizes are
 * reported, because until it stores the host pointer and callback, MonitorToolBar_SizeChanged does
 * nothing.
 */
namespace Telvotec.EZLadder.Windows.Toolbars
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MonitorToolBar.xaml
    /// </summary>
    public partial class MonitorToolBar : UserControl
    {
        #region Fields

        /// <summary>
        /// Uses the stdcall convention so the callback can be a native function pointer. The host
        /// pointer is passed back unchanged, with the new width and height.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void OnSizeChanged(IntPtr ptrHost, double width, double height);

        private OnSizeChanged sizeChanged;
        private IntPtr ptrHost;
        private bool _IsEthernetEnabled;

        #endregion Fields

        #region Constructors

        public MonitorToolBar() : base()
        {
            InitializeComponent();

            Background = SystemColors.MenuBarBrush;

            SizeChanged += MonitorToolBar_SizeChanged;
        }

        #endregion Constructors

        #region Event Handlers

        private void MonitorToolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sizeChanged != null)
            {
                sizeChanged(ptrHost, e.NewSize.Width, e.NewSize.Height);
            }
        }

        #endregion Event Handlers

        #region Properties

        public bool IsEthernetEnabled
        {
            get
            {
                return _IsEthernetEnabled;
            }
            set
            {
                // Visibility changes only when the value actually changes; false collapses the
                // combo box so it takes no layout space.
                if (_IsEthernetEnabled != value)
                {
                    if (value)
                    {
                        comboBoxEthernetDevices.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        comboBoxEthernetDevices.Visibility = Visibility.Collapsed;
                    }
                    _IsEthernetEnabled = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        public void Init(int[] commandIds, IntPtr ptrHost, Delegate sizeChanged)
        {
            toolBar.Init(commandIds);
            this.ptrHost = ptrHost;
            // A delegate of any other type gives null here, and resize notifications are then
            // silently skipped.
            this.sizeChanged = sizeChanged as OnSizeChanged;
        }

        #endregion Methods
    }
}

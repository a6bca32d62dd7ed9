/*
 * Shows a target's real-time clock next to the PC clock. It can also set the target clock from the
 * PC, or stop the user program and start a download. The clock section stays hidden unless the
 * first read in Window_Loaded succeeds. After that, a chain of one-shot timers re-reads the clock
 * about once a second until the window closes or a read fails.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.Communications.TelvotecBootloader;
using static Telvotec.Communications.TargetCommunications;
using System.Windows.Threading;
using Telvotec.Controls;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets
{
    /// <summary>
    /// Interaction logic for DevicePropertiesWindow.xaml
    /// </summary>
    public partial class DevicePropertiesWindow : Window
    {
        TelvotecEZLadderPacket ezPacket;
        Timer timer;
        /// <summary>
        /// Leaves ezPacket null, but Window_Loaded reads through it, so the window needs the packet
        /// constructor.
        /// </summary>
        public DevicePropertiesWindow()
        {
            InitializeComponent();
        }

        public DevicePropertiesWindow(TelvotecEZLadderPacket ezPacket)
            : this()
        {
            this.ezPacket = ezPacket;
            gridRtc.Visibility = Visibility.Hidden;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            int[] dummyDate;
            int[] dummyTime;
            if (ezPacket.GetDateTime(out dummyDate, out dummyTime) == enumPacketError.NoError)
            {
                gridRtc.Visibility = Visibility.Visible;
                UpdateDateTime(dummyDate, dummyTime, DateTime.Now);

                // A period of 0 makes the timer fire once, after 1000 ms. Each callback arms the
                // next one.
                timer = new Timer(GetDateTime, null, 1000, 0);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (timer != null)
            {
                // Change(-1, -1) stops any pending firing before the timer is disposed.
                timer.Change(-1, -1);
                timer.Dispose();
                timer = null;
            }
        }

        private void GetDateTime(object state)
        {
            int[] date;
            int[] time;

            if (ezPacket.GetDateTime(out date, out time) == enumPacketError.NoError)
            {
                // Timer callbacks run on a pool thread, so the text blocks are updated, and the next
                // read scheduled, on the UI thread, where Window_Closing runs: once it has
                // disposed the timer, no new one is made.
                Dispatcher.Invoke(new Action(() =>
                    {
                        UpdateDateTime(date, time, DateTime.Now);
                        if (timer != null)
                            timer = new Timer(GetDateTime, null, 1000, 0);
                    }));
            }
            else
            {
                // No new timer is made on this path, so polling ends after the first failed read.
                ErrorMessageBox.ShowDialog("Error reading date/time");
            }
        }

        private void UpdateDateTime(int[] date, int[] time, DateTime dateTime)
        {
            // Needs at least four date and three time values. For example, date {3, 7, 24, 2}
            // gives "03/07/24 2", and time {9, 5, 7} gives "09:05:07".
            textBlockTargetDate.Text = String.Format("{0:D2}/{1:D2}/{2:D2} {3}", date[0], date[1], date[2], date[3]);
            textBlockTargetTime.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", time[0], time[1], time[2]);

            // The day of the week is shown as its enum number, with Sunday as 0.
            textBlockPcDate.Text = String.Format("{0} {1}", dateTime.ToShortDateString(), (int)dateTime.DayOfWeek);
            textBlockPcTime.Text = dateTime.ToString("HH:mm:ss");
        }

        /// <summary>
        /// The casts throw InvalidCastException unless ezPacket is a TelvotecBootloaderPacket.
        /// </summary>
        private void Button_Click_EraseUserProgram(object sender, RoutedEventArgs e)
        {
            ((TelvotecBootloaderPacket)ezPacket).StopUserProgram(1000);
            // Blocks the UI thread for 100 ms between stopping the program and starting the
            // download.
            System.Threading.Thread.Sleep(100);
            ((TelvotecBootloaderPacket)ezPacket).StartDownload();
        }

        private void Button_Click_SyncPc(object sender, RoutedEventArgs e)
        {
            // Sends the PC's current local time; any failure is reported with an error box.
            if (ezPacket.SetDateTime(DateTime.Now) != enumPacketError.NoError)
            {
                ErrorMessageBox.ShowDialog("Error reading date/time");
            }
        }
    }
}

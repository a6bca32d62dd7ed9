using System;
using System.Threading;
using System.Windows.Forms;
using Telvotec.Serial;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>
    /// The start of the configuration tool, and what its windows share: the gateway link, the
    /// settings, the last reply and its signal, and the device database.
    /// </summary>
    public static class Program
    {
        public static EZLadderPacket serialPort;
        public static Properties.Settings currentSettings = Properties.Settings.Default;
        public static OptiCANBroadcastMessage lastMessage = new OptiCANBroadcastMessage();
        public static AutoResetEvent pktRx = new AutoResetEvent(false);
        public static OptiCANDevices deviceDatabase;

        /// <summary>
        /// With two arguments (port and baud rate) the tool connects on start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(args.Length == 2 ? new MainForm(args[0], Int32.Parse(args[1])) : new MainForm());
            currentSettings.Save();
        }
    }
}

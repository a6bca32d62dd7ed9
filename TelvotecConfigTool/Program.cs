using System;
using System.Drawing;
using System.Windows.Forms;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecConfigTool;
using Telvotec.Communications.TelvotecConfigTool.Controls;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Controls.Panels;

namespace TelvotecConfigTool
{
    /// <summary>
    /// The config tool program: MainForm of Telvotec.Communications with the HAL GPIO panel, the
    /// firmware update and recovery menus, and the serial plug-ins found beside the exe.
    /// </summary>
    public class Program : IProgram
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As on Windows, an error in a screen is shown and the program goes on (Mono would end it).
            Application.ThreadException += (s, e) => Telvotec.Controls.ErrorMessageBox.ShowDialog(e.Exception);
            Application.Run(new MainForm(new Program()));
        }

        public void MainForm_Load(MainForm mainForm)
        {
            mainForm.comboBoxPorts.Items.AddRange(TelvotecCommonRequestPacket.PortNames(TargetCommunications.enumSupportedPortTypes.Serial | TargetCommunications.enumSupportedPortTypes.Ethernet));
            mainForm.MenuAdd_File_UpdateFirmware();
            mainForm.GetMainMenuItem("&File", true).DropDownItems.Add("&Recovery Options", null, (s, e) => RecoveryOptions(mainForm));
            Telvotec.Serial.Interfaces.Init(AppDomain.CurrentDomain.BaseDirectory);
            Telvotec.Serial.Interfaces.AddMainMainItems(mainForm.menuStrip_MainMenu, mainForm);
        }

        public void MainForm_Closing(MainForm mainForm)
        {
        }

        public bool CreateOpenPacket(string portName, ref TelvotecCommonRequestPacket packet)
        {
            if (packet != null)
                packet.Dispose();
            packet = new TelvotecCommonRequestPacket(portName);
            return packet.Open();
        }

        /// <summary>
        /// The target's identity as MainForm read it on connect, and the HAL GPIO controls.
        /// </summary>
        public UserControl CreateUserPanel()
        {
            Target t = Target.currentTarget;
            TabControlPanel panel = new TabControlPanel { Size = new Size(650, 665) };
            panel.AddTabPage("tabPageTarget", "Target", new Label { Text = string.Format(
                "Target: {0}\nTarget ID: {1}\nBootloader Version: {2}\nKernel Version: {3}\nSerial Number: {4}",
                t.targetName, t.targetId, t.BootloaderVersion, t.KernelVersion, t.SerialNumber) });
            HalGpio.Create(panel);
            return panel;
        }

        /// <summary>
        /// The recovery dialog opens and closes the port itself, so the connection is released first.
        /// </summary>
        private static void RecoveryOptions(MainForm mainForm)
        {
            if (mainForm.comboBoxPorts.Text.Length == 0)
            {
                MessageBox.Show("Please select a Communications port");
                return;
            }
            mainForm.Connect(false);
            using (TelvotecBootloaderPacket packet = new TelvotecBootloaderPacket(mainForm.comboBoxPorts.Text))
            using (TelvotecBootloaderRecoveryOptions form = new TelvotecBootloaderRecoveryOptions())
            {
                form.Init(packet);
                form.ShowDialog(mainForm);
            }
        }
    }
}

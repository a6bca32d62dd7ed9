using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Target = TargetStandIn.Target;
using TargetServer = TargetStandIn.TargetServer;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecConfigTool;
using Telvotec.Communications.TelvotecConfigTool.Controls;
using Telvotec.Serial;
using Xunit;

namespace Toolkit.Tests.ConfigTool
{
    [CollectionDefinition("ConfigTool", DisableParallelization = true)]
    public class ConfigToolCollection
    {
    }

    /// <summary>
    /// The config tool as its start project joins it: MainForm with the program's IProgram, its
    /// menus and the serial plug-ins. Modal windows are answered by a timer on the test thread.
    /// </summary>
    [Collection("ConfigTool")]
    public class ConfigToolTests
    {
        private static MainForm Start()
        {
            MainForm main = new MainForm(new TelvotecConfigTool.Program());
            main.Show();
            return main;
        }

        /// <summary>The target stand-in on a free port of this machine, and the port name for it.</summary>
        private static TargetServer StandIn(out Target target, out string port)
        {
            target = new Target();
            TargetServer server = new TargetServer(target, new IPEndPoint(IPAddress.Loopback, 0)).Start();
            port = "Eth:localhost:" + server.EndPoint.Port;
            return server;
        }

        private static MainForm Start(string port)
        {
            MainForm main = Start();
            main.comboBoxPorts.Items.Add(port);
            main.comboBoxPorts.SelectedItem = port;
            return main;
        }

        private static void Click(MainForm main, string menu, string item)
        {
            main.GetMainMenuItem(menu, false).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>The text a message box or error box shows.</summary>
        private static string Message(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.Controls.Find("labelMessage", true)[0].Text;
        }

        /// <summary>
        /// Runs a job; each modal window it opens goes once to answer, after the timer tick;
        /// message boxes are closed. Returns the messages shown.
        /// </summary>
        private static List<string> Run(Action job, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.InvokeRequired || !form.Visible || !form.Modal || !seen.Add(form))
                        continue;
                    if (form.GetType().Name == "MessageBoxForm" || form.Name == "ErrorMessageBoxForm")
                    {
                        messages.Add(Message(form));
                        form.Close();
                    }
                    else if (answer != null)
                        form.BeginInvoke(answer, form);
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Stop();
            }
            return messages;
        }

        private static bool Pump(Func<bool> done, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return done();
        }

        /// <summary>
        /// A kernel update file as the bootloader form reads it: target name, version, then the
        /// S-records Blowfish-encrypted under the target's key, then the CRC-32 of all that.
        /// </summary>
        private static string KernelFile(string targetName, byte[] version, uint address, byte[] code)
        {
            byte[] record = new byte[] { (byte)(code.Length + 3), (byte)(address >> 8), (byte)address }.Concat(code).ToArray();
            string s1 = "S1" + BitConverter.ToString(record).Replace("-", "") + ((byte)~record.Sum(b => b)).ToString("X2");
            byte[] text = System.Text.Encoding.ASCII.GetBytes("S0030000FC\n" + s1 + "\nS9030000FC\n");
            int length = text.Length;
            Array.Resize(ref text, (length + 7) / 8 * 8);
            for (int i = length; i < text.Length; i++)
                text[i] = (byte)'\n';
            BlowfishEngine blowfish = new BlowfishEngine();
            blowfish.Init(true, new KeyParameter(System.Text.Encoding.ASCII.GetBytes("EB" + targetName + ".s19")));
            for (int i = 0; i < text.Length; i += 8)
                blowfish.ProcessBlock(text, i, text, i);
            List<byte> file = System.Text.Encoding.ASCII.GetBytes(targetName).Concat(new byte[] { 0 }).Concat(version).Concat(text).ToList();
            file.AddRange(BitConverter.GetBytes(System.IO.Hashing.Crc32.HashToUInt32(file.ToArray())));
            string path = Path.Combine(Path.GetTempPath(), targetName + ".dat");
            File.WriteAllBytes(path, file.ToArray());
            return path;
        }

        [Fact]
        public void ConnectShowsTheTargetThenDisconnects()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
                MainForm main = Start(port);
                try
                {
                    Assert.Empty(Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                    Assert.Equal("Disconnect", Find<Button>(main, "buttonConnect").Text);
                    Assert.Equal("Target: ARM-LPC2XXX\nTarget ID: 2049\nBootloader Version: 1.2.0.0\nKernel Version: 3.4.0.0\nSerial Number: 00001001",
                        Find<TabPage>(main, "tabPageTarget").Controls[0].Text);

                    Find<Button>(main, "buttonConnect").PerformClick();
                    Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);
                    Assert.Empty(main.Controls.Find("tabPageTarget", true));
                }
                finally
                {
                    main.Close();
                }
            }
        }

        [Fact]
        public void GpioPanelReadsThePinsEverySecondAndWritesAToggledBit()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
                MainForm main = Start(port);
                try
                {
                    target.Gpio[1] = 0x5;
                    target.Gpio[2] = 0xF0;
                    Assert.Empty(Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                    GPIO_Port port0 = Find<GPIO_Port>(main, "gpio_Port0");
                    Assert.True(Pump(() => port0.Pin == 0x5 && port0.Dir == 0xF0));
                    lock (target)
                        target.Gpio[1] = 0x7;
                    Assert.True(Pump(() => port0.Pin == 0x7));

                    port0.Controls.OfType<GPIO_32Bits>().ElementAt(1).gpioBytes[1].bits[0].Checked = true;
                    Assert.True(Pump(() => target.Gpio[1] == 0x107));
                    Assert.True(Pump(() => port0.Pin == 0x107));
                }
                finally
                {
                    main.Close();
                }
            }
        }

        /// <summary>Picks a file in the open file dialog as a user types its name.</summary>
        private static void OpenFile(Form dialog, string path)
        {
            IEnumerable<Control> all = new[] { dialog }.SelectMany(Descendants);
            all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void UpdateFirmwareDownloadsAKernelFileThenRestartsTheTarget()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
                string file = KernelFile(target.Name, new byte[] { 3, 5, 0, 0 }, 0x1000, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });
                MainForm main = Start(port);
                try
                {
                    string info = null;
                    Assert.Empty(Run(() => Click(main, "&File", "&Update Firmware"), form =>
                    {
                        if (form is TelvotecBootloaderForm)
                        {
                            Find<Button>(form, "buttonBrowse").PerformClick();
                            info = string.Join(" ", new[] { "textBoxCurrentTargetName", "textBoxUploadFilename", "textBoxUploadKernelVersion", "textBoxUploadTarget" }.Select(n => Find<TextBox>(form, n).Text));
                            Find<Button>(form, "buttonUpdateTarget").PerformClick();
                        }
                        else
                            OpenFile(form, file);
                    }));
                    Assert.Equal("ARM-LPC2XXX ARM-LPC2XXX.dat 3.5.0.0 ARM-LPC2XXX", info);
                    Assert.True(target.InBootloader);
                    Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, Enumerable.Range(0x1000, 4).Select(a => target.Kernel[(uint)a]));

                    Assert.Empty(Run(() => Click(main, "&File", "&Update Firmware"), form => Find<Button>(form, "buttonRestartTarget").PerformClick()));
                    Assert.False(target.InBootloader);
                }
                finally
                {
                    main.Close();
                }
            }
        }

        [Fact]
        public void BootloaderFormSetsTheSerialNumberAndTheTargetOptions()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
                target.SerialNumber = uint.MaxValue;
                MainForm main = Start(port);
                try
                {
                    string[] serial = new string[2];
                    Assert.Equal(new[] { "Options saved" }, Run(() => Click(main, "&File", "&Update Firmware"), form =>
                    {
                        if (form is TelvotecBootloaderForm)
                        {
                            serial[0] = Find<TextBox>(form, "textBoxSerialNumber").Text;
                            Find<Button>(form, "buttonSetSerialNumber").PerformClick();
                            serial[1] = Find<TextBox>(form, "textBoxSerialNumber").Text;
                            Find<Button>(form, "buttonTargetOptions").PerformClick();
                            form.Close();
                        }
                        else if (form.Name == "TelvotecBootloaderSetSerialNumberForm")
                        {
                            Find<TextBox>(form, "textBoxSerialNumber").Text = "12345678";
                            Find<Button>(form, "buttonSetSerialNumber").PerformClick();
                            form.Close();
                        }
                        else
                        {
                            Descendants(form).OfType<TextBox>().ElementAt(1).Text = "10.1.2.3";
                            Descendants(form).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                            form.Close();
                        }
                    }));
                    Assert.Equal(new[] { "Not Set", "12345678" }, serial);
                    Assert.Equal(12345678u, target.SerialNumber);
                    TelvotecBootloaderEthernetSetup setup = (TelvotecBootloaderEthernetSetup)Telvotec.Util.DivMarshal.FromByteArray(target.Options, 0, typeof(TelvotecBootloaderEthernetSetup));
                    Assert.Equal(new byte[] { 10, 1, 2, 3 }, setup.ipAddr);
                }
                finally
                {
                    main.Close();
                }
            }
        }

        [Fact]
        public void RecoveryOptionsEnterTheBootloaderAndEraseTheUserProgram()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
                target.Memory[0x100] = 1;
                MainForm main = Start(port);
                try
                {
                    bool inBootloader = false;
                    Assert.Equal(new[] { "User Program Erased" }, Run(() => Click(main, "&File", "&Recovery Options"), form =>
                    {
                        Find<Button>(form, "buttonEnterBootloader").PerformClick();
                        inBootloader = target.InBootloader;
                        Find<Button>(form, "buttonEraseUserProgram").PerformClick();
                        form.Close();
                    }));
                    Assert.True(inBootloader);
                    Assert.Empty(target.Memory);
                }
                finally
                {
                    main.Close();
                }
            }
        }

        [Fact]
        public void ConnectToAStoppedTargetTimesOutAndTheToolStaysUsable()
        {
            Target target;
            string port;
            using (StandIn(out target, out port))
            {
            }
            MainForm main = Start(port);
            try
            {
                Assert.Equal(new[] { "ERROR connecting to target: Timed out while waiting for response" }, Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);
                Assert.True(main.comboBoxPorts.Enabled);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ConnectWithoutPortShowsTheMessageAndBreakoutOpensFromTheSerialPlugIn()
        {
            MainForm main = Start();
            try
            {
                Assert.Contains("Eth:", main.comboBoxPorts.Items.Cast<string>());
                main.comboBoxPorts.SelectedIndex = -1;
                List<string> shown = Run(() => Find<Button>(main, "buttonConnect").PerformClick());
                Assert.Equal(new[] { "Please select a Communications port" }, shown);
                Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);

                ToolStripMenuItem view = main.GetMainMenuItem("View", false);
                view.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Breakout").PerformClick();
                BreakoutForm breakout = Application.OpenForms.OfType<BreakoutForm>().Single();
                Assert.True(breakout.Visible);
                breakout.Close();
            }
            finally
            {
                main.Close();
            }
        }
    }
}

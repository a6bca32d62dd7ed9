/*
 * Drives the config tool's MainForm end to end against a Target that a TargetServer serves over
 * TCP on the loopback address. WithTool starts the server on a free port, opens MainForm with that
 * port selected, runs the test body, then closes the form and disposes the server. Run performs
 * each action that may open modal windows: a WinForms timer on the same thread records and closes
 * message boxes and passes every other modal form, once, to an answer callback. Each test then
 * checks the tool's controls and the Target's state, such as GPIO values, kernel bytes, serial
 * number and options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Target = TargetStandIn.Target;
using TargetServer = TargetStandIn.TargetServer;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecConfigTool;
using Telvotec.Communications.TelvotecConfigTool.Controls;
using Telvotec.Serial;
using Toolkit.Tests.Communications;
using Xunit;
using static Toolkit.Tests.TestUi;

namespace Toolkit.Tests.ConfigTool
{
    /// <summary>
    /// The config tool as its start project joins it: MainForm with the program's IProgram, its
    /// menus and the serial plug-ins. Modal windows are answered by a timer on the test thread.
    /// </summary>
    public class ConfigToolTests
    {
        private static MainForm Start()
        {
            MainForm main = new MainForm(new TelvotecConfigTool.Program());
            // The form is shown without Application.Run, so messages are handled only inside modal
            // loops opened by the tests, and by Pump.
            main.Show();
            return main;
        }

        /// <summary>The target stand-in on a free port of this machine, and the port name for it.</summary>
        private static TargetServer StandIn(out Target target, out string port)
        {
            target = new Target();
            // Port 0 lets the system pick a free port, and EndPoint.Port reads the port that was
            // assigned.
            TargetServer server = new TargetServer(target, new IPEndPoint(IPAddress.Loopback, 0)).Start();
            // The tool names an Ethernet port "Eth:" followed by host and port, so port 50123
            // would give "Eth:localhost:50123".
            port = "Eth:localhost:" + server.EndPoint.Port;
            return server;
        }

        private static MainForm Start(string port)
        {
            MainForm main = Start();
            // The port is not among the ones the tool lists on its own, so it is added before it
            // is selected, and Connect then uses it.
            main.comboBoxPorts.Items.Add(port);
            main.comboBoxPorts.SelectedItem = port;
            return main;
        }

        /// <summary>Runs the test against the tool, opened on the port of a target stand-in, then closes both.</summary>
        private static void WithTool(Action<Target, MainForm> test, Action<TargetServer, Target> serve = null)
        {
            Target target;
            string port;
            using (TargetServer server = StandIn(out target, out port))
            {
                // serve runs before the tool opens, so hooks such as server.Log are already in
                // place for the first exchange.
                if (serve != null)
                    serve(server, target);
                MainForm main = Start(port);
                try
                {
                    test(target, main);
                }
                finally
                {
                    // The form is closed in finally, so a failed assert leaves no open window
                    // behind; the server is disposed afterwards by the using block.
                    main.Close();
                }
            }
        }

        private static void Click(MainForm main, string menu, string item)
        {
            // Single throws when the item is missing or appears twice, and texts must include
            // their '&' mnemonics, as in "&File".
            main.GetMainMenuItem(menu, false).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        /// <summary>
        /// Runs a job; each modal window it opens goes once to answer, after the timer tick;
        /// message boxes are closed. Returns the messages shown.
        /// </summary>
        private static List<string> Run(Action job, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            // seen makes sure each modal form is handled only once, although the timer keeps
            // ticking while that form stays open.
            HashSet<Form> seen = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The list is copied because closing a form inside the loop changes
                // Application.OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips forms owned by other threads, hidden or modeless forms, and forms
                    // already handled, for which seen.Add returns false.
                    if (form.InvokeRequired || !form.Visible || !form.Modal || !seen.Add(form))
                        continue;
                    // Message boxes are recognised either as Mono's MessageBoxForm type or as the
                    // tool's form named ErrorMessageBoxForm.
                    if (form.GetType().Name == "MessageBoxForm" || form.Name == "ErrorMessageBoxForm")
                    {
                        // MessageBoxText gives null for forms that are not Mono's box; the text is
                        // then read from the labelMessage control.
                        messages.Add(MessageBoxText(form) ?? form.Controls.Find("labelMessage", true)[0].Text);
                        form.Close();
                    }
                    else if (answer != null)
                        form.BeginInvoke(answer, form);
                }
            };
            timer.Start();
            try
            {
                // job runs on this thread; while a dialog's ShowDialog loop runs, it dispatches
                // the timer ticks, and job returns only once its dialogs have closed.
                job();
            }
            finally
            {
                // The timer is stopped in finally, so a job that throws leaves no timer ticking
                // into the next test.
                timer.Stop();
            }
            return messages;
        }

        [Fact]
        public void ConnectShowsTheTargetThenDisconnects()
        {
            WithTool((target, main) =>
            {
                // An empty list means the connection opened without any message box.
                Assert.Empty(Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                Assert.Equal("Disconnect", Find<Button>(main, "buttonConnect").Text);
                // The first control on the target tab shows the Target's identity, one field per
                // line separated by "\n".
                Assert.Equal("Target: ARM-LPC2XXX\nTarget ID: 2049\nBootloader Version: 1.2.0.0\nKernel Version: 3.4.0.0\nSerial Number: 00001001",
                    Find<TabPage>(main, "tabPageTarget").Controls[0].Text);

                Find<Button>(main, "buttonConnect").PerformClick();
                Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);
                // On disconnect the target tab page is removed from the form.
                Assert.Empty(main.Controls.Find("tabPageTarget", true));
            });
        }

        [Fact]
        public void GpioPanelReadsThePinsEverySecondAndWritesAToggledBit()
        {
            WithTool((target, main) =>
            {
                // Gpio[1] appears as the panel's Pin and Gpio[2] as its Dir, as the Pump at the
                // next step checks.
                target.Gpio[1] = 0x5;
                target.Gpio[2] = 0xF0;
                Assert.Empty(Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                GPIO_Port port0 = Find<GPIO_Port>(main, "gpio_Port0");
                // The panel reads the pins on its own polling cycle, so the wait allows up to five
                // seconds.
                Assert.True(Pump(() => port0.Pin == 0x5 && port0.Dir == 0xF0, 5000));
                lock (target)
                    target.Gpio[1] = 0x7;
                Assert.True(Pump(() => port0.Pin == 0x7, 5000));

                // Bit 0 of byte 1 in the second 32-bit control is pin bit 8, so checking it writes
                // 0x7 with bit 8 set, which is 0x107.
                port0.Controls.OfType<GPIO_32Bits>().ElementAt(1).gpioBytes[1].bits[0].Checked = true;
                Assert.True(Pump(() => target.Gpio[1] == 0x107, 5000));
                // The panel's next read then shows the value it wrote.
                Assert.True(Pump(() => port0.Pin == 0x107, 5000));
            });
        }

        /// <summary>Picks a file in the open file dialog as a user types its name.</summary>
        private static void OpenFile(Form dialog, string path)
        {
            // SelectMany over a one-element array yields the dialog's descendants, not the dialog
            // itself.
            IEnumerable<Control> all = new[] { dialog }.SelectMany(Descendants);
            // The name box is matched on the exact ComboBox type with an editable drop-down style,
            // and the path is typed there as a user would.
            all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
            // Mnemonic '&' signs are removed first, so "&Open" matches "Open".
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Depth first, with each control yielded before its own children.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void UpdateFirmwareDownloadsAKernelFileThenRestartsTheTarget()
        {
            WithTool((target, main) =>
            {
                // The file is named after the target, which is why the form later shows
                // "ARM-LPC2XXX.dat" as the upload file.
                string file = Path.Combine(Path.GetTempPath(), target.Name + ".dat");
                File.WriteAllBytes(file, TargetJobsTests.KernelFile(target.Name, new byte[] { 3, 5, 0, 0 }, 0x1000, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }));
                string info = null;
                Assert.Empty(Run(() => Click(main, "&File", "&Update Firmware"), form =>
                {
                    if (form is TelvotecBootloaderForm)
                    {
                        // PerformClick blocks in the file dialog's modal loop until the else
                        // branch picks the file; after that, the form's text boxes describe the
                        // chosen file.
                        Find<Button>(form, "buttonBrowse").PerformClick();
                        info = string.Join(" ", new[] { "textBoxCurrentTargetName", "textBoxUploadFilename", "textBoxUploadKernelVersion", "textBoxUploadTarget" }.Select(n => Find<TextBox>(form, n).Text));
                        // The update sends the kernel; the asserts after Run find the target in
                        // its bootloader with the bytes written.
                        Find<Button>(form, "buttonUpdateTarget").PerformClick();
                    }
                    else
                        OpenFile(form, file);
                }));
                Assert.Equal("ARM-LPC2XXX ARM-LPC2XXX.dat 3.5.0.0 ARM-LPC2XXX", info);
                Assert.True(target.InBootloader);
                Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, Enumerable.Range(0x1000, 4).Select(a => target.Kernel[(uint)a]));

                // When the form is opened a second time, Restart Target takes the target out of
                // the bootloader.
                Assert.Empty(Run(() => Click(main, "&File", "&Update Firmware"), form => Find<Button>(form, "buttonRestartTarget").PerformClick()));
                Assert.False(target.InBootloader);
            }, (server, target) => server.Log = line =>
            {
                // As a device does, the target acknowledges Enter Bootloader (0x1A) and restarts into its bootloader a moment later.
                if (line.StartsWith("0x1A [] ") && target.InBootloader)
                {
                    // The target drops out of the bootloader now and comes back 50 ms later on a
                    // thread of its own, so the Log callback returns at once.
                    target.InBootloader = false;
                    new System.Threading.Thread(() =>
                    {
                        System.Threading.Thread.Sleep(50);
                        // The flag is set under the Target's lock, because the server and the test
                        // thread read the Target at the same time.
                        lock (target)
                            target.InBootloader = true;
                    }).Start();
                }
            });
        }

        [Fact]
        public void BootloaderFormSetsTheSerialNumberAndTheTargetOptions()
        {
            WithTool((target, main) =>
            {
                // A serial number of uint.MaxValue is shown as "Not Set", as the first captured
                // value proves.
                target.SerialNumber = uint.MaxValue;
                string[] serial = new string[2];
                Assert.Equal(new[] { "Options saved" }, Run(() => Click(main, "&File", "&Update Firmware"), form =>
                {
                    if (form is TelvotecBootloaderForm)
                    {
                        serial[0] = Find<TextBox>(form, "textBoxSerialNumber").Text;
                        // This opens the set-serial-number form, which the second branch answers;
                        // PerformClick returns after that form closes, so serial[1] shows the new
                        // number.
                        Find<Button>(form, "buttonSetSerialNumber").PerformClick();
                        serial[1] = Find<TextBox>(form, "textBoxSerialNumber").Text;
                        // This opens the options window, which the last branch handles; its save
                        // produces "Options saved", the only message recorded.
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
                        // The second TextBox in depth-first order is the one that receives the IP
                        // address, as ipAddr confirms at the end.
                        Descendants(form).OfType<TextBox>().ElementAt(1).Text = "10.1.2.3";
                        Descendants(form).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                        form.Close();
                    }
                }));
                Assert.Equal(new[] { "Not Set", "12345678" }, serial);
                Assert.Equal(12345678u, target.SerialNumber);
                // The Target's stored option bytes are read back, from offset 0, into the Ethernet
                // setup structure.
                TelvotecBootloaderEthernetSetup setup = (TelvotecBootloaderEthernetSetup)Telvotec.Util.DivMarshal.FromByteArray(target.Options, 0, typeof(TelvotecBootloaderEthernetSetup));
                Assert.Equal(new byte[] { 10, 1, 2, 3 }, setup.ipAddr);
            });
        }

        [Fact]
        public void RecoveryOptionsEnterTheBootloaderAndEraseTheUserProgram()
        {
            WithTool((target, main) =>
            {
                // One written byte gives the erase something to clear; after the erase, Memory is
                // empty.
                target.Memory[0x100] = 1;
                bool inBootloader = false;
                Assert.Equal(new[] { "User Program Erased" }, Run(() => Click(main, "&File", "&Recovery Options"), form =>
                {
                    Find<Button>(form, "buttonEnterBootloader").PerformClick();
                    // This is read between the two clicks, so it records the state after Enter
                    // Bootloader and before the erase.
                    inBootloader = target.InBootloader;
                    Find<Button>(form, "buttonEraseUserProgram").PerformClick();
                    form.Close();
                }));
                Assert.True(inBootloader);
                Assert.Empty(target.Memory);
            });
        }

        [Fact]
        public void ConnectToAStoppedTargetTimesOutAndTheToolStaysUsable()
        {
            Target target;
            string port;
            // The server is disposed at once, so the port name points at a port nobody serves and
            // the connect times out.
            using (StandIn(out target, out port))
            {
            }
            MainForm main = Start(port);
            try
            {
                Assert.Equal(new[] { "ERROR connecting to target: Timed out while waiting for response" }, Run(() => Find<Button>(main, "buttonConnect").PerformClick()));
                Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);
                // After the failure the port list stays enabled and the button again reads
                // Connect.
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
                // With no port added, the serial plug-in's list already includes an "Eth:" entry.
                Assert.Contains("Eth:", main.comboBoxPorts.Items.Cast<string>());
                // An index of -1 clears the selection, which makes Connect show its prompt.
                main.comboBoxPorts.SelectedIndex = -1;
                List<string> shown = Run(() => Find<Button>(main, "buttonConnect").PerformClick());
                Assert.Equal(new[] { "Please select a Communications port" }, shown);
                Assert.Equal("Connect", Find<Button>(main, "buttonConnect").Text);

                ToolStripMenuItem view = main.GetMainMenuItem("View", false);
                // Breakout opens without being modal, so it is clicked outside Run and the form is
                // found right away.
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

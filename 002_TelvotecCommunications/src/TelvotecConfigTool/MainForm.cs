/*
 * Runs the main window of a serial configuration tool: the user picks a port and connects, and an
 * IProgram implementation opens the packet link, supplies a user panel and is told when the form
 * loads and closes. Connection state sits mostly in static fields (iProgram, packet,
 * halSpecificPacket, userPanel) shared with other code, so one connection is tracked at a time and
 * _Connect(false) is what tears it down. After a connect that adds a user panel, a one-second
 * timer calls every TimerUpdateEvent subscriber, and any of them can abort and force a disconnect.
 * A File menu item can switch the target into its bootloader and hand the port to a separate
 * bootloader dialog. Window location and the chosen port are saved to application settings on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telvotec.Controls;
using Telvotec.Communications.TelvotecPacket;
using Telvotec.Serial;

namespace Telvotec.Communications.TelvotecConfigTool
{
    public partial class MainForm : Form, IMainForm
    {
        /// <summary>
        /// These captions are also lookup keys: FindMenuItem compares Text exactly, so the
        /// ampersand must match the items that MenuAdd_File_UpdateFirmware creates.
        /// </summary>
        private const string strMainMenuFile = "&File";
        private const string strMenuFileUpdateFirmware = "&Update Firmware";
        /// <summary>
        /// One instance is passed to every handler in a tick; a handler sets Abort, with
        /// ErrorMessage, to make updateTimer_Tick show the message and disconnect.
        /// </summary>
        public class TimeUpdateEventArgs : EventArgs
        {
            public bool Abort;
            public string ErrorMessage;
            public TimeUpdateEventArgs()
            {
                Abort = false;
                ErrorMessage = null;
            }
        }
        /// <summary>
        /// The update timer is created only if at least one handler is attached when _Connect adds
        /// a user panel, so handlers attached later get no ticks until the next connect.
        /// </summary>
        public static event EventHandler<TimeUpdateEventArgs> TimerUpdateEvent;
        /// <summary>
        /// Set only by the IProgram constructor; MainForm_Load and _Connect call through it, so it
        /// must be set before the form loads.
        /// </summary>
        public static IProgram iProgram;
        /// <summary>
        /// Passed by ref to IProgram.CreateOpenPacket, which can replace it; the firmware update
        /// path disposes it and sets it to null.
        /// </summary>
        public static TelvotecCommonRequestPacket packet;
        public static HalSpecific_Packet halSpecificPacket;
        /// <summary>
        /// Cleared on disconnect; details of the connected target are kept in Target.currentTarget
        /// instead.
        /// </summary>
        public Target target;
        /// <summary>
        /// Holds the control returned by IProgram.CreateUserPanel while connected; it is null when
        /// disconnected or when the program returns none.
        /// </summary>
        public static UserControl userPanel;
        System.Windows.Forms.Timer updateTimer;

        public MainForm()
        {
            InitializeComponent();
        }

        public MainForm(IProgram iProgram)
        {
            // Runs before InitializeComponent so the designer's data bindings read the upgraded
            // values; clearing and saving the flag makes it run once.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }
            MainForm.iProgram = iProgram;
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The title combines ProductName from the executable's file version info with
            // Application.ProductVersion.
            this.Text = string.Format("{0} Version {1}", FileVersionInfo.GetVersionInfo(Application.ExecutablePath).ProductName, Application.ProductVersion);
            toolStripStatusLabel_Status.Text = null;
            iProgram.MainForm_Load(this);
            // With DropDownList style, setting Text selects only an item already in the list, so
            // the saved port is applied after the program's load hook, which can fill
            // comboBoxPorts.
            comboBoxPorts.Text = Properties.Settings.Default.TelvotecConfigTool_MainForm_Port;
            FormHelper.VerifyDisplayedInWorkingArea(this);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            iProgram.MainForm_Closing(this);

            _Connect(false);

            // When the window is minimized or maximized, Location is not its normal position, so
            // RestoreBounds gives the location to save.
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.TelvotecConfigTool_MainForm_Location = this.Location;
            }
            else
            {
                Properties.Settings.Default.TelvotecConfigTool_MainForm_Location = RestoreBounds.Location;
            }
            Properties.Settings.Default.TelvotecConfigTool_MainForm_Port = comboBoxPorts.Text;
            Properties.Settings.Default.Save();
        }

        delegate bool delegateConnect(bool fConnect);
        /// <summary>
        /// Calls from another thread are marshalled to the UI thread; Invoke returns an object, so
        /// the result counts as true only if it is a boxed true.
        /// </summary>
        public bool Connect(bool fConnect)
        {
            if (this.InvokeRequired)
            {
                var connected = this.Invoke(new delegateConnect(_Connect), fConnect);
                return (connected.GetType() == typeof(bool) && (bool)connected);
            }
            return _Connect(fConnect);
        }

        /// <summary>
        /// Searches only the top level of toolStrip and returns the first item whose Text matches
        /// exactly, or null.
        /// </summary>
        public ToolStripItem FindMenuItem(string txt, ToolStrip toolStrip)
        {
            for (int i = 0; i < toolStrip.Items.Count; i++ )
            {
                if (toolStrip.Items[i].Text == txt)
                {
                    return toolStrip.Items[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the direct DropDownItems of one menu, one level deep.
        /// </summary>
        public ToolStripItem FindMenuItem(string txt, ToolStripMenuItem toolStripItem)
        {
            for (int i = 0; i < toolStripItem.DropDownItems.Count; i++)
            {
                if (toolStripItem.DropDownItems[i].Text == txt)
                {
                    return toolStripItem.DropDownItems[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The found item is cast to ToolStripMenuItem, so a top-level item with the same text but
        /// another type would throw here.
        /// </summary>
        public ToolStripMenuItem GetMainMenuItem(string txt, bool fCreate)
        {
            var menuItem = FindMenuItem(txt, menuStrip_MainMenu);
            if (menuItem != null)
            {
                return (ToolStripMenuItem)menuItem;
            }
            
            if (fCreate)
            {
                menuItem = new ToolStripMenuItem(txt);
                menuStrip_MainMenu.Items.Add(menuItem);
                return (ToolStripMenuItem)menuItem;
            }
            return null;
        }

        /// <summary>
        /// Each call adds another item; with duplicates, FindMenuItem returns the first one.
        /// </summary>
        public void MenuAdd_File_UpdateFirmware()
        {
            var menu = GetMainMenuItem(strMainMenuFile, true);
            var m = menu.DropDownItems.Add(strMenuFileUpdateFirmware);
            m.Click +=new EventHandler(File_UpdateFirmware_Click);
        }

        /// <summary>
        /// Same as the other overload, but the caller's handler runs instead of
        /// File_UpdateFirmware_Click, including when _Connect triggers the item with PerformClick.
        /// </summary>
        public void MenuAdd_File_UpdateFirmware(EventHandler clickHandler)
        {
            var menu = GetMainMenuItem(strMainMenuFile, true);
            var m = menu.DropDownItems.Add(strMenuFileUpdateFirmware);
            m.Click += clickHandler;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the connection state, so the captions set in _Connect
            // must stay exactly "Connect" and "Disconnect".
            if (buttonConnect.Text == "Connect")
            {
                _Connect(true);
            }
            else
            {
                _Connect(false);
            }
        }

        /// <summary>
        /// Every connect path ends by returning false, even when it succeeds; true comes only from
        /// the disconnect path, and _File_UpdateFirmware_Click relies on that.
        /// </summary>
        private bool _Connect(bool fConnect)
        {
            if (fConnect)
            {
                this.toolStripStatusLabel_Status.Text = "Connecting...";
                if (comboBoxPorts.Text.Length == 0)
                {
                    MessageBox.Show("Please select a Communications port");
                    this.toolStripStatusLabel_Status.Text = "Please select a Communications port";
                    return false;
                }

                if (!iProgram.CreateOpenPacket(comboBoxPorts.Text, ref packet))
                {
                    this.toolStripStatusLabel_Status.Text = "ERROR Opening Communications Port";
                    return false;
                }

                comboBoxPorts.Enabled = false;
                buttonConnect.Text = "Disconnect";

                // A new Target is made on each connect; the three queries short-circuit, so the
                // first failure goes to the error branch, which shows the packet's error and
                // disconnects.
                Target.currentTarget = new Target();
                if ((packet.GetTargetId(out Target.currentTarget.targetId) == StatusCodes.SUCCESS)
                    && (packet.GetTargetVersion(out Target.currentTarget.bootloaderVersion, out Target.currentTarget.kernelVersion, out Target.currentTarget.targetName) == StatusCodes.SUCCESS)
                    && (packet.GetSerialNumber(out Target.currentTarget.serialNumber) == StatusCodes.SUCCESS))
                {
                    // Asks for the name separately when the version reply left it null.
                    if (Target.currentTarget.targetName == null)
                    {
                        packet.GetTargetName(out Target.currentTarget.targetName);
                    }

                    // This is the same id the firmware update path waits for after
                    // EnterBootloader; if the Update Firmware item exists, clicking it replaces
                    // the normal connect, otherwise setup goes on as usual.
                    if (Target.currentTarget.targetId == 4098u)
                    {
                        var m = GetMainMenuItem(strMainMenuFile, false);
                        if (m != null)
                        {
                            var mi = FindMenuItem(strMenuFileUpdateFirmware, m);
                            if (mi != null)
                            {
                                mi.PerformClick();
                                return false;
                            }
                        }
                    }

                    halSpecificPacket = new HalSpecific_Packet(packet);
                    // Lets the form grow to the combined working area of all screens so a large
                    // user panel can fit.
                    MaximumSize = FormHelper.GetAllScreensWorkingArea().Size;
                    userPanel = iProgram.CreateUserPanel();

                    if (userPanel != null)
                    {
                        // Each dimension is the larger of the panel plus its margins and the user
                        // panel plus its margins; e.g. panel 370x56 with margins 5 gives 380x66, a
                        // user panel 300x200 with margins 3 gives 306x206, so the result is
                        // 380x206.
                        panel.Size = new Size(Math.Max(panel.Size.Width + panel.Margin.Horizontal, userPanel.Size.Width + userPanel.Margin.Horizontal), Math.Max(panel.Size.Height + panel.Margin.Vertical,  userPanel.Size.Height + userPanel.Margin.Vertical));
                        panel.Controls.Add(userPanel);
                        if (TimerUpdateEvent != null)
                        {
                            updateTimer = new System.Windows.Forms.Timer();
                            updateTimer.Interval = 1000;
                            updateTimer.Tick += new EventHandler(updateTimer_Tick);
                            updateTimer.Enabled = true;
                        }
                        // If the panel now reaches the status strip, the form grows by the
                        // overlap; e.g. panel bottom 260 plus margin 5 against a strip top of 114
                        // adds 151. If the form still cannot fit, for example because of
                        // MaximumSize, the panel is cut to end above the strip and its AutoScroll
                        // takes over.
                        if (panel.Bounds.Bottom + panel.Margin.Bottom >= statusStrip.Bounds.Top)
                        {
                            Size = new Size(Size.Width, Size.Height + (panel.Bounds.Bottom + panel.Margin.Bottom) - statusStrip.Bounds.Top);
                            if (panel.Bounds.Bottom + panel.Margin.Bottom >= statusStrip.Bounds.Top)
                            {
                                panel.Size = new Size(panel.Size.Width, statusStrip.Bounds.Top - panel.Margin.Bottom - panel.Location.Y);
                            }
                        }
                    }

                    this.toolStripStatusLabel_Status.Text = null;
                }
                else
                {
                    ErrorMessageBox.ShowDialog(string.Format("ERROR connecting to target: {0}", packet.PacketErrorDescription));
                    this.toolStripStatusLabel_Status.Text = packet.PacketErrorDescription;
                    // Recursing with false closes the port and restores the port list and button
                    // caption.
                    _Connect(false);
                }
            }
            else
            {
                // Unhooking Tick stops calls from this timer; the next connect creates a new
                // timer.
                if (updateTimer != null)
                {
                    updateTimer.Tick -= new EventHandler(updateTimer_Tick);
                }
                target = null;

                if (halSpecificPacket != null)
                {
                    halSpecificPacket.Dispose();
                    halSpecificPacket = null;
                }

                // The port list and button are re-enabled only when a packet exists.
                if (packet != null)
                {
                    packet.Close();
                    comboBoxPorts.Enabled = true;
                    buttonConnect.Text = "Connect";
                }
                if (userPanel != null)
                {
                    panel.Controls.Remove(userPanel);
                    userPanel.Dispose();
                    userPanel = null;
                    // Shrinks the panel and form back to their designer minimums.
                    panel.Size = panel.MinimumSize;
                    Size = MinimumSize;
                }
                GC.Collect();
                return true;
            }
            return false;
        }

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // Disabled while handlers run, so a slow handler or a modal error box cannot start
            // another tick; it is re-enabled only if no handler aborted or threw.
            if (updateTimer != null)
            {
                updateTimer.Enabled = false;
            }

            if (TimerUpdateEvent != null)
            {
                // Walking the invocation list by hand lets each handler's exception be caught on
                // its own and Abort be checked after each call, so later handlers are skipped once
                // one fails.
                Delegate[] list = TimerUpdateEvent.GetInvocationList();
                EventHandler<TimeUpdateEventArgs> ev;
                TimeUpdateEventArgs args = new TimeUpdateEventArgs();
                for (int i = 0; i < list.Length; i++)
                {
                    try
                    {
                        ev = (EventHandler<TimeUpdateEventArgs>)list[i];
                        ev(this, args);
                        if (args.Abort)
                        {
                            ErrorMessageBox.ShowDialog(args.ErrorMessage);
                            Connect(false);
                            return;
                        }
                    }
                    catch (Exception exception)
                    {
                        ErrorMessageBox.ShowDialog(exception);
                        Connect(false);
                        return;
                    }
                }
            }
            if (updateTimer != null)
            {
                updateTimer.Enabled = true;
            }
        }

        private void File_UpdateFirmware_Click(object sender, EventArgs e)
        {
            _File_UpdateFirmware_Click();

            // Status and progress are reset after every attempt, successful or not.
            this.toolStripStatusLabel_Status.Text = null;
            this.toolStripProgressBar_Progress.Visible = false;
        }

        private void _File_UpdateFirmware_Click()
        {
            this.toolStripStatusLabel_Status.Text = "Entering Bootloader";
            // A disabled port list means a connection is open, so it is closed first, using the
            // true that the disconnect path returns.
            if (!comboBoxPorts.Enabled && !_Connect(false))
            {
                return;
            }

            if (!iProgram.CreateOpenPacket(comboBoxPorts.Text, ref packet))
            {
                return;
            }
            uint id;
            if (packet.GetTargetId(out id) != StatusCodes.SUCCESS)
            {
                ErrorMessageBox.ShowDialog(string.Format("ERROR connecting to target: {0}", packet.PacketErrorDescription));
                return;
            }
            // A target not yet reporting the bootloader id is told to enter it, given 250 ms, and
            // queried again; a second mismatch ends the update with an error.
            if (id != 4098u)
            {
                packet.EnterBootloader(0);
                Thread.Sleep(250);
                if (packet.GetTargetId(out id) != StatusCodes.SUCCESS)
                {
                    ErrorMessageBox.ShowDialog(string.Format("ERROR connecting to target: {0}", packet.PacketErrorDescription));
                    return;
                }
                if (id != 4098u)
                {
                    ErrorMessageBox.ShowDialog("ERROR Entering Bootloader");
                    return;
                }
            }
            // The main packet is disposed and cleared so the bootloader packet can open the same
            // port name.
            if (packet != null)
            {
                packet.Dispose();
                packet = null;
            }
            TelvotecBootloader.TelvotecBootloaderForm form = new TelvotecBootloader.TelvotecBootloaderForm();
            TelvotecBootloader.TelvotecBootloaderPacket packetBootloader = new TelvotecBootloader.TelvotecBootloaderPacket(comboBoxPorts.Text);
            // The bootloader dialog is shown modally only if the port opens; once it closes, the
            // bootloader packet is closed and disposed.
            if (packetBootloader.Open())
            {
                form.Init(packetBootloader);
                form.ShowDialog(this);
                packetBootloader.Close();
                packetBootloader.Dispose();
                packetBootloader = null;
            }
        }
    }
}

using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace Telvotec.Serial
{
    /// <summary>
    /// View → Breakout: a serial breakout box. Opens a port through Telvotec.Serial.SerialPort,
    /// shows its control lines (CTS, DSR, CD in; DTR, RTS out) and logs the bytes it receives.
    /// </summary>
    public class BreakoutForm : Form
    {
        /// <summary>
        /// Null whenever no port is open. The DTR and RTS handlers and ShowLines all test it before
        /// touching the port.
        /// </summary>
        private SerialPort port;
        private readonly ComboBox comboBoxPorts = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly Button buttonOpen = new Button { Text = "Open" };
        private readonly CheckBox checkBoxDtr = new CheckBox { Text = "DTR", AutoSize = true, Enabled = false };
        private readonly CheckBox checkBoxRts = new CheckBox { Text = "RTS", AutoSize = true, Enabled = false };
        private readonly CheckBox checkBoxCts = new CheckBox { Text = "CTS", AutoSize = true, AutoCheck = false };
        private readonly CheckBox checkBoxDsr = new CheckBox { Text = "DSR", AutoSize = true, AutoCheck = false };
        private readonly CheckBox checkBoxCd = new CheckBox { Text = "CD", AutoSize = true, AutoCheck = false };
        private readonly TextBox textBoxData = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        /// <summary>
        /// This is the Windows Forms timer, so ShowLines runs on the form's thread and polls the
        /// input lines every 250 ms.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 250 };

        public BreakoutForm()
        {
            Text = "Breakout";
            Size = new System.Drawing.Size(480, 300);
            // The port list is read once, here. A port that appears later shows up only in a new
            // form.
            comboBoxPorts.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            if (comboBoxPorts.Items.Count > 0)
                comboBoxPorts.SelectedIndex = 0;
            FlowLayoutPanel lines = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            lines.Controls.AddRange(new Control[] { comboBoxPorts, buttonOpen, checkBoxDtr, checkBoxRts, checkBoxCts, checkBoxDsr, checkBoxCd });
            // The Fill box is added before the Top panel so that it is laid out last and takes
            // only the space the panel leaves.
            Controls.Add(textBoxData);
            Controls.Add(lines);
            buttonOpen.Click += buttonOpen_Click;
            checkBoxDtr.CheckedChanged += (s, e) => { if (port != null) port.DtrEnable = checkBoxDtr.Checked; };
            checkBoxRts.CheckedChanged += (s, e) => { if (port != null) port.RtsEnable = checkBoxRts.Checked; };
            timer.Tick += (s, e) => ShowLines();
            FormClosed += (s, e) => ClosePort();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // The same button closes an open port.
            if (port != null)
            {
                ClosePort();
                return;
            }
            if (comboBoxPorts.Text.Length == 0)
            {
                MessageBox.Show(this, "No serial port", Text);
                return;
            }
            SerialPort newPort = new SerialPort();
            // The port is fixed at 9600 baud, no parity, 8 data bits and one stop bit. If Open
            // fails, nothing is kept and the form stays closed.
            if (!newPort.Open(comboBoxPorts.Text, 9600, Parity.None, StopBits.One, 8))
                return;
            port = newPort;
            port.serialEvents.OnReceiveByteEvent += serialEvents_OnReceiveByteEvent;
            buttonOpen.Text = "Close";
            comboBoxPorts.Enabled = false;
            checkBoxDtr.Enabled = checkBoxRts.Enabled = true;
            // CheckedChanged fires only on a change, so the current box states are pushed to the
            // new port here.
            port.DtrEnable = checkBoxDtr.Checked;
            port.RtsEnable = checkBoxRts.Checked;
            timer.Start();
        }

        private void ClosePort()
        {
            // The timer is stopped before the null test, so polling ends even when no port is
            // open.
            timer.Stop();
            if (port == null)
                return;
            // The handler is unhooked before Close so that it is not left attached to the
            // discarded port object.
            port.serialEvents.OnReceiveByteEvent -= serialEvents_OnReceiveByteEvent;
            port.Close();
            port = null;
            buttonOpen.Text = "Open";
            comboBoxPorts.Enabled = true;
            checkBoxDtr.Enabled = checkBoxRts.Enabled = false;
        }

        private void ShowLines()
        {
            if (port == null || !port.IsOpen)
                return;
            // AutoCheck is off for these boxes, so only these lines change them.
            checkBoxCts.Checked = port.CtsHolding;
            checkBoxDsr.Checked = port.DsrHolding;
            checkBoxCd.Checked = port.CDHolding;
        }

        /// <summary>Called from the serial thread: the byte is shown in hex on the form's thread.</summary>
        private void serialEvents_OnReceiveByteEvent(SerialPort serialPort, byte data, int tickCount)
        {
            // BeginInvoke does not make the serial thread wait. Each byte shows as two hex digits
            // and a space: 10 gives "0A ".
            BeginInvoke(new Action(() => textBoxData.AppendText(data.ToString("X2") + " ")));
        }
    }
}

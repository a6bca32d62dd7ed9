using System.IO.Ports;
using System.Windows.Forms;

namespace Telvotec.Serial
{
    /// <summary>
    /// View → Breakout: lists the serial ports of this machine.
    /// </summary>
    public class BreakoutForm : Form
    {
        public BreakoutForm()
        {
            Text = "Breakout";
            ListBox ports = new ListBox { Dock = DockStyle.Fill };
            ports.Items.AddRange(SerialPort.GetPortNames());
            Controls.Add(ports);
        }
    }
}

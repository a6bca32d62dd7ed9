/*
 * A user control that stacks three 32-bit rows, labelled Mask, Pin and Dir, under a port label. It
 * re-raises each row's bit changes as its own event, with this control as the sender. Setting Port
 * renumbers all three rows and the label together. Mask, Pin and Dir read and write each row's
 * 32-bit value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    /// <summary>
    /// One GPIO port: a row of 32 bits each for its mask, pin state and direction.
    /// </summary>
    public class GPIO_Port : UserControl
    {
        public event EventHandler<GPIO_32Bits.BitChangedEventArgs> MaskBitChangedEvent;
        public event EventHandler<GPIO_32Bits.BitChangedEventArgs> PinBitChangedEvent;
        public event EventHandler<GPIO_32Bits.BitChangedEventArgs> DirBitChangedEvent;

        private readonly GPIO_32Bits mask = new GPIO_32Bits();
        private readonly GPIO_32Bits pin = new GPIO_32Bits();
        private readonly GPIO_32Bits dir = new GPIO_32Bits();
        private readonly Label label = new Label { AutoSize = true, Location = new Point(0, 0) };
        private int port;

        public GPIO_Port()
        {
            Controls.Add(label);
            // Rows start just below the port label. Each row's caption sits 4 pixels lower than
            // its bits, and y moves down by that row's height.
            int y = label.PreferredHeight + 2;
            foreach (var row in new[] { Tuple.Create("Mask", mask), Tuple.Create("Pin", pin), Tuple.Create("Dir", dir) })
            {
                Controls.Add(new Label { Text = row.Item1, AutoSize = true, Location = new Point(0, y + 4) });
                row.Item2.Location = new Point(40, y);
                Controls.Add(row.Item2);
                y += row.Item2.Height;
            }
            // Re-raising with this as the sender lets handlers tell ports apart; the event args
            // are passed on unchanged.
            mask.BitChangedEvent += (s, e) => { if (MaskBitChangedEvent != null) MaskBitChangedEvent(this, e); };
            pin.BitChangedEvent += (s, e) => { if (PinBitChangedEvent != null) PinBitChangedEvent(this, e); };
            dir.BitChangedEvent += (s, e) => { if (DirBitChangedEvent != null) DirBitChangedEvent(this, e); };
            // Runs the setter so the label reads Port 0 and all rows share port 0 from the start.
            Port = 0;
        }

        public int Port
        {
            get { return port; }
            // The chained assignment keeps the field, the three rows and the label on the same
            // port number.
            set { port = mask.Port = pin.Port = dir.Port = value; label.Text = "Port " + value; }
        }

        public uint Mask { get { return mask.Data; } set { mask.Data = value; } }
        public uint Pin { get { return pin.Data; } set { pin.Data = value; } }
        public uint Dir { get { return dir.Data; } set { dir.Data = value; } }
    }
}

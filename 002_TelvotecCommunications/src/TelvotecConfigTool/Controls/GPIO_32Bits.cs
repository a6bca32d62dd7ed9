/*
 * Presents four 8-bit GPIO controls as one 32-bit register and reports single-bit changes. Data
 * packs and unpacks the four byte values. The constructor orders the byte controls from low to
 * high and subscribes one handler to every bit's CheckedChanged. That handler finds the sender's
 * absolute bit index and raises BitChangedEvent tagged with Port. Dispose removes the same
 * subscriptions.
 */
using System;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    public partial class GPIO_32Bits : UserControl
    {
        public event EventHandler<BitChangedEventArgs> BitChangedEvent;
        public class BitChangedEventArgs : EventArgs
        {
            public int port;
            public int bit;
            public bool val;
            public BitChangedEventArgs(int port, int bit, bool val)
            {
                this.port = port;
                this.bit = bit;
                this.val = val;
            }
        }

        /// <summary>
        /// Not used internally except to be copied into each BitChangedEventArgs.
        /// </summary>
        private int port;
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public uint Data
        {
            get
            {
                // The shifted bytes never overlap, so addition acts as OR: bytes 0x12, 0x34, 0x56,
                // 0x78 (Byte3 to Byte0) give 0x12345678.
                return  (((uint)gpio_PIN_Byte3.Byte) << 24) +
                        (((uint)gpio_PIN_Byte2.Byte) << 16) +
                        (((uint)gpio_PIN_Byte1.Byte) << 8) +
                        (((uint)gpio_PIN_Byte0.Byte) << 0);

            }
            set
            {
                // Each byte is shifted down and masked, so 0x12345678 sets Byte0 to 0x78 and Byte3
                // to 0x12.
                gpio_PIN_Byte0.Byte = (byte)(value & 0xFF);
                gpio_PIN_Byte1.Byte = (byte)((value >> 8) & 0xFF);
                gpio_PIN_Byte2.Byte = (byte)((value >> 16) & 0xFF);
                gpio_PIN_Byte3.Byte = (byte)((value >> 24) & 0xFF);
            }
        }

        public GPIO_8Bits[] gpioBytes;


        public GPIO_32Bits()
        {
            InitializeComponent();
            // Array index i must match the control's BitStart of i*8, because the handler computes
            // bit numbers from this order.
            gpioBytes = new[] { gpio_PIN_Byte0, 
                                gpio_PIN_Byte1,
                                gpio_PIN_Byte2,
                                gpio_PIN_Byte3 };
            if (!DesignMode)
            {
                for (int i = 0; i < gpioBytes.Length; ++i)
                    for (int k = 0; k < gpioBytes[i].bits.Length; ++k)
                        gpioBytes[i].bits[k].CheckedChanged += GPIO_PIN_Bit_CheckedChanged;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Mirrors the constructor's DesignMode condition so it removes exactly the handlers
            // that were added.
            if (disposing && !DesignMode)
            {
                for (int i = 0; i < gpioBytes.Length; ++i)
                    for (int k = 0; k < gpioBytes[i].bits.Length; ++k)
                        gpioBytes[i].bits[k].CheckedChanged -= GPIO_PIN_Bit_CheckedChanged;
            }
            base.Dispose(disposing);
        }
        private void GPIO_PIN_Bit_CheckedChanged(object sender, EventArgs e)
        {
            int val = 0;
            for (int i = 0; i < gpioBytes.Length; ++i )
                for(int k = 0;k<gpioBytes[i].bits.Length;++k)
                    if ((object)gpioBytes[i].bits[k] == sender)
                    {
                        // Bit 3 of gpioBytes[2] gives 2*8+3 = 19.
                        val = (i * 8) + (k);
                        if (BitChangedEvent != null)
                            BitChangedEvent(sender, new BitChangedEventArgs(port, val, gpioBytes[i].bits[k].Checked));
                        return;
                    }
        }
    }
}

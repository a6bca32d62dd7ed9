/*
 * Shows the GPIO state of up to five target ports on a tab and lets the user change single bits.
 * On each main-form timer tick the control polls the target for a flat list of values, three per
 * port, and copies them into the port controls while a flag holds back their change events. Each
 * bit the user toggles goes back to the target as a one-bit masked write.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvotec.Controls.Panels;



namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    public partial class HalGpio : UserControl
    {
        /// <summary>
        /// Adds a new instance as a tab page keyed "tabPageHalGPIO" and captioned "GPIO".
        /// </summary>
        static public void Create(TabControlPanel panel)
        {
            panel.AddTabPage("tabPageHalGPIO", "GPIO", new HalGpio());

        }

        /// <summary>
        /// True only while a timer tick writes target values into the port controls, so the
        /// handlers below do not send those values back as user edits.
        /// </summary>
        private bool suppressEvents;

        public HalGpio()
        {

            InitializeComponent();
            this.suppressEvents = false;
            // The event is static, so it holds this control and keeps calling it until Dispose
            // removes the handler.
            MainForm.TimerUpdateEvent += MainForm_TimerUpdateEvent;
        }

        private void MainForm_TimerUpdateEvent(object sender, MainForm.TimeUpdateEventArgs e)
        {
            uint[] data;
            // Values come as Mask, Pin, Dir per port, so port n uses data[3n] to data[3n+2]; for
            // example, 9 values fill ports 0 to 2 and hide ports 3 and 4.
            if(MainForm.halSpecificPacket.GetGPIO_PIN(out data) == TargetCommunications.enumPacketError.NoError)
            {
                this.suppressEvents = true;
    
                // A port needs its whole triple, so 10 values also hide port 3.
                if(data.Length >= 3)
                { 
                    gpio_Port0.Mask = data[0];
                    gpio_Port0.Pin = data[1];
                    gpio_Port0.Dir = data[2];
                }
                else
                {
                    gpio_Port0.Visible = false;
                }

                if(data.Length >= 6)
                { 
                    gpio_Port1.Mask = data[3];
                    gpio_Port1.Pin = data[4];
                    gpio_Port1.Dir = data[5];
                }
                else
                {
                    gpio_Port1.Visible = false;
                }

                if(data.Length >= 9)
                { 
                    gpio_Port2.Mask = data[6];
                    gpio_Port2.Pin = data[7];
                    gpio_Port2.Dir = data[8];
                }
                else
                {
                    gpio_Port2.Visible = false;
                }

                if(data.Length >= 12)
                { 
                    gpio_Port3.Mask = data[9];
                    gpio_Port3.Pin = data[10];
                    gpio_Port3.Dir = data[11];
                }
                else
                {
                    gpio_Port3.Visible = false;
                }

                if(data.Length >= 15)
                { 
                    gpio_Port4.Mask = data[12];
                    gpio_Port4.Pin = data[13];
                    gpio_Port4.Dir = data[14];
                }
                else
                {
                    gpio_Port4.Visible = false;
                }
     
                this.suppressEvents = false;
            }
            else
            {
                // On failure the handler sets Abort and a message on the shared event args.
                e.Abort = true;
                e.ErrorMessage = String.Format("ERROR Getting GPIO state: {0}", MainForm.packet.PacketErrorDescription);
            }


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Without this, the static event would go on calling into a disposed control.
                MainForm.TimerUpdateEvent -= MainForm_TimerUpdateEvent;
                for (int i = 0; (i < Controls.Count); i++)
                {
                    Controls[i].Dispose();
                }
                Controls.Clear();

            }
            base.Dispose(disposing);
        }

        private void gpio_Port_MaskBitChangedEvent(object sender, GPIO_32Bits.BitChangedEventArgs e)
        {
            if (!suppressEvents)
            {
                // Register 0 is the mask. val has the new bit in place and the mask selects only
                // that bit: setting bit 5 gives val 0x20 and mask 0x20, and clearing it gives val
                // 0 and mask 0x20.
                uint val = (e.val ? 1U : 0U) << e.bit;
                MainForm.halSpecificPacket.Send_SetGPIO_PIN(e.port, 0, val, 1U << e.bit);
            }
        }

        private void gpio_Port_PinBitChangedEvent(object sender, GPIO_32Bits.BitChangedEventArgs e)
        {
            if (!suppressEvents)
            {
                uint val = (e.val ? 1U : 0U) << e.bit;
                // The same one-bit write, to register 1.
                MainForm.halSpecificPacket.Send_SetGPIO_PIN(e.port,1, val, 1U << e.bit);
            }
        }

        private void gpio_Port_DirBitChangedEvent(object sender, GPIO_32Bits.BitChangedEventArgs e)
        {
            if (!suppressEvents)
            {
                uint val = (e.val ? 1U : 0U) << e.bit;
                // The same one-bit write, to register 2.
                MainForm.halSpecificPacket.Send_SetGPIO_PIN(e.port, 2, val, 1U << e.bit);
            }
        }

    }
}

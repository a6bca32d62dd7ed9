namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    public partial class HalGpio
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpio_Port4 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_Port();
            this.gpio_Port3 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_Port();
            this.gpio_Port2 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_Port();
            this.gpio_Port1 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_Port();
            this.gpio_Port0 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_Port();
            this.SuspendLayout();
            // 
            // gpio_Port4
            // 
            this.gpio_Port4.AutoSize = true;
            this.gpio_Port4.Dir = 0U;
            this.gpio_Port4.Location = new System.Drawing.Point(3, 507);
            this.gpio_Port4.Margin = new System.Windows.Forms.Padding(0);
            this.gpio_Port4.Mask = 0U;
            this.gpio_Port4.Name = "gpio_Port4";
            this.gpio_Port4.Pin = 0U;
            this.gpio_Port4.Port = 4;
            this.gpio_Port4.Size = new System.Drawing.Size(633, 126);
            this.gpio_Port4.TabIndex = 5;
            this.gpio_Port4.PinBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_PinBitChangedEvent);
            this.gpio_Port4.DirBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_DirBitChangedEvent);
            this.gpio_Port4.MaskBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_MaskBitChangedEvent);
            // 
            // gpio_Port3
            // 
            this.gpio_Port3.AutoSize = true;
            this.gpio_Port3.Dir = 0U;
            this.gpio_Port3.Location = new System.Drawing.Point(0, 381);
            this.gpio_Port3.Margin = new System.Windows.Forms.Padding(0);
            this.gpio_Port3.Mask = 0U;
            this.gpio_Port3.Name = "gpio_Port3";
            this.gpio_Port3.Pin = 0U;
            this.gpio_Port3.Port = 3;
            this.gpio_Port3.Size = new System.Drawing.Size(633, 126);
            this.gpio_Port3.TabIndex = 4;
            this.gpio_Port3.PinBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_PinBitChangedEvent);
            this.gpio_Port3.DirBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_DirBitChangedEvent);
            this.gpio_Port3.MaskBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_MaskBitChangedEvent);
            // 
            // gpio_Port2
            // 
            this.gpio_Port2.AutoSize = true;
            this.gpio_Port2.Dir = 0U;
            this.gpio_Port2.Location = new System.Drawing.Point(0, 255);
            this.gpio_Port2.Margin = new System.Windows.Forms.Padding(0);
            this.gpio_Port2.Mask = 0U;
            this.gpio_Port2.Name = "gpio_Port2";
            this.gpio_Port2.Pin = 0U;
            this.gpio_Port2.Port = 2;
            this.gpio_Port2.Size = new System.Drawing.Size(633, 126);
            this.gpio_Port2.TabIndex = 3;
            this.gpio_Port2.PinBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_PinBitChangedEvent);
            this.gpio_Port2.DirBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_DirBitChangedEvent);
            this.gpio_Port2.MaskBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_MaskBitChangedEvent);
            // 
            // gpio_Port1
            // 
            this.gpio_Port1.AutoSize = true;
            this.gpio_Port1.Dir = 0U;
            this.gpio_Port1.Location = new System.Drawing.Point(3, 129);
            this.gpio_Port1.Margin = new System.Windows.Forms.Padding(0);
            this.gpio_Port1.Mask = 0U;
            this.gpio_Port1.Name = "gpio_Port1";
            this.gpio_Port1.Pin = 0U;
            this.gpio_Port1.Port = 1;
            this.gpio_Port1.Size = new System.Drawing.Size(633, 126);
            this.gpio_Port1.TabIndex = 2;
            this.gpio_Port1.PinBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_PinBitChangedEvent);
            this.gpio_Port1.DirBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_DirBitChangedEvent);
            this.gpio_Port1.MaskBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_MaskBitChangedEvent);
            // 
            // gpio_Port0
            // 
            this.gpio_Port0.AutoSize = true;
            this.gpio_Port0.Dir = 0U;
            this.gpio_Port0.Location = new System.Drawing.Point(3, 3);
            this.gpio_Port0.Margin = new System.Windows.Forms.Padding(0);
            this.gpio_Port0.Mask = 0U;
            this.gpio_Port0.Name = "gpio_Port0";
            this.gpio_Port0.Pin = 0U;
            this.gpio_Port0.Port = 0;
            this.gpio_Port0.Size = new System.Drawing.Size(633, 126);
            this.gpio_Port0.TabIndex = 1;
            this.gpio_Port0.PinBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_PinBitChangedEvent);
            this.gpio_Port0.DirBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_DirBitChangedEvent);
            this.gpio_Port0.MaskBitChangedEvent += new System.EventHandler<Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_32Bits.BitChangedEventArgs>(this.gpio_Port_MaskBitChangedEvent);
            // 
            // HalGpio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpio_Port4);
            this.Controls.Add(this.gpio_Port3);
            this.Controls.Add(this.gpio_Port2);
            this.Controls.Add(this.gpio_Port1);
            this.Controls.Add(this.gpio_Port0);
            this.Name = "HalGpio";
            this.Size = new System.Drawing.Size(636, 632);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GPIO_Port gpio_Port0;
        private GPIO_Port gpio_Port1;
        private GPIO_Port gpio_Port2;
        private GPIO_Port gpio_Port3;
        private GPIO_Port gpio_Port4;
    }
}

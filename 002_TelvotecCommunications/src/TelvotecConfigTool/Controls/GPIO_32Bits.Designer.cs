namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    partial class GPIO_32Bits
    {
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpio_PIN_Byte1 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_8Bits();
            this.gpio_PIN_Byte3 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_8Bits();
            this.gpio_PIN_Byte0 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_8Bits();
            this.gpio_PIN_Byte2 = new Telvotec.Communications.TelvotecConfigTool.Controls.GPIO_8Bits();
            this.SuspendLayout();
            // 
            // gpio_PIN_Byte1
            // 
            this.gpio_PIN_Byte1.AutoSize = true;
            this.gpio_PIN_Byte1.BitStart = 8;
            this.gpio_PIN_Byte1.Byte = 0;
            this.gpio_PIN_Byte1.Location = new System.Drawing.Point(250, 3);
            this.gpio_PIN_Byte1.Name = "gpio_PIN_Byte1";
            this.gpio_PIN_Byte1.Size = new System.Drawing.Size(126, 33);
            this.gpio_PIN_Byte1.TabIndex = 6;
            // 
            // gpio_PIN_Byte3
            // 
            this.gpio_PIN_Byte3.AutoSize = true;
            this.gpio_PIN_Byte3.BitStart = 24;
            this.gpio_PIN_Byte3.Byte = 0;
            this.gpio_PIN_Byte3.Location = new System.Drawing.Point(3, 3);
            this.gpio_PIN_Byte3.Name = "gpio_PIN_Byte3";
            this.gpio_PIN_Byte3.Size = new System.Drawing.Size(126, 33);
            this.gpio_PIN_Byte3.TabIndex = 4;
            // 
            // gpio_PIN_Byte0
            // 
            this.gpio_PIN_Byte0.AutoSize = true;
            this.gpio_PIN_Byte0.BitStart = 0;
            this.gpio_PIN_Byte0.Byte = 0;
            this.gpio_PIN_Byte0.Location = new System.Drawing.Point(373, 3);
            this.gpio_PIN_Byte0.Name = "gpio_PIN_Byte0";
            this.gpio_PIN_Byte0.Size = new System.Drawing.Size(126, 33);
            this.gpio_PIN_Byte0.TabIndex = 7;
            // 
            // gpio_PIN_Byte2
            // 
            this.gpio_PIN_Byte2.AutoSize = true;
            this.gpio_PIN_Byte2.BitStart = 16;
            this.gpio_PIN_Byte2.Byte = 0;
            this.gpio_PIN_Byte2.Location = new System.Drawing.Point(127, 3);
            this.gpio_PIN_Byte2.Name = "gpio_PIN_Byte2";
            this.gpio_PIN_Byte2.Size = new System.Drawing.Size(126, 33);
            this.gpio_PIN_Byte2.TabIndex = 5;
            // 
            // GPIO_32Bits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpio_PIN_Byte1);
            this.Controls.Add(this.gpio_PIN_Byte3);
            this.Controls.Add(this.gpio_PIN_Byte0);
            this.Controls.Add(this.gpio_PIN_Byte2);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GPIO_32Bits";
            this.Size = new System.Drawing.Size(495, 36);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private GPIO_8Bits gpio_PIN_Byte1;
        private GPIO_8Bits gpio_PIN_Byte3;
        private GPIO_8Bits gpio_PIN_Byte0;
        private GPIO_8Bits gpio_PIN_Byte2;
        #endregion
    }
}

/*
 * A user control that shows one byte as eight check boxes, from bit 7 on the left to bit 0 on the
 * right. The Byte property packs the boxes into a value and unpacks a value back into them.
 * BitStart relabels the row ends, so several controls can label consecutive bytes of a wider
 * register.
 */
using System;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecConfigTool.Controls
{
    public class GPIO_8Bits : UserControl
    {
        int bitStart;
        /// <summary>
        /// Index equals bit number: bits[0] is checkBoxBit0, the rightmost box.
        /// </summary>
        public CheckBox[] bits;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxBit6;
        private System.Windows.Forms.Label labelBitHigh;
        private System.Windows.Forms.Label labelBitLow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxBit7;
        private System.Windows.Forms.CheckBox checkBoxBit5;
        private System.Windows.Forms.CheckBox checkBoxBit4;
        private System.Windows.Forms.CheckBox checkBoxBit3;
        private System.Windows.Forms.CheckBox checkBoxBit2;
        private System.Windows.Forms.CheckBox checkBoxBit1;
        private System.Windows.Forms.CheckBox checkBoxBit0;

        /// <summary>
        /// The labels keep their placeholder text until this is set. For example, 8 shows "8" at
        /// the right end and "15" at the left.
        /// </summary>
        public Int32 BitStart
        {
            get
            {
                return bitStart;
            }
            set
            {
                bitStart = value;
                this.labelBitLow.Text = bitStart.ToString();
                this.labelBitHigh.Text = (bitStart + 7).ToString();
            }
        }
        
        public Byte Byte
        {
            get
            {
                // Starting at bit 7 and shifting left before each OR leaves bit i in position i.
                // For example, with only boxes 0 and 2 checked, the passes give
                // 0,0,0,0,0,1,10,101, which is 5.
                Byte b = 0;

                //walk backwards
                for (Int32 i = bits.Length - 1; i >= 0; i--)
                {
                    b <<= 1;
                    b |= bits[i].Checked ? (Byte)1 : (Byte)0;
                }
                return b;
            }
            set
            {
                // Bits are taken lowest first, shifting right after each box. A value of 6 checks
                // boxes 1 and 2 and clears the rest.
                for (Int32 i = 0; i < bits.Length; i++)
                {
                    bits[i].Checked = ((value & 1) != 0);
                    value >>= 1;
                }
            }
        }

        public GPIO_8Bits()
        {
            InitializeComponent();

            // Built after InitializeComponent because the check box fields are null until then.
            // Byte depends on this array and BitStart depends on the labels, so both throw if used
            // earlier.
            bits = new CheckBox[] { this.checkBoxBit0, this.checkBoxBit1, this.checkBoxBit2, this.checkBoxBit3, this.checkBoxBit4, this.checkBoxBit5, this.checkBoxBit6, this.checkBoxBit7 };

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBoxBit6 = new System.Windows.Forms.CheckBox();
            this.labelBitHigh = new System.Windows.Forms.Label();
            this.labelBitLow = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxBit7 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit5 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit4 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit3 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit2 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit1 = new System.Windows.Forms.CheckBox();
            this.checkBoxBit0 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxBit6
            // 
            this.checkBoxBit6.AutoSize = true;
            this.checkBoxBit6.Location = new System.Drawing.Point(18, 16);
            this.checkBoxBit6.Name = "checkBoxBit6";
            this.checkBoxBit6.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit6.TabIndex = 1;
            this.checkBoxBit6.UseVisualStyleBackColor = true;
            // 
            // labelBitHigh
            // 
            this.labelBitHigh.Location = new System.Drawing.Point(2, 0);
            this.labelBitHigh.Name = "labelBitHigh";
            this.labelBitHigh.Size = new System.Drawing.Size(35, 12);
            this.labelBitHigh.TabIndex = 1;
            this.labelBitHigh.Text = "label1";
            // 
            // labelBitLow
            // 
            this.labelBitLow.Location = new System.Drawing.Point(88, 0);
            this.labelBitLow.Name = "labelBitLow";
            this.labelBitLow.Size = new System.Drawing.Size(35, 12);
            this.labelBitLow.TabIndex = 2;
            this.labelBitLow.Text = "label2";
            this.labelBitLow.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Bits";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxBit7
            // 
            this.checkBoxBit7.AutoSize = true;
            this.checkBoxBit7.Location = new System.Drawing.Point(3, 16);
            this.checkBoxBit7.Name = "checkBoxBit7";
            this.checkBoxBit7.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit7.TabIndex = 0;
            this.checkBoxBit7.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit5
            // 
            this.checkBoxBit5.AutoSize = true;
            this.checkBoxBit5.Location = new System.Drawing.Point(33, 16);
            this.checkBoxBit5.Name = "checkBoxBit5";
            this.checkBoxBit5.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit5.TabIndex = 2;
            this.checkBoxBit5.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit4
            // 
            this.checkBoxBit4.AutoSize = true;
            this.checkBoxBit4.Location = new System.Drawing.Point(48, 16);
            this.checkBoxBit4.Name = "checkBoxBit4";
            this.checkBoxBit4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit4.TabIndex = 3;
            this.checkBoxBit4.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit3
            // 
            this.checkBoxBit3.AutoSize = true;
            this.checkBoxBit3.Location = new System.Drawing.Point(63, 16);
            this.checkBoxBit3.Name = "checkBoxBit3";
            this.checkBoxBit3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit3.TabIndex = 4;
            this.checkBoxBit3.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit2
            // 
            this.checkBoxBit2.AutoSize = true;
            this.checkBoxBit2.Location = new System.Drawing.Point(78, 16);
            this.checkBoxBit2.Name = "checkBoxBit2";
            this.checkBoxBit2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit2.TabIndex = 5;
            this.checkBoxBit2.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit1
            // 
            this.checkBoxBit1.AutoSize = true;
            this.checkBoxBit1.Location = new System.Drawing.Point(93, 16);
            this.checkBoxBit1.Name = "checkBoxBit1";
            this.checkBoxBit1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit1.TabIndex = 6;
            this.checkBoxBit1.UseVisualStyleBackColor = true;
            // 
            // checkBoxBit0
            // 
            this.checkBoxBit0.AutoSize = true;
            this.checkBoxBit0.Location = new System.Drawing.Point(108, 16);
            this.checkBoxBit0.Name = "checkBoxBit0";
            this.checkBoxBit0.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBit0.TabIndex = 7;
            this.checkBoxBit0.UseVisualStyleBackColor = true;
            // 
            // GPIO_8Bits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxBit0);
            this.Controls.Add(this.checkBoxBit1);
            this.Controls.Add(this.checkBoxBit2);
            this.Controls.Add(this.checkBoxBit3);
            this.Controls.Add(this.checkBoxBit4);
            this.Controls.Add(this.checkBoxBit5);
            this.Controls.Add(this.checkBoxBit7);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelBitLow);
            this.Controls.Add(this.labelBitHigh);
            this.Controls.Add(this.checkBoxBit6);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GPIO_8Bits";
            this.Size = new System.Drawing.Size(122, 33);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

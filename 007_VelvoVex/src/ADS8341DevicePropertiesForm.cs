/*
 * A dialog for setting up an ADS8341 device: an SPI port and a CS output are picked from two
 * drop-down lists, and once both are chosen a group of four channel rows unlocks, each with an
 * enable checkbox and a variable-name box. Both combo boxes share one handler that gates the
 * channel group. Checking a channel enables its name box and, if that box is empty, fills in a
 * default name built from the two selections. The OK and Cancel buttons close the dialog through
 * their DialogResult values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace VelvoVex
{
    public unsafe partial class ADS8341DevicePropertiesForm : System.Windows.Forms.Form
    {

        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.CheckBox checkBoxCH1Enabled;
        public System.Windows.Forms.TextBox textBoxCH2VarName;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBoxCH3VarName;
        public System.Windows.Forms.CheckBox checkBoxCH0Enabled;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.CheckBox checkBoxCH2Enabled;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.CheckBox checkBoxCH3Enabled;
        private System.Windows.Forms.GroupBox groupBoxChannels;
        public System.Windows.Forms.TextBox textBoxCH1VarName;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBoxCH0VarName;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.ComboBox comboBoxCsOutput;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox comboBoxSpiPort;
        private System.ComponentModel.Container components = null;

        public System.Windows.Forms.CheckBox[] chEnabled;
        public System.Windows.Forms.TextBox[] chVarName;


        public unsafe stAds8341Device* dev;

        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;


        #region Class_Destractor_Procedures

        public ADS8341DevicePropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if releasing the designer components
            // throws.
            try
            {
                // Designer components are released only on an explicit Dispose, not during
                // finalization.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxCH1Enabled = new System.Windows.Forms.CheckBox();
            this.textBoxCH2VarName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxCH3VarName = new System.Windows.Forms.TextBox();
            this.checkBoxCH0Enabled = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxCH2Enabled = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxCH3Enabled = new System.Windows.Forms.CheckBox();
            this.groupBoxChannels = new System.Windows.Forms.GroupBox();
            this.textBoxCH1VarName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCH0VarName = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxCsOutput = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSpiPort = new System.Windows.Forms.ComboBox();
            this.groupBoxChannels.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(138, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Variable Name:";
            // 
            // checkBoxCH1Enabled
            // 
            this.checkBoxCH1Enabled.AutoSize = true;
            this.checkBoxCH1Enabled.Location = new System.Drawing.Point(25, 52);
            this.checkBoxCH1Enabled.Name = "checkBoxCH1Enabled";
            this.checkBoxCH1Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH1Enabled.TabIndex = 4;
            this.checkBoxCH1Enabled.Text = "CH1 Enabled";
            this.checkBoxCH1Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH1Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH1Enabled_CheckedChanged);
            // 
            // textBoxCH2VarName
            // 
            this.textBoxCH2VarName.Enabled = false;
            this.textBoxCH2VarName.Location = new System.Drawing.Point(223, 76);
            this.textBoxCH2VarName.Name = "textBoxCH2VarName";
            this.textBoxCH2VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH2VarName.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(98, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "SPI Port:";
            // 
            // textBoxCH3VarName
            // 
            this.textBoxCH3VarName.Enabled = false;
            this.textBoxCH3VarName.Location = new System.Drawing.Point(223, 102);
            this.textBoxCH3VarName.Name = "textBoxCH3VarName";
            this.textBoxCH3VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH3VarName.TabIndex = 9;
            // 
            // checkBoxCH0Enabled
            // 
            this.checkBoxCH0Enabled.AutoSize = true;
            this.checkBoxCH0Enabled.Location = new System.Drawing.Point(25, 26);
            this.checkBoxCH0Enabled.Name = "checkBoxCH0Enabled";
            this.checkBoxCH0Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH0Enabled.TabIndex = 2;
            this.checkBoxCH0Enabled.Text = "CH0 Enabled";
            this.checkBoxCH0Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH0Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH0Enabled_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(138, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Variable Name:";
            // 
            // checkBoxCH2Enabled
            // 
            this.checkBoxCH2Enabled.AutoSize = true;
            this.checkBoxCH2Enabled.Location = new System.Drawing.Point(25, 78);
            this.checkBoxCH2Enabled.Name = "checkBoxCH2Enabled";
            this.checkBoxCH2Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH2Enabled.TabIndex = 6;
            this.checkBoxCH2Enabled.Text = "CH2 Enabled";
            this.checkBoxCH2Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH2Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH2Enabled_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(138, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Variable Name:";
            // 
            // checkBoxCH3Enabled
            // 
            this.checkBoxCH3Enabled.AutoSize = true;
            this.checkBoxCH3Enabled.Location = new System.Drawing.Point(25, 105);
            this.checkBoxCH3Enabled.Name = "checkBoxCH3Enabled";
            this.checkBoxCH3Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH3Enabled.TabIndex = 8;
            this.checkBoxCH3Enabled.Text = "CH3 Enabled";
            this.checkBoxCH3Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH3Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH3Enabled_CheckedChanged);
            // 
            // groupBoxChannels
            // 
            this.groupBoxChannels.Controls.Add(this.label4);
            this.groupBoxChannels.Controls.Add(this.textBoxCH3VarName);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH0Enabled);
            this.groupBoxChannels.Controls.Add(this.label6);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH1Enabled);
            this.groupBoxChannels.Controls.Add(this.textBoxCH2VarName);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH2Enabled);
            this.groupBoxChannels.Controls.Add(this.label5);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH3Enabled);
            this.groupBoxChannels.Controls.Add(this.textBoxCH1VarName);
            this.groupBoxChannels.Controls.Add(this.label3);
            this.groupBoxChannels.Controls.Add(this.textBoxCH0VarName);
            this.groupBoxChannels.Enabled = false;
            this.groupBoxChannels.Location = new System.Drawing.Point(12, 66);
            this.groupBoxChannels.Name = "groupBoxChannels";
            this.groupBoxChannels.Size = new System.Drawing.Size(344, 132);
            this.groupBoxChannels.TabIndex = 24;
            this.groupBoxChannels.TabStop = false;
            this.groupBoxChannels.Text = "Channels";
            // 
            // textBoxCH1VarName
            // 
            this.textBoxCH1VarName.Enabled = false;
            this.textBoxCH1VarName.Location = new System.Drawing.Point(223, 50);
            this.textBoxCH1VarName.Name = "textBoxCH1VarName";
            this.textBoxCH1VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH1VarName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(138, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Variable Name:";
            // 
            // textBoxCH0VarName
            // 
            this.textBoxCH0VarName.Enabled = false;
            this.textBoxCH0VarName.Location = new System.Drawing.Point(223, 24);
            this.textBoxCH0VarName.Name = "textBoxCH0VarName";
            this.textBoxCH0VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH0VarName.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(53, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 22;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 23;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // comboBoxCsOutput
            // 
            this.comboBoxCsOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCsOutput.FormattingEnabled = true;
            this.comboBoxCsOutput.Location = new System.Drawing.Point(153, 39);
            this.comboBoxCsOutput.Name = "comboBoxCsOutput";
            this.comboBoxCsOutput.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCsOutput.TabIndex = 20;
            this.comboBoxCsOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpi_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(88, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "CS Output:";
            // 
            // comboBoxSpiPort
            // 
            this.comboBoxSpiPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpiPort.FormattingEnabled = true;
            this.comboBoxSpiPort.Location = new System.Drawing.Point(153, 12);
            this.comboBoxSpiPort.Name = "comboBoxSpiPort";
            this.comboBoxSpiPort.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSpiPort.TabIndex = 18;
            this.comboBoxSpiPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpi_SelectedIndexChanged);
            // 
            // ADS8341DevicePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 243);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxChannels);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxCsOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxSpiPort);
            this.Name = "ADS8341DevicePropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ADS8341 Device Properties";
            this.groupBoxChannels.ResumeLayout(false);
            this.groupBoxChannels.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void checkBoxCH0Enabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking disables the name box but keeps its text, so checking the box again does
            // not overwrite a name the user typed.
            textBoxCH0VarName.Enabled = checkBoxCH0Enabled.Checked;
            // Substring(3) drops the first three characters of each selection, so a port text
            // "abc1" and a CS text "abcd" give "AD_SPI_1_d_0". Both texts must be at least three
            // characters long, or Substring throws. This only runs once the group is enabled,
            // which requires both selections.
            if (checkBoxCH0Enabled.Checked && textBoxCH0VarName.Text.Length == 0)
            {
                // generate variable name from instance data
                textBoxCH0VarName.Text = string.Format("AD_SPI_{0}_{1}_0", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }

        private void checkBoxCH1Enabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as channel 0, with suffix _1.
            textBoxCH1VarName.Enabled = checkBoxCH1Enabled.Checked;
            if (checkBoxCH1Enabled.Checked && textBoxCH1VarName.Text.Length == 0)
            {
                // generate variable name from instance data
                textBoxCH1VarName.Text = string.Format("AD_SPI_{0}_{1}_1", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }

        private void checkBoxCH2Enabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as channel 0, with suffix _2.
            textBoxCH2VarName.Enabled = checkBoxCH2Enabled.Checked;
            if (checkBoxCH2Enabled.Checked && textBoxCH2VarName.Text.Length == 0)
            {
                // generate variable name from instance data
                textBoxCH2VarName.Text = string.Format("AD_SPI_{0}_{1}_2", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }

        private void checkBoxCH3Enabled_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule as channel 0, with suffix _3.
            textBoxCH3VarName.Enabled = checkBoxCH3Enabled.Checked;
            if (checkBoxCH3Enabled.Checked && textBoxCH3VarName.Text.Length == 0)
            {
                // generate variable name from instance data
                textBoxCH3VarName.Text = string.Format("AD_SPI_{0}_{1}_3", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }


        /// <summary>
        /// Both combo boxes are DropDownList style, so their Text stays empty until an item is
        /// selected. Changing a selection does not regenerate names that are already filled in, so
        /// those names keep the earlier port and CS text.
        /// </summary>
        private void comboBoxSpi_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // enable lower half of form when spi port and cs output selections are made
            if ((comboBoxSpiPort.Text.Length > 0) && (comboBoxCsOutput.Text.Length > 0))
            {
                groupBoxChannels.Enabled = true;
            }
            else
            {
                // Disabling the group leaves the channel checkboxes and name texts as they were.
                groupBoxChannels.Enabled = false;
            }
        }

    }
}

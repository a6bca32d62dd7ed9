namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class AnalogChannelDevicePropertiesForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.groupBoxChannels = new System.Windows.Forms.GroupBox();
            this.labelCH1VarName = new System.Windows.Forms.Label();
            this.textBoxCH3VarName = new System.Windows.Forms.TextBox();
            this.labelCH3VarName = new System.Windows.Forms.Label();
            this.textBoxCH2VarName = new System.Windows.Forms.TextBox();
            this.labelCH2VarName = new System.Windows.Forms.Label();
            this.textBoxCH1VarName = new System.Windows.Forms.TextBox();
            this.labelCH0VarName = new System.Windows.Forms.Label();
            this.textBoxCH0VarName = new System.Windows.Forms.TextBox();
            this.checkBoxCh3Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCh2Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCh1Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCh0Enabled = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxChannels.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(185, 230);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(69, 230);
            // 
            // comboBoxCsOutput
            // 
            this.comboBoxCsOutput.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxSpiPort
            // 
            this.comboBoxSpiPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // groupBoxChannels
            // 
            this.groupBoxChannels.Controls.Add(this.labelCH1VarName);
            this.groupBoxChannels.Controls.Add(this.textBoxCH3VarName);
            this.groupBoxChannels.Controls.Add(this.labelCH3VarName);
            this.groupBoxChannels.Controls.Add(this.textBoxCH2VarName);
            this.groupBoxChannels.Controls.Add(this.labelCH2VarName);
            this.groupBoxChannels.Controls.Add(this.textBoxCH1VarName);
            this.groupBoxChannels.Controls.Add(this.labelCH0VarName);
            this.groupBoxChannels.Controls.Add(this.textBoxCH0VarName);
            this.groupBoxChannels.Controls.Add(this.checkBoxCh3Enabled);
            this.groupBoxChannels.Controls.Add(this.checkBoxCh2Enabled);
            this.groupBoxChannels.Controls.Add(this.checkBoxCh1Enabled);
            this.groupBoxChannels.Controls.Add(this.checkBoxCh0Enabled);
            this.groupBoxChannels.Enabled = false;
            this.groupBoxChannels.Location = new System.Drawing.Point(12, 94);
            this.groupBoxChannels.Name = "groupBoxChannels";
            this.groupBoxChannels.Size = new System.Drawing.Size(306, 124);
            this.groupBoxChannels.TabIndex = 1;
            this.groupBoxChannels.TabStop = false;
            this.groupBoxChannels.Text = "Channels";
            // 
            // labelCH1VarName
            // 
            this.labelCH1VarName.AutoSize = true;
            this.labelCH1VarName.Location = new System.Drawing.Point(115, 48);
            this.labelCH1VarName.Name = "labelCH1VarName";
            this.labelCH1VarName.Size = new System.Drawing.Size(79, 13);
            this.labelCH1VarName.TabIndex = 22;
            this.labelCH1VarName.Text = "Variable Name:";
            // 
            // textBoxCH3VarName
            // 
            this.textBoxCH3VarName.Enabled = false;
            this.textBoxCH3VarName.Location = new System.Drawing.Point(200, 97);
            this.textBoxCH3VarName.Name = "textBoxCH3VarName";
            this.textBoxCH3VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH3VarName.TabIndex = 7;
            // 
            // labelCH3VarName
            // 
            this.labelCH3VarName.AutoSize = true;
            this.labelCH3VarName.Location = new System.Drawing.Point(115, 100);
            this.labelCH3VarName.Name = "labelCH3VarName";
            this.labelCH3VarName.Size = new System.Drawing.Size(79, 13);
            this.labelCH3VarName.TabIndex = 24;
            this.labelCH3VarName.Text = "Variable Name:";
            // 
            // textBoxCH2VarName
            // 
            this.textBoxCH2VarName.Enabled = false;
            this.textBoxCH2VarName.Location = new System.Drawing.Point(200, 71);
            this.textBoxCH2VarName.Name = "textBoxCH2VarName";
            this.textBoxCH2VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH2VarName.TabIndex = 5;
            // 
            // labelCH2VarName
            // 
            this.labelCH2VarName.AutoSize = true;
            this.labelCH2VarName.Location = new System.Drawing.Point(115, 74);
            this.labelCH2VarName.Name = "labelCH2VarName";
            this.labelCH2VarName.Size = new System.Drawing.Size(79, 13);
            this.labelCH2VarName.TabIndex = 23;
            this.labelCH2VarName.Text = "Variable Name:";
            // 
            // textBoxCH1VarName
            // 
            this.textBoxCH1VarName.Enabled = false;
            this.textBoxCH1VarName.Location = new System.Drawing.Point(200, 45);
            this.textBoxCH1VarName.Name = "textBoxCH1VarName";
            this.textBoxCH1VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH1VarName.TabIndex = 3;
            // 
            // labelCH0VarName
            // 
            this.labelCH0VarName.AutoSize = true;
            this.labelCH0VarName.Location = new System.Drawing.Point(115, 22);
            this.labelCH0VarName.Name = "labelCH0VarName";
            this.labelCH0VarName.Size = new System.Drawing.Size(79, 13);
            this.labelCH0VarName.TabIndex = 21;
            this.labelCH0VarName.Text = "Variable Name:";
            // 
            // textBoxCH0VarName
            // 
            this.textBoxCH0VarName.Enabled = false;
            this.textBoxCH0VarName.Location = new System.Drawing.Point(200, 19);
            this.textBoxCH0VarName.Name = "textBoxCH0VarName";
            this.textBoxCH0VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH0VarName.TabIndex = 1;
            // 
            // checkBoxCh3Enabled
            // 
            this.checkBoxCh3Enabled.AutoSize = true;
            this.checkBoxCh3Enabled.Location = new System.Drawing.Point(6, 97);
            this.checkBoxCh3Enabled.Name = "checkBoxCh3Enabled";
            this.checkBoxCh3Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCh3Enabled.TabIndex = 6;
            this.checkBoxCh3Enabled.Text = "CH3 Enabled";
            this.checkBoxCh3Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCh3Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCh3Enabled_CheckedChanged);
            // 
            // checkBoxCh2Enabled
            // 
            this.checkBoxCh2Enabled.AutoSize = true;
            this.checkBoxCh2Enabled.Location = new System.Drawing.Point(6, 73);
            this.checkBoxCh2Enabled.Name = "checkBoxCh2Enabled";
            this.checkBoxCh2Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCh2Enabled.TabIndex = 4;
            this.checkBoxCh2Enabled.Text = "CH2 Enabled";
            this.checkBoxCh2Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCh2Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCh2Enabled_CheckedChanged);
            // 
            // checkBoxCh1Enabled
            // 
            this.checkBoxCh1Enabled.AutoSize = true;
            this.checkBoxCh1Enabled.Location = new System.Drawing.Point(6, 47);
            this.checkBoxCh1Enabled.Name = "checkBoxCh1Enabled";
            this.checkBoxCh1Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCh1Enabled.TabIndex = 2;
            this.checkBoxCh1Enabled.Text = "CH1 Enabled";
            this.checkBoxCh1Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCh1Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCh1Enabled_CheckedChanged);
            // 
            // checkBoxCh0Enabled
            // 
            this.checkBoxCh0Enabled.AutoSize = true;
            this.checkBoxCh0Enabled.Location = new System.Drawing.Point(6, 21);
            this.checkBoxCh0Enabled.Name = "checkBoxCh0Enabled";
            this.checkBoxCh0Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCh0Enabled.TabIndex = 0;
            this.checkBoxCh0Enabled.Text = "CH0 Enabled";
            this.checkBoxCh0Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCh0Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCh0Enabled_CheckedChanged);
            // 
            // AnalogChannelDevicePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 265);
            this.Controls.Add(this.groupBoxChannels);
            this.Name = "AnalogChannelDevicePropertiesForm";
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.groupBoxChannels, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxChannels.ResumeLayout(false);
            this.groupBoxChannels.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxChannels;
        private System.Windows.Forms.CheckBox checkBoxCh3Enabled;
        private System.Windows.Forms.CheckBox checkBoxCh2Enabled;
        private System.Windows.Forms.CheckBox checkBoxCh1Enabled;
        private System.Windows.Forms.CheckBox checkBoxCh0Enabled;
        private System.Windows.Forms.Label labelCH1VarName;
        public System.Windows.Forms.TextBox textBoxCH3VarName;
        private System.Windows.Forms.Label labelCH3VarName;
        public System.Windows.Forms.TextBox textBoxCH2VarName;
        private System.Windows.Forms.Label labelCH2VarName;
        public System.Windows.Forms.TextBox textBoxCH1VarName;
        private System.Windows.Forms.Label labelCH0VarName;
        public System.Windows.Forms.TextBox textBoxCH0VarName;
    }
}

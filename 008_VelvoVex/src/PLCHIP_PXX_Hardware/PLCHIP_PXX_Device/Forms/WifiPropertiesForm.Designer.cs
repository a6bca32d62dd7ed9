namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class WifiPropertiesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxInterface = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxCSPin = new System.Windows.Forms.ComboBox();
            this.comboBoxINTPin = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxWifiSettings = new System.Windows.Forms.GroupBox();
            this.checkBoxWifiEnabled = new System.Windows.Forms.CheckBox();
            this.groupBoxWifiSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Interface:";
            // 
            // comboBoxInterface
            // 
            this.comboBoxInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterface.FormattingEnabled = true;
            this.comboBoxInterface.Location = new System.Drawing.Point(79, 23);
            this.comboBoxInterface.Name = "comboBoxInterface";
            this.comboBoxInterface.Size = new System.Drawing.Size(121, 21);
            this.comboBoxInterface.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(146, 188);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(78, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(20, 188);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(78, 23);
            this.buttonOK.TabIndex = 21;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "SPI CS:";
            // 
            // comboBoxCSPin
            // 
            this.comboBoxCSPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCSPin.FormattingEnabled = true;
            this.comboBoxCSPin.Location = new System.Drawing.Point(79, 54);
            this.comboBoxCSPin.Name = "comboBoxCSPin";
            this.comboBoxCSPin.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCSPin.TabIndex = 25;
            // 
            // comboBoxINTPin
            // 
            this.comboBoxINTPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxINTPin.FormattingEnabled = true;
            this.comboBoxINTPin.Location = new System.Drawing.Point(78, 85);
            this.comboBoxINTPin.Name = "comboBoxINTPin";
            this.comboBoxINTPin.Size = new System.Drawing.Size(121, 21);
            this.comboBoxINTPin.TabIndex = 27;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "SPI INT:";
            // 
            // groupBoxWifiSettings
            // 
            this.groupBoxWifiSettings.Controls.Add(this.label1);
            this.groupBoxWifiSettings.Controls.Add(this.comboBoxINTPin);
            this.groupBoxWifiSettings.Controls.Add(this.comboBoxInterface);
            this.groupBoxWifiSettings.Controls.Add(this.label2);
            this.groupBoxWifiSettings.Controls.Add(this.label5);
            this.groupBoxWifiSettings.Controls.Add(this.comboBoxCSPin);
            this.groupBoxWifiSettings.Enabled = false;
            this.groupBoxWifiSettings.Location = new System.Drawing.Point(12, 45);
            this.groupBoxWifiSettings.Name = "groupBoxWifiSettings";
            this.groupBoxWifiSettings.Size = new System.Drawing.Size(217, 126);
            this.groupBoxWifiSettings.TabIndex = 28;
            this.groupBoxWifiSettings.TabStop = false;
            this.groupBoxWifiSettings.Text = "WiFi Settings";
            // 
            // checkBoxWifiEnabled
            // 
            this.checkBoxWifiEnabled.AutoSize = true;
            this.checkBoxWifiEnabled.Location = new System.Drawing.Point(12, 13);
            this.checkBoxWifiEnabled.Name = "checkBoxWifiEnabled";
            this.checkBoxWifiEnabled.Size = new System.Drawing.Size(84, 17);
            this.checkBoxWifiEnabled.TabIndex = 29;
            this.checkBoxWifiEnabled.Text = "WiFi Device";
            this.checkBoxWifiEnabled.UseVisualStyleBackColor = true;
            this.checkBoxWifiEnabled.CheckedChanged += new System.EventHandler(this.checkBoxWifiEnabled_CheckedChanged);
            // 
            // WifiPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(245, 223);
            this.Controls.Add(this.checkBoxWifiEnabled);
            this.Controls.Add(this.groupBoxWifiSettings);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "WifiPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ethernet Properties";
            this.groupBoxWifiSettings.ResumeLayout(false);
            this.groupBoxWifiSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxInterface;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxCSPin;
        private System.Windows.Forms.ComboBox comboBoxINTPin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxWifiSettings;
        private System.Windows.Forms.CheckBox checkBoxWifiEnabled;
    }
}

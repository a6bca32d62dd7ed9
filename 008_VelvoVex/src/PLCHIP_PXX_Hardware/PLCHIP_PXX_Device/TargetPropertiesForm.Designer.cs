namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    partial class TargetPropertiesForm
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
            this.buttonAddGpio = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.groupBoxDevices = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonProperties = new System.Windows.Forms.Button();
            this.buttonAddDevice = new System.Windows.Forms.Button();
            this.comboBoxDcpn = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDumpDevices = new System.Windows.Forms.Button();
            this.groupBoxDevices.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAddGpio
            // 
            this.buttonAddGpio.Location = new System.Drawing.Point(411, 19);
            this.buttonAddGpio.Name = "buttonAddGpio";
            this.buttonAddGpio.Size = new System.Drawing.Size(75, 23);
            this.buttonAddGpio.TabIndex = 0;
            this.buttonAddGpio.Text = "Setup GPIO";
            this.buttonAddGpio.UseVisualStyleBackColor = true;
            this.buttonAddGpio.Click += new System.EventHandler(this.buttonAddGpio_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(130, 501);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "DCPN";
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.FullRowSelect = true;
            this.treeViewDevices.HideSelection = false;
            this.treeViewDevices.Location = new System.Drawing.Point(6, 19);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.Size = new System.Drawing.Size(399, 431);
            this.treeViewDevices.TabIndex = 4;
            this.treeViewDevices.DoubleClick += new System.EventHandler(this.buttonProperties_Click);
            // 
            // groupBoxDevices
            // 
            this.groupBoxDevices.Controls.Add(this.buttonDumpDevices);
            this.groupBoxDevices.Controls.Add(this.treeViewDevices);
            this.groupBoxDevices.Controls.Add(this.buttonAddGpio);
            this.groupBoxDevices.Controls.Add(this.buttonRemove);
            this.groupBoxDevices.Controls.Add(this.buttonProperties);
            this.groupBoxDevices.Controls.Add(this.buttonAddDevice);
            this.groupBoxDevices.Location = new System.Drawing.Point(12, 39);
            this.groupBoxDevices.Name = "groupBoxDevices";
            this.groupBoxDevices.Size = new System.Drawing.Size(492, 456);
            this.groupBoxDevices.TabIndex = 7;
            this.groupBoxDevices.TabStop = false;
            this.groupBoxDevices.Text = "Devices";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(411, 106);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonProperties
            // 
            this.buttonProperties.Location = new System.Drawing.Point(411, 77);
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.Size = new System.Drawing.Size(75, 23);
            this.buttonProperties.TabIndex = 2;
            this.buttonProperties.Text = "Properties";
            this.buttonProperties.UseVisualStyleBackColor = true;
            this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
            // 
            // buttonAddDevice
            // 
            this.buttonAddDevice.Location = new System.Drawing.Point(411, 48);
            this.buttonAddDevice.Name = "buttonAddDevice";
            this.buttonAddDevice.Size = new System.Drawing.Size(75, 23);
            this.buttonAddDevice.TabIndex = 1;
            this.buttonAddDevice.Text = "Add Device";
            this.buttonAddDevice.UseVisualStyleBackColor = true;
            this.buttonAddDevice.Click += new System.EventHandler(this.buttonAddDevice_Click);
            // 
            // comboBoxDcpn
            // 
            this.comboBoxDcpn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDcpn.FormattingEnabled = true;
            this.comboBoxDcpn.Location = new System.Drawing.Point(98, 12);
            this.comboBoxDcpn.Name = "comboBoxDcpn";
            this.comboBoxDcpn.Size = new System.Drawing.Size(166, 21);
            this.comboBoxDcpn.TabIndex = 3;
            this.comboBoxDcpn.SelectedIndexChanged += new System.EventHandler(this.comboBoxDcpn_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(312, 501);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonDumpDevices
            // 
            this.buttonDumpDevices.Enabled = false;
            this.buttonDumpDevices.Location = new System.Drawing.Point(411, 135);
            this.buttonDumpDevices.Name = "buttonDumpDevices";
            this.buttonDumpDevices.Size = new System.Drawing.Size(75, 41);
            this.buttonDumpDevices.TabIndex = 5;
            this.buttonDumpDevices.Text = "Dump Devices";
            this.buttonDumpDevices.UseVisualStyleBackColor = true;
            this.buttonDumpDevices.Visible = false;
            this.buttonDumpDevices.Click += new System.EventHandler(this.buttonDumpDevices_Click);
            // 
            // TargetPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(516, 536);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxDevices);
            this.Controls.Add(this.comboBoxDcpn);
            this.Controls.Add(this.buttonCancel);
            this.Name = "TargetPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PLCHIP-PXX Target Properties";
            this.Load += new System.EventHandler(this.TargetPropertiesForm_Load);
            this.groupBoxDevices.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonAddGpio;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewDevices;
        private System.Windows.Forms.GroupBox groupBoxDevices;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonProperties;
        private System.Windows.Forms.Button buttonAddDevice;
        private System.Windows.Forms.ComboBox comboBoxDcpn;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDumpDevices;

    }
}

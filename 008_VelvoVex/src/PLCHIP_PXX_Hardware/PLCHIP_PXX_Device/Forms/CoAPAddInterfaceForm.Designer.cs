namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class CoAPAddInterfaceForm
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
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxUartProperties = new System.Windows.Forms.GroupBox();
            this.textBoxPktTxDelay = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.radioButtonASCII = new System.Windows.Forms.RadioButton();
            this.radioButtonRTU = new System.Windows.Forms.RadioButton();
            this.textBoxSlaveId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxEthernetProperties = new System.Windows.Forms.GroupBox();
            this.textBoxNumTcpSockets = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxInterface = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBoxUartProperties.SuspendLayout();
            this.groupBoxEthernetProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupBoxUartProperties);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxEthernetProperties);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(4, 48);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(275, 143);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // groupBoxUartProperties
            // 
            this.groupBoxUartProperties.Controls.Add(this.textBoxPktTxDelay);
            this.groupBoxUartProperties.Controls.Add(this.label6);
            this.groupBoxUartProperties.Controls.Add(this.radioButtonASCII);
            this.groupBoxUartProperties.Controls.Add(this.radioButtonRTU);
            this.groupBoxUartProperties.Controls.Add(this.textBoxSlaveId);
            this.groupBoxUartProperties.Controls.Add(this.label2);
            this.groupBoxUartProperties.Location = new System.Drawing.Point(3, 3);
            this.groupBoxUartProperties.Name = "groupBoxUartProperties";
            this.groupBoxUartProperties.Size = new System.Drawing.Size(272, 138);
            this.groupBoxUartProperties.TabIndex = 7;
            this.groupBoxUartProperties.TabStop = false;
            this.groupBoxUartProperties.Text = "Uart Properties";
            this.groupBoxUartProperties.Visible = false;
            // 
            // textBoxPktTxDelay
            // 
            this.textBoxPktTxDelay.Location = new System.Drawing.Point(147, 99);
            this.textBoxPktTxDelay.Name = "textBoxPktTxDelay";
            this.textBoxPktTxDelay.Size = new System.Drawing.Size(100, 20);
            this.textBoxPktTxDelay.TabIndex = 3;
            this.textBoxPktTxDelay.Text = "3.5";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(15, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 40);
            this.label6.TabIndex = 12;
            this.label6.Text = "Packet Transmit Delay (Character Times):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioButtonASCII
            // 
            this.radioButtonASCII.Location = new System.Drawing.Point(143, 63);
            this.radioButtonASCII.Name = "radioButtonASCII";
            this.radioButtonASCII.Size = new System.Drawing.Size(104, 20);
            this.radioButtonASCII.TabIndex = 2;
            this.radioButtonASCII.Text = "ASCII";
            // 
            // radioButtonRTU
            // 
            this.radioButtonRTU.Location = new System.Drawing.Point(143, 45);
            this.radioButtonRTU.Name = "radioButtonRTU";
            this.radioButtonRTU.Size = new System.Drawing.Size(104, 20);
            this.radioButtonRTU.TabIndex = 1;
            this.radioButtonRTU.Text = "RTU";
            // 
            // textBoxSlaveId
            // 
            this.textBoxSlaveId.Location = new System.Drawing.Point(147, 19);
            this.textBoxSlaveId.Name = "textBoxSlaveId";
            this.textBoxSlaveId.Size = new System.Drawing.Size(100, 20);
            this.textBoxSlaveId.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(76, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 20);
            this.label2.TabIndex = 5;
            this.label2.Text = "Slave ID:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxEthernetProperties
            // 
            this.groupBoxEthernetProperties.Controls.Add(this.textBoxNumTcpSockets);
            this.groupBoxEthernetProperties.Controls.Add(this.label3);
            this.groupBoxEthernetProperties.Location = new System.Drawing.Point(281, 3);
            this.groupBoxEthernetProperties.Name = "groupBoxEthernetProperties";
            this.groupBoxEthernetProperties.Size = new System.Drawing.Size(272, 138);
            this.groupBoxEthernetProperties.TabIndex = 8;
            this.groupBoxEthernetProperties.TabStop = false;
            this.groupBoxEthernetProperties.Text = "Ethernet Properties";
            this.groupBoxEthernetProperties.Visible = false;
            // 
            // textBoxNumTcpSockets
            // 
            this.textBoxNumTcpSockets.Location = new System.Drawing.Point(167, 19);
            this.textBoxNumTcpSockets.Name = "textBoxNumTcpSockets";
            this.textBoxNumTcpSockets.Size = new System.Drawing.Size(66, 20);
            this.textBoxNumTcpSockets.TabIndex = 1;
            this.textBoxNumTcpSockets.Text = "1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Number of TCP Sockets";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(171, 197);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.Location = new System.Drawing.Point(38, 197);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxInterface
            // 
            this.comboBoxInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterface.FormattingEnabled = true;
            this.comboBoxInterface.Location = new System.Drawing.Point(91, 21);
            this.comboBoxInterface.Name = "comboBoxInterface";
            this.comboBoxInterface.Size = new System.Drawing.Size(121, 21);
            this.comboBoxInterface.TabIndex = 9;
            this.comboBoxInterface.SelectedIndexChanged += new System.EventHandler(this.comboBoxInterface_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Interface:";
            // 
            // CoAPAddInterfaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxInterface);
            this.Controls.Add(this.label1);
            this.Name = "CoAPAddInterfaceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CoAPAddInterfaceForm";
            this.Load += new System.EventHandler(this.CoAPAddInterfaceForm_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBoxUartProperties.ResumeLayout(false);
            this.groupBoxUartProperties.PerformLayout();
            this.groupBoxEthernetProperties.ResumeLayout(false);
            this.groupBoxEthernetProperties.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBoxUartProperties;
        private System.Windows.Forms.TextBox textBoxPktTxDelay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radioButtonASCII;
        private System.Windows.Forms.RadioButton radioButtonRTU;
        private System.Windows.Forms.TextBox textBoxSlaveId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxEthernetProperties;
        private System.Windows.Forms.TextBox textBoxNumTcpSockets;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ComboBox comboBoxInterface;
        private System.Windows.Forms.Label label1;
    }
}

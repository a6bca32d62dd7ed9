#pragma warning disable 1591

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class InternalTimerCounterChannelPropertiesForm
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxFreeRunningTimerMode = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxTimerMode = new System.Windows.Forms.GroupBox();
            this.labelTmrRefClk = new System.Windows.Forms.Label();
            this.comboBoxTimerMode = new System.Windows.Forms.ComboBox();
            this.groupBoxCounterMode = new System.Windows.Forms.GroupBox();
            this.comboBoxCounterCountMode = new System.Windows.Forms.ComboBox();
            this.groupBoxPin = new System.Windows.Forms.GroupBox();
            this.labelPinNumber = new System.Windows.Forms.Label();
            this.comboBoxPin = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel.SuspendLayout();
            this.groupBoxFreeRunningTimerMode.SuspendLayout();
            this.groupBoxTimerMode.SuspendLayout();
            this.groupBoxCounterMode.SuspendLayout();
            this.groupBoxPin.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 292);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.Location = new System.Drawing.Point(98, 292);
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
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mode:";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Location = new System.Drawing.Point(55, 12);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(163, 21);
            this.comboBoxMode.TabIndex = 1;
            this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Controls.Add(this.groupBoxFreeRunningTimerMode);
            this.flowLayoutPanel.Controls.Add(this.groupBoxTimerMode);
            this.flowLayoutPanel.Controls.Add(this.groupBoxCounterMode);
            this.flowLayoutPanel.Controls.Add(this.groupBoxPin);
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(12, 39);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(388, 247);
            this.flowLayoutPanel.TabIndex = 7;
            // 
            // groupBoxFreeRunningTimerMode
            // 
            this.groupBoxFreeRunningTimerMode.Controls.Add(this.label3);
            this.groupBoxFreeRunningTimerMode.Location = new System.Drawing.Point(3, 3);
            this.groupBoxFreeRunningTimerMode.Name = "groupBoxFreeRunningTimerMode";
            this.groupBoxFreeRunningTimerMode.Size = new System.Drawing.Size(385, 52);
            this.groupBoxFreeRunningTimerMode.TabIndex = 0;
            this.groupBoxFreeRunningTimerMode.TabStop = false;
            this.groupBoxFreeRunningTimerMode.Text = "Free Running Timer Mode";
            this.groupBoxFreeRunningTimerMode.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(222, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "1 MHz reference clock";
            // 
            // groupBoxTimerMode
            // 
            this.groupBoxTimerMode.Controls.Add(this.labelTmrRefClk);
            this.groupBoxTimerMode.Controls.Add(this.comboBoxTimerMode);
            this.groupBoxTimerMode.Location = new System.Drawing.Point(3, 61);
            this.groupBoxTimerMode.Name = "groupBoxTimerMode";
            this.groupBoxTimerMode.Size = new System.Drawing.Size(385, 52);
            this.groupBoxTimerMode.TabIndex = 1;
            this.groupBoxTimerMode.TabStop = false;
            this.groupBoxTimerMode.Text = "Timer Mode";
            this.groupBoxTimerMode.Visible = false;
            // 
            // labelTmrRefClk
            // 
            this.labelTmrRefClk.AutoSize = true;
            this.labelTmrRefClk.Location = new System.Drawing.Point(222, 22);
            this.labelTmrRefClk.Name = "labelTmrRefClk";
            this.labelTmrRefClk.Size = new System.Drawing.Size(81, 13);
            this.labelTmrRefClk.TabIndex = 4;
            this.labelTmrRefClk.Text = "reference clock";
            // 
            // comboBoxTimerMode
            // 
            this.comboBoxTimerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTimerMode.FormattingEnabled = true;
            this.comboBoxTimerMode.Location = new System.Drawing.Point(40, 19);
            this.comboBoxTimerMode.Name = "comboBoxTimerMode";
            this.comboBoxTimerMode.Size = new System.Drawing.Size(163, 21);
            this.comboBoxTimerMode.TabIndex = 3;
            // 
            // groupBoxCounterMode
            // 
            this.groupBoxCounterMode.Controls.Add(this.comboBoxCounterCountMode);
            this.groupBoxCounterMode.Location = new System.Drawing.Point(3, 119);
            this.groupBoxCounterMode.Name = "groupBoxCounterMode";
            this.groupBoxCounterMode.Size = new System.Drawing.Size(385, 52);
            this.groupBoxCounterMode.TabIndex = 2;
            this.groupBoxCounterMode.TabStop = false;
            this.groupBoxCounterMode.Text = "Counter Mode";
            this.groupBoxCounterMode.Visible = false;
            // 
            // comboBoxCounterCountMode
            // 
            this.comboBoxCounterCountMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCounterCountMode.FormattingEnabled = true;
            this.comboBoxCounterCountMode.Location = new System.Drawing.Point(40, 19);
            this.comboBoxCounterCountMode.Name = "comboBoxCounterCountMode";
            this.comboBoxCounterCountMode.Size = new System.Drawing.Size(163, 21);
            this.comboBoxCounterCountMode.TabIndex = 4;
            // 
            // groupBoxPin
            // 
            this.groupBoxPin.Controls.Add(this.labelPinNumber);
            this.groupBoxPin.Controls.Add(this.comboBoxPin);
            this.groupBoxPin.Location = new System.Drawing.Point(3, 177);
            this.groupBoxPin.Name = "groupBoxPin";
            this.groupBoxPin.Size = new System.Drawing.Size(385, 52);
            this.groupBoxPin.TabIndex = 3;
            this.groupBoxPin.TabStop = false;
            this.groupBoxPin.Text = "Pin";
            this.groupBoxPin.Visible = false;
            // 
            // labelPinNumber
            // 
            this.labelPinNumber.AutoSize = true;
            this.labelPinNumber.Location = new System.Drawing.Point(222, 22);
            this.labelPinNumber.Name = "labelPinNumber";
            this.labelPinNumber.Size = new System.Drawing.Size(35, 13);
            this.labelPinNumber.TabIndex = 6;
            this.labelPinNumber.Text = "label4";
            this.labelPinNumber.Visible = false;
            // 
            // comboBoxPin
            // 
            this.comboBoxPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPin.FormattingEnabled = true;
            this.comboBoxPin.Location = new System.Drawing.Point(40, 19);
            this.comboBoxPin.Name = "comboBoxPin";
            this.comboBoxPin.Size = new System.Drawing.Size(163, 21);
            this.comboBoxPin.Sorted = true;
            this.comboBoxPin.TabIndex = 5;
            this.comboBoxPin.SelectedIndexChanged += new System.EventHandler(this.comboBoxPin_SelectedIndexChanged);
            // 
            // InternalTimerCounterChannelPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(412, 327);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxMode);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "InternalTimerCounterChannelPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.flowLayoutPanel.ResumeLayout(false);
            this.groupBoxFreeRunningTimerMode.ResumeLayout(false);
            this.groupBoxFreeRunningTimerMode.PerformLayout();
            this.groupBoxTimerMode.ResumeLayout(false);
            this.groupBoxTimerMode.PerformLayout();
            this.groupBoxCounterMode.ResumeLayout(false);
            this.groupBoxPin.ResumeLayout(false);
            this.groupBoxPin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxMode;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.GroupBox groupBoxTimerMode;
        private System.Windows.Forms.ComboBox comboBoxTimerMode;
        private System.Windows.Forms.GroupBox groupBoxCounterMode;
        private System.Windows.Forms.ComboBox comboBoxCounterCountMode;
        private System.Windows.Forms.GroupBox groupBoxPin;
        private System.Windows.Forms.ComboBox comboBoxPin;
        private System.Windows.Forms.Label labelTmrRefClk;
        private System.Windows.Forms.GroupBox groupBoxFreeRunningTimerMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelPinNumber;
    }
}

#pragma warning restore 1591

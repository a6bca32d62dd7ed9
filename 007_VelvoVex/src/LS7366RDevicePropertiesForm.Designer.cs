namespace VelvoVex
{
    partial class LS7366RDevicePropertiesForm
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
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxCsOutput = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSpiPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonCntModeX4 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeX2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeX1 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeNonQaud = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonFreeModeModuloN = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeRangeLimit = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeSingleCycle = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeFreeRunning = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonSynchIndex = new System.Windows.Forms.RadioButton();
            this.radioButtonAsynchIndex = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeLoadOTR = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeResetCntr = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeLoadCntr = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeDisableIndex = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButtonClkDiv2 = new System.Windows.Forms.RadioButton();
            this.radioButtonClkDiv1 = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxFlagCY = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagBw = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagCmp = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagIdx = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(397, 314);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(210, 314);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxCsOutput
            // 
            this.comboBoxCsOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCsOutput.FormattingEnabled = true;
            this.comboBoxCsOutput.Location = new System.Drawing.Point(195, 39);
            this.comboBoxCsOutput.Name = "comboBoxCsOutput";
            this.comboBoxCsOutput.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCsOutput.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(130, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "CS Output:";
            // 
            // comboBoxSpiPort
            // 
            this.comboBoxSpiPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpiPort.FormattingEnabled = true;
            this.comboBoxSpiPort.Location = new System.Drawing.Point(195, 12);
            this.comboBoxSpiPort.Name = "comboBoxSpiPort";
            this.comboBoxSpiPort.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSpiPort.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "SPI Port:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonCntModeX4);
            this.groupBox1.Controls.Add(this.radioButtonCntModeX2);
            this.groupBox1.Controls.Add(this.radioButtonCntModeX1);
            this.groupBox1.Controls.Add(this.radioButtonCntModeNonQaud);
            this.groupBox1.Location = new System.Drawing.Point(12, 66);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 111);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Quadrature Mode";
            // 
            // radioButtonCntModeX4
            // 
            this.radioButtonCntModeX4.AutoSize = true;
            this.radioButtonCntModeX4.Checked = true;
            this.radioButtonCntModeX4.Location = new System.Drawing.Point(6, 88);
            this.radioButtonCntModeX4.Name = "radioButtonCntModeX4";
            this.radioButtonCntModeX4.Size = new System.Drawing.Size(38, 17);
            this.radioButtonCntModeX4.TabIndex = 3;
            this.radioButtonCntModeX4.TabStop = true;
            this.radioButtonCntModeX4.Text = "X4";
            this.radioButtonCntModeX4.UseVisualStyleBackColor = true;
            // 
            // radioButtonCntModeX2
            // 
            this.radioButtonCntModeX2.AutoSize = true;
            this.radioButtonCntModeX2.Location = new System.Drawing.Point(6, 65);
            this.radioButtonCntModeX2.Name = "radioButtonCntModeX2";
            this.radioButtonCntModeX2.Size = new System.Drawing.Size(38, 17);
            this.radioButtonCntModeX2.TabIndex = 2;
            this.radioButtonCntModeX2.Text = "X2";
            this.radioButtonCntModeX2.UseVisualStyleBackColor = true;
            // 
            // radioButtonCntModeX1
            // 
            this.radioButtonCntModeX1.AutoSize = true;
            this.radioButtonCntModeX1.Location = new System.Drawing.Point(6, 42);
            this.radioButtonCntModeX1.Name = "radioButtonCntModeX1";
            this.radioButtonCntModeX1.Size = new System.Drawing.Size(38, 17);
            this.radioButtonCntModeX1.TabIndex = 1;
            this.radioButtonCntModeX1.Text = "X1";
            this.radioButtonCntModeX1.UseVisualStyleBackColor = true;
            // 
            // radioButtonCntModeNonQaud
            // 
            this.radioButtonCntModeNonQaud.AutoSize = true;
            this.radioButtonCntModeNonQaud.Location = new System.Drawing.Point(6, 19);
            this.radioButtonCntModeNonQaud.Name = "radioButtonCntModeNonQaud";
            this.radioButtonCntModeNonQaud.Size = new System.Drawing.Size(182, 17);
            this.radioButtonCntModeNonQaud.TabIndex = 0;
            this.radioButtonCntModeNonQaud.Text = "Non-quadrature, (A=CLK, B=DIR)";
            this.radioButtonCntModeNonQaud.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonFreeModeModuloN);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeRangeLimit);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeSingleCycle);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeFreeRunning);
            this.groupBox2.Location = new System.Drawing.Point(218, 66);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(98, 111);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Count mode";
            // 
            // radioButtonFreeModeModuloN
            // 
            this.radioButtonFreeModeModuloN.AutoSize = true;
            this.radioButtonFreeModeModuloN.Location = new System.Drawing.Point(6, 88);
            this.radioButtonFreeModeModuloN.Name = "radioButtonFreeModeModuloN";
            this.radioButtonFreeModeModuloN.Size = new System.Drawing.Size(69, 17);
            this.radioButtonFreeModeModuloN.TabIndex = 3;
            this.radioButtonFreeModeModuloN.Text = "Modulo-n";
            this.radioButtonFreeModeModuloN.UseVisualStyleBackColor = true;
            // 
            // radioButtonFreeModeRangeLimit
            // 
            this.radioButtonFreeModeRangeLimit.AutoSize = true;
            this.radioButtonFreeModeRangeLimit.Location = new System.Drawing.Point(6, 65);
            this.radioButtonFreeModeRangeLimit.Name = "radioButtonFreeModeRangeLimit";
            this.radioButtonFreeModeRangeLimit.Size = new System.Drawing.Size(77, 17);
            this.radioButtonFreeModeRangeLimit.TabIndex = 2;
            this.radioButtonFreeModeRangeLimit.Text = "Range-limit";
            this.radioButtonFreeModeRangeLimit.UseVisualStyleBackColor = true;
            // 
            // radioButtonFreeModeSingleCycle
            // 
            this.radioButtonFreeModeSingleCycle.AutoSize = true;
            this.radioButtonFreeModeSingleCycle.Location = new System.Drawing.Point(6, 42);
            this.radioButtonFreeModeSingleCycle.Name = "radioButtonFreeModeSingleCycle";
            this.radioButtonFreeModeSingleCycle.Size = new System.Drawing.Size(82, 17);
            this.radioButtonFreeModeSingleCycle.TabIndex = 1;
            this.radioButtonFreeModeSingleCycle.Text = "Single-cycle";
            this.radioButtonFreeModeSingleCycle.UseVisualStyleBackColor = true;
            // 
            // radioButtonFreeModeFreeRunning
            // 
            this.radioButtonFreeModeFreeRunning.AutoSize = true;
            this.radioButtonFreeModeFreeRunning.Checked = true;
            this.radioButtonFreeModeFreeRunning.Location = new System.Drawing.Point(6, 19);
            this.radioButtonFreeModeFreeRunning.Name = "radioButtonFreeModeFreeRunning";
            this.radioButtonFreeModeFreeRunning.Size = new System.Drawing.Size(84, 17);
            this.radioButtonFreeModeFreeRunning.TabIndex = 0;
            this.radioButtonFreeModeFreeRunning.TabStop = true;
            this.radioButtonFreeModeFreeRunning.Text = "Free-running";
            this.radioButtonFreeModeFreeRunning.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeLoadOTR);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeResetCntr);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeLoadCntr);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeDisableIndex);
            this.groupBox3.Location = new System.Drawing.Point(322, 66);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(249, 111);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Index Mode";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonSynchIndex);
            this.panel1.Controls.Add(this.radioButtonAsynchIndex);
            this.panel1.Location = new System.Drawing.Point(110, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(133, 57);
            this.panel1.TabIndex = 0;
            // 
            // radioButtonSynchIndex
            // 
            this.radioButtonSynchIndex.AutoSize = true;
            this.radioButtonSynchIndex.Checked = true;
            this.radioButtonSynchIndex.Location = new System.Drawing.Point(3, 35);
            this.radioButtonSynchIndex.Name = "radioButtonSynchIndex";
            this.radioButtonSynchIndex.Size = new System.Drawing.Size(116, 17);
            this.radioButtonSynchIndex.TabIndex = 1;
            this.radioButtonSynchIndex.TabStop = true;
            this.radioButtonSynchIndex.Text = "Synchronous Index";
            this.radioButtonSynchIndex.UseVisualStyleBackColor = true;
            // 
            // radioButtonAsynchIndex
            // 
            this.radioButtonAsynchIndex.AutoSize = true;
            this.radioButtonAsynchIndex.Location = new System.Drawing.Point(3, 12);
            this.radioButtonAsynchIndex.Name = "radioButtonAsynchIndex";
            this.radioButtonAsynchIndex.Size = new System.Drawing.Size(121, 17);
            this.radioButtonAsynchIndex.TabIndex = 0;
            this.radioButtonAsynchIndex.Text = "Asynchronous Index";
            this.radioButtonAsynchIndex.UseVisualStyleBackColor = true;
            // 
            // radioButtonIdxModeLoadOTR
            // 
            this.radioButtonIdxModeLoadOTR.AutoSize = true;
            this.radioButtonIdxModeLoadOTR.Location = new System.Drawing.Point(6, 88);
            this.radioButtonIdxModeLoadOTR.Name = "radioButtonIdxModeLoadOTR";
            this.radioButtonIdxModeLoadOTR.Size = new System.Drawing.Size(75, 17);
            this.radioButtonIdxModeLoadOTR.TabIndex = 3;
            this.radioButtonIdxModeLoadOTR.Text = "Load OTR";
            this.radioButtonIdxModeLoadOTR.UseVisualStyleBackColor = true;
            // 
            // radioButtonIdxModeResetCntr
            // 
            this.radioButtonIdxModeResetCntr.AutoSize = true;
            this.radioButtonIdxModeResetCntr.Location = new System.Drawing.Point(6, 65);
            this.radioButtonIdxModeResetCntr.Name = "radioButtonIdxModeResetCntr";
            this.radioButtonIdxModeResetCntr.Size = new System.Drawing.Size(86, 17);
            this.radioButtonIdxModeResetCntr.TabIndex = 2;
            this.radioButtonIdxModeResetCntr.Text = "Reset CNTR";
            this.radioButtonIdxModeResetCntr.UseVisualStyleBackColor = true;
            // 
            // radioButtonIdxModeLoadCntr
            // 
            this.radioButtonIdxModeLoadCntr.AutoSize = true;
            this.radioButtonIdxModeLoadCntr.Location = new System.Drawing.Point(6, 42);
            this.radioButtonIdxModeLoadCntr.Name = "radioButtonIdxModeLoadCntr";
            this.radioButtonIdxModeLoadCntr.Size = new System.Drawing.Size(82, 17);
            this.radioButtonIdxModeLoadCntr.TabIndex = 1;
            this.radioButtonIdxModeLoadCntr.Text = "Load CNTR";
            this.radioButtonIdxModeLoadCntr.UseVisualStyleBackColor = true;
            // 
            // radioButtonIdxModeDisableIndex
            // 
            this.radioButtonIdxModeDisableIndex.AutoSize = true;
            this.radioButtonIdxModeDisableIndex.Checked = true;
            this.radioButtonIdxModeDisableIndex.Location = new System.Drawing.Point(6, 19);
            this.radioButtonIdxModeDisableIndex.Name = "radioButtonIdxModeDisableIndex";
            this.radioButtonIdxModeDisableIndex.Size = new System.Drawing.Size(88, 17);
            this.radioButtonIdxModeDisableIndex.TabIndex = 0;
            this.radioButtonIdxModeDisableIndex.TabStop = true;
            this.radioButtonIdxModeDisableIndex.Text = "Disable index";
            this.radioButtonIdxModeDisableIndex.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButtonClkDiv2);
            this.groupBox4.Controls.Add(this.radioButtonClkDiv1);
            this.groupBox4.Location = new System.Drawing.Point(577, 71);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(90, 106);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Clock Filter";
            // 
            // radioButtonClkDiv2
            // 
            this.radioButtonClkDiv2.AutoSize = true;
            this.radioButtonClkDiv2.Location = new System.Drawing.Point(6, 42);
            this.radioButtonClkDiv2.Name = "radioButtonClkDiv2";
            this.radioButtonClkDiv2.Size = new System.Drawing.Size(64, 17);
            this.radioButtonClkDiv2.TabIndex = 1;
            this.radioButtonClkDiv2.Text = "Div by 2";
            this.radioButtonClkDiv2.UseVisualStyleBackColor = true;
            // 
            // radioButtonClkDiv1
            // 
            this.radioButtonClkDiv1.AutoSize = true;
            this.radioButtonClkDiv1.Checked = true;
            this.radioButtonClkDiv1.Location = new System.Drawing.Point(6, 19);
            this.radioButtonClkDiv1.Name = "radioButtonClkDiv1";
            this.radioButtonClkDiv1.Size = new System.Drawing.Size(64, 17);
            this.radioButtonClkDiv1.TabIndex = 0;
            this.radioButtonClkDiv1.TabStop = true;
            this.radioButtonClkDiv1.Text = "Div by 1";
            this.radioButtonClkDiv1.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBoxFlagCY);
            this.groupBox5.Controls.Add(this.checkBoxFlagBw);
            this.groupBox5.Controls.Add(this.checkBoxFlagCmp);
            this.groupBox5.Controls.Add(this.checkBoxFlagIdx);
            this.groupBox5.Location = new System.Drawing.Point(12, 183);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(200, 111);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "LFLAG / DFLAG";
            // 
            // checkBoxFlagCY
            // 
            this.checkBoxFlagCY.AutoSize = true;
            this.checkBoxFlagCY.Location = new System.Drawing.Point(6, 88);
            this.checkBoxFlagCY.Name = "checkBoxFlagCY";
            this.checkBoxFlagCY.Size = new System.Drawing.Size(78, 17);
            this.checkBoxFlagCY.TabIndex = 3;
            this.checkBoxFlagCY.Text = "Flag on CY";
            this.checkBoxFlagCY.UseVisualStyleBackColor = true;
            // 
            // checkBoxFlagBw
            // 
            this.checkBoxFlagBw.AutoSize = true;
            this.checkBoxFlagBw.Location = new System.Drawing.Point(6, 65);
            this.checkBoxFlagBw.Name = "checkBoxFlagBw";
            this.checkBoxFlagBw.Size = new System.Drawing.Size(82, 17);
            this.checkBoxFlagBw.TabIndex = 2;
            this.checkBoxFlagBw.Text = "Flag on BW";
            this.checkBoxFlagBw.UseVisualStyleBackColor = true;
            // 
            // checkBoxFlagCmp
            // 
            this.checkBoxFlagCmp.AutoSize = true;
            this.checkBoxFlagCmp.Location = new System.Drawing.Point(6, 42);
            this.checkBoxFlagCmp.Name = "checkBoxFlagCmp";
            this.checkBoxFlagCmp.Size = new System.Drawing.Size(87, 17);
            this.checkBoxFlagCmp.TabIndex = 1;
            this.checkBoxFlagCmp.Text = "Flag on CMP";
            this.checkBoxFlagCmp.UseVisualStyleBackColor = true;
            // 
            // checkBoxFlagIdx
            // 
            this.checkBoxFlagIdx.AutoSize = true;
            this.checkBoxFlagIdx.Location = new System.Drawing.Point(6, 19);
            this.checkBoxFlagIdx.Name = "checkBoxFlagIdx";
            this.checkBoxFlagIdx.Size = new System.Drawing.Size(82, 17);
            this.checkBoxFlagIdx.TabIndex = 0;
            this.checkBoxFlagIdx.Text = "Flag on IDX";
            this.checkBoxFlagIdx.UseVisualStyleBackColor = true;
            // 
            // LS7366RDevicePropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(683, 349);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxCsOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxSpiPort);
            this.Controls.Add(this.label1);
            this.Name = "LS7366RDevicePropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LS7366R Device Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonCntModeX4;
        private System.Windows.Forms.RadioButton radioButtonCntModeX2;
        private System.Windows.Forms.RadioButton radioButtonCntModeX1;
        private System.Windows.Forms.RadioButton radioButtonCntModeNonQaud;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonFreeModeModuloN;
        private System.Windows.Forms.RadioButton radioButtonFreeModeRangeLimit;
        private System.Windows.Forms.RadioButton radioButtonFreeModeSingleCycle;
        private System.Windows.Forms.RadioButton radioButtonFreeModeFreeRunning;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonIdxModeLoadOTR;
        private System.Windows.Forms.RadioButton radioButtonIdxModeResetCntr;
        private System.Windows.Forms.RadioButton radioButtonIdxModeLoadCntr;
        private System.Windows.Forms.RadioButton radioButtonIdxModeDisableIndex;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioButtonSynchIndex;
        private System.Windows.Forms.RadioButton radioButtonAsynchIndex;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonClkDiv2;
        private System.Windows.Forms.RadioButton radioButtonClkDiv1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxFlagCY;
        private System.Windows.Forms.CheckBox checkBoxFlagBw;
        private System.Windows.Forms.CheckBox checkBoxFlagCmp;
        private System.Windows.Forms.CheckBox checkBoxFlagIdx;

        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.ComboBox comboBoxCsOutput;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox comboBoxSpiPort;
        private System.Windows.Forms.Label label1;
    }
}

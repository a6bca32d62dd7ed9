/*
 * Lets the user edit one packed integer setting named "MDR" for a device on an SPI port and
 * chip-select output, through groups of radio buttons and check boxes. The setting is stored as a
 * bit field: bits 0-1 are the quadrature mode, bits 2-3 the count mode, bits 4-5 the index mode,
 * bit 6 synchronous index, bit 7 the clock filter divisor, and bits 12-15 the four flag options.
 * The full constructor decodes a stored value into the controls, and OnOkClicked encodes the
 * controls back into a value and saves it under the chosen prefix. RemoveAllDevices finds every
 * saved MDR key and removes the device that each one describes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvotec;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal class LS7366RDevicePropertiesForm : SPIDevicePropertiesForm
    {
        /// <summary>
        /// Builds only the controls with their designer defaults; it sets no tooltips and loads no
        /// setting.
        /// </summary>
        public LS7366RDevicePropertiesForm() {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor runs first and receives the port and chip-select strings; the MDR
        /// value it later reads is looked up under propPrefix, after InitializeComponent has set
        /// the defaults that stay in place if loading fails.
        /// </summary>
        public LS7366RDevicePropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, PlchipDevice plchipDevice, String spi, String cs)
            : base(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, spi, cs)
        {
            InitializeComponent();

            toolTip1.SetToolTip(comboBoxSpiPort, "SPI Port");
            toolTip1.SetToolTip(comboBoxCsOutput, "GPO to use for chip select");

            toolTip1.SetToolTip(radioButtonCntModeNonQaud,  "non-quadrature count mode. (A = clock, B = direction).");
            toolTip1.SetToolTip(radioButtonCntModeX1,       "x1 quadrature count mode (one count per quadrature cycle).");
            toolTip1.SetToolTip(radioButtonCntModeX2,       "x2 quadrature count mode (two counts per quadrature cycle).");
            toolTip1.SetToolTip(radioButtonCntModeX4,       "x4 quadrature count mode (four counts per quadrature cycle).");

            toolTip1.SetToolTip(radioButtonFreeModeFreeRunning,     "free-running count mode.");
            toolTip1.SetToolTip(radioButtonFreeModeSingleCycle,     "single-cycle count mode (counter disabled with carry or borrow, re-enabled with reset or load).");
            toolTip1.SetToolTip(radioButtonFreeModeRangeLimit,      "range-limit count mode (up and down count-ranges are limited between DTR and zero, respectively; counting freezes at these limits but resumes when direction reverses).");
            toolTip1.SetToolTip(radioButtonFreeModeModuloN,         "modulo-n count mode  (input count clock frequency is divided by a factor of (n+1), where n = DTR, in both up and down directions).");

            toolTip1.SetToolTip(radioButtonIdxModeDisableIndex,     "disable index.");
            toolTip1.SetToolTip(radioButtonIdxModeLoadCntr,         "configure index as the \"load CNTR\" input (transfers DTR to CNTR).");
            toolTip1.SetToolTip(radioButtonIdxModeResetCntr,        "configure index as the \"reset CNTR\" input (clears CNTR to 0).");
            toolTip1.SetToolTip(radioButtonIdxModeLoadOTR,          "configure index as the \"load OTR\" input (transfers CNTR to OTR).");

            toolTip1.SetToolTip(radioButtonAsynchIndex,             "Asynchronous Index");
            toolTip1.SetToolTip(radioButtonSynchIndex,              "Synchronous Index (overridden in non-quadrature mode)");

            toolTip1.SetToolTip(radioButtonClkDiv1,                 "Filter clock division factor = 1");
            toolTip1.SetToolTip(radioButtonClkDiv2,                 "Filter clock division factor = 2");

            toolTip1.SetToolTip(checkBoxFlagIdx,       "FLAG on IDX (B4 of STR)");
            toolTip1.SetToolTip(checkBoxFlagCmp,       "FLAG on CMP (B5 of STR)");
            toolTip1.SetToolTip(checkBoxFlagBw,        "FLAG on BW (B6 of STR)");
            toolTip1.SetToolTip(checkBoxFlagCY,        "FLAG on CY (B7 of STR)");

            String val;
            uint mcr;
            // Decoding happens only when both spi and cs are given, the MDR setting exists and it
            // parses as an unsigned integer; otherwise the designer defaults remain (X4,
            // free-running, index disabled, synchronous index, divide by 1).
            if (spi != null && cs != null &&
                Device.GetSetting(this.deviceSetting, this.plchipDevice, propPrefix, "MDR", out val) &&
                uint.TryParse(val, out mcr))
            {
                // Example: a stored value of 4163 (0x1043) gives 4163 & 3 = 3, which is X4. The
                // later masks give 0 for free-running, 0 for index disabled, 64 for synchronous
                // index and 0 for divide by 1, and bit 12 is set, which checks Flag on IDX.
                uint n = mcr & 3;
                switch (n)
                {
                    case 0:
                        radioButtonCntModeNonQaud.Checked = true;
                        break;
                    case 1:
                        radioButtonCntModeX1.Checked = true;
                        break;
                    case 2:
                        radioButtonCntModeX2.Checked = true;
                        break;
                    case 3:
                        radioButtonCntModeX4.Checked = true;
                        break;
                }

                // Mask 12 keeps bits 2-3, so the only possible results are 0, 4, 8 and 12, and
                // every one has a case.
                n = mcr & 12;
                switch (n)
                {
                    case 0:
                        radioButtonFreeModeFreeRunning.Checked = true;
                        break;
                    case 4:
                        radioButtonFreeModeSingleCycle.Checked = true;
                        break;
                    case 8:
                        radioButtonFreeModeRangeLimit.Checked = true;
                        break;
                    case 12:
                        radioButtonFreeModeModuloN.Checked = true;
                        break;
                }

                // Mask 48 keeps bits 4-5, giving 0, 16, 32 or 48.
                n = mcr & 48;
                switch (n)
                {
                    case 0:
                        radioButtonIdxModeDisableIndex.Checked = true;
                        break;
                    case 16:
                        radioButtonIdxModeLoadCntr.Checked = true;
                        break;
                    case 32:
                        radioButtonIdxModeResetCntr.Checked = true;
                        break;
                    case 48:
                        radioButtonIdxModeLoadOTR.Checked = true;
                        break;
                }

                // The synchronous and asynchronous buttons sit in their own panel. Checking one of
                // them does not clear the index-mode buttons, which share a different parent.
                n = mcr & 64;
                switch (n)
                {
                    case 0:
                        radioButtonAsynchIndex.Checked = true;
                        break;
                    case 64:
                        radioButtonSynchIndex.Checked = true;
                        break;
                }

                n = mcr & 128;
                switch(n)
                {
                    case 0:
                        radioButtonClkDiv1.Checked = true;
                        break;
                    case 128:
                        radioButtonClkDiv2.Checked = true;
                        break;
                }

                // Flag boxes are only ever set here, never cleared; they start unchecked from the
                // designer, so a cleared bit leaves them unchecked. Bits 8-11 are neither read nor
                // written by this form.
                if ((mcr & (1 << 12)) != 0)
                    checkBoxFlagIdx.Checked = true;

                if ((mcr & (1 << 13)) != 0)
                    checkBoxFlagCmp.Checked = true;

                if ((mcr & (1 << 14)) != 0)
                    checkBoxFlagBw.Checked = true;

                if ((mcr & (1 << 15)) != 0)
                    checkBoxFlagCY.Checked = true;
            }
        }

        /// <summary>
        /// Always returns true after saving. The stored value is rebuilt from scratch from the
        /// controls, so any bits the form does not show are dropped.
        /// </summary>
        protected override Boolean OnOkClicked(Int32 spi, Int32 cs, String prefix) {
            uint data = 0;
            // When the device is being saved under a different prefix than the one it was loaded
            // from, its old chip-select selection and old settings are removed first, so the old
            // key is not left behind.
            if (propPrefix != null && propPrefix != prefix)
            {
                plchipConfig.RemoveSelectedDevice(null, this.cs);
                Device.DeleteSettings(deviceSetting, plchipDevice, propPrefix);
            }
            // Registers the chip-select output chosen in the combo box as a selected device of the
            // output variable type.
            plchipConfig.AddSelectedDevice(comboBoxCsOutput.Text, Telvotec.EZLadder.Framework.LDObjs.enumVariableTypes.Output, true);

            // Each else-if chain picks exactly one bit pattern because radio buttons that share a
            // parent are mutually exclusive. For example, X2, range-limit, reset CNTR, synchronous
            // index and Flag on CMP give 2 | 8 | 32 | 64 | 8192 = 8298.
            if (radioButtonCntModeNonQaud.Checked)
                data = 0;
            else if (radioButtonCntModeX1.Checked)
                data |= (1 << 0);
            else if (radioButtonCntModeX2.Checked)
                data |= (1 << 1);
            else if (radioButtonCntModeX4.Checked)
                data |= (3 << 0);

            if(radioButtonFreeModeFreeRunning.Checked)
                data = data;
            else if (radioButtonFreeModeSingleCycle.Checked)
                data |= (1 << 2);
            else if(radioButtonFreeModeRangeLimit.Checked)
                data |= (2 << 2);
            else if(radioButtonFreeModeModuloN.Checked)
                data |= (3 << 2);

            if (radioButtonIdxModeDisableIndex.Checked)
                data = data;
            else if (radioButtonIdxModeLoadCntr.Checked)
                data |= (1 << 4);
            else if (radioButtonIdxModeResetCntr.Checked)
                data |= (2 << 4);
            else if (radioButtonIdxModeLoadOTR.Checked)
                data |= (3 << 4);

            if (radioButtonAsynchIndex.Checked)
                data = data;
            else if (radioButtonSynchIndex.Checked)
                data |= (1 << 6);

            if (radioButtonClkDiv1.Checked)
                data = data;
            else if (radioButtonClkDiv2.Checked)
                data |= (1 << 7);

            if (checkBoxFlagIdx.Checked)
                data |= (1 << 12);

            if (checkBoxFlagCmp.Checked)
                data |= (1 << 13);

            if (checkBoxFlagBw.Checked)
                data |= (1 << 14);

            if (checkBoxFlagCY.Checked)
                data |= (1 << 15);

            // The value is saved as a decimal string, which is the form that uint.TryParse in the
            // constructor reads back.
            Device.SetSetting(deviceSetting, plchipDevice, prefix, "MDR", data.ToString());

            return true;
        }

        /// <summary>
        /// Returns false as soon as one RemoveDevice call returns false, leaving any later devices
        /// in place. It returns true when every removal succeeds or when no MDR key exists.
        /// </summary>
        internal static Boolean RemoveAllDevices(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, _PlchipConfig plchipConfig, bool checkOkDeleteOnly)
        {
            // The matching keys are first copied into a new list, so the loop runs over that copy
            // rather than over the live key collection of deviceSetting.
            List<String> mdrNames = deviceSetting.Keys.Where(d => d.EndsWith("MDR")).ToList();
            String[] values;
            foreach(String mdr in mdrNames)
            {
                // Every key ending in MDR must split on '_' into at least three fields. The second
                // field becomes the SPI name suffix and the third the GPIO name suffix.
                values = mdr.Split('_');
                if (!RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig,
                    "SPI" + values[1], "GPIO" + values[2], checkOkDeleteOnly))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which also owns toolTip1, before the base form releases
        /// its own resources.
        /// </summary>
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
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxFlagCY = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagBw = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagCmp = new System.Windows.Forms.CheckBox();
            this.checkBoxFlagIdx = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButtonClkDiv2 = new System.Windows.Forms.RadioButton();
            this.radioButtonClkDiv1 = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonSynchIndex = new System.Windows.Forms.RadioButton();
            this.radioButtonAsynchIndex = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeLoadOTR = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeResetCntr = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeLoadCntr = new System.Windows.Forms.RadioButton();
            this.radioButtonIdxModeDisableIndex = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonFreeModeModuloN = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeRangeLimit = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeSingleCycle = new System.Windows.Forms.RadioButton();
            this.radioButtonFreeModeFreeRunning = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.radioButtonCntModeX4 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeX2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeX1 = new System.Windows.Forms.RadioButton();
            this.radioButtonCntModeNonQaud = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(390, 330);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(218, 330);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(235, 12);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBoxFlagCY);
            this.groupBox5.Controls.Add(this.checkBoxFlagBw);
            this.groupBox5.Controls.Add(this.checkBoxFlagCmp);
            this.groupBox5.Controls.Add(this.checkBoxFlagIdx);
            this.groupBox5.Location = new System.Drawing.Point(13, 211);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(200, 111);
            this.groupBox5.TabIndex = 11;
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
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButtonClkDiv2);
            this.groupBox4.Controls.Add(this.radioButtonClkDiv1);
            this.groupBox4.Location = new System.Drawing.Point(578, 99);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(90, 106);
            this.groupBox4.TabIndex = 10;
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
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeLoadOTR);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeResetCntr);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeLoadCntr);
            this.groupBox3.Controls.Add(this.radioButtonIdxModeDisableIndex);
            this.groupBox3.Location = new System.Drawing.Point(323, 94);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(249, 111);
            this.groupBox3.TabIndex = 9;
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonFreeModeModuloN);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeRangeLimit);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeSingleCycle);
            this.groupBox2.Controls.Add(this.radioButtonFreeModeFreeRunning);
            this.groupBox2.Location = new System.Drawing.Point(219, 94);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(98, 111);
            this.groupBox2.TabIndex = 8;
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
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.radioButtonCntModeX4);
            this.groupBox6.Controls.Add(this.radioButtonCntModeX2);
            this.groupBox6.Controls.Add(this.radioButtonCntModeX1);
            this.groupBox6.Controls.Add(this.radioButtonCntModeNonQaud);
            this.groupBox6.Location = new System.Drawing.Point(13, 94);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(200, 111);
            this.groupBox6.TabIndex = 7;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Quadrature Mode";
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
            // LS7366RDevicePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(683, 365);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox6);
            this.Name = "LS7366RDevicePropertiesForm";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.groupBox6, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox4, 0);
            this.Controls.SetChildIndex(this.groupBox5, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxFlagCY;
        private System.Windows.Forms.CheckBox checkBoxFlagBw;
        private System.Windows.Forms.CheckBox checkBoxFlagCmp;
        private System.Windows.Forms.CheckBox checkBoxFlagIdx;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioButtonClkDiv2;
        private System.Windows.Forms.RadioButton radioButtonClkDiv1;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// This panel gives the synchronous and asynchronous index buttons a separate parent, which
        /// makes them a radio group of their own inside the index-mode group box.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonSynchIndex;
        private System.Windows.Forms.RadioButton radioButtonAsynchIndex;
        private System.Windows.Forms.RadioButton radioButtonIdxModeLoadOTR;
        private System.Windows.Forms.RadioButton radioButtonIdxModeResetCntr;
        private System.Windows.Forms.RadioButton radioButtonIdxModeLoadCntr;
        private System.Windows.Forms.RadioButton radioButtonIdxModeDisableIndex;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonFreeModeModuloN;
        private System.Windows.Forms.RadioButton radioButtonFreeModeRangeLimit;
        private System.Windows.Forms.RadioButton radioButtonFreeModeSingleCycle;
        private System.Windows.Forms.RadioButton radioButtonFreeModeFreeRunning;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton radioButtonCntModeX4;
        private System.Windows.Forms.RadioButton radioButtonCntModeX2;
        private System.Windows.Forms.RadioButton radioButtonCntModeX1;
        private System.Windows.Forms.RadioButton radioButtonCntModeNonQaud;
        /// <summary>
        /// Created with the components container, so it is disposed along with the form.
        /// </summary>
        private ToolTip toolTip1;
    }
}

/*
 * A modal dialog edits a native target-function record through a raw pointer that the caller keeps
 * owning and must keep valid while the dialog is open. The constructor copies the record's option
 * index and fills the DCPN drop-down from a native block of fixed-width strings, one per possible
 * option. It then calls UpdateOptions. A new selection is mapped back to its index in the same
 * block before UpdateOptions runs again. The property buttons open further dialogs on the same
 * record.
 */
namespace VelvoVex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class HCS12_HEC_4000_TargetFunctionPropertiesForm : Form
    {
        /// <summary>
        /// Working option index; it starts from the record's m_nOption, and -1 leaves the drop-down
        /// without a preselection.
        /// </summary>
        public int m_nCurrentOption;
        private GroupBox groupBoxOptions;
        private CheckBox checkBoxSerialPort422;
        private CheckBox checkBoxSerialPort485;
        private CheckBox checkBoxAnalogIO20mA;
        private CheckBox checkBoxAnalogIO5V;
        private CheckBox checkBoxSerialPort232;
        private Button buttonPwmProperties;
        private Button buttonPlcProperties;
        private CheckBox checkBoxAnalog12BitAd;
        private CheckBox checkBoxAnalog10BitAd;
        private Button buttonSerialPrintProperties;
        private Button buttonOptiCANProperties;
        private Button buttonJ1939Properties;
        private CheckBox checkBoxAnalog15BitAd;
        protected unsafe CHCS12_HEC_4000_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Button buttonCancel;
        private Button buttonOK;
        private ComboBox comboBoxDCPN;
        private Label label1;
        private Container components;

        public unsafe HCS12_HEC_4000_TargetFunctionPropertiesForm(CHCS12_HEC_4000_TargetFunctionInfo* pTargetFunctionInfo)
        {
            this.InitializeComponent();
            this.m_pTargetFunctionInfo = pTargetFunctionInfo;
            this.m_nCurrentOption = pTargetFunctionInfo->m_nOption;
            for (int num = 0; num < this.m_pTargetFunctionInfo->m_nNumPossibleOptions; num++)
            {
                // Each name starts 16 elements after the previous one. For example, option 2
                // begins at m_newDcpnString + 32, and new string reads up to the first null
                // terminator.
                this.comboBoxDCPN.Items.Add(new string(this.m_pTargetFunctionInfo->m_newDcpnString + num * 0x10));
            }
            int num5 = this.m_nCurrentOption;
            // Setting Text on a DropDownList combo selects the matching item, which also raises
            // SelectedIndexChanged.
            if (num5 != -1)
            {
                this.comboBoxDCPN.Text = new string(this.m_pTargetFunctionInfo->m_newDcpnString + num5 * 0x10);
            }
            this.UpdateOptions();
        }

        private void DisposeComponents()
        {
            IDisposable disposable = this.components;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.comboBoxDCPN = new ComboBox();
            this.label1 = new Label();
            this.groupBoxOptions = new GroupBox();
            this.checkBoxAnalog15BitAd = new CheckBox();
            this.checkBoxAnalog12BitAd = new CheckBox();
            this.checkBoxAnalog10BitAd = new CheckBox();
            this.checkBoxSerialPort422 = new CheckBox();
            this.checkBoxSerialPort485 = new CheckBox();
            this.checkBoxAnalogIO20mA = new CheckBox();
            this.checkBoxAnalogIO5V = new CheckBox();
            this.checkBoxSerialPort232 = new CheckBox();
            this.buttonPwmProperties = new Button();
            this.buttonPlcProperties = new Button();
            this.buttonSerialPrintProperties = new Button();
            this.buttonOptiCANProperties = new Button();
            this.buttonJ1939Properties = new Button();
            this.groupBoxOptions.SuspendLayout();
            base.SuspendLayout();
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(280, 220);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x4b, 0x17);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(0x88, 220);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x4b, 0x17);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.comboBoxDCPN.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDCPN.Location = new Point(0x40, 12);
            this.comboBoxDCPN.Name = "comboBoxDCPN";
            this.comboBoxDCPN.Size = new Size(0xd4, 0x15);
            this.comboBoxDCPN.TabIndex = 10;
            this.comboBoxDCPN.SelectedIndexChanged += new EventHandler(this.comboBoxDCPN_SelectedIndexChanged);
            this.label1.Location = new Point(0x18, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "DCPN:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this.groupBoxOptions.Controls.Add(this.checkBoxAnalog15BitAd);
            this.groupBoxOptions.Controls.Add(this.checkBoxAnalog12BitAd);
            this.groupBoxOptions.Controls.Add(this.checkBoxAnalog10BitAd);
            this.groupBoxOptions.Controls.Add(this.checkBoxSerialPort422);
            this.groupBoxOptions.Controls.Add(this.checkBoxSerialPort485);
            this.groupBoxOptions.Controls.Add(this.checkBoxAnalogIO20mA);
            this.groupBoxOptions.Controls.Add(this.checkBoxAnalogIO5V);
            this.groupBoxOptions.Controls.Add(this.checkBoxSerialPort232);
            this.groupBoxOptions.Location = new Point(12, 0x27);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new Size(0x14d, 0xad);
            this.groupBoxOptions.TabIndex = 13;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "HEC-4000 Options";
            this.checkBoxAnalog15BitAd.AutoCheck = false;
            this.checkBoxAnalog15BitAd.Location = new Point(0x9c, 0x8b);
            this.checkBoxAnalog15BitAd.Name = "checkBoxAnalog15BitAd";
            this.checkBoxAnalog15BitAd.Size = new Size(0xa1, 0x18);
            this.checkBoxAnalog15BitAd.TabIndex = 13;
            this.checkBoxAnalog15BitAd.Text = "15bit Analog Inputs";
            this.checkBoxAnalog12BitAd.AutoCheck = false;
            this.checkBoxAnalog12BitAd.Location = new Point(0x9c, 0x6d);
            this.checkBoxAnalog12BitAd.Name = "checkBoxAnalog12BitAd";
            this.checkBoxAnalog12BitAd.Size = new Size(0xa1, 0x18);
            this.checkBoxAnalog12BitAd.TabIndex = 12;
            this.checkBoxAnalog12BitAd.Text = "12bit Analog Inputs";
            this.checkBoxAnalog10BitAd.AutoCheck = false;
            this.checkBoxAnalog10BitAd.Location = new Point(0x9c, 0x4f);
            this.checkBoxAnalog10BitAd.Name = "checkBoxAnalog10BitAd";
            this.checkBoxAnalog10BitAd.Size = new Size(0xa1, 0x18);
            this.checkBoxAnalog10BitAd.TabIndex = 11;
            this.checkBoxAnalog10BitAd.Text = "10bit Analog Inputs";
            this.checkBoxSerialPort422.AutoCheck = false;
            this.checkBoxSerialPort422.Location = new Point(6, 0x4f);
            this.checkBoxSerialPort422.Name = "checkBoxSerialPort422";
            this.checkBoxSerialPort422.Size = new Size(0x80, 0x18);
            this.checkBoxSerialPort422.TabIndex = 7;
            this.checkBoxSerialPort422.Text = "Serial Port (RS422)";
            this.checkBoxSerialPort485.AutoCheck = false;
            this.checkBoxSerialPort485.Location = new Point(6, 0x31);
            this.checkBoxSerialPort485.Name = "checkBoxSerialPort485";
            this.checkBoxSerialPort485.Size = new Size(0x80, 0x18);
            this.checkBoxSerialPort485.TabIndex = 6;
            this.checkBoxSerialPort485.Text = "Serial Port (RS485)";
            this.checkBoxAnalogIO20mA.AutoCheck = false;
            this.checkBoxAnalogIO20mA.Location = new Point(0x9c, 0x31);
            this.checkBoxAnalogIO20mA.Name = "checkBoxAnalogIO20mA";
            this.checkBoxAnalogIO20mA.Size = new Size(0xab, 0x18);
            this.checkBoxAnalogIO20mA.TabIndex = 9;
            this.checkBoxAnalogIO20mA.Text = "Analog Inputs ( 0-20mA )";
            this.checkBoxAnalogIO5V.AutoCheck = false;
            this.checkBoxAnalogIO5V.Location = new Point(0x9c, 0x13);
            this.checkBoxAnalogIO5V.Name = "checkBoxAnalogIO5V";
            this.checkBoxAnalogIO5V.Size = new Size(0xa1, 0x18);
            this.checkBoxAnalogIO5V.TabIndex = 8;
            this.checkBoxAnalogIO5V.Text = "Analog Inputs ( 0-5V )";
            this.checkBoxSerialPort232.AutoCheck = false;
            this.checkBoxSerialPort232.Location = new Point(6, 0x13);
            this.checkBoxSerialPort232.Name = "checkBoxSerialPort232";
            this.checkBoxSerialPort232.Size = new Size(0x80, 0x18);
            this.checkBoxSerialPort232.TabIndex = 5;
            this.checkBoxSerialPort232.Text = "Serial Port (RS232)";
            this.buttonPwmProperties.Location = new Point(0x157, 0x2a);
            this.buttonPwmProperties.Name = "buttonPwmProperties";
            this.buttonPwmProperties.Size = new Size(0x80, 0x17);
            this.buttonPwmProperties.TabIndex = 14;
            this.buttonPwmProperties.Text = "PWM Properties";
            this.buttonPwmProperties.UseVisualStyleBackColor = true;
            this.buttonPwmProperties.Click += new EventHandler(this.buttonPwmProperties_Click);
            this.buttonPlcProperties.Enabled = false;
            this.buttonPlcProperties.Location = new Point(0x179, 220);
            this.buttonPlcProperties.Name = "buttonPlcProperties";
            this.buttonPlcProperties.Size = new Size(0x66, 0x17);
            this.buttonPlcProperties.TabIndex = 15;
            this.buttonPlcProperties.Text = "PLC Properties";
            this.buttonPlcProperties.UseVisualStyleBackColor = true;
            this.buttonPlcProperties.Visible = false;
            this.buttonPlcProperties.Click += new EventHandler(this.buttonPlcProperties_Click);
            this.buttonSerialPrintProperties.Location = new Point(0x157, 0x81);
            this.buttonSerialPrintProperties.Name = "buttonSerialPrintProperties";
            this.buttonSerialPrintProperties.Size = new Size(0x80, 0x17);
            this.buttonSerialPrintProperties.TabIndex = 0x12;
            this.buttonSerialPrintProperties.Text = "Serial Print Properties";
            this.buttonSerialPrintProperties.UseVisualStyleBackColor = true;
            this.buttonSerialPrintProperties.Click += new EventHandler(this.buttonSerialPrintProperties_Click);
            this.buttonOptiCANProperties.Location = new Point(0x157, 100);
            this.buttonOptiCANProperties.Name = "buttonOptiCANProperties";
            this.buttonOptiCANProperties.Size = new Size(0x80, 0x17);
            this.buttonOptiCANProperties.TabIndex = 0x11;
            this.buttonOptiCANProperties.Text = "OptiCAN Properties";
            this.buttonOptiCANProperties.Click += new EventHandler(this.buttonOptiCANProperties_Click);
            this.buttonJ1939Properties.Location = new Point(0x157, 0x47);
            this.buttonJ1939Properties.Name = "buttonJ1939Properties";
            this.buttonJ1939Properties.Size = new Size(0x80, 0x17);
            this.buttonJ1939Properties.TabIndex = 0x10;
            this.buttonJ1939Properties.Text = "J1939 Properties";
            this.buttonJ1939Properties.Click += new EventHandler(this.buttonJ1939Properties_Click);
            base.AcceptButton = this.buttonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(0x1eb, 0xff);
            base.Controls.Add(this.buttonSerialPrintProperties);
            base.Controls.Add(this.buttonOptiCANProperties);
            base.Controls.Add(this.buttonJ1939Properties);
            base.Controls.Add(this.buttonPlcProperties);
            base.Controls.Add(this.buttonPwmProperties);
            base.Controls.Add(this.groupBoxOptions);
            base.Controls.Add(this.comboBoxDCPN);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Name = "HCS12_HEC_4000_TargetFunctionPropertiesForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "HEC-4000 Properties";
            this.groupBoxOptions.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private unsafe void comboBoxDCPN_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int num = 0; num < this.m_pTargetFunctionInfo->m_nNumPossibleOptions; num++)
            {
                // The compare is case-sensitive. With duplicate names the first index wins. With
                // no match, m_nCurrentOption and the options stay as they were.
                if (string.Compare(this.comboBoxDCPN.Text, new string(this.m_pTargetFunctionInfo->m_newDcpnString + num * 0x10)) == 0)
                {
                    this.m_nCurrentOption = num;
                    this.UpdateOptions();
                    return;
                }
            }
        }

        private unsafe void buttonPlcProperties_Click(object sender, EventArgs e)
        {
            CHCS12_HEC_4000_TargetFunctionInfo* pInfo = this.m_pTargetFunctionInfo;
            // The same record is reinterpreted as the PLC record type, and the int stored 8 bytes
            // into it is passed alongside.
            new PlcOnChipTargetFunctionPropertiesForm((CHCS12_PlcOnChip_TargetFunctionInfo*) pInfo, *(int*) ((byte*) pInfo + 8)).ShowDialog();
        }

        private unsafe void buttonJ1939Properties_Click(object sender, EventArgs e)
        {
            new HCS12_TargetJ1939PropertiesForm((CTargetFunctionInfo*) this.m_pTargetFunctionInfo).ShowDialog();
        }

        private unsafe void buttonOptiCANProperties_Click(object sender, EventArgs e)
        {
            new HCS12_TargetOptiCANPropertiesForm((CTargetFunctionInfo*) this.m_pTargetFunctionInfo).ShowDialog();
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                    return;
                }
                finally
                {
                    // The finally block makes sure base disposal runs even if disposing the
                    // components throws.
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}

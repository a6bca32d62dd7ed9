/*
 * Edits a native target-function record through m_pTargetFunctionInfo in a modal dialog. On load,
 * the combo box shows the name of entry m_nCurrentOption. Picking a name scans the record's
 * entries to find its index and calls UpdateOptions. OK keeps the dialog open until a DCPN is
 * selected, and it writes the serial-print check box into the record. The three property buttons
 * open child dialogs on the same record pointer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telvotec.LDDLL;
using LDVerify.Target;

namespace VelvoVex
{
    internal partial class HCS12_BabyBear_TargetFunctionPropertiesForm : Form
    {
        /// <summary>
        /// Index of the selected entry, or -1 for none; Load skips filling the combo box on -1, and
        /// the combo handler overwrites this with the matched index.
        /// </summary>
        public int m_nCurrentOption;

        protected unsafe CHCS12_BabyBear2004TargetFunctionInfo* m_pTargetFunctionInfo;
        private Container components;
        private ComboBox comboBoxDCPN;
        private Button buttonCancel;
        /// <summary>
        /// The five group-box check boxes have AutoCheck off, so user clicks never toggle them and
        /// only code changes their state.
        /// </summary>
        private CheckBox checkBoxCAN, checkBoxOneCntrInput, checkBoxRTC,
            checkBoxHDIOConn, checkBoxIO20Conn, checkBoxEnableSerialPrint;
        private GroupBox groupBox1;
        private Label label1;
        private Button buttonOK, buttonSerialPrintProperties,  
            buttonJ1939Properties, buttonOptiCANProperties;

        public HCS12_BabyBear_TargetFunctionPropertiesForm()
        {
            // If InitializeComponent throws, the finally block disposes the base form so controls
            // already created are released before the exception propagates.
            bool initialized = false;
            try
            {
                InitializeComponent();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            comboBoxDCPN = new ComboBox();
            groupBox1 = new GroupBox();
            checkBoxOneCntrInput = new CheckBox();
            checkBoxCAN = new CheckBox();
            checkBoxRTC = new CheckBox();
            checkBoxHDIOConn = new CheckBox();
            checkBoxIO20Conn = new CheckBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            buttonSerialPrintProperties = new Button();
            checkBoxEnableSerialPrint = new CheckBox();
            buttonJ1939Properties = new Button();
            buttonOptiCANProperties = new Button();
            groupBox1.SuspendLayout();
            SuspendLayout();
            label1.Location = new Point(28, 16);
            label1.Name = "label1";
            label1.Size = new Size(68, 20);
            label1.TabIndex = 0;
            label1.Text = "DCPN:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            comboBoxDCPN.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDCPN.Location = new Point(100, 12);
            comboBoxDCPN.Name = "comboBoxDCPN";
            comboBoxDCPN.Size = new Size(212, 21);
            comboBoxDCPN.TabIndex = 1;
            comboBoxDCPN.SelectedValueChanged += comboBoxDCPN_SelectedValueChanged;
            groupBox1.Controls.Add(checkBoxOneCntrInput);
            groupBox1.Controls.Add(checkBoxCAN);
            groupBox1.Controls.Add(checkBoxRTC);
            groupBox1.Controls.Add(checkBoxHDIOConn);
            groupBox1.Controls.Add(checkBoxIO20Conn);
            groupBox1.Location = new Point(8, 44);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(344, 108);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Enhanced Baby Bear Options";
            checkBoxOneCntrInput.AutoCheck = false;
            checkBoxOneCntrInput.Location = new Point(212, 24);
            checkBoxOneCntrInput.Name = "checkBoxOneCntrInput";
            checkBoxOneCntrInput.Size = new Size(120, 24);
            checkBoxOneCntrInput.TabIndex = 4;
            checkBoxOneCntrInput.TabStop = false;
            checkBoxOneCntrInput.Text = "One Counter Input";
            checkBoxCAN.AutoCheck = false;
            checkBoxCAN.Location = new Point(212, 48);
            checkBoxCAN.Name = "checkBoxCAN";
            checkBoxCAN.Size = new Size(120, 24);
            checkBoxCAN.TabIndex = 3;
            checkBoxCAN.TabStop = false;
            checkBoxCAN.Text = "CAN Interface";
            checkBoxRTC.AutoCheck = false;
            checkBoxRTC.Location = new Point(12, 72);
            checkBoxRTC.Name = "checkBoxRTC";
            checkBoxRTC.Size = new Size(120, 24);
            checkBoxRTC.TabIndex = 2;
            checkBoxRTC.TabStop = false;
            checkBoxRTC.Text = "Real Time Clock";
            checkBoxHDIOConn.AutoCheck = false;
            checkBoxHDIOConn.Location = new Point(12, 48);
            checkBoxHDIOConn.Name = "checkBoxHDIOConn";
            checkBoxHDIOConn.Size = new Size(120, 24);
            checkBoxHDIOConn.TabIndex = 1;
            checkBoxHDIOConn.TabStop = false;
            checkBoxHDIOConn.Text = "HDIO Connector";
            checkBoxIO20Conn.AutoCheck = false;
            checkBoxIO20Conn.Location = new Point(12, 24);
            checkBoxIO20Conn.Name = "checkBoxIO20Conn";
            checkBoxIO20Conn.Size = new Size(120, 24);
            checkBoxIO20Conn.TabIndex = 0;
            checkBoxIO20Conn.TabStop = false;
            checkBoxIO20Conn.Text = "I/O 20 Connector";
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(69, 268);
            buttonOK.Name = "buttonOK";
            buttonOK.TabIndex = 3;
            buttonOK.Text = "OK";
            buttonOK.Click += buttonOK_Click;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(213, 268);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            buttonSerialPrintProperties.Location = new Point(220, 164);
            buttonSerialPrintProperties.Name = "buttonSerialPrintProperties";
            buttonSerialPrintProperties.Size = new Size(128, 23);
            buttonSerialPrintProperties.TabIndex = 5;
            buttonSerialPrintProperties.Text = "Serial Print Properties";
            buttonSerialPrintProperties.Visible = false;
            buttonSerialPrintProperties.Click += buttonSerialPrintProperties_Click;
            checkBoxEnableSerialPrint.Location = new Point(12, 164);
            checkBoxEnableSerialPrint.Name = "checkBoxEnableSerialPrint";
            checkBoxEnableSerialPrint.Size = new Size(128, 24);
            checkBoxEnableSerialPrint.TabIndex = 6;
            checkBoxEnableSerialPrint.Text = "Enable Serial Print";
            checkBoxEnableSerialPrint.Visible = false;
            checkBoxEnableSerialPrint.CheckedChanged += checkBoxEnableSerialPrint_CheckedChanged;
            buttonJ1939Properties.Location = new Point(220, 196);
            buttonJ1939Properties.Name = "buttonJ1939Properties";
            buttonJ1939Properties.Size = new Size(128, 23);
            buttonJ1939Properties.TabIndex = 7;
            buttonJ1939Properties.Text = "J1939 Properties";
            buttonJ1939Properties.Visible = false;
            buttonJ1939Properties.Click += buttonJ1939Properties_Click;
            buttonOptiCANProperties.Location = new Point(220, 228);
            buttonOptiCANProperties.Name = "buttonOptiCANProperties";
            buttonOptiCANProperties.Size = new Size(128, 23);
            buttonOptiCANProperties.TabIndex = 8;
            buttonOptiCANProperties.Text = "OptiCAN Properties";
            buttonOptiCANProperties.Visible = false;
            buttonOptiCANProperties.Click += buttonOptiCANProperties_Click;
            AcceptButton = buttonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = buttonCancel;
            ClientSize = new Size(356, 298);
            Controls.Add(buttonOptiCANProperties);
            Controls.Add(buttonJ1939Properties);
            Controls.Add(checkBoxEnableSerialPrint);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBox1);
            Controls.Add(comboBoxDCPN);
            Controls.Add(label1);
            Controls.Add(buttonSerialPrintProperties);
            Name = "HCS12_BabyBear_TargetFunctionPropertiesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Enhanced Baby Bear Properties";
            Load += HCS12_BabyBear_TargetFunctionPropertiesForm_Load;
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private unsafe void comboBoxDCPN_SelectedValueChanged(object sender, EventArgs e)
        {
            int i = 0;
            int index = 0;
            // Entries lie 24 bytes apart from the address stored at offset 64, with the count at
            // offset 72, and each name is read 4 bytes into its entry, so entry 2's name is at
            // base+52; the first equal name wins, and no match leaves m_nCurrentOption unchanged.
            while (i < *(int*)((IntPtr)m_pTargetFunctionInfo + 72))
            {
                if (string.Compare(comboBoxDCPN.Text, new string(Module1.evo(index + *(int*)((IntPtr)m_pTargetFunctionInfo + 64) + 4))) == 0)
                {
                    m_nCurrentOption = i;
                    UpdateOptions();
                    break;
                }
                i++;
                index += 24;
            }
        }

        private unsafe void HCS12_BabyBear_TargetFunctionPropertiesForm_Load(object sender, EventArgs e)
        {
            int nCurrentOption = m_nCurrentOption;
            if (nCurrentOption != -1)
            {
                // Uses the same layout as the combo handler, so option 3 reads its name at 3*24+4
                // = 76 bytes past the table address.
                comboBoxDCPN.Text = new string(
                    Module1.evo((nCurrentOption * 24) + *(int*)((IntPtr)m_pTargetFunctionInfo + 64) + 4));
            }
        }

        private unsafe void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxDCPN.SelectedIndex == -1)
            {
                // Setting None cancels the close that the OK button's DialogResult would cause, so
                // the dialog stays open; the serial-print flag below is still written either way.
                DialogResult = DialogResult.None;
                MessageBox.Show("Please select DCPN");
            }
            *(bool*)((IntPtr)m_pTargetFunctionInfo + 76) = checkBoxEnableSerialPrint.Checked;
        }

        private void checkBoxEnableSerialPrint_CheckedChanged(object sender, EventArgs e)
        {
            buttonSerialPrintProperties.Visible = checkBoxEnableSerialPrint.Checked;
        }

        private unsafe void buttonSerialPrintProperties_Click(object sender, EventArgs e)
        {
            new HCS12_TargetSerialPropertiesForm(
                (CTargetFunctionInfo*) m_pTargetFunctionInfo).ShowDialog();
        }

        private unsafe void buttonJ1939Properties_Click(object sender, EventArgs e)
        {
            new HCS12_TargetJ1939PropertiesForm(
                (CTargetFunctionInfo*) m_pTargetFunctionInfo).ShowDialog();
        }

        private unsafe void buttonOptiCANProperties_Click(object sender, EventArgs e)
        {
            new HCS12_TargetOptiCANPropertiesForm(
                (CTargetFunctionInfo*) m_pTargetFunctionInfo).ShowDialog();
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally block makes sure base disposal runs even if disposing the component
                // container throws.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}

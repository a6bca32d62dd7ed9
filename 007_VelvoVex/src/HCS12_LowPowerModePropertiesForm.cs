/*
 * Shows a modal dialog for low-power-mode settings. It reads from a native target-function info
 * struct through raw byte offsets: a family value picks which wakeup pins are offered, and stored
 * fields preset the selected pin and the retentive-save checkbox. The constructor only reads the
 * struct; the OK button's Click handler runs when the dialog is accepted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATL;

namespace VelvoVex
{
    public partial class HCS12_LowPowerModePropertiesForm : Form
    {
        private Label label1;
        private ComboBox comboBoxWakeUpPin;
        private Button buttonOK;
        private Button buttonCancel;
        private CheckBox checkBoxSaveRetentive;
        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Container components;

        public unsafe HCS12_LowPowerModePropertiesForm(CHCS12_PlcOnChip_TargetFunctionInfo* pTargetFunctionInfo)
        {
            bool initializationCompleted = false;
            try
            {
                m_pTargetFunctionInfo = pTargetFunctionInfo;
                InitializeComponent();
                // Reads the unsigned 32-bit value at byte offset 16 of the native struct;
                // InitializeComponent has already run, so the combo box exists before items are
                // added.
                uint deviceFamily = *(uint*)((byte*)pTargetFunctionInfo + 16);
                // Any value other than 12295 offers GPI15 and GPI16 ahead of GPI33, giving three
                // choices; 12295 leaves GPI33 as the only one.
                if (deviceFamily != 12295u)
                {
                    comboBoxWakeUpPin.Items.Add("GPI15");
                    comboBoxWakeUpPin.Items.Add("GPI16");
                }
                comboBoxWakeUpPin.Items.Add("GPI33");
                // The list is DropDownList-style, so setting Text picks the item whose text
                // matches the string converted from the struct field at offset 8652.
                comboBoxWakeUpPin.Text = new string(Module1.evo((NativeString*)((byte*)m_pTargetFunctionInfo + 8652)));
                // Any nonzero byte at offset 8656 checks the box; zero clears it.
                checkBoxSaveRetentive.Checked = *((byte*)m_pTargetFunctionInfo + 8656) != 0;
                initializationCompleted = true;
            }
            finally
            {
                // When any step above throws, the partly built form is disposed before the
                // exception propagates.
                if (!initializationCompleted)
                {
                    base.Dispose(disposing: true);
                }
            }
        }

        private void Dispose_()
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
            comboBoxWakeUpPin = new ComboBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            checkBoxSaveRetentive = new CheckBox();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(22, 15);
            label1.Name = "label1";
            label1.Size = new Size(122, 13);
            label1.TabIndex = 0;
            label1.Text = "Low Power Wakeup Pin";
            comboBoxWakeUpPin.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxWakeUpPin.FormattingEnabled = true;
            comboBoxWakeUpPin.Location = new Point(150, 12);
            comboBoxWakeUpPin.Name = "comboBoxWakeUpPin";
            comboBoxWakeUpPin.Size = new Size(84, 21);
            comboBoxWakeUpPin.TabIndex = 1;
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(76, 89);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(217, 89);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            checkBoxSaveRetentive.AutoSize = true;
            checkBoxSaveRetentive.Location = new Point(150, 49);
            checkBoxSaveRetentive.Name = "checkBoxSaveRetentive";
            checkBoxSaveRetentive.Size = new Size(193, 17);
            checkBoxSaveRetentive.TabIndex = 4;
            checkBoxSaveRetentive.Text = "Save Retentive Variables On Sleep";
            checkBoxSaveRetentive.UseVisualStyleBackColor = true;
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(368, 124);
            Controls.Add(checkBoxSaveRetentive);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(comboBoxWakeUpPin);
            Controls.Add(label1);
            Name = "HCS12_LowPowerModePropertiesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Low Power Mode Properties";
            ResumeLayout(performLayout: false);
            PerformLayout();
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_();
                }
                finally
                {
                    // In the finally block, so the base form is disposed even if disposing the
                    // container throws.
                    base.Dispose(disposing: true);
                }
            }
            else
            {
                base.Dispose(disposing: false);
            }
        }
    }
}

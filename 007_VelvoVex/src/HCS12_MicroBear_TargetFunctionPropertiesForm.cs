/*
 * Builds the layout of a dialog with a DCPN drop-down list, an Options group box and OK/Cancel
 * buttons. It wires the form's Load event and the list's SelectedIndexChanged event, and it keeps
 * a pointer to a native target-function info struct. Dispose releases the component container
 * first, then the base form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATL;

namespace VelvoVex
{
    public partial class HCS12_MicroBear_TargetFunctionPropertiesForm : Form
    {
        public int m_nCurrentOption;
        private GroupBox groupBox1;
        private Label label1;
        private ComboBox comboBoxDcpn;
        private Button buttonCancel;
        private Button buttonOK;
        protected unsafe CHCS12_MicroBear_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Container components;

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
            groupBox1 = new GroupBox();
            label1 = new Label();
            comboBoxDcpn = new ComboBox();
            buttonCancel = new Button();
            buttonOK = new Button();
            SuspendLayout();
            groupBox1.Location = new Point(6, 43);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(280, 136);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            groupBox1.Text = "Options";
            label1.Location = new Point(6, 11);
            label1.Name = "label1";
            label1.Size = new Size(40, 23);
            label1.TabIndex = 9;
            label1.Text = "DCPN:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            comboBoxDcpn.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDcpn.Location = new Point(54, 11);
            comboBoxDcpn.Name = "comboBoxDcpn";
            comboBoxDcpn.Size = new Size(144, 21);
            comboBoxDcpn.TabIndex = 8;
            comboBoxDcpn.SelectedIndexChanged += new EventHandler(comboBoxDcpn_SelectedIndexChanged);
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(166, 195);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(46, 195);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 6;
            buttonOK.Text = "OK";
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(292, 229);
            Controls.Add(groupBox1);
            Controls.Add(label1);
            Controls.Add(comboBoxDcpn);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Name = "HCS12_MicroBear_TargetFunctionPropertiesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Micro Bear PLC Properties";
            Load += new EventHandler(HCS12_MicroBear_TargetFunctionPropertiesForm_Load);
            ResumeLayout(performLayout: false);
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
                    // Runs in finally, so the base form is released even when the container's
                    // Dispose throws.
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

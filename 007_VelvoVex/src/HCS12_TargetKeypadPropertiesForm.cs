/*
 * Builds a dialog titled Keypad Properties: a Name/Description list view inside a Keypad Port
 * group box, above OK and Cancel buttons that close it with the matching dialog result and respond
 * to Enter and Escape.
 */
namespace VelvoVex {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal partial class HCS12_TargetKeypadPropertiesForm : Form {
        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;

        private GroupBox groupBox1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView listViewKeypadPort;
        private Button buttonCancel;
        private Button buttonOK;

        private Container components;

        private void DisposeComponents() {
            Container container = components;

            if (!(container == null))
                {
                container.Dispose();
                }
        }

        private void InitializeComponent() {
            groupBox1 = new GroupBox();
            listViewKeypadPort = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            buttonCancel = new Button();
            buttonOK = new Button();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(listViewKeypadPort);
            groupBox1.Location = new Point(8, 8);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(368, 120);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Keypad Port";
            listViewKeypadPort.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            listViewKeypadPort.Location = new Point(3, 16);
            listViewKeypadPort.Name = "listViewKeypadPort";
            listViewKeypadPort.Size = new Size(357, 97);
            listViewKeypadPort.TabIndex = 0;
            listViewKeypadPort.View = View.Details;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Name";
            columnHeader1.Width = 70;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Description";
            columnHeader2.Width = 282;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(231, 144);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(79, 144);
            buttonOK.Name = "buttonOK";
            buttonOK.TabIndex = 4;
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // HCS12_TargetKeypadPropertiesForm
            // 
            AcceptButton = buttonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 173);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBox1);
            Name = "HCS12_TargetKeypadPropertiesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Keypad Properties";
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);

        }
        /// <summary>
        /// Releases the designer container only on explicit disposal, and the finally block still
        /// disposes the base Form if that step throws.
        /// </summary>
        override protected void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing) {
            try {
                if (Disposing)
                    DisposeComponents();
                }
            finally {
                base.Dispose(Disposing);
                }
        }

    }
}

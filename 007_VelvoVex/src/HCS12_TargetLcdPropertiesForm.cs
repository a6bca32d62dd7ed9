/*
 * Shows and edits the LCD settings of a target device. The constructor loads the stored Lcd
 * properties into a controller combo box and into row and column text boxes. The Leave handlers
 * mark out-of-range entries through error providers, and OK and Cancel close the dialog with the
 * matching result. The port list is shown disabled, so the user cannot interact with it.
 */
namespace VelvoVex {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Telvotec.LDDLL;

    internal partial class HCS12_TargetLcdPropertiesForm : Form {
        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;
        protected unsafe CPLCHIP_PXX_TargetFunctionInfo* m_pxxTargetFunctionInfo;

        protected DeviceSetting deviceProperties;

        private ErrorProvider errorRows;
        private ErrorProvider errorColumns;
        private ErrorProvider errorController;
        private ErrorProvider errorPort;
        private GroupBox groupBoxLcdPort;
        private ListView listViewLcdPort;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox2;
        private Label label1;
        private ComboBox comboBoxLcdController;
        private Label label2;
        private Label label3;
        private TextBox textBoxColumns;
        private TextBox textBoxRows;

        private Container components;

        /// <summary>
        /// Keeps the PXX pointer and clears the HCS12 one; deviceProperties may be null, in which
        /// case the controller falls back to its default and the text boxes stay empty.
        /// </summary>
        public unsafe HCS12_TargetLcdPropertiesForm(CPLCHIP_PXX_TargetFunctionInfo* pTargetFunctionInfo) {
            bool flag0 = false;
            try {
                m_pTargetFunctionInfo = null;
                m_pxxTargetFunctionInfo = pTargetFunctionInfo;
                deviceProperties = Module1.cve(pTargetFunctionInfo->m_Device).GetProperties("Lcd");
                InitializeComponent();
                errorRows = new ErrorProvider(this);
                errorColumns = new ErrorProvider(this);
                errorController = new ErrorProvider(this);
                groupBoxLcdPort.Enabled = false;
                comboBoxLcdController.Items.Add("HD44780");
                // With the single HD44780 entry, the stored LcdController value is selected when
                // present, and HD44780 is the default otherwise.
                if (comboBoxLcdController.Items.Count == 1)
                    if (deviceProperties == null || deviceProperties["LcdController"] == null)
                        comboBoxLcdController.Text = "HD44780";
                    else
                        comboBoxLcdController.Text = deviceProperties["LcdController"];
                else
                    comboBoxLcdController.Text = deviceProperties["LcdController"];
                if (!(deviceProperties == null)) {
                    textBoxRows.Text = deviceProperties["Rows"];
                    textBoxColumns.Text = deviceProperties["Columns"];
                }
                flag0 = true;
            }
            finally {
                // flag0 is set only after every step above succeeds, so if any of them throws, the
                // form is disposed before the exception leaves the constructor.
                if (!flag0) base.Dispose(true);
            }
        }

        private void DisposeComponents() {
            Container components = this.components;

            if (!(components == null))
                {
                components.Dispose();
                }
        }

        private void InitializeComponent() {
            groupBoxLcdPort = new GroupBox();
            listViewLcdPort = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            buttonOK = new Button();
            buttonCancel = new Button();
            groupBox2 = new GroupBox();
            textBoxColumns = new TextBox();
            textBoxRows = new TextBox();
            label3 = new Label();
            label2 = new Label();
            comboBoxLcdController = new ComboBox();
            label1 = new Label();
            groupBoxLcdPort.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxLcdPort
            // 
            groupBoxLcdPort.Controls.Add(listViewLcdPort);
            groupBoxLcdPort.Location = new Point(8, 8);
            groupBoxLcdPort.Name = "groupBoxLcdPort";
            groupBoxLcdPort.Size = new Size(368, 120);
            groupBoxLcdPort.TabIndex = 0;
            groupBoxLcdPort.TabStop = false;
            groupBoxLcdPort.Text = "Lcd Port";
            listViewLcdPort.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
            listViewLcdPort.Location = new Point(3, 16);
            listViewLcdPort.Name = "listViewLcdPort";
            listViewLcdPort.Size = new Size(357, 97);
            listViewLcdPort.TabIndex = 0;
            listViewLcdPort.UseCompatibleStateImageBehavior = false;
            listViewLcdPort.View = View.Details;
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
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(79, 264);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(231, 264);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(textBoxColumns);
            groupBox2.Controls.Add(textBoxRows);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(comboBoxLcdController);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new Point(8, 136);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(368, 120);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Lcd Properties";
            // 
            // textBoxColumns
            // 
            textBoxColumns.Location = new Point(104, 88);
            textBoxColumns.Name = "textBoxColumns";
            textBoxColumns.Size = new Size(120, 20);
            textBoxColumns.TabIndex = 5;
            textBoxColumns.Leave += new EventHandler(textBoxColumns_Leave);
            // 
            // textBoxRows
            // 
            textBoxRows.Location = new Point(104, 56);
            textBoxRows.Name = "textBoxRows";
            textBoxRows.Size = new Size(120, 20);
            textBoxRows.TabIndex = 4;
            textBoxRows.Leave += new EventHandler(textBoxRows_Leave);
            // 
            // label3
            // 
            label3.Location = new Point(8, 88);
            label3.Name = "label3";
            label3.Size = new Size(88, 16);
            label3.TabIndex = 3;
            label3.Text = "Columns (8-40):";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new Point(16, 56);
            label2.Name = "label2";
            label2.Size = new Size(80, 16);
            label2.TabIndex = 2;
            label2.Text = "Rows (1-4):";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // comboBoxLcdController
            // 
            comboBoxLcdController.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLcdController.Location = new Point(104, 24);
            comboBoxLcdController.Name = "comboBoxLcdController";
            comboBoxLcdController.Size = new Size(121, 21);
            comboBoxLcdController.TabIndex = 1;
            // 
            // label1
            // 
            label1.Location = new Point(16, 24);
            label1.Name = "label1";
            label1.Size = new Size(80, 16);
            label1.TabIndex = 0;
            label1.Text = "Controller:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // HCS12_TargetLcdPropertiesForm
            // 
            AcceptButton = buttonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 293);
            Controls.Add(groupBox2);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBoxLcdPort);
            Name = "HCS12_TargetLcdPropertiesForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Lcd Properties";
            groupBoxLcdPort.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);

        }
        /// <summary>
        /// Validates when focus leaves the box: "3" clears the error and "5" shows the range
        /// message. Empty or non-numeric text makes int.Parse throw, so its exception message is
        /// shown instead.
        /// </summary>
        private void textBoxRows_Leave(Object sender, EventArgs e) {
            try {
                var i = int.Parse(textBoxRows.Text);
                if (i >= 1 && i <= 4) errorRows.SetError(textBoxRows, "");
                else errorRows.SetError(textBoxRows, "Number of rows must be between 1 & 4");
                }
            catch (Exception ex) {
                errorRows.SetError(textBoxRows, ex.Message);
                }
        }

        /// <summary>
        /// Same check as for rows, with bounds 8 to 40 to match label3: "16" clears the error and
        /// "41" flags it.
        /// </summary>
        private void textBoxColumns_Leave(Object sender, EventArgs e) {
            try {
                var i = int.Parse(textBoxColumns.Text);
                if (i >= 8 && i <= 40) errorColumns.SetError(textBoxColumns, "");
                else errorColumns.SetError(textBoxColumns, "Number of columns must be between 8 & 40");
                }
            catch (Exception ex) {
                errorColumns.SetError(textBoxColumns, ex.Message);
                }
        }

        /// <summary>
        /// Frees the designer container only when called with Disposing true, and reaches
        /// base.Dispose through finally in every case.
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

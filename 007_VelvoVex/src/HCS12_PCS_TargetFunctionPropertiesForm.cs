/*
 * Dialog for a PCS target that lets the user pick a DCPN and work with options held in a native
 * target-function record reached through a pointer. Choosing a DCPN scans the record's test-option
 * array for an entry with the same name and makes it current. OK will not close the dialog without
 * a selection, and it writes the serial-print flag back into the record. The property buttons open
 * sub-dialogs that are handed the same record.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace VelvoVex
{
	/// <summary>
	/// TargetFunctionPropertiesForm provides all the UI functionality to allow users to select options available
	///	as determined by the specific ECM/Target configuration being used.
	/// </summary>
    internal partial class HCS12_PCS_TargetFunctionPropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index into the record's test-option array of the entry whose DCPN last matched the combo
        /// box text; left unchanged when no entry matches.
        /// </summary>
        public int m_nCurrentOption;
        /// <summary>
        /// Native record shared with the sub-dialogs; every handler dereferences it, so it must be
        /// set before the form is shown.
        /// </summary>
        protected unsafe CHCS12_PCS_TargetFunctionInfo* m_pTargetFunctionInfo;
        private ComboBox comboBoxDCPN;
        private Label label1;
        private GroupBox groupBoxPCSOptions;
        private Button buttonCancel;
        private Button buttonOK;
        private CheckBox checkBoxSerialPort485;
        private CheckBox checkBoxSerialPort422;
        private CheckBox checkBoxSerialPort232;
        private CheckBox checkBoxCanInterface;
        private CheckBox checkBoxTwoCntrInputs;
        private CheckBox checkBoxSSIPort;
        private CheckBox checkBoxAnalogIO5V;
        private CheckBox checkBoxAnalogIO20mA;
        private CheckBox checkBoxPWM;
        private Button buttonPwmProperties;
        private Button buttonSerialProperties;
        private CheckBox checkBoxEnableSerialPrint;
        private Button buttonJ1939Properties;
        private Button buttonOptiCANProperties;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBoxDCPN = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPCSOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxSerialPort422 = new System.Windows.Forms.CheckBox();
            this.checkBoxSerialPort485 = new System.Windows.Forms.CheckBox();
            this.checkBoxAnalogIO20mA = new System.Windows.Forms.CheckBox();
            this.checkBoxPWM = new System.Windows.Forms.CheckBox();
            this.checkBoxAnalogIO5V = new System.Windows.Forms.CheckBox();
            this.checkBoxTwoCntrInputs = new System.Windows.Forms.CheckBox();
            this.checkBoxSSIPort = new System.Windows.Forms.CheckBox();
            this.checkBoxCanInterface = new System.Windows.Forms.CheckBox();
            this.checkBoxSerialPort232 = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonPwmProperties = new System.Windows.Forms.Button();
            this.buttonSerialProperties = new System.Windows.Forms.Button();
            this.checkBoxEnableSerialPrint = new System.Windows.Forms.CheckBox();
            this.buttonJ1939Properties = new System.Windows.Forms.Button();
            this.buttonOptiCANProperties = new System.Windows.Forms.Button();
            this.groupBoxPCSOptions.SuspendLayout();
            this.SuspendLayout();

            // 
            // comboBoxDCPN
            // 
            this.comboBoxDCPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDCPN.Location = new System.Drawing.Point(48, 16);
            this.comboBoxDCPN.Name = "comboBoxDCPN";
            this.comboBoxDCPN.Size = new System.Drawing.Size(212, 21);
            this.comboBoxDCPN.TabIndex = 0;
            this.comboBoxDCPN.SelectedIndexChanged += new System.EventHandler(this.comboBoxDCPN_SelectedIndexChanged);

            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "DCPN:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // groupBoxPCSOptions
            // 
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxSerialPort422);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxSerialPort485);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxAnalogIO20mA);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxPWM);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxAnalogIO5V);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxTwoCntrInputs);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxSSIPort);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxCanInterface);
            this.groupBoxPCSOptions.Controls.Add(this.checkBoxSerialPort232);
            this.groupBoxPCSOptions.Location = new System.Drawing.Point(8, 48);
            this.groupBoxPCSOptions.Name = "groupBoxPCSOptions";
            this.groupBoxPCSOptions.Size = new System.Drawing.Size(288, 152);
            this.groupBoxPCSOptions.TabIndex = 2;
            this.groupBoxPCSOptions.TabStop = false;
            this.groupBoxPCSOptions.Text = "PCS Options";

            // 
            // checkBoxSerialPort422
            // 
            this.checkBoxSerialPort422.AutoCheck = false;
            this.checkBoxSerialPort422.Location = new System.Drawing.Point(16, 72);
            this.checkBoxSerialPort422.Name = "checkBoxSerialPort422";
            this.checkBoxSerialPort422.Size = new System.Drawing.Size(128, 24);
            this.checkBoxSerialPort422.TabIndex = 2;
            this.checkBoxSerialPort422.Text = "Serial Port (RS422)";

            // 
            // checkBoxSerialPort485
            // 
            this.checkBoxSerialPort485.AutoCheck = false;
            this.checkBoxSerialPort485.Location = new System.Drawing.Point(16, 48);
            this.checkBoxSerialPort485.Name = "checkBoxSerialPort485";
            this.checkBoxSerialPort485.Size = new System.Drawing.Size(128, 24);
            this.checkBoxSerialPort485.TabIndex = 1;
            this.checkBoxSerialPort485.Text = "Serial Port (RS485)";

            // 
            // checkBoxAnalogIO20mA
            // 
            this.checkBoxAnalogIO20mA.AutoCheck = false;
            this.checkBoxAnalogIO20mA.Location = new System.Drawing.Point(16, 120);
            this.checkBoxAnalogIO20mA.Name = "checkBoxAnalogIO20mA";
            this.checkBoxAnalogIO20mA.Size = new System.Drawing.Size(136, 24);
            this.checkBoxAnalogIO20mA.TabIndex = 4;
            this.checkBoxAnalogIO20mA.Text = "Analog I/O ( 0-20mA )";

            // 
            // checkBoxPWM
            // 
            this.checkBoxPWM.AutoCheck = false;
            this.checkBoxPWM.Location = new System.Drawing.Point(144, 72);
            this.checkBoxPWM.Name = "checkBoxPWM";
            this.checkBoxPWM.TabIndex = 7;
            this.checkBoxPWM.Text = "PWM Outputs";

            // 
            // checkBoxAnalogIO5V
            // 
            this.checkBoxAnalogIO5V.AutoCheck = false;
            this.checkBoxAnalogIO5V.Location = new System.Drawing.Point(16, 96);
            this.checkBoxAnalogIO5V.Name = "checkBoxAnalogIO5V";
            this.checkBoxAnalogIO5V.Size = new System.Drawing.Size(120, 24);
            this.checkBoxAnalogIO5V.TabIndex = 3;
            this.checkBoxAnalogIO5V.Text = "Analog I/O ( 0-5V )";

            // 
            // checkBoxTwoCntrInputs
            // 
            this.checkBoxTwoCntrInputs.AutoCheck = false;
            this.checkBoxTwoCntrInputs.Location = new System.Drawing.Point(144, 48);
            this.checkBoxTwoCntrInputs.Name = "checkBoxTwoCntrInputs";
            this.checkBoxTwoCntrInputs.Size = new System.Drawing.Size(128, 24);
            this.checkBoxTwoCntrInputs.TabIndex = 6;
            this.checkBoxTwoCntrInputs.TabStop = false;
            this.checkBoxTwoCntrInputs.Text = "Two Counter Inputs";

            // 
            // checkBoxSSIPort
            // 
            this.checkBoxSSIPort.AutoCheck = false;
            this.checkBoxSSIPort.Location = new System.Drawing.Point(144, 24);
            this.checkBoxSSIPort.Name = "checkBoxSSIPort";
            this.checkBoxSSIPort.TabIndex = 5;
            this.checkBoxSSIPort.Text = "SSI Port";

            // 
            // checkBoxCanInterface
            // 
            this.checkBoxCanInterface.AutoCheck = false;
            this.checkBoxCanInterface.Location = new System.Drawing.Point(144, 96);
            this.checkBoxCanInterface.Name = "checkBoxCanInterface";
            this.checkBoxCanInterface.TabIndex = 8;
            this.checkBoxCanInterface.Text = "CAN Interface";

            // 
            // checkBoxSerialPort232
            // 
            this.checkBoxSerialPort232.AutoCheck = false;
            this.checkBoxSerialPort232.Location = new System.Drawing.Point(16, 24);
            this.checkBoxSerialPort232.Name = "checkBoxSerialPort232";
            this.checkBoxSerialPort232.Size = new System.Drawing.Size(128, 24);
            this.checkBoxSerialPort232.TabIndex = 0;
            this.checkBoxSerialPort232.Text = "Serial Port (RS232)";

            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(239, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";

            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(95, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            // 
            // buttonPwmProperties
            // 
            this.buttonPwmProperties.Location = new System.Drawing.Point(304, 88);
            this.buttonPwmProperties.Name = "buttonPwmProperties";
            this.buttonPwmProperties.Size = new System.Drawing.Size(112, 23);
            this.buttonPwmProperties.TabIndex = 4;
            this.buttonPwmProperties.Text = "PWM Properties";
            this.buttonPwmProperties.Visible = false;
            this.buttonPwmProperties.Click += new System.EventHandler(this.buttonPwmProperties_Click);

            // 
            // buttonSerialProperties
            // 
            this.buttonSerialProperties.Location = new System.Drawing.Point(304, 56);
            this.buttonSerialProperties.Name = "buttonSerialProperties";
            this.buttonSerialProperties.Size = new System.Drawing.Size(112, 23);
            this.buttonSerialProperties.TabIndex = 3;
            this.buttonSerialProperties.Text = "Serial Properties";
            this.buttonSerialProperties.Visible = false;
            this.buttonSerialProperties.Click += new System.EventHandler(this.buttonSerialProperties_Click);

            // 
            // checkBoxEnableSerialPrint
            // 
            this.checkBoxEnableSerialPrint.Location = new System.Drawing.Point(280, 16);
            this.checkBoxEnableSerialPrint.Name = "checkBoxEnableSerialPrint";
            this.checkBoxEnableSerialPrint.Size = new System.Drawing.Size(120, 24);
            this.checkBoxEnableSerialPrint.TabIndex = 1;
            this.checkBoxEnableSerialPrint.Text = "Enable Serial Print";
            this.checkBoxEnableSerialPrint.CheckedChanged += new System.EventHandler(this.checkBoxEnableSerialPrint_CheckedChanged);

            // 
            // buttonJ1939Properties
            // 
            this.buttonJ1939Properties.Location = new System.Drawing.Point(304, 120);
            this.buttonJ1939Properties.Name = "buttonJ1939Properties";
            this.buttonJ1939Properties.Size = new System.Drawing.Size(112, 23);
            this.buttonJ1939Properties.TabIndex = 5;
            this.buttonJ1939Properties.Text = "J1939 Properties";
            this.buttonJ1939Properties.Visible = false;
            this.buttonJ1939Properties.Click += new System.EventHandler(this.buttonJ1939Properties_Click);

            // 
            // buttonOptiCANProperties
            // 
            this.buttonOptiCANProperties.Location = new System.Drawing.Point(304, 152);
            this.buttonOptiCANProperties.Name = "buttonOptiCANProperties";
            this.buttonOptiCANProperties.Size = new System.Drawing.Size(112, 23);
            this.buttonOptiCANProperties.TabIndex = 8;
            this.buttonOptiCANProperties.Text = "OptiCAN Properties";
            this.buttonOptiCANProperties.Visible = false;
            this.buttonOptiCANProperties.Click += new System.EventHandler(this.buttonOptiCANProperties_Click);

            // 
            // HCS12_PCS_TargetFunctionPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 245);
            this.Controls.Add(this.buttonOptiCANProperties);
            this.Controls.Add(this.buttonJ1939Properties);
            this.Controls.Add(this.checkBoxEnableSerialPrint);
            this.Controls.Add(this.buttonSerialProperties);
            this.Controls.Add(this.buttonPwmProperties);
            this.Controls.Add(this.groupBoxPCSOptions);
            this.Controls.Add(this.comboBoxDCPN);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "HCS12_PCS_TargetFunctionPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PCS Target Properties";
            this.groupBoxPCSOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        void comboBoxDCPN_SelectedIndexChanged(object sender, System.EventArgs e)
        {                               
    	    unsafe
    	    {
	            // The entries are reached by raw address, where j is the byte offset added to
	            // pTestOptions for entry i and grows by one entry size per pass.
	            for (int i = 0, j = 0; i < m_pTargetFunctionInfo->TestOptions.nTestOptionsCount; i++, j += (byte) sizeof(CHCS12_PCS_TargetFunctionTestOption) )
	            {
	                // The entry's szDcpn field is read as a character string and compared with the
	                // selected text; a result of 0 means the two are equal.
	                if ( String.Compare( comboBoxDCPN.Text, new String(&((CHCS12_PCS_TargetFunctionTestOption*)((byte*)m_pTargetFunctionInfo->TestOptions.pTestOptions + j))->szDcpn) ) == 0 )
	                {
	                    // Only the first matching entry is used, and the break stops the scan once
	                    // it has been made current.
	                    m_nCurrentOption = i;
	                    UpdateOptions();
	                    break;
	                }
	            }
	        }
        }
        
        void buttonOK_Click(object sender, System.EventArgs e)
        {
            unsafe
            {
                if ( comboBoxDCPN.SelectedIndex == -1 )
                {
                    // Setting None cancels the OK button's own DialogResult, so the dialog stays
                    // open until a DCPN is chosen.
                    DialogResult = DialogResult.None;
                    MessageBox.Show("Please select DCPN");
                }
                // The flag is written whether or not a DCPN is selected, and it is 1 only when the
                // box is both checked and visible.
                m_pTargetFunctionInfo->sbSerialPrintSelected = (sbyte) ( ( checkBoxEnableSerialPrint.Checked && checkBoxEnableSerialPrint.Visible ) ? 1 : 0 );
            }            
        }

        void checkBoxEnableSerialPrint_CheckedChanged(object sender, System.EventArgs e)
        {
            // The serial properties button can only be reached while serial print is enabled.
            buttonSerialProperties.Visible = checkBoxEnableSerialPrint.Checked;
        }

        void buttonSerialProperties_Click(object sender, System.EventArgs e)
        {
            if ( checkBoxEnableSerialPrint.Checked )
            {
                unsafe
                {
                    // The PCS record is passed as the base CTargetFunctionInfo pointer, so the
                    // sub-dialog works on this same record.
                    HCS12_TargetSerialPropertiesForm form = new HCS12_TargetSerialPropertiesForm((CTargetFunctionInfo*)m_pTargetFunctionInfo);
                    form.ShowDialog();
                }
            }
        }

        void buttonJ1939Properties_Click(object sender, System.EventArgs e)
        {
            unsafe
            {
                HCS12_TargetJ1939PropertiesForm form = new HCS12_TargetJ1939PropertiesForm((CTargetFunctionInfo*)m_pTargetFunctionInfo);
                form.ShowDialog();
            }
        }
    }
}

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class J1939AddInterfaceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxCanPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.radioButtonNMEA = new System.Windows.Forms.RadioButton();
            this.radioButtonJ1939 = new System.Windows.Forms.RadioButton();
            this.labelPreferedAddress = new System.Windows.Forms.Label();
            this.numericUpDownPreferredAddress = new System.Windows.Forms.NumericUpDown();
            this.groupBoxAddressClaim = new System.Windows.Forms.GroupBox();
            this.numericUpDownIndustryGroup = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownVehicleSystem = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownFunction = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownFunctionInstance = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownECUInstance = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownIdentityNumber = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownManufacturersCode = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownVehicleSystemInstance = new System.Windows.Forms.NumericUpDown();
            this.labelIdentityNumber = new System.Windows.Forms.Label();
            this.labelManufacturersCode = new System.Windows.Forms.Label();
            this.labelECUInstance = new System.Windows.Forms.Label();
            this.labelFunctionInstance = new System.Windows.Forms.Label();
            this.labelFunction = new System.Windows.Forms.Label();
            this.labelVehicleSystem = new System.Windows.Forms.Label();
            this.labelVehicleSystemInstance = new System.Windows.Forms.Label();
            this.labelIndustryGroup = new System.Windows.Forms.Label();
            this.labelAddressClaimStop = new System.Windows.Forms.Label();
            this.numericUpDownAddressClaimStop = new System.Windows.Forms.NumericUpDown();
            this.labelAddressClaimStart = new System.Windows.Forms.Label();
            this.numericUpDownAddressClaimStart = new System.Windows.Forms.NumericUpDown();
            this.checkBoxArbitaryAddressCapable = new System.Windows.Forms.CheckBox();
            this.comboBoxBitRate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxUseDivJ1939Database = new System.Windows.Forms.CheckBox();
            this.buttonEditJ1939Database = new System.Windows.Forms.Button();
            this.buttonBrowseJ1939Database = new System.Windows.Forms.Button();
            this.textBoxJ1939Database = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonCreate1939Database = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.mainGroupBox.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownPreferredAddress ) ).BeginInit();
            this.groupBoxAddressClaim.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownIndustryGroup ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownVehicleSystem ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownFunction ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownFunctionInstance ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownECUInstance ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownIdentityNumber ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownManufacturersCode ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownVehicleSystemInstance ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownAddressClaimStop ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownAddressClaimStart ) ).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxCanPort
            // 
            this.comboBoxCanPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCanPort.FormattingEnabled = true;
            this.comboBoxCanPort.Location = new System.Drawing.Point( 165, 12 );
            this.comboBoxCanPort.Name = "comboBoxCanPort";
            this.comboBoxCanPort.Size = new System.Drawing.Size( 121, 21 );
            this.comboBoxCanPort.TabIndex = 0;
            this.comboBoxCanPort.SelectedIndexChanged += new System.EventHandler( this.comboBoxCanPort_SelectedIndexChanged );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 106, 16 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 54, 13 );
            this.label1.TabIndex = 2;
            this.label1.Text = "CAN Port:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 257, 638 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 75, 23 );
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point( 113, 638 );
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size( 75, 23 );
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add( this.radioButtonNMEA );
            this.mainGroupBox.Controls.Add( this.radioButtonJ1939 );
            this.mainGroupBox.Controls.Add( this.labelPreferedAddress );
            this.mainGroupBox.Controls.Add( this.numericUpDownPreferredAddress );
            this.mainGroupBox.Controls.Add( this.groupBoxAddressClaim );
            this.mainGroupBox.Controls.Add( this.comboBoxBitRate );
            this.mainGroupBox.Controls.Add( this.label2 );
            this.mainGroupBox.Enabled = false;
            this.mainGroupBox.Location = new System.Drawing.Point( 12, 39 );
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new System.Drawing.Size( 405, 482 );
            this.mainGroupBox.TabIndex = 1;
            this.mainGroupBox.TabStop = false;
            // 
            // radioButtonNMEA
            // 
            this.radioButtonNMEA.AutoSize = true;
            this.radioButtonNMEA.Location = new System.Drawing.Point( 22, 73 );
            this.radioButtonNMEA.Name = "radioButtonNMEA";
            this.radioButtonNMEA.Size = new System.Drawing.Size( 117, 17 );
            this.radioButtonNMEA.TabIndex = 2;
            this.radioButtonNMEA.TabStop = true;
            this.radioButtonNMEA.Text = "NMEA2000 Device";
            this.radioButtonNMEA.UseVisualStyleBackColor = true;
            this.radioButtonNMEA.CheckedChanged += new System.EventHandler( this.radioButtonNMEA_CheckedChanged );
            // 
            // radioButtonJ1939
            // 
            this.radioButtonJ1939.AutoSize = true;
            this.radioButtonJ1939.Location = new System.Drawing.Point( 22, 52 );
            this.radioButtonJ1939.Name = "radioButtonJ1939";
            this.radioButtonJ1939.Size = new System.Drawing.Size( 91, 17 );
            this.radioButtonJ1939.TabIndex = 1;
            this.radioButtonJ1939.TabStop = true;
            this.radioButtonJ1939.Text = "J1939 Device";
            this.radioButtonJ1939.UseVisualStyleBackColor = true;
            this.radioButtonJ1939.CheckedChanged += new System.EventHandler( this.radioButtonJ1939_CheckedChanged );
            // 
            // labelPreferedAddress
            // 
            this.labelPreferedAddress.AutoSize = true;
            this.labelPreferedAddress.Location = new System.Drawing.Point( 19, 106 );
            this.labelPreferedAddress.Name = "labelPreferedAddress";
            this.labelPreferedAddress.Size = new System.Drawing.Size( 164, 13 );
            this.labelPreferedAddress.TabIndex = 95;
            this.labelPreferedAddress.Text = "Preferred / Fixed Source Address";
            this.labelPreferedAddress.Click += new System.EventHandler( this.labelPreferedAddress_Click );
            // 
            // numericUpDownPreferredAddress
            // 
            this.numericUpDownPreferredAddress.Location = new System.Drawing.Point( 196, 101 );
            this.numericUpDownPreferredAddress.Maximum = new decimal( new int[] {
            253,
            0,
            0,
            0} );
            this.numericUpDownPreferredAddress.Name = "numericUpDownPreferredAddress";
            this.numericUpDownPreferredAddress.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownPreferredAddress.TabIndex = 3;
            this.numericUpDownPreferredAddress.ValueChanged += new System.EventHandler( this.numericUpDownPreferredAddress_ValueChanged );
            // 
            // groupBoxAddressClaim
            // 
            this.groupBoxAddressClaim.Controls.Add( this.label3 );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownIndustryGroup );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownVehicleSystem );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownFunction );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownFunctionInstance );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownECUInstance );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownIdentityNumber );
            this.groupBoxAddressClaim.Controls.Add( this.label18 );
            this.groupBoxAddressClaim.Controls.Add( this.label17 );
            this.groupBoxAddressClaim.Controls.Add( this.label16 );
            this.groupBoxAddressClaim.Controls.Add( this.label15 );
            this.groupBoxAddressClaim.Controls.Add( this.label14 );
            this.groupBoxAddressClaim.Controls.Add( this.label11 );
            this.groupBoxAddressClaim.Controls.Add( this.label13 );
            this.groupBoxAddressClaim.Controls.Add( this.label12 );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownManufacturersCode );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownVehicleSystemInstance );
            this.groupBoxAddressClaim.Controls.Add( this.labelIdentityNumber );
            this.groupBoxAddressClaim.Controls.Add( this.labelManufacturersCode );
            this.groupBoxAddressClaim.Controls.Add( this.labelECUInstance );
            this.groupBoxAddressClaim.Controls.Add( this.labelFunctionInstance );
            this.groupBoxAddressClaim.Controls.Add( this.labelFunction );
            this.groupBoxAddressClaim.Controls.Add( this.labelVehicleSystem );
            this.groupBoxAddressClaim.Controls.Add( this.labelVehicleSystemInstance );
            this.groupBoxAddressClaim.Controls.Add( this.labelIndustryGroup );
            this.groupBoxAddressClaim.Controls.Add( this.labelAddressClaimStop );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownAddressClaimStop );
            this.groupBoxAddressClaim.Controls.Add( this.labelAddressClaimStart );
            this.groupBoxAddressClaim.Controls.Add( this.numericUpDownAddressClaimStart );
            this.groupBoxAddressClaim.Controls.Add( this.checkBoxArbitaryAddressCapable );
            this.groupBoxAddressClaim.Enabled = false;
            this.groupBoxAddressClaim.Location = new System.Drawing.Point( 6, 137 );
            this.groupBoxAddressClaim.Name = "groupBoxAddressClaim";
            this.groupBoxAddressClaim.Size = new System.Drawing.Size( 386, 337 );
            this.groupBoxAddressClaim.TabIndex = 4;
            this.groupBoxAddressClaim.TabStop = false;
            this.groupBoxAddressClaim.Text = "Address Claim";
            // 
            // numericUpDownIndustryGroup
            // 
            this.numericUpDownIndustryGroup.Location = new System.Drawing.Point( 150, 102 );
            this.numericUpDownIndustryGroup.Maximum = new decimal( new int[] {
            7,
            0,
            0,
            0} );
            this.numericUpDownIndustryGroup.Name = "numericUpDownIndustryGroup";
            this.numericUpDownIndustryGroup.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownIndustryGroup.TabIndex = 3;
            // 
            // numericUpDownVehicleSystem
            // 
            this.numericUpDownVehicleSystem.Location = new System.Drawing.Point( 150, 158 );
            this.numericUpDownVehicleSystem.Maximum = new decimal( new int[] {
            127,
            0,
            0,
            0} );
            this.numericUpDownVehicleSystem.Name = "numericUpDownVehicleSystem";
            this.numericUpDownVehicleSystem.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownVehicleSystem.TabIndex = 5;
            // 
            // numericUpDownFunction
            // 
            this.numericUpDownFunction.Location = new System.Drawing.Point( 150, 186 );
            this.numericUpDownFunction.Maximum = new decimal( new int[] {
            255,
            0,
            0,
            0} );
            this.numericUpDownFunction.Name = "numericUpDownFunction";
            this.numericUpDownFunction.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownFunction.TabIndex = 6;
            // 
            // numericUpDownFunctionInstance
            // 
            this.numericUpDownFunctionInstance.Location = new System.Drawing.Point( 150, 214 );
            this.numericUpDownFunctionInstance.Maximum = new decimal( new int[] {
            31,
            0,
            0,
            0} );
            this.numericUpDownFunctionInstance.Name = "numericUpDownFunctionInstance";
            this.numericUpDownFunctionInstance.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownFunctionInstance.TabIndex = 7;
            // 
            // numericUpDownECUInstance
            // 
            this.numericUpDownECUInstance.Location = new System.Drawing.Point( 150, 242 );
            this.numericUpDownECUInstance.Maximum = new decimal( new int[] {
            7,
            0,
            0,
            0} );
            this.numericUpDownECUInstance.Name = "numericUpDownECUInstance";
            this.numericUpDownECUInstance.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownECUInstance.TabIndex = 8;
            // 
            // numericUpDownIdentityNumber
            // 
            this.numericUpDownIdentityNumber.Location = new System.Drawing.Point( 150, 298 );
            this.numericUpDownIdentityNumber.Maximum = new decimal( new int[] {
            2097151,
            0,
            0,
            0} );
            this.numericUpDownIdentityNumber.Name = "numericUpDownIdentityNumber";
            this.numericUpDownIdentityNumber.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownIdentityNumber.TabIndex = 10;
            this.numericUpDownIdentityNumber.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point( 232, 304 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 39, 13 );
            this.label18.TabIndex = 72;
            this.label18.Text = "(21 bit)";
            this.label18.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point( 232, 248 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 33, 13 );
            this.label17.TabIndex = 71;
            this.label17.Text = "(3 bit)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point( 232, 220 );
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size( 33, 13 );
            this.label16.TabIndex = 70;
            this.label16.Text = "(5 bit)";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 232, 192 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 33, 13 );
            this.label15.TabIndex = 69;
            this.label15.Text = "(8 bit)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point( 232, 164 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 33, 13 );
            this.label14.TabIndex = 68;
            this.label14.Text = "(7 bit)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 232, 108 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 33, 13 );
            this.label11.TabIndex = 67;
            this.label11.Text = "(3 bit)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point( 232, 136 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 33, 13 );
            this.label13.TabIndex = 66;
            this.label13.Text = "(4 bit)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 232, 276 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 39, 13 );
            this.label12.TabIndex = 65;
            this.label12.Text = "(11 bit)";
            // 
            // numericUpDownManufacturersCode
            // 
            this.numericUpDownManufacturersCode.Location = new System.Drawing.Point( 150, 270 );
            this.numericUpDownManufacturersCode.Maximum = new decimal( new int[] {
            2047,
            0,
            0,
            0} );
            this.numericUpDownManufacturersCode.Name = "numericUpDownManufacturersCode";
            this.numericUpDownManufacturersCode.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownManufacturersCode.TabIndex = 9;
            // 
            // numericUpDownVehicleSystemInstance
            // 
            this.numericUpDownVehicleSystemInstance.Location = new System.Drawing.Point( 150, 130 );
            this.numericUpDownVehicleSystemInstance.Maximum = new decimal( new int[] {
            15,
            0,
            0,
            0} );
            this.numericUpDownVehicleSystemInstance.Name = "numericUpDownVehicleSystemInstance";
            this.numericUpDownVehicleSystemInstance.Size = new System.Drawing.Size( 72, 20 );
            this.numericUpDownVehicleSystemInstance.TabIndex = 4;
            // 
            // labelIdentityNumber
            // 
            this.labelIdentityNumber.AutoSize = true;
            this.labelIdentityNumber.Location = new System.Drawing.Point( 19, 305 );
            this.labelIdentityNumber.Name = "labelIdentityNumber";
            this.labelIdentityNumber.Size = new System.Drawing.Size( 81, 13 );
            this.labelIdentityNumber.TabIndex = 61;
            this.labelIdentityNumber.Text = "Identity Number";
            // 
            // labelManufacturersCode
            // 
            this.labelManufacturersCode.AutoSize = true;
            this.labelManufacturersCode.Location = new System.Drawing.Point( 19, 277 );
            this.labelManufacturersCode.Name = "labelManufacturersCode";
            this.labelManufacturersCode.Size = new System.Drawing.Size( 98, 13 );
            this.labelManufacturersCode.TabIndex = 59;
            this.labelManufacturersCode.Text = "Manufacturer Code";
            // 
            // labelECUInstance
            // 
            this.labelECUInstance.AutoSize = true;
            this.labelECUInstance.Location = new System.Drawing.Point( 19, 249 );
            this.labelECUInstance.Name = "labelECUInstance";
            this.labelECUInstance.Size = new System.Drawing.Size( 73, 13 );
            this.labelECUInstance.TabIndex = 57;
            this.labelECUInstance.Text = "ECU Instance";
            // 
            // labelFunctionInstance
            // 
            this.labelFunctionInstance.AutoSize = true;
            this.labelFunctionInstance.Location = new System.Drawing.Point( 19, 221 );
            this.labelFunctionInstance.Name = "labelFunctionInstance";
            this.labelFunctionInstance.Size = new System.Drawing.Size( 92, 13 );
            this.labelFunctionInstance.TabIndex = 55;
            this.labelFunctionInstance.Text = "Function Instance";
            // 
            // labelFunction
            // 
            this.labelFunction.AutoSize = true;
            this.labelFunction.Location = new System.Drawing.Point( 19, 193 );
            this.labelFunction.Name = "labelFunction";
            this.labelFunction.Size = new System.Drawing.Size( 48, 13 );
            this.labelFunction.TabIndex = 53;
            this.labelFunction.Text = "Function";
            // 
            // labelVehicleSystem
            // 
            this.labelVehicleSystem.AutoSize = true;
            this.labelVehicleSystem.Location = new System.Drawing.Point( 19, 165 );
            this.labelVehicleSystem.Name = "labelVehicleSystem";
            this.labelVehicleSystem.Size = new System.Drawing.Size( 79, 13 );
            this.labelVehicleSystem.TabIndex = 51;
            this.labelVehicleSystem.Text = "Vehicle System";
            // 
            // labelVehicleSystemInstance
            // 
            this.labelVehicleSystemInstance.AutoSize = true;
            this.labelVehicleSystemInstance.Location = new System.Drawing.Point( 19, 137 );
            this.labelVehicleSystemInstance.Name = "labelVehicleSystemInstance";
            this.labelVehicleSystemInstance.Size = new System.Drawing.Size( 123, 13 );
            this.labelVehicleSystemInstance.TabIndex = 49;
            this.labelVehicleSystemInstance.Text = "Vehicle System Instance";
            // 
            // labelIndustryGroup
            // 
            this.labelIndustryGroup.AutoSize = true;
            this.labelIndustryGroup.Location = new System.Drawing.Point( 19, 109 );
            this.labelIndustryGroup.Name = "labelIndustryGroup";
            this.labelIndustryGroup.Size = new System.Drawing.Size( 76, 13 );
            this.labelIndustryGroup.TabIndex = 47;
            this.labelIndustryGroup.Text = "Industry Group";
            // 
            // labelAddressClaimStop
            // 
            this.labelAddressClaimStop.AutoSize = true;
            this.labelAddressClaimStop.Location = new System.Drawing.Point( 175, 47 );
            this.labelAddressClaimStop.Name = "labelAddressClaimStop";
            this.labelAddressClaimStop.Size = new System.Drawing.Size( 139, 13 );
            this.labelAddressClaimStop.TabIndex = 45;
            this.labelAddressClaimStop.Text = "Address Claim Stop Address";
            // 
            // numericUpDownAddressClaimStop
            // 
            this.numericUpDownAddressClaimStop.Location = new System.Drawing.Point( 330, 45 );
            this.numericUpDownAddressClaimStop.Maximum = new decimal( new int[] {
            253,
            0,
            0,
            0} );
            this.numericUpDownAddressClaimStop.Name = "numericUpDownAddressClaimStop";
            this.numericUpDownAddressClaimStop.Size = new System.Drawing.Size( 44, 20 );
            this.numericUpDownAddressClaimStop.TabIndex = 2;
            // 
            // labelAddressClaimStart
            // 
            this.labelAddressClaimStart.AutoSize = true;
            this.labelAddressClaimStart.Location = new System.Drawing.Point( 175, 21 );
            this.labelAddressClaimStart.Name = "labelAddressClaimStart";
            this.labelAddressClaimStart.Size = new System.Drawing.Size( 139, 13 );
            this.labelAddressClaimStart.TabIndex = 43;
            this.labelAddressClaimStart.Text = "Address Claim Start Address";
            // 
            // numericUpDownAddressClaimStart
            // 
            this.numericUpDownAddressClaimStart.Location = new System.Drawing.Point( 330, 19 );
            this.numericUpDownAddressClaimStart.Maximum = new decimal( new int[] {
            253,
            0,
            0,
            0} );
            this.numericUpDownAddressClaimStart.Name = "numericUpDownAddressClaimStart";
            this.numericUpDownAddressClaimStart.Size = new System.Drawing.Size( 44, 20 );
            this.numericUpDownAddressClaimStart.TabIndex = 1;
            // 
            // checkBoxArbitaryAddressCapable
            // 
            this.checkBoxArbitaryAddressCapable.AutoSize = true;
            this.checkBoxArbitaryAddressCapable.Checked = true;
            this.checkBoxArbitaryAddressCapable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxArbitaryAddressCapable.Location = new System.Drawing.Point( 20, 20 );
            this.checkBoxArbitaryAddressCapable.Name = "checkBoxArbitaryAddressCapable";
            this.checkBoxArbitaryAddressCapable.Size = new System.Drawing.Size( 147, 17 );
            this.checkBoxArbitaryAddressCapable.TabIndex = 0;
            this.checkBoxArbitaryAddressCapable.Text = "Arbitrary Address Capable";
            this.checkBoxArbitaryAddressCapable.UseVisualStyleBackColor = true;
            // 
            // comboBoxBitRate
            // 
            this.comboBoxBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBitRate.FormattingEnabled = true;
            this.comboBoxBitRate.Location = new System.Drawing.Point( 153, 19 );
            this.comboBoxBitRate.Name = "comboBoxBitRate";
            this.comboBoxBitRate.Size = new System.Drawing.Size( 121, 21 );
            this.comboBoxBitRate.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 97, 26 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 48, 13 );
            this.label2.TabIndex = 82;
            this.label2.Text = "Bit Rate:";
            // 
            // checkBoxUseDivJ1939Database
            // 
            this.checkBoxUseDivJ1939Database.AutoSize = true;
            this.checkBoxUseDivJ1939Database.Checked = true;
            this.checkBoxUseDivJ1939Database.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseDivJ1939Database.Location = new System.Drawing.Point( 129, 566 );
            this.checkBoxUseDivJ1939Database.Name = "checkBoxUseDivJ1939Database";
            this.checkBoxUseDivJ1939Database.Size = new System.Drawing.Size( 172, 17 );
            this.checkBoxUseDivJ1939Database.TabIndex = 3;
            this.checkBoxUseDivJ1939Database.Text = "Use Standard J1939 Database";
            this.checkBoxUseDivJ1939Database.UseVisualStyleBackColor = true;
            this.checkBoxUseDivJ1939Database.CheckedChanged += new System.EventHandler( this.checkBoxUseDivJ1939Database_CheckedChanged );
            // 
            // buttonEditJ1939Database
            // 
            this.buttonEditJ1939Database.Location = new System.Drawing.Point( 346, 570 );
            this.buttonEditJ1939Database.Name = "buttonEditJ1939Database";
            this.buttonEditJ1939Database.Size = new System.Drawing.Size( 75, 23 );
            this.buttonEditJ1939Database.TabIndex = 5;
            this.buttonEditJ1939Database.Text = "Edit";
            this.buttonEditJ1939Database.UseVisualStyleBackColor = true;
            this.buttonEditJ1939Database.Click += new System.EventHandler( this.buttonEditJ1939Database_Click );
            // 
            // buttonBrowseJ1939Database
            // 
            this.buttonBrowseJ1939Database.Location = new System.Drawing.Point( 346, 541 );
            this.buttonBrowseJ1939Database.Name = "buttonBrowseJ1939Database";
            this.buttonBrowseJ1939Database.Size = new System.Drawing.Size( 75, 23 );
            this.buttonBrowseJ1939Database.TabIndex = 4;
            this.buttonBrowseJ1939Database.Text = "Browse";
            this.buttonBrowseJ1939Database.UseVisualStyleBackColor = true;
            this.buttonBrowseJ1939Database.Click += new System.EventHandler( this.buttonBrowseJ1939Database_Click );
            // 
            // textBoxJ1939Database
            // 
            this.textBoxJ1939Database.Location = new System.Drawing.Point( 129, 540 );
            this.textBoxJ1939Database.Name = "textBoxJ1939Database";
            this.textBoxJ1939Database.Size = new System.Drawing.Size( 207, 20 );
            this.textBoxJ1939Database.TabIndex = 2;
            this.textBoxJ1939Database.TextChanged += new System.EventHandler( this.textBoxJ1939Database_TextChanged );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 10, 543 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 113, 13 );
            this.label4.TabIndex = 87;
            this.label4.Text = "User J1939 Database:";
            // 
            // buttonCreate1939Database
            // 
            this.buttonCreate1939Database.Location = new System.Drawing.Point( 345, 599 );
            this.buttonCreate1939Database.Name = "buttonCreate1939Database";
            this.buttonCreate1939Database.Size = new System.Drawing.Size( 75, 23 );
            this.buttonCreate1939Database.TabIndex = 88;
            this.buttonCreate1939Database.Text = "Create New";
            this.buttonCreate1939Database.UseVisualStyleBackColor = true;
            this.buttonCreate1939Database.Click += new System.EventHandler( this.buttonCreate1939Database_Click );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 147, 305 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 157, 13 );
            this.label3.TabIndex = 73;
            this.label3.Text = "( Lower 21 bits of Chip Serial # )";
            // 
            // J1939AddInterfaceForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 430, 680 );
            this.Controls.Add( this.buttonCreate1939Database );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonOK );
            this.Controls.Add( this.comboBoxCanPort );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.mainGroupBox );
            this.Controls.Add( this.checkBoxUseDivJ1939Database );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.buttonEditJ1939Database );
            this.Controls.Add( this.textBoxJ1939Database );
            this.Controls.Add( this.buttonBrowseJ1939Database );
            this.Name = "J1939AddInterfaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "J1939 Properties";
            this.Load += new System.EventHandler( this.J1939AddInterfaceForm_Load );
            this.mainGroupBox.ResumeLayout( false );
            this.mainGroupBox.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownPreferredAddress ) ).EndInit();
            this.groupBoxAddressClaim.ResumeLayout( false );
            this.groupBoxAddressClaim.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownIndustryGroup ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownVehicleSystem ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownFunction ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownFunctionInstance ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownECUInstance ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownIdentityNumber ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownManufacturersCode ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownVehicleSystemInstance ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownAddressClaimStop ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize )( this.numericUpDownAddressClaimStart ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxCanPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.GroupBox groupBoxAddressClaim;
        private System.Windows.Forms.NumericUpDown numericUpDownIndustryGroup;
        private System.Windows.Forms.NumericUpDown numericUpDownVehicleSystem;
        private System.Windows.Forms.NumericUpDown numericUpDownFunction;
        private System.Windows.Forms.NumericUpDown numericUpDownFunctionInstance;
        private System.Windows.Forms.NumericUpDown numericUpDownECUInstance;
        private System.Windows.Forms.NumericUpDown numericUpDownIdentityNumber;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownManufacturersCode;
        private System.Windows.Forms.NumericUpDown numericUpDownVehicleSystemInstance;
        private System.Windows.Forms.Label labelIdentityNumber;
        private System.Windows.Forms.Label labelManufacturersCode;
        private System.Windows.Forms.Label labelECUInstance;
        private System.Windows.Forms.Label labelFunctionInstance;
        private System.Windows.Forms.Label labelFunction;
        private System.Windows.Forms.Label labelVehicleSystem;
        private System.Windows.Forms.Label labelVehicleSystemInstance;
        private System.Windows.Forms.Label labelIndustryGroup;
        private System.Windows.Forms.Label labelAddressClaimStop;
        private System.Windows.Forms.NumericUpDown numericUpDownAddressClaimStop;
        private System.Windows.Forms.Label labelAddressClaimStart;
        private System.Windows.Forms.NumericUpDown numericUpDownAddressClaimStart;
        private System.Windows.Forms.CheckBox checkBoxArbitaryAddressCapable;
        private System.Windows.Forms.CheckBox checkBoxUseDivJ1939Database;
        private System.Windows.Forms.Button buttonEditJ1939Database;
        private System.Windows.Forms.Button buttonBrowseJ1939Database;
        private System.Windows.Forms.TextBox textBoxJ1939Database;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxBitRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelPreferedAddress;
        private System.Windows.Forms.NumericUpDown numericUpDownPreferredAddress;
        private System.Windows.Forms.RadioButton radioButtonNMEA;
        private System.Windows.Forms.RadioButton radioButtonJ1939;
        private System.Windows.Forms.Button buttonCreate1939Database;
        private System.Windows.Forms.Label label3;
    }
}

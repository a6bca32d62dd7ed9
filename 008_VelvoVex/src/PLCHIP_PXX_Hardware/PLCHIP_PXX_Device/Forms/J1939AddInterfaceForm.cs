/*
 * Lets the user pick a CAN port and edit its J1939 or NMEA2000 interface settings. The settings
 * are read from and written back to a DeviceSetting store through Device.GetSetting and
 * Device.SetSetting under fixed string keys. Load chooses one of two modes: with no device it
 * hands the port combo box to plchipConfig.GetSelectedBus, and with a device it shows only that
 * port. Choosing a port raises SelectedIndexChanged, which looks up the device and calls
 * J1939AddInterfaceForm_FillForm to load the saved values and enable controls according to
 * ListenOnly and AddressClaimEnabled. The OK handler checks the port, the claim range and the
 * database choice before writing any key, and the browse, edit and create handlers manage the user
 * database path kept in the text box and its Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Schema;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal partial class J1939AddInterfaceForm : Form
    {
        /// <summary>
        /// The device whose settings are edited. It is null when the form opens to add an
        /// interface, until a port is picked and comboBoxCanPort_SelectedIndexChanged looks it up
        /// by name.
        /// </summary>
        internal PlchipDevice plchipDevice;
        /// <summary>
        /// Settings store passed to every Device.GetSetting and Device.SetSetting call.
        /// J1939AddInterfaceForm_FillForm also indexes it directly for ListenOnly and
        /// AddressClaimEnabled.
        /// </summary>
        protected Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting;
        /// <summary>
        /// Supplies the CAN port list at load and the selectedPlchipDevices lookup used when a port
        /// is chosen.
        /// </summary>
        protected _PlchipConfig plchipConfig;
        protected PlchipDevices interfaces;

        public J1939AddInterfaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are stored before InitializeComponent, and none of them is read until the
        /// Load and change handlers run.
        /// </summary>
        internal J1939AddInterfaceForm(_PlchipConfig plchipConfig, Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, PlchipDevice plchipDevice, PlchipDevices interfaces)
        {
            this.plchipConfig = plchipConfig;
            this.plchipDevice = plchipDevice;
            this.deviceSetting = deviceSetting;
            this.interfaces = interfaces;
            InitializeComponent();
        }

        private void J1939AddInterfaceForm_Load(object sender, EventArgs e)
        {
            // Add mode. J1939 is the default mode and the standard database the default source, so
            // the user path box starts disabled.
            if (plchipDevice == null)
            {
                plchipConfig.GetSelectedBus("CAN", comboBoxCanPort);

                radioButtonJ1939.Checked = true;
                checkBoxUseDivJ1939Database.Checked = true;
                textBoxJ1939Database.Enabled = false;
            }
            else
            {
                mainGroupBox.Enabled = true;
                // Edit mode: the combo box gets this one name and is locked. Because its style is
                // DropDownList, setting Text selects the added item, which raises
                // SelectedIndexChanged and so fills the form.
                comboBoxCanPort.Items.Add(plchipDevice.Name);
                comboBoxCanPort.Text = plchipDevice.Name;
                comboBoxCanPort.Enabled = false;

            }
        }

        /// <summary>fill form according to selected CAN port</summary>
        private void J1939AddInterfaceForm_FillForm()
        {
            mainGroupBox.Enabled = true;

            // Bit rate choices come from the strings of the CAN.BitRate enum, and the stored
            // BitRate text is then matched against these items.
            comboBoxBitRate.Items.AddRange( Telvotec.Util.StringEnum.GetStrings( typeof( CAN.BitRate ) ) );

            if ( deviceSetting != null )
            {
                String strVal;

                // Every setting below follows the same pattern. If the key exists, its string goes
                // into the control; if it is missing, the control keeps its designer value or
                // takes the default set in the else branch.
                if ( Device.GetSetting( deviceSetting, plchipDevice, "BitRate", out strVal ) )
                {
                    comboBoxBitRate.Text = strVal;
                }

                bool temp;
                // The mode is applied only when the stored value parses as a bool. Both radio
                // buttons are set explicitly so exactly one ends up checked.
                if ( Device.GetSetting( deviceSetting, plchipDevice, "J1939Device", out strVal ) &&
                     ( bool.TryParse( strVal, out temp ) ) )
                {
                    radioButtonJ1939.Checked = temp;
                    radioButtonNMEA.Checked = !temp;
                }

                // The key is spelled PreferredAddresss, with three s, exactly as in
                // buttonOK_Click. The two must match or the saved value is never read back. A
                // missing key means address 1.
                if ( Device.GetSetting( deviceSetting, plchipDevice, "PreferredAddresss", out strVal ) )
                {
                    numericUpDownPreferredAddress.Text = strVal;
                }
                else
                {
                    numericUpDownPreferredAddress.Value = 1;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "ArbitraryAddressCapable", out strVal ) )
                {
                    if ( bool.TryParse( strVal, out temp ) )
                    {
                        checkBoxArbitaryAddressCapable.Checked = temp;
                    }
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "AddressClaimStart", out strVal ) )
                {
                    numericUpDownAddressClaimStart.Text = strVal;
                }
                else
                {
                    // With no stored values the claim range is 128 to 253, and 253 is also the
                    // Maximum of both controls.
                    numericUpDownAddressClaimStart.Value = 128;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "AddressClaimStop", out strVal ) )
                {
                    numericUpDownAddressClaimStop.Text = strVal;
                }
                else
                {
                    numericUpDownAddressClaimStop.Value = 253;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "IndustryGroup", out strVal ) )
                {
                    numericUpDownIndustryGroup.Text = strVal;
                }


                if ( Device.GetSetting( deviceSetting, plchipDevice, "VehicleSystemInstance", out strVal ) )
                {
                    numericUpDownVehicleSystemInstance.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "VehicleSystem", out strVal ) )
                {
                    numericUpDownVehicleSystem.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "Function", out strVal ) )
                {
                    numericUpDownFunction.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "FunctionInstance", out strVal ) )
                {
                    numericUpDownFunctionInstance.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "ECUInstance", out strVal ) )
                {
                    numericUpDownECUInstance.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "ManufacturersCode", out strVal ) )
                {
                    numericUpDownManufacturersCode.Text = strVal;
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "IdentityNumber", out strVal ) )
                {
                    numericUpDownIdentityNumber.Text = strVal;
                }

                // The stored flag disables the path box only when the key exists. With no key, the
                // box keeps the state Load gave it.
                if ( Device.GetSetting( deviceSetting, plchipDevice, "UseStdJ1939Database", out strVal ) )
                {
                    if ( bool.TryParse( strVal, out temp ) )
                    {
                        checkBoxUseDivJ1939Database.Checked = temp;
                    }

                    if ( checkBoxUseDivJ1939Database.Checked )
                    {
                        textBoxJ1939Database.Enabled = false;
                    }
                }

                if ( Device.GetSetting( deviceSetting, plchipDevice, "UserJ1939Database", out strVal ) )
                {
                    // Setting Text on the next line raises textBoxJ1939Database_TextChanged, which
                    // replaces this Tag with the full stored path.
                    textBoxJ1939Database.Tag = Path.GetFileName( strVal );
                    textBoxJ1939Database.Text = strVal;
                }

            }

            // These are exact, case-sensitive string comparisons. The address claim group opens
            // only for a device that is not listen-only and has address claim enabled, and a
            // listen-only device also cannot set a preferred address.
            if ( deviceSetting["ListenOnly"] == "False" && deviceSetting["AddressClaimEnabled"] == "True" )
            {
                groupBoxAddressClaim.Enabled = true;
            }

            if ( deviceSetting["ListenOnly"] == "True" )
            {
                numericUpDownPreferredAddress.Enabled = false;
            }

            // If no stored bit rate matched an item, 250K is chosen.
            if ( String.IsNullOrEmpty( comboBoxBitRate.Text ) )
            {
                comboBoxBitRate.Text = Telvotec.Util.StringEnum.GetStringValue( CAN.BitRate.BitRate_250K );
            }

            this.Text = plchipDevice.Name + " Properties";
        }

        /// <summary>
        /// Each failed check sets DialogResult to None and returns before any key is written, so
        /// the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {

            if ( String.IsNullOrEmpty( comboBoxCanPort.Text ) )
            {
                DialogResult = DialogResult.None;
                MessageBox.Show( "Please select a CAN Port" );
                return;
            }

            if ( groupBoxAddressClaim.Enabled )
            {
                decimal value = numericUpDownAddressClaimStart.Value;

                // Both values are whole numbers in 0..253, so converting their text to UInt16
                // cannot overflow. For example, start 200 with stop 150 is rejected, while equal
                // values pass. The range is checked only while the address claim group is enabled.
                if ( System.Convert.ToUInt16( value.ToString() ) > System.Convert.ToUInt16( numericUpDownAddressClaimStop.Value.ToString() ) )
                {
                    DialogResult = DialogResult.None;
                    MessageBox.Show( "Address Claim Start address can not be larger that Stop address." );
                    return;
                }
            }

            // Tag holds the full path, kept in step with Text by the TextChanged handler. The user
            // path is stored only when the box is non-empty, so clearing it leaves the previously
            // stored UserJ1939Database unchanged.
            if ( !String.IsNullOrEmpty( textBoxJ1939Database.Text ) )
            {
                if ( !File.Exists( textBoxJ1939Database.Tag.ToString() ) )
                {
                    DialogResult = DialogResult.None;
                    MessageBox.Show( "Please select a valid J1939 Database" );
                    return;
                }

                Device.SetSetting( deviceSetting, plchipDevice, "UserJ1939Database", textBoxJ1939Database.Tag.ToString() );
            }

            // An empty path is accepted only together with the standard database.
            if ( String.IsNullOrEmpty( textBoxJ1939Database.Text ) && !checkBoxUseDivJ1939Database.Checked )
            {
                DialogResult = DialogResult.None;
                MessageBox.Show( "Please select a valid J1939 Database or use the Standard J1939 Database" );
                return;
            }

            // All values are written as strings, bools as True or False and numbers through
            // decimal.ToString, and FillForm reads them back by the same keys.
            Device.SetSetting( deviceSetting, plchipDevice, "BitRate", comboBoxBitRate.Text );
            Device.SetSetting( deviceSetting, plchipDevice, "J1939Device", radioButtonJ1939.Checked.ToString() );

            Device.SetSetting( deviceSetting, plchipDevice, "PreferredAddresss", numericUpDownPreferredAddress.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "ArbitraryAddressCapable", checkBoxArbitaryAddressCapable.Checked.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "AddressClaimStart", numericUpDownAddressClaimStart.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "AddressClaimStop", numericUpDownAddressClaimStop.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "IndustryGroup", numericUpDownIndustryGroup.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "VehicleSystemInstance", numericUpDownVehicleSystemInstance.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "VehicleSystem", numericUpDownVehicleSystem.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "Function", numericUpDownFunction.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "FunctionInstance", numericUpDownFunctionInstance.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "ECUInstance", numericUpDownECUInstance.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "ManufacturersCode", numericUpDownManufacturersCode.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "IdentityNumber", numericUpDownIdentityNumber.Value.ToString() );
            Device.SetSetting( deviceSetting, plchipDevice, "UseStdJ1939Database", checkBoxUseDivJ1939Database.Checked.ToString() );
            DialogResult = DialogResult.OK;
        }

        private void buttonBrowseJ1939Database_Click( object sender, EventArgs e )
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // The dialog starts at the current path when one is set.
            if ( textBoxJ1939Database.Tag != null )
            {
                openFileDialog.FileName = ( string )textBoxJ1939Database.Tag;
            }

            openFileDialog.Filter = "XML Files|*.xml||";
            openFileDialog.Multiselect = false;

            if ( openFileDialog.ShowDialog() == DialogResult.OK )
            {
                // The schema is read from data\Telvotec\J1939 beside the executing assembly. If
                // the file is missing, Add throws and the catch below reports it.
                string schemaPath = Directory.GetParent( Assembly.GetExecutingAssembly().Location ).ToString() + @"\data\Telvotec\J1939\";

                // The file is accepted in two steps. Its root element namespace must equal the
                // target namespace of a schema in the set, and then the whole document must pass
                // Validate with no validation event. Load, parse and schema errors land in the
                // catch.
                try
                {
                    XmlSchemaSet schema = new XmlSchemaSet();
                    schema.Add( null, schemaPath + @"J1939_Database.xsd" );
                    XDocument document = new XDocument();
                    document = XDocument.Load( openFileDialog.FileName );
                    string namespaceString = document.Root.Name.NamespaceName;
                    bool valid = false;

                    foreach ( XmlSchema sche in schema.Schemas() )
                    {
                        if ( namespaceString == sche.TargetNamespace )
                        {
                            valid = true;
                            break;
                        }
                    }

                    if ( valid == false )
                    {
                        MessageBox.Show( string.Format( "Invalid database.", "" ) );
                        return;
                    }

                    bool errors = false;
                    // Any event from the callback, error or warning, marks the file invalid. The
                    // callback only records it, so Validate runs to the end instead of throwing.
                    document.Validate( schema, ( o, evt ) =>
                     {
                         errors = true;
                     } );

                    if ( errors )
                    {
                        MessageBox.Show( string.Format( "Invalid database.", "" ) );
                        return;
                    }

                    textBoxJ1939Database.Tag = openFileDialog.FileName;
                    textBoxJ1939Database.Text = openFileDialog.FileName;
                    // Unchecking the standard box raises its CheckedChanged handler, which enables
                    // the path box.
                    checkBoxUseDivJ1939Database.Checked = false;
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( String.Format( "Invalid database file: {0}", ex.Message ) );
                }
            }
        }

        private void buttonEditJ1939Database_Click( object sender, EventArgs e )
        {
            // The standard database cannot be edited here; edits go only to the user file named by
            // Tag.
            if ( checkBoxUseDivJ1939Database.Checked )
            {
                MessageBox.Show( "Can not modify standard database. \nPlease uncheck \"Use Standard J1939 Database\"" );
            }
            else
            {
                openDatabaseEditor( ( string )textBoxJ1939Database.Tag );
            }
        }

        private void buttonCreate1939Database_Click( object sender, EventArgs e )
        {
            openDatabaseEditor();
        }

        private void comboBoxCanPort_SelectedIndexChanged( object sender, EventArgs e )
        {

            // The name selects the device from plchipConfig.selectedPlchipDevices, and FillForm
            // then runs for that device. With empty text the previous device is kept.
            if ( comboBoxCanPort.Text.Length > 0 )
            {
                plchipDevice = plchipConfig.selectedPlchipDevices[comboBoxCanPort.Text];
            }

            J1939AddInterfaceForm_FillForm();
        }

        private void radioButtonJ1939_CheckedChanged( object sender, EventArgs e )
        {
            // The two handlers mirror each other. Checking J1939 sets NMEA to false, which raises
            // the NMEA handler; that handler sets J1939 to true, already its value, so no further
            // event fires and the chain stops after one hop.
            radioButtonNMEA.Checked = !radioButtonJ1939.Checked;

            ChangeAddressClaimLabels();
        }

        private void radioButtonNMEA_CheckedChanged( object sender, EventArgs e )
        {
            radioButtonJ1939.Checked = !radioButtonNMEA.Checked;

            ChangeAddressClaimLabels();
        }

        /// <summary>
        /// Switches the address-claim labels to the NMEA2000 terms when NMEA is selected. Only the
        /// labels change, while the controls, limits and setting keys stay the same. Industry
        /// Group, Function and Manufacturer Code keep their names in both modes.
        /// </summary>
        private void ChangeAddressClaimLabels()
        {
            if ( radioButtonJ1939.Checked )
            {
                labelVehicleSystemInstance.Text = "Vehicle System Instance";
                labelVehicleSystem.Text = "Vehicle System";
                labelFunctionInstance.Text = "Function Instance";
                labelECUInstance.Text = "ECU Instance";
                labelIdentityNumber.Text = "Identity Number";
            }
            else
            {
                labelVehicleSystemInstance.Text = "System Instance";
                labelVehicleSystem.Text = "Device Class";
                labelFunctionInstance.Text = "Device Instance High";
                labelECUInstance.Text = "Device Instance Low";
                labelIdentityNumber.Text = "Unique Number";
            } 
        }

        private void checkBoxUseDivJ1939Database_CheckedChanged( object sender, EventArgs e )
        {
            if ( checkBoxUseDivJ1939Database.Checked )
            {
                textBoxJ1939Database.Enabled = false;
            }
            else
            {
                textBoxJ1939Database.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps Tag equal to the typed path, so buttonOK_Click and buttonEditJ1939Database_Click
        /// read what the user sees.
        /// </summary>
        private void textBoxJ1939Database_TextChanged( object sender, EventArgs e )
        {
            textBoxJ1939Database.Tag = textBoxJ1939Database.Text;
        }

        /// <summary>
        /// A null fileName opens an empty editor, as Create New does; otherwise the given file is
        /// passed in. The editor's databaseFile is then copied into the path box and its Tag.
        /// </summary>
        internal void openDatabaseEditor( string fileName = null )
        {
            J1939EditDatabaseForm form;

            if ( fileName == null )
            {
                form = new J1939EditDatabaseForm();
            }
            else
            {
                form = new J1939EditDatabaseForm( fileName );
            }

            // The editor is a WPF window, so WindowInteropHelper sets this WinForms form's handle
            // as its owner to tie it to this dialog.
            IntPtr handle = this.Handle;

            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper( form );
            helper.Owner = handle;

            form.Show();

            textBoxJ1939Database.Tag = form.databaseFile;
            textBoxJ1939Database.Text = form.databaseFile;
            form.Close();
        }

        private void labelPreferedAddress_Click( object sender, EventArgs e )
        {

        }

        private void numericUpDownPreferredAddress_ValueChanged( object sender, EventArgs e )
        {

        }
    }
}

/*
 * Lets the user edit the J1939 receive or send settings of one block in a modal WPF window.
 * ShowDialog deep-copies the caller's J1939Properties into newSettings, and all settings edits go
 * to that copy. Choosing an interface loads PGN and SPN definitions from an XML file into
 * uniquePGNs and pgnListView. Mapping an SPN to variables adds a J1939DataRegister to receiveData
 * or sendData, and once any register exists the PGN choice is locked. OK validates the form,
 * builds id and mask for a receive block and renames the block variable if needed; only then does
 * CommitSettings copy the edits into the caller's object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework;
using LDData = Telvotec.LDDLL.LDData;
using System.Windows.Forms;
using VelvoVex.EZLadder.J1939;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Reflection;
using System.Xml.Schema;
using Telvotec.Collections;

namespace GalmeFen.Windows
{
    /// <summary>
    /// Interaction logic for J1939PropertiesWindow.xaml
    /// </summary>
    public partial class J1939PropertiesWindow : Window
    {
        /// <summary>
        /// Block object whose variable name the dialog shows; OK renames its pVarDef when the name
        /// box differs from it.
        /// </summary>
        private LDObj ldObj;
        /// <summary>
        /// Project data that supplies the device settings, variable name validation and the
        /// variable list used for the duplicate-name check.
        /// </summary>
        private LDData ldData;
        /// <summary>
        /// Key/value device properties read from the "OpenSource" entry. The "CAN" key lists the
        /// interfaces, and per-interface "&lt;name&gt;_Type" and "&lt;name&gt;_Path" keys choose
        /// where PGN definitions load from. When this is null, no interface list and no PGN list
        /// are ever built.
        /// </summary>
        private Telvotec.EZLadder.Framework.Targets.DeviceSetting settings;
        /// <summary>
        /// PGNs from the current definition file with their SPN lists filled. pgnListView shows
        /// other instances built by re-running the deferred query, so handlers match into this list
        /// by PGN number to reach the SPNs.
        /// </summary>
        private List<PGN> uniquePGNs = new List<PGN>();
        /// <summary>
        /// SPN that the lower editors bind to. When the SPN is already mapped, this is the
        /// register's own SPN instance, so edits made in those editors land in the register.
        /// </summary>
        private SPN selectedSPN = new SPN();
        /// <summary>
        /// Set only by ShowDialog from its int argument; it decides whether handlers work on
        /// receiveData and receiveDataList or on sendData and sendDataList.
        /// </summary>
        private enumJ1939BlockType type;
        /// <summary>
        /// Qualifies every element name read from the definition file; elements in any other
        /// namespace are not matched by Elements or Element.
        /// </summary>
        private static XNamespace ns = "http://www.telvotec.org/J1939Schema/J1939Schema.xsd";
        /// <summary>
        /// Root element of the loaded definition file; its PGNsAttribute and SPNsAttribute children
        /// feed the PGN and SPN lists.
        /// </summary>
        private XElement basePGNs;
        private IEnumerable<XElement> testing;
        /// <summary>
        /// Items for dataTypeComboBox, filled in the two-argument constructor.
        /// </summary>
        private List<ComboBoxItem> dataStatusEnum = new List<ComboBoxItem>();
        /// <summary>
        /// Caller's object. It stays untouched until CommitSettings runs on a successful OK.
        /// </summary>
        private J1939Properties originalSettings;
        /// <summary>
        /// Deep copy that all dialog edits go into; it is dropped when the window closes without
        /// OK.
        /// </summary>
        private J1939Properties newSettings;

        /// <summary>
        /// Sets up only the XAML controls. The handlers read ldData, ldObj and newSettings, which
        /// stay null here; ShowDialog uses the two-argument constructor and then sets newSettings.
        /// </summary>
        public J1939PropertiesWindow()
        {
            this.InitializeComponent();
        }

        private J1939PropertiesWindow(LDData ldData, LDObj ldObj)
        {
            this.ldData = ldData;
            this.ldObj = ldObj;
            this.InitializeComponent();
            // Must run after InitializeComponent because the result fills interfaceComboBox, which
            // only exists once the XAML is loaded.
            settings = ldData.TargetFunctionInformation.DeviceSettings.GetProperties("OpenSource");

            if(settings!=null)
                if (settings.ContainsKey("CAN"))
                {
                    // Entries are taken exactly as written between commas, for example "CAN1,CAN2"
                    // gives "CAN1" and "CAN2"; no whitespace is trimmed.
                    interfaceComboBox.ItemsSource = settings["CAN"].Split(',');
                }
            dataStatusEnum.Add(new ComboBoxItem { Content = RESOURCES._0 });
            dataStatusEnum.Add(new ComboBoxItem { Content = RESOURCES._1 });
            dataStatusEnum.Add(new ComboBoxItem { Content = RESOURCES._3 });
            dataTypeComboBox.ItemsSource = dataStatusEnum;
        }

        /// <summary>
        /// Builds and shows the dialog over a native parent window. A type of 1 sets up the receive
        /// layout and 2 the send layout; any other value skips both setups. Returns true only when
        /// OK passed every check and committed the edits into j1939PropertySettings.
        /// </summary>
        public static bool ShowDialog(IntPtr parent, LDData ldData, LDObj ldObj, J1939Properties j1939PropertySettings, int type)
        {
            J1939PropertiesWindow J1939PropertiesWindowObj = new J1939PropertiesWindow(ldData, ldObj);

            // Edits go into a separate copy, so cancelling or closing the window leaves the
            // caller's object exactly as it was.
            J1939PropertiesWindowObj.newSettings = DeepCopy(j1939PropertySettings);
            J1939PropertiesWindowObj.originalSettings = j1939PropertySettings;

            if (type == 1)
            {
                J1939PropertiesWindowObj.type = enumJ1939BlockType.J1939_Receive;
                // Binds straight to the copy's list, so after the list is changed in place,
                // Items.Refresh is enough to show the change.
                J1939PropertiesWindowObj.receiveDataList.ItemsSource = J1939PropertiesWindowObj.newSettings.receiveData;
                J1939PropertiesWindowObj.sendDataList.Visibility = Visibility.Hidden;
                J1939PropertiesWindowObj.receivePanel.Visibility = Visibility.Hidden;
                J1939PropertiesWindowObj.sendOptionsGrid.IsEnabled = false;
                J1939PropertiesWindowObj.Title = RESOURCES.Title_RECEIVE_J1939_MESSAGE;

            }
            else if (type == 2)
            {
                J1939PropertiesWindowObj.type = enumJ1939BlockType.J1939_Send;
                J1939PropertiesWindowObj.Title = RESOURCES.Title_SEND_J1939_MESSAGE;
                J1939PropertiesWindowObj.sendOnlyPanel.Visibility = Visibility.Hidden;
                // The send list is bound to newSettings.sendData in the same way as the receive
                // list.
                J1939PropertiesWindowObj.sendDataList.ItemsSource = J1939PropertiesWindowObj.newSettings.sendData;
                J1939PropertiesWindowObj.receiveDataList.Visibility = Visibility.Hidden;
                J1939PropertiesWindowObj.destinationLabel.Visibility = Visibility.Hidden;
                J1939PropertiesWindowObj.dataTypeComboBox.Visibility = Visibility.Hidden;
                J1939PropertiesWindowObj.sendHintText.Visibility = Visibility.Hidden;
            }

            // The parent is a raw window handle rather than a WPF Window, so ownership goes
            // through WindowInteropHelper; this keeps the dialog on top of that native window.
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(J1939PropertiesWindowObj);
            wih.Owner = parent;
            // Only OkButton_Click sets DialogResult to true, so any other way of closing returns
            // false.
            if (J1939PropertiesWindowObj.ShowDialog() == true)
            { 
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks run in order, and any failure returns with the window still open. Some steps have
        /// already written id, mask or destinationAddress into newSettings by then, but
        /// originalSettings changes only at CommitSettings, so nothing reaches the caller.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // A false result returns here without a message box of its own.
            if (!ldData.TargetFunctionInformation.VerifyVarName(variableNameBox.Text))
                return;

            if (interfaceComboBox.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("No device (Interface) selected!");
                return;
            }
            

            switch (type)
            {
                case enumJ1939BlockType.J1939_Receive:

                    // A receive block with no mapped SPN has nothing to deliver, so OK is refused.
                    if (newSettings.receiveData.Count() == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No data to receive has been set!");
                        return;
                    }
                    try
                    {
                        // For a non-broadcast PGN this converts address text with
                        // Convert.ToUInt32. Text such as "N/A", "No data" or an empty box then
                        // throws the FormatException caught below.
                        UpdateDataRegisterIdentity();
                    }
                    catch (FormatException)
                    {
                        System.Windows.Forms.MessageBox.Show("Destination and source addresses must be numeric!");
                        return;
                    }
                    // Stores the raw box text, not the parsed number.
                    newSettings.destinationAddress = destinationAddressBox.Text;
                    break;
                case enumJ1939BlockType.J1939_Send:
                    if (newSettings.sendData.Count() == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("No data to Send has been set!");
                        return;
                    }
                    // A broadcast PGN needs no destination and always passes. Otherwise an empty
                    // box or the placeholder text fails.
                    if (!TryApplyDestinationAddress())
                    {
                        System.Windows.Forms.MessageBox.Show("No destination address has been selected!");
                        return;
                    }
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show("A type of control was selected that could not be identified!");
                    return;
            }


            // Strips leading C, A and N letters of either case. For example, "CAN2" gives "2",
            // "can" gives "" and "CAN12" gives "12".
            newSettings.canPort = newSettings.interfaceName.TrimStart("CANcan".ToCharArray());
            // All returns true for an empty string, so a bare "CAN" passes with an empty port.
            if (!newSettings.canPort.All(Char.IsDigit))
            {
                System.Windows.Forms.MessageBox.Show("Invalid CAN port!  This port must be numeric only!  If there is no port number specified use only the letters \"CAN\" as the interface name.");
                return;
            }
            // The receive options are stored for both block types.
            newSettings.receiveFromSourceAddress = receiveSourceAddressBox.Text;
            // The casts assume the check boxes hold true or false, never null.
            newSettings.receiveFromAll = (bool)receiveAllCheckBox.IsChecked;
            newSettings.receiveOnlyAddressedToThisDevice = (bool)receiveOnlyThisDeviceCheckBox.IsChecked;
            newSettings.receiveAddressedToAnyDevice = receiveAnyDeviceCheckBox.IsChecked == true;

            // The variable is renamed only when the name box differs from the current name; an
            // unchanged name skips both the duplicate check and the rename.
            if (ldObj.pVarDef.sName != variableNameBox.Text)
            {
                if (ldData.varDefList.FindName(variableNameBox.Text) != null)
                {
                    System.Windows.Forms.MessageBox.Show("Variable name already exists, please enter a different variable name.");
                    return;
                }
                else
                {
                    // A null result from the rename leaves the old name in place and keeps the
                    // dialog open.
                    IVarDef tempVarDef = ldData.varDefList.RenameVarDef(ldObj.pVarDef, variableNameBox.Text);
                    if (tempVarDef != null)
                    {
                        // Takes the name RenameVarDef actually set, then updates the block's
                        // displayed variable name to match.
                        ldObj.pVarDef.sName = tempVarDef.sName;
                        ldObj.SetVarName(ldObj.pVarDef.sName);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error renaming variable!");
                        return;
                    }
                }
            }

            // Runs only after every check has passed, so the caller's object is never half-updated
            // by a refused OK.
            CommitSettings();
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Restores the saved state into the controls when the window opens. A saved interface name
        /// means the block was set up before; no saved interface means the defaults in the else
        /// branch are used.
        /// </summary>
        private void BlockWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (ldObj.sVarName != null)
            {
                variableNameBox.Text = ldObj.sVarName;
            }

            if (newSettings.interfaceName != null)
            {
                // The PGN list is filled by the interface-name overload of
                // InterfaceComboBox_SelectionChanged, so the interface is selected before
                // pgnListView is searched.
                interfaceComboBox.SelectedItem = newSettings.interfaceName;

                if (newSettings.blockPGN != null)
                {
                    // List items are separate instances from blockPGN, so the saved PGN is found
                    // by comparing numbers.
                    for (ushort i = 0; i < pgnListView.Items.Count; i++)
                    {
                        PGN newPGN = (PGN)pgnListView.Items.GetItemAt(i);
                        if (newPGN.number == newSettings.blockPGN.number)
                        {
                            pgnListView.SelectedItem = newPGN;
                            pgnListView.ScrollIntoView(pgnListView.SelectedItem);
                            pgnListView.Focus();
                            break;
                        }
                    }
                }
                // Binds the editors even when no list item matched, so they still show the saved
                // blockPGN.
                BindPgnEditors();

                // With any register mapped, the PGN is locked so it cannot change under the
                // existing data.
                if (newSettings.receiveData.Count > 0 || newSettings.sendData.Count > 0)
                {
                    pgnListView.IsEnabled = false;
                }
                // In J1939, PGNs from 0xF000 up are PDU2 broadcast messages that carry no
                // destination address, so the destination controls are turned off.
                if (newSettings.blockPGN.number >= 0xF000)
                {
                    destinationAddressBox.Text = "N/A";
                    destinationGroupBox.IsEnabled = false;
                    sendDestinationAddressBox.Text = "N/A";
                    sendDestinationAddressBox.IsEnabled = false;
                }
                sendDestinationAddressBox.Text = newSettings.destinationAddress;
                destinationAddressBox.Text = newSettings.destinationAddress;
                receiveSourceAddressBox.Text = newSettings.receiveFromSourceAddress;
                receiveAllCheckBox.IsChecked = newSettings.receiveFromAll;
                receiveOnlyThisDeviceCheckBox.IsChecked = newSettings.receiveOnlyAddressedToThisDevice;
                receiveAnyDeviceCheckBox.IsChecked = newSettings.receiveAddressedToAnyDevice;
            }
            else
            {
                // No saved interface: the address boxes show the placeholder text that
                // TryApplyDestinationAddress rejects, and the check boxes get their defaults.
                sendDestinationAddressBox.Text = "No data";
                destinationAddressBox.Text = "No data";
                destinationAddressBox.IsEnabled = false;
                receiveSourceAddressBox.Text = "No data";
                receiveAllCheckBox.IsChecked = true;
                receiveOnlyThisDeviceCheckBox.IsChecked = true;
                receiveAnyDeviceCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Follows the user's PGN choice and shows that PGN's SPNs in spnListView.
        /// </summary>
        private void PGNList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PGN selectedItem = pgnListView.SelectedItem as PGN;
            if (selectedItem == null)
                return;
            // blockPGN is replaced only while no register exists; otherwise the locked PGN stays
            // in place.
            if (newSettings.receiveData.Count == 0 && newSettings.sendData.Count == 0)
            {
                newSettings.blockPGN = selectedItem;
            }
            // The selected list item comes from re-running the deferred query, so it has no SPNs.
            // The matching uniquePGNs entry supplies the filled SPN list.
            if (uniquePGNs.Find((PGN pgn) => pgn.number == selectedItem.number) != null)
            {
                newSettings.blockPGN.spns = uniquePGNs.Find((PGN pgn) => pgn.number == selectedItem.number).spns;
            }
            BindPgnEditors();
            
            // spnListView always shows blockPGN's SPNs, which can differ from the selected item
            // when the PGN is locked.
            spnListView.ItemsSource = newSettings.blockPGN.spns;
        }
        
        /// <summary>
        /// Records the chosen name in the copy, then rebuilds the PGN list for that interface.
        /// </summary>
        private void InterfaceComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            String interfaceName = interfaceComboBox.SelectedValue as String;
            newSettings.interfaceName = interfaceName;
            InterfaceComboBox_SelectionChanged(interfaceName);
        }

        private void MapData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click on item text opens the mapping window; clicks on borders, empty
            // space or scroll bars are ignored.
            if (e.OriginalSource is TextBlock)
                BrowseSelectedVariable();
        }

        private void MapDataButton_Click(object sender, RoutedEventArgs e)
        {
            BrowseSelectedVariable();
        }

        /// <summary>
        /// Opens the variable-map window for the selected SPN and, on acceptance, stores or
        /// replaces one register for that SPN in the list for the block type. Existing variable
        /// names prefill the window; null means none have been chosen yet.
        /// </summary>
        private void MapVariables(string dataVar, string statusVar)
        {
            if (spnListView.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("No SPN Selected!  Cannot Map to Variable!");
                return;
            }
            J1939VariableMapWindow variableMapWindow = new J1939VariableMapWindow();
            variableMapWindow.Owner = Window.GetWindow(this);
            variableMapWindow.dataVariable = dataVar;
            variableMapWindow.statusVariable = statusVar;
            variableMapWindow.LoadData(ldData, ldObj, type);

            // ShowDialog returns bool?, so any result other than false counts as acceptance.
            if (variableMapWindow.ShowDialog() != false)
            {
                String dataVariable = variableMapWindow.dataVariable;
                String statusVariable = variableMapWindow.statusVariable;
                variableMapWindow.Close();

                PGN currentItem = pgnListView.SelectedItem as PGN;
                if (currentItem == null)
                    return;
                // The selection is read again because the map window was modal and the lists may
                // have changed meanwhile.
                SPN tempSPN = (SPN)spnListView.SelectedItem;
                if (tempSPN == null)
                    return;
  
                // Uses the SPN instance held in blockPGN, so the register shares it with the SPN
                // list and editor edits reach the register.
                tempSPN = newSettings.blockPGN.spns.Find(s => s.number == tempSPN.number);
                if (tempSPN == null)
                    return;
                J1939DataRegister tempRegister = new J1939DataRegister();
                tempRegister.spn = tempSPN;
                // Changing the PGN is allowed only while no registers exist. For example, an SPN
                // whose pgn is 61444 cannot be mapped while blockPGN is 65265 and data is already
                // present.
                if ((newSettings.blockPGN != null) && (newSettings.blockPGN.number != tempRegister.spn.pgn))
                {
                    if (newSettings.receiveData.Count() != 0 || newSettings.sendData.Count() != 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Cannot change the P.G.N. while other parameters have already been selected.");
                        return;
                    }
                }
                currentItem = pgnListView.SelectedItem as PGN;
                if (currentItem == null)
                    return;
                // The list item is swapped for its uniquePGNs twin so that blockPGN carries the
                // filled SPN list.
                newSettings.blockPGN = currentItem;
                newSettings.blockPGN = uniquePGNs.Find(pgn => pgn.number == newSettings.blockPGN.number);
                receiveDataList.ItemsSource = newSettings.receiveData;
                receiveDataList.Items.Refresh();
                // A broadcast PGN has no destination, so "only this device" is cleared and the
                // destination controls are set to "N/A".
                if (newSettings.blockPGN.number >= 0xF000)
                {
                    receiveOnlyThisDeviceCheckBox.IsChecked = false;
                    destinationAddressBox.Text = "N/A";
                    destinationGroupBox.IsEnabled = false;
                    sendDestinationAddressBox.Text = "N/A";
                    sendDestinationAddressBox.IsEnabled = false;
                }
                tempRegister.dataVariable = dataVariable;
                tempRegister.statusVariable = statusVariable;
                if (tempRegister.spn == null)
                {
                    System.Windows.Forms.MessageBox.Show("No SPN may mean this PGN has not yet been defined.");
                    return;
                }
                // RemoveAll followed by Add keeps at most one register per SPN number, so mapping
                // an SPN again replaces its variables instead of adding a duplicate.
                if (type == enumJ1939BlockType.J1939_Receive)
                {
                    newSettings.receiveData.RemoveAll(register => register.spn.number == tempSPN.number);
                    newSettings.receiveData.Add(tempRegister);
                    newSettings.receiveData.Sort();
                    receiveDataList.Items.Refresh();
                    pgnListView.IsEnabled = false;
                }
                else if (type == enumJ1939BlockType.J1939_Send)
                {
                    newSettings.sendData.RemoveAll(register => register.spn.number == tempSPN.number);
                    newSettings.sendData.Add(tempRegister);
                    newSettings.sendData.Sort();
                    sendDataList.Items.Refresh();
                    pgnListView.IsEnabled = false;
                }
                // Both lists are refreshed because they share newSettings, whichever list was
                // changed.
                receiveDataList.Items.Refresh();
                sendDataList.Items.Refresh();
            }
        }

        /// <summary>
        /// Loads the PGN and SPN definitions for one interface. "&lt;name&gt;_Type" set to "XML"
        /// reads the file named by "&lt;name&gt;_Path" after checking it against J1939Schema.xsd;
        /// any other type value reads J1939Schema.xml from the install folder. Without a type key,
        /// or with null settings, nothing is loaded and the PGN list stays as it was.
        /// </summary>
        private void InterfaceComboBox_SelectionChanged(String iDevice)
        {
            // The folder holding this assembly, with a trailing backslash, where the schema and
            // the built-in definition file are expected.
            String sTargetInstallDir = System.IO.Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString() + "\\";
            if (settings != null)
            {
                if (settings.ContainsKey(iDevice + "_Type"))
                {
                    if (settings[iDevice + "_Type"] == "XML")
                    {
                        if (settings.ContainsKey(iDevice + "_Path"))
                        {
                            try
                            {
                                XmlSchemaSet sc = new XmlSchemaSet();                              
                                // A null target namespace makes the set use the schema's own
                                // targetNamespace, which the loop below compares against.
                                sc.Add(null, sTargetInstallDir + "J1939Schema.xsd");                
                                XDocument targetXmlDoc = new XDocument(); 
                                targetXmlDoc = XDocument.Load(settings[iDevice + "_Path"]);
                                // The root element's namespace must equal a target namespace in
                                // the schema set; otherwise the file is refused before full
                                // validation.
                                string schemaVersion = targetXmlDoc.Root.Name.NamespaceName;
                                
                                //Boolean that returns true or false if target matches schema
                                Boolean targetMatchesSchema = false;
                                foreach (XmlSchema targetSchema in sc.Schemas())
                                { 
                                    if (schemaVersion == targetSchema.TargetNamespace)
                                    {
                                        targetMatchesSchema = true;
                                        break;
                                    }
                                }

                                if (!targetMatchesSchema)
                                {
                                    System.Windows.Forms.MessageBox.Show(String.Format("A Root element namespace not contained in J1939Schema.xsd file found. Target file must contain root element namespace of http://www.telvotec.org/J1939Schema/J1939Schema.xsd"));
                                    return;
                                }
                            
                                // Check the schema and return an error if there was a problem
                                Boolean schemaError = false;
                                // The handler runs for every error or warning that validation
                                // reports, so any report at all counts as failure.
                                targetXmlDoc.Validate(sc, (sender, errors) =>
                                { schemaError = true; });

                                if (schemaError)
                                {
                                    System.Windows.Forms.MessageBox.Show(String.Format("The target .xml file is not valid and does not adhere to the .xsd file listed in the element."));
                                    return;
                                }
                            }
                            catch (Exception Source)
                            {
                                System.Windows.Forms.MessageBox.Show(String.Format("{0}", Source.Message));
                                return;
                            }
                            //Only get to this code if settings contain path and schema check is good.
                            basePGNs = XElement.Load(settings[iDevice + "_Path"]);
                        }
                    }
                    else
                    {
                        //Loading my internal schema, this should never fail, if it does
                        //something is wrong on my end.
                        basePGNs = XElement.Load(sTargetInstallDir + "J1939Schema.xml");
                    }
                }
                else
                {
                    // No type key for this interface: the method returns with uniquePGNs and the
                    // list left unchanged.
                    return;
                }

                //Creates out PGN List to populate
                testing = basePGNs.Elements();
                // Elements never returns null, so this check does not stop the build.
                if (testing == null)
                    return;
                // Orders by the element text, so the order is lexical: "100" sorts before "99".
                // The query is deferred, and each enumeration builds new PGN objects.
                var query = from records in basePGNs.Elements(ns + "PGNsAttribute")
                            orderby records.Element(ns + "pgn").Value
                            select new PGN()
                            {
                                // Convert throws on text that is not a number or boolean, and a
                                // missing element fails at .Value. Neither case is caught here.
                                number = System.Convert.ToInt32(records.Element(ns + "pgn").Value),
                                broadcastRate = System.Convert.ToInt32(records.Element(ns + "broadcast").Value),
                                priority = System.Convert.ToInt32(records.Element(ns + "priority").Value),
                                dataLength = System.Convert.ToInt32(records.Element(ns + "datalength").Value),
                                transportType = records.Element(ns + "transport").Value,
                                NMEAMessage = System.Convert.ToBoolean(records.Element(ns + "NMEA").Value),
                                fastPacket = System.Convert.ToBoolean(records.Element(ns + "FP").Value),
                                description = records.Element(ns + "Description").Value

                            };
                // Cleared first so that lookups by number only find PGNs from the file just
                // loaded.
                uniquePGNs.Clear();
                foreach (var pgn in query)
                {
                    // SPNs are matched to their PGN by text against the PGN number's default
                    // formatting, so a pgn written as "061444" would not match 61444. SPNs are
                    // then ordered numerically by number.
                    IEnumerable<XElement> result = basePGNs.Elements(ns + "SPNsAttribute").Where(records => ((records.Element(ns + "pgn").Value) == pgn.number.ToString())).OrderBy(records => Convert.ToInt32(records.Element(ns + "number").Value));

                    var query2 = from records in result
                                 select new SPN()
                                 {
                                     pgn = System.Convert.ToInt32(records.Element(ns + "pgn").Value),
                                     number = System.Convert.ToInt32(records.Element(ns + "number").Value),
                                     description = records.Element(ns + "Description").Value,
                                     startByte = System.Convert.ToInt16(records.Element(ns + "start_byte").Value),
                                     startBit = System.Convert.ToInt16(records.Element(ns + "bit_start").Value),
                                     bitLength = System.Convert.ToInt16(records.Element(ns + "bit_length").Value),
                                     dataType = records.Element(ns + "data_type").Value,
                                     gain = System.Convert.ToSingle(records.Element(ns + "gain").Value),
                                     offset = System.Convert.ToSingle(records.Element(ns + "offset").Value),
                                 };
                    foreach (var spn in query2)
                    {
                        // Fills the spns of the instance kept in uniquePGNs; the instances later
                        // shown by pgnListView never get these SPNs.
                        pgn.spns.Add(spn);
                    }
                    // uniquePGNs is cleared before this loop, so Find returns the PGN from the
                    // current definition file.
                    uniquePGNs.Add(pgn);
                }

                // Binds the deferred query itself, so the list builds its own PGN objects; that is
                // why other code matches to uniquePGNs by number.
                pgnListView.ItemsSource = query;
            }
        }

        /// <summary>
        /// Despite its name, this reacts to receiveOnlyThisDeviceCheckBox. "Only this device" and
        /// "any device" exclude each other, and either one makes the destination box unused.
        /// </summary>
        private void sourceSystemAll_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)receiveOnlyThisDeviceCheckBox.IsChecked)
            {
                receiveAnyDeviceCheckBox.IsChecked = false;
                destinationAddressBox.IsEnabled = false;
                return;
            }
            else
                destinationAddressBox.IsEnabled = true;
        }

        /// <summary>
        /// Reacts to receiveAllCheckBox: receiving from every source makes the source address box
        /// unused.
        /// </summary>
        private void specificSourceAll_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)receiveAllCheckBox.IsChecked)
            {
                receiveSourceAddressBox.IsEnabled = false;
                return;
            }
            else
                receiveSourceAddressBox.IsEnabled = true;
        }

        /// <summary>
        /// Mirror of sourceSystemAll_Checked: "any device" clears "only this device" and disables
        /// the destination box.
        /// </summary>
        private void addressedMessagesOnlyCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)receiveAnyDeviceCheckBox.IsChecked)
            {
                receiveOnlyThisDeviceCheckBox.IsChecked = false;
                destinationAddressBox.IsEnabled = false;
                return;
            }
            else
                destinationAddressBox.IsEnabled = true;
        }

        /// <summary>
        /// Binds the SPN editors to the chosen SPN. A null selection binds them to null, which
        /// clears them.
        /// </summary>
        private void SPNList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedSPN = spnListView.SelectedItem as SPN;
            if (selectedSPN == null)
            {
                BindPgnEditors();
                return;
            }
            // When the SPN is already mapped, the register's SPN instance is used so that editor
            // changes are stored with the register.
            if (type == enumJ1939BlockType.J1939_Receive)
            {
                foreach (J1939DataRegister dataReg in newSettings.receiveData)
                {
                    if (dataReg.spn.number == selectedSPN.number)
                    {
                        selectedSPN = dataReg.spn;
                        BindPgnEditors();
                        return;
                    }
                }
            }
            else
            {
                foreach (J1939DataRegister dataReg in newSettings.sendData)
                {
                    if (dataReg.spn.number == selectedSPN.number)
                    {
                        selectedSPN = dataReg.spn;
                        BindPgnEditors();
                        return;
                    }
                }
            }
            BindPgnEditors();
        }

        private void messageDataValueList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectSpnInList();
        }
        
        private void dataValueList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectSpnInList();
        }

        /// <summary>
        /// Selects in spnListView the SPN of the register chosen in the receive or send list, which
        /// keeps the two lists in step.
        /// </summary>
        internal void SelectSpnInList()
        {
            if (type == enumJ1939BlockType.J1939_Receive)
                if (receiveDataList.SelectedItem == null)
                    return;
            if (type == enumJ1939BlockType.J1939_Send)
                if (sendDataList.SelectedItem == null)
                    return;

            J1939DataRegister newDataRegister;
            if (type == enumJ1939BlockType.J1939_Receive)
            {
                newDataRegister = (J1939DataRegister)(receiveDataList.SelectedItem);
            }
            else
            {
                newDataRegister = (J1939DataRegister)(sendDataList.SelectedItem);

            }
            // Registers and list items can be different instances, so the SPN is found by
            // comparing numbers.
            for (ushort i = 0; i < spnListView.Items.Count; i++)
            {
                SPN newSPN = (SPN)spnListView.Items.GetItemAt(i);
                if (newSPN.number == newDataRegister.spn.number)
                {
                    spnListView.SelectedItem = newSPN;
                    spnListView.ScrollIntoView(spnListView.SelectedItem);
                    spnListView.Focus();
                    break;
                }
            }

            BindPgnEditors();
        }

        private void dataValueList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditSelectedVariable();
        }

        private void messageDataValueList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditSelectedVariable();
        }

        /// <summary>
        /// Maps the SPN selected in spnListView. An existing register prefills its variable names;
        /// otherwise the map window opens empty.
        /// </summary>
        internal void BrowseSelectedVariable()
        {
            SPN spn = spnListView.SelectedItem as SPN;
            if (spnListView.SelectedItem == null)
                return;
            J1939DataRegister lookingFor;
            if (type == enumJ1939BlockType.J1939_Receive)
            {
                lookingFor = newSettings.receiveData.Find(x => x.spn.number == spn.number);
            }
            else
            {
                lookingFor = newSettings.sendData.Find(x => x.spn.number == spn.number);
            }
            if (lookingFor != null)
            {
                MapVariables(lookingFor.dataVariable.ToString(), lookingFor.statusVariable.ToString());
            }
            else
            {
                MapVariables(null, null);
            }
        }

        /// <summary>
        /// Reopens the map window for the register selected in the data list, prefilled with its
        /// current variable names.
        /// </summary>
        internal void EditSelectedVariable()
        {
            if ((type == enumJ1939BlockType.J1939_Receive))
                if (receiveDataList.SelectedItem == null)
                    return;
            if ((type == enumJ1939BlockType.J1939_Send))
                if (sendDataList.SelectedItem == null)
                    return;

            J1939DataRegister newDataRegister;
            if ((type == enumJ1939BlockType.J1939_Receive))
            {
                newDataRegister = (J1939DataRegister)(receiveDataList.SelectedItem);
            }
            else
            {
                newDataRegister = (J1939DataRegister)(sendDataList.SelectedItem);
            }
            MapVariables(newDataRegister.dataVariable.ToString(), newDataRegister.statusVariable.ToString());
        }


        /// <summary>
        /// Builds newSettings.id and newSettings.mask for a receive block from the PGN and the
        /// address options. Address text is parsed with Convert.ToUInt32, and a FormatException
        /// goes to OkButton_Click.
        /// </summary>
        internal void UpdateDataRegisterIdentity()
        {
            if (newSettings.blockPGN.number < 0xF000)
            {
                // For a PGN below 0xF000, for example 0xEF00: "0x18" plus "EF00" gives "0x18EF00".
                // Cutting two characters gives "0x18EF", which drops the low byte that J1939 uses
                // for the destination address in PDU1 PGNs.
                StringBuilder newIDFormat = new StringBuilder("0x18");
                newIDFormat.AppendFormat("{0:X4}", newSettings.blockPGN.number);
                bool specificDestination = receiveOnlyThisDeviceCheckBox.IsChecked == false && receiveAnyDeviceCheckBox.IsChecked == false;
                // Must run before any address is appended, because it trims the low byte of the
                // PGN.
                newIDFormat.Length = newIDFormat.Length - 2;
                if (specificDestination)
                {
                    // Example: destination text "37" parses to 37, which becomes "25", so
                    // "25000000" is appended. X2 is a minimum width, so a value over 255 such as
                    // 300 gives "12C".
                    newIDFormat.AppendFormat("{0:X2}000000", Convert.ToUInt32(destinationAddressBox.Text));
                }
                else
                {
                    newIDFormat.Append("00000000");
                }

                // Source text is appended in the same way, for example "3" gives "03000000"; with
                // "receive from all" checked, zeros are appended instead.
                if (receiveAllCheckBox.IsChecked == false)
                {
                    newIDFormat.AppendFormat("{0:X2}000000", Convert.ToUInt32(receiveSourceAddressBox.Text));
                }
                else
                {
                    newIDFormat.Append("00000000");
                }

                newSettings.id = newIDFormat.ToString();

                // Masks by case: destination and source both set gives "0", only destination gives
                // "7F", only source gives "7FFF", and neither gives "7F7F7F".
                if (specificDestination && receiveAllCheckBox.IsChecked == false)
                {
                    newSettings.mask = "0";
                }
                else if (specificDestination)
                {
                    newSettings.mask = "7F";
                }
                else if (receiveAllCheckBox.IsChecked == false)
                {
                    newSettings.mask = "7FFF";
                }
                else
                    newSettings.mask = "7F7F7F";

            }
            else
            {
                // For a broadcast PGN the full PGN is kept: 0xFEF1 gives "0x18FEF100000000". No
                // destination or source text is parsed, so this branch never throws.
                StringBuilder newIDFormat = new StringBuilder("0x18");
                newIDFormat.AppendFormat("{0:X4}00000000", newSettings.blockPGN.number);
                newSettings.id = newIDFormat.ToString();

                // Receiving from all sources gives "7F"; otherwise the mask is "0".
                if (receiveAllCheckBox.IsChecked == true)
                {
                    newSettings.mask = "7F";
                }
                else
                {
                    newSettings.mask = "0";
                }

            }
        }

        /// <summary>
        /// Both lists are refreshed because the register was removed in place from the list bound
        /// to one of them.
        /// </summary>
        private void DeleteSPN_Button_Click(object sender, RoutedEventArgs e)
        {
            RemoveSelectedDataRegister();
            receiveDataList.Items.Refresh();
            sendDataList.Items.Refresh();
        }

        /// <summary>
        /// Removes every register for the selected SPN number. When the list becomes empty, the PGN
        /// is unlocked and set to the list's current selection, matched to uniquePGNs so that it
        /// has its SPNs.
        /// </summary>
        internal void RemoveSelectedDataRegister()
        {
            if (type == enumJ1939BlockType.J1939_Receive)
            {
                if (receiveDataList.SelectedItem != null)
                {
                    J1939DataRegister tempReg = (J1939DataRegister)receiveDataList.SelectedItem;
                    newSettings.receiveData.RemoveAll(record => record.spn.number == tempReg.spn.number);
                    // With no registers left, the destination controls are reset to the
                    // placeholder and the PGN list is enabled again.
                    if (newSettings.receiveData.Count == 0)
                    {
                        newSettings.blockPGN = null;
                        // The list item has no SPNs, so it is swapped for the uniquePGNs entry
                        // with the same number.
                        newSettings.blockPGN = (PGN)pgnListView.SelectedItem;
                        newSettings.blockPGN = uniquePGNs.Find(epgn => epgn.number == newSettings.blockPGN.number);
                        destinationAddressBox.Text = "No data";
                        destinationGroupBox.IsEnabled = true;
                        pgnListView.IsEnabled = true;
                    }
                }
            }
            else if (type == enumJ1939BlockType.J1939_Send)
            {
                if (sendDataList.SelectedItem != null)
                {
                    J1939DataRegister tempReg = (J1939DataRegister)sendDataList.SelectedItem;
                    // The send branch does the same, keyed on sendData and the send destination
                    // box.
                    newSettings.sendData.RemoveAll(record => record.spn.number == tempReg.spn.number);
                    if (newSettings.sendData.Count == 0)
                    {
                        newSettings.blockPGN = null;
                        newSettings.blockPGN = (PGN)pgnListView.SelectedItem;
                        newSettings.blockPGN = uniquePGNs.Find(record => record.number == newSettings.blockPGN.number);
                        pgnListView.IsEnabled = true;
                        sendDestinationAddressBox.Text = "No data";
                        sendDestinationAddressBox.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the send destination text. A PGN below 0xF000 needs real text, so an empty box,
        /// whitespace or "No data" returns false; a broadcast PGN stores "N/A" and always succeeds.
        /// </summary>
        internal bool TryApplyDestinationAddress()
        {
            if (newSettings.blockPGN.number < 0xF000)
            {
                if (String.IsNullOrWhiteSpace(sendDestinationAddressBox.Text) || sendDestinationAddressBox.Text == "No data")
                    return false;
                newSettings.destinationAddress = sendDestinationAddressBox.Text;
            }
            else
                newSettings.destinationAddress = "N/A";

            return true;
        }

        /// <summary>
        /// Copies an object graph by writing it with DataContractSerializer and reading it back, so
        /// the copy shares no objects with the source. T must be serializable by that serializer,
        /// or the call throws.
        /// </summary>
        internal static T DeepCopy<T>(T @this)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The arguments set no known types, a graph limit of int.MaxValue, extension data
                // kept, object references preserved and no surrogate. Preserving references keeps
                // shared or cyclic objects shared inside the copy.
                DataContractSerializer serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);
                serializer.WriteObject(stream, @this);
                // Rewinds to the start so that ReadObject reads the bytes just written.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Writes the edits into the caller's existing objects, field by field, so any reference
        /// the caller holds to originalSettings or its blockPGN stays valid.
        /// </summary>
        internal void CommitSettings()
        {
            // Only the listed PGN fields are copied; the original PGN's description and spns are
            // left as they were.
            originalSettings.blockPGN.number = newSettings.blockPGN.number;
            originalSettings.blockPGN.broadcastRate = newSettings.blockPGN.broadcastRate;
            originalSettings.blockPGN.priority = newSettings.blockPGN.priority;
            originalSettings.blockPGN.dataLength = newSettings.blockPGN.dataLength;
            originalSettings.blockPGN.transportType = newSettings.blockPGN.transportType;
            originalSettings.blockPGN.PGNAccess = newSettings.blockPGN.PGNAccess;
            originalSettings.blockPGN.priorityAccess = newSettings.blockPGN.priorityAccess;
            originalSettings.blockPGN.broadcastRateAccess = newSettings.blockPGN.broadcastRateAccess;
            originalSettings.blockPGN.NMEAMessage = newSettings.blockPGN.NMEAMessage;
            originalSettings.blockPGN.fastPacket = newSettings.blockPGN.fastPacket;
            originalSettings.canPort = newSettings.canPort;
            originalSettings.destinationAddress = newSettings.destinationAddress;
            originalSettings.interfaceName = newSettings.interfaceName;
            originalSettings.id = newSettings.id;
            originalSettings.mask = newSettings.mask;
            // The lists are assigned by reference, so after commit the caller's object and the
            // copy share the same receiveData and sendData lists.
            originalSettings.receiveData = newSettings.receiveData;
            originalSettings.sendData = newSettings.sendData;
            originalSettings.receiveFromSourceAddress = newSettings.receiveFromSourceAddress;
            originalSettings.receiveFromAll = newSettings.receiveFromAll;
            originalSettings.receiveOnlyAddressedToThisDevice = newSettings.receiveOnlyAddressedToThisDevice;
            originalSettings.receiveAddressedToAnyDevice = newSettings.receiveAddressedToAnyDevice;
        }

        /// <summary>
        /// Points the PGN editors at the current blockPGN and the SPN editors at selectedSPN.
        /// Because both belong to newSettings, editing through these controls changes only the copy
        /// until CommitSettings.
        /// </summary>
        internal void BindPgnEditors()
        {
            pgnNameBox.DataContext = newSettings.blockPGN;
            pgnRateBox.DataContext = newSettings.blockPGN;
            nmeaCheckBox.DataContext = newSettings.blockPGN;
            priorityAccessCheckBox.DataContext = newSettings.blockPGN;
            fastPacketCheckBox.DataContext = newSettings.blockPGN;

            // A null selectedSPN clears the SPN editors.
            spnNameBox.DataContext = selectedSPN;
            spnDescriptionBox.DataContext = selectedSPN;
            dataTypeComboBox.DataContext = selectedSPN;
        }
    }
}

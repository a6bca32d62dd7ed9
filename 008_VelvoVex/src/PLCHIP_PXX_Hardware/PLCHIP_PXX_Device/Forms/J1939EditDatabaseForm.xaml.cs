/*
 * Loads a J1939 database XML file into an editable list of PGN objects, each holding its SPNs,
 * shows them in two linked data grids, and writes the list back as XML. Show validates the file
 * against an XSD from the application's data folder, loads it, fills the combo box lists and binds
 * the PGN grid before opening the window modally. isXMLDataValid sets database and j1939database,
 * and getDataFromXML reads from the latter. Saving rebuilds the whole document from pgnList and
 * then moves every element into the namespace held by ns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using VelvoVex.EZLadder.J1939;
using System.Xml.Schema;
using System.Windows.Markup;
using System.Globalization;
using WForms = System.Windows.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <SUMMARY>
    /// Interaction logic for J1939EditDatabaseForm.xaml
    /// </SUMMARY>
    public partial class J1939EditDatabaseForm : Window
    {
        /// <summary>
        /// database holds the copy loaded during validation; j1939database is a second load of the
        /// same file that the reading queries use.
        /// </summary>
        XDocument database;
        XElement j1939database;
        /// <summary>
        /// Reading queries match only elements in this namespace, so a file whose elements use
        /// another namespace yields no PGNs.
        /// </summary>
        static XNamespace ns = "j1939-schemas-telvotec-com";
        string XMLdataPath;
        public string databaseFile { get; set; }
        public List<PGN> pgnList { get; set; }
        List<ComboBoxItem> transportTypeList;
        List<ComboBoxItem> dataTypeList;

        public J1939EditDatabaseForm()
        {
            InitializeComponent();
            pgnList = new List<PGN>();
            // Built from the executing assembly's folder; the trailing backslash lets file names
            // be appended directly.
            XMLdataPath = (Directory.GetParent(Assembly.GetExecutingAssembly().Location)) + "\\data\\Telvotec\\J1939\\";
        }
        public J1939EditDatabaseForm(string databaseFile)
            : this()
        {
            this.databaseFile = databaseFile;
        }
        public bool Show()
        {
            // With a null file name, Path.GetFullPath throws inside isXMLDataValid, which returns
            // false. No message is shown and the list stays empty.
            if (!isXMLDataValid() ) {
                if(databaseFile != null && databaseFile != ""){
                    // Clearing the name makes a later Save go through Save As, and one empty PGN
                    // row is seeded.
                    WForms.MessageBox.Show("Invalid database file name. Creating a new database.");
                    databaseFile = null;
                    pgnList.Add (new PGN());
                }
            }else {
                getDataFromXML();
            }
            // Combo box items are rebuilt on every call.
            transportTypeList = new List<ComboBoxItem>();
            transportTypeList.Add(new ComboBoxItem { Content = "NONE" });
            transportTypeList.Add(new ComboBoxItem { Content = "BAM" });
            transportTypeList.Add(new ComboBoxItem { Content = "DIRECT_CONNECT" });
            comboboxTransportType.ItemsSource = transportTypeList;

            dataTypeList = new List<ComboBoxItem>();
            dataTypeList.Add(new ComboBoxItem { Content = "STANDARD_DATA_TYPE" });
            dataTypeList.Add(new ComboBoxItem { Content = "STATE_DATA_TYPE" });
            dataTypeList.Add(new ComboBoxItem { Content = "NON_STANDARD_DATA" });
            comboboxDataType.ItemsSource = dataTypeList;
            dataGridPGN.ItemsSource = pgnList; 
            // Blocks until the window closes; the method returns true in every case.
            ShowDialog();

            return true;
        }
        internal bool isXMLDataValid()
        {
            try
            {
                XmlSchemaSet schemas = new XmlSchemaSet();
                // A missing schema file throws here and is caught, giving false.
                schemas.Add(null, XMLdataPath + "J1939_Database.xsd");

                database = new XDocument();
                database = XDocument.Load(Path.GetFullPath(databaseFile));

                // The root's namespace must equal the target namespace of a loaded schema,
                // otherwise the file is rejected without running validation.
                string rootNamespace = database.Root.Name.NamespaceName;
                bool namespaceFound = false;
                foreach (XmlSchema schema in schemas.Schemas())
                {
                    if (rootNamespace == schema.TargetNamespace)
                    {
                        namespaceFound = true;
                        break;
                    }
                }
                if (!namespaceFound)
                {
                    return false;
                }

                bool errors = false;
                // The handler sets the flag for every validation event it receives, whatever its
                // severity.
                database.Validate(schemas, (o, e) =>
                {
                    errors = true;
                });
                if (errors)
                {
                    return false;
                }
            }
            catch
            {
                // Any exception from loading the schema or the file, or from a null name, is
                // reported only as invalid data.
                return false;
            }

            // This second load is outside the try block, so a failure here propagates to the
            // caller.
            j1939database = XElement.Load(Path.GetFullPath(databaseFile));
            return true;

        }
        internal void getDataFromXML()
        {
            // Each J1939_PGN element must contain all of these children; a missing one makes
            // .Value throw. Integer and boolean conversions use the current culture.
            var pgns = (from parameter in j1939database.Elements(ns + "J1939_PGN")
                        select new PGN
                        {
                            description = parameter.Element(ns + "Description").Value,
                            number = Convert.ToInt32(parameter.Element(ns + "PGN").Value),
                            broadcastRate = Convert.ToInt32(parameter.Element(ns + "RepititionRate").Value),
                            priority = Convert.ToInt32(parameter.Element(ns + "DefaultPriority").Value),
                            dataLength = Convert.ToInt32(parameter.Element(ns + "DataLength").Value),
                            NMEAMessage = Convert.ToBoolean(parameter.Element(ns + "NMEAMessage").Value),
                            transportType = parameter.Element(ns + "TransportType").Value,
                            fastPacket = Convert.ToBoolean(parameter.Element(ns + "FastPacket").Value),
                        });
            // The query runs lazily as this loop enumerates it. For each PGN, every
            // J1939_Parameter element is scanned again, and SPNs are matched by text, so a PGN
            // value of "0061444" would not match number 61444.
            foreach (PGN pgn in pgns)
            {
                pgnList.Add(pgn);
                var spns = (from parameter in j1939database.Elements(ns + "J1939_Parameter")
                            where parameter.Element(ns + "PGN").Value == pgn.number.ToString()
                            select new SPN
                            {
                                description = parameter.Element(ns + "Parameter").Value,
                                pgn = Convert.ToInt32(parameter.Element(ns + "PGN").Value),
                                number = Convert.ToInt32(parameter.Element(ns + "SPN").Value),
                                startByte = Convert.ToInt32(parameter.Element(ns + "StartByte").Value),
                                startBit = Convert.ToInt32(parameter.Element(ns + "StartBit").Value),
                                bitLength = Convert.ToInt32(parameter.Element(ns + "BitLength").Value),
                                dataType = parameter.Element(ns + "DataType").Value,
                                gain = (float)Convert.ToDecimal(parameter.Element(ns + "Gain").Value, CultureInfo.InvariantCulture),
                                offset = (float)Convert.ToDecimal(parameter.Element(ns + "Offset").Value, CultureInfo.InvariantCulture),
                            });
                foreach (SPN spn in spns)
                {
                    pgn.spns.Add(spn);
                }
            }
        }
        internal void saveParametersToXML(string path)
        {
            if (pgnList != null)
            {
                // Same value as the static field, which this local shadows.
                XNamespace ns = "j1939-schemas-telvotec-com";
                // Elements are created without a namespace and moved into ns at the end. The root
                // also declares the xsi prefix.
                XDocument tempdatabase = new XDocument(
                       new XDeclaration("1.0", "UTF-8", "yes"),
                       new XElement("J1939_Database",
                           new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                           from pgn in pgnList
                           select new XElement("J1939_PGN",
                                "",
                                new XElement("Description", pgn.description),
                                new XElement("PGN", pgn.number),
                                new XElement("RepititionRate", pgn.broadcastRate),
                                new XElement("DefaultPriority", pgn.priority),
                                new XElement("DataLength", pgn.dataLength),
                                new XElement("NMEAMessage", pgn.NMEAMessage),
                                new XElement("FastPacket", pgn.fastPacket),
                                new XElement("TransportType", pgn.transportType)
                           )
                       )
                );
                // SPN elements are appended after all PGN elements.
                foreach (PGN pgn in pgnList)
                {
                    foreach (SPN spn in pgn.spns)
                    {
                        // The SPN takes its parent's current number, so an edited PGN number
                        // carries to its SPNs, both in memory and in the file.
                        spn.pgn = pgn.number;
                        XElement tempspn = new XElement("J1939_Parameter",
                                "",
                                new XElement("Parameter", spn.description),
                                new XElement("PGN", spn.pgn),
                                new XElement("SPN", spn.number),
                                new XElement("StartByte", spn.startByte),
                                new XElement("StartBit", spn.startBit),
                                new XElement("BitLength", spn.bitLength),
                                new XElement("DataType", spn.dataType),
                                new XElement("Gain", spn.gain),
                                new XElement("Offset", spn.offset)
                        );
                        tempdatabase.Root.Add(tempspn);
                    }
                }
                // Runs after every element is added, so the SPN elements get the namespace too;
                // attributes are not changed.
                XMLHelper.SetDefaultXmlNamespace(tempdatabase.Root, ns);
                // An existing file at the path is overwritten.
                tempdatabase.Save(Path.GetFullPath(path));
            }
        }
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }
        private void dataGridPGN_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the selected item is not a PGN, the cast throws and the empty catch leaves the
            // SPN grid showing the previous list.
            if (dataGridPGN.SelectedItem != null)
            {
                try
                {
                    var pgn = (PGN)dataGridPGN.SelectedItem;
                    // The SPN grid edits the selected PGN's own list, so changes are saved with
                    // that PGN.
                    dataGridSPN.ItemsSource = pgn.spns;
                }
                catch { }
            }
        }
        private void buttonSaveAs_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new WForms.SaveFileDialog();
            fileDialog.Filter = "XML Files|*.xml||";
            if (fileDialog.ShowDialog() == WForms.DialogResult.OK)
            {
                saveParametersToXML(fileDialog.FileName);
                // Later plain Saves then write to this file after confirmation.
                databaseFile = fileDialog.FileName;
            }
        }
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            // With no file name, Save behaves as Save As.
            if (string.IsNullOrEmpty(databaseFile))
            {
                buttonSaveAs_Click(sender, e);
            }
            else
            {
                if (MessageBox.Show("Are you sure you? This will overwrite the existing file.", "Save File Confirmation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    saveParametersToXML(databaseFile);
                }
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to exit?", "Close File Confirmation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
            {
                // Cancelling keeps the window open, and unsaved edits are kept.
                e.Cancel = true;
            }
        }

    }
}

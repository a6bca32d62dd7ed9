/*
 * Lets the user map a data variable and a status variable for a J1939 receive or send block,
 * either by typing the names or by picking them in a variable browse dialog. The caller sets
 * dataVariable and statusVariable, then calls LoadData. LoadData copies those values into the text
 * boxes, stores the block data and block type, and labels the fields for the direction. The browse
 * handlers go through SelectVariable, whose filter depends on that stored block type. The OK
 * handler writes the text back to the properties and closes with a true result only once
 * ValidateVariables accepts the pair.
 */
#pragma warning disable 1591

namespace GalmeFen.Windows {
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using DW.WPFToolkit;
    using Telvotec.LDDLL;
    using Telvotec.EZLadder.Framework;
    using LDData = Telvotec.LDDLL.LDData;
    using Telvotec;
    using Telvotec.EZLadder.Framework.LDObjs;
    using System.Windows.Markup;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Interaction logic for J1939VariableMapWindow.xaml
    /// </summary>
    public partial class J1939VariableMapWindow: global::System.Windows.Window {
        
        /// <summary>
        /// Variable data whose variable list is the browse dialog's source and is also used for
        /// name lookups during validation.
        /// </summary>
        private LDData m_pLDData;
        
        private LDObj m_pLDObj;
        
        /// <summary>
        /// Stays at the enum's default of zero until LoadData runs, and that value matches no case
        /// in SelectVariable or ValidateVariables.
        /// </summary>
        private enumJ1939BlockType m_nBlockType;
        
        /// <summary>
        /// public constructor
        /// </summary>
        public J1939VariableMapWindow() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// private constructor
        /// </summary>
        private J1939VariableMapWindow(LDData ldData, LDObj ldObj) {
            // Stores the data and object without setting the block type or filling any text;
            // LoadData is what fills the fields.
            this.m_pLDData = ldData;
            this.m_pLDObj = ldObj;
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Backing store for dataVariable, read by LoadData for the initial text and overwritten
        /// from the text box when OK is pressed.
        /// </summary>
        private string m_sDataVariable;
        
        private string m_sStatusVariable;
        
        public string dataVariable {
            get {
                return this.m_sDataVariable;
            }
            set {
                this.m_sDataVariable = value;
            }
        }
        
        public string statusVariable {
            get {
                return this.m_sStatusVariable;
            }
            set {
                this.m_sStatusVariable = value;
            }
        }
        
        /// <summary>
        /// Must be called after dataVariable and statusVariable are set, because it copies them
        /// into the text boxes at once. Any block type other than J1939_Receive, including NotUsed,
        /// gets the Send labels.
        /// </summary>
        public void LoadData(LDData ldData, LDObj ldObj, enumJ1939BlockType blockType) {
            this.m_pLDData = ldData;
            this.m_pLDObj = ldObj;
            this.m_nBlockType = blockType;
            this.dataTextBox.Text = this.dataVariable;
            this.statusTextBox.Text = this.statusVariable;
            if ((blockType == enumJ1939BlockType.J1939_Receive)) {
                this.dataLabel.Content = "Receive Data Block Variable:";
                this.statusLabel.Content = "Receive Status Block Variable:";
            }
            else {
                this.dataLabel.Content = "Send Data Block Variable:";
                this.statusLabel.Content = "Send Status Block Variable:";
            }
        }
        
        /// <summary>
        /// A null result, returned when the dialog gives back no variable, leaves the status text
        /// box unchanged; BrowseData does the same for the data box.
        /// </summary>
        private void BrowseVar(object sender, RoutedEventArgs e) {
            string value = this.SelectVariable("STATUS");
            if ((value != null)) {
                this.statusTextBox.Text = value;
            }
        }
        
        private void BrowseData(object sender, RoutedEventArgs e) {
            string value = this.SelectVariable("DATA");
            if ((value != null)) {
                this.dataTextBox.Text = value;
            }
        }
        
        /// <summary>
        /// The text is copied into the properties before validation, so after a failed check the
        /// properties already hold the edited names while the window stays open.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e) {
            this.dataVariable = this.dataTextBox.Text;
            this.statusVariable = this.statusTextBox.Text;
            if (!this.ValidateVariables()) {
                return;
            }
            this.DialogResult = true;
            this.Close();
        }
        
        /// <summary>
        /// Builds an attribute filter from the block type and the requested kind, shows the
        /// variable dialog, and returns the chosen variable's name or null. Receive status narrows
        /// the filter to Integer, while receive data and both send kinds use the same numeric mask.
        /// A block type matching neither case, or a kind other than DATA or STATUS, leaves the
        /// filter Undefined.
        /// </summary>
        internal string SelectVariable(string sType) {
            enumVariableAttributes supVarAttribs = enumVariableAttributes.Undefined;
            switch (this.m_nBlockType) {
                case enumJ1939BlockType.J1939_Receive:
                    if (sType.Equals("DATA")) {
                        supVarAttribs = ((enumVariableAttributes)(78));
                    }
                    else if (sType.Equals("STATUS")) {
                        supVarAttribs = enumVariableAttributes.Integer;
                    }
                    break;
                case enumJ1939BlockType.J1939_Send:
                    if (sType.Equals("DATA")) {
                        supVarAttribs = ((enumVariableAttributes)(78));
                    }
                    else if (sType.Equals("STATUS")) {
                        supVarAttribs = ((enumVariableAttributes)(78));
                    }
                    break;
            }
            // The interop helper supplies this window's Win32 handle so the dialog can be parented
            // to it.
            global::System.Windows.Interop.WindowInteropHelper windowHelper = new global::System.Windows.Interop.WindowInteropHelper(this);
            using (VarDlg varDlg = new VarDlg(this.m_pLDData, windowHelper.Handle)) {
                // A DATA request sets CurVarAttrib to 8 and every other kind sets it to 4,
                // regardless of block type.
                varDlg.SupVarAttribs = ((uint)(supVarAttribs));
                if (sType.Equals("DATA")) {
                    varDlg.CurVarAttrib = 8;
                }
                else {
                    varDlg.CurVarAttrib = 4;
                }
                global::Telvotec.LDDLL.VarDef pVarDef;
                varDlg.ShowDialog(out pVarDef);
                // No variable was picked, so null is returned and the caller keeps its current
                // text.
                if ((pVarDef == null)) {
                    return null;
                }
                string sName = pVarDef.sName;
                return sName;
            }
        }
        
        /// <summary>
        /// Shows one message for the first failed rule and returns false, or returns true when all
        /// rules pass. The data name must resolve in the variable list, a non-empty status name
        /// must resolve, and the two texts must differ. After that come the attribute and type
        /// rules for the block type. faultVariable holds the data lookup and dataVariable holds the
        /// status lookup.
        /// </summary>
        internal bool ValidateVariables() {
            global::Telvotec.EZLadder.Framework.IVarDef faultVariable;
            faultVariable = this.m_pLDData.varDefList.FindName(this.dataTextBox.Text);
            if ((faultVariable == null)) {
                System.Windows.Forms.MessageBox.Show("You need to map a data variable.");
                return false;
            }
            global::Telvotec.EZLadder.Framework.IVarDef dataVariable;
            // The status variable is optional: a null or empty status text skips this existence
            // check.
            if (((this.statusTextBox.Text != null) 
                        && (this.statusTextBox.Text != string.Empty))) {
                dataVariable = this.m_pLDData.varDefList.FindName(this.statusTextBox.Text);
                if ((dataVariable == null)) {
                    System.Windows.Forms.MessageBox.Show("You entered a invalid status variable");
                    return false;
                }
            }
            // The status lookup is repeated for every case so the per-type rules below can test
            // its result against null.
            dataVariable = this.m_pLDData.varDefList.FindName(this.statusTextBox.Text);
            if ((this.dataTextBox.Text == this.statusTextBox.Text)) {
                System.Windows.Forms.MessageBox.Show("The Data Variable cannot be the same then status variable.");
                return false;
            }
            // Both directions require the data variable to have attribute Data, Input, Output or
            // I/_O and type INT or BOOL. They differ on the status variable: receive allows only
            // attribute Data, while send also accepts Input and Output. For example, a status
            // variable with attribute Input fails on a receive block but passes on a send block. A
            // block type matching neither case passes after the common checks.
            switch (this.m_nBlockType) {
                case enumJ1939BlockType.J1939_Receive:
                    if (((!(faultVariable.sVarAttribName == "Data") 
                                && !(faultVariable.sVarAttribName == "Input")) 
                                && (!(faultVariable.sVarAttribName == "Output") 
                                && !(faultVariable.sVarAttribName == "I/_O")))) {
                        System.Windows.Forms.MessageBox.Show("The data variable must has an attribute of DATA, INPUT, OUTPUT or I/O");
                        return false;
                    }
                    if (((faultVariable.sVarTypeName != "INT") 
                                && (faultVariable.sVarTypeName != "BOOL"))) {
                        System.Windows.Forms.MessageBox.Show("The data variable must be of INT data type.");
                        return false;
                    }
                    if ((dataVariable != null)) {
                        if ((dataVariable.sVarAttribName != "Data")) {
                            System.Windows.Forms.MessageBox.Show("The status variable must has an attribute of DATA");
                            return false;
                        }
                        if (((dataVariable.sVarTypeName != "INT") 
                                    && (dataVariable.sVarTypeName != "BOOL"))) {
                            System.Windows.Forms.MessageBox.Show("The status variable must be a BOOL data type.");
                            return false;
                        }
                    }
                    break;
                case enumJ1939BlockType.J1939_Send:
                    if (((!(faultVariable.sVarAttribName == "Data") 
                                && !(faultVariable.sVarAttribName == "Input")) 
                                && (!(faultVariable.sVarAttribName == "Output") 
                                && !(faultVariable.sVarAttribName == "I/_O")))) {
                        System.Windows.Forms.MessageBox.Show("The data variable must has an attribute of DATA, INPUT, OUTPUT or I/O");
                        return false;
                    }
                    if (((faultVariable.sVarTypeName != "INT") 
                                && (faultVariable.sVarTypeName != "BOOL"))) {
                        System.Windows.Forms.MessageBox.Show("The data variable must be of INT data type.");
                        return false;
                    }
                    if ((dataVariable != null)) {
                        if (((!(dataVariable.sVarAttribName == "Data") 
                                    && !(dataVariable.sVarAttribName == "Input")) 
                                    && !(dataVariable.sVarAttribName == "Output"))) {
                            System.Windows.Forms.MessageBox.Show("The status variable must has an attribute of DATA, INPUT, OUTPUT or I/O");
                            return false;
                        }
                        if (((dataVariable.sVarTypeName != "INT") 
                                    && (dataVariable.sVarTypeName != "BOOL"))) {
                            System.Windows.Forms.MessageBox.Show("The status variable must be a BOOL data type.");
                            return false;
                        }
                    }
                    break;
            }
            return true;
        }
    }
}

/*
 * Picks a structured-text function or function block for a ladder object and, for a function
 * block, lets the user rename the object's instance variable. The static ShowDialog builds the
 * window through the private constructor, gives it a Win32 parent handle as owner, and on success
 * writes the chosen name back through its ref parameter. The constructor fills the combo box from
 * the ST root's LD-callable names and, in function block mode only, shows and prefills the name
 * and description fields. OkButton_Click checks input and output counts against the chosen
 * definition, applies any rename to the variable list and the object, then sets the dialog result.
 */
namespace GalmeFen.Windows {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using DW.WPFToolkit;
    using Telvotec.LDDLL;
    using Telvotec.EZLadder.Framework;
    using LDData = Telvotec.LDDLL.LDData;
    using Telvotec.EZLadder.Framework.LDObjs;
    using System.Windows.Markup;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Interaction logic for STProperties.xaml
    /// </summary>
    public partial class STProperties : global::System.Windows.Window {

        /// <summary>
        /// True in function block mode and false in function mode; decides the title, the name
        /// list, which fields are shown and whether a rename is applied.
        /// </summary>
        private bool m_bFunctionBlock;

        /// <summary>
        /// Starts as the caller's current name and is replaced by the combo text only when OK
        /// succeeds; ShowDialog reads it back.
        /// </summary>
        private string m_sFuncName;

        private global::Telvotec.EZLadder.ST.STRoot m_pStRoot;

        private LDObj m_pLDObj;

        private LDData m_pLDData;

        /// <summary>
        /// public constructor
        /// </summary>
        public STProperties() {
            this.InitializeComponent();
        }

        /// <summary>
        /// private constructor
        /// </summary>
        private STProperties(bool functionBlock, string funcName, LDData ldData, global::Telvotec.EZLadder.ST.STRoot stRoot, LDObj ldObj) {
            this.m_bFunctionBlock = functionBlock;
            this.m_sFuncName = funcName;
            this.m_pLDData = ldData;
            this.m_pStRoot = stRoot;
            this.m_pLDObj = ldObj;
            this.InitializeComponent();
            // In function block mode ldObj and its pVarDef are read here, so both must be
            // non-null; in function mode the name and description fields are hidden instead.
            if (functionBlock) {
                this.Title = "Add ST Function Block";
                if ((stRoot != null)) {
                    this.functionComboBox.ItemsSource = stRoot.FunctionBlockNames_LdCallable;
                }
                this.nameTextBox.Text = ldObj.pVarDef.sName;
                this.descriptionTextBox.Text = ldObj.pVarDef.sDesc;
            }
            else {
                this.Title = "Add ST Function";
                if ((stRoot != null)) {
                    this.functionComboBox.ItemsSource = stRoot.FunctionNames_LdCallable;
                }
                this.nameLabel.Visibility = System.Windows.Visibility.Collapsed;
                this.nameTextBox.Visibility = System.Windows.Visibility.Collapsed;
                this.descriptionLabel.Visibility = System.Windows.Visibility.Collapsed;
                this.descriptionTextBox.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (!string.IsNullOrEmpty(this.m_sFuncName)) {
                this.functionComboBox.Text = m_sFuncName;
            }
            // Subscribing only after the combo text is pre-filled means any selection change from
            // that pre-fill cannot replace the name loaded from the object's variable.
            if (functionBlock) {
                this.functionComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.stComboBox_SelectionChanged);
            }
        }

        /// <summary>
        /// When exactly one item is newly selected, proposes an instance name from the variable
        /// list's GetUniqueName based on the chosen block name; changes that add zero or several
        /// items are ignored.
        /// </summary>
        private void stComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((e.AddedItems.Count == 1)) {
                this.nameTextBox.Text = m_pLDData.varDefList.GetUniqueName(e.AddedItems[0].ToString());
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e) {
            int errorCode;

            if (string.IsNullOrEmpty(this.functionComboBox.Text)) {
                System.Windows.MessageBox.Show("Please select a function block");
                return;
            }
            global::Telvotec.EZLadder.ST.STFunction stFunc = null;
            string ErrorMsg = string.Empty;
            if ((this.m_bFunctionBlock == false)) {
                stFunc = m_pStRoot.GetFunction(this.functionComboBox.Text);
            }
            else {
                stFunc = m_pStRoot.GetFunctionBlock(this.functionComboBox.Text);
            }
            // The input and output checks share ErrorMsg: -3 means more connections than the
            // definition supports and -1 means too few, while other codes leave the message as it
            // is. Because the output result can overwrite the input message, only the output
            // message is shown when both fail. A definition with null LDInputs or LDOutputs counts
            // as zero.
            errorCode = m_pLDData.IsNumInputsValid(this.m_pLDObj, ((stFunc.LDInputs != null) 
                            ? stFunc.LDInputs.Count : 0));
            if ((errorCode == -3)) {
                ErrorMsg = "You can not have more inputs connected to this function block than supported.";
            }
            else if ((errorCode == -1)) {
                ErrorMsg = "You need to connect more inputs to this function block than the function block requires.";
            }
            
            errorCode = m_pLDData.IsNumOutputsValid(this.m_pLDObj, ((stFunc.LDOutputs != null) 
                            ? stFunc.LDOutputs.Count : 0));
            if ((errorCode == -3)) {
                ErrorMsg = "You can not have more outputs connected to this block than this block supporst.";
            }
            else if ((errorCode == -1)) {
                ErrorMsg = "You need to connect more outputs to this function block than this funciton block requires.";
            }
            if (!string.IsNullOrEmpty(ErrorMsg)) {
                System.Windows.MessageBox.Show(ErrorMsg);
                return;
            }
            // A rename happens only when the typed name differs from the current one and is not
            // already in the list. The variable list entry is renamed first, and the object's name
            // is set only if that rename returned a definition.
            if ((this.m_bFunctionBlock == true)) {
                if (string.IsNullOrEmpty(this.nameTextBox.Text)) {
                    System.Windows.MessageBox.Show("Function Block requires a variable");
                    return;
                }
                if ((this.m_pLDObj.pVarDef.sName != this.nameTextBox.Text)) {
                    global::Telvotec.LDDLL.VarDefList varDefList = m_pLDData.varDefList;
                    if ((varDefList.FindName(this.nameTextBox.Text) != null)) {
                        System.Windows.MessageBox.Show("You entered an existing variable name.");
                        return;
                    }
                    global::Telvotec.EZLadder.Framework.IVarDef variableDef = varDefList.RenameVarDef(m_pLDObj.pVarDef, this.nameTextBox.Text);
                    if ((variableDef == null)) {
                        System.Windows.MessageBox.Show("You an error has occured attempting to modify the variable name.");
                        return;
                    }
                    m_pLDObj.SetVarName(this.nameTextBox.Text);
                }
            }
            this.m_sFuncName = this.functionComboBox.Text;
            // Setting DialogResult on a window shown modally closes it, so no explicit Close is
            // needed here.
            this.DialogResult = true;
        }

        /// <summary>
        /// Returns true and updates funcName only when the window closes with a true result;
        /// otherwise funcName keeps the value passed in.
        /// </summary>
        public static bool ShowDialog(IntPtr parent, bool functionBlock, ref string funcName, LDData ldData, global::Telvotec.EZLadder.ST.STRoot stRoot, LDObj ldObj) {
            STProperties stPropertyWindow = new STProperties(functionBlock, funcName, ldData, stRoot, ldObj);
            // WindowInteropHelper.Owner takes a raw handle, which lets a non-WPF parent own this
            // modal window.
            System.Windows.Interop.WindowInteropHelper windowHelper = new System.Windows.Interop.WindowInteropHelper(stPropertyWindow);
            windowHelper.Owner = parent;
            bool? returndValue = stPropertyWindow.ShowDialog();
            if ((returndValue.HasValue && returndValue.Value)) {
                funcName = stPropertyWindow.m_sFuncName;
                return true;
            }
            return false;
        }
    }
}

/*
 * Lets the user browse and pick a variable by type. Window_Loaded builds one radio button per
 * supported variable type, plus one for ST globals when allowed, and checking a button refills
 * variableList from ldData or from the generator's global symbol table. The list is shown through
 * a CollectionViewSource whose filter keeps names containing FilterString, reapplied on each
 * search text change. OK, or a double click while read-only, sets DialogResult when a row is
 * selected, and the caller then reads SelectedVariable. Properties such as SupportedVarAttribs
 * must be set before the window loads, since the buttons are built only then.
 */
namespace Telvotec.EZLadder.Windows.Variables
{
    using Telvotec.Collections;
    using Telvotec.Collections.Sort;
    using Telvotec.ComponentModel;
    using Telvotec.Controls;
    using Telvotec.EZLadder.Framework;
    using Telvotec.EZLadder.Framework.LDObjs;
    using Telvotec.Util;
    using static ST_1131.SymbolTable;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for VariableDialog.xaml
    /// </summary>
    public partial class VariableDialog : Window
    {
        #region Fields

        /// <summary>
        /// Registered as attached with a default of true, so a new dialog is read-only unless
        /// IsReadonly is set to false. Double-click selection works only while it is true.
        /// </summary>
        public static readonly DependencyProperty IsReadonlyProperty = DependencyProperty.RegisterAttached(
             "IsReadonly", typeof(bool), typeof(VariableDialog), new PropertyMetadata(true));

        private ObservableCollection<Variable> variableList;
        private CollectionViewSource variableCollection;
        private LDData ldData;

        #endregion Fields

        #region Constructors

        public VariableDialog()
        {
            //set the default
            DefaultVarAttrib = enumVariableAttributes.Boolean;
            DataContext = this;

            variableList = new ObservableCollection<Variable>();
            // The list is wrapped in a view so the search filter can hide rows without removing
            // them from variableList.
            variableCollection = new CollectionViewSource { Source = variableList };
            variableCollection.Filter += VariableCollection_Filter;

            // DataContext is set first so that bindings created here resolve against this dialog;
            // listViewVariables only exists after this call.
            InitializeComponent();

            listViewVariables.ItemsSource = variableCollection.View;
        }

        /// <summary>
        /// Without ldData, checking a type button leaves the list empty and no ST button is added.
        /// </summary>
        public VariableDialog(LDData ldData) : this()
        {
            this.ldData = ldData;
        }

        #endregion Constructors

        #region Properties

        public bool ShowSTGlobalVariables { get; set; }

        public bool ShowHidden { get; set; }

        public bool IsReadonly { get { return (bool)GetValue(IsReadonlyProperty); } set { SetValue(IsReadonlyProperty, value); } }

        /// <summary>
        /// Flags mask read in Window_Loaded; if it is left at zero, no type buttons are created.
        /// </summary>
        public enumVariableAttributes SupportedVarAttribs { get; set; }

        public enumVariableAttributes DefaultVarAttrib { get; set; }

        public Variable SelectedVariable { get { return listViewVariables.SelectedItem as Variable; } }

        public String FilterString { get; set; }

        #endregion Properties

        #region Event Handlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Keeps each enum value that shares at least one bit with SupportedVarAttribs and
            // pairs it with its display string for the button label.
            var radioButtons = (from a in ((enumVariableAttributes[])Enum.GetValues(typeof(enumVariableAttributes)))
                                where ((a & SupportedVarAttribs) != 0)
                                select new { value = a, str = StringEnum.GetStringValue(a) });

            var radioButtonStyle = FindResource("buttonVarType") as Style;

            // Add a radio button for each supported variable type
            foreach (var item in radioButtons)
            {
                var radioButton = new RadioButton { Style = radioButtonStyle, Content = item.str, Tag = item.value };
                radioButton.Checked += buttonVarType_Checked;
                // Checking the default button raises Checked, which runs buttonVarType_Checked, so
                // the list starts filled for the default type.
                if (DefaultVarAttrib == item.value)
                {
                    radioButton.IsChecked = true;
                }
                stackPanelVariableTypes.Children.Add(radioButton);
            }

            // Check and see if there are any ST Global variables that need to be shown
            if (ShowSTGlobalVariables && ldData != null && ldData.stRoot != null && ldData.stRoot.CheckStParsed(ldData.ITargetInformation))
            {
                // A string Tag, rather than an enum value, is what tells buttonVarType_Checked to
                // load ST globals. This button is never checked at first.
                RadioButton radioButton = new RadioButton
                {
                    Style = radioButtonStyle,
                    Content = "ST Variable",
                    Tag = "ST"
                };
                radioButton.Checked += buttonVarType_Checked;
                stackPanelVariableTypes.Children.Add(radioButton);
            }

            textBoxSearch.Focus();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonVarType_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.RadioButton radioButton = sender as RadioButton;
                if (radioButton != null && ldData != null)
                {
                    // Each type switch replaces the whole list; the ST branch fills only Name and
                    // Type.
                    variableList.Clear();
                    if (radioButton.Tag is enumVariableAttributes)
                    {
                        enumVariableAttributes varAttribute = (enumVariableAttributes)radioButton.Tag;
                        List<IVarDef> varList = ldData.IVarDefList.GetVariables(varAttribute);
                        if (varList != null)
                        {
                            foreach (var item in varList)
                            {
                                // For Internal variables the third column shows the default value;
                                // for every other type it shows the I/O number.
                                variableList.Add(new Variable { Name = item.sName, Type = StringEnum.GetStringValue(item.VarType), IONum_Default = item.VarType == enumVariableTypes.Internal ? item.sDefaultValue : item.sIONum, Description = item.sDesc, VarDef = item });
                            }
                        }
                    }
                    else if (radioButton.Tag is string && ST_1131.Generator.Generator.generator != null)
                    {
                        foreach (SymbolVariable item in ST_1131.Generator.Generator.generator.symbolGlobalVariables.SymbolHashTable)
                        {
                            variableList.Add(new Variable { Name = item.Name, Type = item.VariableDeclarationType });
                        }
                    }

                    // Sorting is done after filling, with CompareByName, so both branches list
                    // names in the same order.
                    variableList.Sort(Variable.CompareByName);
                }
            }
            catch (Exception ex)
            {
                // Errors from loading are shown in a dialog instead of escaping the event handler.
                ErrorMessageBox.ShowDialog(ex);
            }
        }

        private void VariableCollection_Filter(object sender, FilterEventArgs e)
        {
            // An empty or null search accepts every row. Otherwise a row matches by
            // case-insensitive substring, so a FilterString of "mot" keeps both "Motor1" and
            // "REMOTE".
            if (string.IsNullOrEmpty(FilterString))
            {
                e.Accepted = true;
                return;
            }

            Variable variable = e.Item as Variable;
            if (variable != null)
            {
                e.Accepted = variable.Name.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The filter only runs when the view is refreshed, so each text change reapplies it
            // with the current FilterString.
            variableCollection.View.Refresh();
        }

        private void listViewVariables_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The row's Variable comes from the DataContext of the clicked element. Clicks outside
            // a row inherit the dialog as DataContext, so they give no Variable and are ignored.
            Variable variable = ((FrameworkElement)e.OriginalSource).DataContext as Variable;
            if (variable != null && IsReadonly)
            {
                // The event is marked handled so the double click goes no further once the dialog
                // has acted on it.
                Button_OK_Click(null, null);
                e.Handled = true;
            }
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // With no selection the dialog closes without setting DialogResult, so the caller sees
            // no confirmed choice.
            if (listViewVariables.SelectedItem != null)
            {
                DialogResult = true;
            }
            Close();
        }

        #endregion Event Handlers

        /// <summary>
        /// Row model for the list view. VarDef links a row back to its variable definition and is
        /// set only for rows loaded by variable type.
        /// </summary>
        public class Variable : NotifyPropertyChanged
        {
            #region Fields

            private string name;
            private string type;
            private string iONum_Default;
            private string description;

            #endregion Fields

            #region Constructors

            public Variable()
            {
            }

            #endregion Constructors

            #region Properties

            public string Name { get { return name; } set { OnPropertyChanged(value, ref name, "Name"); } }

            public string Type { get { return type; } set { OnPropertyChanged(value, ref type, "Type"); } }

            public string IONum_Default { get { return iONum_Default; } set { OnPropertyChanged(value, ref iONum_Default, "IONum_Default"); } }

            public string Description { get { return description; } set { OnPropertyChanged(value, ref description, "Description"); } }

            public IVarDef VarDef { get; set; }

            public SymbolVariable SymbolVariable { get; set; }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Comparison used by the list sort, applied to the name fields of both rows.
            /// </summary>
            public static int CompareByName(Variable x, Variable y)
            {
                return ComparerAlphaNumeric.Compare(x.name, y.name);
            }

            #endregion Methods
        }

    }
}

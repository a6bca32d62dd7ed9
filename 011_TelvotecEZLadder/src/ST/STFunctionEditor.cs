/*
 * Hosts a docking window for editing structured-text user functions, function blocks, global
 * variables and type declarations, each opened as a tab that holds a text editor. The constructor
 * fills the side panes from the root's declarations, the generator's standard and target function
 * tables and the project's variables. It then restores window placement from a per-user registry
 * key and the dock layout from an XML file, and its Closing handler writes both back. Tabs are
 * opened through Edit or Load, which reuse a tab found by title (ignoring a trailing '*') or check
 * a password before calling a CreateEditor overload that wires the tab up. Command bindings and
 * the find-dialog interface members all act on whichever tab is active, and on close the code is
 * verified, with errors listed in an output pane where a double click jumps to the reported line
 * and column.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.IO;
using System;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Windows;
using System.Collections.Generic;
using Telvotec.EZLadder.Framework.LDObjs;
using System.ComponentModel;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using AvalonDock;
using System.Resources;
using System.Security.Permissions;

namespace Telvotec.EZLadder.ST
{
	/// <summary>
	/// Interaction logic for STFunctionEditor.xaml
	/// </summary>
    public partial class STFunctionEditor : Window, Telvotec.EZLadder.Windows.FindWindow.ITextEditor
    {
        /// <summary>
        /// Declarations this window edits; set only by the parameterised constructor, and the
        /// lists, Load, delete and verify-on-close all read through it, so the parameterless
        /// constructor leaves it null.
        /// </summary>
        STRoot root;

        /// <summary>
        /// Single find dialog shared by all tabs; created on the first Find, set back to null when
        /// it closes, and Find Next is enabled only while it is non-null.
        /// </summary>
        Telvotec.EZLadder.Windows.FindWindow findWindow = null;

        /// <summary>
        /// Set to true on Save, on a Yes at the close prompt and during a password change, and
        /// never set back to false here, so IsModified reports whether anything was saved during
        /// the whole session.
        /// </summary>
        bool fModified = false;

        public STRoot Root
        {
            get
            {
                return root;
            }
        }

        public bool IsModified
        {
            get
            {
                return fModified;
            }
        }

        /// <summary>
        /// Builds the XAML-defined controls; the root-taking constructor chains here first so every
        /// named control exists before it is used.
        /// </summary>
        public STFunctionEditor()
		{
			this.InitializeComponent();
        }

        public STFunctionEditor(STRoot root)
            : this()
        {
            this.root = root;

            // ToList builds a new list of the root's declaration groups at construction time, and
            // the tree binds to that list.
            treeViewUserFunctionList.ItemsSource = root.UserDeclarations.ToList();

            //
            // Update the Standard Function List
            //
            listViewStdFunctionList.ItemsSource = ST_1131.Generator.Generator.generator.symbolStandardFunctions.GetStandardFunctions();

            //
            // Update the Target Pre-Defined Functions List
            //
            listViewTargetFunctionList.ItemsSource = ST_1131.Generator.Generator.generator.symbolTargetFunctions.GetStandardFunctions();

            // Needs root and its ldData, so it must run after root is assigned above.
            PopulateVariableList();

            // OpenSubKey returns null when the key has never been written, as on a first run, and
            // the XAML default size and position are kept.
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Telvotec Corporation\EZ Ladder\STFuncEditor");

            if (registryKey != null)
            {
                // A bad stored value, such as a non-numeric "Left", throws in Parse and skips the
                // remaining values; values already applied stay.
                try
                {
                    string keyValue = (string)registryKey.GetValue("WindowState");
                    if (keyValue != null)
                    {
                        // Stored as the enum name, such as "Maximized", by the Closing handler
                        // below, so Enum.Parse turns it back.
                        this.WindowState = (WindowState)Enum.Parse(typeof(WindowState), keyValue);
                    }
                    keyValue = (string)registryKey.GetValue("Left");
                    if (keyValue != null)
                    {
                        this.Left = int.Parse(keyValue);
                    }
                    keyValue = (string)registryKey.GetValue("Top");
                    if (keyValue != null)
                    {
                        this.Top = int.Parse(keyValue);
                    }
                    keyValue = (string)registryKey.GetValue("Height");
                    if (keyValue != null)
                    {
                        this.Height = int.Parse(keyValue);
                    }
                    keyValue = (string)registryKey.GetValue("Width");
                    if (keyValue != null)
                    {
                        this.Width = int.Parse(keyValue);
                    }
                    // Runs only after all stored values are applied, so it sees the final position
                    // and size.
                    Telvotec.Controls.WindowHelper.VerifyDisplayedInWorkingArea(this);
                }
                catch (Exception e) // Just ignore
                { }
            }

            // Same path is used for restoring in Loaded and saving in Closing, so the layout
            // round-trips between sessions.
            string layoutFile = Path.Combine(Telvotec.Util.Path.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "STFunctionEditorLayout.xml");

            // Show the raw information
            dockManager.DeserializationCallback += new DockingManager.DeserializationCallbackHandler(
                delegate(object s, DeserializationCallbackEventArgs e1)
                {
                    Console.WriteLine(e1.Name);
                }
            );

            // Restoring waits until the docking manager has loaded, and happens only when a saved
            // layout file exists.
            dockManager.Loaded += new RoutedEventHandler(
                delegate(object sender, RoutedEventArgs le)
                {
                    try
                    {
                        if (File.Exists(layoutFile))
                        {
                            dockManager.RestoreLayout(layoutFile);

                            // A pane the user closed last session comes back hidden from the
                            // layout, so each of the five tool panes is shown again after a
                            // restore.
                            if (contentUserFunctionList.State == DockableContentState.Hidden)
                                contentUserFunctionList.Show(dockManager);

                            if (contentStdFunctionList.State == DockableContentState.Hidden)
                                contentStdFunctionList.Show(dockManager);

                            if (contentTargetFunctionList.State == DockableContentState.Hidden)
                                contentTargetFunctionList.Show(dockManager);

                            if (contentVariableList.State == DockableContentState.Hidden)
                                contentVariableList.Show(dockManager);

                            if (contentOutput.State == DockableContentState.Hidden)
                                contentOutput.Show(dockManager);
                        }
                    }
                    catch (Exception e) // Just ignore
                    { }
                }
            );

            this.Closing += new System.ComponentModel.CancelEventHandler(
                delegate(object sender, System.ComponentModel.CancelEventArgs ce)
                {
                    try
                    {
                        // A failure while writing the layout is swallowed, so the placement below
                        // is still saved.
                        dockManager.SaveLayout(layoutFile);
                    }
                    catch (Exception e) // Just ignore
                    { }

                    // CreateSubKey opens or creates the key; it reuses the registryKey variable
                    // captured from the constructor.
                    registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Telvotec Corporation\EZ Ladder\STFuncEditor");

                    if (registryKey != null)
                    {
                        // Minimized is never stored, so the window doesn't reopen minimized;
                        // bounds are stored only in Normal state, so a maximized session keeps the
                        // last normal bounds for the next restore.
                        if (this.WindowState != WindowState.Minimized)
                            registryKey.SetValue("WindowState", this.WindowState.ToString());
                        if (this.WindowState == WindowState.Normal)
                        {
                            registryKey.SetValue("Left", this.Left.ToString());
                            registryKey.SetValue("Top", this.Top.ToString());
                            registryKey.SetValue("Height", this.Height.ToString());
                            registryKey.SetValue("Width", this.Width.ToString());
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Fills in the "Variables DropDowns"
        /// </summary>
        private void PopulateVariableList()
        {
            // Get all the variables in the symbol table that start with "FD_"
            List<VariableTuple> varList = new List<VariableTuple>();

            {
                // First group holds every symbol-table key starting with "FD_", so a key
                // "FD_SPEED" lands here while "SPEED" does not; this group is added even when
                // nothing matches.
                VariableTuple variableTuple;
                varList.Add(variableTuple = new VariableTuple("FD_"));
                IEnumerable<string> enumerableFd = (from fd in ST_1131.Generator.Generator.generator.symbolTable.SymbolHashTableKeys
                                                    where fd.StartsWith("FD_")
                                                    select (string)fd);

                // Count() runs the query an extra time; AddRange is skipped when no key matched.
                if (enumerableFd != null && enumerableFd.Count() > 0)
                    variableTuple.Item2.AddRange(enumerableFd);
            }

            //
            // Add Boolean Variables (BIT, BOOL)
            //
            List<IVarDef> variables;
            // Each typed group is added only when GetVariables returns a list, so the tree shows
            // FD_, boolean, integer, timer and real groups in that order, skipping any that came
            // back null.
            if ((variables = root.ldData.IVarDefList.GetVariables(enumVariableAttributes.Boolean)) != null)
            {
                VariableTuple variableTuple;
                varList.Add(variableTuple = new VariableTuple("BOOL (BOOLEAN)"));
                variableTuple.Item2.AddRange(variables);
            }

            //
            // Add Integer Variables (SINT, INT, DINT, COUNTER)
            //
            if ((variables = root.ldData.IVarDefList.GetVariables(enumVariableAttributes.Integer)) != null)
            {
                VariableTuple variableTuple;
                varList.Add(variableTuple = new VariableTuple("DINT (INTEGER)"));
                variableTuple.Item2.AddRange(variables);
            }

            //
            // Add Timer Variables
            //
            if ((variables = root.ldData.IVarDefList.GetVariables(enumVariableAttributes.Timer)) != null)
            {
                VariableTuple variableTuple;
                varList.Add(variableTuple = new VariableTuple("DINT (TIMER)"));
                variableTuple.Item2.AddRange(variables);
            }

            //
            // Add Real Variables (REAL)
            //
            if ((variables = root.ldData.IVarDefList.GetVariables(enumVariableAttributes.Real)) != null)
            {
                VariableTuple variableTuple;
                varList.Add(variableTuple = new VariableTuple("REAL (REAL)"));
                variableTuple.Item2.AddRange(variables);
            }

            // Target information gets the list after the standard groups and before binding, so
            // whatever it adds to the list appears in the tree.
            root.ldData.ITargetInformation.StFunctionEditor_PopulateVariableList(varList);

            treeViewVariableList.ItemsSource = varList;

        }

        /// <summary>
        /// Close runs in order: a prompt for each modified tab, then code generation to verify,
        /// then closing the find dialog; a Cancel at any step sets e.Cancel and skips the later
        /// steps.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (DocumentContent doc in dockManager.Documents)
            {
                TextEditor textEditor = doc.Content as TextEditor;
                if (textEditor != null && textEditor.IsModified)
                {
                    MessageBoxResult messageBoxResult;
                    // Title has its trailing '*' trimmed for the prompt; Yes saves and marks the
                    // window modified, No discards that tab, Cancel stops the whole close.
                    if ((messageBoxResult = MessageBox.Show("Do you want to save changes?", "Closing: " + doc.Title.TrimEnd(new char[] { '*' }), MessageBoxButton.YesNoCancel)) == MessageBoxResult.Yes)
                    {
                        fModified = true;
                        textEditor.Save();
                    }
                    else if (messageBoxResult == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            string errors;

            // Generates the code for all declarations against the target information only to
            // collect the errors text.
            root.GenerateFunctionCode(root.ldData.ITargetInformation, out errors, true, false);

            if (!string.IsNullOrEmpty(errors))
            {
                // Errors stay in the output pane, so if the user stays they can double click a
                // line to jump to it.
                textBoxOutput.Text = errors;
                if (MessageBox.Show("Verify errors, do you want to continue to exit?", "Verify Errors", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Closes the owned find dialog with the window; its own Closing handler also clears
            // findWindow.
            if (findWindow != null)
            {
                findWindow.Close();
                findWindow = null;
            }

        }

        /// <summary>
        /// Shared wiring for every new tab: a save prompt on close, caret position in the status
        /// bar, and a '*' suffix on the title while modified; the tab is then shown and activated.
        /// </summary>
        private void CreateEditor(DocumentContent doc, TextEditor textEditor)
        {
            // Closing one tab prompts like closing the window; Cancel keeps the tab open, and a
            // Yes here saves without touching fModified.
            doc.Closing += new EventHandler<CancelEventArgs>(
                delegate(object s, CancelEventArgs a)
                {
                    DocumentContent document = s as DocumentContent;
                    if (document != null)
                    {
                        TextEditor textEditorClosing = document.Content as TextEditor;
                        if (textEditorClosing != null && textEditorClosing.IsModified)
                        {
                            MessageBoxResult messageBoxResult;
                            if ((messageBoxResult = MessageBox.Show("Do you want to save changes?", "Closing: " + document.Title.TrimEnd(new char[] { '*' }), MessageBoxButton.YesNoCancel)) == MessageBoxResult.Yes)
                            {
                                textEditorClosing.Save();
                            }
                            else if (messageBoxResult == MessageBoxResult.Cancel)
                            {
                                a.Cancel = true;
                            }
                        }
                    }
                }
            );

            // Refreshes the status bar when a tab becomes active, because the caret handler below
            // fires only when a caret moves.
            doc.IsActiveDocumentChanged += new EventHandler(
                delegate(object s, EventArgs e)
                {
                    DocumentContent document = s as DocumentContent;
                    if (document != null && document.IsActiveDocument)
                    {
                        TextEditor textEditorActive = document.Content as TextEditor;
                        if (textEditorActive != null)
                        {
                            // Caret Column and Line are shown as given, for example "Col 5" and
                            // "Ln: 12".
                            statusBarItemCursorCol.Content = string.Format("Col {0}", textEditorActive.TextArea.Caret.Column);
                            statusBarItemCursorLn.Content = string.Format("Ln: {0}", textEditorActive.TextArea.Caret.Line);
                        }
                    }
                }
            );

            // Keeps the Col and Ln status current while the caret moves in this editor.
            textEditor.TextArea.Caret.PositionChanged += new EventHandler(
                delegate(object s, EventArgs e)
                {
                    Caret caret = s as Caret;
                    if (caret != null)
                    {
                        statusBarItemCursorCol.Content = string.Format("Col {0}", caret.Column);
                        statusBarItemCursorLn.Content = string.Format("Ln: {0}", caret.Line);
                    }
                }
            );

            // Acts on the captured doc and textEditor; a modified editor titled "Pump" shows
            // "Pump*", which is why every title lookup trims '*'.
            var actionUpdateTitle = new Action<DocumentContent, TextEditor>(
                delegate(DocumentContent _doc, TextEditor _editor)
                {
                    if (_editor.IsModified)
                        doc.Title = textEditor.Title + "*";
                    else
                        doc.Title = textEditor.Title;
                }
            );

            // IsModified is a dependency property, so its changes are observed through a
            // descriptor value-changed hook; the descriptor can be null, in which case only
            // PropertyChanged below updates the title.
            DependencyPropertyDescriptor textModified = DependencyPropertyDescriptor.FromProperty(TextEditor.IsModifiedProperty, typeof(TextEditor));
            if (textModified != null)
            {
                textModified.AddValueChanged(textEditor, new EventHandler(
                        delegate(object sTE, EventArgs eTE)
                        {
                            actionUpdateTitle(doc, textEditor);
                        }
                    )
                );
            }
            // Any property change also refreshes the title; raised off the UI thread it is posted
            // with BeginInvoke, because doc.Title belongs to the dispatcher thread.
            textEditor.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(
                delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (textEditor.Dispatcher.CheckAccess())
                        actionUpdateTitle(doc, textEditor);
                    else
                        textEditor.Dispatcher.BeginInvoke(actionUpdateTitle, doc, textEditor);
                }
            );

            doc.Show(dockManager);
            doc.Activate();
        }

        /// <summary>
        /// A non-null funcs means a new function: it is added to that collection first. A null
        /// funcs opens an existing one, and only then is IsModified reset to false.
        /// </summary>
        private void CreateEditor(STFunctions funcs, STFunction func)
        {
            if (funcs != null)
                funcs.Functions.Add(func);

            TextEditor textEditor = new TextEditor(this, func);

            if (funcs == null)
                textEditor.IsModified = false;

            // Tab title is the function name, which is the key FindDocument and Load use to find
            // the tab again.
            DocumentContent doc = new DocumentContent { Content = textEditor, Title = func.FunctionName };

            CreateEditor(doc, textEditor);
        }

        private void CreateEditor(STGlobalVars vars)
        {
            TextEditor textEditor = new TextEditor(this, vars);

            DocumentContent doc = new DocumentContent { Content = textEditor, Title = "Global Variables" };

            CreateEditor(doc, textEditor);
        }

        private void CreateEditor(STTypeDeclarations typeDecs)
        {
            TextEditor textEditor = new TextEditor(this, typeDecs);

            DocumentContent doc = new DocumentContent { Content = textEditor, Title = "Type Declarations" };

            CreateEditor(doc, textEditor);
        }

        /// <summary>
        /// Matches titles with trailing '*' removed; returns the first match, or null when no tab
        /// has that title.
        /// </summary>
        internal DocumentContent FindDocument(string title)
        {
            return (from d in dockManager.Documents
                    where d.Title.TrimEnd(new char[] { '*' }) == title
                    select d).FirstOrDefault();
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-enters itself through a blocking
        /// Dispatcher.Invoke; returns null when no tab has the title.
        /// </summary>
        internal string FindTextEditorText(string title)
        {
            if (Dispatcher.CheckAccess())
            {
                DocumentContent doc = FindDocument(title);
                if (doc != null)
                {
                    TextEditor te = doc.Content as TextEditor;
                    return te.Text;
                }
            }
            else
                return Dispatcher.Invoke<string>(() => { return FindTextEditorText(title); });

            return null;
        }

        /// <summary>
        /// Works out the title and password from the kind of the selected tree node; any other node
        /// kind leaves title null and the method returns without action.
        /// </summary>
        private void Edit()
        {
            STFunction func = null;
            STGlobalVars vars = null;
            STTypeDeclarations typeDecs = null;

            string title = null;
            string password = null;

            // Local
            if ((func = treeViewUserFunctionList.SelectedItem as STFunction) != null)
            {
                title = func.FunctionName;
                password = func.stringText.Password;
            }
            // Global
            else if ((vars = treeViewUserFunctionList.SelectedItem as STGlobalVars) != null)
            {
                title = "Global Variables";
                password = vars.stringText.Password;
            }
            // Global
            else if ((typeDecs = treeViewUserFunctionList.SelectedItem as STTypeDeclarations) != null)
            {
                title = "Type Declarations";
                password = typeDecs.stringText.Password;
            }

            if (title == null)
                return;

            // An already open tab is just activated, without asking for the password again.
            DocumentContent doc = FindDocument(title);
            if (doc != null)
            {
                doc.Activate();
                return;
            }

            // A null password means the item is not protected; otherwise the dialog must be
            // accepted and its value must equal the stored password exactly.
            if (password != null)
            {
                // See if we can edit this function block
                Telvotec.WPF.Windows.PasswordInputWindow pw = new Telvotec.WPF.Windows.PasswordInputWindow();
                pw.Title = "Enter Password";
                bool? dr = pw.ShowDialog(this);
                if (dr != true || pw.Value != password)
                {
                    Telvotec.Controls.ErrorMessageBox.ShowDialog("Invalid Password");
                    return;
                }
            }
            password = null; // Already verified if we are here!

            // Passing null opens the existing function without adding it to any collection.
            if (func != null)
                CreateEditor(null, func);
            else if (vars != null)
                CreateEditor(vars);
            else if (typeDecs != null)
                CreateEditor(typeDecs);
        }

        /// <summary>
        /// Up to three dialogs: current password (only if one is set), new password, then
        /// confirmation. Returns false if the current check fails or a dialog is cancelled, and
        /// true once the confirmation is accepted, matched or not.
        /// </summary>
        private bool _SetPassword(string title, StringText stringText)
        {
            Telvotec.WPF.Windows.PasswordInputWindow pw = new Telvotec.WPF.Windows.PasswordInputWindow();
            // See if we can edit this function block
            pw.Width = 450.0;

            if (stringText.Password != null)
            {
                pw.Title = "Please enter current password for " + title;
                bool? dr = pw.ShowDialog(this);
                if (dr != true || pw.Value != stringText.Password)
                {
                    Telvotec.Controls.ErrorMessageBox.ShowDialog("Invalid Password");
                    return false;
                }
            }

            // Each step uses a new dialog instance, since a dialog window that has closed can't be
            // shown again.
            pw = new Telvotec.WPF.Windows.PasswordInputWindow();
            pw.Width = 450.0;
            pw.Title = "Please enter password for " + title;
            bool? dr2 = pw.ShowDialog(this);
            if (dr2 != true)
            {
                return false;
            }
            string firstPassword = pw.Value;
            // Set as soon as the new password is accepted, so cancelling the confirmation still
            // leaves the window reported as modified.
            fModified = true;
            pw = new Telvotec.WPF.Windows.PasswordInputWindow();
            pw.Width = 450.0;
            pw.Title = "Please confirm new password for " + title;
            bool? dr3 = pw.ShowDialog(this);
            if (dr3 != true)
            {
                return false;
            }
            // Entering "abc" then "abc" stores it; "abc" then "abd" shows the error and keeps the
            // old password.
            if (firstPassword == pw.Value)
                stringText.Password = pw.Value;
            else
                Telvotec.Controls.ErrorMessageBox.ShowDialog("ERROR, passwords didn't match.\nPassword not set.");
            fModified = true;
            return true;
        }

        /// <summary>
        /// Calls _SetPassword for the selected node's kind, ignoring its result; other node kinds
        /// do nothing.
        /// </summary>
        private void SetPassword()
        {
            STFunction func = null;
            STGlobalVars vars = null;
            STTypeDeclarations typeDecs = null;

            if ((func = treeViewUserFunctionList.SelectedItem as STFunction) != null)
            {
                _SetPassword(func.FunctionName, func.stringText);
            }
            else if ((vars = treeViewUserFunctionList.SelectedItem as STGlobalVars) != null)
            {
                _SetPassword("Global Variables", vars.stringText);
            }
            else if ((typeDecs = treeViewUserFunctionList.SelectedItem as STTypeDeclarations) != null)
            {
                _SetPassword("Type Declarations", typeDecs.stringText);
            }
        }

        /// <summary>
        /// Same check as in Edit: null passes straight away, otherwise the dialog must be accepted
        /// with an equal value.
        /// </summary>
        private bool _CheckPassword(string password)
        {
            if (password == null)
                return true;
            Telvotec.WPF.Windows.PasswordInputWindow pw = new Telvotec.WPF.Windows.PasswordInputWindow();
            pw.Title = "Enter Password";
            bool? dr = pw.ShowDialog(this);
            if (dr != true || pw.Value != password)
            {
                Telvotec.Controls.ErrorMessageBox.ShowDialog("Invalid Password");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a function or function block by name, as used when jumping to an error in another
        /// tab. An open tab is reused; Functions are searched before FunctionBlocks, the first
        /// match wins, and an unknown name does nothing.
        /// </summary>
        private void Load(string title)
        {
            DocumentContent doc = FindDocument(title);
            // If tab already exists, just switch to it
            if (doc != null)
            {
                doc.Activate();
                return;
            }

            STFunction foundFunction;
            if ((foundFunction = (from f in root.UserDeclarations.Functions.Functions
                                  where f.FunctionName == title
                                  select f).FirstOrDefault()) != null)
            {
                if (!_CheckPassword(foundFunction.stringText.Password))
                    return;
                CreateEditor(null, foundFunction);
                return;
            }
            else if ((foundFunction = (from f in root.UserDeclarations.FunctionBlocks.Functions
                                       where f.FunctionName == title
                                       select f).FirstOrDefault()) != null)
            {
                if (!_CheckPassword(foundFunction.stringText.Password))
                    return;
                CreateEditor(null, foundFunction);
                return;
            }
        }

        #region Event Handlers
        private void menuItemAddFunction_Click(object sender, RoutedEventArgs e)
        {
            STFunctions funcs;
            // Works only when the selected node is a function collection; any other selection
            // returns.
            if ((funcs = (treeViewUserFunctionList.SelectedItem as STFunctions)) == null)
                return;

            STFunction func;

            // Name comes from GetUniqueName with the collection's FunctionType as the base, and
            // the new function gets the same type.
            func = new STFunction(funcs.GetUniqueName(funcs.FunctionType.ToString()), funcs.FunctionType);

            // Passing funcs adds the function to the collection before its tab opens.
            CreateEditor(funcs, func);

            // Expands the collection node so the new entry shows; ContainerFromItem returns null
            // when the node has no generated container, and then nothing is expanded.
            TreeViewItem tvi = (TreeViewItem)treeViewUserFunctionList.ItemContainerGenerator.ContainerFromItem(funcs);
            if (tvi != null)
            {
                tvi.IsExpanded = true;
            }
        }

        private void menuItemEditFunction_Click(object sender, RoutedEventArgs e)
        {
            Edit();
        }

        private void menuItemDeleteFunction_Click(object sender, RoutedEventArgs e)
        {
            STFunction func;
            if ((func = (treeViewUserFunctionList.SelectedItem as STFunction)) != null)
            {
                // Deletion is refused while an open tab has the function's name; that tab is shown
                // and the method returns.
                foreach (DocumentContent doc in dockManager.Documents)
                {
                    if (doc.Title == func.FunctionName)
                    {
                        doc.Show();
                        MessageBox.Show("Can't delete Function or Function Block while it is open");
                        return;
                    }
                }
            }

            // func is null when the selection is not a function, and then nothing is deleted;
            // otherwise the user must confirm.
            if (func != null && MessageBox.Show(string.Format("Are you sure you want to delete {0}", func.FunctionName), "DELETE ?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                root.UserDeclarations.Delete(func);
            }
        }

        private void menuItemSetPasswordFunction_Click(object sender, RoutedEventArgs e)
        {
            SetPassword();
        }

        private void TextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2) // 2 Clicks = Double Click
            {
                if (treeViewUserFunctionList.SelectedItem != null)
                    Edit();
            }
        }
        #endregion

        /// <summary>
        /// Reads the double-clicked output line and moves the caret to its "(line:column)" pair. A
        /// "Syntax ERROR: " line targets the active tab; a line containing "): ERROR ST" names the
        /// function first and opens its tab when another is active.
        /// </summary>
        private void textBoxOutput_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // We are on errors, goto line and column.
            // Syntax Error: (Line:Column): Indented Text

            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;

            // Index of the output line under the caret; the same variable later holds the parsed
            // editor line.
            int line = textBoxOutput.GetLineIndexFromCharacterIndex(textBoxOutput.CaretIndex);
            // Stays -1 unless a pair parses, and the caret moves only when it is no longer -1.
            int column = -1;

            if (line >= 0)
            {
                string errorLine = textBoxOutput.GetLineText(line);

                if (!string.IsNullOrEmpty(errorLine))
                {
                    // Single File ERROR: Syntax
                    if (errorLine.StartsWith("Syntax ERROR: "))
                    {
                        int paren_location;
                        if ((paren_location = errorLine.IndexOf('(', 11)) > 0)
                        {
                            int paren_end_location;
                            if ((paren_end_location = errorLine.IndexOf(')', paren_location)) > 0)
                            {
                                string[] lineColumn = errorLine.Substring(paren_location + 1, paren_end_location - paren_location - 1).Split(':');
                                if (lineColumn.Length == 2)
                                {
                                    if (!int.TryParse(lineColumn[0], out line) || !int.TryParse(lineColumn[1], out column))
                                        return;
                                }
                            }
                        }
                    }
                    // End of Single File ERROR: Syntax

                    // Function ERROR ST or Function Block ERROR ST
                    else if (doc != null && errorLine.Contains("): ERROR ST"))
                    {
                        // Title is the text before the first space, so "Pump (3:7): ERROR ST ..."
                        // gives "Pump"; when the active tab differs, Load opens or activates that
                        // tab and doc is read again.
                        string title = errorLine.Substring(0, errorLine.IndexOf(' '));
                        if (doc.Title.TrimEnd(new char[] { '*' }) != title)
                        {
                            Load(title);
                            doc = dockManager.ActiveDocument as DocumentContent;
                        }

                        // Parses only if the active tab now matches; when Load did not switch, as
                        // after a wrong password, column stays -1 and the caret is left alone.
                        if (doc.Title.TrimEnd(new char[] { '*' }) == title)
                        {
                            int paren_location;
                            if ((paren_location = errorLine.IndexOf('(')) > 0)
                            {
                                int paren_end_location;
                                if ((paren_end_location = errorLine.IndexOf(')', paren_location)) > 0)
                                {
                                    string[] lineColumn = errorLine.Substring(paren_location + 1, paren_end_location - paren_location - 1).Split(':');
                                    if (lineColumn.Length == 2)
                                    {
                                        if (!int.TryParse(lineColumn[0], out line) || !int.TryParse(lineColumn[1], out column))
                                            return;
                                    }
                                }
                            }
                        }
                    }
                    // End Function ERROR ST or Function Block ERROR ST

                    if (column > -1 && doc != null)
                    {
                        TextEditor textEditor = doc.Content as TextEditor;
                        if (textEditor != null)
                        {
                            // Focuses the editor first so it receives the caret placement, then
                            // scrolls the line into view before setting line and column.
                            textEditor.Focus();
                            textEditor.ScrollToLine(line);

                            textEditor.TextArea.Caret.Line = line;
                            textEditor.TextArea.Caret.Column = column;
                        }
                    }
                }
            }
        }

        #region Command Bindings
        /// <summary>
        /// Saves only the active tab; fModified is set first, even when the active content is not
        /// an editor.
        /// </summary>
        private void CommandBinding_SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            fModified = true;
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    te.Save();
                }
            }
        }

        /// <summary>
        /// This and every other CanExecute below except Find Next enable their command whenever at
        /// least one tab is open; their handlers then do nothing if the active content is not an
        /// editor.
        /// </summary>
        private void CommandBinding_SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_VerifyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    // Passes a callback that activates this tab; the editor's Verify decides when
                    // to call it.
                    te.Verify(this, () =>
                    {
                        doc.Activate();
                    }
                    );
                }
            }
        }

        private void CommandBinding_VerifyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_PrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    // Print and Print Preview call the same method; false prints, true previews.
                    te.Print(this, false);
                }
            }
        }

        private void CommandBinding_PrintCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_PrintPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    te.Print(this, true);
                }
            }
        }

        private void CommandBinding_PrintPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_ImportExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    te.Import(this);
                }
            }
        }

        private void CommandBinding_ImportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_ExportExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    te.Export(this);
                }
            }
        }

        private void CommandBinding_ExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Find creates the dialog only once, restoring its last position from the registry, and on
        /// later calls focuses the existing one.
        /// </summary>
        private void CommandBinding_FindExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor te = doc.Content as TextEditor;
                if (te != null)
                {
                    if (findWindow == null)
                    {
                        findWindow = new Telvotec.EZLadder.Windows.FindWindow(this);
                        findWindow.Owner = this;
                        // On close the position is saved only in Normal state, and the field is
                        // cleared so the next Find builds a new dialog and Find Next is disabled.
                        findWindow.Closing += new CancelEventHandler(
                            delegate(object csender, CancelEventArgs ce)
                            {
                                Microsoft.Win32.RegistryKey keyClosing = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Telvotec Corporation\EZ Ladder\STFuncEditor");
                                if (keyClosing != null)
                                {
                                    if (findWindow.WindowState == WindowState.Normal)
                                    {
                                        keyClosing.SetValue("Find_Left", findWindow.Left.ToString());
                                        keyClosing.SetValue("Find_Top", findWindow.Top.ToString());
                                    }
                                }
                                findWindow = null;
                            }
                        );

                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Telvotec Corporation\EZ Ladder\STFuncEditor");
                        if (key != null)
                        {
                            try
                            {
                                string keyValue;

                                // A stored value that fails to parse throws and is ignored,
                                // leaving the dialog at its default position.
                                keyValue = (string)key.GetValue("Find_Left");
                                if (keyValue != null)
                                    findWindow.Left = int.Parse(keyValue);

                                keyValue = (string)key.GetValue("Find_Top");
                                if (keyValue != null)
                                    findWindow.Top = int.Parse(keyValue);
                            }
                            catch (Exception ex)
                            { }
                        }
                    }
                    else
                        findWindow.Focus();

                    // Current selection is copied in as the search text only when it is not empty,
                    // so an earlier search text is kept otherwise.
                    if (!string.IsNullOrEmpty(te.SelectedText))
                        findWindow.FindWhatText = te.SelectedText;

                    findWindow.Show();
                }
            }
        }

        private void CommandBinding_FindCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dockManager != null && dockManager.Documents.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void CommandBinding_FindNextExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing when the dialog has not been opened or has been closed.
            if (findWindow != null)
                findWindow.Find(true);
        }

        private void CommandBinding_FindNextCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (findWindow != null)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }
        #endregion

        #region ITextEditor
        /// <summary>
        /// These members give the find dialog whichever tab is active at the moment of each call;
        /// with no editor tab, Text is null, the selection values are 0 and SelectText does
        /// nothing.
        /// </summary>
        string Telvotec.EZLadder.Windows.FindWindow.ITextEditor.Text
        {
            get
            {
                DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
                if (doc != null)
                {
                    TextEditor textEditor = doc.Content as TextEditor;
                    if (textEditor != null)
                        return textEditor.Text;
                }
                return null;
            }
        }

        int Telvotec.EZLadder.Windows.FindWindow.ITextEditor.SelectionStart
        {
            get
            {
                DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
                if (doc != null)
                {
                    TextEditor textEditor = doc.Content as TextEditor;
                    if (textEditor != null)
                        return textEditor.SelectionStart;
                }
                return 0;
            }
        }

        int Telvotec.EZLadder.Windows.FindWindow.ITextEditor.SelectionLength
        {
            get
            {
                DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
                if (doc != null)
                {
                    TextEditor textEditor = doc.Content as TextEditor;
                    if (textEditor != null)
                        return textEditor.SelectionLength;
                }
                return 0;
            }
        }

        void Telvotec.EZLadder.Windows.FindWindow.ITextEditor.SelectText(int start, int length)
        {
            DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
            if (doc != null)
            {
                TextEditor textEditor = doc.Content as TextEditor;
                if (textEditor != null)
                {
                    textEditor.Select(start, length);
                    TextLocation textLocation = textEditor.Document.GetLocation(start);
                    textEditor.ScrollTo(textLocation.Line , textLocation.Column);
                }
            }
        }
        #endregion END ITextEditor

        /// <summary>
        /// Allows double click functionality on variable list. This inserts field variables and user variables into the editor.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                DocumentContent doc = dockManager.ActiveDocument as DocumentContent;
                if (doc != null)
                {
                    TextEditor textEditor = doc.Content as TextEditor;
                    if (textEditor != null)
                    {
                        // Replaces the selection with the clicked name; moving the start by the
                        // selection length then collapses it to the end, so text left selected
                        // from offset 10 with length 4 ends with the caret at 14.
                        textEditor.SelectedText = ((TextBlock)sender).Text;
                        textEditor.SelectionStart = textEditor.SelectionStart + textEditor.SelectionLength;
                        textEditor.SelectionLength = 0;
                        // Makes the document tab the active content again after the double click
                        // in the list pane.
                        dockManager.ActiveContent = doc;
                    }
                }
            }
        }
    }
}

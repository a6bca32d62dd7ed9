/*
 * An AvalonEdit-based editor for one piece of structured text in the ST function editor: a
 * function or function block, the global variables, or the type declarations, depending on which
 * constructor ran. Save writes the text back to that source object. Verify starts a background
 * worker that re-parses the type declarations, the global variables and every function and
 * function block, using the text from open editor tabs in place of saved text. It then checks the
 * parse tree, generates code and posts the result to the parent's output box through the
 * dispatcher. Print builds a highlighted flow document and paginates it for preview or printing,
 * and Import and Export move the text to and from files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml;
using Telvotec.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using Microsoft.Win32;
using ST_1131;
using ST_1131.Generator;
using FontFamily = System.Windows.Media.FontFamily;
using SystemColors = System.Windows.SystemColors;

namespace Telvotec.EZLadder.ST
{
    /// <summary>
    /// The constructors that take a parent set exactly one of function, globalVars and typeDecs.
    /// The parameterless constructor leaves parent and all three null, so Save and Export find no
    /// source object for such an editor.
    /// </summary>
    internal class TextEditor : ICSharpCode.AvalonEdit.TextEditor, INotifyPropertyChanged
    {
        #region Member Variables
        /// <summary>
        /// Supplies the project Root, the output text box and the IsEnabled flag that Verify
        /// toggles.
        /// </summary>
        private STFunctionEditor parent;
        private STFunction function;
        private STGlobalVars globalVars;
        private STTypeDeclarations typeDecs;
        private string title;
        private Generator generator;
        #endregion Member Variables

        #region Properties
        /// <summary>
        /// The name of the function.
        /// </summary>
        public string Title
        {
            get { return title; }
            // Private, so only the constructors and the rename step in Verify change it;
            // PropertyChanged is raised only when the value actually differs.
            private set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// The main constructor
        /// </summary>
        public TextEditor()
        {
            // setup structured text syntax highlighting
            using (var resourceStream = typeof(ST_1131.ST_1131Grammar2).Assembly.GetManifestResourceStream("ST_1131.Resources.ST_1131.xshd"))
            {
                // If the grammar assembly lacks the resource, the editor simply runs without
                // syntax highlighting.
                if (resourceStream != null)
                {
                    // load the ST syntax highlighting file
                    using (var reader = new XmlTextReader(resourceStream))
                    {
                        SyntaxHighlighting = HighlightingLoader.Load(reader, HighlightingManager.Instance);
                    }
                }
            }
            // setup the context menu
            ContextMenu = new ContextMenu();
            // A MenuItem bound to a routed UI command takes its header and shortcut text from that
            // command.
            ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Cut });
            ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Copy });
            ContextMenu.Items.Add(new MenuItem { Command = ApplicationCommands.Paste });
            // setup the font properties
            FontFamily = new FontFamily("Courier New");
            FontSize = 14;
        }

        /// <summary>
        /// Alternate contructor for function.
        /// </summary>
        /// <param name="function"></param>
        public TextEditor(STFunctionEditor parent, STFunction function) : this()
        {
            this.parent = parent;
            this.function = function;
            // Setting Text marks the document as modified, so IsModified must be cleared after the
            // text is loaded for the freshly opened text to count as unchanged.
            Text = function.Text; 
            IsModified = false;
            Title = function.FunctionName;
        }

        /// <summary>
        /// Alternate contructor for Global Variables.
        /// </summary>
        public TextEditor(STFunctionEditor parent, STGlobalVars globalVars) : this()
        {
            this.parent = parent;
            this.globalVars = globalVars;
            this.Text = globalVars.Text;
            this.IsModified = false;
            Title = "Global Variables";
        }

        /// <summary>
        /// Alternate contructor for Type Declarations.
        /// </summary>
        public TextEditor(STFunctionEditor parent, STTypeDeclarations typeDecs) : this()
        {
            this.parent = parent;
            this.typeDecs = typeDecs;
            Text = typeDecs.Text;
            IsModified = false;
            Title = "Type Declarations";
        }

        /// <summary>
        /// Saves to the text into the function.
        /// </summary>
        public void Save()
        {
            // The first non-null source object, checked in the order function, globalVars,
            // typeDecs, receives the text. When all three are null, the text stays only in the
            // editor, but IsModified is still cleared.
            if (function != null) function.Text = Text; else if (globalVars != null) globalVars.Text = Text; else if (typeDecs != null) typeDecs.Text = Text;
            IsModified = false;
        }

        /// <summary>
        /// Verifies that the code will compile.
        /// </summary>
        /// <param name="finished">Called when the verification has completed.</param>
        public void Verify(STFunctionEditor stFuncEditor, Action finished)
        {
            // Clears the previous result so stale output does not remain beside the new run.
            parent.textBoxOutput.Text = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += DoWork_Verify;
            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs e) =>
            {
                // RunWorkerCompleted is raised on the thread that started the worker, so the
                // window is re-enabled there before the caller's callback runs.
                parent.IsEnabled = true;
                finished();
            };
            // The text is read here on the UI thread and handed over as the worker argument,
            // because the editor document belongs to the thread that created it.
            worker.RunWorkerAsync(new object[] { stFuncEditor, Text });
        }

        /// <summary>
        /// Runs on the worker thread. It touches the parent window only through
        /// Dispatcher.BeginInvoke, because WPF objects may only be changed on their own thread.
        /// </summary>
        private void DoWork_Verify(object sender, DoWorkEventArgs e)
        {
            // disable the STFunctionEditor window while this is running.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                parent.IsEnabled = false;
            }));
            STFunctionEditor stFunctionEditor = null;
            string parseText = null;
            // If the argument is not an object array, the editor stays null; the first lookup
            // inside Verify then throws within its try, which shows the error dialog and ends the
            // run.
            if (e.Argument is object[] args)
            {
                stFunctionEditor = args[0] as STFunctionEditor;
                parseText = args[1] as string;
            }
            Verify(stFunctionEditor, parseText);
            // enable the STFunctionEditor window.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                parent.IsEnabled = true;
            }));
        }

        private bool Verify(STFunctionEditor stFuncEditor, string parseText)
        {
            string output = null;

            bool success = true;

            try
            {
                // Generator state is static, so it is reset before the whole project is parsed
                // again.
                ST_1131.Generator.Generator.Reset();
                bool parsed;
                // Collects error text through ref from both declaration parses; it is reported
                // only if some parse fails.
                string errors = "";
                // Constructed only for its constructor's side effect, which sets the static
                // grammar root to type declarations before they are parsed. The object itself is
                // discarded.
                new TypeDeclarationsGenerator();
                // parse the user type declarations
                if (stFuncEditor.FindTextEditorText("Type Declarations") is string typeDecText)
                {
                    // success is combined with &= so parsing continues after a failure and every
                    // error is collected in one run.
                    success &= parent.Root.UserDeclarations.UserTypeDeclarations.Parse(typeDecText, ref errors);
                }
                else
                {
                    success &= parent.Root.UserDeclarations.UserTypeDeclarations.Parse(ref errors);
                }
                // parse the global variables
                new GlobalVariableGenerator();
                if (stFuncEditor.FindTextEditorText("Global Variables") is string globalText)
                {
                    success &= parent.Root.UserDeclarations.GlobalVariables.Parse(globalText, ref errors);
                }
                else
                {
                    success &= parent.Root.UserDeclarations.GlobalVariables.Parse(ref errors);
                }
                // parse each function
                STFunction func;
                var funcGen = new FunctionDeclarationGenerator();
                string name = null;
                string returnType = null;
                List<VarInfo> inputs = null;
                List<VarInfo> outputs = null;

                // Every function is parsed on each run, not only the edited one, so
                // cross-references are checked against the whole project.
                foreach (var funcName in parent.Root.FunctionNames)
                {
                    func = parent.Root.GetFunction(funcName);
                    string stText;
                    if ((stText = stFuncEditor.FindTextEditorText(func.FunctionName)) == null)
                    {
                        stText = func.Text;
                    }
                    // Stores this function's result in parsed and folds it into success; a failed
                    // parse adds that function's messages to output.
                    success &= parsed = funcGen.Parse(func, stText);
                    if (!parsed)
                    {
                        output += funcGen.GetParseErrorMessages(funcName);
                    }
                    else if ((function == null) || (function.FunctionName == funcName))
                    {
                        name = funcGen.Name;
                        returnType = funcGen.ReturnType;
                        inputs = funcGen.Inputs;
                        outputs = funcGen.Outputs;
                    }
                }

                funcGen = null;
                // parse each function block
                var funcBlockGen = new FunctionBlockDeclarationGenerator();
                // Function blocks follow the same rules as functions, and a match here overwrites
                // the signature captured in the function loop.
                foreach (var funcName in parent.Root.FunctionBlockNames)
                {
                    func = parent.Root.GetFunctionBlock(funcName);
                    string stText;
                    if ((stText = stFuncEditor.FindTextEditorText(func.FunctionName)) == null)
                    {
                        stText = func.Text;
                    }
                    success &= parsed = funcBlockGen.Parse(func, stText);
                    if (!parsed)
                    {
                        output += funcBlockGen.GetParseErrorMessages(funcName);
                    }
                    else if ((function == null) || (function.FunctionName == funcName))
                    {
                        name = funcBlockGen.Name;
                        returnType = funcBlockGen.ReturnType;
                        inputs = funcBlockGen.Inputs;
                        outputs = funcBlockGen.Outputs;
                    }
                }
                funcBlockGen = null;

                // Any parse failure stops the run before tree verification; declaration errors are
                // appended after the per-function messages.
                if (success == false)
                {
                    if (!string.IsNullOrEmpty(errors))
                    {
                        output += errors;
                    }
                    output += Environment.NewLine + "Verify Failed" + Environment.NewLine;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        parent.textBoxOutput.Text = output;
                    }));
                    return false;
                }

                // verify the parse tree
                if ((output = ST_1131.Generator.Generator.generator.VerifyParseTree()) != null)
                {
                    output += Environment.NewLine + "Verify Failed" + Environment.NewLine;
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        parent.textBoxOutput.Text = output;
                    }));
                    return false;
                }
                // check if the code is LD callable
                var builder = new StringBuilder();
                if ((errors = ST_1131.Generator.Generator.generator.GenerateCodeParseTree(builder)) == null)
                {
                    // A declared name that differs from the stored FunctionName means the user
                    // renamed the function in its text. For example, if the text for "Foo" now
                    // declares "Bar" and another function or block is already named "Bar", the
                    // rename is rejected.
                    if ((function != null) && (function.FunctionName != name))
                    {
                        if (parent.Root.FunctionNames.Contains(name) || parent.Root.FunctionBlockNames.Contains(name))
                        {
                            output = $"ERROR Function Name Already defined: {name}{Environment.NewLine}";
                            output += Environment.NewLine + "Verify Failed" + Environment.NewLine;
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                parent.textBoxOutput.Text = output;
                            }));
                            return false;
                        }

                        // The rename is applied on the worker thread. Sort is posted to the
                        // dispatcher, so it runs on the UI thread after this call returns.
                        function.FunctionName = name;
                        Title = name;
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            parent.Root.Sort(function.FunctionType);
                        }));
                    }
                    output = "Verify Passed" + Environment.NewLine;
                    // The LD pin lists are replaced only for a function editor, and only when the
                    // parse captured at least one list.
                    if ((function != null) && ((inputs != null) || (outputs != null)))
                    {
                        function.LDInputs = inputs;
                        function.LDOutputs = outputs;
                    }
                }
                else
                {
                    // output is null at this point, because VerifyParseTree returned null, so the
                    // text starts with the generator's errors.
                    output += errors + Environment.NewLine;
                    output += Environment.NewLine + "Verify Failed" + Environment.NewLine;
                }
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    parent.textBoxOutput.Text = output;
                }));

                return success;
            }
            catch (Exception ex)
            {
                // An exception from any parse or generation step is shown on the UI thread, and
                // the run reports failure; DoWork_Verify still re-enables the window afterwards.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    ErrorMessageBox.ShowDialog(ex);
                }));
            }
            return false;
        }

        /// <summary>
        /// Builds one Paragraph with a run per colored span and a line break after each document
        /// line. Highlighter sections carry document offsets, so the line start is subtracted; for
        /// example, a section at offset 124 on a line starting at 120 colors from column 4 of that
        /// line.
        /// </summary>
        private Block ConvertTextDocumentToBlock(TextDocument document, IHighlighter highlighter)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            var paragraph = new Paragraph();
            foreach (DocumentLine line in document.Lines)
            {
                int lineNumber = line.LineNumber;
                var inlineBuilder = new HighlightedInlineBuilder(document.GetText(line));
                if (highlighter != null)
                {
                    HighlightedLine highlightedLine = highlighter.HighlightLine(lineNumber);
                    int lineOffset = line.Offset;
                    foreach (var section in highlightedLine.Sections)
                    {
                        inlineBuilder.SetHighlighting(section.Offset - lineOffset, section.Length, section.Color);
                    }
                }
                paragraph.Inlines.AddRange(inlineBuilder.CreateRuns());
                paragraph.Inlines.Add(new System.Windows.Documents.LineBreak());
            }
            return paragraph;
        }

        private void AddPageIntoDocument(Panel grid, FixedDocument fixeddoc, Size size)
        {
            var pageContent = new PageContent();
            var page = new FixedPage();
            page.Width = size.Width;
            page.Height = size.Height;
            page.Children.Add(grid);
            ((IAddChild)pageContent).AddChild(page);
            page.Measure(size);
            fixeddoc.Pages.Add(pageContent);
        }

        public void Print(Window parent, bool preview)
        {
            // When no highlighter service is registered, this is null and the text prints
            // uncolored.
            IHighlighter highlightr = this.TextArea.GetService(typeof(IHighlighter)) as IHighlighter;
            var doc = new FlowDocument(ConvertTextDocumentToBlock(Document, highlightr));
            doc.FontFamily = FontFamily;
            doc.FontSize = FontSize;

            var fixeddoc = new FixedDocument();
            // The page size comes from the default print queue's default ticket, in
            // device-independent units of 1/96 inch. Value throws if the ticket gives no media
            // size.
            var printTicket = LocalPrintServer.GetDefaultPrintQueue().DefaultPrintTicket;
            var size = new Size(printTicket.PageMediaSize.Width.Value, printTicket.PageMediaSize.Height.Value);
            // Setting ColumnWidth to the full page width keeps the FlowDocument from splitting the
            // text into several columns per page.
            doc.ColumnWidth = printTicket.PageMediaSize.Width.Value;
            var pageDef = new PageDefinition { Margin = new Size(25, 25) };
            // The first page gets a taller header to hold the project block; later pages get a
            // single line with the title and the time.
            pageDef.GetHeaderFooterSize += (object sender, PageDefinitionEventArgs e) =>
            {
                if (e.PageOf <= 1)
                {
                    e.HeaderHeight = 73;
                }
                else
                {
                    e.HeaderHeight = 28L;
                }
                e.FooterHeight = 25L;
            };

            pageDef.FormatHeader += (object sender, PageDefinitionEventArgs e) =>
            {
                var section = new Section()
                {
                    FontFamily = doc.FontFamily,
                    FontSize = doc.FontSize,
                };
                // Project details come from parent.Root.ldData and are read each time the
                // first-page header is formatted.
                if (e.PageOf == 1)
                {
                    var stackPanel = new StackPanel();
                    stackPanel.Orientation = Orientation.Vertical;
                    var grid = new Grid();
                    grid.Children.Add(new TextBlock(new Run($"Filename: {Path.GetFileName(this.parent.Root.ldData.Filename)}")));
                    grid.Children.Add(new TextBlock(new Run("Date: " + DateTime.Now.ToString())) { HorizontalAlignment = HorizontalAlignment.Right });
                    stackPanel.Children.Add(grid);
                    stackPanel.Children.Add(new TextBlock(new Run($"Target: {this.parent.Root.ldData.TargetDescription}")));
                    grid = new Grid();
                    grid.Children.Add(new TextBlock(new Run($"Version: {this.parent.Root.ldData.ProjectSettings.dwVersionNumber}")));
                    grid.Children.Add(new TextBlock(new Run($"Build Number: {this.parent.Root.ldData.ProjectSettings.dwBuildNumber}")) { HorizontalAlignment = HorizontalAlignment.Right });
                    stackPanel.Children.Add(grid);
                    grid = new Grid();
                    grid.Children.Add(new TextBlock(new Run($"Company Name: {this.parent.Root.ldData.ProjectSettings.m_sCompanyName}")));
                    grid.Children.Add(new TextBlock(new Run($"Phone Number: {this.parent.Root.ldData.ProjectSettings.m_sPhoneNumber}")) { HorizontalAlignment = HorizontalAlignment.Right });
                    stackPanel.Children.Add(grid);
                    stackPanel.Children.Add(new TextBlock(new Run(Title)));
                    section.Blocks.Add(new BlockUIContainer(stackPanel));
                }
                else
                {
                    var grid = new Grid();
                    grid.Children.Add(new TextBlock(new Run(Title)));
                    grid.Children.Add(new TextBlock(new Run(DateTime.Now.ToString())) { HorizontalAlignment = HorizontalAlignment.Right });
                    section.Blocks.Add(new BlockUIContainer(grid));
                }
                e.Block = section;
            };

            pageDef.FormatFooter += (object sender, PageDefinitionEventArgs e) =>
            {
                var paragraph = new Paragraph()
                {
                    FontFamily = doc.FontFamily,
                    FontSize = doc.FontSize,
                    TextAlignment = TextAlignment.Center,
                };
                // Numbers each footer as "Page n of m" using the paginator's page count.
                paragraph.Inlines.Add(new Run($"Page {e.PageOf} of {e.PageCount}"));
                e.Block = paragraph;
            };

            var paginator = new STDocumentPaginator((doc as IDocumentPaginatorSource).DocumentPaginator,
                                                    size,
                                                    pageDef);

            if (preview == true)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    var package = Package.Open(ms, FileMode.Create, FileAccess.ReadWrite);
                    // Spaces are replaced because a pack URI host cannot contain them.
                    // PackageStore.AddPackage throws if a package is already registered under the
                    // same URI, so the package is removed after the viewer closes.
                    var uri = new Uri($"pack://{Title.Replace(" ", "_")}.xps");
                    PackageStore.AddPackage(uri, package);

                    using (var xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(package, System.IO.Packaging.CompressionOption.NotCompressed, uri.AbsoluteUri))
                    {
                        var xw = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDoc);
                        xw.Write(paginator);

                        var viewer = new DocumentViewer();
                        viewer.Document = xpsDoc.GetFixedDocumentSequence();
                        var window = new Window { Owner = parent, WindowStartupLocation = WindowStartupLocation.CenterOwner, Content = viewer };
                        // ShowDialog blocks until the preview window closes, so the XPS document
                        // and package stay alive while they are viewed.
                        window.ShowDialog();
                    }
                    PackageStore.RemovePackage(uri);
                }
            }
            else
            {
                var printDialog = new System.Windows.Controls.PrintDialog();
                {
                    bool? res = printDialog.ShowDialog();
                    // A null or false dialog result means the user cancelled, and nothing is
                    // printed.
                    if (res.HasValue && res.Value)
                    {
                        printDialog.PrintDocument(paginator, Title);
                    }
                }
            }
        }

        public void Import(Window parent)
        {
            var dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            bool? res = dlg.ShowDialog(parent);
            if (res.HasValue && res.Value)
            {
                // FileShare.ReadWrite lets the file be read even while another program has it open
                // for writing. The StreamReader disposes the stream when it is done.
                System.IO.FileStream fs = new System.IO.FileStream(dlg.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                using (StreamReader sr = new StreamReader(fs))
                {
                    // Replaces the entire editor text; nothing is written back to the source
                    // object until Save is called.
                    Text = sr.ReadToEnd();
                }
            }
        }

        public void Export(Window parent)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "txt";
            // The suggested file name depends on which source object this editor holds; an editor
            // with none gets no default name.
            if (function != null)
                dlg.FileName = function.FunctionName + ".txt";
            else if (globalVars != null)
                dlg.FileName = "GlobalVars.txt";
            else if (typeDecs != null)
                dlg.FileName = "TypeDecs.txt";
            bool? res = dlg.ShowDialog(parent);
            if (res.HasValue && res.Value)
            {
                // FileMode.Create overwrites an existing file. Export writes the editor text as it
                // stands and does not call Save.
                FileStream fs = new FileStream(dlg.FileName, FileMode.Create);
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.Write(Text);
                }
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion INotifyPropertyChanged
    }

    /// <summary>
    /// The constructor points the static generator grammar at type declarations, and Verify creates
    /// one just for that effect. CheckLdCallable returns false, so a type declaration is never
    /// treated as callable from ladder logic.
    /// </summary>
    internal class TypeDeclarationsGenerator : Generator, IGenerator
    {
        public TypeDeclarationsGenerator()
        {
            ST_1131.Generator.Generator.SetGrammarRoot("data_type_declaration");
        }

        public override string Name => "Type Declarations";

        public override string ReturnType => null;

        protected override bool CheckLdCallable(ST_1131.Nodes.ST_1131AstNode astNode)
        {
            return false;
        }
    }
}

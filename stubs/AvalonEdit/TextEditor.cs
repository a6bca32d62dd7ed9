// Stand-in for AvalonEdit's TextEditor: a WPF TextBox inside, with AvalonEdit's names for the
// text, the selection, the caret (1-based line and column) and the modified flag.
using System;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : ContentControl
    {
        public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register("IsModified", typeof(bool), typeof(TextEditor));

        private readonly TextBox box = new TextBox { AcceptsReturn = true, AcceptsTab = true, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

        public TextEditor()
        {
            Content = box;
            TextArea = new TextArea(box);
            box.TextChanged += (s, e) => IsModified = true;
        }

        public TextArea TextArea { get; private set; }
        /// <summary>
        /// Each read builds a new snapshot of the box's text; AvalonEdit's Document is one live
        /// object that follows every edit.
        /// </summary>
        public TextDocument Document { get { return new TextDocument(box.Text); } }
        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
            set { SetValue(IsModifiedProperty, value); }
        }

        public string Text { get { return box.Text; } set { box.Text = value; } }
        public string SelectedText { get { return box.SelectedText; } set { box.SelectedText = value; } }
        public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
        public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }

        public void Select(int start, int length) { box.Select(start, length); }
        public void ScrollToLine(int line) { box.ScrollToLine(Math.Max(0, line - 1)); }
        /// <summary>
        /// The column is ignored here; AvalonEdit also scrolls horizontally to bring the column
        /// into view.
        /// </summary>
        public void ScrollTo(int line, int column) { ScrollToLine(line); }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : IServiceProvider
    {
        internal TextArea(TextBox box) { Caret = new Caret(box); }
        public Caret Caret { get; private set; }

        /// <summary>No highlighter runs in this stand-in, so asking for IHighlighter gives null.</summary>
        public object GetService(Type serviceType) { return null; }
    }

    /// <summary>The caret of the editor: 1-based line and column over the text box's caret index.</summary>
    public class Caret
    {
        private readonly TextBox box;
        internal Caret(TextBox box)
        {
            this.box = box;
            box.SelectionChanged += (s, e) => PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PositionChanged;

        public int Line
        {
            get { return new TextDocument(box.Text).GetLocation(box.CaretIndex).Line; }
            set { box.CaretIndex = new TextDocument(box.Text).GetOffset(value, Column); }
        }

        public int Column
        {
            get { return new TextDocument(box.Text).GetLocation(box.CaretIndex).Column; }
            set { box.CaretIndex = new TextDocument(box.Text).GetOffset(Line, value); }
        }
    }
}

/*
 * Runs a small topmost Find dialog over any text source that implements ITextEditor. It searches
 * for the typed text as a literal, case-insensitive match and selects the hit. Each search goes
 * forward or backward from the current selection and wraps around once. Enter or F3 finds the next
 * match, Escape closes the dialog, and the buttons search in either direction.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telvotec.Controls;

namespace Telvotec.EZLadder.Windows
{
    /// <summary>
    /// Interaction logic for FindWindow.xaml
    /// </summary>
    public partial class FindWindow : System.Windows.Window
    {
        /// <summary>
        /// The only view the dialog has of the searched text: it reads the text and selection and
        /// moves the selection to each match.
        /// </summary>
        public interface ITextEditor
        {
            string Text { get; }
            int SelectionStart { get; }
            int SelectionLength { get; }
            void SelectText(int start, int length);
        }
        ITextEditor textEditor;
        public string FindWhatText
        {
            set
            {
                this.textBoxFindWhat.Text = value;
                this.textBoxFindWhat.SelectAll();
            }
        }
        public FindWindow(ITextEditor textEditor)
        {
            this.textEditor = textEditor;
            InitializeComponent();
            this.textBoxFindWhat.Focus();
            this.SetHwndTopMost();
            // Enter and F3 always search forward; there is no key for a backward search.
            this.textBoxFindWhat.KeyDown += new KeyEventHandler((object sender, KeyEventArgs e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.F3)
                {
                    Find(true);
                }
                else if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            });
        }
        public void Find(bool forward)
        {
            // An empty query or a missing editor does nothing and shows no message.
            if (textBoxFindWhat.Text.Length <= 0 || textEditor == null)
                return;

            // Escape makes characters such as "." or "(" match literally; RightToLeft makes Match
            // scan backward from the start index.
            Regex reg = new Regex(Regex.Escape(textBoxFindWhat.Text), RegexOptions.IgnoreCase | (forward ? 0 : RegexOptions.RightToLeft));
            // Forward starts just past the current selection, so repeated finds move on. For
            // example, in "abcabc" with 0..3 selected, the search starts at 3 and selects 3..6.
            // Backward starts at the selection start and finds the nearest match that ends before
            // it.
            Match m = reg.Match(textEditor.Text, forward ? textEditor.SelectionStart + textEditor.SelectionLength : textEditor.SelectionStart);

            if (m.Success)
            {
                textEditor.SelectText(m.Index, m.Length);
            }
            else if (!forward || textEditor.SelectionStart != 0)
            {
                // Wrap around by rescanning from the start (forward) or the end (backward).
                m = reg.Match(textEditor.Text, forward ? 0 : textEditor.Text.Length);
                if (m.Success)
                {
                    textEditor.SelectText(m.Index, m.Length);
                }
                else
                {
                    ErrorMessageBox.ShowDialog("Text not found");
                }
            }
            else
            {
                ErrorMessageBox.ShowDialog("Text not found");
            }
        }

        private void buttonFindPrevious_Click(object sender, RoutedEventArgs e)
        {
            Find(false);
        }
        private void buttonFindNext_Click(object sender, RoutedEventArgs e)
        {
            Find(true);
        }

        /// <summary>
        /// Keeps keyboard input in the search box whenever the window gains focus.
        /// </summary>
        private void Window_GotFocus(object sender, RoutedEventArgs e)
        {
            this.textBoxFindWhat.Focus();
        }

        private void textBoxFindWhat_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            textBoxFindWhat.SelectAll();
        }
    }
}

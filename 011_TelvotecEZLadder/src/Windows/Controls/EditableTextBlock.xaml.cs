/*
 * Implements a text label that turns into a text box on double-click, and back into a label on
 * Return, Escape or loss of focus. Edit mode is held in the IsInEditMode property. Entering it
 * remembers the current text so Escape can restore it, and leaving it with empty text puts back
 * the "+" placeholder. When IsEditable is false, edit mode cannot be entered and always reads
 * false. An optional browse button shows only while EnableBrowseButton is set and Text equals
 * ShowBrowseButtonText, and its click is forwarded to BrowseButtonClick.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvotec.EZLadder.Windows.Controls
{
    /// <summary>
    /// Interaction logic for EditableTextBlock.xaml
    /// </summary>
    public partial class EditableTextBlock : UserControl
    {

        #region Dependancy Properties

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock), new PropertyMetadata(""));

        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowBrowseButtonProperty = DependencyProperty.Register("ShowBrowseButton", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));

        public static readonly DependencyProperty EnableBrowseButtonProperty = DependencyProperty.Register("Enable", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowBrowseButtonTextProperty = DependencyProperty.Register("ShowBrowseButtonText", typeof(string), typeof(EditableTextBlock), new PropertyMetadata(null));

        /// <summary>
        /// Stored edit-mode flag. It is read and written through the IsInEditMode wrapper, which
        /// applies the IsEditable rule.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));

        #endregion

        #region Properties

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public bool ShowBrowseButton
        {
            get => (bool)GetValue(ShowBrowseButtonProperty);
            set => SetValue(ShowBrowseButtonProperty, value);
        }

        public bool EnableBrowseButton
        {
            get => (bool)GetValue(EnableBrowseButtonProperty);
            set => SetValue(EnableBrowseButtonProperty, value);
        }

        public string ShowBrowseButtonText
        {
            get => (string)GetValue(ShowBrowseButtonTextProperty);
            set => SetValue(ShowBrowseButtonTextProperty, value);
        }


        public bool IsInEditMode
        {
            get
            {
                // A stored true is ignored while editing is disabled.
                if (IsEditable)
                {
                    return (bool)GetValue(IsInEditModeProperty);
                }
                return false;
            }
            set
            {
                // When the control is not editable the set is dropped entirely, so neither oldText
                // nor Text changes.
                if (IsEditable)
                {
                    // Entering edit mode on the "+" placeholder clears it so the user starts
                    // typing into an empty box. In that case oldText keeps the placeholder.
                    if (value && (Text == "+"))
                    {
                        oldText = Text;
                        Text = "";
                    }
                    else if (value)
                    {
                        oldText = Text;
                    }
                    else if ((value == false) && string.IsNullOrEmpty(Text))
                    {
                        // Leaving edit mode with no text restores the placeholder, so the label is
                        // not left blank after editing.
                        Text = "+";
                    }
                    // The text changes happen before the mode flips, so in the placeholder case
                    // the text box opens already empty.
                    SetValue(IsInEditModeProperty, value);
                }
            }
        }

        #endregion

        #region Events

        public event RoutedEventHandler BrowseButtonClick;

        #endregion

        /// <summary>
        /// The text at the last entry into edit mode, restored by Escape.
        /// </summary>
        string oldText;

        public EditableTextBlock()
        {
            InitializeComponent();
            // Focusable lets the control receive keyboard focus, and a null FocusVisualStyle hides
            // the default focus rectangle.
            Focusable = true;
            FocusVisualStyle = null;
        }

        private void mainControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the initial browse button visibility, because OnPropertyChanged only reacts to
            // later Text changes.
            if (EnableBrowseButton && ShowBrowseButtonText != null)
            { 
                ShowBrowseButton = ShowBrowseButtonText == Text;
            }
        }
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs when the text box appears in edit mode. Focusing it and selecting all its text
            // lets the user type straight over the old value.
            TextBox tb = sender as TextBox;
            tb.SetBinding(TextProperty, "Text");
            tb.Focus();
            tb.SelectAll();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Clicking elsewhere commits the edit, just as Return does.
            IsInEditMode = false;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                IsInEditMode = false;
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Edit mode is left first, which may set the placeholder, and then oldText
                // overwrites it. For example, with original text Motor cleared, Escape gives Motor
                // back.
                IsInEditMode = false;
                Text = oldText;
                e.Handled = true;
            }
        }

        private void TextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left double-click opens editing. Single clicks do nothing here.
            if (IsEditable && e.ChangedButton == MouseButton.Left && e.ClickCount == 2)
            {
                IsInEditMode = true;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Recomputes browse button visibility on every Text change, so the button shows only
            // while the new text exactly equals ShowBrowseButtonText.
            if ((e.Property.Name == "Text")  && EnableBrowseButton && ShowBrowseButtonText != null)
            {
                ShowBrowseButton = ShowBrowseButtonText == e.NewValue as string;
            }
        }

        private void Button_Browse_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the click with this control as sender. Nothing happens when no handler is
            // attached.
            BrowseButtonClick?.Invoke(this, e);
        }

    }
}

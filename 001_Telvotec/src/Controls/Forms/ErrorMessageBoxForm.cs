/*
 * Shows an error dialog. ShowDialog stores the message, exception and icon, adds buttons to the
 * right-to-left button panel for the requested layout, and then calls Init before showing the form
 * modally, because Init reads those fields. Init sets the title, icon and message and sizes the
 * window. The show and hide handlers expand or collapse the stack trace area. The copy button puts
 * a plain-text report on the clipboard, and the Shown handler focuses the chosen default button.
 */
using System;

using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace Telvotec.Controls.Forms
{
    /// <summary>
    /// Displays error message box.
    /// </summary>
    partial class ErrorMessageBoxForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by ShowDialog and read by Init and the copy handler; either may be null.
        /// </summary>
        System.Exception ex;
        String message; 
        private System.Drawing.Icon infoIcon;

        /// <summary>
        /// Chosen per button layout and focused in the Shown handler, once the form is visible and
        /// can take focus.
        /// </summary>
        private System.Windows.Forms.Button focusButton;

        /// <summary>
        /// Constructs and initializes the error message box instance.
        /// </summary>
        internal ErrorMessageBoxForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the custom error message box.
        /// </summary>
        /// <param name="message">Text to be displayed as the message.</param>
        /// <param name="ex">Exception which is cause of error.</param>
        /// <param name="icon">The icon to be displayed.</param>
        /// <param name="msgBoxButtons">MessageBoxButtons value identifying how the error message box button area should be setup.</param>
        /// <returns>The DialogResult value representing the dialog result.</returns>
        internal System.Windows.Forms.DialogResult ShowDialog(string message, Exception ex, Icon icon, System.Windows.Forms.MessageBoxButtons msgBoxButtons)
        {
            this.message = message;
            this.ex = ex;
            this.infoIcon = icon;
            System.Windows.Forms.Button b;
            // The button panel flows right to left, so the first button added sits rightmost:
            // YesNoCancel appears as Yes, No, Cancel from left to right. A layout other than OK,
            // YesNo or YesNoCancel throws before the form is shown, with the fields already set.
            switch (msgBoxButtons)
            {
                case System.Windows.Forms.MessageBoxButtons.OK:
                    b = new Button();
                    b.Name = "buttonOk";
                    b.Text = "OK";
                    b.DialogResult = DialogResult.OK;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);
                    // OK is both accept and cancel button, so Enter and Esc both close the dialog
                    // with OK.
                    this.AcceptButton = b;
                    this.CancelButton = b;
                    this.focusButton = b;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    b = new Button();
                    b.Name = "buttonNo";
                    b.Text = "&No";
                    b.DialogResult = DialogResult.No;
                    // No closes on Esc; these layouts set no AcceptButton, so Enter acts on the
                    // focused Yes button.
                    this.CancelButton = b;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);

                    b = new Button();
                    b.Name = "buttonYes";
                    b.Text = "&Yes";
                    b.DialogResult = DialogResult.Yes;
                    b.TabIndex = 1;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);
                    this.focusButton = b;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    b = new Button();
                    b.Name = "buttonCancel";
                    b.Text = "&Cancel";
                    b.DialogResult = DialogResult.Cancel;
                    this.CancelButton = b;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);

                    b = new Button();
                    b.Name = "buttonNo";
                    b.Text = "&No";
                    b.DialogResult = DialogResult.No;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);

                    b = new Button();
                    b.Name = "buttonYes";
                    b.Text = "&Yes";
                    b.DialogResult = DialogResult.Yes;
                    b.TabIndex = 1;
                    this.flowLayoutPanel_Buttons.Controls.Add(b);
                    this.focusButton = b;
                    break;
                default:
                    throw new System.NotImplementedException(String.Format("Support for specified buttons has not been added: {0}",msgBoxButtons.ToString()));
            }
            // The value returned is the DialogResult of the clicked button, or of the cancel
            // button when Esc is pressed.
            Init();
            return ShowDialog();
        }


        private void Init()
        {
            // Replaces the designer title "Error" with the executable's product name and version.
            this.Text = String.Format("{0} Version {1}", FileVersionInfo.GetVersionInfo(Application.ExecutablePath).ProductName, Application.ProductVersion);
            // A null icon falls back to the system warning icon.
            if (this.infoIcon == null)
                this.pictureBox.Image = SystemIcons.Warning.ToBitmap();
            else
                this.pictureBox.Image = this.infoIcon.ToBitmap();
            // With an exception, the message line is the caller's text, a newline, then the
            // exception message, or the exception message alone. The stack trace is filled in but
            // stays hidden, and the form shrinks by the stack panel height (75 in the designer),
            // which then becomes the minimum size.
            if (this.ex != null)
            {
                if (this.message == null)
                    labelMessage.Text = ex.Message;
                else
                    labelMessage.Text = String.Format("{1}{0}{2}", Environment.NewLine, this.message, ex.Message);
                this.labelStackTrace.Text = String.Format("Source: {1}{0}Stack Trace:{0}{2}{0}",Environment.NewLine,ex.Source, ex.StackTrace);

                this.panelShowExceptionInfo.Visible = true;
                Size = new Size(Size.Width, Size.Height - this.panelStackTrace.Size.Height);
                MinimumSize = Size;
            }
            else if (this.message != null)
            {
                // The minimum is set before resizing, so a computed size below 400x162 is raised
                // to it.
                this.MinimumSize = new System.Drawing.Size(400,162);
                this.labelMessage.Text = this.message;
                // The width fits the unwrapped label: panel X 50 + right margin 5 + label width +
                // label margins + border width; with a 200 px label and 6 px margins that is 261
                // plus the border. The height drops everything from the stack panel's top (Y 124)
                // down.
                Size = new Size(
                    this.panelMessage.Location.X + this.panelMessage.Margin.Right + labelMessage.Size.Width + labelMessage.Margin.Horizontal + (Size.Width - ClientSize.Width),
                    Size.Height - this.panelStackTrace.Location.Y);
            }
            // A height of 0 leaves the height unbounded, so the auto-sized label wraps at the
            // panel width and the panel scrolls. This runs after the message-only resize, so that
            // width used the unwrapped label.
            this.labelMessage.MaximumSize = new System.Drawing.Size(this.panelMessage.Width - this.labelMessage.Margin.Horizontal, 0);
        }

        /// <summary>
        /// Builds a titled text report of the form title and message, plus the source, target site
        /// (empty if null) and stack trace when there is an exception.
        /// </summary>
        private void CopyToolStripButton_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("Title: ");
            sb.AppendLine("--------------------");
            sb.AppendLine(this.Text);
            sb.AppendLine("--------------------");
            sb.AppendLine();
            sb.AppendLine("Message: ");
            sb.AppendLine("--------------------");
            sb.AppendLine(this.labelMessage.Text);
            sb.AppendLine("--------------------");
            sb.AppendLine();
            if (this.ex != null)
            {
                sb.AppendLine("Source: ");
                sb.AppendLine("--------------------");
                sb.AppendLine(String.Format("{0} -> {1}",ex.Source,ex.TargetSite == null ? String.Empty : ex.TargetSite.ToString()));
                sb.AppendLine("--------------------");
                sb.AppendLine();
                sb.AppendLine("Stack Trace: ");
                sb.AppendLine("--------------------");
                sb.AppendLine(this.ex.StackTrace);
                sb.AppendLine("--------------------");
                sb.AppendLine();

            }
            Clipboard.SetText(sb.ToString());
        }

        private void toolStripButtonShowExceptionInfo_Click(object sender, EventArgs e)
        {
            this.toolStripButtonShowExceptionInfo.Visible = false;
            this.toolStripButtonHideExceptionInfo.Visible = true;
            this.panelStackTrace.Visible = true;

            // Adds the label height capped at 350 px; the panel is anchored top and bottom, so it
            // stretches into the added space.
            Size = new Size(
                Size.Width,
                Size.Height + Math.Min(350, this.labelStackTrace.Size.Height));
        }

        private void toolStripButtonHideExceptionInfo_Click(object sender, EventArgs e)
        {
            this.toolStripButtonShowExceptionInfo.Visible = true;
            this.toolStripButtonHideExceptionInfo.Visible = false;
            this.panelStackTrace.Visible = false;
            // Shrinks by the panel's current height, which the anchors have tied to the form's
            // height.
            Size = new Size(Size.Width, Size.Height - this.panelStackTrace.Size.Height);
        }

        private void ErrorMessageBoxForm_Shown(object sender, EventArgs e)
        {
            if (this.focusButton != null)
                this.focusButton.Focus();
        }
    }
}

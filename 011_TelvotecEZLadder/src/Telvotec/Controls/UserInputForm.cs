using System.Windows.Forms;

namespace Telvotec.Controls.Forms
{
    /// <summary>
    /// Asks the user for one line of text; StringValue holds it after OK.
    /// </summary>
    public class UserInputForm : Form
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Top };

        public UserInputForm()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(textBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(300, 56);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool UseSystemPasswordChar
        {
            get { return textBox.UseSystemPasswordChar; }
            set { textBox.UseSystemPasswordChar = value; }
        }

        public string StringValue
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }
}

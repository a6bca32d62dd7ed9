/*
 * Builds a fixed-size About dialog showing the tool's name and Application.ProductVersion; its one
 * button is also the accept button, so Enter closes the dialog as well.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>The tool's name and version.</summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            label.Size = new Size(300, 40);
            label.Text = "Telvotec OptiCAN Configuration Tool\nVersion " + Application.ProductVersion;
            Button buttonOK = new Button();
            buttonOK.Location = new Point(237, 60);
            buttonOK.Text = "OK";
            // With DialogResult set, a click closes the dialog when it is shown with ShowDialog,
            // so the button needs no handler.
            buttonOK.DialogResult = DialogResult.OK;
            Controls.Add(label);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            ClientSize = new Size(324, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
        }
    }
}

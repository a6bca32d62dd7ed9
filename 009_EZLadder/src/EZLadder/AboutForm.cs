/*
 * Builds the About dialog in code, without a designer. It is a fixed, centred dialog with one
 * label showing the program name and the running assembly's version, and one OK button.
 */
using System.Reflection;
using System.Windows.Forms;

namespace EZLadder
{
    /// <summary>The program's name and version, with OK.</summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Text = "About EZ Ladder";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 110);
            var label = new Label { Left = 12, Top = 12, Width = 276, Height = 50 };
            label.Text = "EZ Ladder\nVersion " + assembly.GetName().Version;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 113, Top = 72 };
            Controls.Add(label);
            Controls.Add(ok);
            // With both AcceptButton and CancelButton set to OK, Enter and Esc each close the
            // dialog with DialogResult.OK.
            AcceptButton = CancelButton = ok;
        }
    }
}

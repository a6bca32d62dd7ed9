/*
 * Lets the user pick an XML device database, checks and reads it through Util.GetDeviceDatabase,
 * and lists its devices. It then writes the database with XmlSerializer to OptiCANDevices.xml in
 * the executable's folder. Loading fills the database field and enables Save only when the file
 * reads as a database, so the Save button stays disabled until a good load. A successful save sets
 * DialogResult to OK, which closes the dialog when it is shown modally, while Close returns
 * Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>
    /// Loads a device database file and saves it as OptiCANDevices.xml beside the program, where
    /// the main window reads it at the next Connect.
    /// </summary>
    public class DatabaseUpdateForm : Form
    {
        private OptiCANDevices database;
        private ListBox listBoxDevices = new ListBox();
        private Button buttonSave = new Button();

        /// <param name="missing">True when the tool found no database at start.</param>
        public DatabaseUpdateForm(bool missing)
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            label.Size = new Size(360, 20);
            label.Text = (missing ? "The device database is missing. " : "") + "Load a device database file:";
            listBoxDevices.Location = new Point(12, 35);
            listBoxDevices.Size = new Size(360, 160);
            Button buttonLoad = new Button();
            buttonLoad.Location = new Point(12, 205);
            buttonLoad.Text = "Load...";
            buttonLoad.Click += new EventHandler(buttonLoad_Click);
            buttonSave.Location = new Point(216, 205);
            buttonSave.Text = "Save";
            buttonSave.Enabled = false;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            Button buttonClose = new Button();
            buttonClose.Location = new Point(297, 205);
            buttonClose.Text = "Close";
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label, listBoxDevices, buttonLoad, buttonSave, buttonClose });
            CancelButton = buttonClose;
            ClientSize = new Size(384, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update Device Database";
        }

        /// <summary>Reads the file and lists its devices; false when it is no device database.</summary>
        public bool LoadDatabase(string path)
        {
            // A failed load sets the field to null and clears the list, so a bad file also
            // discards a database loaded earlier and disables Save again.
            database = Util.GetDeviceDatabase(path);
            listBoxDevices.Items.Clear();
            buttonSave.Enabled = database != null;
            if (database == null)
            {
                return false;
            }
            foreach (OptiCANDevice device in database.Devices)
            {
                // Each entry reads as ID, a colon and the name; for example, ID 12 named Gateway
                // shows as "12: Gateway".
                listBoxDevices.Items.Add(String.Format("{0}: {1}", device.ID, device.Name));
            }
            return true;
        }

        /// <summary>Writes the loaded database to the given path.</summary>
        public void SaveDatabase(string path)
        {
            // FileMode.Create truncates an existing file, so the saved database replaces the old
            // one whole; any exception passes to the caller.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                new XmlSerializer(typeof(OptiCANDevices)).Serialize(stream, database);
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Device database (*.xml)|*.xml";
            // A cancelled file dialog shows nothing; the message appears only when a chosen file
            // does not load as a database.
            if ((dialog.ShowDialog(this) == DialogResult.OK) && !LoadDatabase(dialog.FileName))
            {
                MessageBox.Show(this, "The file is not a device database.");
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The target is always the program's own folder, not the folder the file was
                // loaded from; if the write throws, the message is shown and the dialog stays
                // open.
                SaveDatabase(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "OptiCANDevices.xml"));
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Could not save the device database");
            }
        }
    }
}

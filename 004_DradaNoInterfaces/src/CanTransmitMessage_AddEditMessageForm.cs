using System;
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
    /// <summary>
    /// Enters one transmit message and its period in ms (0 sends only on request). Numbers take
    /// the forms of Parse: decimal, or hex with a lowercase "0x". When editing, the given message
    /// is changed in place, since the transmit list keeps that object.
    /// </summary>
    public class CanTransmitMessage_AddEditMessageForm : Form
    {
        /// <summary>
        /// Null when adding, and OK then creates a CanMessage. To edit, set it before the dialog is
        /// shown.
        /// </summary>
        public ICanMessage canMsg;
        public int TxPeriod;

        private TextBox textBoxId, textBoxData, textBoxPeriod;
        private CheckBox checkBoxExtId, checkBoxRtr;

        public CanTransmitMessage_AddEditMessageForm()
        {
            InitializeComponent();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            if (canMsg != null)
            {
                // The id is shown with a "0x" prefix so that it parses back the same way.
                textBoxId.Text = "0x" + canMsg.Id.ToString("X");
                checkBoxExtId.Checked = canMsg.ExtendedId;
                checkBoxRtr.Checked = canMsg.RtrFrame;
                textBoxData.Text = canMsg.GetDataAsString().Trim();
            }
            textBoxPeriod.Text = TxPeriod.ToString();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                uint id = Parse.UInt32Parse(textBoxId.Text.Trim());
                string[] bytes = textBoxData.Text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                // At most 8 data bytes are allowed. The id limit is 0x7FF for an 11 bit id and
                // 0x1FFFFFFF for a 29 bit id.
                if (bytes.Length > 8 || id > (checkBoxExtId.Checked ? 0x1FFFFFFFu : 0x7FFu))
                {
                    MessageBox.Show("Id or data out of range");
                    return;
                }
                byte[] data = new byte[bytes.Length];
                for (int i = 0; i < bytes.Length; i++)
                {
                    data[i] = Parse.ByteParse(bytes[i]);
                }
                int period = (int)Parse.UInt32Parse(textBoxPeriod.Text.Trim());

                // Everything is parsed above this point, so a bad entry throws before the edited
                // message changes.
                if (canMsg == null)
                {
                    canMsg = new CanMessage();
                }
                canMsg.ExtendedId = checkBoxExtId.Checked;
                canMsg.RtrFrame = checkBoxRtr.Checked;
                canMsg.Id = id;
                canMsg.Data = data;
                // The length code follows the byte count: "11 22 33" gives 3.
                canMsg.DataLengthCode = (uint)data.Length;
                TxPeriod = period;
                // Setting DialogResult closes the dialog. It is reached only when every field
                // parsed.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On any parse error the dialog stays open with its entries.
                MessageBox.Show(ex.Message, "Invalid entry");
            }
        }

        private TextBox AddField(string name, string label, int y)
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new System.Drawing.Point(12, y + 3);
            l.AutoSize = true;
            TextBox t = new TextBox();
            t.Name = name;
            t.Location = new System.Drawing.Point(90, y);
            t.Width = 200;
            Controls.Add(l);
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            textBoxId = AddField("textBoxId", "Id:", 12);
            checkBoxExtId = new CheckBox();
            checkBoxExtId.Name = "checkBoxExtId";
            checkBoxExtId.Text = "Extended Id";
            checkBoxExtId.Location = new System.Drawing.Point(90, 38);
            checkBoxRtr = new CheckBox();
            checkBoxRtr.Text = "RTR";
            checkBoxRtr.Location = new System.Drawing.Point(200, 38);
            Controls.Add(checkBoxExtId);
            Controls.Add(checkBoxRtr);
            textBoxData = AddField("textBoxData", "Data:", 66);
            textBoxPeriod = AddField("textBoxPeriod", "Period (ms):", 94);
            Button buttonOk = new Button();
            buttonOk.Name = "buttonOk";
            buttonOk.Text = "OK";
            buttonOk.Location = new System.Drawing.Point(134, 126);
            buttonOk.Click += new EventHandler(buttonOk_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(215, 126);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(304, 162);
            Text = "Can Transmit Message";
            Load += new EventHandler(Form_Load);
        }
    }
}

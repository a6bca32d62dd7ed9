using System;
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
    /// <summary>
    /// Log of the CAN error events that the controllers raise through CanEvents.
    /// </summary>
    public class CanEventsForm : Form
    {
        private RichTextBox richTextBox1;
        private CheckBox checkBoxEnable;
        private Button buttonClear;

        public CanEventsForm()
        {
            InitializeComponent();
            // The event is static. The form stays referenced until FormClosing removes the
            // handler.
            CanEvents.OnCanErrorEvent += new CanEvents.CanErrorEventHandler(CanEvents_OnCanErrorEvent);
        }

        private void CanEvents_OnCanErrorEvent(ICanController canController, CanError canError)
        {
            if (checkBoxEnable.Checked)
            {
                string txt = string.Format("{0}: Can Controller: {1}, Error: {2}\n", DateTime.Now.ToLongTimeString(),
                    canController == null ? "" : canController.Name, canError);
                // Invoke holds the raising thread until the line is appended.
                richTextBox1.Invoke(new Delegate_AppendText(richTextBox1.AppendText), txt);
            }
        }

        private void CanEventsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // one added above.
            CanEvents.OnCanErrorEvent -= new CanEvents.CanErrorEventHandler(CanEvents_OnCanErrorEvent);
        }

        private void InitializeComponent()
        {
            checkBoxEnable = new CheckBox();
            checkBoxEnable.Text = "Enable";
            checkBoxEnable.Checked = true;
            checkBoxEnable.Location = new System.Drawing.Point(12, 12);
            buttonClear = new Button();
            buttonClear.Text = "Clear";
            buttonClear.Location = new System.Drawing.Point(120, 8);
            buttonClear.Click += delegate { richTextBox1.Clear(); };
            richTextBox1 = new RichTextBox();
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Location = new System.Drawing.Point(12, 40);
            richTextBox1.Size = new System.Drawing.Size(460, 250);
            richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ClientSize = new System.Drawing.Size(484, 302);
            Controls.Add(checkBoxEnable);
            Controls.Add(buttonClear);
            Controls.Add(richTextBox1);
            Text = "Can Events";
            FormClosing += new FormClosingEventHandler(CanEventsForm_FormClosing);
        }
    }
}

/*
 * Shows an edit dialog for an OptiCAN transmit command, with a name, a description and a fixed
 * drop-down list of network messages. The constructor keeps the native pointers, builds the
 * controls and fills the list. It then copies the variable definition's name and comment and
 * selects the entry for the stored command.
 */
using ATL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalmeFen;

public partial class OptiCANTxNetMsgPropertiesForm : Form
{
    protected unsafe COptiCAN* m_OptiCAN;

    protected unsafe CLDData* m_pLdData;

    private Label label1;

    private TextBox textBoxDescription;

    private TextBox textBoxName;

    private Label label3;

    private Label label4;

    private Button buttonCancel;

    private Button buttonOK;

    private ComboBox comboBoxNetMsg;

    private Container components;

    public unsafe OptiCANTxNetMsgPropertiesForm(CLDData* pLdData, COptiCAN* optiCAN)
    {
        try
        {
            m_pLdData = pLdData;
            m_OptiCAN = optiCAN;
            InitializeComponent();
            string item = "Start Network";
            // Items go in at indexes 0, 1 and 2, matching the CommandMessage values mapped in the
            // switch below.
            comboBoxNetMsg.Items.Add(item);
            string item2 = "Stop Network";
            comboBoxNetMsg.Items.Add(item2);
            string item3 = "Reset Network";
            comboBoxNetMsg.Items.Add(item3);
            if (m_OptiCAN->pVarDef != null)
            {
                textBoxName.Text = new string(m_OptiCAN->pVarDef->name);
                textBoxDescription.Text = new string(m_OptiCAN->pVarDef->comment);
                // With the DropDownList style, setting Text selects the item whose text matches.
                // Any CommandMessage other than 0, 1 or 2 leaves the list with no selection.
                switch (m_OptiCAN->CommandMessage)
                {
                case 0:
                    comboBoxNetMsg.Text = "Start Network";
                    break;
                case 1:
                    comboBoxNetMsg.Text = "Stop Network";
                    break;
                case 2:
                    comboBoxNetMsg.Text = "Reset Network";
                    break;
                }
            }

            GC.KeepAlive(this);
        }
        catch
        {
            // A failure during construction disposes the partly built form before rethrowing, so
            // its window resources are released.
            base.Dispose(true);
            throw;
        }
    }

    public OptiCANTxNetMsgPropertiesForm()
    {
        try
        {
            InitializeComponent();
        }
        catch
        {
            base.Dispose(true);
            throw;
        }
    }

    private void InitializeComponent()
    {
        label1 = new Label();
        textBoxDescription = new TextBox();
        textBoxName = new TextBox();
        label3 = new Label();
        label4 = new Label();
        buttonCancel = new Button();
        buttonOK = new Button();
        comboBoxNetMsg = new ComboBox();
        SuspendLayout();
        label1.Location = new Point(8, 146);
        label1.Name = "label1";
        label1.Size = new Size(100, 16);
        label1.TabIndex = 25;
        label1.Text = "Network Message:";
        label1.TextAlign = ContentAlignment.MiddleRight;
        textBoxDescription.Location = new Point(112, 34);
        textBoxDescription.Multiline = true;
        textBoxDescription.Name = "textBoxDescription";
        textBoxDescription.Size = new Size(280, 104);
        textBoxDescription.TabIndex = 22;
        textBoxDescription.Text = "";
        textBoxName.Location = new Point(112, 10);
        textBoxName.Name = "textBoxName";
        textBoxName.Size = new Size(280, 20);
        textBoxName.TabIndex = 21;
        textBoxName.Text = "";
        label3.Location = new Point(8, 34);
        label3.Name = "label3";
        label3.Size = new Size(100, 16);
        label3.TabIndex = 24;
        label3.Text = "Description:";
        label3.TextAlign = ContentAlignment.MiddleRight;
        label4.Location = new Point(8, 10);
        label4.Name = "label4";
        label4.Size = new Size(100, 16);
        label4.TabIndex = 23;
        label4.Text = "Name:";
        label4.TextAlign = ContentAlignment.MiddleRight;
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(231, 234);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.TabIndex = 20;
        buttonCancel.Text = "Cancel";
        buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonOK.DialogResult = DialogResult.OK;
        buttonOK.Location = new Point(95, 234);
        buttonOK.Name = "buttonOK";
        buttonOK.TabIndex = 19;
        buttonOK.Text = "OK";
        buttonOK.Click += new EventHandler(buttonOK_Click);
        comboBoxNetMsg.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxNetMsg.Location = new Point(112, 144);
        comboBoxNetMsg.Name = "comboBoxNetMsg";
        comboBoxNetMsg.Size = new Size(121, 21);
        comboBoxNetMsg.TabIndex = 26;
        AcceptButton = buttonOK;
        AutoScaleBaseSize = new Size(5, 13);
        CancelButton = buttonCancel;
        ClientSize = new Size(400, 266);
        Controls.Add(comboBoxNetMsg);
        Controls.Add(label1);
        Controls.Add(textBoxDescription);
        Controls.Add(textBoxName);
        Controls.Add(label3);
        Controls.Add(label4);
        Controls.Add(buttonCancel);
        Controls.Add(buttonOK);
        Name = "OptiCANTxNetMsgPropertiesForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "OptiCAN Transmit Network Message";
        ResumeLayout(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        try
        {
            if (disposing)
            {
                if (components != null)
                {
                    ((IDisposable)components)?.Dispose();
                }
                GC.KeepAlive(this);
            }
        }
        finally
        {
            // This runs in finally, so the base form is disposed even when disposing the
            // components throws.
            base.Dispose(disposing);
        }
    }
}

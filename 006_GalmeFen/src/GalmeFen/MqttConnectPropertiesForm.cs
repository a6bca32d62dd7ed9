/*
 * Shows an edit dialog for an Mqtt object reached through a native pointer, with a name, a
 * multi-line description and an optional retry delay in seconds. The pointer constructor stores
 * the pointers, builds the controls and then loads values from the object and its variable
 * definition. The checkbox handler enables the delay label and box only while retries are checked.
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

public partial class MqttConnectPropertiesForm : Form
{
	private unsafe Mqtt* m_pObj;

	private unsafe CLDData* m_pLdData;

	private unsafe CVarDef* m_pVarDef;

	private Button buttonCancel;

	private Button buttonOK;

	private Container components;

	private CheckBox checkBoxEnableRetries;

	private TextBox textBoxDescription;

	private Label label2;

	private TextBox textBoxName;

	private Label label1;

	private Label labelRetryDelay;

	private TextBox textBoxRetryDelaySecs;

	public MqttConnectPropertiesForm()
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

	public unsafe MqttConnectPropertiesForm(CLDData* pLdData, Mqtt* pObj)
	{
		try
		{
			m_pLdData = pLdData;
			m_pObj = pObj;
			m_pVarDef = pObj->pVarDef;
			InitializeComponent();
			// A reconnect delay of zero means retries are off, and any nonzero value checks the
			// box.
			checkBoxEnableRetries.Checked = pObj->reconnect_delay != 0;
			// Assigning an unchanged Checked value raises no event, so the handler is called
			// directly. Without this, an unchecked start would leave the delay controls enabled.
			checkBoxEnableRetries_CheckedChanged(checkBoxEnableRetries, EventArgs.Empty);
			if (checkBoxEnableRetries.Checked)
			{
				textBoxRetryDelaySecs.Text = $"{pObj->reconnect_delay}";
			}
			// Name and description stay empty when there is no variable definition; each string is
			// read up to its terminating null character.
			if (m_pVarDef !=null)
			{
				textBoxName.Text = new string(m_pVarDef->name);
				textBoxDescription.Text = new string(m_pVarDef->comment);
			}
			GC.KeepAlive(this);
		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}

	private unsafe void InitializeComponent()
	{
		buttonCancel = new Button();
		buttonOK = new Button();
		checkBoxEnableRetries = new CheckBox();
		textBoxDescription = new TextBox();
		label2 = new Label();
		textBoxName = new TextBox();
		label1 = new Label();
		labelRetryDelay = new Label();
		textBoxRetryDelaySecs = new TextBox();
		SuspendLayout();
		buttonCancel.DialogResult = DialogResult.Cancel;
		buttonCancel.Location = new Point(289, 206);
		buttonCancel.Name = "buttonCancel";
		buttonCancel.Size = new Size(75, 23);
		buttonCancel.TabIndex = 31;
		buttonCancel.Text = "Cancel";
		buttonOK.DialogResult = DialogResult.OK;
		buttonOK.Location = new Point(101, 206);
		buttonOK.Name = "buttonOK";
		buttonOK.Size = new Size(75, 23);
		buttonOK.TabIndex = 30;
		buttonOK.Text = "OK";
		buttonOK.Click += new EventHandler(buttonOK_Click);
		checkBoxEnableRetries.Location = new Point(108, 140);
		checkBoxEnableRetries.Name = "checkBoxEnableRetries";
		checkBoxEnableRetries.Size = new Size(135, 24);
		checkBoxEnableRetries.TabIndex = 29;
		checkBoxEnableRetries.Text = "Enable Connect Retry";
		checkBoxEnableRetries.CheckedChanged += new EventHandler(checkBoxEnableRetries_CheckedChanged);
		textBoxDescription.AcceptsReturn = true;
		textBoxDescription.Location = new Point(108, 42);
		textBoxDescription.Multiline = true;
		textBoxDescription.Name = "textBoxDescription";
		textBoxDescription.Size = new Size(348, 92);
		textBoxDescription.TabIndex = 25;
		label2.Location = new Point(36, 42);
		label2.Name = "label2";
		label2.Size = new Size(68, 20);
		label2.TabIndex = 27;
		label2.Text = "Description:";
		label2.TextAlign = ContentAlignment.MiddleRight;
		textBoxName.Location = new Point(108, 14);
		textBoxName.Name = "textBoxName";
		textBoxName.Size = new Size(120, 20);
		textBoxName.TabIndex = 24;
		label1.Location = new Point(36, 14);
		label1.Name = "label1";
		label1.Size = new Size(68, 20);
		label1.TabIndex = 26;
		label1.Text = "Name:";
		label1.TextAlign = ContentAlignment.MiddleRight;
		labelRetryDelay.AutoSize = true;
		labelRetryDelay.Location = new Point(105, 173);
		labelRetryDelay.Name = "labelRetryDelay";
		labelRetryDelay.Size = new Size(96, 13);
		labelRetryDelay.TabIndex = 32;
		labelRetryDelay.Text = "Retry Delay (secs):";
		textBoxRetryDelaySecs.Location = new Point(207, 170);
		textBoxRetryDelaySecs.Name = "textBoxRetryDelaySecs";
		textBoxRetryDelaySecs.Size = new Size(100, 20);
		textBoxRetryDelaySecs.TabIndex = 33;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(464, 242);
		Controls.Add(textBoxRetryDelaySecs);
		Controls.Add(labelRetryDelay);
		Controls.Add(buttonCancel);
		Controls.Add(buttonOK);
		Controls.Add(checkBoxEnableRetries);
		Controls.Add(textBoxDescription);
		Controls.Add(label2);
		Controls.Add(textBoxName);
		Controls.Add(label1);
		Name = "MqttConnectPropertiesForm";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Mqtt Connect Properties";
		ResumeLayout(false);
		PerformLayout();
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
			base.Dispose(disposing);
		}
	}

	private void checkBoxEnableRetries_CheckedChanged(object sender, EventArgs e)
	{
		labelRetryDelay.Enabled = checkBoxEnableRetries.Checked;
		textBoxRetryDelaySecs.Enabled = checkBoxEnableRetries.Checked;
		GC.KeepAlive(this);
	}
}

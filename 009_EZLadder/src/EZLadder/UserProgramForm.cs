/*
 * A small dialog for acting on a connected target through the pSerial packet link: erasing or
 * stopping the ladder program, restarting the target, and opening the firmware bootloader screen.
 * The buttons form a simple state machine. Erase, Bootloader and Restart start disabled. A
 * successful restart, or an OK result from the bootloader dialog, returns every button to that
 * starting state.
 */
using EZLadder;
using System;
using System.Windows.Forms;

namespace EZLadder;

public partial class UserProgramForm : Form
{
	/// <summary>
	/// While this is null, the Erase and Restart handlers skip the device call entirely.
	/// </summary>
	private Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket pSerial;

	protected Telvotec.LDDLL.LDData m_pDoc;

	private Button buttonClose;

	private Button buttonStopLDProgram;

	private Button buttonEraseLDProrgram;

	private Button buttonEnterBootloader;

	private Button buttonRestartTarget;

	private Button buttonBootloader;

	private System.ComponentModel.Container components;

	public UserProgramForm()
	{
		try
		{
			this.InitializeComponent();
			// With no link assigned, Erase and Restart do nothing until pSerial is set.
			this.pSerial = null;
		}
		catch
		{
			// If building the controls fails, the base form is disposed before rethrowing, so
			// partly created handles are released.
			base.Dispose(true);
			throw;
		}
	}

	private void InitializeComponent()
	{
		this.buttonClose = new System.Windows.Forms.Button();
		this.buttonStopLDProgram = new System.Windows.Forms.Button();
		this.buttonEraseLDProrgram = new System.Windows.Forms.Button();
		this.buttonEnterBootloader = new System.Windows.Forms.Button();
		this.buttonRestartTarget = new System.Windows.Forms.Button();
		this.buttonBootloader = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonClose.Location = new System.Drawing.Point(70, 168);
		this.buttonClose.Name = "buttonClose";
		this.buttonClose.Size = new System.Drawing.Size(152, 23);
		this.buttonClose.TabIndex = 1;
		this.buttonClose.Text = "Close";
		this.buttonStopLDProgram.Location = new System.Drawing.Point(70, 8);
		this.buttonStopLDProgram.Name = "buttonStopLDProgram";
		this.buttonStopLDProgram.Size = new System.Drawing.Size(152, 23);
		this.buttonStopLDProgram.TabIndex = 2;
		this.buttonStopLDProgram.Text = "Stop LD Program";
		this.buttonStopLDProgram.Click += new System.EventHandler(buttonStopLDProgram_Click);
		this.buttonEraseLDProrgram.Enabled = false;
		this.buttonEraseLDProrgram.Location = new System.Drawing.Point(70, 104);
		this.buttonEraseLDProrgram.Name = "buttonEraseLDProrgram";
		this.buttonEraseLDProrgram.Size = new System.Drawing.Size(152, 23);
		this.buttonEraseLDProrgram.TabIndex = 3;
		this.buttonEraseLDProrgram.Text = "Erase LD Program";
		this.buttonEraseLDProrgram.Click += new System.EventHandler(buttonEraseLDProrgram_Click);
		this.buttonEnterBootloader.Location = new System.Drawing.Point(70, 40);
		this.buttonEnterBootloader.Name = "buttonEnterBootloader";
		this.buttonEnterBootloader.Size = new System.Drawing.Size(152, 23);
		this.buttonEnterBootloader.TabIndex = 4;
		this.buttonEnterBootloader.Text = "Enter Bootloader";
		this.buttonEnterBootloader.Click += new System.EventHandler(buttonEnterBootloader_Click);
		this.buttonRestartTarget.Enabled = false;
		this.buttonRestartTarget.Location = new System.Drawing.Point(70, 136);
		this.buttonRestartTarget.Name = "buttonRestartTarget";
		this.buttonRestartTarget.Size = new System.Drawing.Size(152, 23);
		this.buttonRestartTarget.TabIndex = 5;
		this.buttonRestartTarget.Text = "Restart Target";
		this.buttonRestartTarget.Click += new System.EventHandler(buttonRestartTarget_Click);
		this.buttonBootloader.Enabled = false;
		this.buttonBootloader.Location = new System.Drawing.Point(70, 72);
		this.buttonBootloader.Name = "buttonBootloader";
		this.buttonBootloader.Size = new System.Drawing.Size(152, 23);
		this.buttonBootloader.TabIndex = 6;
		this.buttonBootloader.Text = "Bootloader";
		this.buttonBootloader.Click += new System.EventHandler(buttonBootloader_Click);
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.buttonClose;
		((System.Windows.Forms.Control)this).ClientSize = new System.Drawing.Size(292, 197);
		this.Controls.Add(this.buttonBootloader);
		this.Controls.Add(this.buttonRestartTarget);
		this.Controls.Add(this.buttonEnterBootloader);
		this.Controls.Add(this.buttonEraseLDProrgram);
		this.Controls.Add(this.buttonStopLDProgram);
		this.Controls.Add(this.buttonClose);
		((System.Windows.Forms.Control)this).Location = new System.Drawing.Point(70, 40);
		this.Name = "UserProgramForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "EZ Ladder";
		this.Closing += new System.ComponentModel.CancelEventHandler(UserProgramForm_Closing);
		this.ResumeLayout(false);
	}

	private void buttonEraseLDProrgram_Click(object sender, EventArgs e)
	{
		if (this.pSerial != null)
		{
			// Any nonzero result counts as failure; only zero reports success.
			if (EraseLadderProgram(this.pSerial) != 0)
			{
				global::System.Windows.Forms.MessageBox.Show("ERROR: Program Not Erased");
            }
            else
			{
				global::System.Windows.Forms.MessageBox.Show("User Program Erased");
            }
		}
		System.GC.KeepAlive(this);
	}

	private void buttonRestartTarget_Click(object sender, EventArgs e)
	{
		if (this.pSerial != null)
		{
			if (RestartTarget(this.pSerial) != 0)
			{
				global::System.Windows.Forms.MessageBox.Show("ERROR Restarting Target");
            }
            else
			{
				// These flags match the enabled states set in InitializeComponent.
				this.buttonEraseLDProrgram.Enabled = false;
				this.buttonBootloader.Enabled = false;
				this.buttonRestartTarget.Enabled = false;
				this.buttonEnterBootloader.Enabled = true;
				this.buttonStopLDProgram.Enabled = true;
			}
		}
		System.GC.KeepAlive(this);
	}

	private void buttonBootloader_Click(object sender, EventArgs e)
	{
		// The firmware update screen works on the same connection.
		Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderForm bootloaderForm = new Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderForm();
		// The dialog receives the current pSerial as is, even when it is null.
		bootloaderForm.Init(this.pSerial);
		// Any result other than OK leaves the button states unchanged.
		if (bootloaderForm.ShowDialog() == DialogResult.OK)
		{
			this.buttonEraseLDProrgram.Enabled = false;
			this.buttonBootloader.Enabled = false;
			this.buttonRestartTarget.Enabled = false;
			this.buttonEnterBootloader.Enabled = true;
			this.buttonStopLDProgram.Enabled = true;
		}
		System.GC.KeepAlive(this);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			System.GC.KeepAlive(this);
		}
		finally
		{
			// The finally block makes the base form dispose even if disposing the components
			// throws.
			base.Dispose(disposing);
		}
	}
}

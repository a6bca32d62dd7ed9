using EZLadder;
using System;
using System.Windows.Forms;

namespace EZLadder;

public partial class UserProgramForm : Form
{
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
			this.pSerial = null;
		}
		catch
		{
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
		((System.Windows.Forms.Control)this).SuspendLayout();
		this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		((System.Windows.Forms.Control)this.buttonClose).Location = new System.Drawing.Point(70, 168);
		((System.Windows.Forms.Control)this.buttonClose).Name = "buttonClose";
		((System.Windows.Forms.Control)this.buttonClose).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonClose).TabIndex = 1;
		((System.Windows.Forms.Control)this.buttonClose).Text = "Close";
		((System.Windows.Forms.Control)this.buttonStopLDProgram).Location = new System.Drawing.Point(70, 8);
		((System.Windows.Forms.Control)this.buttonStopLDProgram).Name = "buttonStopLDProgram";
		((System.Windows.Forms.Control)this.buttonStopLDProgram).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonStopLDProgram).TabIndex = 2;
		((System.Windows.Forms.Control)this.buttonStopLDProgram).Text = "Stop LD Program";
		((System.Windows.Forms.Control)this.buttonStopLDProgram).Click += new System.EventHandler(buttonStopLDProgram_Click);
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Enabled = false;
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Location = new System.Drawing.Point(70, 104);
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Name = "buttonEraseLDProrgram";
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).TabIndex = 3;
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Text = "Erase LD Program";
		((System.Windows.Forms.Control)this.buttonEraseLDProrgram).Click += new System.EventHandler(buttonEraseLDProrgram_Click);
		((System.Windows.Forms.Control)this.buttonEnterBootloader).Location = new System.Drawing.Point(70, 40);
		((System.Windows.Forms.Control)this.buttonEnterBootloader).Name = "buttonEnterBootloader";
		((System.Windows.Forms.Control)this.buttonEnterBootloader).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonEnterBootloader).TabIndex = 4;
		((System.Windows.Forms.Control)this.buttonEnterBootloader).Text = "Enter Bootloader";
		((System.Windows.Forms.Control)this.buttonEnterBootloader).Click += new System.EventHandler(buttonEnterBootloader_Click);
		((System.Windows.Forms.Control)this.buttonRestartTarget).Enabled = false;
		((System.Windows.Forms.Control)this.buttonRestartTarget).Location = new System.Drawing.Point(70, 136);
		((System.Windows.Forms.Control)this.buttonRestartTarget).Name = "buttonRestartTarget";
		((System.Windows.Forms.Control)this.buttonRestartTarget).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonRestartTarget).TabIndex = 5;
		((System.Windows.Forms.Control)this.buttonRestartTarget).Text = "Restart Target";
		((System.Windows.Forms.Control)this.buttonRestartTarget).Click += new System.EventHandler(buttonRestartTarget_Click);
		((System.Windows.Forms.Control)this.buttonBootloader).Enabled = false;
		((System.Windows.Forms.Control)this.buttonBootloader).Location = new System.Drawing.Point(70, 72);
		((System.Windows.Forms.Control)this.buttonBootloader).Name = "buttonBootloader";
		((System.Windows.Forms.Control)this.buttonBootloader).Size = new System.Drawing.Size(152, 23);
		((System.Windows.Forms.Control)this.buttonBootloader).TabIndex = 6;
		((System.Windows.Forms.Control)this.buttonBootloader).Text = "Bootloader";
		((System.Windows.Forms.Control)this.buttonBootloader).Click += new System.EventHandler(buttonBootloader_Click);
		((System.Windows.Forms.Form)this).AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		((System.Windows.Forms.Form)this).CancelButton = (System.Windows.Forms.IButtonControl)this.buttonClose;
		((System.Windows.Forms.Control)this).ClientSize = new System.Drawing.Size(292, 197);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonBootloader);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonRestartTarget);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonEnterBootloader);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonEraseLDProrgram);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonStopLDProgram);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)this.buttonClose);
		((System.Windows.Forms.Control)this).Location = new System.Drawing.Point(70, 40);
		((System.Windows.Forms.Form)this).Name = "UserProgramForm";
		((System.Windows.Forms.Form)this).ShowInTaskbar = false;
		((System.Windows.Forms.Form)this).StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		((System.Windows.Forms.Form)this).Text = "EZ Ladder";
		this.Closing += new System.ComponentModel.CancelEventHandler(UserProgramForm_Closing);
		((System.Windows.Forms.Control)this).ResumeLayout(false);
	}

	private void buttonEraseLDProrgram_Click(object sender, EventArgs e)
	{
		// pSerial is null from construction; until it is set, the click does nothing.
		if (this.pSerial != null)
		{
			// A nonzero result means the erase failed.
			if (EraseLadderProgram(this.pSerial) != 0)
			{
				global::System.Windows.Forms.MessageBox.Show("ERROR: Program Not Erased");
            }
            else
			{
				global::System.Windows.Forms.MessageBox.Show("User Program Erased");
            }
		}
		// Keeps the form reachable until the native call has returned.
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
				((System.Windows.Forms.Control)(object)this.buttonEraseLDProrgram).Enabled = false;
				((System.Windows.Forms.Control)(object)this.buttonBootloader).Enabled = false;
				((System.Windows.Forms.Control)(object)this.buttonRestartTarget).Enabled = false;
				((System.Windows.Forms.Control)(object)this.buttonEnterBootloader).Enabled = true;
				((System.Windows.Forms.Control)(object)this.buttonStopLDProgram).Enabled = true;
			}
		}
		System.GC.KeepAlive(this);
	}

	private void buttonBootloader_Click(object sender, EventArgs e)
	{
		// The firmware update screen works on the same connection.
		Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderForm bootloaderForm = new Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderForm();
		bootloaderForm.Init(this.pSerial);
		// On OK, reset the buttons as after a successful restart: only Enter Bootloader and Stop
		// LD Program stay enabled.
		if (((Form)bootloaderForm).ShowDialog() == DialogResult.OK)
		{
			((System.Windows.Forms.Control)(object)this.buttonEraseLDProrgram).Enabled = false;
			((System.Windows.Forms.Control)(object)this.buttonBootloader).Enabled = false;
			((System.Windows.Forms.Control)(object)this.buttonRestartTarget).Enabled = false;
			((System.Windows.Forms.Control)(object)this.buttonEnterBootloader).Enabled = true;
			((System.Windows.Forms.Control)(object)this.buttonStopLDProgram).Enabled = true;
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
			base.Dispose(disposing);
		}
	}
}

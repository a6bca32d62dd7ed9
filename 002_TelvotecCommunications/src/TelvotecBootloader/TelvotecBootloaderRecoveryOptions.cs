/*
 * A Windows Forms dialog that runs recovery actions on a target device over a packet link supplied
 * through Init. Each button handler opens the link, sends one command or opens the full bootloader
 * dialog, reports failures in a message box and closes the link when done. UpdateButtons switches
 * the enabled actions between a "user program running" state and an "in bootloader" state after a
 * successful command. Init must be called before any button is clicked, because every handler uses
 * the stored packet object directly.
 */
using System;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecBootloader
{
	public class TelvotecBootloaderRecoveryOptions : Form
	{
		/// <summary>
		/// Retry window in milliseconds for the enter and stop loops, also used as the divisor for
		/// the progress percentage.
		/// </summary>
		const int timeout= 5000;
		/// <summary>
		/// Set by Init and shared by every handler, each of which opens and closes it around its
		/// own command.
		/// </summary>
		TelvotecBootloaderPacket telvotecBootloaderPacket;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonBootloader;
		private System.Windows.Forms.Button buttonRestartTarget;
		private System.Windows.Forms.Button buttonEraseUserProgram;
		private System.Windows.Forms.Button buttonStopUserProgram;
		private System.Windows.Forms.Button buttonEnterBootloader;
		
		public TelvotecBootloaderRecoveryOptions()
		{
			InitializeComponent();
		}
		
		public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket)
		{
			this.telvotecBootloaderPacket=telvotecBootloaderPacket;
		}
		
		/// <summary>
		/// True enables the erase, bootloader-dialog and restart buttons and disables enter and
		/// stop; false does the reverse, which matches the designer's initial enabled flags.
		/// </summary>
		void UpdateButtons(bool InBootloader)
		{
			buttonEnterBootloader.Enabled=!InBootloader;
			buttonEraseUserProgram.Enabled=InBootloader;
			buttonBootloader.Enabled=InBootloader;
			
			buttonStopUserProgram.Enabled=!InBootloader;
			buttonRestartTarget.Enabled=InBootloader;
		}
		
		void ButtonEnterBootloaderClick(object sender, EventArgs e)
		{
			TargetCommunications.enumPacketError enumPacketError;
			int tickCount;

			telvotecBootloaderPacket.Open();
			
			using (Telvotec.Util.ProgressForms.ThreadedProgressFormThread prog=new Telvotec.Util.ProgressForms.ThreadedProgressFormThread())
			{
				prog.SetTitle("Enter Bootloader");
				prog.SetStatusText("Enter Bootloader");
				tickCount=Environment.TickCount;
				// Retries EnterBootloader(10) on the base request packet type until it returns
				// NoError or the retry window runs out.
				while ((enumPacketError=((TelvotecPacket.TelvotecCommonRequestPacket)telvotecBootloaderPacket).EnterBootloader(10))!=TargetCommunications.enumPacketError.NoError)
				{
					// Stops retrying once more than 5000 ms have passed since the first attempt;
					// the last error is kept for the check after the loop.
					if ((tickCount+timeout)<Environment.TickCount)
						break;
					// An RxTimeout retries at once; any other error waits 50 ms before the next
					// attempt.
					if (enumPacketError!=TargetCommunications.enumPacketError.RxTimeout)
						System.Threading.Thread.Sleep(50);
					// Elapsed time as a percentage of the window, e.g. 2500 ms elapsed gives
					// 100*2500/5000 = 50.
					prog.SetPosition(100*(Environment.TickCount-tickCount)/timeout);
				}
			}
			if (enumPacketError!=TargetCommunications.enumPacketError.NoError)
			{
				telvotecBootloaderPacket.Close();
				MessageBox.Show(this,"ERROR Entering bootloader");
				return;
			}
			else
			{
				System.Threading.Thread.Sleep(100);
				uint targetId;
				TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId enumTelvotecBootloaderTargetId;
				// Entry only counts as successful if the target then reports one of the three
				// bootloader ids; a failed query or any other id closes the link and shows the
				// error.
				if ((enumPacketError=telvotecBootloaderPacket.GetTargetId(out targetId))==TargetCommunications.enumPacketError.NoError)
				{
					enumTelvotecBootloaderTargetId=(TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId) targetId;
					if ((enumTelvotecBootloaderTargetId!=TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_HCS12_Bootloader)&&
					    (enumTelvotecBootloaderTargetId!=TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_Coldfire_Bootloader)&&
					    (enumTelvotecBootloaderTargetId!=TelvotecBootloaderPacket.enumTelvotecBootloaderTargetId.Target_ARM_Bootloader))
					{
						telvotecBootloaderPacket.Close();
						MessageBox.Show(this,"ERROR Entering bootloader");
						return;
					}
				}
				else
				{
					telvotecBootloaderPacket.Close();
					MessageBox.Show(this,"ERROR Entering bootloader");
					return;
				}
				telvotecBootloaderPacket.Close();
				// Buttons switch to the bootloader state only after the id check passes.
				UpdateButtons(true);
				return;
			}
		}
		
		void ButtonStopUserProgramClick(object sender, EventArgs e)
		{
			TargetCommunications.enumPacketError enumPacketError;
			int tickCount;
			
			telvotecBootloaderPacket.Open();
			
			Telvotec.Util.ProgressForms.ThreadedProgressFormThread prog=new Telvotec.Util.ProgressForms.ThreadedProgressFormThread();
			prog.SetTitle("Stopping User Program");
			prog.SetStatusText("Stopping User Program");
			tickCount=Environment.TickCount;
			// Unlike the enter loop, failed attempts retry back to back with no sleep.
			while ((enumPacketError=telvotecBootloaderPacket.StopUserProgram(10))!=TargetCommunications.enumPacketError.NoError)
			{
				if ((tickCount+timeout)<Environment.TickCount)
					break;
				prog.SetPosition(100*(Environment.TickCount-tickCount)/timeout);
			}
			// The progress form is destroyed before the link is closed and the result message is
			// shown.
			prog.Destroy(this);
			prog=null;
			telvotecBootloaderPacket.Close();
			if (enumPacketError!=TargetCommunications.enumPacketError.NoError)
			{
				MessageBox.Show(this,"ERROR Stopping User Program");
				return;
			}
			else
			{
				MessageBox.Show(this,"User Program Stopped");
				return;
			}
		}
		
		void ButtonBootloaderClick(object sender, EventArgs e)
		{
			// This is the only handler that checks Open and stops if it fails.
			if (!telvotecBootloaderPacket.Open())
			{
				MessageBox.Show("Open failed");
				return;
			}
			TelvotecBootloaderForm telvotecBootloaderForm=new TelvotecBootloaderForm();
			telvotecBootloaderForm.Init(telvotecBootloaderPacket);
			// An OK result from the bootloader dialog returns the buttons to the non-bootloader
			// state; the link is closed either way.
			if (telvotecBootloaderForm.ShowDialog()==DialogResult.OK)
				UpdateButtons(false);
			telvotecBootloaderForm=null;
			telvotecBootloaderPacket.Close();
		}
		
		void ButtonEraseUserProgramClick(object sender, EventArgs e)
		{
			TargetCommunications.enumPacketError enumPacketError;
			uint targetId;
			
			telvotecBootloaderPacket.Open();
			
			// The target id is read only as a check that the target answers; its value is not
			// used.
			if ((enumPacketError=telvotecBootloaderPacket.GetTargetId(out targetId))!=TargetCommunications.enumPacketError.NoError)
			{
				telvotecBootloaderPacket.Close();
				MessageBox.Show(this,"ERROR Erasing User Program");
				return;
			}
			
			if ((enumPacketError=telvotecBootloaderPacket.EraseUserProgram())!=TargetCommunications.enumPacketError.NoError)
			{
				MessageBox.Show(this,"ERROR Erasing User Program");
			}
			else
			{
				MessageBox.Show(this,"User Program Erased");
			}
			telvotecBootloaderPacket.Close();
		}
		
		void ButtonRestartTargetClick(object sender, EventArgs e)
		{
			TargetCommunications.enumPacketError enumPacketError;
			uint targetId;
			
			telvotecBootloaderPacket.Open();
			
			if ((enumPacketError=telvotecBootloaderPacket.GetTargetId(out targetId))!=TargetCommunications.enumPacketError.NoError)
			{
				telvotecBootloaderPacket.Close();
				MessageBox.Show(this,"ERROR Restarting Target");
				return;
			}
			
			if ((enumPacketError=telvotecBootloaderPacket.RestartTarget())!=TargetCommunications.enumPacketError.NoError)
			{
				MessageBox.Show(this,"ERROR Restarting Target");
			}
			else
			{
				// After a successful restart the buttons return to the state where entering the
				// bootloader is offered.
				UpdateButtons(false);
			}
			telvotecBootloaderPacket.Close();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout code; the five buttons are stacked vertically, and the three
		/// bootloader-only buttons start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonBootloader = new System.Windows.Forms.Button();
			this.buttonRestartTarget = new System.Windows.Forms.Button();
			this.buttonEraseUserProgram = new System.Windows.Forms.Button();
			this.buttonStopUserProgram = new System.Windows.Forms.Button();
			this.buttonEnterBootloader = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonBootloader
			// 
			this.buttonBootloader.Enabled = false;
			this.buttonBootloader.Location = new System.Drawing.Point(45, 73);
			this.buttonBootloader.Name = "buttonBootloader";
			this.buttonBootloader.Size = new System.Drawing.Size(121, 23);
			this.buttonBootloader.TabIndex = 7;
			this.buttonBootloader.Text = "Bootloader";
			this.buttonBootloader.UseVisualStyleBackColor = true;
			this.buttonBootloader.Click += new System.EventHandler(this.ButtonBootloaderClick);
			// 
			// buttonRestartTarget
			// 
			this.buttonRestartTarget.Enabled = false;
			this.buttonRestartTarget.Location = new System.Drawing.Point(46, 131);
			this.buttonRestartTarget.Name = "buttonRestartTarget";
			this.buttonRestartTarget.Size = new System.Drawing.Size(121, 23);
			this.buttonRestartTarget.TabIndex = 9;
			this.buttonRestartTarget.Text = "Restart Target";
			this.buttonRestartTarget.UseVisualStyleBackColor = true;
			this.buttonRestartTarget.Click += new System.EventHandler(this.ButtonRestartTargetClick);
			// 
			// buttonEraseUserProgram
			// 
			this.buttonEraseUserProgram.Enabled = false;
			this.buttonEraseUserProgram.Location = new System.Drawing.Point(46, 102);
			this.buttonEraseUserProgram.Name = "buttonEraseUserProgram";
			this.buttonEraseUserProgram.Size = new System.Drawing.Size(121, 23);
			this.buttonEraseUserProgram.TabIndex = 8;
			this.buttonEraseUserProgram.Text = "Erase User Program";
			this.buttonEraseUserProgram.UseVisualStyleBackColor = true;
			this.buttonEraseUserProgram.Click += new System.EventHandler(this.ButtonEraseUserProgramClick);
			// 
			// buttonStopUserProgram
			// 
			this.buttonStopUserProgram.Location = new System.Drawing.Point(46, 44);
			this.buttonStopUserProgram.Name = "buttonStopUserProgram";
			this.buttonStopUserProgram.Size = new System.Drawing.Size(121, 23);
			this.buttonStopUserProgram.TabIndex = 6;
			this.buttonStopUserProgram.Text = "Stop User Program";
			this.buttonStopUserProgram.UseVisualStyleBackColor = true;
			this.buttonStopUserProgram.Click += new System.EventHandler(this.ButtonStopUserProgramClick);
			// 
			// buttonEnterBootloader
			// 
			this.buttonEnterBootloader.Location = new System.Drawing.Point(46, 15);
			this.buttonEnterBootloader.Name = "buttonEnterBootloader";
			this.buttonEnterBootloader.Size = new System.Drawing.Size(121, 23);
			this.buttonEnterBootloader.TabIndex = 5;
			this.buttonEnterBootloader.Text = "Enter Bootloader";
			this.buttonEnterBootloader.UseVisualStyleBackColor = true;
			this.buttonEnterBootloader.Click += new System.EventHandler(this.ButtonEnterBootloaderClick);
			// 
			// TelvotecBootloaderRecoveryOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(212, 169);
			this.Controls.Add(this.buttonBootloader);
			this.Controls.Add(this.buttonRestartTarget);
			this.Controls.Add(this.buttonEraseUserProgram);
			this.Controls.Add(this.buttonStopUserProgram);
			this.Controls.Add(this.buttonEnterBootloader);
			this.Name = "TelvotecBootloaderRecoveryOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Recovery Options";
			this.ResumeLayout(false);
		}
	}
}

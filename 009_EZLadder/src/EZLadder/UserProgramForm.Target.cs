using System.Windows.Forms;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecEZLadder;

namespace EZLadder;

public partial class UserProgramForm
{
	/// <summary>Controls the user program of the target on the project's open connection.</summary>
	public UserProgramForm(TelvotecEZLadderPacket packet) : this()
	{
		this.pSerial = packet;
	}

	/// <summary>0 when the target erased its user program.</summary>
	private static int EraseLadderProgram(TelvotecEZLadderPacket packet)
	{
		return packet.EraseUserProgram() == TargetCommunications.enumPacketError.NoError ? 0 : 1;
	}

	/// <summary>0 when the target restarted.</summary>
	private static int RestartTarget(TelvotecEZLadderPacket packet)
	{
		return packet.RestartTarget() == TargetCommunications.enumPacketError.NoError ? 0 : 1;
	}

	private void buttonStopLDProgram_Click(object sender, System.EventArgs e)
	{
		ProgramStopped(this.pSerial == null ? TargetCommunications.enumPacketError.OperationAbort : this.pSerial.StopUserProgram(2000), "ERROR Stopping LD Program", false);
	}

	private void buttonEnterBootloader_Click(object sender, System.EventArgs e)
	{
		ProgramStopped(this.pSerial == null ? TargetCommunications.enumPacketError.OperationAbort : this.pSerial.EnterBootloader(false), "ERROR Entering Bootloader", true);
	}

	/// <summary>With the user program stopped, erase and restart are offered; the firmware update only in the bootloader.</summary>
	private void ProgramStopped(TargetCommunications.enumPacketError error, string message, bool inBootloader)
	{
		if (error != TargetCommunications.enumPacketError.NoError)
		{
			MessageBox.Show(message + ": " + error);
			return;
		}
		this.buttonEraseLDProrgram.Enabled = true;
		this.buttonBootloader.Enabled = inBootloader;
		this.buttonRestartTarget.Enabled = true;
		this.buttonEnterBootloader.Enabled = false;
		this.buttonStopLDProgram.Enabled = false;
	}

	private void UserProgramForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if (this.pSerial != null)
		{
			this.pSerial.Close();
		}
	}
}

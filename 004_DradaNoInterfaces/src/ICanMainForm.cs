/*
 * Lets other code send CAN messages and reach the form's controller.
 */
namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public interface ICanMainForm
	{
		bool WriteCanMessage(ICanMessage canMsg);
		ICanController CanController { get; }
	}
}

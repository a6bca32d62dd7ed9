/*
 * A menu extension that adds items to the main menu strip and holds the CanLoggingForm it works
 * with.
 */
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public interface ICanLoggingMainMenuItem
	{
		bool AddMenuItems(MenuStrip mainMenu);
		CanLoggingForm CanLoggingForm
		{
			get;
			set;
		}
	}
}

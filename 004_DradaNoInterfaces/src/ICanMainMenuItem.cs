/*
 * A menu extension that adds items to the main menu strip and is handed the ICanMainForm it acts
 * on.
 */
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public interface ICanMainMenuItem
	{
		bool AddMenuItems(MenuStrip mainMenu);
		ICanMainForm CanMainForm
		{
			get;
			set;
		}
	}
}

/*
 * Defines a Windows Forms window that has no controls or event handlers.
 */
using System.Windows.Forms;

namespace Telvotec.Communications.Debug
{
	public class SerialPortDebugForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets nothing, so the window keeps the base Form defaults.
		/// </summary>
		public SerialPortDebugForm()
		{
		}
	}
}

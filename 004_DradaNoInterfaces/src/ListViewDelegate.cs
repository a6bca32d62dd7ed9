/*
 * Delegate types, visible only inside this assembly, for adding a CAN message to a ListView and
 * for appending text.
 */
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
	delegate void Delegate_AddCanMsg(ListView listView, ICanMessage canMsg);
	delegate void Delegate_AppendText(string strText);
}

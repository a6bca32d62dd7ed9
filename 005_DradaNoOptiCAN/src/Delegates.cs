using System.Windows.Forms;

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// These delegates let the bus thread hand a message or text to a window's controls.
    /// </summary>
    delegate void Delegate_AddCanMsg(ListView listView, OptiCANMessage optiCanMsg);
    delegate void Delegate_AppendText(string strText);
    delegate void Delegate_SetText(TextBox textBox, string txt);

    /// <summary>
    /// OptiCAN command numbers as they appear in the first data bytes of an 11 bit message.
    /// </summary>
    public enum Command : byte
    {
        Read = 0x00
    }
}

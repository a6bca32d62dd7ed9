using System.Windows.Forms;

namespace Telvotec.Serial
{
    /// <summary>
    /// A plug-in that adds its entries to the host program's main menu; found by Interfaces.Init.
    /// </summary>
    public interface IMainMenuItem
    {
        bool AddMenuItems(MenuStrip mainMenu);
        IMainForm MainForm { get; set; }
    }

    /// <summary>
    /// The host program's main window, handed to each IMainMenuItem.
    /// </summary>
    public interface IMainForm
    {
    }
}

using System.Windows.Forms;
using Telvotec.Communications.TelvotecPacket;

namespace Telvotec.Communications.TelvotecConfigTool
{
    /// <summary>
    /// The program that hosts MainForm: fills its ports and menus, opens the packet for a port,
    /// and gives the panel shown once a target is connected.
    /// </summary>
    public interface IProgram
    {
        void MainForm_Load(MainForm mainForm);
        void MainForm_Closing(MainForm mainForm);
        bool CreateOpenPacket(string portName, ref TelvotecCommonRequestPacket packet);
        UserControl CreateUserPanel();
    }
}

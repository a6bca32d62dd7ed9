/*
 * Holds one broadcast type: its one-character code, its string form and its display name, all set
 * once by the constructor.
 */
using System.Windows.Forms;

namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
    class OptiCAN_BroadcastType
    {
        internal char type;
        internal string sType;
        internal string name;
        internal OptiCAN_BroadcastType(char type,string sType,string name)
        {
            this.type = type;
            this.sType = sType;
            this.name = name;
        }
    }
}

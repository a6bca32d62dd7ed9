/*
 * A device with no code of its own; it uses only Device's generic open.
 */
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;
using Telvotec.Communications;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	class Ethernet : Device
	{
		public Ethernet(PlchipDevice plchipDevice) : base(plchipDevice) { }
	}
}

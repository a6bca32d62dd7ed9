/*
 * A bus with no code of its own beyond two bit-rate choices, "250K" and "500K".
 */
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	class CAN : Bus
	{
		internal enum BitRate
		{
			[StringValue("250K")] BitRate_250K = 250,
			[StringValue("500K")] BitRate_500K = 500,
		} ;
		public CAN(PlchipDevice plchipDevice) : base(plchipDevice) { }
	}
}

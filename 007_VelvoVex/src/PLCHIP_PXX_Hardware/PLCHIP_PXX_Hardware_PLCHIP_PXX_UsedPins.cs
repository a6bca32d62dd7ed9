/*
 * Pairs a device with one of its pins; PlchipUsedPins holds such pairs sorted by an int key.
 */
using System.Collections.Generic;
using Telvotec.Collections;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
	class PlchipUsedPin
	{
		internal PlchipDevice plchipDevice;
		internal PlchipPin plchipPin;
		internal PlchipUsedPin(PlchipDevice plchipDevice, PlchipPin plchipPin)
		{
			this.plchipDevice = plchipDevice;
			this.plchipPin = plchipPin;
		}
	}
	class PlchipUsedPins : SortedList<int, PlchipUsedPin>{ }
}

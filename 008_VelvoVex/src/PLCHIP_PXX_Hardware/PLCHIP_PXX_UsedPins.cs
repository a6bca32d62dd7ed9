/*
 * Records which device uses each pin: PlchipUsedPin pairs a PlchipDevice with a PlchipPin, and
 * PlchipUsedPins holds them in a SortedList by int key, so enumeration runs in ascending key
 * order.
 */
using System.Collections.Generic;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    public class PlchipUsedPin
    {
        internal PlchipDevice plchipDevice;
        internal PlchipPin plchipPin;

        public PlchipUsedPin() { }

        internal PlchipUsedPin(PlchipDevice plchipDevice, PlchipPin plchipPin)
        {
            this.plchipDevice = plchipDevice;
            this.plchipPin = plchipPin;
        }
    }

    public class PlchipUsedPins : SortedList<int, PlchipUsedPin> 
    {
        public PlchipUsedPins() : base() 
        {
        }
    }
}

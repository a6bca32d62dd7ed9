using System.Collections.Generic;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms {
    /// <summary>
    /// Class that holds the characteristics of one Ramtron FM device
    /// </summary>
    class RamtronFmDevice {
        /// <summary>
        /// Size of the device in bytes
        /// </summary>
        internal uint size;
        /// <summary>
        /// Maximum speed of the serial interface in kilohertz
        /// </summary>
        internal uint khSpeed;
        /// <summary>
        /// Device select mask - to extract the device select bits from the address byte
        /// </summary>
        internal uint deviceSelectMask;
        /// <summary>
        /// Device select shift - to extract the device select bits from the address byte
        /// </summary>
        internal uint deviceSelectShift;
        /// <summary>
        /// Page select mask and shift - this is encoded as a uint:
        /// pageSelect = (pageSelectMask &lt;&lt; 1) | (pageSelectShift &lt;&lt; 8)
        /// </summary>
        internal uint pageSelect;
        /// <summary>
        /// Number of address bytes 1 or 2
        /// </summary>
        internal uint numAddrBytes;
        /// <summary>
        /// Constructor to create a Ramtron FM device object
        /// </summary>
        /// <param name="size">Size of the device in bytes</param>
        /// <param name="khSpeed">Maximum speed of the serial interface in kilohertz</param>
        /// <param name="deviceSelectMask">Device select mask - to extract the device select bits from the address byte</param>
        /// <param name="deviceSelectShift">Device select shift - to extract the device select bits from the address byte</param>
        /// <param name="pageSelectMask">Page select mask - stored in pageSelect shifted left by 1</param>
        /// <param name="pageSelectShift">Page select shift - stored in pageSelect shifted left by 8</param>
        /// <param name="numAddrBytes">Number of address bytes 1 or 2</param>
        internal RamtronFmDevice(uint size, uint khSpeed, uint deviceSelectMask, uint deviceSelectShift,
                                 uint pageSelectMask, uint pageSelectShift, uint numAddrBytes) {
            // Nothing here is validated, so the capacity, speed, masks and address byte count are
            // stored exactly as passed.
            this.size = size;
            this.khSpeed = khSpeed;
            // The device select mask and shift are stored as given and are not packed like the
            // page select values, so each keeps its own field.
            this.deviceSelectMask = deviceSelectMask;
            this.deviceSelectShift = deviceSelectShift;
            // Packs the page select mask and shift into one value: the mask sits from bit 1 upward
            // and the shift from bit 8 upward. The mask must fit below bit 8 (at most 127) and the
            // shift must fit in 24 bits, or the two fields overlap or lose bits without any error.
            // For the FM24V10, mask 1 and shift 15 give 2 | 3840 = 3842 (0xF02). For the FM24CL16,
            // 7 and 7 give 14 | 1792 = 1806. Passing a mask and shift of 0 gives 0, which is how
            // parts without page select bits are stored.
            this.pageSelect = (pageSelectMask << 1) | (pageSelectShift << 8);
            // The table only uses 1 or 2 here, and nothing in this constructor rejects other
            // values.
            this.numAddrBytes = numAddrBytes;
        }
    }
    /// <summary>
    /// Class that holds the list of	 Ramtron FM capable devices
    /// </summary>
    class RamtronFmDevices : SortedList<string, RamtronFmDevice> {
        /// <summary>
        /// Constructor - populates all of the attributes of ramtronFmDevices with the information for each
        /// type of Ramtron FM capable device, keyed by part number
        /// </summary>
        internal RamtronFmDevices() {
            //add the FM24V10 to the list
            //size = 131072, khSpeed=3400, deviceSelectMask=3, deviceSelectShift=2, pageSelect = 1<<1|15<<8, numAddrBytes = 2
            base.Add("FM24V10", new RamtronFmDevice(131072, 3400, 3, 2, 1, 15, 2));
            //add the FM24V05 to the list
            //size = 65536, khSpeed=3400, deviceSelectMask=7, deviceSelectShift=1, pageSelect = 0<<1|0<<8, numAddrBytes = 2
            base.Add("FM24V05", new RamtronFmDevice(65536, 3400, 7, 1, 0, 0, 2));
            //add the FM24V02 to the list
            //size = 32768, khSpeed=3400, deviceSelectMask=7, deviceSelectShift=1, pageSelect = 0<<1|0<<8, numAddrBytes = 2
            base.Add("FM24V02", new RamtronFmDevice(32768, 3400, 7, 1, 0, 0, 2));
            //add the FM24V01 to the list
            //size = 16384, khSpeed=3400, deviceSelectMask=7, deviceSelectShift=1, pageSelect = 0<<1|0<<8, numAddrBytes = 2
            base.Add("FM24V01", new RamtronFmDevice(16384, 3400, 7, 1, 0, 0, 2));
            //add the FM24CL64 to the list
            //size = 8192, khSpeed=1000, deviceSelectMask=7, deviceSelectShift=1, pageSelect = 0<<1|0<<8, numAddrBytes = 2
            base.Add("FM24CL64", new RamtronFmDevice(8192, 1000, 7, 1, 0, 0, 2));
            //add the FM24CL16 to the list
            //size = 2048, khSpeed=1000, deviceSelectMask=0, deviceSelectShift=0, pageSelect = 7<<1|7<<8, numAddrBytes = 1
            base.Add("FM24CL16", new RamtronFmDevice(2048, 1000, 0, 0, 7, 7, 1));
            //add the FM24CL04 to the list
            //size = 512, khSpeed=1000, deviceSelectMask=3, deviceSelectShift=2, pageSelect = 1<<1|7<<8, numAddrBytes = 1
            base.Add("FM24CL04", new RamtronFmDevice(512, 1000, 3, 2, 1, 7, 1));
        }
    }
}

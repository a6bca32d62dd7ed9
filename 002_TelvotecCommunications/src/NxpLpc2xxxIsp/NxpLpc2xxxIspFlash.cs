using System;

namespace Telvotec.Communications.NxpLpc2xxxIsp
{
    /// <summary>
    /// The flash image to program into an NXP LPC part: its sectors (the layout of the part's
    /// core family, from the NXP user manuals) and the data loaded for each; a sector without
    /// data has a null buffer and is not programmed.
    /// </summary>
    internal class NxpLpc2xxxIspFlash
    {
        private readonly uint[] sectorAddr;
        private readonly uint[] sectorSize;
        private byte[][] sectorData;

        /// <summary>RAM address where the ISP code stages each 256-byte block before copying it to flash.</summary>
        public uint ramWriteAddr;

        public PartIdNumbers PartId { get; private set; }

        public int NumSectors { get { return sectorAddr.Length; } }

        public NxpLpc2xxxIspFlash(PartIdNumbers partId)
        {
            PartId = partId;
            int[] layout;   // pairs: sector count, sector size in KB
            switch (ProcessorCoreEnum.GetValue(partId))
            {
                case ProcessorCore.Arm7TMDI_S:
                    layout = new[] { 8, 4, 14, 32, 6, 4 };
                    ramWriteAddr = 0x40000200;
                    break;
                case ProcessorCore.CortexM0:
                    layout = new[] { 32, 4 };
                    ramWriteAddr = 0x10000300;
                    break;
                default:
                    layout = new[] { 16, 4, 14, 32 };
                    ramWriteAddr = 0x10000200;
                    break;
            }
            int count = 0;
            for (int i = 0; i < layout.Length; i += 2)
                count += layout[i];
            sectorAddr = new uint[count];
            sectorSize = new uint[count];
            uint addr = 0;
            for (int i = 0, s = 0; i < layout.Length; i += 2)
                for (int k = 0; k < layout[i]; k++, s++)
                {
                    sectorAddr[s] = addr;
                    sectorSize[s] = (uint)layout[i + 1] * 1024;
                    addr += sectorSize[s];
                }
            ResetFlashData();
        }

        public void ResetFlashData()
        {
            sectorData = new byte[sectorAddr.Length][];
        }

        /// <summary>
        /// Writes data into the image at addr, starting blank (0xFF) sectors as needed.
        /// </summary>
        /// <returns>False if the data does not lie inside the flash.</returns>
        public bool AddFlashData(uint addr, byte[] data)
        {
            for (int i = 0; i < data.Length; )
            {
                uint at = addr + (uint)i;
                int s = Array.FindLastIndex(sectorAddr, a => a <= at);
                if (s < 0 || at >= sectorAddr[s] + sectorSize[s])
                    return false;
                if (sectorData[s] == null)
                {
                    sectorData[s] = new byte[sectorSize[s]];
                    for (int k = 0; k < sectorData[s].Length; k++)
                        sectorData[s][k] = 0xFF;
                }
                // The rest of the data that falls in this sector is copied at once.
                int offset = (int)(at - sectorAddr[s]);
                int count = Math.Min(data.Length - i, (int)sectorSize[s] - offset);
                Buffer.BlockCopy(data, i, sectorData[s], offset, count);
                i += count;
            }
            return true;
        }

        /// <summary>
        /// Sets bytes of the image (serial number, MAC address, code read protection word).
        /// </summary>
        public bool SetFlashData(uint addr, byte[] data)
        {
            return AddFlashData(addr, data);
        }

        public bool GetSector(int sector, out uint addr, out byte[] data)
        {
            uint size;
            return GetSector(sector, out addr, out data, out size);
        }

        public bool GetSector(int sector, out uint addr, out byte[] data, out uint size)
        {
            addr = size = 0;
            data = null;
            if (sector < 0 || sector >= sectorAddr.Length)
                return false;
            addr = sectorAddr[sector];
            size = sectorSize[sector];
            data = sectorData[sector];
            return true;
        }
    }
}

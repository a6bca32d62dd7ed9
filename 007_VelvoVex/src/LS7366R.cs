namespace VelvoVex
{
    //
    // Register values for Avago Technology (LSI Logic) LS7366R and LS7366RQC
    // SPI Quadrature Encoder Counters
    //
    public static class LS7366R
    {
        // MDR0 Register Layouts

        //
        // Bits
        //
        // 0..1			Count Modes
        //
        public const ushort LS7366R_MDR0_COUNT_MODE_X1 = 0x01;
        /// <summary>
        /// Each count-mode value fills both bits 0..1, so the three options are exclusive; zero in
        /// these bits is the non-quadrature mode.
        /// </summary>
        public const ushort LS7366R_MDR0_COUNT_MODE_X2 = 0x02;
        public const ushort LS7366R_MDR0_COUNT_MODE_X4 = 0x03;

        //
        // Bits
        //
        // 2..3			Free Running Count Modes
        //
        public const ushort LS7366R_MDR0_SINGLE_CYCLE = 0x04;
        /// <summary>
        /// RANGE_LIMIT is bit 3 alone, while MODULO_N (0x0C) sets both bits 2 and 3; zero is
        /// free-running.
        /// </summary>
        public const ushort LS7366R_MDR0_RANGE_LIMIT = 0x08;
        public const ushort LS7366R_MDR0_MODULO_N = 0x0C;

        // Bits
        //
        // 4..5			Index Control
        //
        public const ushort LS7366R_MDR0_LOAD_CNTR = 0x10;
        /// <summary>
        /// Index control values share bits 4..5, so LOAD_OTR (0x30) equals LOAD_CNTR | RESET_CNTR;
        /// OR-ing two of them yields the third. Zero disables the index.
        /// </summary>
        public const ushort LS7366R_MDR0_RESET_CNTR = 0x20;
        public const ushort LS7366R_MDR0_LOAD_OTR = 0x30;

        // Bit
        //
        // 6			Index Mode
        //
        public const ushort LS7366R_MDR0_INDEX_SYNC = 0x40;

        // Bit
        //
        // 7			Clock Filter Mode (programmable clock dividing)
        //
        public const ushort LS7366R_MDR0_CLOCK_DIV_2 = 0x80;

        // MDR1 Register Layouts

        //
        // Bits
        //
        // 12..15		Flag condition select
        //
        public const ushort LS7366R_MDR1_FLAG_IDX = 0x1000;
        /// <summary>
        /// MDR1 flags sit in the high byte of the same ushort as MDR0, so one word carries both
        /// registers, e.g. MDR1 FLAG_CMP with MDR0 X4 gives 0x2003.
        /// </summary>
        public const ushort LS7366R_MDR1_FLAG_CMP = 0x2000;
        public const ushort LS7366R_MDR1_FLAG_BW = 0x4000;
        public const ushort LS7366R_MDR1_FLAG_CY = 0x8000;
    }
}

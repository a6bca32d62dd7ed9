namespace Telvotec.Elf.Isp
{
    /// <summary>
    /// The NXP LPC ISP commands (the character that starts each command line).
    /// </summary>
    public enum IspCmds
    {
        Unlock = 'U',
        SetBaudRate = 'B',
        Echo = 'A',
        WriteSmallBlock = 'W',
        ReadMemory = 'R',
        PrepareSectors = 'P',
        CopyRamToFlash = 'C',
        Go = 'G',
        EraseFlash = 'E',
        BlankCheck = 'I',
        ReadPartId = 'J',
        ReadBootCodeVersion = 'K',
        CompareFLashToRam = 'M',
    }

    /// <summary>
    /// The NXP LPC ISP return codes; UndefinedProcessorCore is this program's own code for no
    /// usable answer.
    /// </summary>
    public enum IspReturnCodes
    {
        UndefinedProcessorCore = -1,
        CMD_SUCCESS = 0,
        INVALID_COMMAND = 1,
        SRC_ADDR_ERROR = 2,
        DST_ADDR_ERROR = 3,
        SRC_ADDR_NOT_MAPPED = 4,
        DST_ADDR_NOT_MAPPED = 5,
        COUNT_ERROR = 6,
        INVALID_SECTOR = 7,
        SECTOR_NOT_BLANK = 8,
        SECTOR_NOT_PREPARED_FOR_WRITE_OPERATION = 9,
        COMPARE_ERROR = 10,
        BUSY = 11,
        PARAM_ERROR = 12,
        ADDR_ERROR = 13,
        ADDR_NOT_MAPPED = 14,
        CMD_LOCKED = 15,
        INVALID_CODE = 16,
        INVALID_BAUD_RATE = 17,
        INVALID_STOP_BIT = 18,
        CODE_READ_PROTECTION_ENABLED = 19,
    }
}

namespace OptiCAN
{
    /// <summary>
    /// A node found on the OptiCAN bus: its address, serial number, type and last status, with the
    /// name, registers and error codes copied from its entry in the device database.
    /// </summary>
    public class OptiCANNode
    {
        public byte nodeAddress = 0xff;
        public uint serialNumber;
        public uint nodeType;
        public uint nodeStatus;
        public byte device;
        public string name;
        public long Ticks;
        public bool Lost;
        public OptiCANRegister[] Registers;
        public OptiCANErrorCode[] ErrorCodes;
    }
}

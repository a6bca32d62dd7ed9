namespace OptiCAN
{
    /// <summary>
    /// The fields of the last OptiCAN reply taken from the gateway; a field stays null until a
    /// reply sets it.
    /// </summary>
    public class OptiCANBroadcastMessage
    {
        public byte? Node;
        public byte? Direction;
        public ushort? Command;
        public byte? Device;
        public byte? SubCommand;
        public byte? RegisterNumber;
        public byte? FrameNumber;
        public uint? Data;

        public void Clear()
        {
            Node = Direction = Device = SubCommand = RegisterNumber = FrameNumber = null;
            Command = null;
            Data = null;
        }
    }
}

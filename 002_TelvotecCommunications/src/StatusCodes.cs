namespace Telvotec.Communications
{
    /// <summary>
    /// Result codes of the request packets, by the names the tools compare with.
    /// </summary>
    public static class StatusCodes
    {
        public const TargetCommunications.enumPacketError SUCCESS = TargetCommunications.enumPacketError.NoError;
    }
}

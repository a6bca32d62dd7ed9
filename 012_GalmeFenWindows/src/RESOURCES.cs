namespace GalmeFen.Windows
{
    /// <summary>
    /// The texts of the J1939 dialogs: the data status choices (J1939 two-bit states 0, 1 and 3)
    /// and the window titles.
    /// </summary>
    internal static class RESOURCES
    {
        internal const string _0 = "0";
        internal const string _1 = "1";
        internal const string _3 = "3";
        internal const string Title_RECEIVE_J1939_MESSAGE = "Receive J1939 Message";
        internal const string Title_SEND_J1939_MESSAGE = "Send J1939 Message";
    }
}

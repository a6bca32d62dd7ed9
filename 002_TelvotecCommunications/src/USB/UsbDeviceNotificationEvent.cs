namespace Telvotec.Communications.USB
{
    /// <summary>
    /// Used along with the UsbDeviceNotification args
    /// indicates which event has fired
    /// </summary>
    public enum UsbDeviceNotificationEvent
    {
        /// <summary>
        /// Usb Port has been inserted.
        /// </summary>
        PortArrival,
        /// <summary>
        /// Usb Port has been removed.
        /// </summary>
        PortRemoved,
        /// <summary>
        /// Usb Interface has been inserted.
        /// </summary>
        InterfaceArrival,
        /// <summary>
        /// Usb Interface has been removed.
        /// </summary>
        InterfaceRemoved
    }
}

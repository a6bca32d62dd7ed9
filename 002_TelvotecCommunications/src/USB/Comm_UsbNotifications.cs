/*
 * Turns Windows WM_DEVICECHANGE messages into .NET events for the arrival and removal of ports and
 * device interfaces. A form first calls RegisterDeviceInterfaceNotification with itself and an
 * interface class GUID. Each WM_DEVICECHANGE message it then gets is meant to be passed to
 * Process_WM_DEVICECHANGE. That method reads the broadcast structure behind LParam and raises
 * OnUsbDeviceNotification with a UsbDeviceNotificationEventArgs. The registration handle is the
 * only state the methods share, and Dispose releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvotec.Communications.USB {
    /// <summary>
    /// Carries three things to OnUsbDeviceNotification subscribers: the kind of change, the port or
    /// device name and, for interface events only, the interface class GUID.
    /// </summary>
    public class UsbDeviceNotificationEventArgs : EventArgs {
        UsbDeviceNotificationEvent usbDevNotEvt;
        string name;
        System.Guid guid;
        
        public UsbDeviceNotificationEvent UsbDeviceNotificationEvent { get { return usbDevNotEvt; } }
        public string Name { get { return name; } }
        public Guid Guid { get { return guid; } }
        
        /// <summary>
        /// Used for port events; the guid field is never set here, so Guid reads as Guid.Empty.
        /// </summary>
        public UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent usbDevNotEvt, string name) {
            this.usbDevNotEvt = usbDevNotEvt;
            this.name = name;
        }
        
        /// <summary>
        /// Used for device-interface events, whose broadcast structure carries a class GUID.
        /// </summary>
        public UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent usbDevNotEvt, System.Guid guid, string name) {
            this.usbDevNotEvt = usbDevNotEvt;
            this.guid = guid;
            this.name = name;
        }
    }

    public class UsbDeviceNotifications : IDisposable {
        public delegate void UsbDeviceNotificationEventHandler(Object sender, UsbDeviceNotificationEventArgs args);
        public event UsbDeviceNotificationEventHandler OnUsbDeviceNotification;
        /// <summary>
        /// The null check makes raising the event a no-op when nobody has subscribed.
        /// </summary>
        private void FireOnUsbDeviceNotification(object sender, UsbDeviceNotificationEventArgs args) {
            if (OnUsbDeviceNotification != null)
                OnUsbDeviceNotification(sender, args);
        }
        /// <summary>
        /// Handle returned by RegisterDeviceNotification. IntPtr.Zero means nothing is registered,
        /// and Dispose relies on that.
        /// </summary>
        IntPtr handleDeviceInterfaceNotification;

        public UsbDeviceNotifications() {}

        public void Dispose() {
            if (handleDeviceInterfaceNotification != IntPtr.Zero)
            {
                Win32.User.UnregisterDeviceNotification(handleDeviceInterfaceNotification);
                // Resetting to zero makes a second Dispose call do nothing.
                handleDeviceInterfaceNotification = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Only DBT_DEVICEARRIVAL and DBT_DEVICEREMOVECOMPLETE are handled, and within them only
        /// port and device-interface types. Any other WParam value or device type falls through
        /// without raising an event.
        /// </summary>
        public void Process_WM_DEVICECHANGE(System.Windows.Forms.Message m) {
            Win32.DEV_BROADCAST_HDR pBroadcastHdr;

            // LParam is first read as the common header only, because the header's device type
            // decides which larger structure the same pointer holds. A zero LParam gives a default
            // header instead of a read through a null pointer.
            if (m.LParam != IntPtr.Zero)
                pBroadcastHdr = (Win32.DEV_BROADCAST_HDR) Marshal.PtrToStructure(m.LParam, typeof (Win32.DEV_BROADCAST_HDR));
            else
                pBroadcastHdr = new Win32.DEV_BROADCAST_HDR();

            switch ((Win32.DBT) m.WParam) {
                case Win32.DBT.DBT_DEVICEARRIVAL:
                    switch (pBroadcastHdr.dbcp_devicetype) {
                        case Win32.DBT_DEVTYP.DBT_DEVTYP_PORT:
                            Win32.DEV_BROADCAST_PORT pBroadcastPort;
                            // The same LParam is read again, now as the port structure, once the
                            // header has said that is what it holds.
                            pBroadcastPort = (Win32.DEV_BROADCAST_PORT) Marshal.PtrToStructure(m.LParam, typeof (Win32.DEV_BROADCAST_PORT));
                            Console.WriteLine("  DBT_DEVICEARRIVAL: devType: {0}, name: {1}", pBroadcastPort.dbcp_devicetype, pBroadcastPort.dbcp_name);
                            // Port events carry only the name, so the args' Guid stays empty.
                            FireOnUsbDeviceNotification(this, new UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent.PortArrival, pBroadcastPort.dbcp_name));
                            break;

                        case Win32.DBT_DEVTYP.DBT_DEVTYP_DEVICEINTERFACE:
                            // Device Arrival
                            Win32.DEV_BROADCAST_DEVICEINTERFACE broadcastBroadcastDeviceInterface;

                            broadcastBroadcastDeviceInterface = (Win32.DEV_BROADCAST_DEVICEINTERFACE) Marshal.PtrToStructure(m.LParam, typeof (Win32.DEV_BROADCAST_DEVICEINTERFACE));
                            Console.WriteLine("  DBT_DEVICEARRIVAL: devType: {0}, guid: {1}, name: {2}", broadcastBroadcastDeviceInterface.dbcc_devicetype, broadcastBroadcastDeviceInterface.dbcc_classguid, broadcastBroadcastDeviceInterface.dbcc_name);
                            // Interface events pass the class GUID from the broadcast along with
                            // the device name.
                            FireOnUsbDeviceNotification(this, new UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent.InterfaceArrival, broadcastBroadcastDeviceInterface.dbcc_classguid, broadcastBroadcastDeviceInterface.dbcc_name));
                            break;
                    }
                    break;

                case Win32.DBT.DBT_DEVICEREMOVECOMPLETE:
                    switch (pBroadcastHdr.dbcp_devicetype) {
                        case Win32.DBT_DEVTYP.DBT_DEVTYP_PORT:
                            Win32.DEV_BROADCAST_PORT pBroadcastPort;
                            pBroadcastPort = (Win32.DEV_BROADCAST_PORT) Marshal.PtrToStructure(m.LParam, typeof (Win32.DEV_BROADCAST_PORT));
                            Console.WriteLine("  DBT_DEVICEREMOVECOMPLETE: devType: {0}, name: {1}", pBroadcastPort.dbcp_devicetype, pBroadcastPort.dbcp_name);
                            // Removal uses the same two-step read as arrival but reports
                            // PortRemoved.
                            FireOnUsbDeviceNotification(this, new UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent.PortRemoved, pBroadcastPort.dbcp_name));
                            break;

                        case Win32.DBT_DEVTYP.DBT_DEVTYP_DEVICEINTERFACE:
                            // Device Removal
                            Win32.DEV_BROADCAST_DEVICEINTERFACE broadcastBroadcastDeviceInterface;

                            broadcastBroadcastDeviceInterface = (Win32.DEV_BROADCAST_DEVICEINTERFACE) Marshal.PtrToStructure(m.LParam, typeof (Win32.DEV_BROADCAST_DEVICEINTERFACE));
                            Console.WriteLine("  DBT_DEVICEREMOVECOMPLETE: devType: {0}, guid: {1}, name: {2}", broadcastBroadcastDeviceInterface.dbcc_devicetype, broadcastBroadcastDeviceInterface.dbcc_classguid, broadcastBroadcastDeviceInterface.dbcc_name);
                            FireOnUsbDeviceNotification(this, new UsbDeviceNotificationEventArgs(UsbDeviceNotificationEvent.InterfaceRemoved, broadcastBroadcastDeviceInterface.dbcc_classguid, broadcastBroadcastDeviceInterface.dbcc_name));
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Asks Windows to send WM_DEVICECHANGE messages to the form's window for devices of the
        /// given interface class. Returns false when registration fails, and then the stored handle
        /// is IntPtr.Zero.
        /// </summary>
        public bool RegisterDeviceInterfaceNotification(System.Windows.Forms.Form form, Guid guid) {
            Win32.DEV_BROADCAST_DEVICEINTERFACE devBroadcastDeviceInterface;
            
            devBroadcastDeviceInterface = new Win32.DEV_BROADCAST_DEVICEINTERFACE();
            // RegisterDeviceNotification needs dbcc_size set to the marshalled size of the
            // structure so it knows how much of the filter to read.
            devBroadcastDeviceInterface.dbcc_size = (uint) Marshal.SizeOf(devBroadcastDeviceInterface);
            devBroadcastDeviceInterface.dbcc_devicetype = Win32.DBT_DEVTYP.DBT_DEVTYP_DEVICEINTERFACE;
            devBroadcastDeviceInterface.dbcc_reserved = 0;
            devBroadcastDeviceInterface.dbcc_classguid = guid;
            // A flags value of 0 is DEVICE_NOTIFY_WINDOW_HANDLE, so the first argument is taken as
            // a window handle. The returned handle is kept for Dispose.
            handleDeviceInterfaceNotification =  Win32.User.RegisterDeviceNotification(form.Handle, devBroadcastDeviceInterface, 0u);

            return (handleDeviceInterfaceNotification != IntPtr.Zero);
        }
    }
}

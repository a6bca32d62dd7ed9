using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Telvotec.Communications.USB
{
    /// <summary>
    /// Finds USB HID devices and reads their strings and report sizes (setupapi and hid.dll, so
    /// on Windows only).
    /// </summary>
    public static class HID
    {
        public class HidDevice
        {
            public string DevicePath;
            public string SerialNumber;
            public string ProductString;
            public uint InputReportByteLength;
            public uint OutputReportByteLength;

            public override string ToString()
            {
                return string.Format("{0} {1} ({2})", ProductString, SerialNumber, DevicePath);
            }
        }

        public static Guid GetHidGuid()
        {
            Guid guid;
            Win32.Hid.HidD_GetHidGuid(out guid);
            return guid;
        }

        /// <summary>
        /// Opens the device at path and reads its serial number, product string and report
        /// lengths; null if it cannot be opened.
        /// </summary>
        public static HidDevice GetDeviceInfo(string devicePath)
        {
            using (SafeFileHandle handle = Win32.Kernel.CreateFile(devicePath, 0u, 3u, IntPtr.Zero, Win32.CreationDisposition.OPEN_EXISTING, 0, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                    return null;
                HidDevice device = new HidDevice { DevicePath = devicePath };
                Win32.Hid.HidD_GetSerialNumberString(handle, out device.SerialNumber);
                Win32.Hid.HidD_GetProductString(handle, out device.ProductString);
                IntPtr preparsedData = IntPtr.Zero;
                if (Win32.Hid.HidD_GetPreparsedData(handle, ref preparsedData))
                {
                    Win32.Hid.HIDP_CAPS caps = new Win32.Hid.HIDP_CAPS();
                    if (Win32.Hid.HidP_GetCaps(preparsedData, ref caps))
                    {
                        device.InputReportByteLength = caps.inputReportByteLength;
                        device.OutputReportByteLength = caps.outputReportByteLength;
                    }
                    Win32.Hid.HidD_FreePreparsedData(preparsedData);
                }
                return device;
            }
        }

        /// <summary>
        /// The HID devices present whose path contains filter (all when filter is null).
        /// </summary>
        public static List<HidDevice> GetDevices(string filter)
        {
            List<HidDevice> devices = new List<HidDevice>();
            Guid guid = GetHidGuid();
            IntPtr infoSet = Win32.SetupApi.SetupDiGetClassDevs(ref guid, IntPtr.Zero, IntPtr.Zero, Win32.SetupApi.DIGCF_PRESENT | Win32.SetupApi.DIGCF_DEVICEINTERFACE);
            try
            {
                Win32.SetupApi.SP_DEVICE_INTERFACE_DATA data = new Win32.SetupApi.SP_DEVICE_INTERFACE_DATA();
                data.cbSize = Marshal.SizeOf(data);
                for (int i = 0; Win32.SetupApi.SetupDiEnumDeviceInterfaces(infoSet, IntPtr.Zero, ref guid, i, ref data); i++)
                {
                    int size;
                    Win32.SetupApi.SetupDiGetDeviceInterfaceDetail(infoSet, ref data, IntPtr.Zero, 0, out size, IntPtr.Zero);
                    IntPtr detail = Marshal.AllocHGlobal(size);
                    try
                    {
                        // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA_W: 8 on 64-bit, 6 on 32-bit.
                        Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 6);
                        if (!Win32.SetupApi.SetupDiGetDeviceInterfaceDetail(infoSet, ref data, detail, size, out size, IntPtr.Zero))
                            continue;
                        string path = Marshal.PtrToStringUni(new IntPtr(detail.ToInt64() + 4));
                        if (filter != null && path.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0)
                            continue;
                        HidDevice device = GetDeviceInfo(path);
                        if (device != null)
                            devices.Add(device);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(detail);
                    }
                }
            }
            finally
            {
                Win32.SetupApi.SetupDiDestroyDeviceInfoList(infoSet);
            }
            return devices;
        }
    }
}

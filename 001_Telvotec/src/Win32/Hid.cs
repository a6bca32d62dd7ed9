/*
 * Exposes Windows hid.dll functions to managed code so a caller can query a HID device handle and
 * exchange reports with it. Handle-based calls take a SafeFileHandle. Parsing calls instead take
 * the preparsed-data pointer that HidD_GetPreparsedData fills; HidP_GetCaps and HidP_GetValueCaps
 * read it, and it is then released with HidD_FreePreparsedData. Three overloads wrap the string
 * queries, turning an unmanaged UTF-16 buffer into a managed string or null.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace Win32
{
    public static class Hid
    {
        #region - Supporting Structures -

        /// <summary>
        /// Filled by HidD_GetAttributes; under the Windows contract the caller sets Size to the
        /// structure's byte size before the call.
        /// </summary>
        public struct HIDD_ATTRIBUTES
        {
            public uint Size;
            public UInt16 VendorID;
            public UInt16 ProductID;
            public UInt16 VersionNumber;
        }

        /// <summary>
        /// Field order and the 17-element reserved array mirror the native HIDP_CAPS, so sequential
        /// marshalling puts each count at its native offset; reordering or resizing a field shifts
        /// every later value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HIDP_CAPS
        {
            [MarshalAs(UnmanagedType.U2)] public ushort usage;
            [MarshalAs(UnmanagedType.U2)] public ushort usagePage;
            [MarshalAs(UnmanagedType.U2)] public ushort inputReportByteLength;
            [MarshalAs(UnmanagedType.U2)] public ushort outputReportByteLength;
            [MarshalAs(UnmanagedType.U2)] public ushort featureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)] public ushort[] reserved;
            [MarshalAs(UnmanagedType.U2)] public ushort numberLinkCollectionNodes;
            [MarshalAs(UnmanagedType.U2)] public ushort numberInputButtonCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberInputValueCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberInputDataIndices;
            [MarshalAs(UnmanagedType.U2)] public ushort numberOutputButtonCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberOutputValueCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberOutputDataIndices;
            [MarshalAs(UnmanagedType.U2)] public ushort numberFeatureButtonCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberFeatureValueCaps;
            [MarshalAs(UnmanagedType.U2)] public ushort numberFeatureDataIndices;
        }

        public enum HIDP_REPORT_TYPE
        {
            HidP_Input = 1,
            HidP_Output = 2,
            HidP_Feature = 3,
        }

        #endregion

        #region - HID DLL Connections -

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_FlushQueue(
            SafeFileHandle HidDeviceObject);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_FreePreparsedData(
            IntPtr PreparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetAttributes(
            SafeFileHandle HidDeviceObject,
            ref HIDD_ATTRIBUTES Attributes);

        /// <summary>
        /// The buffer's first byte carries the report ID, and its length normally comes from
        /// featureReportByteLength in HIDP_CAPS.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetFeature(
            SafeFileHandle HidDeviceObject,
            byte[] lpReportBuffer,
            UInt32 ReportBufferLength);

        /// <summary>
        /// Returns the device interface class GUID used to enumerate HID devices through SetupAPI.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern void HidD_GetHidGuid(
            out Guid HidGuid);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetInputReport(
            SafeFileHandle HidDeviceObject,
            byte[] lpReportBuffer,
            UInt32 ReportBufferLength);

        [DllImport("hid.dll")]
        public static extern bool HidD_GetManufacturerString(
            SafeFileHandle HidDeviceObject,
            IntPtr Buffer,
            uint BufferLength);

        /// <summary>
        /// Allocates 254 unmanaged bytes, room for 127 UTF-16 characters, and passes 127 as the
        /// length to the native call. On success the text up to its null terminator is copied into
        /// a managed string; on failure the out value is null, so the return value reports whether
        /// a string was obtained.
        /// </summary>
        public static bool HidD_GetManufacturerString(
            SafeFileHandle HidDeviceObject,
            out string manufactureString)
        {
            IntPtr buffer = Marshal.AllocHGlobal(254);
            if (HidD_GetManufacturerString(HidDeviceObject, buffer, 127))
            {
                manufactureString = Marshal.PtrToStringUni(buffer);
            }
            else
            {
                manufactureString = null;
            }
            // Runs after PtrToStringUni has already copied the characters, so the managed string
            // does not depend on the buffer; freeing earlier would read released memory.
            Marshal.FreeHGlobal(buffer);
            return manufactureString != null;
        }

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetNumInputBuffers(
            SafeFileHandle HidDeviceObject,
            ref UInt32 NumberBuffers);

        /// <summary>
        /// Writes a pointer to driver-owned parsing data into PreparsedData; keep it until the HidP
        /// calls finish, then pass it to HidD_FreePreparsedData.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPreparsedData(
            SafeFileHandle HidDeviceObject,
            ref IntPtr PreparsedData);

        [DllImport("hid.dll")]
        public static extern bool HidD_GetProductString(
            SafeFileHandle HidDeviceObject,
            IntPtr Buffer,
            uint BufferLength);

        /// <summary>
        /// Same buffer handling as the manufacturer overload, here for the product name.
        /// </summary>
        public static bool HidD_GetProductString(
            SafeFileHandle HidDeviceObject,
            out string prodString)
        {
            IntPtr buffer = Marshal.AllocHGlobal(254);
            if (HidD_GetProductString(HidDeviceObject, buffer, 127))
            {
                prodString = Marshal.PtrToStringUni(buffer);
            }
            else
            {
                prodString = null;
            }
            Marshal.FreeHGlobal(buffer);
            return prodString != null;
        }

        [DllImport("hid.dll")]
        public static extern bool HidD_GetSerialNumberString(
            SafeFileHandle HidDeviceObject,
            IntPtr Buffer,
            uint BufferLength);

        /// <summary>
        /// Same buffer handling as the manufacturer overload, here for the serial number.
        /// </summary>
        public static bool HidD_GetSerialNumberString(
            SafeFileHandle HidDeviceObject,
            out string serialNumber)
        {
            IntPtr buffer = Marshal.AllocHGlobal(254);
            if (HidD_GetSerialNumberString(HidDeviceObject, buffer, 127))
            {
                serialNumber = Marshal.PtrToStringUni(buffer);
            }
            else
            {
                serialNumber = null;
            }
            Marshal.FreeHGlobal(buffer);
            return serialNumber != null;
        }

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetFeature(
            SafeFileHandle HidDeviceObject,
            byte[] lpReportBuffer,
            UInt32 ReportBufferLength);

        /// <summary>
        /// Sets how many input reports the driver queues for this handle; HidD_FlushQueue discards
        /// whatever is queued.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetNumInputBuffers(
            SafeFileHandle HidDeviceObject,
            UInt32 NumberBuffers);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetOutputReport(
            SafeFileHandle HidDeviceObject,
            byte[] lpReportBuffer,
            UInt32 ReportBufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidP_GetCaps(
            IntPtr PreparsedData,
            ref HIDP_CAPS Capabilities);

        /// <summary>
        /// ValueCaps is a raw byte buffer that receives the value capability entries.
        /// ValueCapsLength goes in as the entry capacity and comes back as the count written, and
        /// it can be sized from the numberInputValueCaps, numberOutputValueCaps or
        /// numberFeatureValueCaps field of HIDP_CAPS.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidP_GetValueCaps(
            HIDP_REPORT_TYPE ReportType,
            byte[] ValueCaps,
            ref uint ValueCapsLength,
            IntPtr PreparsedData);

        #endregion
    }
}

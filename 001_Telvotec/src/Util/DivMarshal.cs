using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvotec.Util
{
    /// <summary>
    /// Marshalling helpers: structures to and from their byte layout, and NUL-terminated ASCII strings.
    /// </summary>
    public static class DivMarshal
    {
        /// <summary>
        /// Returns the bytes of a structure (or a boxed primitive) in its marshalled layout.
        /// </summary>
        public static byte[] ToByteArray(object obj)
        {
            if (obj == null)
                return null;
            byte[] data = new byte[Marshal.SizeOf(obj)];
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(obj, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            return data;
        }

        /// <summary>
        /// Reads a structure of the given type from its marshalled layout at offset.
        /// </summary>
        public static object FromByteArray(byte[] data, int offset, Type type)
        {
            if (data == null || offset + Marshal.SizeOf(type) > data.Length)
                return null;
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure(new IntPtr(handle.AddrOfPinnedObject().ToInt64() + offset), type);
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Reads an ASCII string from offset up to the first NUL, at most maxLength bytes and never past the end of data.
        /// </summary>
        public static string GetAsciiString(byte[] data, int offset, int maxLength)
        {
            if (data == null || offset < 0 || offset > data.Length)
                return null;
            int end = offset;
            int limit = Math.Min(data.Length, offset + Math.Max(0, maxLength));
            while (end < limit && data[end] != 0)
                end++;
            return Encoding.ASCII.GetString(data, offset, end - offset);
        }
    }
}

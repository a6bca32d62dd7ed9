using Telvotec.Util;

namespace Telvotec.Communications.Util
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// The ASCII string at offset, up to a NUL or maxLength bytes.
        /// </summary>
        public static string GetAsciiString(this byte[] data, int offset, int maxLength)
        {
            return DivMarshal.GetAsciiString(data, offset, maxLength);
        }
    }
}

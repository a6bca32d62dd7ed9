using System;
using System.Globalization;

namespace Telvotec.Communications.SupportFiles
{
    /// <summary>
    /// Decoders of the file and line formats the download and ISP code read: Motorola S-records,
    /// Intel hex and the uuencoding of the NXP ISP protocol.
    /// </summary>
    public static class Encoding
    {
        private static uint intelHexBaseAddress;

        internal static byte[] HexBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            return bytes;
        }

        /// <summary>
        /// Decodes one S-record.
        /// </summary>
        /// <returns>1 for a data record (S1, S2, S3) with its address and data; 0 for another
        /// valid record; -1 for a line that is no S-record or has a bad checksum.</returns>
        public static int DecodeS19(string record, out uint address, out byte[] data)
        {
            address = 0;
            data = null;
            record = (record ?? "").Trim();
            if (record.Length < 4 || record[0] != 'S' || record.Length % 2 != 0)
                return -1;
            byte[] bytes = HexBytes(record.Substring(2));
            if (bytes == null || bytes.Length != bytes[0] + 1)
                return -1;
            byte sum = 0;
            for (int i = 0; i < bytes.Length - 1; i++)
                sum += bytes[i];
            if ((byte)~sum != bytes[bytes.Length - 1])
                return -1;
            int addressLength;
            switch (record[1])
            {
                case '1': addressLength = 2; break;
                case '2': addressLength = 3; break;
                case '3': addressLength = 4; break;
                default: return 0;
            }
            if (bytes.Length < addressLength + 2)
                return -1;
            for (int i = 0; i < addressLength; i++)
                address = (address << 8) | bytes[1 + i];
            data = new byte[bytes.Length - addressLength - 2];
            Buffer.BlockCopy(bytes, 1 + addressLength, data, 0, data.Length);
            return 1;
        }

        /// <summary>
        /// Decodes one Intel hex line. Extended segment and linear address records set the base
        /// address of the data records that follow; the end of file record clears it.
        /// </summary>
        /// <returns>1 for a data record with its full address and data; 0 for another valid
        /// record; -1 for a line that is no Intel hex record or has a bad checksum.</returns>
        public static int DecodeIntelHex(string line, out uint address, out byte[] data)
        {
            address = 0;
            data = null;
            line = (line ?? "").Trim();
            if (line.Length < 11 || line[0] != ':' || line.Length % 2 != 1)
                return -1;
            byte[] bytes = HexBytes(line.Substring(1));
            if (bytes == null || bytes.Length != bytes[0] + 5)
                return -1;
            byte sum = 0;
            foreach (byte b in bytes)
                sum += b;
            if (sum != 0)
                return -1;
            uint offset = (uint)((bytes[1] << 8) | bytes[2]);
            switch (bytes[3])
            {
                case 0:
                    address = intelHexBaseAddress + offset;
                    data = new byte[bytes[0]];
                    Buffer.BlockCopy(bytes, 4, data, 0, data.Length);
                    return 1;
                case 1:
                    intelHexBaseAddress = 0;
                    return 0;
                case 2:
                    intelHexBaseAddress = (uint)((bytes[4] << 8) | bytes[5]) << 4;
                    return 0;
                case 4:
                    intelHexBaseAddress = (uint)((bytes[4] << 8) | bytes[5]) << 16;
                    return 0;
                default:
                    return 0;
            }
        }

        private static char UUChar(int value)
        {
            return value == 0 ? '`' : (char)(value + 0x20);
        }

        /// <summary>
        /// Uuencodes count bytes (at most 45) as one line: a length character, then four
        /// characters for each three bytes; zero is written as '`'.
        /// </summary>
        public static string UUEncode(byte[] data, int offset, int count)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(UUChar(count));
            for (int i = 0; i < count; i += 3)
            {
                int b0 = data[offset + i];
                int b1 = i + 1 < count ? data[offset + i + 1] : 0;
                int b2 = i + 2 < count ? data[offset + i + 2] : 0;
                sb.Append(UUChar(b0 >> 2));
                sb.Append(UUChar(((b0 << 4) | (b1 >> 4)) & 0x3F));
                sb.Append(UUChar(((b1 << 2) | (b2 >> 6)) & 0x3F));
                sb.Append(UUChar(b2 & 0x3F));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decodes one uuencoded line; the first character gives the number of bytes.
        /// </summary>
        public static byte[] UUDecode(string line)
        {
            if (string.IsNullOrEmpty(line))
                return new byte[0];
            int count = (line[0] - 0x20) & 0x3F;
            byte[] data = new byte[count];
            for (int i = 0, c = 1; i < count; i += 3, c += 4)
            {
                int[] v = new int[4];
                for (int k = 0; k < 4; k++)
                    v[k] = c + k < line.Length ? (line[c + k] - 0x20) & 0x3F : 0;
                data[i] = (byte)((v[0] << 2) | (v[1] >> 4));
                if (i + 1 < count)
                    data[i + 1] = (byte)((v[1] << 4) | (v[2] >> 2));
                if (i + 2 < count)
                    data[i + 2] = (byte)((v[2] << 6) | v[3]);
            }
            return data;
        }
    }
}

/*
 * Wraps the ladder-logic target's request/reply exchanges on top of the bootloader packet class.
 * Each public method builds one request through CreateTransmitPacket or TargetSpecific, then
 * decodes the bytes left in the inherited lastRxPacket into typed results and returns a
 * TargetCommunications.enumPacketError. Every request overwrites lastRxPacket, so a reply must be
 * decoded before the next request is sent. GetTargetId(uint, out uint) sets the seed field, and
 * DownloadHexRecord uses that seed to scramble records when dwnlType is 3, so it has to run first.
 * Nested classes decode the LdInfo block and the network status and Wi-Fi reply headers by fixed
 * byte offsets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telvotec.Util;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecPacket;

using static Telvotec.Communications.TargetCommunications;


namespace Telvotec.Communications.TelvotecEZLadder
{
    public class TelvotecEZLadderPacket : Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderPacket
    {
        /// <summary>
        /// This nested enum has the same name as TargetCommunications.enumPacketError. Inside this
        /// class an unqualified enumPacketError resolves to this nested type, which is why the
        /// methods below spell out TargetCommunications.enumPacketError.
        /// </summary>
        public enum enumPacketError : int
        {

            /// <summary>
            /// Flash programming failed
            /// </summary>
            [StringValueAttribute("Flash programming failed")]
            FlashProgramFailed = -20,

            /// <summary>
            /// Target not ready to program flash
            /// </summary>
            [StringValueAttribute("Target not ready to program flash")]
            FlashNotReady = 21,

            /// <summary>
            /// User program is not present
            /// </summary>
            [StringValueAttribute("User program is not present")]
            NoUserProgram = 22,
        }

        /// <summary>
        /// Subcommand codes sent as the first byte of TargetSpecific requests: GetDateTime 0,
        /// SetDateTime 1, OptiCAN 2, Network 3, with Bootloader jumping to 26. The network decoders
        /// compare byte 0 of a reply against these values.
        /// </summary>
        public enum enumPacketTypeTargetSpecific : int
        {
            GetDateTime,
            SetDateTime,
            OptiCAN,
            Network,
            Bootloader = 26,
        }

        /// <summary>
        /// Function codes sent as the third byte of a Network/WIFIFunction request. None is 0 and
        /// the rest count up to SetSecurityChannel at 21, so every value survives the byte cast in
        /// Network_WifiFunction.
        /// </summary>
        public enum enumPacketTypeTargetSpecificNetworkWifi : int
        {
            None = 0,
            GetAvailableAccessPoints,
            GetSSID,
            SetSSID,
            SetPasscode,
            GetPasscode,
            GetSecurityType,
            SetSecurityType,
            GetConnectionStatus1,
            GetConnectionStatus2,
            GetPartNumber,
            GetFirwareVersion,
            GetMacAddress,
            GetBridgeMode,
            SetBridgeMode,
            GetConnectionStatus,
            GetAvailableAccessPointsAP,
            GetAvailableAccessPointsADHOC,
            StartSoftReset,
            RestoryFactoryDefaults,
            GetSecurityChannel,
            SetSecurityChannel,
        }

        /// <summary>
        /// Second byte of a Network request and of its reply: Status is 1 and WIFIFunction follows
        /// as 2.
        /// </summary>
        public enum enumPacketTypeTargetSpecificNetwork : int
        {
            Status = 1,
            WIFIFunction,
        }

        /// <summary>
        /// Holds the default 0 until GetTargetId(uint, out uint) assigns it. DownloadHexRecord
        /// reads it as both the round constant and part of the key.
        /// </summary>
        private uint seed;

        public TelvotecEZLadderPacket(string portName) : base(portName)
        {
        }
        /// <summary>
        /// Scrambles data in place with a keyed mix of 32-bit words. The first numBytes/4 words are
        /// loaded in BitConverter byte order, mixed over several full passes and written back to
        /// the same offsets. Each pass adds delta to sum, and each word is updated from its two
        /// neighbours and one of the four key words. Bytes beyond the last whole word are left
        /// untouched.
        /// </summary>
        protected internal void btea_encode(uint delta, byte[] data, int numBytes, uint[] key)
        {
            // The byte count becomes a word count, so at least 4 bytes are needed. With zero words
            // the round count below divides by zero.
            numBytes = numBytes / 4;
            uint y, z, sum;
            uint i, rounds, e;
            uint[] v = new uint[numBytes];
            for (i = 0; i < numBytes; i++)
            {
                v[i] = BitConverter.ToUInt32(data, (int)i * 4);
            }

            // Fewer words get more passes: 4 words run 6 + 13 = 19 passes, 2 words run 32, and a
            // single word runs 58.
            rounds = 6 + 52 / (uint)numBytes;
            sum = 0;
            // z starts as the last word, so the first word's update already depends on the end of
            // the block and the mix chains around the whole array.
            z = v[numBytes - 1];
            do
            {
                sum += delta;
                // e takes bits 2-3 of sum; XORed with the low two bits of the word index, it picks
                // the key word.
                e = (sum >> 2) & 3;
                for (i = 0; i < numBytes - 1; i++)
                {
                    y = v[i + 1];
                    z = v[i] += ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[(i & 3) ^ e] ^ z));
                }
                // The last word wraps round and uses v[0] as its neighbour. After the loop, i
                // equals numBytes - 1, which selects its key word.
                y = v[0];
                z = v[numBytes - 1] += ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (key[(i & 3) ^ e] ^ z));
            }
            while (--rounds != 0);

            for (i = 0; i < numBytes; i++)
            {
                // Each mixed word goes back over its original four bytes, so the caller's array
                // holds the result.
                BitConverter.GetBytes(v[i]).CopyTo(data, i * 4);
            }
        }
        /************************************************************************
         * 
         * 
         * Given a value passed in, the target will return a modified value.
         * This functions serves to identify the target processor and the target application
         *  
         * ******* INPUT *******
         * val - The value tp pass to the target
         * 
         * ****** OUTPUT *******
         * val2 - the modified value from the target.  This value will be unique for
         *          each target type
         * 
         * RETURN VALUE  -  TargetCommunications.enumPacketError - NoError if successful
         * 
         * ******** NOTE **********
         * If the target does not respond to this request, it is an indication 
         * that the target is not the Telvotec EZ Ladder Logic target
         *  
         * ****** REQUIRES ********
         * Packet must be a valid port
         * 
         ************************************************************************/
        public TargetCommunications.enumPacketError GetTargetId(uint val, out uint val2)
        {
            val2 = 0;
            Random rnd = new Random();
            // The seed is reset on every call. It masks the outgoing value here and is reused
            // later by DownloadHexRecord.
            seed = 0x12345678;
            TargetCommunications.enumPacketError ret;
            byte[] data = null;
            // Sends val XORed with seed, and the reply must echo the unmasked val in its first 4
            // bytes. Example: val = 5 goes out as 5 ^ seed, and the reply must begin with 5 in
            // BitConverter byte order.
            if ((ret = GetTargetId(seed ^ val, ref data)) == TargetCommunications.enumPacketError.NoError)
            {
                if (data.Length >= 4)
                {
                    // A reply that fails to echo val still returns NoError, but val2 stays 0. So a
                    // 0 in val2 together with NoError marks a non-matching reply.
                    if(BitConverter.ToUInt32(data, 0) != val)
                    {
                        val2 = 0;
                        return ret;
                    }
                }
                // The identifying value is the second 32-bit word. A correctly echoing reply of 4
                // to 7 bytes leaves val2 at 0.
                if (data.Length >= 8)
                {
                    val2 = BitConverter.ToUInt32(data, 4);
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError GetTargetId(uint val, ref byte[] data)
        {
            TargetCommunications.enumPacketError ret;
            // Sends val as is, without the seed mask, and hands back the raw reply bytes. data
            // becomes null on failure or when no reply packet is present.
            ret = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, enumPacketTransmitOptions.Default, out lastRxPacket,  val);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                data = lastRxPacket.PacketData;
            }
            else
            {
                data = null;
            }
            return ret;

        }
        public TargetCommunications.enumPacketError GetTargetId(uint val, byte[] data, ref uint retVal)
        {
            TargetCommunications.enumPacketError ret;
            // Sends val followed by an extra data block in a single GetTargetID request.
            ret = CreateTransmitPacket(TelvotecCommonPacket.enumTelvotecCommonPacketType.GetTargetID, enumPacketTransmitOptions.Default, out lastRxPacket, val, data);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // retVal is filled only when the reply carries exactly 4 bytes. Other lengths on
                // success leave it unchanged, while a failed request zeroes it.
                if (lastRxPacket.PacketDataLength == 4)
                {
                    retVal = BitConverter.ToUInt32(lastRxPacket.PacketData, 0);
                }
            }
            else
            {
                retVal = 0;
            }
            return ret;

        }

        ///////////////////////////
        // 
        // Telvotec Ladder Logic Specific Commands
        //
        //////////////////////////
        public TargetCommunications.enumPacketError GetLdInfo(out LdInfo ldInfo)
        {
            ldInfo = null;
            TargetCommunications.enumPacketError ret;
            ret = CreateTransmitPacket(enumPacketType.GetLdInfo, enumPacketTransmitOptions.Default, out lastRxPacket);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // Three reply layouts are accepted. A 40-byte block is decoded by LdInfo's
                // constructor. The 32- and 28-byte blocks carry no name, which is then fetched in
                // pieces through GetLdInfo_FileName. Any other length gives RxPacketErr.
                if (lastRxPacket.PacketDataLength == LdInfo.Size)
                {
                    ldInfo = new LdInfo(lastRxPacket.PacketData);
                }
                else if (lastRxPacket.PacketDataLength == (4 * 8))
                {
                    ldInfo = new LdInfo();
                    ldInfo.name = null;
                    byte[] data = lastRxPacket.PacketData;
                    // In the 32-byte layout, bytes 8-11 hold the version with byte 11 as Major and
                    // byte 8 as Revision. The build number and the bool, int and real start
                    // offsets follow as 32-bit words at 12, 16, 20 and 24.
                    ldInfo.version = new Version( data[11], data[10],  data[9],
                                data[8]);
                    ldInfo.buildNumber = BitConverter.ToUInt32(data, 3 * 4);
                    ldInfo.boolStart = BitConverter.ToUInt32(data, 4 * 4);
                    ldInfo.intStart = BitConverter.ToUInt32(data, 5 * 4);
                    ldInfo.realStart = BitConverter.ToUInt32(data, 6 * 4);
                    string str = null;
                    // Each reply reports the full name length into i, and miss is sent as the
                    // offset of the next piece to request.
                    ushort i = 0,miss =0;
                    do
                    {
                        if ((ret = GetLdInfo_FileName(ref str, ref i, ref miss)) != TargetCommunications.enumPacketError.NoError)
                            return TargetCommunications.enumPacketError.RxPacketErr;
                        // The next offset is the length gathered so far, replacing the offset
                        // field the reply wrote into miss.
                        miss = (ushort)str.Length;
                    } while (miss < i);
                    ldInfo.name = str;
                }
                else if (lastRxPacket.PacketDataLength == (4 * 7))
                {
                    ldInfo = new LdInfo();
                    ldInfo.name = null;
                    byte[] data = lastRxPacket.PacketData;
                    // The 28-byte layout sits 4 bytes earlier: version in bytes 4-7 with byte 7 as
                    // Major, then the four words at 8, 12, 16 and 20.
                    ldInfo.version = new Version(data[7], data[6], data[5], data[4]);
                    ldInfo.buildNumber = BitConverter.ToUInt32(data, 4 * 2);
                    ldInfo.boolStart = BitConverter.ToUInt32(data, 4 * 3);
                    ldInfo.intStart = BitConverter.ToUInt32(data, 4 * 4);
                    ldInfo.realStart = BitConverter.ToUInt32(data, 4 * 5);
                    ushort i = 0, miss = 0;
                    string str = null;
                    do
                    {
                        if ((ret = GetLdInfo_FileName(ref str, ref i, ref miss)) != TargetCommunications.enumPacketError.NoError)
                            return TargetCommunications.enumPacketError.RxPacketErr;
                        miss = (ushort)str.Length;
                    } while (miss < i);
                    ldInfo.name = str;

                }
                else
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            // If the request itself fails, ldInfo stays null and the transmit error is returned
            // unchanged.
            return ret;
        }
        public TargetCommunications.enumPacketError GetLdInfo(IntPtr ldInfo, ref int length, out byte[] data)
        {
            data = null;
            TargetCommunications.enumPacketError ret;
            ret = CreateTransmitPacket(enumPacketType.GetLdInfo, enumPacketTransmitOptions.Default, out lastRxPacket);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // A reply matching the caller's expected length is copied straight into the
                // unmanaged memory at ldInfo, which must hold length bytes. data stays null in
                // that case.
                if (lastRxPacket.PacketDataLength == length)
                {
                    System.Runtime.InteropServices.Marshal.Copy(lastRxPacket.PacketData, 0, ldInfo, length);
                }
                else if (lastRxPacket.PacketDataLength > 0)
                {
                    // Any other nonzero length leaves the unmanaged memory untouched. length is
                    // set to the real size and the bytes come back in data instead.
                    length = lastRxPacket.PacketDataLength;
                    data = lastRxPacket.PacketData;
                }
                else
                {
                    // An empty reply counts as OperationAbort.
                    ret = TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError GetLdInfo_FileName( ref string FileName, ref UInt16 len, ref UInt16 off)
        {
            TargetCommunications.enumPacketError ret;
            // Uses the same packet type as GetLdInfo but adds a 16-bit offset argument. The reply
            // carries the piece of the name that starts at that offset.
            ret = CreateTransmitPacket(enumPacketType.GetLdInfo, enumPacketTransmitOptions.Default, out lastRxPacket, off);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // Reply header: bytes 0-1 hold the total name length and bytes 2-3 an offset, then
                // ASCII text runs to the end of the packet. The reply needs at least this 4-byte
                // header, since the text count is PacketDataLength - 4.
                len = BitConverter.ToUInt16(lastRxPacket.PacketData, 0);
                off = BitConverter.ToUInt16(lastRxPacket.PacketData, 2);
                if(FileName == null)
                {
                    // A null FileName starts as empty, so successive calls can append their
                    // pieces.
                    FileName = "";
                }
                FileName = FileName + Encoding.ASCII.GetString(lastRxPacket.PacketData, 4, lastRxPacket.PacketDataLength - 4);
            }
            return ret;
        }
        /// <summary>
        /// Command codes cast straight to packet types. Reads are 17-19 and writes 20-22, each as a
        /// bool, int, real triple; ReadMemory also reuses ReadInt.
        /// </summary>
        public enum enumPacketType : int
        {
            GetLdInfo = 10,
            ReadBool = 17,
            ReadInt = 18,
            ReadReal = 19,
            WriteBool = 20,
            WriteInt = 21,
            WriteReal = 22,


        }
        public TargetCommunications.enumPacketError GetIntegerValue(UInt32 id, ref Int32 value)
        {
            TargetCommunications.enumPacketError ret;
            // id is cast without range checking, so any command number can be sent. Only the first
            // 4 reply bytes are read, and any extra bytes are ignored.
            ret = CreateTransmitPacket((enumPacketType)id, enumPacketTransmitOptions.Default, out lastRxPacket);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                if (lastRxPacket.PacketDataLength >= 4)
                {
                    value = BitConverter.ToInt32(lastRxPacket.PacketData, 0);
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    // A reply shorter than 4 bytes gives OperationAbort and leaves value
                    // unchanged.
                    ret = TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError GetIntegerValues(UInt32 id, Int32[] values, out int cnt)
        {
            cnt = 0;
            TargetCommunications.enumPacketError ret;
            ret = CreateTransmitPacket((enumPacketType)id, enumPacketTransmitOptions.Default, out lastRxPacket);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                if (lastRxPacket.PacketDataLength >= 4)
                {
                    cnt = 0;
                    // Copies whole words until values is full or the reply runs out. Example: a
                    // 12-byte reply into a 2-element array fills both elements, sets cnt to 2 and
                    // drops the third word.
                    while(cnt < values.Length && lastRxPacket.PacketDataLength > cnt * 4)
                    {
                        values[cnt] = BitConverter.ToInt32(lastRxPacket.PacketData, cnt*4);
                        cnt++;
                    }
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    ret = TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError SendCommand(uint id)
        {
            TargetCommunications.enumPacketError ret;
            ret = CreateTransmitPacket((enumPacketType)id, enumPacketTransmitOptions.Default, out lastRxPacket);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // Success means the target replied with an empty payload; any payload at all gives
                // OperationAbort.
                if (lastRxPacket.PacketDataLength == 0)
                {
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    ret = TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError ReadVariable(UInt32 type, UInt32 offset, IntPtr value)
        {
            TargetCommunications.enumPacketError ret;
            // type is sent as the packet type and offset as its argument. Only ReadBool, ReadInt
            // and ReadReal replies are decoded, so any other type or unexpected reply length ends
            // as RxPacketErr after the request has already been sent.
            ret = CreateTransmitPacket((enumPacketType)type, enumPacketTransmitOptions.Default, out lastRxPacket, offset);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                switch ((enumPacketType)type)
                {
                    case enumPacketType.ReadBool:
                        // A bool may arrive as 1 or 2 bytes and is copied raw, so the memory at
                        // value needs room for 2 bytes.
                        if (lastRxPacket.PacketDataLength == 1)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(lastRxPacket.PacketData, 0, value, 1);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        else if(lastRxPacket.PacketDataLength == 2)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(lastRxPacket.PacketData, 0, value, 2);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        break;
                    case enumPacketType.ReadInt:
                    case enumPacketType.ReadReal:
                        // Int and real values both arrive as 4 raw bytes and are copied without
                        // conversion.
                        if (lastRxPacket.PacketDataLength == 4)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(lastRxPacket.PacketData, 0, value, 4);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        break;
                }
                ret = TargetCommunications.enumPacketError.RxPacketErr;
            }
            return ret;
        }
        public TargetCommunications.enumPacketError ReadVariable(UInt32 type, UInt32 offset, ref object value)
        {
            TargetCommunications.enumPacketError ret;
            ret = CreateTransmitPacket((enumPacketType)type, enumPacketTransmitOptions.Default, out lastRxPacket, offset);
            if (ret == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                switch ((enumPacketType)type)
                {
                    case enumPacketType.ReadBool:
                        if (lastRxPacket.PacketDataLength == 1)
                        {
                            // BitConverter.ToBoolean treats any nonzero byte as true.
                            value = BitConverter.ToBoolean(lastRxPacket.PacketData, 0);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        else if (lastRxPacket.PacketDataLength == 2)
                        {
                            // A 2-byte bool is read as a 16-bit word and is true when nonzero.
                            value = BitConverter.ToUInt16(lastRxPacket.PacketData, 0) != 0;
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        break;
                    case enumPacketType.ReadInt:
                        if (lastRxPacket.PacketDataLength == 4)
                        {
                            value = BitConverter.ToInt32(lastRxPacket.PacketData, 0);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        break;
                    case enumPacketType.ReadReal:
                        if (lastRxPacket.PacketDataLength == 4)
                        {
                            // The 4 bytes are reinterpreted as a single-precision float, not
                            // converted from an integer.
                            value = BitConverter.ToSingle(lastRxPacket.PacketData, 0);
                            return TargetCommunications.enumPacketError.NoError;
                        }
                        break;
                }
                ret = TargetCommunications.enumPacketError.RxPacketErr;
            }
            return ret;
        }
        public TargetCommunications.enumPacketError WriteVariable(UInt32 type, UInt32 offset, IntPtr value, int len)
        {
            TargetCommunications.enumPacketError ret;
            // Copies len bytes from unmanaged memory into a managed array, which is sent after the
            // offset. Only the transmit result is returned; the reply content is not checked.
            byte[] arr = new byte[len];
            System.Runtime.InteropServices.Marshal.Copy(value, arr, 0, len);
            ret = CreateTransmitPacket((enumPacketType)type, enumPacketTransmitOptions.Default, out lastRxPacket, offset, arr);

            return ret;
        }
        public TargetCommunications.enumPacketError ReadMemory(UInt32 address, out byte[] data, int len)
        {
            var ret = TargetCommunications.enumPacketError.NoError;
            var bytesRead = 0;
            data = new byte[len];
            // Splits the read into requests of at most 90 bytes. Example: len 200 sends three
            // requests, at address, address + 90 and address + 180, for 90, 90 and 20 bytes. A len
            // of 0 sends nothing and returns an empty array with NoError.
            while (bytesRead < len)
            {
                int bytesRemaining = len - bytesRead;
                int bytesToReadThisPacket = (bytesRemaining < 90) ? bytesRemaining : 90;
                // Reuses the ReadInt packet type with three arguments: the 32-bit address, a
                // 16-bit byte count and a zero byte. The address sum is formed in ulong and then
                // cast, so anything past 0xFFFFFFFF keeps only its low 32 bits.
                if ((ret = CreateTransmitPacket(enumPacketType.ReadInt, enumPacketTransmitOptions.Default, out lastRxPacket, (UInt32)((ulong)address + (ulong)bytesRead), (UInt16)bytesToReadThisPacket, (byte)0)) == TargetCommunications.enumPacketError.NoError)
                {
                    // Each reply is expected to hold at least the requested count, and only that
                    // many bytes are copied.
                    Buffer.BlockCopy(lastRxPacket.PacketData, 0, data, bytesRead, bytesToReadThisPacket);
                    bytesRead += bytesToReadThisPacket;
                }
                else
                {
                    // A failed request discards the bytes gathered so far and returns that
                    // request's error.
                    data = null;
                    break;
                }
            }
            return ret;
        }

        public TargetCommunications.enumPacketError DownloadHexRecord(string record, Int32 dwnlType)
        {
            if (dwnlType == 1)
            {
                // Type 1 sends the record text as is through the bootloader download packet type,
                // with 2000 as the timeout argument.
                return CreateTransmitPacketWithTimeout(Telvotec.Communications.TelvotecBootloader.TelvotecBootloaderPacket.enumTelvotecBootloaderPacketType.DownloadHexRecord, enumPacketTransmitOptions.Default, out lastRxPacket, 2000, record);
            }
            if (dwnlType == 3)
            {
                byte[] b;
                // Pads to the next multiple of 8, always adding at least one zero byte. Example:
                // 13 characters give 13 + 3 = 16 bytes, while 16 characters give 16 + 8 = 24.
                // ASCII encoding yields one byte per character, so the text fits.
                var len = record.Length + (8 - record.Length % 8);
                b = new byte[len];
                Encoding.ASCII.GetBytes(record).CopyTo(b, 0);
                // The key words are seed, two zero words and the bitwise complement of seed. seed
                // also serves as the round constant, so the result depends on the value
                // GetTargetId last set.
                UInt32[] k = new UInt32[] { seed, 0x00000000, 0x00000000, seed ^ 0xFFFFFFFF };
                btea_encode(seed, b, len, k);
                // Clears the key array once the block has been scrambled.
                k[0] = k[1] = k[2] = k[3] = 0;
                // Hands the scrambled bytes to the byte-array overload of DownloadHexRecord.
                return DownloadHexRecord(b);
            }
            // Any dwnlType other than 1 or 3 gives OperationAbort and sends nothing.
            return TargetCommunications.enumPacketError.OperationAbort;
        }
        public TargetCommunications.enumPacketError GetDateTime(out int[] date, out int[] time)
        {
            TargetCommunications.enumPacketError error;
            // Byte 0 of the reply is not read; the fields start at byte 1.
            error = TargetSpecific((byte)enumPacketTypeTargetSpecific.GetDateTime);
            date = time = null;
            if (error == TargetCommunications.enumPacketError.NoError && lastRxPacket != null)
            {
                // An 8-byte reply gives four one-byte date fields from bytes 1-4 and three time
                // fields from bytes 5-7.
                if (lastRxPacket.PacketDataLength == 8)
                {
                    date = new int[4] { lastRxPacket.PacketData[1], lastRxPacket.PacketData[2], lastRxPacket.PacketData[3], lastRxPacket.PacketData[4] };
                    time = new int[3] { lastRxPacket.PacketData[5], lastRxPacket.PacketData[6], lastRxPacket.PacketData[7] };
                    return TargetCommunications.enumPacketError.NoError;
                }
                else if (lastRxPacket.PacketDataLength == 9)
                {
                    // A 9-byte reply widens the third date field to a 16-bit value at bytes 3-4.
                    // This matches the shape SetDateTime sends: month, day, 16-bit year, day of
                    // week, then hour, minute and second.
                    date = new int[4] { lastRxPacket.PacketData[1], lastRxPacket.PacketData[2], BitConverter.ToInt16(lastRxPacket.PacketData, 3), lastRxPacket.PacketData[5] };
                    time = new int[3] { lastRxPacket.PacketData[6], lastRxPacket.PacketData[7], lastRxPacket.PacketData[8] };
                    return TargetCommunications.enumPacketError.NoError;
                }
                else
                {
                    // Other lengths give OperationAbort, with date and time left null.
                    error = TargetCommunications.enumPacketError.OperationAbort;
                }
            }
            return error;
        }
        public TargetCommunications.enumPacketError SetDateTime( DateTime dateTime )
        {
            // DayOfWeek goes out as the .NET enum value, 0 for Sunday through 6 for Saturday. Year
            // is the only 16-bit field.
            return TargetSpecific(
                                 (byte)enumPacketTypeTargetSpecific.SetDateTime,
                                 (byte)dateTime.Month,
                                 (byte)dateTime.Day,
                                 (ushort)dateTime.Year,
                                 (byte)dateTime.DayOfWeek,
                                 (byte)dateTime.Hour,
                                 (byte)dateTime.Minute,
                                 (byte)dateTime.Second);
        }

        public TargetCommunications.enumPacketError Network_GetStatus(out PacketNetworkSpecificDataStatus data)
        {
            data = null;
            var ret = TargetSpecific(
                                 (byte)enumPacketTypeTargetSpecific.Network,
                                 (byte)enumPacketTypeTargetSpecificNetwork.Status);
            if(ret == TargetCommunications.enumPacketError.NoError)
            {
                // The reply must be exactly PacketNetworkSpecificDataStatus.Size, which is 7
                // bytes.
                if(lastRxPacket.PacketDataLength != PacketNetworkSpecificDataStatus.Size)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
                data = new PacketNetworkSpecificDataStatus(lastRxPacket.PacketData);
                // Bytes 0 and 1 must echo Network and Status. data is already assigned at this
                // point, so on a mismatch the caller gets a non-null object together with
                // RxPacketErr.
                if (data.PacketTypeTargetSpecific != enumPacketTypeTargetSpecific.Network ||
                                data.PacketTypeTargetSpecificNetwork != enumPacketTypeTargetSpecificNetwork.Status)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError Network_WifiFunction(out PacketNetworkSpecificWiFi data,
                        enumPacketTypeTargetSpecificNetworkWifi function)
        {
            // Uses index 0.
            return Network_WifiFunction(out data, function, 0);
        }
        public TargetCommunications.enumPacketError Network_WifiFunction(out PacketNetworkSpecificWiFi data,
                enumPacketTypeTargetSpecificNetworkWifi function, Int16 index)
        {
            data = null;
            // Request arguments: Network, WIFIFunction, the function code and a zero byte, then
            // the 16-bit index. The reply length is not checked here, only its first two bytes.
            var ret = TargetSpecific(
                (byte)enumPacketTypeTargetSpecific.Network,
                (byte)enumPacketTypeTargetSpecificNetwork.WIFIFunction,
                (byte)function,
                (byte)0,
                index);
            if (ret == TargetCommunications.enumPacketError.NoError)
            {
                // Wraps the reply array itself, and the accessors read it on demand. A short reply
                // only fails when a field beyond its end is read.
                data = new PacketNetworkSpecificWiFi(lastRxPacket.PacketData);
                if (data.PacketTypeTargetSpecific != enumPacketTypeTargetSpecific.Network ||
                                data.PacketTypeTargetSpecificNetwork != enumPacketTypeTargetSpecificNetwork.WIFIFunction)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError Network_WifiFunction(out PacketNetworkSpecificWiFi data,
                enumPacketTypeTargetSpecificNetworkWifi function, Int16 index, string str)
        {
            data = null;
            // Same as the index-only form, but adds a zero 16-bit word and then the string
            // argument.
            var ret = TargetSpecific(
                (byte)enumPacketTypeTargetSpecific.Network,
                (byte)enumPacketTypeTargetSpecificNetwork.WIFIFunction,
                (byte)function,
                (byte)0,
                index,
                (Int16)0,
                str);
            if (ret == TargetCommunications.enumPacketError.NoError)
            {
                data = new PacketNetworkSpecificWiFi(lastRxPacket.PacketData);
                if (data.PacketTypeTargetSpecific != enumPacketTypeTargetSpecific.Network ||
                                data.PacketTypeTargetSpecificNetwork != enumPacketTypeTargetSpecificNetwork.WIFIFunction)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return ret;
        }
        public TargetCommunications.enumPacketError Network_WifiFunction(out PacketNetworkSpecificWiFi data,
                enumPacketTypeTargetSpecificNetworkWifi function, Int16 index, Int16 value)
        {
            data = null;
            // Same as the index-only form, but adds a zero 16-bit word and then the 16-bit value.
            var ret = TargetSpecific(
                (byte)enumPacketTypeTargetSpecific.Network,
                (byte)enumPacketTypeTargetSpecificNetwork.WIFIFunction,
                (byte)function,
                (byte)0,
                index,
                (Int16)0,
                value);
            if (ret == TargetCommunications.enumPacketError.NoError)
            {
                data = new PacketNetworkSpecificWiFi(lastRxPacket.PacketData);
                if (data.PacketTypeTargetSpecific != enumPacketTypeTargetSpecific.Network ||
                                data.PacketTypeTargetSpecificNetwork != enumPacketTypeTargetSpecificNetwork.WIFIFunction)
                {
                    return TargetCommunications.enumPacketError.RxPacketErr;
                }
            }
            return ret;
        }

        /// <summary>
        /// Decoded LdInfo block. The 40-byte layout has the name in bytes 0-19 and the version in
        /// 20-23, then the build number and the bool, int and real start offsets as 32-bit words at
        /// 24, 28, 32 and 36.
        /// </summary>
        public class LdInfo
        {
            public const int Size = 40;
            public string name;
            public Version version;
            public uint buildNumber;
            public uint boolStart;
            public uint intStart;
            public uint realStart;
            public LdInfo()
            {
            }
            public LdInfo(byte[] data)
            {
                // Any length other than 40 leaves every field at its default of null or 0.
                if (data.Length == Size)
                {
                    int len = 0;
                    // The name stops at the first zero byte or after 20 bytes, whichever comes
                    // first, so a name filling all 20 bytes needs no terminator.
                    for (; len < 20; len++)
                    {
                        if (data[len] == 0)
                        {
                            break;
                        }
                    }
                    name = Encoding.ASCII.GetString(data, 0, len);
                    // The version is stored reversed: byte 23 is Major and byte 20 is Revision.
                    version = new Version(data[23], data[22], data[21], data[20]);
                    buildNumber = BitConverter.ToUInt32(data, 24);
                    boolStart = BitConverter.ToUInt32(data, 28);
                    intStart = BitConverter.ToUInt32(data, 32);
                    realStart = BitConverter.ToUInt32(data, 36);
                }
            }
        }
        /// <summary>
        /// Base for network replies. It keeps a reference to the reply array rather than a copy and
        /// reads the two header bytes on each access.
        /// </summary>
        public class PacketNetworkSpecificData
        {
            protected byte[] data;
            public PacketNetworkSpecificData(byte[] data)
            {
                this.data = data;
            }
            public enumPacketTypeTargetSpecific PacketTypeTargetSpecific
            {
                get
                {
                    return (enumPacketTypeTargetSpecific)data[0];
                }
            }
            public enumPacketTypeTargetSpecificNetwork PacketTypeTargetSpecificNetwork
            {
                get
                {
                    return (enumPacketTypeTargetSpecificNetwork)data[1];
                }
            }
        }
        public class PacketNetworkSpecificDataStatus : PacketNetworkSpecificData
        {
            public const int Size = 7;
            public PacketNetworkSpecificDataStatus(byte[] data)
                :
                base(data)
            {
            }
            /// <summary>
            /// Copies a slice so that IPAddress gets its own 4-byte array.
            /// </summary>
            private byte[] GetBytes(int idx, int len)
            {
                var tmp = new byte[len];
                Buffer.BlockCopy(data, idx, tmp, 0, len);
                return tmp;
            }
            public byte Flags
            {
                get
                {
                    return data[2];
                }

            }
            public bool IsLinkActive
            {
                get
                {
                    // Bit 0 of Flags.
                    return ((Flags & 0x01) == 0) ? false : true;
                }
            }
            public byte Speed
            {
                get
                {
                    // Bits 2-3 of Flags, giving 0-3. Example: Flags 0x0D (binary 1101) means the
                    // link is active and Speed is 3.
                    return (byte)((Flags >> 2) & 0x03);
                }
            }
            public System.Net.IPAddress IPV4_Address
            {
                get
                {
                    // Bytes 3-6, with byte 3 as the first octet, since a 4-byte array builds an
                    // IPv4 address in network order.
                    return new System.Net.IPAddress(GetBytes(3,4));
                }
            }
        }
        public class PacketNetworkSpecificWiFi : PacketNetworkSpecificData
        {
            /// <summary>
            /// Length of the fixed header; the variable payload begins at byte 8.
            /// </summary>
            public const int Size = 8;
            public PacketNetworkSpecificWiFi(byte[] data)
                :
                base(data)
            {
            }
            public byte Type
            {
                get
                {
                    return data[2];
                }
            }
            public byte ReceivedStringLength
            {
                get
                {
                    return data[3];
                }
            }
            public Int16 Response
            {
                get
                {
                    return BitConverter.ToInt16(data, 4);
                }
            }
            public Int16 ErrorCode
            {
                get
                {
                    return BitConverter.ToInt16(data, 6);
                }
            }
            public string ReceivedString
            {
                get
                {
                    // Reads ReceivedStringLength bytes of UTF-8 starting at byte 8.
                    return Encoding.UTF8.GetString(data, 8, ReceivedStringLength);
                }
            }
            public Int16 ReceivedValue
            {
                get
                {
                    // Reads payload bytes 8-9 as a 16-bit number. ReceivedString and ReceivedValue
                    // overlay the same bytes, so only one reading applies to a given reply.
                    return BitConverter.ToInt16(data, 8);
                }
            }

        }
    };
}

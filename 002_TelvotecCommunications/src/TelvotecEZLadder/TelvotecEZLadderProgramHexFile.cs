/*
 * Reads a ladder program package whose header is tagged BIN or BN2, and checks a CRC32 over its
 * payload. It then decrypts that payload with Blowfish, keyed from the file name, into
 * newline-separated S-record text. Load must succeed first, because it fills fileData and the
 * header fields that GetSRecords and FindVersionInfo read. FindVersionInfo decodes the first
 * records and takes a version and build number from them, either by searching for the program name
 * or at an offset given in the header.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telvotec.Controls;
using Communication.IO.Tools;
using Blowfish_NET;

namespace Telvotec.Communications.TelvotecEZLadder
{
    /// <summary>
    /// Load Hex file
    /// </summary>
    internal sealed class TelvotecEZLadderProgramHexFile
    {
        /// <summary>
        /// Set on every Load(path) call, even when the file does not exist, and cleared again when
        /// the CRC check fails.
        /// </summary>
        private string filePath;
        private string targetName;
        /// <summary>
        /// Supplies the Blowfish key material; GetSRecords cuts it in place to 20 characters, and
        /// that shorter value persists.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Encrypted payload between the header and the trailing 8 bytes; it is null until Load
        /// succeeds and again after a CRC mismatch.
        /// </summary>
        private byte[] fileData;
        private UInt32 targetId;


        internal string FilePath
        {
            get { return filePath; }
        }


        internal string TargetName
        {
            get { return targetName; }
        }


        internal UInt32 TargetId
        {
            get { return targetId; }
        }


        /// <summary>
        /// Only a BN2 header of format 2 can set this; FindVersionInfo callers pass it in to choose
        /// the byte order.
        /// </summary>
        internal bool LittleEndian
        {
            get;
            private set;
        }


        internal Version MinTgtVersion
        {
            get;
            private set;
        }


        internal UInt32 LdInfoStructSize
        {
            get;
            private set;
        }


        internal UInt32 LdInfoVersionNumber
        {
            get;
            private set;
        }


        /// <summary>
        /// Zero makes FindVersionInfo search for the program name instead of reading at a fixed
        /// position.
        /// </summary>
        internal UInt32 LdInfoOffset
        {
            get;
            private set;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TelvotecEZLadderProgramHexFile()
        {
        }

        /// <summary>
        /// Loads a hex file from specified file name
        /// </summary>
        /// <param name="path">Path including filename</param>
        /// <returns>true if file has been loaded</returns>
        public bool Load(string path)
        {
            filePath = path;

            if (!File.Exists(path))
                return false;

            using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                try
                {
                    // The package is the whole file, so decoding starts at position 0 and spans
                    // the full length; exceptions from short or malformed files are shown to the
                    // user and become false.
                    return Load(reader, 0, (uint)reader.BaseStream.Length, Path.GetFileName(path));
                }
                catch (Exception ex)
                {
                    ErrorMessageBox.ShowDialog("ERROR Loading File", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads hexfile loaded in file opened with binary reader
        /// </summary>
        /// <param name="binaryReader">Binary reader containing file</param>
        /// <param name="fileOffset">Desired offset</param>
        /// <param name="fileSize">Size of hex file</param>
        /// <param name="fileName">File name off Hex File</param>
        /// <returns></returns>
        public bool Load(BinaryReader binaryReader, uint fileOffset, uint fileSize, string fileName)
        {
            UInt32 len, extoffset;
            // Default payload start for the BIN layout, which is 3 magic bytes, a 4-byte target id
            // and a 4-byte name length; the name length is added later.
            UInt32 offset = 11;
            uint crc, thiscrc;
            byte[] data;
            uint param;

            this.fileName = fileName;
            LittleEndian = false;
            LdInfoOffset = 0; // Default is not in file

            // Offset file to location of first byte in file
            binaryReader.BaseStream.Seek(fileOffset, SeekOrigin.Begin);
            extoffset = 0;
            data = binaryReader.ReadBytes(3);

            // The magic bytes choose the layout, with param 0 for BIN and 1 for BN2; anything else
            // returns false before targetName or MinTgtVersion are set.
            if (data[0] == 'B' && data[1] == 'I' && data[2] == 'N')
                param = 0;
            else if (data[0] == 'B' && data[1] == 'N' && data[2] == '2')
                param = 1;
            else
                return false;

            if (param == 1)
            {
                param = binaryReader.ReadUInt32();
                // Position is read before the length field, when it is 7 bytes past fileOffset (3
                // magic plus 4 format), so a header length of 40 gives a payload start of 7 + 4 +
                // 40 = 51.
                offset = (uint)binaryReader.BaseStream.Position - fileOffset + 4 + binaryReader.ReadUInt32();

                // Format 1 carries nothing more, format 2 adds a byte-order flag and three
                // load-info words, and any other format is rejected.
                if (param != 1)
                {
                    if (param == 2)
                    {
                        LittleEndian = binaryReader.ReadByte() == 1;
                        LdInfoStructSize = binaryReader.ReadUInt32();
                        LdInfoVersionNumber = binaryReader.ReadUInt32();
                        LdInfoOffset = binaryReader.ReadUInt32();
                    } else
                        return false;
                }

                // Always big-endian
                data = binaryReader.ReadBytes(4);
                MinTgtVersion = new Version(data[0], data[1], data[2], data[3]);
            }

            // BinaryReader reads this and the name length little-endian, whatever LittleEndian
            // says.
            targetId = binaryReader.ReadUInt32();
            len = binaryReader.ReadUInt32();
            extoffset = 11;

            if (len > 0)
            {
                // Only BIN places the payload right after the name, because BN2 already took its
                // start from the header length.
                if (param == 0)
                    offset += len;

                data = binaryReader.ReadBytes((int)len);
                // The last byte of the name field is left out of targetName.
                targetName = Encoding.ASCII.GetString(data, 0, data.Length - 1);
            }

            extoffset += len;
            // With fileSize 1000 and offset 19, len is 981: 973 payload bytes, then 4 skipped
            // bytes, then the 4-byte stored CRC.
            len = fileSize - offset;

            if (len <= 0)
                return false;

            // The seek is needed because a BN2 payload can start past the fields read so far.
            binaryReader.BaseStream.Seek(fileOffset + offset, SeekOrigin.Begin);
            fileData = binaryReader.ReadBytes((int)len - 8);

            binaryReader.ReadUInt32();

            crc = binaryReader.ReadUInt32();
            CRCTool crctool = new CRCTool();
            crctool.Init(CRCTool.CRCCode.CRC32);
            // The CRC covers only the payload, not the header or the two trailing words.
            thiscrc = (uint)crctool.crctablefast(fileData);

            if (thiscrc != crc)
            {
                MessageBox.Show("Invalid File");

                // On a mismatch the payload is dropped, so later calls see no loaded data.
                fileData = null;
                filePath = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the key from two prefix bytes followed by the ASCII file name, decrypts up to len
        /// payload bytes and splits the ASCII text on '\n', so a carriage return stays at the end
        /// of its line.
        /// </summary>
        public string[] GetSRecords(int len)
        {
            int i;
            byte[] key;
            byte[] decryptedData;
            byte[] FileNameBuffer;

            // Limit Filename to 20 Chars
            if (fileName.Length > 20)
                fileName = fileName.Substring(0, 20);

            i = fileName.Length;
            FileNameBuffer = new byte[fileName.Length];
            key = new byte[fileName.Length + 2];
            FileNameBuffer = Encoding.ASCII.GetBytes(fileName);
            key[0] = 0x00; // KEY_PREFIX_PLACEHOLDER
            key[1] = 0x00; // KEY_PREFIX_PLACEHOLDER
            Buffer.BlockCopy(FileNameBuffer, 0, key, 2, i);

            Blowfish blowfish = new Blowfish(key);

            // The name bytes are cleared once the Blowfish key has been set up.
            for (i = 0; i < FileNameBuffer.Length; i++)
                FileNameBuffer[i] = 0;

            FileNameBuffer = null;
            // When len is larger than the payload, the tail of decryptedData stays zero and ends
            // up in the last split string.
            decryptedData = new byte[len];
            blowfish.Decrypt(fileData, decryptedData, 0, 0, (decryptedData.Length <= fileData.Length) ? decryptedData.Length : fileData.Length);
            blowfish.Burn();
            blowfish = null;
            string astr = Encoding.ASCII.GetString(decryptedData, 0, decryptedData.Length);
            
            return astr.Split('\n');
        }

        public string[] GetSRecords()
        {
            return GetSRecords(fileData.Length);
        }

        public bool FindVersionInfo(bool littleEndian, uint offset, ref Version version, ref uint buildNumber)
        {
            // Only the first 5504 payload bytes are decrypted, so the version data has to lie in
            // the records they hold.
            string[] S19Str = GetSRecords(5504);
            byte[] data = new byte[2048];
            byte[] decodedData;
            // Taken after GetSRecords, so it uses the name already cut to 20 characters, minus its
            // extension.
            string name = Path.GetFileNameWithoutExtension(fileName);
            uint address;
            int i = 0;

            // Record data is joined in order and the addresses are ignored; collection stops at
            // the first record for which DecodeS19 does not return 1, or at one that would fill
            // the 2048-byte buffer.
            for (int j = 0; j < S19Str.Length; j++)
            {
                if (Telvotec.Communications.SupportFiles.Encoding.DecodeS19(S19Str[j], out address, out decodedData) != 1)
                    break;

                if (decodedData.Length + i >= data.Length)
                    break;

                decodedData.CopyTo(data, i);
                i += decodedData.Length;
            }

            if (i > 0)
            {
                i = 0;
                int nameIndex = 0;

                if (offset == 0)
                {
                    while (i < data.Length)
                    {
                        // i stays at the start of a possible match while nameIndex moves forward;
                        // a mismatch moves i by one and restarts the name, and at most 19
                        // characters must match.
                        if (data[i + nameIndex] == name[nameIndex])
                        {
                            nameIndex++;

                            if (nameIndex == name.Length || nameIndex == 19)
                            {
                                // The version sits after a 20-byte name field that begins where
                                // the match started, and the build number follows it.
                                i += 20;

                                // In little-endian order, bytes 04 03 02 01 give version 1.2.3.4.
                                if (littleEndian)
                                    version = new Version(data[i + 3], data[i + 2], data[i + 1], data[i]);
                                else
                                    version = new Version(data[i], data[i + 1], data[i + 2], data[i + 3]);

                                i += 4;

                                if (littleEndian)
                                    buildNumber = (uint)(data[i + 3] << 24 | data[i + 2] << 16 | data[i + 1] << 8 | data[i]);
                                else
                                    buildNumber = (uint)(data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3]);

                                return true;
                            }

                            continue;
                        }

                        i++;
                        nameIndex = 0;
                    }

                }
                else if (offset < (uint)data.Length)
                {
                    // With a non-zero offset, a block whose first word is 1 holds the version 8
                    // bytes in and the build number right after it.
                    i = (int)offset;
                    uint id;

                    if (littleEndian)
                        id = (uint)(data[i + 3] << 24 | data[i + 2] << 16 | data[i + 1] << 8 | data[i]);
                    else
                        id = (uint)(data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3]);

                    if (id == 1)
                    {
                        i += 8;

                        if (littleEndian)
                            version = new Version(data[i + 3], data[i + 2], data[i + 1], data[i]);
                        else
                            version = new Version(data[i], data[i + 1], data[i + 2], data[i + 3]);

                        i += 4;

                        if (littleEndian)
                            buildNumber = (uint)(data[i + 3] << 24 | data[i + 2] << 16 | data[i + 1] << 8 | data[i]);
                        else
                            buildNumber = (uint)(data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3]);

                        return true;
                    }
                }
            }

            // Also reached when no record decoded or the offset lies past the buffer; version and
            // buildNumber are left as passed in.
            return false;
        }
    }
}

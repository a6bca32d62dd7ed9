/*
 * Reads a packaged kernel image for a bootloader target, verifies it and sends its contents to the
 * device as S-records. The image holds a zero-terminated ASCII target name, four version bytes, a
 * Blowfish-encrypted block of S-record text, and a trailing four-byte CRC32 over everything before
 * it. TelvotecBootloaderKernelUpdateFile.Load must succeed before GetSRecords is called, because
 * Load fills the data, the target name and the start of the encrypted block.
 * TelvotecBootloaderKernelFileInfo either reads just the header fields, or runs the update: load,
 * decrypt, start the download with the checksum, then send each record while showing progress.
 */
using System;
using System.Text;
using System.IO;

namespace Telvotec.Communications.TelvotecBootloader
{
    internal class TelvotecBootloaderKernelUpdateFile
    {
        String filePath = null;
        String targetName = null;
        byte[] fileData = null;
        byte[] kernelVersion = null;
        /// <summary>
        /// Offset in fileData where the encrypted block begins; Load sets it just past the name
        /// terminator and the four version bytes.
        /// </summary>
        uint filePos = 0;
        /// <summary>
        /// CRC32 read from the last four bytes of the image, little-endian as BinaryReader reads
        /// it.
        /// </summary>
        uint chksum = 0;
        internal uint CheckSum { get { return (chksum); } }
        public String FilePath { get { return (filePath); } }
        public String TargetName { get { return (targetName); } }
        public byte[] KernelVersion { get { return (kernelVersion); } }
        

        public TelvotecBootloaderKernelUpdateFile()
        {
        }

        public bool Load(String path, String name)
        {
            filePath = path;
            // A missing file returns false without a message, and filePath still holds the given
            // path.
            if (!File.Exists(path))
                return (false);
            using (BinaryReader binaryReader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                // The overload replaces filePath with name + ".dat", so FilePath afterwards
                // reflects the name, not this path.
                return (Load(binaryReader, name, 0, (uint)binaryReader.BaseStream.Length));
            }
        }

        public bool Load(BinaryReader binaryReader, string name, UInt32 fileOffset, uint fileSize)
        {
            filePath = name + ".dat";
            binaryReader.BaseStream.Seek(fileOffset, SeekOrigin.Begin);
            // For example, a fileSize of 100 gives 96 data bytes, and the following ReadUInt32
            // takes bytes 96 to 99 as the stored checksum.
            fileData = binaryReader.ReadBytes((int)fileSize - 4);
            chksum = binaryReader.ReadUInt32();
            Communication.IO.Tools.CRCTool crcTool = new Communication.IO.Tools.CRCTool();
            crcTool.Init(Communication.IO.Tools.CRCTool.CRCCode.CRC32);
            uint checkSum = (uint)crcTool.crctablefast(fileData);
            // On a mismatch the data and path are cleared and false is returned, so the object
            // holds no image.
            if (checkSum != chksum)
            {
                System.Windows.Forms.MessageBox.Show("Invalid File");
                fileData = null;
                filePath = null;
                return (false);
            }
            targetName = "";
            uint i;
            // The name runs up to the first zero byte; for "ABC" followed by zero, the loop ends
            // with i = 3 and filePos becomes 4.
            for (i = 0; fileData[i] != 0; i++)
                targetName += (Char)fileData[i];
            filePos = i + 1;
            // An empty name skips this check; otherwise underscores and hyphens count as equal, so
            // "AB_1" matches "AB-1".
            if (name.Length > 0 && name.Replace("_", "-") != targetName.Replace("_", "-"))
            {
                System.Windows.Forms.MessageBox.Show("Targets do not match");
                fileData = null;
                filePath = null;
                return (false);
            }
            // With filePos 4 the version is bytes 4 to 7, and filePos ends at 8, the first
            // encrypted byte.
            kernelVersion = new byte[4];
            for (i = 0; i < 4; i++)
                kernelVersion[i] = fileData[i + filePos];
            filePos += 4;
            return (true);
        }

        public String[] GetSRecords()
        {
            int length;
            String target = targetName;
            length = target.Length;
            byte[] targetBytes = new byte[target.Length];
            // The key is a two-byte prefix, the ASCII target name and a four-byte suffix, so its
            // length is the name length plus 6.
            byte[] key = new byte[target.Length + 6];
            targetBytes = Encoding.ASCII.GetBytes(target);
            key[0] = 69; // E
            key[1] = 66; // B
            Buffer.BlockCopy(targetBytes, 0, key, 2, length);
            key[length + 2] = 46; // .
            key[length + 3] = 115; // s
            key[length + 4] = 49; // 1
            key[length + 5] = 57; // 9
            Blowfish_NET.Blowfish blowfish = new Blowfish_NET.Blowfish(key);
            length = 0;
            // Zeroes the target name bytes once the cipher has been built from the key.
            for (; length < targetBytes.Length; length++)
                targetBytes[length] = 0;
            target = null;
            targetBytes = null;
            // The encrypted block is everything from filePos to the end of fileData; with 96 data
            // bytes and filePos 8, that gives 88 decrypted bytes.
            byte[] decrypted = new byte[fileData.Length - (long)filePos];
            blowfish.Decrypt(fileData, decrypted, (int)filePos, 0, decrypted.Length);
            blowfish.Burn();
            blowfish = null;
            String strStream = Encoding.ASCII.GetString(decrypted, 0, decrypted.Length);
            // Splitting on '\n' alone leaves any '\r' at the end of each record, and can yield
            // empty entries, which the upload loop skips.
            return (strStream.Split('\n'));
        }
    }

    public static class TelvotecBootloaderKernelFileInfo
    {
        /// <summary>
        /// Reads the header fields and the trailing checksum without checking the CRC or decrypting
        /// anything; any read error returns false, and the out values may be partly set.
        /// </summary>
        public static bool GetFileInfo(String fileName, out String targetName, out byte[] version, out UInt32 chksum)
        {
            targetName = null;
            version = null;
            chksum = 0;
            if (!File.Exists(fileName))
                return (false);
            try
            {
                byte b;
                targetName = "";
                using (BinaryReader stream = new BinaryReader(File.OpenRead(fileName), Encoding.UTF8))
                {
                    do
                    {
                        b = stream.ReadByte();
                        if (b != 0)
                            targetName += (char)b;
                    }
                    while (b != 0);
                    version = stream.ReadBytes(4);
                    // The checksum is always taken from the last four bytes of the file, whatever
                    // its length.
                    stream.BaseStream.Seek(-4, SeekOrigin.End);
                    chksum = BitConverter.ToUInt32(stream.ReadBytes(4), 0);
                }
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Loads the image from a region of a larger stream, then runs the update; when Load fails
        /// it has already shown its own message.
        /// </summary>
        public static bool UpdateKernel(BinaryReader binaryReader, uint fileOffset, uint fileSize, string targetName, TelvotecBootloaderPacket telvotecBootloaderPacket, System.Windows.Forms.Form parentForm)
        {
            TelvotecBootloaderKernelUpdateFile kernelUpdateFile = new TelvotecBootloaderKernelUpdateFile();
            if (!kernelUpdateFile.Load(binaryReader, targetName, fileOffset, fileSize))
                return (false);
            return (UpdateKernel(kernelUpdateFile, telvotecBootloaderPacket, parentForm));
        }

        internal static bool UpdateKernel(TelvotecBootloaderKernelUpdateFile kernelUpdateFile, TelvotecBootloaderPacket telvotecBootloaderPacket, System.Windows.Forms.Form parentForm)
        {
            if (kernelUpdateFile == null)
            {
                System.Windows.Forms.MessageBox.Show("Please select a file to upload");
                return (false);
            }
            String[] records = kernelUpdateFile.GetSRecords();
            // The first decrypted record must begin with 'S' before anything is sent to the
            // device.
            if (records[0][0] != 'S')
            {
                System.Windows.Forms.MessageBox.Show("Invalid File");
                return (false);
            }
            TargetCommunications.enumPacketError d;
            // The first attempt passes the image checksum. A Nack with last code -20 ends the
            // update; any other Nack retries with the parameterless StartDownload.
            d = telvotecBootloaderPacket.StartDownload(kernelUpdateFile.CheckSum);
            if (d == TargetCommunications.enumPacketError.Nack)
            {
                if (telvotecBootloaderPacket.PacketLastNack == -20)
                {
                    System.Windows.Forms.MessageBox.Show("ERROR Starting download", d.ToString());
                    return (false);
                }
                d = telvotecBootloaderPacket.StartDownload();
            }

            if (d == TargetCommunications.enumPacketError.NoError)
            {
                using (Telvotec.Util.ProgressForms.ThreadedProgressFormThread progressForm = new Telvotec.Util.ProgressForms.ThreadedProgressFormThread(parentForm))
                {
                    progressForm.SetTitle("Updating Kernel");
                    progressForm.SetStatusText(String.Format("Uploading {0}", Path.GetFileName(kernelUpdateFile.FilePath)));
                    for (int i = 0; i < records.Length; i++)
                    {
                        // Empty lines and lines not starting with 'S' are neither sent nor counted
                        // as failures.
                        if (records[i].Length > 0 && records[i][0] == 'S')
                        {
                            try
                            {
                                d = telvotecBootloaderPacket.DownloadHexRecord(records[i]);
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                                progressForm.Destroy();
                                return (false);
                            }
                            // Any result other than NoError stops the whole update; for a Nack,
                            // the message also shows the packet's last Nack code.
                            if (d != TargetCommunications.enumPacketError.NoError)
                            {
                                progressForm.Destroy();
                                if (d == TargetCommunications.enumPacketError.Nack)
                                    System.Windows.Forms.MessageBox.Show(String.Format("ERROR: {0}: {1}", d.ToString(), telvotecBootloaderPacket.PacketLastNack), "ERROR Updating Kernel");
                                else
                                    System.Windows.Forms.MessageBox.Show(String.Format("ERROR: {0}", d.ToString()), "ERROR Updating Kernel");
                                return (false);
                            }
                            // Progress is based on the record index; for example, record 50 of 200
                            // shows 25.
                            progressForm.SetPosition((i * 100) / records.Length);
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    progressForm.Destroy();
                    return (true);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("ERROR Starting download", d.ToString());
                return (false);
            }
        }
    }
}

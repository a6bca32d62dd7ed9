using System;
using System.IO;
using System.Windows.Forms;
using Telvotec.Util.ProgressForms;

namespace Telvotec.Communications.TelvotecEZLadder
{
    /// <summary>
    /// Static class providing information about Ladder Program hex files.
    /// This class is used to extract target and version information about hex files.
    /// </summary>
    public static class TelvotecEZLadderProgramHexFileInfo
    {
        /// <summary>
        /// Gets file information from specified fully qualified path to hex file.
        /// </summary>
        /// <param name="fileName">Fully qualified name to hex file</param>
        /// <param name="targetId">Target ID of target to which hex file will upload</param>
        /// <param name="targetName">Target name</param>
        /// <param name="minTgtVer">Minimum version of Target to update Ladder program</param>
        /// <param name="version">Version information contained in file</param>
        /// <param name="buildNumber">Build number contained in file</param>
        /// <returns>true if successfull</returns>
        public static bool GetFileInfo(string fileName, out uint targetId, out string targetName, out System.Version minTgtVer, out System.Version version, out uint buildNumber)
        {
            // The outputs are cleared first, so every failure path returns nulls and zeros.
            targetId = 0;
            targetName = null;
            minTgtVer = version = null;
            buildNumber = 0;

            if (!File.Exists(fileName))
                return false;

            TelvotecEZLadderProgramHexFile updateFile = new TelvotecEZLadderProgramHexFile();

            if (!updateFile.Load(fileName))
                return false;

            targetId = updateFile.TargetId;
            targetName = updateFile.TargetName;
            // MinTgtVersion is set only for BN2 files and stays null for BIN files.
            minTgtVer = updateFile.MinTgtVersion;
            // Version lookup uses the endianness and info offset from the header. BIN files always
            // search by name.
            return updateFile.FindVersionInfo(updateFile.LittleEndian, updateFile.LdInfoOffset, ref version, ref buildNumber);
        }

        /// <summary>
        /// Updates Ladder Program byte in file opened with binary reader
        /// </summary>
        /// <param name="binaryReader">Binary reader containing file</param>
        /// <param name="fileOffset">Desired offset</param>
        /// <param name="fileSize">Size of hex file</param>
        /// <param name="fileName">File name off Hex File</param>
        /// <param name="ladderName">Display name for Ladder Program (i.e. App 1)</param>
        /// <param name="packet">Packet used to download data to target</param>
        /// <param name="parentForm">Form providing parent</param>
        /// <returns></returns>
        public static bool UpdateLadderProgram(BinaryReader binaryReader, uint fileOffset, uint fileSize, string fileName, string ladderName, TelvotecEZLadderPacket packet, Form parentForm)
        {
            TelvotecEZLadderProgramHexFile updateFile = new TelvotecEZLadderProgramHexFile();

            if (!updateFile.Load(binaryReader, fileOffset, fileSize, fileName))
                return false;

            return UpdateLadderProgram(updateFile, ladderName, packet, parentForm);
        }

        /// <summary>
        /// Updates Ladder Program binary file
        /// </summary>
        /// <param name="updateFile">File containing Update data</param>
        /// <param name="ladderName">Display name for Ladder Program (i.e. App 1)</param>
        /// <param name="packet">Packet used to download data to target</param>
        /// <param name="parentForm">Form providing parent</param>
        /// <returns></returns>
        internal static bool UpdateLadderProgram(TelvotecEZLadderProgramHexFile updateFile, string ladderName, TelvotecEZLadderPacket packet, Form parentForm)
        {
            if (updateFile == null)
            {
                MessageBox.Show("Please select a file to upload");
                return false;
            }

            // Decrypting fails to yield records if the file name differs from the one used to
            // build the file. The first line must then start with 'S'.
            string[] lineStrings = updateFile.GetSRecords();

            if (lineStrings[0][0] != 'S')
            {
                MessageBox.Show("Invalid File");
                return false;
            }

            int packetDataLength;
            TargetCommunications.enumPacketError status;

            // The controller must accept the download start first. It also reports the packet data
            // size used for each record.
            if ((status = packet.StartDownload_Type(out packetDataLength)) == TargetCommunications.enumPacketError.NoError)
            {
                using (ThreadedProgressFormThread progressFormThread = new ThreadedProgressFormThread(parentForm))
                {
                    progressFormThread.SetTitle("Updating Ladder Program");
                    progressFormThread.SetStatusText(string.Format("Uploading {0}", ladderName));

                    for (int i = 0; i < lineStrings.Length; i++)
                    {
                        // Blank lines, such as the one left after a trailing newline, and
                        // non-record lines are skipped.
                        if (lineStrings[i].Length <= 0 || lineStrings[i][0] != 'S')
                            continue;

                        try
                        {
                            status = packet.DownloadHexRecord(lineStrings[i], packetDataLength);
                        }
                        catch (Exception ex)
                        {
                            progressFormThread.Destroy();
                            MessageBox.Show(ex.Message);
                            // An exception on a record ends the upload and is reported as failure.
                            return false;
                        }

                        if (status != TargetCommunications.enumPacketError.NoError)
                        {
                            // The progress form is closed before the message box so the error is
                            // not hidden behind it.
                            progressFormThread.Destroy();
                            MessageBox.Show(packet.lastRxPacket.PacketErrorDescription);
                            return false;
                        }

                        // Progress is the share of lines sent, so it never quite reaches 100. For
                        // 200 lines, line 150 shows 75%.
                        progressFormThread.SetPosition(i * 100 / lineStrings.Length);
                        // A short sleep per record gives the progress thread a chance to redraw.
                        System.Threading.Thread.Sleep(1);
                    }

                    progressFormThread.Destroy();
                    return true;
                }
            }
            else
            {
                MessageBox.Show("ERROR Starting download", status.ToString());
                return false;
            }
        }
    }
}

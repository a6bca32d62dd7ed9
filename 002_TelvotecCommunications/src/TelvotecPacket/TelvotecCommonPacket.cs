/*
 * Holds numeric codes shared by the packet classes. These are the common packet types, such as
 * GetTargetID (24), which the ladder packet's target-ID requests send. There is also an
 * invalid-type error code, the file-transfer subcommands, and flag sets for file attributes,
 * volume status and transfer options. The class keeps no state.
 */
using System;

namespace Telvotec.Communications.TelvotecPacket
{
	public class TelvotecCommonPacket
	{

		public TelvotecCommonPacket()
		{
		}
        public enum enumTelvotecCommonPacketType
        {
            Ack             = 0x06,
            Nack            = 0x07,
            GetTargetVersion= 0x0b,
            GetTargetID = 24,
            EnterBootloader = 26,
            ResartTarget = 27,
            GetTargetName = 30,
            GetSerialNumber = 35,
            FileTransfer = 36
        }
        public enum enumTelvotecCommonPacketErrors
        {
            InvalidPacketType = 0xfe

        }
        public enum enumFileTransferSubCommands
        {
            GetDrives = 0,
            GetDriveInfo = 1,
            GetSetDirectory = 2,
            GetDirectoryContents = 3,
            ReadFile = 4,
            WriteFile = 5
        }
        [Flags]
        public enum enumFileTransferFatAttributes
        {
            ReadOnly = 0x01,
            Hidden  = 0x02,
            System = 0x04,
            VolumeId = 0x08,
            Directory = 0x10,
            Archive = 0x20
        }
        [Flags]
        public enum enumFileTransferVolumeStatus
        {
            IoInit = 0x01,
            MediaInit = 0x02,
            Mount = 0x04,
            NoChk = 0x08,
            EFS_ReadMemMapped = 0x10,
            /// <summary>
            /// EFS_ReadMemMapped and FAT_WriteEnable share 0x10, so a value with that bit set
            /// compares equal to both names.
            /// </summary>
            FAT_WriteEnable = 0x10,
            JournalActive = 0x20
        }
        [Flags]
        public enum enumFileTransferFlagsAttributes
        {
            Default = 0x01,
            EMB = 0x02,
            FAT = 0x04,
            IOC = 0x08
        }
    };
};

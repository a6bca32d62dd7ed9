using System;
using System.Windows.Forms;

using DradaNo.Interfaces;


namespace DradaNo.OptiCAN
{
	internal class NodeInfo
	{
		public global::OptiCAN.OptiCANNode node;
		public ListViewItem listViewItem;
	}

	public class OptiCANMessage : CanMessage
	{
		private byte priority;
		private byte reserved;
		private bool serialPort;
		private byte dstAddr;
		private byte cmdSpecific;
		private byte srcDstAddr;
		private enumCommands_29Bit command;
		private enumDirection direction;

		public OptiCANMessage()
		{
			RtrFrame = false;
		}

		/// <summary>
		/// Copies the fields from a received message. ExtendedId is copied before Id so that the Id
		/// setter unpacks the right layout.
		/// </summary>
		public OptiCANMessage(ICanMessage canMsg)
		{
			ExtendedId = canMsg.ExtendedId;
			RtrFrame = canMsg.RtrFrame;
			RxTime = canMsg.RxTime;
			Id = canMsg.Id;
			Data = canMsg.Data;
			DataLengthCode = canMsg.DataLengthCode;
		}

		/// <summary>
		/// Outgoing 29 bit command with priority 3, no data bytes and the serial port flag cleared.
		/// </summary>
		public OptiCANMessage(enumCommands_29Bit command, byte dstAddr, byte commandSpecific)
		{
			ExtendedId = true;
			RtrFrame = false;
			Priority = 3;
			Reserved_29Bit = 0;
			SerialPort_29Bit = false;
			DestinationAddress_29Bit = dstAddr;
			Command_29Bit = command;
			Command_29BitSpecific = commandSpecific;
			DataLengthCode = 0;
		}

		public OptiCANMessage(enumNetworkCommand_Commands netCommand, byte dstAddr)
		{
			ExtendedId = true;
			RtrFrame = false;
			Priority = 3;
			Reserved_29Bit = 0;
			SerialPort_29Bit = false;
			DestinationAddress_29Bit = dstAddr;
			Command_29Bit = enumCommands_29Bit.NetworkCommand;
			Command_NetworkCommand_29BitSpecific = netCommand;
			DataLengthCode = 0;
		}

		/// <summary>
		/// Data layout of an 11 bit message: bytes 0-1 hold the command in BitConverter byte order,
		/// byte 2 the register, byte 3 the frame number or network subcommand, and bytes 4-7 the 32
		/// bit value.
		/// </summary>
		public OptiCANMessage(byte addr, enumDirection dir, enumCommands_11Bit cmd, byte reg, byte frame, uint data)
		{
			ExtendedId = false;
			RtrFrame = false;
			Priority = 3;
			SerialPort_11Bit = false;
			SourceDestinationAddress_11Bit = addr;
			Direction_11Bit = dir;
			DataLengthCode = 8;
			Data = new byte[8];
			BitConverter.GetBytes((ushort)cmd).CopyTo(Data, 0);
			Data[2] = reg;
			Data[3] = frame;
			BitConverter.GetBytes(data).CopyTo(Data, 4);
		}

		/// <summary>Register number used in register commmand.</summary>
		public enum enumRegisters : int
		{
			/// <summary>Type test: the answer to a write of Test, holding the written value plus one.</summary>
			TestResponse = 188,
			/// <summary>Number of CAN receive errors.</summary>
			CanRxErrors = 189,
			/// <summary>Number of CAN transmit errors.</summary>
			CanTxErrors = 190,
			/// <summary>CAN node status.</summary>
			NodeStatus = 191,
			/// <summary>Type test: the tester writes its counter here and the node answers with TestResponse.</summary>
			Test = 192,
			BroadcastTrigger11 = 241,
			BroadcastTrigger10 = 242,
			BroadcastTrigger9 = 243,
			BroadcastTrigger8 = 244,
			BroadcastTrigger7 = 245,
			BroadcastTrigger6 = 246,
			BroadcastTrigger5 = 247,
			BroadcastTrigger4 = 248,
			BroadcastTrigger3 = 249,
			BroadcastTrigger2 = 250,
			BroadcastTrigger1 = 251,
			BroadcastTrigger0 = 252,
			/// <summary>Broadcast interval in mS.</summary>
			BroadcastInterval = 253,
			SerialNumber = 254,
			NodeId = 255
		}

		/// <summary>
		/// Command string to IDs.
		/// Used in 29 bit ID messages.
		/// </summary>
		public enum enumCommands_29Bit : int
		{
			/// <summary>Read register, not on Ethernet interface.</summary>
			ReadRegister = 0,
			/// <summary>Write register, not on Ethernet interface.</summary>
			WriteRegister = 1,
			NetworkCommand = 2,
			SetNodeId = 3,
			GetNodeType = 4
		}

		/// <summary>Command string to IDs.</summary>
		public enum enumCommands_11Bit : int
		{
			/// Same command as ReadRegister_RS485, but uses different ID.
			RegisterValue = 0x0000,
			NetworkCommand = 0x0002,
			GetNodeType = 0x0004,
		}

		[Flags]
		public enum enumNodeStatus : int
		{
			/// <summary>CAN node has just been reset.</summary>
			Reset = 0x0001,
			/// <summary>CAN network version of Wink.  I.e. network is active.</summary>
			Active = 0x0002,
			/// <summary>CAN node reporting an error.</summary>
			Error = 0x0004
		}

		[Flags]
		public enum enumNodeStatusErrors : int
		{
			/// <summary>Rx error counter reached max.</summary>
			CanBus_RxError = 0xFFFF,
			/// <summary>Rx error counter reached warning limit.</summary>
			CanBus_RxWarning = 0xFFFE,
			/// <summary>Tx error counter reached max.</summary>
			CanBus_TxError = 0xFFFD,
			/// <summary>Tx error counter reached warning limit.</summary>
			CanBus_TxWarning = 0xFFFC,
			/// <summary>Tx error counter reached bus off limit.</summary>
			CanBus_BusOff = 0xFFFB,
			/// <summary>Overrun occurrence counter reached max.</summary>
			CanBus_DataOverRun = 0xFFFA,
			/// <summary>Not heart beat from a CAN network device.</summary>
			HeartBeatTimedOut = 0xFFEF,
			/// <summary>Problem in driving the CAN controller.</summary>
			CanControllerError = 0xFFEE,
			/// <summary>CAN init found port was already opened.</summary>
			DriverCanErrInUse = 0x4000,
			/// <summary>CAN init found an invalid memory pointer.</summary>
			DriverCanErrMemory = 0x4001,
			/// <summary>CAN init found receive buffer overflow.</summary>
			DriverCanErrRxBufferOverrun = 0x4002,
			/// <summary>CAN init found CAN interface was not found.</summary>
			DriverCanErrNotFound = 0x4003
		}

		/// <summary>Directions in 11 bit ID CAN messages.</summary>
		public enum enumDirection : byte
		{
			Out = 0x00,
			In = 0x01,
		}

		/// <summary>Commands network command 11 bit ID message.</summary>
		public enum enumNetworkCommand_Commands : int
		{
			/// <summary>Tell CAN devices to start network.</summary>
			StartNetwork = 0x00,
			/// <summary>Tell CAN devices to stop network.</summary>
			StopNetwork = 0x01,
			/// <summary>Tell a CAN device to reset its network.</summary>
			/// <remarks>This does set all addresses to default value (255).</remarks>
			ResetNode = 0x02,
			/// <summary>Sent by devices on CAN bus after network is started.</summary>
			Heartbeart = 0x03,
			/// <summary>Sent by devices on CAN bus after they are reset.</summary>
			Announce = 0x04
		}

		/// <summary>
		/// Used to configure OptiRegister register 0xF2 values.
		/// Each enum element is equal to boolean on DIP switch values on Wink.
		/// These are bit masks, and multiple messages can be combined.
		/// </summary>
		/// <remarks>
		/// Enum usage and help taken from ...
		/// http://msdn.microsoft.com/en-us/library/system.flagsattribute.aspx
		/// </remarks>
		[Flags]
		public enum enumBroadcastTriggers : int
		{
			/// <summary>Disable broadcasting of messages.</summary>
			DontBroadcast = 0,
			/// <summary>Message broadcasts state changes only.</summary>
			StateChange = 1,
			/// <summary>Messages are sent on a time interval.</summary>
			Interval = 2,
			/// <summary>
			/// Both = 3, so both triggers are enabled.
			/// </summary>
			Both = StateChange | Interval
		}

		/// <summary>
		/// Register map: 0x00-0x7F user defined, 0x80-0xBF common broadcast, 0xC0-0xFF common
		/// config and commands. The named registers 189-255 fall in the last range.
		/// </summary>
		public const int RegistersUserdefinedStart = 0x00;
		public const int RegistersUserdefinedLen = 0x80; // 128
		public const int RegistersCommonBroadcastStart = 0x80;
		public const int RegistersCommonBroadcastLen = 0x40; // 64
		public const int RegistersCommonConfigCmdStart = 0xC0;
		public const int RegistersCommonConfigCmdLen = 0x40; // 64


		/// <summary>
		/// Bit layout of the 29 bit ID: priority 27-28, reserved 25-26, serial port 24, destination
		/// address 16-23, command 8-15, command specific 0-7. For example, priority 3, destination
		/// 5, NetworkCommand (2) and StopNetwork (1) give 0x18000000 | 0x50000 | 0x200 | 0x1 =
		/// 0x18050201. In 11 bit IDs the serial port flag is bit 9, the address is bits 1-8 and the
		/// direction is bit 0.
		/// </summary>
		public override uint Id
		{
			get
			{
				// 29 bit ID has Id already un packaged.
				if (ExtendedId)
					return (uint)((Priority << 27) | (Reserved_29Bit << 25) |
						(SerialPort_29Bit == true ? 0x01 << 24 : 0)) |
						(uint)(DestinationAddress_29Bit << 16) |
						(uint)((byte)Command_29Bit << 8) |
						(Command_29BitSpecific);
				// 11 bit ID content has to be pacaked from its parts.
				else
					return (uint)(((Priority & 0x1) << 10) |
					(SerialPort_11Bit == true ? 0x01 << 9 : 0)) |
					(uint)(SourceDestinationAddress_11Bit << 1) |
					((byte)Direction_11Bit);
			}
			// Which layout is decoded depends on ExtendedId, so ExtendedId has to be set before Id
			// is assigned. The copy constructor keeps that order.
			set
			{
				// Set properties from ID's bits if 29 bit ID.
				if (ExtendedId)
				{
					Priority = (byte)((value >> 27) & 0x3);
					Reserved_29Bit = (byte)((value >> 25) & 0x3);
					SerialPort_29Bit = ((value & 0x01000000) > 0);
					DestinationAddress_29Bit = (byte)((value >> 16) & 0xFF);
					// Any byte is cast into the enum, so values with no named member pass through
					// and print as plain numbers.
					Command_29Bit = (enumCommands_29Bit)((value >> 8) & 0xFF);
					Command_29BitSpecific = (byte)(value & 0xFF);
				}
				else // 11 bit ID.
				{
					Priority = (byte)((value >> 10) & 0x1);
					SerialPort_11Bit = ((value & 0x0200) > 0);
					// Reading 0x20B as an 11 bit ID gives serial port true, address 5 ((0x20B >>
					// 1) & 0xFF) and direction In.
					SourceDestinationAddress_11Bit = (byte)((value >> 1) & 0xFF);
					Direction_11Bit = (enumDirection)(value & 0x1);
				}
			}
		}

		public byte Priority
		{
			get
			{ return priority; }
			// Only the low two bits are kept, so 7 is stored as 3.
			set
			{ priority = (byte)(value & 0x03); }
		}

		public byte Reserved_29Bit
		{
			get
			{ return reserved; }
			// Only the low two bits are kept, to match the two bit field at bits 25-26.
			set
			{ reserved = (byte)(value & 0x03); }
		}

		public bool SerialPort_29Bit
		{
			get
			{ return serialPort; }
			set
			{ serialPort = value; }
		}

		/// <summary>
		/// This shares its field with SerialPort_29Bit, so setting either one changes both.
		/// </summary>
		public bool SerialPort_11Bit
		{
			get
			{ return serialPort; }
			set
			{ serialPort = value; }
		}

		public byte DestinationAddress_29Bit
		{
			get
			{ return dstAddr; }
			set
			{ dstAddr = value; }
		}

		public enumCommands_29Bit Command_29Bit
		{
			get
			{ return command; }
			set
			{ command = value; }
		}

		public byte Command_29BitSpecific
		{
			get
			{ return cmdSpecific; }
			set
			{ cmdSpecific = value; }
		}

		/// <summary>
		/// The same byte as Command_29BitSpecific, viewed as a network command.
		/// </summary>
		public enumNetworkCommand_Commands Command_NetworkCommand_29BitSpecific
		{
			get
			{ return (enumNetworkCommand_Commands)cmdSpecific; }
			set
			{ cmdSpecific = (byte)value; }
		}

		public enumRegisters Command_Register_29BitSpecific
		{
			get
			{ return (enumRegisters)cmdSpecific; }
		}

		public byte SourceDestinationAddress_11Bit
		{
			get
			{ return srcDstAddr; }
			set
			{ srcDstAddr = value; }
		}

		public enumDirection Direction_11Bit
		{
			get
			{ return direction; }
			set
			{ direction = value; }
		}

		/// <summary>
		/// Data must hold at least 2 bytes. CommandSpecificString and ToCSV read this for every 11
		/// bit message, whatever DataLengthCode is.
		/// </summary>
		public enumCommands_11Bit Command_11Bit
		{
			get
			{ return (enumCommands_11Bit)BitConverter.ToUInt16(base.Data, 0); }
		}

		public enumRegisters Register_11Bit
		{
			get
			{ return (enumRegisters)base.Data[2]; }
		}

		/// <summary>
		/// Byte 3 is also what FrameNumber_11Bit returns. Which meaning applies depends on the
		/// command.
		/// </summary>
		public enumNetworkCommand_Commands NetworkCommand_SubCommand
		{
			get
			{ return (enumNetworkCommand_Commands)base.Data[3]; }
		}

		public string CommandSpecificString
		{
			get
			{
				if (base.ExtendedId)
				{
					if (Command_29Bit == enumCommands_29Bit.NetworkCommand)
						return Command_NetworkCommand_29BitSpecific.ToString();
					if ((Command_29Bit == enumCommands_29Bit.ReadRegister)
						|| (Command_29Bit == enumCommands_29Bit.WriteRegister))
						return Command_Register_29BitSpecific.ToString();
					// Commands with no named specific field give an empty string, so the CSV
					// column is left blank.
					return "";
				}
				else // 11 bit ID
				{
					if (Command_11Bit == enumCommands_11Bit.NetworkCommand)
						return NetworkCommand_SubCommand.ToString();
					if (Command_11Bit == enumCommands_11Bit.RegisterValue)
						return Register_11Bit.ToString();
					return "";
				}
			}
		}

		public byte FrameNumber_11Bit
		{
			get
			{ return base.Data[3]; }
		}

		/// <summary>
		/// Data must hold at least 8 bytes.
		/// </summary>
		public uint Data_11Bit
		{
			get
			{ return BitConverter.ToUInt32(Data, 4); }
		}

		/// <summary>
		/// Data must hold at least 4 bytes. ToString only reads this when DataLengthCode is 4.
		/// </summary>
		public uint WriteRegisterData_29Bit
		{
			get
			{ return BitConverter.ToUInt32(Data, 0); }
		}

		public uint AnnounceSerialNumber_29Bit
		{
			get
			{ return BitConverter.ToUInt32(Data, 0); }
		}


		public override String ToString()
		{
			// Build a string of message bytes.
			String str;
			if (base.ExtendedId)
			{
				str = "29 bit ID";
				str += String.Format(", Pri: {0}, Srl Port: {1}, Dst Addr: {2}\n", 
					Priority, SerialPort_29Bit, DestinationAddress_29Bit);
				str += String.Format("  Cmd: {0}", Command_29Bit);
				switch (Command_29Bit)
				{
					case enumCommands_29Bit.ReadRegister:
						str += String.Format(", Reg Num: {0}", (enumRegisters)Command_29BitSpecific);
						break;
					case enumCommands_29Bit.WriteRegister:
						str += String.Format(", Reg Num: {0}", (enumRegisters)Command_29BitSpecific);
						if (base.DataLengthCode == 4)
							str += String.Format("\n  Register Value: 0x{0:X8} - {0}", WriteRegisterData_29Bit);
						break;
					case enumCommands_29Bit.NetworkCommand:
						str += String.Format(", Net Cmd: {0}", ((enumNetworkCommand_Commands)Command_29BitSpecific).ToString());
						break;
					case enumCommands_29Bit.SetNodeId:
						str += String.Format(", Cmd Spec: {0}", Command_29BitSpecific.ToString());
						break;
				}
			}
			else // 11 bit ID
			{
				str = "11 bit ID";
				if (Direction_11Bit == enumDirection.Out)
					str += String.Format(", Pri: {0}, Srl Port: {1}, Src Addr: {2}, Dir: {3}\n",
						Priority, SerialPort_11Bit, SourceDestinationAddress_11Bit, Direction_11Bit);
				else
					str += String.Format(", Pri: {0}, Dst Addr: {1}, Dir: {2}\n",
						Priority, SourceDestinationAddress_11Bit, Direction_11Bit);
				// The command fields are only decoded when all 8 data bytes are present. With any
				// other length only the DLC and raw data are printed.
				if (DataLengthCode == 8)
				{
					if (Command_11Bit == enumCommands_11Bit.NetworkCommand)
					{
						str += String.Format("  Cmd: {0}\n", Command_11Bit);
						str += String.Format("  Sub Network Command: {0}\n", NetworkCommand_SubCommand);
						str += "Type: ";
						// Data[2] = 0 marks a controller. Any other value marks a device.
						if (Data[2] == 0)
							str += "Controller\n";
						else
							str += "Device\n";
						str += String.Format("  Serial Number: 0x{0:X8} = {0:D8}", Data_11Bit);
					}
					else if (Command_11Bit == enumCommands_11Bit.GetNodeType)
					{
						str += String.Format("  Cmd: {0}\n", Command_11Bit);
						str += String.Format("  Node Type: 0x{0:X8} - {0}", Data_11Bit);
					}
					else
					{
						str += String.Format("  Frame Number: {0}\n", FrameNumber_11Bit);
						str += String.Format("  Cmd: {0}, Reg {1}\n", Command_11Bit, Register_11Bit);
						// For NodeStatus the low 16 bits are enumNodeStatus flags and the high 16
						// bits are an error code. For example, 0xFFEF0006 reads as Active, Error
						// with error HeartBeatTimedOut.
						if (Register_11Bit == enumRegisters.NodeStatus)
						{
							str += String.Format("  Register Value: 0x{0:X4} - {1}",
								Data_11Bit & 0xFFFF, (enumNodeStatus)(Data_11Bit & 0xFFFF));
							// The error part is only added when the high 16 bits are nonzero.
							if ((Data_11Bit >> 16) > 0)
								str += String.Format(", ERROR: 0x{0:X4} - {1}",
									Data_11Bit >> 16, (enumNodeStatusErrors)(Data_11Bit >> 16));
						}
						else
							str += String.Format("  Register Value: 0x{0:X8} - {0}", Data_11Bit);
					}
				}
			}
			str += String.Format("\n  DLC: {0}", DataLengthCode);
			if (DataLengthCode > 0)
				str += String.Format("  Data: {0}", GetDataAsString());

			return str;
		}

		public override String GetCSVHeader()
		{
			// Build and return a CSV string header that follows additional columns used by ToCSV() below.
			return "Type,Ext. ID,Pri,Res,Srl Port,Addr,Command,Cmd Specific,Dir,DLC,Data,Rx Time";
		}

		/// <summary>
		/// Columns follow GetCSVHeader from Ext. ID on. 29 bit rows leave Dir empty and 11 bit rows
		/// leave Res empty, so both kinds stay aligned under the same header.
		/// </summary>
		public override String ToCSV()
		{
			// Start string with message parts preceding Data bytes.
			String str = "";
			str += base.ExtendedId.ToString() + ",";
			str += Priority.ToString() + ",";
			if (base.ExtendedId)
			{
				str += Reserved_29Bit.ToString() + ",";
				str += SerialPort_29Bit.ToString() + ",";
				str += DestinationAddress_29Bit.ToString() + ",";
				str += Command_29Bit.ToString() + ",";
				str += CommandSpecificString.ToString() + ",";
				// Empty Dir column.
				str += ",";
			}
			else
			{
				// Empty Res column.
				str += ",";
				str += SerialPort_11Bit.ToString() + ",";
				str += SourceDestinationAddress_11Bit.ToString() + ",";
				str += Command_11Bit.ToString() + ",";
				str += CommandSpecificString.ToString() + ",";
				str += Direction_11Bit.ToString() + ",";
			}
			str += base.DataLengthCode.ToString() + ",";
			str += GetDataAsString() + ",";
			str += base.RxTime.ToString();

			return str;
		}
	}
}

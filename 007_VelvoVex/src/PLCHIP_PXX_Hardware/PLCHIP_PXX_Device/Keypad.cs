/*
 * Generates the C data for a keypad device from its pins. WriteGlobalVarDefs scans the ROW and COL
 * pins for their port addresses and bit masks, then writes a key table and a configuration struct.
 * The struct refers to the table, so the table is written first. The other overrides add the
 * keypad init and reset calls after the base Device output, but only when the base call succeeds.
 */
using System;
using Telvotec.LDDLL;
using LDVerify.Compile;
using System.Text;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device 
{
	/// <summary>
	/// Summary description for Keypad.
	/// </summary>
	internal class Keypad : Device
	{
		#region Public Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plchipDevice"></param>
		public Keypad( PlchipDevice plchipDevice) : base( plchipDevice)
		{
		}
		#endregion

		#region Internal overriden methods
		/// <summary>
		/// Generate the predefined I/O globals.
		/// </summary>
		/// <param name="pGenerateTargetCode"></param>
		/// <returns></returns>
		internal override bool WriteGlobalVarDefs(GenerateCCode pGenerateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			// Holds the single-bit masks of ROW1 to ROW4, in that order. A missing row leaves 0,
			// so that bit is absent from every table word.
			uint[] data = new uint[4];
			uint colAddress;
			uint rowAddress;
			uint rowBits;
			uint colBits;
			int rowBit0;

			// If base fails, no keypad data is written and false is passed up.
			if( !base.WriteGlobalVarDefs(pGenerateTargetCode, deviceTypeList, index))
			{
				return false;
			}
			rowAddress = colAddress = rowBits = colBits = 0;
			rowBit0    = 0;
			for(int i = 0; i < plchipDevice.plchipPins.Count; i++)
			{
				if( plchipDevice.plchipPins.Values[i].Name.StartsWith("COL"))
				{
					if( plchipDevice.plchipPins.Values[i].Name == "COL1")
					{
						// Set the row 0 bit to the 1st column bit, is 0 if COL1 is not set.
						rowBit0 = plchipDevice.plchipPins.Values[i].Pin3;
					}
					// COL pins are the only ones that add to colBits; other pin names add nothing
					// to either mask.
					colBits |= (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					// Zero means "not found yet", so colAddress comes from the first COL pin whose
					// port address is nonzero.
					if( colAddress == 0)
					{
						colAddress = pGenerateTargetCode.GetPortAddress(plchipDevice.plchipPins.Values[i].Pin2);
					}
				}
				else if( plchipDevice.plchipPins.Values[i].Name.StartsWith("ROW"))
				{
					if( plchipDevice.plchipPins.Values[i].Name == "ROW1") 
					{
						data[0] = (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					}
					if( plchipDevice.plchipPins.Values[i].Name == "ROW2") 
					{
						data[1] = (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					}
					if( plchipDevice.plchipPins.Values[i].Name == "ROW3") 
					{ 
						data[2] = (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					}
					if( plchipDevice.plchipPins.Values[i].Name == "ROW4") 
					{
						data[3] = (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					}
					// Any pin whose name starts with ROW adds to rowBits, but only ROW1 to ROW4
					// set a data entry.
					rowBits |= (uint)(1 << plchipDevice.plchipPins.Values[i].Pin3);
					if( rowAddress == 0)
					{
						rowAddress = pGenerateTargetCode.GetPortAddress(plchipDevice.plchipPins.Values[i].Pin2);
					}
				}
			}
			// Each of the 20 table entries has five words and a key code. In each entry, exactly
			// one word has one row bit cleared, and all other words have every row bit set.
			// Entries step through ROW1 to ROW4 within word 0, then word 1, and so on up to word
			// 4. Example: with rows on bits 0 to 3, data is {1,2,4,8}; the '7' entry has word 0 =
			// 0x0000000E and words 1 to 4 = 0x0000000F.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("const uint32_t keypadConfigKeyData[] = {\n");
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'7',\n", data[1]|data[2]|data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'4',\n", data[0] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'1',\n", data[0] | data[1] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},13,\n",        data[0] | data[1] | data[2], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));                                                             
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'8',\n", data[0] | data[1] | data[2] | data[3], data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'5',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'2',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'0',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'9',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'6',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'3',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},8,\n",        data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'E',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'F',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[2] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'-',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[3], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'.',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2], data[0] | data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'A',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[1] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'B',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[2] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'C',\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[3]));
			stringBuilder.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'D'\n", data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2] | data[3], data[0] | data[1] | data[2]));
			stringBuilder.Append("};");
			pGenerateTargetCode.Write(stringBuilder.ToString());
			// Setting Length to 0 clears the builder so it can be reused for the configuration
			// struct.
			stringBuilder.Length = 0;
			stringBuilder.Append("const stKeypadConfig keypadConfig = {4,5,");
			// Rows are written as mask and then address, followed by a literal 0.
			stringBuilder.Append( string.Format("0x{0:X8},0x{1:X8},0,", rowBits, rowAddress));
			// The format indices put colAddress before colBits, the reverse of the row order.
			// rowBit0 follows and is 0 when there is no COL1 pin.
			stringBuilder.Append( string.Format("0x{1:X8},0x{0:X8},{2},", colBits, colAddress, rowBit0));
			stringBuilder.Append("50,500,150,keypadConfigKeyData};");
			pGenerateTargetCode.Write(stringBuilder.ToString());
			stringBuilder.Length = 0;
			return true;
		}

		/// <summary>
		/// Ladder main start code
		/// </summary>
		/// <param name="pGenerateTargetCode"></param>
		/// <returns></returns>
		internal override bool WriteLdMainStartInit(GenerateCCode pGenerateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			if( base.WriteLdMainStartInit( pGenerateTargetCode, deviceTypeList, index))
			{
				// Written after the base start code, and only when the base call succeeds.
				pGenerateTargetCode.Write("EZLadderKeypad_Init();");
				return true;
			}
			return false;
		}

		/// <summary>
		/// LDStop() function reset code.
		/// </summary>
		/// <param name="pGenerateTargetCode"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		internal override bool WriteLDStop_ResetCode( GenerateCCode pGenerateTargetCode, int index)
		{
			if( base.WriteLDStop_ResetCode(pGenerateTargetCode, index))
			{
				// Written after the base reset code, and only when the base call succeeds.
				pGenerateTargetCode.Write("EZLadderKeypad_Reset();");
				return true;
			}
			return false;
		}
		#endregion
	}
}

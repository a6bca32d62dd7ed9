/*
 * Generates the C declarations a keypad needs in firmware source. It reads the device's pins,
 * builds row and column bit masks and port addresses, then writes a constant key table followed by
 * a configuration struct that points at that table. The start-up and stop hooks add their keypad
 * init or reset call only when the base Device step succeeds. The table must be written before the
 * config struct, because the struct's last field names the table.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
	public class Keypad : Device
	{
		public Keypad(PlchipDevice plchipDevice) :
		base(plchipDevice)
		{
		}
		/// <summary>
		/// Returns false without writing anything of its own if the base step fails; otherwise it
		/// writes two C declarations and returns true.
		/// </summary>
		internal override bool WriteGlobalVarDefs(LDVerify.Compile.GenerateCCode pGenerateTargetCode, DeviceTypeList deviceTypeList, int index)
		{
			if(base.WriteGlobalVarDefs(pGenerateTargetCode, deviceTypeList, index) == false)
			   return false;
			// These hold the bit masks of every COL and ROW pin's Pin3 bit, and the port address
			// of the first COL and first ROW pin seen.
			UInt32 mapCols = 0;
			UInt32 mapRows = 0;
			UInt32 colPortAddress = 0;
			UInt32 rowPortAddress = 0;
			// Set from COL1's Pin3; stays 0 when no pin is named COL1.
			int rowAddress = 0;
			//figure out the row and column mappings, needed to detect keypad presses
			UInt32[] rowmap = { 0, 0, 0, 0 };
			// Pins are matched by name prefix, so any pin beginning with COL or ROW adds a bit,
			// including names beyond COL1 or ROW4.
			for(var i = 0; i < plchipDevice.plchipPins.Count; i++)
			{
				if(plchipDevice.plchipPins.Values[i].Name.StartsWith("COL"))
				{
					if(plchipDevice.plchipPins.Values[i].Name == "COL1")
					{					
						rowAddress = plchipDevice.plchipPins.Values[i].Pin3;
					}
					// Pin3 is used as a bit index, and C# masks a uint shift count to its low five
					// bits, so values must stay 0–31. Example: COL pins on Pin3 2 and 3 give
					// mapCols 0x0000000C.
					mapCols |= (((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3);
					// Only the first matching pin with a nonzero port address sets this, so every
					// COL pin is taken to share that port. A pin whose lookup returns 0 lets a
					// later pin try again.
					if(colPortAddress == 0)
					   colPortAddress = pGenerateTargetCode.GetPortAddress(plchipDevice.plchipPins.Values[i].Pin2);
				}
				if(plchipDevice.plchipPins.Values[i].Name.StartsWith("ROW"))
				{
					// Each rowmap slot holds one bit, for ROW1 to ROW4 in order; a row with no pin
					// leaves its slot 0.
					if(plchipDevice.plchipPins.Values[i].Name == "ROW1")
					{					
						rowmap[0] = ((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3;
					}
					if(plchipDevice.plchipPins.Values[i].Name == "ROW2")
					{						
						rowmap[1] = ((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3;
					}
					if(plchipDevice.plchipPins.Values[i].Name == "ROW3")
					{					
						rowmap[2] = ((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3;
					}
					if(plchipDevice.plchipPins.Values[i].Name == "ROW4")
					{					
						rowmap[3] = ((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3;
					}

					// mapRows gets every ROW pin's bit, even when its name is not ROW1 to ROW4.
					mapRows |= (((UInt32)1) << plchipDevice.plchipPins.Values[i].Pin3);
					if(rowPortAddress == 0)
					   rowPortAddress = pGenerateTargetCode.GetPortAddress(plchipDevice.plchipPins.Values[i].Pin2);
				}
			}
			var sb = new System.Text.StringBuilder();
			// Twenty entries follow, each with five masks and a key code. In each entry four masks
			// hold all row bits, and one slot has a single row bit cleared. The slot (0–4) and the
			// cleared row (ROW1–ROW4) pick the key, giving 5 × 4 = 20 keys. Example: ROW1–ROW4 on
			// bits 2–5 make rowmap 0x4, 0x8, 0x10, 0x20, so the '7' entry begins 0x00000038
			// followed by four 0x0000003C.
			sb.Append("const uint32_t keypadConfigKeyData[] = {\n");
			// Slot 0 with ROW1 cleared; the next three entries clear ROW2, ROW3 and ROW4 in the
			// same slot.
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'7',\n", rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'4',\n", rowmap[0] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'1',\n", rowmap[0] | rowmap[1] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			// This key code, like the 8 further down, is written as a plain number instead of a
			// quoted character.
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},13,\n", rowmap[0] | rowmap[1] | rowmap[2],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			// From here each group of four entries moves the cleared row to the next slot, in the
			// same ROW1 to ROW4 order.
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'8',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'5',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'2',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'0',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'9',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'6',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'3',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},8,\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'E',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'F',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'-',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'.',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'A',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[1] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'B',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[2] | rowmap[3]));
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'C',\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[3]));
			// The final entry has no trailing comma before the closing brace.
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0x{2:X8},0x{3:X8},0x{4:X8},'D'\n", rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2] | rowmap[3],
			                        rowmap[0] | rowmap[1] | rowmap[2]));
			sb.Append("};");
			// Written first so the config struct below can reference keypadConfigKeyData by name.
			pGenerateTargetCode.Write(sb.ToString());

			// Clears the builder so the struct text starts empty.
			sb.Length = 0;
			// The leading 4 and 5 match the four row masks and the five slots per table entry.
			sb.Append("const stKeypadConfig keypadConfig = {4,5,");
			sb.Append(string.Format("0x{0:X8},0x{1:X8},0,", mapRows, rowPortAddress));
			// The format indices are swapped here, so the column port address is written before
			// the column mask. This is the reverse of the row pair on the line above.
			sb.Append(string.Format("0x{1:X8},0x{0:X8},{2},", mapCols, colPortAddress, rowAddress));
			sb.Append("50,500,150,keypadConfigKeyData};");
			pGenerateTargetCode.Write(sb.ToString());
			sb.Length = 0;
			return true;
		}
		internal override bool WriteLdMainStartInit(LDVerify.Compile.GenerateCCode pGenerateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
		{
			// The init call is emitted only when the base start-up code was written; a false from
			// the base is passed on unchanged.
			if(base.WriteLdMainStartInit(pGenerateTargetCode, deviceTypeList, index, plchipConfig))
			{
				pGenerateTargetCode.Write("EZLadderKeypad_Init();");
				return true;
			}
			return false;
		}
		internal override bool WriteLDStop_ResetCode(LDVerify.Compile.GenerateCCode pGenerateTargetCode, int index)
		{
			// Same rule as start-up: the reset call depends on the base result.
			if(base.WriteLDStop_ResetCode(pGenerateTargetCode, index))
			{
				pGenerateTargetCode.Write("EZLadderKeypad_Reset();");
				return true;
			}
			return false;
		}
	}
}

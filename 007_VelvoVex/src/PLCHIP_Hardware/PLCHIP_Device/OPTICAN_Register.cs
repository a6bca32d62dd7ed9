/*
 * Parses OptiCAN network address strings (CAN_IN or CAN_OUT, with an optional node ID, a register
 * number and an optional broadcast letter) and holds the parsed result with its VarDef. Callers
 * run a ParseAddrReg overload first and, on success, pass its ref outputs to the constructor. The
 * Registers enum gives fixed register codes display names.
 */
using System;
using Telvotec;
using Telvotec.LDDLL;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
	internal class OptiCAN_Register
	{
		/// <summary>
		/// Fixed register codes near the top of the 0–255 range; the twelve broadcast triggers
		/// count down from 0xFC to 0xF1.
		/// </summary>
		internal enum Registers
		{
			[StringValue("CAN Rx Errors")]
			CanRxErrors = 0xBD,
			[StringValue("CAN Tx Errors")]
			CanTxErrors = 0xBE,
			[StringValue("Node Status")]
			NodeStatus = 0xBF,
			[StringValue("Node ID")]
			NodeID = 0xFF,
			[StringValue("Serial Number")]
			SerialNumber = 0xFE,
			[StringValue("Broadcast Interval")]
			BroadcastInterval = 0xFD,
			[StringValue("Broadcast Trigger 0")]
			BroadcastTrigger0 = 0xFC,
			[StringValue("Broadcast Trigger 1")]
			BroadcastTrigger1 = 0xFB,
			[StringValue("Broadcast Trigger 2")]
			BroadcastTrigger2 = 0xFA,
			[StringValue("Broadcast Trigger 3")]
			BroadcastTrigger3 = 0xF9,
			[StringValue("Broadcast Trigger 4")]
			BroadcastTrigger4 = 0xF8,
			[StringValue("Broadcast Trigger 5")]
			BroadcastTrigger5 = 0xF7,
			[StringValue("Broadcast Trigger 6")]
			BroadcastTrigger6 = 0xF6,
			[StringValue("Broadcast Trigger 7")]
			BroadcastTrigger7 = 0xF5,
			[StringValue("Broadcast Trigger 8")]
			BroadcastTrigger8 = 0xF4,
			[StringValue("Broadcast Trigger 9")]
			BroadcastTrigger9 = 0xF3,
			[StringValue("Broadcast Trigger 10")]
			BroadcastTrigger10 = 0xF2,
			[StringValue("Broadcast Trigger 11")]
			BroadcastTrigger11 = 0xF1
		}

		internal bool IsInput;

		/// <summary>
		/// -1 when the address string carried no node ID.
		/// </summary>
		internal int nodeId;

		internal int registerNumber;

		/// <summary>
		/// '\0' when no broadcast suffix was given, otherwise 'N', 'I', 'C' or 'B'.
		/// </summary>
		internal char broadcastType;

		internal VarDef varDef;

		/// <summary>
		/// Returns false on any malformed address, possibly after writing some ref outputs. After
		/// the case-sensitive "CAN_" prefix the rest is upper-cased, and the accepted shapes are
		/// IN.reg, IN.node.reg, OUT.reg, OUT.reg.type and OUT.node.reg.type; "CAN_out.5.12.b" gives
		/// fIn false, nodeId 5, regNum 12, broadcastType 'B'.
		/// </summary>
		internal static bool ParseAddrReg(string addrReg, enumVariableType varType, ref bool fIn, ref int nodeId, ref int regNum, ref char broadcastType)
		{
			int num;
			string[] array;
			if (addrReg.StartsWith("CAN_"))
			{
				string str = addrReg.Substring(4).ToUpper();
				char[] chr = new char[1] { '.' };
				array = str.Split(chr);
				if (array.Length >= 2 && array.Length <= 4)
				{
					num = 0;
					int num1 = num;
					num = num1 + 1;
					string str2 = array[num1];
					if (string.Compare(str2, "IN") != 0)
					{
						if (string.Compare(str2, "OUT") != 0)
						{
							return false;
						}
						fIn = false;
					}
					else
					{
						fIn = true;
					}
					// A coil cannot be mapped to an input.
					if (varType == enumVariableType.Coil && fIn)
					{
						return false;
					}
					// Part count alone decides whether a node ID is present, so "CAN_IN.3.7" reads
					// node 3 and register 7, while "CAN_IN.7" gets node -1.
					if (!fIn && array.Length == 4 || fIn && array.Length == 3)
					{
						num1 = num;
						num = num1 + 1;
						if (!int.TryParse(array[num1], out nodeId))
						{
							return false;
						}
					}
					else
					{
						nodeId = -1;
					}
					num1 = num;
					num = num1 + 1;
					// Register numbers above 255 are rejected.
					if (int.TryParse(array[num1], out regNum) && regNum <= 255)
					{
						if (array.Length == num)
						{
							broadcastType = '\0';
						}
						else if (array.Length != num + 1 || array[num].Length == 0)
						{
							if (array.Length > num)
							{
								return false;
							}
						}
						else
						{
							// Only the suffix's first letter counts, so "BCAST" yields 'B'.
							if (array[num][0] != 'N')
							{
								if (array[num][0] != 'I')
								{
									if (array[num][0] != 'C')
									{
										if (array[num][0] != 'B')
										{
											return false;
										}
										else
										{
											broadcastType = 'B';
										}
									}
									else
									{
										broadcastType = 'C';
									}
								}
								else
								{
									broadcastType = 'I';
								}
							}
							else
							{
								broadcastType = 'N';
							}
							num = num + 1;
							if (array.Length > num)
							{
								return false;
							}
						}
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Takes the address string and variable type from the VarDef.
		/// </summary>
		internal static bool ParseAddrReg(VarDef varDef, ref bool fIn, ref int nodeId, ref int regNum, ref char broadcastType)
		{
			return OptiCAN_Register.ParseAddrReg(varDef.sNetworkAddrReg, varDef.varType, ref fIn, ref nodeId, ref regNum, ref broadcastType);
		}

		internal OptiCAN_Register(bool fIn, int nodeId, int registerNumber, char broadcastType, VarDef varDef)
		{
			this.IsInput = fIn;
			this.nodeId = nodeId;
			this.registerNumber = registerNumber;
			this.broadcastType = broadcastType;
			this.varDef = varDef;
		}
	}
}

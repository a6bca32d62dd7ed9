using System;
using System.Collections.Generic;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;
using Telvotec.Util;
using Telvotec.Communications;

namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
	/// <summary>
	/// A register and its linked variable on an OptiCAN network node.
	/// </summary>
	class OptiCAN_Register
	{
        internal bool fIn;
        internal int nodeId;
        internal int registerNumber;
        internal char broadcastType;
        internal VarDef varDef;

        /// <summary>
        /// Parse the address/register portion of a network address into its parts.
        /// The address starts with "CAN_", followed by IN or OUT, an optional node number,
        /// the register number and an optional broadcast type, separated by dots.
        /// </summary>
        /// <param name="addrReg">The address/register portion of the network address.</param>
        /// <param name="varType">The type of variable being parsed.</param>
		/// <param name="fIn">Set to true for an IN register, false for an OUT register.</param>
        /// <param name="nodeId">The node number, or -1 when the address carries none.</param>
		/// <param name="regNum">This is the register number being parsed.</param>
        /// <param name="broadcastType">This is the broadcast type.  This value is '\0' when none is given, otherwise 'N', 'I', 'C' or 'B'; any other value makes parsing fail.</param>
        internal static bool ParseAddrReg(string addrReg, enumVariableTypes varType, ref bool fIn, ref int nodeId, ref int regNum, ref char broadcastType)
        {
            if (!addrReg.StartsWith("CAN_"))
                return false;
            
            // The prefix is stripped before upper-casing, so "CAN_" itself must be upper case
            // while the rest of the address may be any case.
            addrReg = addrReg.Substring(4).ToUpper();
            string[] splits = addrReg.Split('.');

            // Fewer than two parts cannot hold a direction and a register; more than four cannot
            // fit direction, node, register and broadcast.
            if (splits.Length < 2 || splits.Length > 4)
                return false;

            int iSplit = 0;
            if (String.Compare(splits[iSplit], "IN") == 0)
                fIn = true;
            else if (String.Compare(splits[iSplit], "OUT") == 0)
                fIn = false;
            else
                return false;

            iSplit++;

            // An analog input variable may only be bound to an OUT register.
            if (varType == (enumVariableTypes.Analog | enumVariableTypes.Input))
            {
                if (fIn)
                    return false;
            }

            // Part count decides whether a node number is present: OUT carries one when there are
            // four parts (OUT.node.reg.bcast), IN when there are three (IN.node.reg). So "IN.5.7"
            // reads as node 5, register 7, and an IN address can never carry a broadcast type.
            if ((!fIn && splits.Length == 4) || (fIn && splits.Length == 3))
            {
                if (!int.TryParse(splits[iSplit++], out nodeId))
                    return false;
            }
            else
            {
                // Fields already parsed stay written when a later step returns false.
                nodeId = -1;
            }

            // Register numbers above 0xff are rejected; negative numbers pass this check.
            if (!int.TryParse(splits[iSplit++], out regNum) || regNum > 0xff)
                return false;

            if (splits.Length == iSplit)
                broadcastType = '\0';
            else if (splits.Length == iSplit + 1 && splits[iSplit].Length > 0)
            {
                // Only the first character of the broadcast part is checked, so "NONE" and "N"
                // both give 'N'.
                if (splits[iSplit][0] == 'N')
                    broadcastType = 'N';
                else if (splits[iSplit][0] == 'I')
                    broadcastType = 'I';
                else if (splits[iSplit][0] == 'C')
                    broadcastType = 'C';
                else if (splits[iSplit][0] == 'B')
                    broadcastType = 'B';
                else
                    return false;
                iSplit++;
            }

            // Catches an IN address with four parts, where the broadcast branch above is skipped
            // and a part is left over.
            if (splits.Length > iSplit)
                return false;

            return true;
        }

        /// <summary>
        /// Parse the address/register portion of a variable's network address into its parts.
        /// </summary>
        /// <param name="varDef">The varDef use source of the address/register parsing.</param>
		/// <param name="fIn">Set to true for an IN register, false for an OUT register.</param>
        /// <param name="nodeId">The node number, or -1 when the address carries none.</param>
		/// <param name="regNum">This is the register number being parsed.</param>
        /// <param name="broadcastType">This is the broadcast type.  This value is '\0' when none is given, otherwise 'N', 'I', 'C' or 'B'; any other value makes parsing fail.</param>
        internal static bool ParseAddrReg(VarDef varDef, ref bool fIn, ref int nodeId, ref int regNum, ref char broadcastType)
        {
            return ParseAddrReg(varDef.sNetworkAddrReg, varDef.VarType, ref fIn, ref nodeId, ref regNum, ref broadcastType);
        }

        internal OptiCAN_Register(bool fIn, int nodeId, int registerNumber, char broadcastType, VarDef varDef)
        {
            this.fIn = fIn;
            this.nodeId = nodeId;
            this.registerNumber = registerNumber;
            this.broadcastType = broadcastType;
            this.varDef = varDef;
        }

        internal enum Registers : int
        {
            [StringValueAttribute("CAN Rx Errors")]CanRxErrors = 0xbd,
            [StringValueAttribute("CAN Tx Errors")]CanTxErrors = 0xbe,
            [StringValueAttribute("Node Status")]NodeStatus = 0xbf,
            [StringValueAttribute("Node ID")]NodeID = 0xff,
            [StringValueAttribute("Serial Number")]SerialNumber = 0xfe,
            [StringValueAttribute("Broadcast Interval")]BroadcastInterval = 0xfd,
            [StringValueAttribute("Broadcast Trigger 0")] BroadcastTrigger0 = 0xfc,
            [StringValueAttribute("Broadcast Trigger 1")]BroadcastTrigger1 = 0xfb,
            [StringValueAttribute("Broadcast Trigger 2")]BroadcastTrigger2 = 0xfa,
            [StringValueAttribute("Broadcast Trigger 3")]BroadcastTrigger3 = 0xf9,
            [StringValueAttribute("Broadcast Trigger 4")]BroadcastTrigger4 = 0xf8,
            [StringValueAttribute("Broadcast Trigger 5")]BroadcastTrigger5 = 0xf7,
            [StringValueAttribute("Broadcast Trigger 6")]BroadcastTrigger6 = 0xf6,
            [StringValueAttribute("Broadcast Trigger 7")]BroadcastTrigger7 = 0xf5,
            [StringValueAttribute("Broadcast Trigger 8")]BroadcastTrigger8 = 0xf4,
            [StringValueAttribute("Broadcast Trigger 9")]BroadcastTrigger9 = 0xf3,
            [StringValueAttribute("Broadcast Trigger 10")]BroadcastTrigger10 = 0xf2,
            [StringValueAttribute("Broadcast Trigger 11")]BroadcastTrigger11 = 0xf1
        }
	}

    /// <summary>
    /// Registers of one node, keyed and kept sorted by register number.
    /// </summary>
    class OptiCAN_Registers : SortedList<int, OptiCAN_Register>
    {
        internal bool Add(bool fIn, int nodeId, int registerNumber, char broadcastType, VarDef varDef)
        {
            // A register number may be linked to only one variable per node; a duplicate returns
            // false and keeps the first entry.
            if (ContainsKey(registerNumber))
                return false;

            Add(registerNumber, new OptiCAN_Register(fIn, nodeId, registerNumber, broadcastType, varDef));
            return true;
        }
    }

    /// <summary>
    /// Register sets keyed by node number, sorted ascending; addresses with no node share key -1.
    /// </summary>
    class OptiCAN_NodesRegisters : SortedList<int, OptiCAN_Registers>
    {
        internal bool Add(bool fIn, int nodeId, int registerNumber, char broadcastType, VarDef varDef)
        {
            OptiCAN_Registers opticanRegisters;

            // The first register seen for a node creates that node's set.
            if (!ContainsKey(nodeId))
            {
                opticanRegisters = new OptiCAN_Registers();
                this.Add(nodeId, opticanRegisters);
            }
            else
            {
                opticanRegisters = this[nodeId];
            }

            return opticanRegisters.Add(fIn, nodeId, registerNumber, broadcastType, varDef);
        }
    }
}

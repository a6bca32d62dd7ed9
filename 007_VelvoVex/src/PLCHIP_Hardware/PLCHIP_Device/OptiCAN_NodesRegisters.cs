/*
 * Two-level sorted index of register definitions: the outer list maps a node id to that node's
 * registers, and the inner list maps a register number to one OptiCAN_Register. The outer Add
 * creates a node's inner list on first use and then delegates to it.
 */
namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device
{
  using Telvotec.LDDLL;

  using System;
  using System.Collections.Generic;

  internal class OptiCAN_Registers : SortedList<Int32, OptiCAN_Register>
  {
    internal bool Add(Boolean fIn, Int32 nodeId, Int32 registerNumber, char broadcastType, VarDef varDef)
    {
      // A register number already present on the same node is rejected with false, and the
      // existing entry is kept.
      if (ContainsKey(registerNumber))
      {
        return false;
      }
      else
      {
        Add(registerNumber, new OptiCAN_Register(fIn, nodeId, registerNumber, broadcastType, varDef));
      }

      return true;
    }
  }

  internal class OptiCAN_NodesRegisters : SortedList<Int32, OptiCAN_Registers>
  {
    internal bool Add(Boolean fIn, Int32 nodeId, Int32 registerNumber, char broadcastType, VarDef varDef)
    {
      OptiCAN_Registers optiCAN_registers;

      if (!ContainsKey(nodeId))
      {
        optiCAN_registers = new OptiCAN_Registers();
        Add(nodeId, optiCAN_registers);
      }
      else
      {
        optiCAN_registers = this[nodeId];
      }

      return optiCAN_registers.Add(fIn, nodeId, registerNumber, broadcastType, varDef);
    }
  }
}

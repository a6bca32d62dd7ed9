/*
 * Models one OptiCAN node as a 256-slot register table indexed by register number, mirrors it into
 * a WinForms ListView and reports each stored change to the owning device form. The constructor
 * fills the shared slots 188-192 and 241-255, and derived devices then add their own slots, so
 * every lookup treats an empty slot as an unsupported register. Every setter stores the value,
 * refreshes the row that DisplayRegisters linked to the register and, for most registers, calls
 * deviceForm.HandleRegister. Outside monitor mode, the flag-checked setter and _SetRegisterValue
 * send a changed value below 192 as a CAN RegisterValue message when its bit is set in the
 * matching BroadcastTrigger register.
 */
using System;
using System.Windows.Forms;
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN {
  public class OptiCAN_Device {
    protected bool monitor;  //flag indicating if broadcast messages should be sent, Nodes turn off when set by monitor
    protected ICanMainForm canMainForm;
    protected OptiCAN_DeviceForm deviceForm;
    protected bool fDevice;
    /// <summary>
    /// Indexed by the integer value of a register enum, and every getter and setter checks the slot
    /// for null before use; a value outside 0-255 makes the index throw IndexOutOfRangeException.
    /// </summary>
    protected OptiCAN_Register[] optiCanRegisters;

    public OptiCAN_Device(ICanMainForm canMainForm, OptiCAN_DeviceForm deviceForm, bool fDevice, byte nodeId, uint serialNumber, bool fMonitor) {
      this.canMainForm = canMainForm;
      this.deviceForm = deviceForm;
      this.fDevice = fDevice;
      monitor = fMonitor;

      // create OptiCanRegister array and put in base register types
      // this allows us to call GetOptiCanRegister etc without have to worry if register is created
      optiCanRegisters = new OptiCAN_Register[256];
      // NodeId and SerialNumber sit in read-only slots 255 and 254, and the NodeId and
      // SerialNumber properties read them back from the table rather than from fields.
      optiCanRegisters[255] = new OptiCAN_Register(OptiCANMessage.enumRegisters.NodeId, 
        OptiCAN_Register.enumFlags.ReadOnly, nodeId);
      optiCanRegisters[254] = new OptiCAN_Register(OptiCANMessage.enumRegisters.SerialNumber, 
        OptiCAN_Register.enumFlags.ReadOnly, serialNumber);
      // Monitor mode starts with a BroadcastInterval of 1000, otherwise 0; nothing in this class
      // reads the value after storing it.
      if(fMonitor) {
        optiCanRegisters[253] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastInterval, 
          OptiCAN_Register.enumFlags.ReadWrite, 1000);
      }
      else {
        optiCanRegisters[253] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastInterval, 
          OptiCAN_Register.enumFlags.ReadWrite, 0);
      }
      // Slots 252 down to 241 hold twelve trigger bitfields, one for each block of 16 registers
      // below 192, which CheckRegisterBroadcast consults.
      optiCanRegisters[252] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger0,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[251] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger1,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[250] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger2,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[249] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger3,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[248] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger4,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[247] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger5,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[246] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger6,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[245] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger7,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[244] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger8,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[243] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger9,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[242] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger10,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      // setup BroadcastTrigger11 separately
      optiCanRegisters[241] = new OptiCAN_Register(OptiCANMessage.enumRegisters.BroadcastTrigger11,
        OptiCAN_Register.enumFlags.ReadWrite, 0x40000000);
      // Of the status and test registers in slots 188-192, only Test and CanRxErrors are writable
      // through the flag-checked SetRegisterValue.
      optiCanRegisters[192] = new OptiCAN_Register(OptiCANMessage.enumRegisters.Test,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[191] = new OptiCAN_Register(OptiCANMessage.enumRegisters.NodeStatus,
        OptiCAN_Register.enumFlags.ReadOnly, 0);
      optiCanRegisters[190] = new OptiCAN_Register(OptiCANMessage.enumRegisters.CanTxErrors,
        OptiCAN_Register.enumFlags.ReadOnly, 0);
      optiCanRegisters[189] = new OptiCAN_Register(OptiCANMessage.enumRegisters.CanRxErrors,
        OptiCAN_Register.enumFlags.ReadWrite, 0);
      optiCanRegisters[188] = new OptiCAN_Register(OptiCANMessage.enumRegisters.TestResponse,
        OptiCAN_Register.enumFlags.ReadOnly, 0);
    }

    public bool Monitor {
      get { return monitor; }
    }

    public byte NodeId {
      get { return (byte)optiCanRegisters[255].Value; }
    }

    public bool IsDevice {
      get { return fDevice; }
    }

    public uint SerialNumber {
      get { return optiCanRegisters[254].Value; }
    }

    /// <summary>
    /// The base device has no type and throws here, so a concrete device overrides this before
    /// anything reads it.
    /// </summary>
    public virtual uint NodeType {
      get { throw new Exception("NodeType not implemented"); }
    }

    /// <summary>
    /// Copies the slot's value into value and returns true; for an empty slot it leaves value
    /// untouched and returns false.
    /// </summary>
    public bool GetRegisterValue(OptiCANMessage.enumRegisters reg, ref uint value) {
      if(optiCanRegisters[(int)reg] != null) {
        value = optiCanRegisters[(int)reg].Value;
        return true;
      }
      return false;
    }

    public bool SetRegisterValue(OptiCANMessage.enumRegisters reg, uint value) {
      int ireg = (int)reg;
      // ReadOnly is 0, so the mask test passes only for registers created with ReadWrite.
      if(optiCanRegisters[ireg] != null
        && ((optiCanRegisters[ireg].Flags & OptiCAN_Register.enumFlags.ReadWrite) != 0)) {

        // we check before setting value
        CheckRegisterBroadcast(reg, value, optiCanRegisters[ireg].Value);
        optiCanRegisters[ireg].Value = value;
        // listViewItem is set only after DisplayRegisters has run; before that only the stored
        // value changes. Column 2 shows hex, so 255 appears as 0xFF.
        if(optiCanRegisters[ireg].listViewItem != null) {
          optiCanRegisters[ireg].listViewItem.SubItems[2].Text = String.Format("0x{0:X}", optiCanRegisters[ireg].Value);
        }
        deviceForm.HandleRegister(reg, value, false);
        return true;
      }
      return false;
    }

    // We skip CanRegisterBroadcast - SetRegisterValue called when monitor recv broadcast message
    public bool SetRegisterValue(OptiCANMessage.enumRegisters reg, uint value, OptiCANMessage.enumDirection dir) {
      // This overload never reads dir or the read-only flag and never broadcasts, so a value
      // received from the bus can fill any existing slot.
      int ireg = (int)reg;
      if(optiCanRegisters[ireg] != null) {
        optiCanRegisters[ireg].Value = value;
        if(optiCanRegisters[ireg].listViewItem != null) {
          optiCanRegisters[ireg].listViewItem.SubItems[2].Text = String.Format("0x{0:X}", optiCanRegisters[ireg].Value);
        }
        deviceForm.HandleRegister(reg, value, false);
        return true;
      }
      return false;
    }

    // This was called from frm for handling broadcast messages
    public bool _SetRegisterValue(OptiCANMessage.enumRegisters reg, uint value) {
      int ireg = (int)reg;

      if(optiCanRegisters[ireg] != null) {
        // CheckRegisterBroadcast also returns at once in monitor mode, so this guard only saves
        // the call.
        if(!Monitor) {
          CheckRegisterBroadcast(reg, value, optiCanRegisters[ireg].Value);
        }
        optiCanRegisters[ireg].Value = value;

        if(optiCanRegisters[ireg].listViewItem != null) {
          optiCanRegisters[ireg].listViewItem.SubItems[2].Text = String.Format("0x{0:X}", optiCanRegisters[ireg].Value);
        }
        // NodeStatus still gets its stored value and row refreshed; only the form notification is
        // skipped.
        if(reg != OptiCANMessage.enumRegisters.NodeStatus) { // lots of registers sent
          deviceForm.HandleRegister(reg, value, false);
        }
        return true;
      }
      return false;
    }

    private void CheckRegisterBroadcast(OptiCANMessage.enumRegisters reg, uint newVal, uint oldVal) {
      int brIndex;
      uint bitfield = 0;

      if(Monitor) {
        return;
      }
      // An unchanged value sends nothing, which is why callers run this before overwriting the old
      // value.
      if(newVal == oldVal) {
        return;
      }

      // test bitfield broadcast flags & broadcast
      if((int)reg < 192) {
        // Each trigger register covers 16 registers with two bits apiece, and only the lower bit
        // of each pair is tested. Example: reg 20 gives 252 - 20/16 = 251 (BroadcastTrigger1) and
        // bit 20 % 16 * 2 = 8; reg 191 gives slot 241 and bit 30, the 0x40000000 set in
        // BroadcastTrigger11 by default, so slot 191 (NodeStatus) is broadcast on change from the
        // start.
        brIndex = (252 - (int)reg / 16);
        // Shift binds tighter than &, so this tests (bitfield >> n) & 1.
        if(GetRegisterValue((OptiCANMessage.enumRegisters)brIndex, ref bitfield) && ((bitfield >> ((int)reg % 16 * 2) & 0x1) != 0)) {
          // The message carries this node's id, direction Out, the register number as a byte and
          // the new value.
          canMainForm.WriteCanMessage(new OptiCANMessage(this.NodeId, OptiCANMessage.enumDirection.Out,
            OptiCANMessage.enumCommands_11Bit.RegisterValue,
            (byte)reg, 0x00, newVal));
        }
      }
    }

    /// <summary>
    /// DisplayRegisters uses this for the first column; derived devices override it to name their
    /// own low-numbered registers.
    /// </summary>
    public virtual string GetRegisterName(OptiCANMessage.enumRegisters reg) {
      return reg.ToString();
    }

    /// <summary>The register a row of <see cref="DisplayRegisters"/> shows.</summary>
    public OptiCANMessage.enumRegisters GetRegister(ListViewItem item) {
      // Works only on rows added by DisplayRegisters, whose Tag is the register object; any other
      // Tag makes the cast throw.
      return ((OptiCAN_Register)item.Tag).Register;
    }

    /// <summary>Display all of the registers supported by this device in using a ListView.</summary>
    /// <remarks>Does nothing if there are one or more items already in the ListView.</remarks>
    public void DisplayRegisters(ListView listView) {
      if(listView.Items.Count == 0) {
        // Rows are added in slot order, so a device's own registers from slot 0 come before the
        // shared ones.
        for(int i = 0; i < optiCanRegisters.Length; i++) {
          if(optiCanRegisters[i] != null) {
            var item = listView.Items.Add(GetRegisterName(optiCanRegisters[i].Register));
            item.SubItems.Add(optiCanRegisters[i].Flags.ToString());
            item.SubItems.Add(String.Format("0x{0:X}", optiCanRegisters[i].Value));
            // Tag and listViewItem link row and register both ways, so GetRegister can map a row
            // back and the setters can refresh it.
            item.Tag = optiCanRegisters[i];
            optiCanRegisters[i].listViewItem = item;
          }
        }
      }
    }

    /// <summary>
    /// One table entry: the register number it answers to, whether the flag-checked setter may
    /// write it, its current value and, once displayed, its ListView row.
    /// </summary>
    protected class OptiCAN_Register {
      /// <summary>
      /// ReadOnly is 0, so it marks the absence of the ReadWrite bit rather than a bit of its own.
      /// </summary>
      [FlagsAttribute]
      public enum enumFlags { ReadOnly = 0, ReadWrite = 0x01 }
      public OptiCANMessage.enumRegisters Register;
      public enumFlags Flags;
      public uint Value;
      public ListViewItem listViewItem;

      /// <summary>
      /// Shortcut for a read-write register holding 0.
      /// </summary>
      public OptiCAN_Register(OptiCANMessage.enumRegisters reg) {
        this.Register = reg;
        this.Flags = enumFlags.ReadWrite;
        this.Value = 0;
      }

      public OptiCAN_Register(OptiCANMessage.enumRegisters reg, enumFlags flags, uint val) {
        this.Register = reg;
        this.Flags = flags;
        this.Value = val;
      }
    }
  }
}

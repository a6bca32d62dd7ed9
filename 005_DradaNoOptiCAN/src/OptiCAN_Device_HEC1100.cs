/*
 * Defines the HEC1100 node by adding thirteen I/O and PWM registers in slots 0-12 of the base
 * register table and naming them for display. Because they share that table, the base setters,
 * display and broadcast logic handle them unchanged, all within the BroadcastTrigger0 block.
 */
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN {
  public class OptiCAN_Device_HEC1100 : OptiCAN_Device {

    /// <summary>
    /// Values run 0 to 12 in order and are cast to OptiCANMessage.enumRegisters for use as slot
    /// indexes, so reordering this enum moves registers to other slots and changes their broadcast
    /// bits.
    /// </summary>
    public enum enumRegisters {
      //read only
      DigitalInputs = 0,
      //read/write
      DigitalOutputs,
      //read only
      OutputErrorStatus,
      //read/write
      OutputMode,
      PwmFrequencyA,
      PwmFrequencyB,
      PwmPolarity,
      Pwm0DutyCycle,
      Pwm1DutyCycle,
      Pwm2DutyCycle,
      Pwm3DutyCycle,
      Pwm4DutyCycle,
      Pwm5DutyCycle
    }

    /// <summary>
    /// Always passes true as fDevice; the base constructor runs first, so the shared slots exist
    /// before these are added.
    /// </summary>
    public OptiCAN_Device_HEC1100(ICanMainForm canMainForm, OptiCAN_DeviceForm deviceForm, byte nodeId, uint serialNumber, bool fMonitor)
      : base(canMainForm, deviceForm, true, nodeId, serialNumber, fMonitor) {
      // Inputs and error status are read-only, so only the received-value setters change them.
      // Example: Pwm5DutyCycle is slot 12, so a change to it is broadcast when bit 24 of
      // BroadcastTrigger0 is set.
      optiCanRegisters[(int)enumRegisters.DigitalInputs] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.DigitalInputs,
        OptiCAN_Register.enumFlags.ReadOnly, 0x00);
      optiCanRegisters[(int)enumRegisters.DigitalOutputs] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.DigitalOutputs,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.OutputErrorStatus] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.OutputErrorStatus,
        OptiCAN_Register.enumFlags.ReadOnly, 0x00);
      optiCanRegisters[(int)enumRegisters.OutputMode] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.OutputMode,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.PwmFrequencyA] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.PwmFrequencyA,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.PwmFrequencyB] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.PwmFrequencyB,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.PwmPolarity] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.PwmPolarity,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm0DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm0DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm1DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm1DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm2DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm2DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm3DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm3DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm4DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm4DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
      optiCanRegisters[(int)enumRegisters.Pwm5DutyCycle] = new OptiCAN_Register((OptiCANMessage.enumRegisters)enumRegisters.Pwm5DutyCycle,
        OptiCAN_Register.enumFlags.ReadWrite, 0x00);
    }

    public override string GetRegisterName(OptiCANMessage.enumRegisters reg) {
      int ireg = (int)reg;
      // Numbers below 128 are named from this device's enum, and an undefined one such as 13 comes
      // back as "13" from Enum.ToString; higher numbers use the base name.
      if(ireg < 128) {
        return ((enumRegisters)ireg).ToString();
      }
      else {
        return base.GetRegisterName(reg);
      }
    }

    /// <summary>
    /// Fixed type code that replaces the base getter, which throws.
    /// </summary>
    public override uint NodeType {
      get { return 0x3001; }
    }
  }
}

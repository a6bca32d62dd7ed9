/*
 * Groups register definitions into four named tables, each sorted by an integer key. Flags mark a
 * register as 16-bit, one half of a 32-bit value, or a timer. Result codes carry display text
 * through `StringValue` attributes.
 */
using System;
using System.Collections.Generic;
using Telvotec.Util;

namespace Telvotec.EZLadder.LDVerify
{
    /// <summary>
    /// `SortedList` keeps the keys in ascending order, and the internal constructor means only this
    /// assembly creates tables.
    /// </summary>
    public class ModbusRegisters : SortedList<int, ModbusRegister>
    {
        internal ModbusRegisters()
        {
        }
    }

    public class ModbusRegisterList : Dictionary<string, ModbusRegisters>
    {
        /// <summary>
        /// All four tables exist from construction, and the named properties below look them up by
        /// these same keys.
        /// </summary>
        internal ModbusRegisterList()
        {
            Add("Coils", new ModbusRegisters());
            Add("Inputs", new ModbusRegisters());
            Add("InputRegisters", new ModbusRegisters());
            Add("HoldingRegisters", new ModbusRegisters());
        }

        public ModbusRegisters Coils { get { return this["Coils"]; } }
        public ModbusRegisters Inputs { get { return this["Inputs"]; } }
        public ModbusRegisters InputRegisters { get { return this["InputRegisters"]; } }
        public ModbusRegisters HoldingRegisters { get { return this["HoldingRegisters"]; } }


        /// <summary>
        /// Each base is followed by a length of 10000, so the coil range spans 10001 through 20000,
        /// and so on.
        /// </summary>
        private int coilBase = 10001;
        private int coilLength = 10000;
        private int inputBase = 20001;
        private int inputLength = 10000;
        private int inputRegisterBase = 30001;
        private int inputRegisterLength = 10000;
        private int holdingRegisterBase = 40001;
        private int holdingRegisterLength = 10000;
    }

    [Flags]
    public enum ModbusRegisterFlags
    {
        /// <summary>
        /// Zero means no width flag is set, so `HasFlag(Reg16Bits)` is true for every value.
        /// </summary>
        Reg16Bits = 0,
        Reg32BitsLsb = 0x10000,
        Reg32BitsMsb = 0x20000,
        RegTimer = 0x40000
    }

    public class ModbusRegister
    {
        public int registerOffset;
        public ModbusRegisterFlags registerFlags;
    }

    public enum ModbusRegisterReturn
    {
        Ok,
        /// <summary>
        /// Display text for each failure code; `Ok` has none.
        /// </summary>
        [StringValue("Register is already defined")]
        RegisterAlreadyDefined,
        [StringValue("Unknown register type")]
        UnknownRegisterType,
        [StringValue("Invalid modbus register")]
        InvalidModbusRegister

        
    }

}

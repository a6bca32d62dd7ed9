/*
 * Lists the Modbus function codes, with each enum value equal to the protocol's function code
 * number and each tagged with a StringValue label.
 */
using System;
using Telvotec.Util;

namespace GalmeFen
{
	public enum ModbusFunctionCode
	{
		[StringValue("Read Coils (1)")]
		ReadCoils=1,
		[StringValue("Read Discrete Inputs (2)")]
		ReadDiscreteInputs=2,
		[StringValue("Read Holding Registers (3)")]
		ReadHoldingRegisters=3,
		[StringValue("Read Input Registers (4)")]
		ReadInputRegisters=4,
		[StringValue("Write Single Coil (5)")]
		WriteSingleCoil=5,
		[StringValue("Write Single Register (6)")]
		WriteSingleRegister=6,
		/// <summary>
		/// Values jump from 6 to 15 because the enum follows standard Modbus numbering, not a
		/// running sequence.
		/// </summary>
		[StringValue("Write Multiple Coils (15)")]
		WriteMultipleCoil=15,
		[StringValue("Write Multiple Registers (16)")]
		WriteMultipleRegisters=16,
		[StringValue("Read / Write Multiple Registers (23)")]
		ReadWriteMultipleRegisters=23
	}
}

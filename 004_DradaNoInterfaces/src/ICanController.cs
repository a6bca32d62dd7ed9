/*
 * Defines what a CAN adapter must provide. It has four fixed bit rates and bus error states that
 * CanEvents can report. A controller is disposable, and its open, close, write and
 * properties-dialog calls return success as a bool.
 */
using System;
using System.Reflection;

namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum CanBitRate
	{
		BitRate_1M,
		BitRate_500k,
		BitRate_250k,
		BitRate_125k
	}
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum CanError
	{
		NoError,
		BusLight,
		BusHeavy,
		BusOff,
		Undefined,
		TransmitError,
		TransmitErrorException
	}

	[System.Reflection.Obfuscation(Exclude=true,ApplyToMembers=true)]
	public interface ICanController : IDisposable
	{
		string Name { get; }
		string Description { get; }
		bool EnableProperties { get; }
		bool Open(CanBitRate bitRate);
		bool Close();
		bool WriteCanMsg(ICanMessage canMsg);
		bool DisplayProperties();
	}
}

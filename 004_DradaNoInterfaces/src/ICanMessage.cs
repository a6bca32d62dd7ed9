/*
 * Describes one CAN frame: its identifier, extended and remote-request flags, length code, receive
 * time and payload bytes. It also has typed writers into the payload and CSV export.
 */
using System;

namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public interface  ICanMessage
	{
		uint Id { get; set; }
		bool ExtendedId { get; set; }
		bool RtrFrame { get; set; }
		uint DataLengthCode { get; set; }
		uint RxTime { get; set; }
		byte[] Data { get; set; }
		string GetDataAsString();
		/// <summary>
		/// Each overload writes a value at a byte offset and returns a bool for success.
		/// </summary>
		bool SetData(int offset, uint uiData);
		bool SetData(int offset, UInt16 uiData);
		bool SetData(int offset, int iData);
		bool SetData(int offset, Int16 iData);
		string GetCSVHeader();
		string ToCSV();

	}
}

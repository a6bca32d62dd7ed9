/*
 * A process-wide publish point for CAN traffic. Any code can call a Raise_ method to notify every
 * subscribed handler of a transmitted frame, a received frame or a bus error.
 */
using DradaNo.Interfaces;

namespace DradaNo.Interfaces
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CanEvents
	{
		//---------------------------------------------
		// delegates
		//---------------------------------------------
		public delegate void ReceiveDataEventHandler(ICanController canController, ICanMessage canMsg);
		public delegate void TransmitDataEventHandler(ICanController canController, ICanMessage canMsg);
		public delegate void CanErrorEventHandler(ICanController canController, CanError canError);

		/// <summary>
		/// These events are static, so all controllers share them. Handlers use the controller
		/// argument to tell where an event came from.
		/// </summary>
		public static event TransmitDataEventHandler OnTransmitDataEvent;
		public static event ReceiveDataEventHandler OnReceiveDataEvent;
		public static event CanErrorEventHandler OnCanErrorEvent;

		public static void Raise_TransmitDataEvent(ICanController canController, ICanMessage canMsg)
		{
			// With no subscribers the event is null, so raising it does nothing rather than
			// throwing NullReferenceException.
			if (OnTransmitDataEvent != null)
			{
				OnTransmitDataEvent(canController, canMsg);
			}
		}
		public static void Raise_ReceiveDataEvent(ICanController canController, ICanMessage canMsg)
		{
			if (OnReceiveDataEvent != null)
			{
				OnReceiveDataEvent(canController, canMsg);
			}
		}
		public static void Raise_CanErrorEventEvent(ICanController canController, CanError canError)
		{
			if (OnCanErrorEvent != null)
			{
				OnCanErrorEvent(canController, canError);
			}
		}
	}
}

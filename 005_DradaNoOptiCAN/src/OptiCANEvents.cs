/*
 * Static events let any code subscribe to received and transmitted messages, each paired with its
 * controller; the Raise methods call every subscriber synchronously on the caller's thread.
 */
namespace DradaNo.OptiCAN
{
    public class OptiCANEvents
    {
        // delegate declarations
        public delegate void ReceiveOptiCANMessageEventHandler(OptiCANController canController, OptiCANMessage optiCanMsg);
        public delegate void TransmitOptiCANMessageEventHandler(OptiCANController canController, OptiCANMessage optiCanMsg);

        // Event declaration
        public static event ReceiveOptiCANMessageEventHandler OnReceiveOptiCANMessageEvent;
        public static event TransmitOptiCANMessageEventHandler OnTransmitOptiCANMessageEvent;

        public static void Raise_ReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            // Null means nobody has subscribed, and invoking it anyway would throw
            // NullReferenceException.
            if (OnReceiveOptiCANMessageEvent != null) {
                OnReceiveOptiCANMessageEvent(canController, optiCanMsg);
            }
        }

        public static void Raise_TransmitOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            if (OnTransmitOptiCANMessageEvent != null) {
                // If a handler throws, the exception reaches the caller and later handlers are
                // skipped.
                OnTransmitOptiCANMessageEvent(canController, optiCanMsg);
            }
        }

    }
}

/*
 * Wraps an ICanController so that each frame it receives, and each frame it sends successfully, is
 * also raised as an OptiCANMessage through the static OptiCANEvents. The constructor subscribes to
 * the static CanEvents receive event, and the handler drops frames from any other controller
 * before wrapping and re-raising them. Writes go straight to the wrapped controller and raise a
 * transmit event only when that controller reports success. Dispose removes the static
 * subscription and closes the controller, and a flag makes repeated calls do nothing.
 */
using System;
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN
{
    public class OptiCANController: IDisposable
    {
        public ICanController canController;
        bool disposed = false;

        public OptiCANController( ICanController canController )
        {
            // Static event: the handler forwards only frames raised by this wrapper's controller.
            CanEvents.OnReceiveDataEvent += new CanEvents.ReceiveDataEventHandler( CanEvents_OnReceiveDataEvent );

            this.canController = canController;
        }

        /*******************************************************************
        Purpose : This function is the destructor of the class
        *******************************************************************/
        ~OptiCANController()
        {
            // Runs only if Dispose() was never called, because Dispose() suppresses finalization.
            Dispose( true );
        }

        /*******************************************************************
        Purpose : This function disposes of the class.
        *******************************************************************/
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /*******************************************************************
        Purpose : This function closes the underlying CAN controller.
        *******************************************************************/
        private void Dispose( bool disposing )
        {
            if (!disposed)
            {
                // Removal matches on target and method, so a freshly built delegate detaches the
                // one added in the constructor.
                CanEvents.OnReceiveDataEvent -= new CanEvents.ReceiveDataEventHandler( CanEvents_OnReceiveDataEvent );
                if (disposing)
                {
                    //Dispose managed resources
                    canController.Close();
                }
                disposed = true;
            }
        }

        void CanEvents_OnReceiveDataEvent( ICanController canController, ICanMessage canMsg )
        {
            if (!ReferenceEquals( canController, this.canController ))
                return;
            OptiCANMessage optiCanMsg = new OptiCANMessage( canMsg );

            OptiCANEvents.Raise_ReceiveOptiCANMessageEvent( this, optiCanMsg );
        }

        public bool Open()
        {
            // The bit rate is fixed at 1M, and the result comes straight from the wrapped
            // controller.
            return canController.Open( CanBitRate.BitRate_1M );
        }

        public bool Close()
        {
            return canController.Close();
        }

        public bool WriteCanMsg( ICanMessage canMsg )
        {
            if (canController.WriteCanMsg( canMsg ))
            {
                OptiCANEvents.Raise_TransmitOptiCANMessageEvent( this, new OptiCANMessage( canMsg ) );
                return true;
            }
            return false;
        }

        public bool WriteCanMsg( OptiCANMessage OptiCANMsg )
        {
            // The same object is sent and then raised, without the rewrapping done in the
            // ICanMessage overload.
            if (canController.WriteCanMsg( OptiCANMsg ))
            {
                OptiCANEvents.Raise_TransmitOptiCANMessageEvent( this, OptiCANMsg );
                return true;
            }
            return false;
        }
    }
}

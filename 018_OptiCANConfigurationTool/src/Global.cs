/*
 * Packs an OptiCAN message into a byte frame made of a leading byte of 2, the identifier, a flag
 * word, a length word and the data bytes. It then sends the frame to the target through the shared
 * Program.serialPort. When sending fails, it shows a message box describing the error.
 */
#region Using statements

using System.IO;
using System.Windows.Forms;
using DradaNo.OptiCAN;
using System.Diagnostics;
using Telvotec.Serial;

#endregion


namespace OptiCAN.ConfigurationTool
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global
	{
        /// <summary>
        /// Sends a command to the OptiCAN device.
        /// </summary>
        /// <param name="msg">The message to send.</param>
        /// <returns>True if the message was sent to the target.</returns>
        public static bool SendMessage(OptiCANMessage msg)
        {
          byte[] buffer;

			    // A null Data is sent as an empty payload, so the buffer then holds only the 9
			    // fixed header bytes.
			    if(msg.Data != null)
              buffer = ( new byte[ 9 + msg.Data.Length ] );
           else
              buffer = ( new byte[ 9 ] );

          MemoryStream stream;

          // A MemoryStream built over an existing array cannot grow, so the writes below must fit
          // the size chosen above.
          stream = ( new MemoryStream( buffer ) );
          BinaryWriter writer;

          writer = ( new BinaryWriter( stream ) );

          writer.Write( (byte) 2 );
          writer.Write( msg.Id );
          // Bit 0 marks an extended identifier and bit 1 a remote frame, so a message with both
          // set gives flags of 3.
          ushort flags=0;

          if( msg.ExtendedId )
             flags |= (ushort)1;
           if( msg.RtrFrame )
              flags |= (ushort)2;

            writer.Write( flags );

                // BinaryWriter writes the length as a little-endian 16-bit count ahead of the data
                // bytes; with no data, only a zero count is written.
                if( msg.Data != null )
                {
                  writer.Write( (ushort) msg.Data.Length );
                  writer.Write( msg.Data );
                }
                else
                  writer.Write( (ushort) 0 );

                // Closing the writer and stream leaves the buffer array itself readable for
                // sending.
                writer.Close();
                stream.Close();
                if(!Program.serialPort.SendTargetSpecific(buffer))
                {
                  // Each known error code maps to its own text, and any other code falls to the
                  // default message.
                  switch(Program.serialPort.GetLastError)
                  {
                    case EZLadderPacket.enumPKT_ERR.PKT_ERR_INVALID_TYPE:
                      MessageBox.Show( new WindowWrapper( Process.GetCurrentProcess().MainWindowHandle ), "OptiCAN is not implemented on this target");
                      break;
                    case EZLadderPacket.enumPKT_ERR.PKT_ERR_NACK:
                      MessageBox.Show( new WindowWrapper( Process.GetCurrentProcess().MainWindowHandle ), "NAK Received from target.");
                      break;
                    case EZLadderPacket.enumPKT_ERR.PKT_ERR_RX_TIMEOUT:
                      MessageBox.Show( new WindowWrapper( Process.GetCurrentProcess().MainWindowHandle ), "Timeout. Did not recieve data from target.");
                      break;
                    case EZLadderPacket.enumPKT_ERR.PKT_ERR_RX_PKT_ERR:
                      MessageBox.Show( new WindowWrapper( Process.GetCurrentProcess().MainWindowHandle ), "Receive Error.");
                      break;
                    default:
                      MessageBox.Show( new WindowWrapper( Process.GetCurrentProcess().MainWindowHandle ), "Unknown Target Error");
                  	  break;
                  }
                  // False is returned only after the error has been shown; true means
                  // SendTargetSpecific succeeded.
                  return false;
                }
                else
                  return true;
        }
	}
}

/*
 * Plain data holder pairing one parameter's J1939 addressing and layout with a variable name; no
 * property validates its value.
 */
namespace VelvoVex.PLCHIP_Hardware.PLCHIP_Device.Forms
{
   public class Parameter
   {
      public string parameterName { get; set; }
      public int pgn { get; set; }
      public int spn { get; set; }
      public int priority { get; set; }
      public int destinationAddress { get; set; }
      public int broadcastRate { get; set; }
      public int startByte { get; set; }
      public int startBit { get; set; }
      public int bitLength { get; set; }
      /// <summary>
      /// Transport type, fast packet and the access flags are ints here, not the strings and bools
      /// used by PGN.
      /// </summary>
      public int TransportType { get; set; }
      public int FastPacket { get; set; }
      public int PGNAccess { get; set; }
      public int priorityAccess { get; set; }
      public int broadcastRateAccess { get; set; }
      public string variableName { get; set; }
   }
}

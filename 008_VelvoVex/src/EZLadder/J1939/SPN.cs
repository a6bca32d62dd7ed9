/*
 * Describes one parameter inside a group: where it lies in the data (start byte, start bit, bit
 * length), how it is scaled (gain, offset), its data type and how it is requested. Setters refuse
 * bad values with a message box and keep the old value, while requestType normalizes any text that
 * contains a known token.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace VelvoVex.EZLadder.J1939
{
   [System.Serializable()]
   public class SPN
   {
      private int _pgn;
      private int _number;
      private int _startByte;
      private int _startBit;
      private int _bitLength;
      private string _dataType;
      private float _gain;
      private string _requestType;

      /// <summary>
      /// Most defaults go straight to the backing fields, skipping the setters; _number starts at 0
      /// even though the number setter accepts only positive values, so a new SPN holds 0 until a
      /// number is assigned.
      /// </summary>
      public SPN()
      {
         description = "New Parameter";
         _pgn = 0;
         _number = 0;
         _startByte = 1;
         _startBit = 1;
         _bitLength = 1;
         dataType = "STANDARD_DATA_TYPE";
         _gain = 1.0f;
         offset = 0.0f;
         requestType = "NOT_REQUESTED";
      }

      public string description { get; set; }
      public int pgn
      {
         get { return _pgn; }
         set
         {
            if (value < 0)
            {
               MessageBox.Show("PGN can not be negative.");
               return;
            }
            _pgn = value;
         }
      }
      public int number
      {
         get { return _number; }
         set
         {
            // Only positive numbers pass, so 0 is refused as well as negatives.
            if (value <= 0)
            {
               MessageBox.Show("SPN can not be negative.");
               return;
            }
            _number = value;
         }
      }

      /// <summary>
      /// Start byte, start bit and bit length each have a minimum of 1 and default to 1.
      /// </summary>
      public int startByte
      {
         get { return _startByte; }
         set
         {
            if (value <= 0)
            {
               MessageBox.Show("Start Byte can not be less than 1.");
               return;
            }
            _startByte = value;
         }
      }
      public int startBit
      {
         get { return _startBit; }
         set
         {
            if (value <= 0)
            {
               MessageBox.Show("Start Bit can not be less than 1.");
               return;
            }
            _startBit = value;
         }
      }
      public int bitLength
      {
         get { return _bitLength; }
         set
         {
            if (value <= 0)
            {
               MessageBox.Show("Bit Length can not be less than 1.");
               return;
            }
            _bitLength = value;
         }
      }
      public string dataType
      {
         get { return _dataType; }
         set
         {
            if (value != "STANDARD_DATA_TYPE" && value != "STATE_DATA_TYPE" && value != "NON_STANDARD_DATA")
            {
               MessageBox.Show(@"Valid data is: ""STANDARD_DATA_TYPE"", ""STATE_DATA_TYPE"", or ""NON_STANDARD_DATA"".");
               return;
            }
            _dataType = value;
         }
      }
      public float gain
      {
         get { return _gain; }
         set
         {
            // Gain must be above zero, so 0.0f is refused; offset below has no check and may be
            // negative.
            if (value <= 0)
            {
               MessageBox.Show("Gain can not be zero or negative.");
               return;
            }
            _gain = value;
         }
      }
      public float offset { get; set; }
      public string requestType { 
         get {return _requestType; }
         set
         {
            // Tests use Contains in this order, so "J1939_REQUEST (default)" is stored as
            // "J1939_REQUEST", and text holding both NOT_REQUESTED and another token becomes
            // NOT_REQUESTED.
            if (value.Contains("NOT_REQUESTED"))
            {
               _requestType = "NOT_REQUESTED";
               return;
            }
            if (value.Contains("J1939_REQUEST"))
            {
               _requestType = "J1939_REQUEST";
               return;
            }
            if (value.Contains("NMEA_REQUEST"))
            {
               _requestType = "NMEA_REQUEST";
               return;
            }
            // No token matched, so the message is shown and _requestType keeps its previous value.
            MessageBox.Show(@"Valid data is: ""NOT_REQUESTED"", ""J1939_REQUEST"", or ""NMEA_REQUEST"".");
         }
      }
   }
}

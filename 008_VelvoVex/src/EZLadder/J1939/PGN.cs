/*
 * Holds the settings of one J1939 parameter group and the SPN entries that belong to it, as a
 * serializable object. Each checked setter shows a message box on a bad value and returns, so the
 * previous value stays and the caller gets no exception. The constructor assigns its defaults
 * through these setters, so they pass the same checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace VelvoVex.EZLadder.J1939
{
   [System.Serializable()]
   public class PGN
   {
      private int _number;
      private int _broadcastRate;
      private int _priority;
      private int _dataLength;
      private string _transportType;

      /// <summary>
      /// broadcastRate is not set here, so a new group starts with rate 0, which its setter allows.
      /// </summary>
      public PGN()
      {
         number = 0;
         description = "PGN Description";
         priority = 7;
         dataLength = 8;
         NMEAMessage = false;
         fastPacket = false;
         transportType = "NONE";
         PGNAccess = false;
         priorityAccess = false;
         broadcastRateAccess = false;
         spns = new List<SPN>();
      }

      public string description { get; set; }
      public int number
      {
         get
         {
            return _number;
         }
         set
         {
            if (value < 0)
            {
               MessageBox.Show("PGN can not be negative.");
               return;
            }
            _number = value;
         }
      }
      public int broadcastRate
      {
         get { return _broadcastRate; }
         set
         {
            if (value < 0)
            {
               MessageBox.Show("Broadcast Rate can not be negative.");
               return;
            }
            _broadcastRate = value;
         }
      }
      public int priority
      {
         get { return _priority; }
         set
         {
            // Accepts 0 through 7 inclusive; 8 is refused and the old priority stays.
            if (value < 0 || value > 7)
            {
               MessageBox.Show("Priority must be 0-7");
               return;
            }
            _priority = value;
         }
      }
      public int dataLength
      {
         get { return _dataLength; }
         set
         {
            // Zero is refused, so the length is at least 1; the constructor's default is 8.
            if (value <= 0)
            {
               MessageBox.Show("Data Length can not be less than 1.");
               return;
            }
            _dataLength = value;
         }
      }
      public bool NMEAMessage { get; set; }
      public bool fastPacket { get; set; }
      public string transportType { 
         get { return _transportType; }
         set
         {
            // Matching is exact and case-sensitive, so "bam" or null fails all three tests and is
            // refused.
            if (value != "NONE" && value != "BAM" && value != "DIRECT_CONNECT")
            {
               MessageBox.Show(@"Valid data is: ""NONE"", ""BAM"", or ""DIRECT_CONNECT"".");
               return;
            }
            _transportType = value;
         }
      }
      public bool PGNAccess { get; set; }
      public bool priorityAccess { get; set; }
      public bool broadcastRateAccess { get; set; }

      public List<SPN> spns { get; set; }
   }
}

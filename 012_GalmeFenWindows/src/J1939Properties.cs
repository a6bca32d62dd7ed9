/*
 * Holds one J1939 block's settings: CAN port, addressing, id and mask text, receive-source
 * filters, and separate lists of registers to receive and send. The constructor starts both lists
 * empty, creates a fresh PGN and gives the block a random eight-character name.
 */
using VelvoVex.EZLadder.J1939;
using Telvotec.EZLadder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.CodeDom;
using GalmeFen.Windows;
using System.Security.Cryptography;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace GalmeFen.Windows
{
	[Serializable]
	public class J1939Properties
	{
		public J1939Properties()
		{
			receiveData = new List<J1939DataRegister>();
			sendData = new List<J1939DataRegister>();
			blockPGN = new PGN();
			string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			// A new Random is created for each instance and seeded by the runtime, so successive
			// blocks normally get different names.
			Random random = new Random();
			// Repeat gives eight copies of the 62-character alphabet, and Select draws one random
			// character from each, yielding a name such as "aZ3k9QpL".
			string s = new string(Enumerable.Repeat(chars, 8)
				.Select(str => str[random.Next(str.Length)]).ToArray());
			uniqueBlockName = s;
		}
		public String canPort { get; set; }
		public String destinationAddress { get; set; }
		public String interfaceName { get; set; }
		public String id { get; set; }
		public String mask { get; set; }
		public List<J1939DataRegister> receiveData { get; set; }
		public List<J1939DataRegister> sendData { get; set; }
		public PGN blockPGN;
		public int testCount { get; set; }
		public int previousEnableState { get; set; }
		public string receiveFromSourceAddress { get; set; }
		public bool receiveFromAll { get; set; }
		public bool receiveOnlyAddressedToThisDevice { get; set; }
		public bool receiveAddressedToAnyDevice { get; set; }
		public string uniqueBlockName { get; set; }
	}
}

/*
 * Pairs a J1939 SPN with the names of its data and status variables, and sorts registers by SPN
 * number so register lists are ordered by it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telvotec.EZLadder;
using System.CodeDom;
using System.CodeDom.Compiler;
using VelvoVex.EZLadder;
using VelvoVex.EZLadder.J1939;

namespace GalmeFen.Windows
{
	[Serializable]
	public class J1939DataRegister : IComparable<J1939DataRegister>
	{
		public J1939DataRegister()
		{
		}
		public SPN spn { get; set; }
		public string dataVariable { get; set; }
		public string statusVariable { get; set; }
		#region IComparable<J1939DataRegister> Members

		/// <summary>
		/// Only spn.number is compared, so two registers with the same SPN number compare equal
		/// even if their variable names differ.
		/// </summary>
		public int CompareTo(J1939DataRegister other)
		{
			return spn.number.CompareTo(other.spn.number);
		}

		#endregion
	}
}

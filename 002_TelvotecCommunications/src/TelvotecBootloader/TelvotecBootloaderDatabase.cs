using System;
using System.Data.SqlClient;

namespace Telvotec.Communications.TelvotecBootloader
{
	/// <summary>
	/// Class for obtaining unit information from database.
	/// </summary>
	public class TelvotecBootloaderDatabase
	{
		private static string SqlConnString = "integrated security=SSPI;data source=sqlhost.example;persist security info=False;initial catalog=Ethernet";
		private static string AllianceSqlConnString = "integrated security=SSPI;data source=erphost.example;persist security info=False;initial catalog=AllianceMFG_Telvotec";

		/// <summary>
		/// Gets the part number and mac address associated with the given serial number and WO number.
		/// </summary>
		/// <param name="serialNum">The serial number of the unit</param>
		/// <param name="WONum">The work order number of the unit.</param>
		/// <param name="partNumber">Recevies the part number of the unit.</param>
		/// <param name="macAddr">Receives the MAC Address of the unit</param>
		/// <returns>A value indicating if the part number and mac address were successfully obtailed.</returns>
		public static bool GetUnitInfo(string serialNum, string WONum, out string partNumber, out string macAddr)
		{
			string OuiNum;
			int currentMac, lastMac;

			// Both outputs start null so every failure path leaves them defined; partNumber may
			// stay set when a later step fails.
			partNumber = null;
			macAddr = null;

			// check for a repairUnit
			using (SqlConnection cn = new SqlConnection(SqlConnString))
			{
				cn.Open();

				using (SqlCommand sc = new SqlCommand(null, cn))
				{
					// A row matching both serial and work order means the unit already has an
					// address, which is returned and no new one is reserved.
					sc.CommandText = "SELECT * FROM SerialNumbers WHERE SerialNumber = @SerialNumber AND WONumber = @WONumber";
					sc.Parameters.AddWithValue("@SerialNumber", serialNum ?? string.Empty);
					sc.Parameters.AddWithValue("@WONumber", WONum ?? string.Empty);
					using (SqlDataReader reader = sc.ExecuteReader())
					{
						if (reader.Read())
						{
							partNumber = reader["PartNumber"].ToString();
							macAddr = reader["MAC"].ToString();
							return true; // found a repair unit
						}
					}
				}
			}

			using (SqlConnection cn = new SqlConnection(AllianceSqlConnString))
			{
				cn.Open();

				using (SqlCommand cmd = new SqlCommand(null, cn))
				{
					cmd.CommandText = "SELECT WONumber, PartNumber FROM WOHeader WHERE WONumber = @WONumber";
					cmd.Parameters.AddWithValue("@WONumber", WONum ?? string.Empty);
					using (SqlDataReader pnReader = cmd.ExecuteReader())
					{
						if (pnReader.Read())
						{
							// The part number comes from the work order header in the second
							// database. An unknown work order returns false before any address is
							// taken.
							partNumber = pnReader["PartNumber"].ToString();
						}
						else
							return false;
					}
				}
			}

			using (SqlConnection cn = new SqlConnection(SqlConnString))
			{
				cn.Open();

				using (SqlCommand sc = new SqlCommand(null, cn))
				{
					sc.CommandText = "SELECT * FROM OuiPartNumbers WHERE PartNumber = @PartNumber";
					sc.Parameters.AddWithValue("@PartNumber", partNumber);
					using (SqlDataReader reader = sc.ExecuteReader())
					{
						if (reader.Read())
						{
							OuiNum = reader["Oui"].ToString();
						}
						else
							return false;
					}
				}
			}

			using (SqlConnection cn = new SqlConnection(SqlConnString))
			{
				cn.Open();

				using (SqlCommand sc = new SqlCommand(null, cn))
				{
					sc.CommandText = "SELECT * FROM OuiList WHERE OUI = @Oui";
					sc.Parameters.AddWithValue("@Oui", OuiNum);
					using (SqlDataReader reader = sc.ExecuteReader())
					{
						if (reader.Read())
						{
							// The casts assume both columns come back as int; any other column
							// type throws here.
							currentMac = (int)reader["CurrentMac"];
							lastMac = (int)reader["LastMac"];
						}
						else
							return false;
					}

					// Only hands out an address while the block still has one; once CurrentMac
					// passes LastMac the method returns false and leaves the outputs partly set.
					if (currentMac <= lastMac)
					{
						// increment the current mac
						sc.CommandText = "UPDATE OuiList SET CurrentMac = @CurrentMac WHERE Oui = @Oui AND CurrentMac = @PrevMac";
						sc.Parameters.Clear();
						sc.Parameters.AddWithValue("@CurrentMac", currentMac + 1);
						sc.Parameters.AddWithValue("@PrevMac", currentMac);
						sc.Parameters.AddWithValue("@Oui", OuiNum);
						// The counter moves before the unit row is written, so a failed insert
						// below still uses up that address.
						if (sc.ExecuteNonQuery() != 1)
							return false;

						// Builds the address from the OUI string and the low three bytes of the
						// counter. Example: OUI "00:11:22" with currentMac 0x0A0B0C gives
						// "00:11:22:0A:0B:0C". Higher bits are dropped by the byte casts.
						macAddr = String.Format("{0}:{1:X2}:{2:X2}:{3:X2}", OuiNum, (byte)(currentMac >> 16), (byte)(currentMac >> 8), (byte)currentMac);

						// No space sits between the column list and VALUES, so the SQL relies on
						// the closing parenthesis to separate them.
						sc.CommandText = "INSERT INTO SerialNumbers (SerialNumber, WONumber, PartNumber, MAC)";
						sc.CommandText += "VALUES (@SerialNumber, @WONumber, @PartNumber, @MAC)";
						sc.Parameters.Clear();
						sc.Parameters.AddWithValue("@SerialNumber", serialNum ?? string.Empty);
						sc.Parameters.AddWithValue("@WONumber", WONum ?? string.Empty);
						sc.Parameters.AddWithValue("@PartNumber", partNumber);
						sc.Parameters.AddWithValue("@MAC", macAddr);

						if (sc.ExecuteNonQuery() != 1)
							return false;
						else
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Obtains the WO number, part number, and MAC associated with the serial number.
		/// </summary>
		/// <param name="serialNum">The serial number of the unit.</param>
		/// <param name="WONum">Recieves the WO numuber .</param>
		public static bool GetUnitInfo(string serialNum, out string WONum, out string partNumber, out string macAddr)
		{
			WONum = null;
			partNumber = null;
			macAddr = null;

			using (SqlConnection cn = new SqlConnection(SqlConnString))
			{
				cn.Open();

				using (SqlCommand sc = new SqlCommand(null, cn))
				{
					// Matches on serial number alone; if several rows share it, only the first one
					// read is returned.
					sc.CommandText = "SELECT * FROM SerialNumbers WHERE SerialNumber = @SerialNumber";
					sc.Parameters.AddWithValue("@SerialNumber", serialNum ?? string.Empty);
					using (SqlDataReader reader = sc.ExecuteReader())
					{
						if (reader.Read())
						{
							partNumber = reader["PartNumber"].ToString();
							macAddr = reader["MAC"].ToString();
							WONum = reader["WONumber"].ToString();
							return true;
						}
					}
				}
			}

			return false;
		}
	}
}

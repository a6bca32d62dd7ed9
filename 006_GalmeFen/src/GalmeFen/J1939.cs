using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Microsoft.Win32;

namespace GalmeFen
{
    /// <summary>
    /// Class to read the XML-data file that contains CAN bus communications details.
    /// </summary>
    public partial class J1939Database
    {
        public static System.Data.DataSet dataset = null;

        /// <summary>
        /// Fills a combobox with the SPN values. This method interrogates the J1939 databse.
        /// </summary>
        /// <param name="comboBox">A combobox reference.</param>
        public static void GetSPNs(ComboBox comboBox)
        {
            // Without a loaded dataset the combobox is left unchanged; existing items are never
            // cleared, so repeated calls append duplicates.
            if (dataset != null)
            {
                DataRowCollection rowCollection;
                string tableName = "J1939_Parameter";
                string columnName = "SPN";
                rowCollection = dataset.Tables[tableName].Rows;
                if (rowCollection != null)
                {
                    for (int i = 0; i < rowCollection.Count; i++)
                    {
                        comboBox.Items.Add(rowCollection[i][columnName]);
                    }
                }
            }
        }

        /// <summary>
        /// This method interrogates the J1939 database and finds the spn record defined in the parameter.
        /// </summary>
        /// <param name="spn">Suspect Parameter Number (SPN).</param>
        /// <returns>If successful the requested SPN data record is returned, otherwise null.</returns>
        public static DataRow GetSPN(string spn)
        {
            if (dataset == null)
                return null;
            DataRow[] rows;

            string tableName = "J1939_Parameter";

            // Single quotes are doubled so an SPN containing ' cannot end the filter string
            // literal early; a null spn becomes an empty filter value, which matches no row.
            string escapedSpn = (spn ?? string.Empty).Replace("'", "''");
            // The SPN column is compared as a quoted string, so "190" matches only a record whose
            // SPN text is exactly "190".
            rows = dataset.Tables[tableName].Select("SPN = '" + escapedSpn + "'");

            if (rows == null)
                return null;
            else if (rows.Length == 1)
                return rows[0];
            else
                return null; // No rows founds or multiple spn's!!
        }
    }

    /// <summary>
    /// J1939 messages are transmitted with a Protocol Data Unit (PDU) and the Parameter Group Number (PGN).
    /// The PDU is a unit or data and the PGN determines how the data is to be interpreted.
    /// This class reads the J1939 XML-file to create PGNs for the manufacturer supported ECUs.
    /// </summary>
    class PGNList
    {
        public static System.Collections.SortedList list = null;

        public static void Init(Telvotec.EZLadder.Framework.LDData ldData)
        {
            // The list is recreated before loading, so every Init discards PGNs added earlier.
            list = new System.Collections.SortedList();
            J1939Database.Load(ldData);
        }


        /// <summary>
        /// This method looks up a J1939 SPN parameter record and adds it to the PGN list.
        /// </summary>
        /// <param name="spn">Suspect Parameter Number.</param>
        public static void Add(int spn)
        {
            DataRow parameterDataRow;
            string pgnString;

            // An SPN missing from the database, or not yet loaded, is skipped silently.
            parameterDataRow = J1939Database.GetSPN(spn.ToString());
            if (parameterDataRow != null)
            {
                pgnString = parameterDataRow["PGN"].ToString();
                // Several SPNs often share one PGN, so only the first parameter record seen for a
                // PGN is kept and later ones are ignored.
                if(!list.ContainsKey(pgnString))
                    list.Add(pgnString, parameterDataRow);
            }
        }
    }
}

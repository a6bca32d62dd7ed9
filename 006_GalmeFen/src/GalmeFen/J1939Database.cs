using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GalmeFen
{
    public partial class J1939Database
    {
        /// <summary>
        /// Reads the J1939 database into the dataset: the user database a J1939 device of the
        /// project names for one of its CAN ports ("CAN1_UseStdJ1939Database" False,
        /// "CAN1_UserJ1939Database" its file, relative to the project's folder), else the standard
        /// one in data\Telvotec\J1939 beside this assembly. With no readable file the dataset is
        /// null and the lookups find nothing.
        /// </summary>
        public static void Load(Telvotec.EZLadder.Framework.LDData ldData)
        {
            string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "data", "Telvotec", "J1939", "J1939_Database.xml");
            if (ldData != null && ldData.DeviceSettings != null)
            {
                string user = ldData.DeviceSettings.Values.SelectMany(setting => setting
                    .Where(s => s.Key.EndsWith("UseStdJ1939Database") && !bool.Parse(s.Value))
                    .Select(s => { string u; setting.TryGetValue(s.Key.Replace("UseStdJ1939Database", "UserJ1939Database"), out u); return u; }))
                    .FirstOrDefault(u => !string.IsNullOrEmpty(u));
                if (user != null)
                    file = ldData.Filename == null ? user : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ldData.Filename)), user);
            }
            dataset = null;
            if (!File.Exists(file)) return;
            var ds = new DataSet();
            ds.ReadXml(file);
            if (ds.Tables.Contains("J1939_Parameter")) dataset = ds;
        }
    }
}

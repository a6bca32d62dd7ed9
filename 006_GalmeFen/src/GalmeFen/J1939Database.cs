using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace GalmeFen
{
    public partial class J1939Database
    {
        /// <summary>
        /// Reads the J1939 database into the dataset: the user database a J1939 device of the
        /// project names ("UseStdJ1939Database" False, "UserJ1939Database" its file, relative to
        /// the project's folder), else the standard one in data\Telvotec\J1939 beside this
        /// assembly. With no readable file the dataset is null and the lookups find nothing.
        /// </summary>
        public static void Load(Telvotec.EZLadder.Framework.LDData ldData)
        {
            string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "data", "Telvotec", "J1939", "J1939_Database.xml");
            if (ldData != null && ldData.DeviceSettings != null)
            {
                foreach (var setting in ldData.DeviceSettings.Values)
                {
                    string useStd, user;
                    if (setting.TryGetValue("UseStdJ1939Database", out useStd) && !bool.Parse(useStd)
                        && setting.TryGetValue("UserJ1939Database", out user) && !string.IsNullOrEmpty(user))
                    {
                        file = ldData.Filename == null ? user : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ldData.Filename)), user);
                        break;
                    }
                }
            }
            dataset = null;
            if (!File.Exists(file)) return;
            var ds = new DataSet();
            ds.ReadXml(file);
            if (ds.Tables.Contains("J1939_Parameter")) dataset = ds;
        }
    }
}

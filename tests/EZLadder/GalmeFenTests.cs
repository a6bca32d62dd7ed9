/*
 * Checks that J1939Database.Load reads the user database named in a project's J1939_1 device
 * settings, finding the file beside the project, and that GetSPN finds rows by exact SPN. Loading
 * a project without such settings afterwards leaves dataset null, so each Load replaces the
 * earlier data.
 */
using System.IO;
using GalmeFen;
using Telvotec.EZLadder.Framework.Targets;
using Xunit;

namespace Toolkit.Tests.EZLadder
{
    public class GalmeFenTests
    {
        [Fact]
        public void J1939DatabaseLoadsTheProjectsUserDatabaseAndFindsSpns()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ez-j1939");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "engine.xml"),
                "<J1939_Database xmlns=\"j1939-schemas-telvotec-com\">" +
                "<J1939_PGN><Description>Engine</Description><PGN>61444</PGN></J1939_PGN>" +
                "<J1939_Parameter><Parameter>Engine Speed</Parameter><PGN>61444</PGN><SPN>190</SPN></J1939_Parameter>" +
                "<J1939_Parameter><Parameter>Torque</Parameter><PGN>61444</PGN><SPN>513</SPN></J1939_Parameter>" +
                "</J1939_Database>");
            var project = new Telvotec.LDDLL.LDData { FileName = Path.Combine(dir, "pump.ld") };
            // The standard database is switched off and the user file is given by name only.
            DeviceSetting j1939 = project.DeviceSettings.AddProperties("J1939_1");
            j1939["CAN1_UseStdJ1939Database"] = "False";
            j1939["CAN1_UserJ1939Database"] = "engine.xml";

            J1939Database.Load(project);

            Assert.Equal("Engine Speed", J1939Database.GetSPN("190")["Parameter"]);
            Assert.Equal("61444", J1939Database.GetSPN("513")["PGN"]);
            // 19 is a prefix of 190 yet finds nothing: matching is on the whole value.
            Assert.Null(J1939Database.GetSPN("19"));
            // Quotes and an OR clause in the SPN text must not widen the lookup to other rows.
            Assert.Null(J1939Database.GetSPN("190' OR SPN = '513"));

            // The standard database is not shipped: nothing is loaded and no SPN is found.
            J1939Database.Load(new Telvotec.LDDLL.LDData());
            Assert.Null(J1939Database.dataset);
            Assert.Null(J1939Database.GetSPN("190"));
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using GalmeFen.Windows;
using VelvoVex.EZLadder.J1939;
using Xunit;

namespace Toolkit.Tests.Framework
{
    public class J1939Tests
    {
        [Fact]
        public void J1939DataRegistersAreOrderedBySuspectParameterNumber()
        {
            var registers = new List<J1939DataRegister>
            {
                new J1939DataRegister { spn = new SPN { number = 190 }, dataVariable = "EngineSpeed" },
                new J1939DataRegister { spn = new SPN { number = 91 }, dataVariable = "Throttle" },
                new J1939DataRegister { spn = new SPN { number = 110 }, dataVariable = "CoolantTemp" },
            };
            registers.Sort();
            Assert.Equal(new[] { "Throttle", "CoolantTemp", "EngineSpeed" }, registers.Select(r => r.dataVariable));
        }
    }
}

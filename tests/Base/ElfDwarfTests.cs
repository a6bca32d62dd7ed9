using System.IO;
using System.Linq;
using Telvotec.Elf;
using Xunit;

namespace Toolkit.Tests.Base
{
    /// <summary>
    /// Data/watch.elf: a 32-bit ARM program built with arm-none-eabi-gcc -gdwarf-3 -O0 -nostdlib -Wl,-Ttext=0x8000 from
    /// struct Motor { unsigned short speed; short current; unsigned char state[4]; } motor1; int counter; float level; unsigned char flags;
    /// </summary>
    public class ElfDwarfTests
    {
        internal static readonly string ElfFile = TestData.Path("Base", "watch.elf");

        [Fact]
        public void ElfLoadsLooksUpSymbolsAndStripsToTheNamedSections()
        {
            Elf32 elf = new Elf32();
            Assert.True(elf.Load(ElfFile));
            Assert.True(elf.IsLittleEndian);
            Assert.True(elf.FindSymbolAddress("counter", out uint counter));
            Assert.Equal(0x9040u, counter);
            Assert.True(elf.FindSymbolAddress("main", out uint main));
            Assert.Equal(0x8001u, main); // Thumb bit set
            Assert.False(elf.FindSymbolAddress("missing", out _));
            Assert.Equal(0x8000u, elf.GetSectionHeader(".text").address);

            MemoryStream output = new MemoryStream();
            using (FileStream input = File.OpenRead(ElfFile))
                Assert.True(Elf32.Transform(input, output, false, ".symtab", ".text"));
            byte[] stripped = output.ToArray();
            Elf32 small = new Elf32();
            Assert.True(small.Load(new MemoryStream(stripped)));
            Assert.Null(small.ProgramHeaders);
            Assert.Equal(new[] { "", ".shstrtab", ".strtab", ".symtab", ".text" }, small.sectionHeaders.Select(h => h.strName).ToArray());
            Assert.Equal(elf.GetSectionData(".text"), small.GetSectionData(".text"));
            Assert.True(small.FindSymbolAddress("motor1", out uint motor1));
            Assert.Equal(0x9038u, motor1);
            Assert.True(stripped.Length < new FileInfo(ElfFile).Length);
        }

        [Fact]
        public void DwarfReadsVariablesTypesAndStructureMembers()
        {
            Dwarf dwarf = new Dwarf(ElfFile);
            Dwarf.DebugInfoCompilationUnit cu = dwarf.LoadCompilationUnit("watch.c", false);
            Assert.NotNull(cu);

            Dwarf.DebugInfoEntry counter = cu.GetVariableEntries("counter").Single();
            Dwarf.Object intType = counter.GetTypeObject(dwarf, cu, null);
            Assert.Equal("int", intType.Name);
            Assert.Equal(4, intType.ByteSize);
            Assert.True(counter.GetLocationData(out uint address));
            Assert.Equal(0x9040u, address);
            // A variable has no child entries, so a search under it finds nothing.
            Assert.Null(cu.GetEntries_ByTypeName(counter, "counter"));
            // The unit's globals are listed by name and found by their location.
            Assert.Contains("counter", cu.VariableNames);
            Assert.Same(counter, cu.GetEntryWithLocation("counter"));

            Dwarf.DebugInfoEntry motor = cu.GetVariableEntries("motor1").Single();
            Dwarf.Object motorType = motor.GetTypeObject(dwarf, cu, null);
            Assert.True(motorType.IsStruct);
            Assert.Equal("Motor", motorType.Name);
            Assert.Equal(8, motorType.ByteSize);
            Assert.Equal(new[] { "speed", "current", "state" }, motorType.Members.Select(m => m.Name).ToArray());
            Assert.Equal(new uint[] { 0, 2, 4 }, motorType.Members.Select(m => m.DataMemberLocation).ToArray());

            // Data/mode-enum.o: gcc -m32 -gdwarf-3 -O0 -c from enum Mode { Reverse = -2, Stop = 0, Forward = 1 } mode;
            // gcc writes the negative enumerator in the signed LEB128 form (DW_FORM_sdata).
            Dwarf modeDwarf = new Dwarf(TestData.Path("Base", "mode-enum.o"));
            Dwarf.DebugInfoCompilationUnit modeCu = modeDwarf.LoadCompilationUnit("mode.c", false);
            Dwarf.Object modeType = modeCu.GetVariableEntries("mode").Single().GetTypeObject(modeDwarf, modeCu, null);
            Assert.Equal("Reverse", modeType.GetEnumerationValue(unchecked((uint)-2)));
            Assert.Equal("Forward", modeType.GetEnumerationValue(1u));
        }

        /// <summary>
        /// Data/pump-dwarf2.o: arm-none-eabi-gcc -mcpu=cortex-m3 -mthumb -gdwarf-2 -O0 -c from
        /// struct Pump { int speed; int current; double level; long long total; } pump;
        /// DWARF 2 writes each member offset as a location expression (DW_OP_plus_uconst).
        /// </summary>
        [Fact]
        public void Dwarf2MemberOffsetsAreReadFromTheirLocationExpressions()
        {
            Dwarf dwarf = new Dwarf(TestData.Path("Base", "pump-dwarf2.o"));
            Dwarf.DebugInfoCompilationUnit cu = dwarf.LoadCompilationUnit("pump.c", false);
            Dwarf.Object pump = cu.GetVariableEntries("pump").Single().GetTypeObject(dwarf, cu, null);
            Assert.Equal(new uint[] { 0, 4, 8, 16 }, pump.Members.Select(m => m.DataMemberLocation).ToArray());
        }
    }
}

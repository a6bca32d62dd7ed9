/*
 * Tests how a watch list resolves watched names and turns target bytes into values. A name is
 * first matched, in any case, against the program's ladder variables. ST function block instances
 * go instead to DWARF debug info, read from the encrypted, gzipped .hex2 file beside the project,
 * and are found only once that file exists. Values are decoded either from a DWARF type object or
 * from an IEC type name. IsDisplayHexEnabled turns integers into hex strings but leaves REAL as a
 * float.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Telvotec.Elf;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.WatchList;
using Telvotec.LDDLL;
using Xunit;

namespace Toolkit.Tests.Framework
{
    /// <summary>
    /// Data/ld.elf: arm-none-eabi-g++ -gdwarf-3 -O0 -nostdlib -Wl,-Ttext=0x8000 from
    /// namespace LD { int counter = 7; float level; } (counter at 0x9030).
    /// </summary>
    public class WatchListTests
    {
        /// <summary>
        /// The ELF built from the source named in the class summary; WriteHex2 packs it into the
        /// form the watch list reads.
        /// </summary>
        static readonly string ElfFile = TestData.Path("Framework", "ld.elf");

        /// <summary>Writes the build's debug file as the compile leaves it: the ELF, gzipped and encrypted.</summary>
        static void WriteHex2(string projectFile)
        {
            // The .hex2 takes the project file's base name, so PumpStation.ezl gets
            // PumpStation.hex2 in the same folder.
            string hex2 = Path.ChangeExtension(projectFile, ".hex2");
            using (var aes = new RijndaelManaged())
            {
                // Key and IV are the same 16 bytes: the base name followed by a fixed suffix, cut
                // to 16 ASCII characters. For PumpStation that is its 11 letters plus the suffix's
                // first 5.
                aes.Key = aes.IV = Encoding.ASCII.GetBytes((Path.GetFileNameWithoutExtension(hex2) + "KEY_SUFFIX_PLACEHOLDER").Substring(0, 16));
                // Writing to gzip compresses, then encrypts, then writes to disk. Disposing in
                // reverse order flushes the gzip trailer and the last cipher block before the file
                // closes.
                using (var file = new FileStream(hex2, FileMode.Create))
                using (var crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                using (var gzip = new GZipStream(crypto, CompressionMode.Compress))
                {
                    byte[] elf = File.ReadAllBytes(ElfFile);
                    gzip.Write(elf, 0, elf.Length);
                }
            }
        }

        [Fact]
        public void WatchedNamesResolveThroughVariablesAndDebugInfo()
        {
            // A new folder for each run, so no .hex2 is there yet and the first debug lookup has
            // nothing to read.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var ldData = new LDData { FileName = Path.Combine(folder, "PumpStation.ezl") };
            ldData.varDefList.Add(new VarDef { sName = "Pump", VarAttrib = enumVariableAttributes.Boolean, dwVarOffset = 3 });
            // Takes the project path, from which the .hex2 is found, and the LDData whose
            // varDefList is searched first.
            var info = new WatchListInfo2(ldData.FileName, ldData);

            // Looked up as PUMP though defined as Pump; the match ignores case and fills in
            // IsVarDef, TypeName and VarDef.
            var pump = new WatchListVariable(null, "PUMP");
            Assert.True(info.FindVariableInfo(pump));
            Assert.True(pump.IsVarDef);
            Assert.Equal("Boolean", pump.TypeName);
            Assert.Equal(3u, pump.VarDef.dwVarOffset);

            // Not a variable, and the ST symbols are not there to look in.
            Assert.False(info.FindVariableInfo(new WatchListVariable(null, "counter")));

            // An ST function block instance skips the ST symbol lookup and goes to the debug info.
            var counter = new WatchListVariable(null, "counter") { IsStFunctionBlock = true };
            // With no .hex2 beside the project the debug lookup returns false rather than
            // throwing.
            Assert.False(info.FindVariableInfo(counter));
            WriteHex2(ldData.FileName);
            Assert.True(info.FindVariableInfo(counter));
            // 0x9030 is counter's address in the ELF's debug info, and 4 is the size of an int on
            // the target.
            Assert.Equal(0x9030u, counter.Address_Offset);
            Assert.Equal(4, counter.Size);
            Assert.False(info.FindVariableInfo(new WatchListVariable(null, "missing") { IsStFunctionBlock = true }));
            // A second watch list on the same program finds it through the debug data already loaded.
            Assert.True(new WatchListInfo2(ldData.FileName, ldData).FindVariableInfo(new WatchListVariable(null, "counter") { IsStFunctionBlock = true }));

            // The type comes from the debug entry found for counter, resolved within the compile
            // unit and LD namespace the lookup loaded.
            Dwarf.Object intType = counter.DiEntry.GetTypeObject(info.dwarf, info.cu, info.ldNamespace);
            // The four bytes 7,0,0,0 read as the int 7. With hex display on, 0x1F comes back as
            // the string "0x1F" instead of a number.
            Assert.Equal(7, info.GetVariableValue(new byte[] { 7, 0, 0, 0 }, 0, intType));
            info.IsDisplayHexEnabled = true;
            Assert.Equal("0x1F", info.GetVariableValue(new byte[] { 0x1F, 0, 0, 0 }, 0, intType));
        }

        [Fact]
        public void TargetBytesDecodeForEachIecType()
        {
            // No project and no LDData: decoding by IEC type name needs neither.
            var info = new WatchListInfo2(null, null);
            byte[] data = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            // A byte of 2 reads as true, so BOOL is not limited to 1.
            Assert.Equal(true, info.GetVariableValue(new byte[] { 2 }, 0, "BOOL"));
            // All-0xFF bytes show the sign handling: each signed type reads -1 at its width, each
            // unsigned type its maximum.
            Assert.Equal((sbyte)-1, info.GetVariableValue(data, 0, "SINT"));
            Assert.Equal((short)-1, info.GetVariableValue(data, 0, "INT"));
            Assert.Equal(-1, info.GetVariableValue(data, 0, "DINT"));
            Assert.Equal(-1L, info.GetVariableValue(data, 0, "LINT"));
            Assert.Equal((byte)255, info.GetVariableValue(data, 0, "USINT"));
            Assert.Equal((ushort)65535, info.GetVariableValue(data, 0, "WORD"));
            Assert.Equal(uint.MaxValue, info.GetVariableValue(data, 0, "UDINT"));
            Assert.Equal(ulong.MaxValue, info.GetVariableValue(data, 0, "ULINT"));
            Assert.Equal(1.5f, info.GetVariableValue(BitConverter.GetBytes(1.5f), 0, "REAL"));
            Assert.Equal(-2.25, info.GetVariableValue(BitConverter.GetBytes(-2.25), 0, "LREAL"));
            // The overload with a length reads 2 characters from offset 1 of "xOK!", giving "OK".
            Assert.Equal("OK", info.GetVariableValue(Encoding.ASCII.GetBytes("xOK!"), 1, 2, "STRING"));
            // Offset 6 leaves only 2 of DINT's 4 bytes, so the result is null rather than an
            // exception. A type name not handled, such as TIME_OF_DAY, is also null.
            Assert.Null(info.GetVariableValue(data, 6, "DINT"));
            Assert.Null(info.GetVariableValue(data, 0, "TIME_OF_DAY"));

            info.IsDisplayHexEnabled = true;
            // Hex digits follow the type's width: UINT's two 0xFF bytes give 0xFFFF.
            Assert.Equal("0xFFFF", info.GetVariableValue(data, 0, "UINT"));
            Assert.Equal(1.5f, info.GetVariableValue(BitConverter.GetBytes(1.5f), 0, "REAL"));

            var ldData = new LDData();
            // 90500 ms splits into 1 minute, 30 seconds and 500 ms; a time of 0 still gives T#0ms.
            Assert.Equal("T#1m30s500ms", ldData.CvtTimeToString(90500, false));
            Assert.Equal("T#0ms", ldData.CvtTimeToString(0, true));
        }
    }
}

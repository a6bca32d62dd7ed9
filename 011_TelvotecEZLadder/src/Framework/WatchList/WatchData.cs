/*
 * Groups a DWARF reader, a compilation unit and the LD namespace entry so they are held together
 * and cleared by one Reset call.
 */
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.Elf;
using static Telvotec.Elf.Dwarf;

namespace Telvotec.EZLadder.Framework.WatchList
{
    internal class WatchData
    {
        internal Dwarf dwarf;
        internal DebugInfoCompilationUnit cu;
        internal DebugInfoEntry ldNamespace;

        internal void Reset()
        {
            dwarf = null;
            cu = null;
            ldNamespace = null;
        }
    }
}

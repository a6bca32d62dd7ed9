/*
 * Carries the type data found for a watched variable: its DWARF entry, the resolved type object,
 * the type name and the summed array length.
 */
using static Telvotec.Elf.Dwarf;

namespace Telvotec.EZLadder.Framework.WatchList
{
    internal class VariableTypeInfo
    {
        public string TypeName;
        public uint ST_ptr;
        public int ST_length;
        public int STArray2Len;
        public DebugInfoEntry TemplateTypeDiEntry;
        public Object TemplateTypeObject;
    }
}

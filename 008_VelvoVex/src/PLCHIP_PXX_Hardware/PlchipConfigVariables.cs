/*
 * Plain data record of one configured variable: name, I/O number text, description, type,
 * attribute and its earlier name.
 */
using Telvotec.EZLadder.Framework.LDObjs;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    class PlchipConfigVariables
    {
        public string VariableName;
        public string ioNum;
        public string VarDefDesc;
        public enumVariableTypes VariableType;
        public enumVariableAttributes VariableAttribute;
        public string OldVariableName;
    }
}

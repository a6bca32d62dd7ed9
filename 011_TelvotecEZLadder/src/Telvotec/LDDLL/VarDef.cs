using System;
using System.Collections.Generic;
using System.Linq;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.Util;

namespace Telvotec.LDDLL
{
    /// <summary>
    /// The project's variable definitions as the framework and the ST compiler read them.
    /// </summary>
    public interface IVarDefList
    {
        IVarDef FindName(string name);
        List<IVarDef> GetVariables(enumVariableAttributes varAttrib);
        void FindVarDef_Network(string prefix, List<VarDef> result);
        string GetVarType(string name);
    }

    /// <summary>
    /// One variable definition: its name, I/O point, data type (VarAttrib), kind (VarType),
    /// default value, network register and, once compiled, its offset in target memory.
    /// </summary>
    public class VarDef : IVarDef
    {
        public string sName { get; set; }
        public string sIONum { get; set; }
        public string sDesc { get; set; }
        public string sDefaultValue { get; set; }
        public string sNetworkAddrReg { get; set; }
        public uint dwVarOffset { get; set; }
        public enumVariableTypes VarType { get; set; }
        public enumVariableAttributes VarAttrib { get; set; }
        /// <summary>Data that only some types carry, such as a TimerVarDef.</summary>
        public object pAttribSpecific { get; set; }

        /// <summary>The name of the data type, e.g. "Boolean"; empty when undefined.</summary>
        public string sVarAttribName
        {
            get { return VarAttrib == enumVariableAttributes.Undefined ? null : StringEnum.GetStringValue(VarAttrib); }
        }

        /// <summary>The ladder type name: BOOL, INT, TIMER or REAL; null when undefined.</summary>
        public string sVarTypeName
        {
            get
            {
                switch (VarAttrib)
                {
                    case enumVariableAttributes.Boolean: return "BOOL";
                    case enumVariableAttributes.Integer: return "INT";
                    case enumVariableAttributes.Timer: return "TIMER";
                    case enumVariableAttributes.Real: return "REAL";
                    default: return null;
                }
            }
        }

        public override string ToString()
        {
            return sName;
        }
    }

    /// <summary>
    /// The preset of a timer variable.
    /// </summary>
    public class TimerVarDef
    {
        public double TotalMilliSeconds { get; set; }
    }

    /// <summary>
    /// A list of variable definitions; names compare without regard to case, as IEC names do.
    /// </summary>
    public class VarDefList : List<VarDef>, IVarDefList
    {
        public VarDefList()
        {
        }

        /// <summary>
        /// The variables of the project the target function information belongs to.
        /// </summary>
        public VarDefList(TargetFunctionInfo targetFunctionInfo)
        {
            var list = targetFunctionInfo.LDData.IVarDefList as VarDefList;
            if (list != null) AddRange(list);
        }

        public IVarDef FindName(string name)
        {
            return this.FirstOrDefault(v => string.Equals(v.sName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The variables of one data type, or null when there are none.
        /// </summary>
        public List<IVarDef> GetVariables(enumVariableAttributes varAttrib)
        {
            var list = this.Where(v => v.VarAttrib == varAttrib).Cast<IVarDef>().ToList();
            return list.Count > 0 ? list : null;
        }

        public void FindVarDef_Network(string prefix, List<VarDef> result)
        {
            result.AddRange(this.Where(v => v.sNetworkAddrReg != null && v.sNetworkAddrReg.StartsWith(prefix)));
        }

        /// <summary>
        /// The IEC type the ST compiler sees for a ladder variable: BOOL, DINT (integers and
        /// timers) or REAL; null for an unknown name.
        /// </summary>
        public string GetVarType(string name)
        {
            IVarDef v = FindName(name);
            if (v == null) return null;
            switch (v.VarAttrib)
            {
                case enumVariableAttributes.Boolean: return "BOOL";
                case enumVariableAttributes.Integer:
                case enumVariableAttributes.Timer: return "DINT";
                case enumVariableAttributes.Real: return "REAL";
                default: return null;
            }
        }

        /// <summary>
        /// Renames a variable; null when another variable has the new name.
        /// </summary>
        public IVarDef RenameVarDef(IVarDef varDef, string newName)
        {
            IVarDef other = FindName(newName);
            if (other != null && other != varDef) return null;
            varDef.sName = newName;
            return varDef;
        }

        /// <summary>
        /// The base name followed by the lowest number (from 1) that no variable has.
        /// </summary>
        public string GetUniqueName(string baseName)
        {
            for (int n = 1; ; n++)
            {
                string name = baseName + n;
                if (FindName(name) == null) return name;
            }
        }
    }

    /// <summary>
    /// A ladder object of the rungs: contact, coil or function block, with the variable it uses.
    /// </summary>
    public class LDObj : ILDObj
    {
        public uint lType;
        public string sVarName;
        public IVarDef pVarDef;
        /// <summary>The input and output pins of a function object that rungs connect to.</summary>
        public int lNumInputs;
        public int lNumOutputs;

        public void SetVarName(string name)
        {
            sVarName = name;
        }
        /// <summary>The function or function block a function object calls.</summary>
        public string ObjInfoFunctionName { get; set; }
        /// <summary>The output names of the function a function object calls.</summary>
        public List<string> FunctionOutputNames = new List<string>();

        public string GetFunctionOutputName(int index)
        {
            return index >= 0 && index < FunctionOutputNames.Count ? FunctionOutputNames[index] : null;
        }
    }

    /// <summary>
    /// A wire of a rung between two grid points.
    /// </summary>
    public class Link
    {
    }
}

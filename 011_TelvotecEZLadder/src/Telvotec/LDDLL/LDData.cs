using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.ST;
using TargetInformation = ST_1131.Generator.Generator.ITargetInformation;

namespace Telvotec.LDDLL
{
    /// <summary>
    /// What the program knows of the chosen target for the open project: the target, the
    /// project's device settings and the timer tick. Each target plug-in derives its own.
    /// </summary>
    public abstract class TargetFunctionInfo : ITargetFunctionInfo
    {
        protected TargetFunctionInfo(Telvotec.EZLadder.Framework.LDData ldData, Target target)
        {
            LDData = ldData;
            BaseTarget = target;
        }

        public Telvotec.EZLadder.Framework.LDData LDData { get; set; }
        public Target BaseTarget { get; private set; }
        public DeviceSettings DeviceSettings { get { return LDData.DeviceSettings; } }

        /// <summary>Milliseconds per timer tick.</summary>
        public virtual double TimeBase { get { return 1.0; } }

        /// <summary>What the ST compiler asks the target; null when the target has no ST support.</summary>
        public virtual TargetInformation StTargetInformation { get { return null; } }

        /// <summary>Shows the target's properties; true when the user accepted them.</summary>
        public virtual bool DisplayTargetProperties()
        {
            return false;
        }

        /// <summary>A variable name must be an IEC identifier.</summary>
        public virtual bool VerifyVarName(string name)
        {
            return name != null && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        }
    }

    /// <summary>
    /// The open project held in memory: variables, ladder objects, structured text, settings,
    /// and the target with its function information.
    /// </summary>
    public class LDData : Telvotec.EZLadder.Framework.LDData
    {
        public VarDefList varDefList = new VarDefList();
        public List<LDObj> ldObjs = new List<LDObj>();
        private readonly ProjectSettings projectSettings = new ProjectSettings();
        private readonly DeviceSettings deviceSettings = new DeviceSettings();
        private STRoot root;

        public LDData() : base(IntPtr.Zero)
        {
            root = new STRoot(this);
        }

        public Target Target { get; set; }
        public TargetFunctionInfo TargetFunctionInformation { get; set; }
        public string FileName { get; set; }

        public override STRoot stRoot { get { return root; } }
        public override IVarDefList IVarDefList { get { return varDefList; } }
        public override TargetInformation ITargetInformation { get { return TargetFunctionInformation == null ? null : TargetFunctionInformation.StTargetInformation; } }
        public override string Filename { get { return FileName; } }
        public override string TargetDescription { get { return Target == null ? null : Target.Description; } }
        public override ProjectSettings ProjectSettings { get { return projectSettings; } }
        public override DeviceSettings DeviceSettings { get { return deviceSettings; } }
        public override string UserPassword { get; set; }
        public override uint PasswordPermissions { get; set; }

        /// <summary>The ladder object that uses the variable, or null.</summary>
        public override ILDObj GetLdObj(Telvotec.EZLadder.Framework.IVarDef varDef)
        {
            return ldObjs.FirstOrDefault(o => o.pVarDef == varDef);
        }

        /// <summary>The ladder objects that use the variable: bound to it, or naming it in any case.</summary>
        public IEnumerable<LDObj> ObjectsUsing(Telvotec.EZLadder.Framework.IVarDef varDef)
        {
            return ldObjs.Where(o => o.pVarDef == varDef || string.Equals(o.sVarName, varDef.sName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A time as IEC text, e.g. 90500 ms gives "T#1m30s500ms"; ticks are first turned into
        /// milliseconds by the target's time base.
        /// </summary>
        public override string CvtTimeToString(int value, bool ticks)
        {
            double ms = ticks && TargetFunctionInformation != null ? value * TargetFunctionInformation.TimeBase : value;
            TimeSpan t = TimeSpan.FromMilliseconds(ms);
            string s = "T#";
            if (t.Days > 0) s += t.Days + "d";
            if (t.Hours > 0) s += t.Hours + "h";
            if (t.Minutes > 0) s += t.Minutes + "m";
            if (t.Seconds > 0) s += t.Seconds + "s";
            if (t.Milliseconds > 0 || s == "T#") s += t.Milliseconds + "ms";
            return s;
        }

        /// <summary>
        /// Whether a function object has as many inputs connected as the function takes: 0 when
        /// it has, -1 when fewer are connected, -3 when more are.
        /// </summary>
        public int IsNumInputsValid(LDObj ldObj, int numInputs)
        {
            return ldObj.lNumInputs == numInputs ? 0 : ldObj.lNumInputs < numInputs ? -1 : -3;
        }

        /// <summary>The same check for the outputs.</summary>
        public int IsNumOutputsValid(LDObj ldObj, int numOutputs)
        {
            return ldObj.lNumOutputs == numOutputs ? 0 : ldObj.lNumOutputs < numOutputs ? -1 : -3;
        }

        private static VarDefList Vars(TargetFunctionInfo targetFunctionInfo)
        {
            return (VarDefList)targetFunctionInfo.LDData.IVarDefList;
        }

        public static VarDef VarDef_FindName(TargetFunctionInfo targetFunctionInfo, string name)
        {
            return Vars(targetFunctionInfo).FindName(name) as VarDef;
        }

        public static VarDef VarDef_FindIONum(TargetFunctionInfo targetFunctionInfo, string ioNum)
        {
            return Vars(targetFunctionInfo).FirstOrDefault(v => v.sIONum == ioNum);
        }

        /// <summary>True when a ladder object of the project uses the variable.</summary>
        public static bool VarDef_IsVarDefUsed(TargetFunctionInfo targetFunctionInfo, string name)
        {
            var ldData = targetFunctionInfo.LDData as LDData;
            return ldData != null && ldData.ldObjs.Any(o => string.Equals(o.sVarName, name, StringComparison.OrdinalIgnoreCase));
        }

        public static void VarDef_Delete(TargetFunctionInfo targetFunctionInfo, string name)
        {
            Vars(targetFunctionInfo).RemoveAll(v => string.Equals(v.sName, name, StringComparison.OrdinalIgnoreCase));
        }

        public static void VarDef_Rename(TargetFunctionInfo targetFunctionInfo, ref VarDef varDef, string newName)
        {
            varDef = Vars(targetFunctionInfo).RenameVarDef(varDef, newName) as VarDef ?? varDef;
        }

        public static void VarDef_Add(TargetFunctionInfo targetFunctionInfo, string name, string ioNum, string varDefDesc, enumVariableAttributes attrib, enumVariableTypes type)
        {
            Vars(targetFunctionInfo).Add(new VarDef { sName = name, sIONum = ioNum, sDesc = varDefDesc, VarAttrib = attrib, VarType = type });
        }
    }
}

using System.Collections.Generic;
using Telvotec.EZLadder.Framework.Targets;

namespace Telvotec.EZLadder.Framework
{
    /// <summary>
    /// A plug-in DLL exported through MEF; Dll.GetDlls filters the exports by the interfaces they
    /// implement.
    /// </summary>
    public interface IDll
    {
    }

    /// <summary>
    /// A plug-in that supports targets: its targets, and for a chosen target its function
    /// information and its code generator.
    /// </summary>
    public interface IDllTarget
    {
        IEnumerable<Target> Targets { get; }
        ITargetFunctionInfo GetTargetFunctionInfo(LDData ldData, Target target);
        IGenerateTargetCode GetCompileCode(LDData ldData, Target target);
    }

    /// <summary>
    /// A plug-in that compiles a project for a target.
    /// </summary>
    public interface IDllCompile
    {
        int Compile(LDData ldData, Target target);
    }

    /// <summary>
    /// Code generation for a target.
    /// </summary>
    public interface IGenerateTargetCode
    {
    }

    /// <summary>
    /// The project data as the framework sees it.
    /// </summary>
    public interface ILDData
    {
        string Filename { get; }
    }

    /// <summary>
    /// One variable definition of the project.
    /// </summary>
    public interface IVarDef
    {
        string sName { get; set; }
        string sIONum { get; set; }
        string sDesc { get; set; }
        string sDefaultValue { get; set; }
        string sVarAttribName { get; }
        string sVarTypeName { get; }
        uint dwVarOffset { get; set; }
        LDObjs.enumVariableTypes VarType { get; set; }
        LDObjs.enumVariableAttributes VarAttrib { get; set; }
    }
}

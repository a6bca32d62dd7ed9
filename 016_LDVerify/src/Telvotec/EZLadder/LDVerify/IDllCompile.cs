using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;

namespace Telvotec.EZLadder.LDVerify
{
    /// <summary>
    /// A plug-in that compiles a project for a target.
    /// </summary>
    public interface IDllCompile
    {
        int Compile(LDData ldData, Target target);
    }

    public partial class LDVerifyDllCompile
    {
        /// <summary>
        /// Runs the target's code generator over the project: 0 when it wrote the code, -1 when
        /// it failed or is not a code generator of this assembly.
        /// </summary>
        public virtual int Compile(LDData ldData, IGenerateTargetCode generateTargetCode)
        {
            var generator = generateTargetCode as global::LDVerify.Compile.GenerateTargetCode;
            return generator != null && generator.WriteCode() ? 0 : -1;
        }
    }
}

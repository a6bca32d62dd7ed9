using System.ComponentModel.Composition;
using System.IO;
using Telvotec.EZLadder.Framework;

namespace Telvotec.EZLadder.LDVerify
{
    [Export(typeof(IDll))]
    public partial class LDVerifyDllCompile
    {
        /// <summary>
        /// Runs the target's code generator over the project and writes its code beside the
        /// project file with the extension ".c": 0 on success, -1 when the generator fails or is
        /// not a code generator of this assembly.
        /// </summary>
        public virtual int Compile(LDData ldData, IGenerateTargetCode generateTargetCode)
        {
            var generator = generateTargetCode as global::LDVerify.Compile.GenerateTargetCode;
            if (generator == null || !generator.WriteCode())
                return -1;
            File.WriteAllText(Path.ChangeExtension(ldData.Filename, ".c"), generator.Code);
            return 0;
        }
    }
}

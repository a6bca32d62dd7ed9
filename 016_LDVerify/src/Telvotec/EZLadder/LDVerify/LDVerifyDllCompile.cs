/*
 * Compiles ldData for a target by finding the target DLL that matches it with Target.Compare,
 * taking its code generator and passing that to the other Compile overload.
 */
using System;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;

namespace Telvotec.EZLadder.LDVerify
{
	public partial class LDVerifyDllCompile : IDll, IDllCompile
	{
		public virtual int Compile(Telvotec.EZLadder.Framework.LDData ldData, Target target)
		{
			IDllTarget dllTarget = Dll.FindDllType<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets"), target, new Func<Target, Target, bool>(Target.Compare));
			if (dllTarget != null)
			{
				IGenerateTargetCode generateTargetCode = dllTarget.GetCompileCode(ldData, target);
				if (generateTargetCode != null)
				{
					int result = this.Compile(ldData, generateTargetCode);
					IDisposable disposable = generateTargetCode as IDisposable;
					if (disposable != null)
						disposable.Dispose();
					return result;
				}
			}
			// Returns -1 when no target DLL matches or it supplies no generator.
			return -1;
		}
	}
}

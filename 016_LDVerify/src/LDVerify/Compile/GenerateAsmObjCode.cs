/*
 * Generator that overrides only disposal, which forwards to the base; every other hook keeps the
 * base class behavior.
 */
namespace LDVerify.Compile
{
	/// <summary>
	/// Assembly/object code generator.
	/// </summary>
	public class GenerateAsmObjCode : GenerateTargetCode
	{
		public GenerateAsmObjCode(Telvotec.EZLadder.Framework.LDData ldData) : base(ldData)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}

	}
}

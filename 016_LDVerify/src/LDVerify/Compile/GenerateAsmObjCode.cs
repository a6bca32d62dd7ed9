namespace LDVerify.Compile
{
	/// <summary>
	/// Assembly/object code generator that keeps a typed pointer to the same native object the base
	/// class holds.
	/// </summary>
	unsafe public class GenerateAsmObjCode : GenerateTargetCode
	{
		protected unsafe CGenerateAsmObjCode *pGenerateAsmCode;

		public GenerateAsmObjCode(CGenerateAsmObjCode *pGenerateAsmCode) : base((CGenerateTargetCode *)pGenerateAsmCode)
		{
			try
			{
				this.pGenerateAsmCode = pGenerateAsmCode;
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// No extra cleanup of its own; the base release always runs, even on the disposing path.
		/// </summary>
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

/*
 * Struct of eight bytes whose Delete reads the pointer at its start and passes it to
 * Module1.delete.
 */
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct NativeDeleter
	{
		public static unsafe void Delete(NativeDeleter* deleter)
		{
			Module1.delete(*(void**)deleter);
		}
	}
}

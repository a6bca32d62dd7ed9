/*
 * Struct of four bytes whose CopyFrom passes both pointers to Module1.AssignString and whose
 * Release passes one to Module1.DisposeString.
 */
using System.Runtime.InteropServices;

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeHandle4
	{
		public static unsafe void CopyFrom(NativeHandle4* target, NativeHandle4* source)
		{
			Module1.AssignString(target, source);
		}

		public static unsafe void Release(NativeHandle4* handle)
		{
			Module1.DisposeString(handle);
		}
	}
}

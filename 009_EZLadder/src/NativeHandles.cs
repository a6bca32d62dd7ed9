/*
 * Declares two four-byte native handle structs whose Destroy methods pass the handle pointer to
 * Module1's matching free function, FreeTargetHandle or FreeWatchListHandle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=4)]
[NativeCppClass]
internal struct TargetHandle
{
    [SpecialName]
    public static unsafe void Destroy(TargetHandle* handle) => Module1.FreeTargetHandle(handle);
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct WatchListHandle
{
    [SpecialName]
    public static unsafe void Destroy(WatchListHandle* handle) => Module1.FreeWatchListHandle(handle);
}

/*
 * Static helpers let managed code work on native C++ data laid out for a 32-bit process, reading
 * and writing fields through raw pointers at fixed byte offsets next to the imported native
 * functions they call. Several lists share one header shape, with the head pointer at +4, the
 * count at +12 and a block chain at +20, and their nodes keep the next pointer at +0 and the
 * element at +8; the merge, clear and lookup methods walk that shape. The array serializers choose
 * writing or reading from bit 0 of the int at archive offset +24 and move elements in chunks whose
 * byte size fits an int. GCHandle slots tie native structures to managed objects: a slot must be
 * allocated before its target is set or read, and freeing it zeroes it. Module load and unload,
 * DllMain forwarding and exit-list registration share the lock depth, the encoded exit-list
 * pointers and the counters declared first.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

using ST_1131.Generator.Generator;
using Telvotec.EZLadder.ST;
using Telvotec.LDDLL;
using LDVerify.Compile;
using Telvotec.EZLadder.LDVerify;

internal partial class Module1
{
	/// <summary>
	/// OnUnloadEvent flips this guard from 0 to 1 with Interlocked.Exchange, so the decrement and
	/// the exit callback run for at most one unload event until ResetUnloadFlag puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadFlag;

	/// <summary>
	/// ResetInitProgress sets this back to Initialize; no other method in this class assigns it.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State initProgress;

	/// <summary>
	/// ClearRegistrationPending clears this; no method in this class sets it or reads it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool registrationPending;

	/// <summary>
	/// ResetUnloadProgress sets this to Initialize; nothing else in the class assigns it.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State unloadProgress;

	/// <summary>
	/// OnUnloadEvent does nothing while this is 0, so a nonzero count is a precondition for any
	/// unload handling; ResetUnloadEventCount zeroes it.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadEventCount;

	/// <summary>
	/// ResetStartupProgress sets this to Initialize; nothing else in the class assigns it.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State startupProgress;

	/// <summary>
	/// ResetRegisterProgress sets this to Initialize; nothing else in the class assigns it.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State registerProgress;

	/// <summary>
	/// Capacity of the app-domain exit list in 4-byte entries, not bytes. _initatexit_app_domain
	/// sets it to 32 together with a 128-byte block, and the two must stay in step, because
	/// _atexit_helper uses this number to decide when to grow.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list in EncodePointer form. It has to go through DecodePointer
	/// before it can be used as an address.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void> * __onexitbegin_app_domain;

	/// <summary>
	/// One past the last registered app-domain exit entry, also encoded. When begin equals end the
	/// list is empty, as it is right after _initatexit_app_domain.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void> * __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value read by GetValueHandleTarget. Null means no handle, and SetValueHandle
	/// nulls it before it calls avf.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* valueHandle;

	/// <summary>
	/// Nesting count kept by IncrementLockDepth and DecrementLockDepth. avh runs when it returns to
	/// 0, and it restarts from 0 whenever IncrementLockDepth has to create a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockDepth;

	/// <summary>
	/// Windows pointer decoding that reverses EncodePointer. _atexit_helper decodes both exit-list
	/// pointers before any arithmetic, because the stored values are not usable addresses.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = false, CallingConvention = CallingConvention.Winapi, BestFitMapping = false, PreserveSig = true, EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public unsafe static extern void* DecodePointer(void* Ptr);

	/// <summary>
	/// Windows pointer encoding applied to every exit-list pointer that is written back. Between
	/// calls the begin and end fields therefore hold encoded values.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = false, CallingConvention = CallingConvention.Winapi, BestFitMapping = false, PreserveSig = true, EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* Ptr);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CPlex* AllocateBlocks(CPlex** p0, uint p1, uint p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowInvalidArgException();

	/// <summary>
	/// The label and variable lookups below treat a return of 0 as a name match and any other value
	/// as a miss.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int CompareStrings(ATL.NativeHandle4* p0, sbyte* p1);

	/// <summary>
	/// Takes the block chain pointer stored at +20 of a list header. The list clear methods call it
	/// after zeroing the other header fields and then null the field, so the same chain is not
	/// passed here twice.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void FreeBlock(CPlex* p0);

	/// <summary>
	/// CleanupExceptionLink calls this and does not pass on its link argument.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxTryCleanup();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern AFX_EXCEPTION_LINK* PopExceptionLink(AFX_EXCEPTION_LINK* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetDataValue(CLDData* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLink* FindLink(CLDData* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* AllocateMemory(uint p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void SetPointValue(CLDData* p0, CPoint* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetElapsedTicks();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLink* FindOrCreateLink(CLDData* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLDObj* LookupObject(CLDData* p0, uint p1, uint p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.NativeHandle4* AssignString(ATL.NativeHandle4* p0, ATL.NativeHandle4* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void SetStringValue(CLDData* p0, ATL.NativeHandle4* p1);

	/// <summary>
	/// DestructFunctionBlockItem releases an item's string field at +12 through this.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.NativeHandle4* ReleaseString(ATL.NativeHandle4* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CLDObj* GetObjectAt(CLDData* p0, CPoint p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLink* GetLinkAt(CLDData* p0, CPoint p1);

	/// <summary>
	/// GetOrCreateAsmLabel requests 36 bytes from this for each new label. If the label's
	/// construction throws, delete frees that block.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* Allocate(uint p0);

	/// <summary>
	/// Used by DisposeFunctionBlockItem and by ClearFunctionBlockList, which disposes the string
	/// inside every list element.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DisposeString(ATL.NativeHandle4* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.NativeHandle4* AssignCString(ATL.NativeHandle4* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void FreeMemory(void* p0);

	/// <summary>
	/// Frees native memory. Callers are GetOrCreateAsmLabel when construction throws,
	/// ReleaseTargetHandle when bit 0 of its flags is set, ReleaseBuffer and ReleaseStdWrapper.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void delete(void* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void CopyFormatted(ATL.AtlCharBuffer* p0, sbyte* p1, int p2, sbyte* p3, int p4);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.NativeHandle4* AssignWithManager(ATL.NativeHandle4* p0, ATL.IAtlStringMgr* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.IAtlStringMgr* GetStringManager(ATL.NativeHandle4* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern sbyte* GetCharBuffer(ATL.AtlCharBuffer* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CTargetFunctionInfo* GetTargetInfo(CLDData* p0);

	/// <summary>
	/// SerializeArchiveTarget writes the element count with this ahead of the elements, and its
	/// reading branch takes the count back with ReadCount at the same position.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WriteCount(CArchive* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint ReadCount(CArchive* p0);

	/// <summary>
	/// Writes raw memory. The array serializers call it once per chunk and never pass more than
	/// int.MaxValue bytes.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WriteBytes(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Returns how many bytes were read. The array serializers compare the result with the request
	/// and treat any shortfall as a failed read.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint ReadBytes(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// The array serializers call this with code 3 and no file name when a chunk comes back short,
	/// and then break, so no later chunk is read.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void AfxThrowArchiveException(int p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetCharLength(ATL.AtlCharBuffer* p0);

	/// <summary>
	/// The element copy methods use this for string fields, so those fields go through the string
	/// type's own assignment instead of a raw int copy.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.NativeHandle4* CopyString(ATL.NativeHandle4* p0, ATL.NativeHandle4* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ReadFileLine(CLDData* p0, ATL.NativeHandle4* p1, CStdioFile* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	internal unsafe static extern void FormatBuffer(CLDData* p0, uint p1, byte* p2, int p3, ATL.NativeHandle4* p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void SetByteAt(CByteArray* p0, int p1, byte p2);

	/// <summary>
	/// GetOrCreateAsmLabel writes the label name through this into the label's first field, which
	/// is the field CompareStrings matches against during lookups.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	internal unsafe static extern ATL.NativeHandle4* CopyCString(ATL.NativeHandle4* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowUserException();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	internal unsafe static extern CVarDef* FindVarDef(CVarDefList* p0, ATL.NativeHandle4* p1);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ClearByteArray(CByteArray* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CByteArray* CloneByteArray(CByteArray* p0);

	/// <summary>
	/// EmitCCodeToken and EmitCCodeOperand append token text to the output string through this.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.NativeHandle4* AppendString(ATL.NativeHandle4* p0, ATL.AtlCharBuffer* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	internal unsafe static extern ATL.NativeHandle4* AppendCString(ATL.NativeHandle4* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int AppendCStringN(ATL.NativeHandle4* p0, sbyte* p1, int p2);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.NativeHandle4* ConcatString(ATL.NativeHandle4* p0, ATL.NativeHandle4* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int AfxMessageBox(sbyte* p0, uint p1, uint p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool TryResolveTarget(CTargetFunctionInfo* p0, CLDData* p1, CVarDef* p2, ATL.NativeHandle4* p3, int* p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern byte* GetMemFileBuffer(CMemFile* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GetCStringLength(sbyte* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CMemFile* GrowMemFile(CMemFile* p0, uint p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLink* FindLinkByPoint(CLDData* p0, CPoint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.AtlCharBuffer* AssignFromManager(ATL.AtlCharBuffer* p0, ATL.IAtlStringMgr* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	internal unsafe static extern ATL.IAtlStringMgr* AfxGetStringManager();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void ReleaseCharBuffer(ATL.AtlCharBuffer* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.NativeHandle4* CopyWideString(ATL.NativeHandle4* p0, char* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLDObj* CreateObjectAt(CLDData* p0, uint p1, int* p2, int* p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStdioFile* CloseFile(CStdioFile* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void ExitApp(CWinApp* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CWinApp* InitApp(CWinApp* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void SetWindowText(CWnd* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	internal unsafe static extern void DestroyLink(CLink* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DestroyMarkup(CDivMarkup* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ClearFunctionList(CFunctionList* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void ClearVarDefList(CVarDefList* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ClearMacro(CCommandMacro* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.StdCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* ResolvePointer(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DestroyVarDef(CVarDef* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	internal unsafe static extern void DestroyTargetInfo(CTargetFunctionInfo* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WriteDebugString(sbyte* p0);

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.ThisCall, BestFitMapping = false, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int CompareStringValue(ATL.NativeHandle4* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.NativeHandle4* ConcatStringRange(ATL.NativeHandle4* p0, ATL.NativeHandle4* p1, int p2, int p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CLDObj* GetObjectByIndices(CLDData* p0, int p1, int p2, int p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int TryGetObjectAt(CLDData* p0, CPoint p1, CLDObj** p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern __POSITION* FindStringPosition(CStringList* p0, ATL.NativeHandle4* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern __POSITION* FindStringFrom(CStringList* p0, sbyte* p1, __POSITION* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ClearStringList(CStringList* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStringList* GetStringListAt(CStringList* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.ThisCall, EntryPoint = "")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern __POSITION* AppendListElement(ListHead* p0, void* p1);

	/// <summary>
	/// This declaration has no DllImport; MethodImplOptions.Unmanaged marks its body as unmanaged
	/// code. InitPostDllMain calls it with reason 1 and ShutdownPostDllMain with reason 0.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

	/// <summary>
	/// InitPostDllMain stores the result at +0 of its structure and uses it to decide whether
	/// InternalDllMain is called at all.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int AfxIsModuleDll();

	/// <summary>
	/// Its result is saved at +4 of the PostDllMain structure so that shutdown passes the same
	/// instance that start used.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HINSTANCE__* AfxGetInstanceHandleHelper();

	/// <summary>
	/// Unmanaged like InternalDllMain. InitPostRawDllMain and RegisterRawShutdown call it with
	/// reason 1, and RawShutdown calls it with reason 0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// OnExitCallback runs this only while ade is set.
	/// </summary>
	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	[DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	internal unsafe static int ProcessCompileNode(CCompileCode* p, int x, int y, int lFuncIn, int lFuncIdx, CLDObj* pObj)
	{
		return 0;
	}

	internal unsafe static int ProcessCompileItem(CCompileCode* p, int x, int y, int lFuncIn, int lFuncIdx, CLDObj* pObj)
	{
		return 0;
	}

	/// <summary>
	/// Passes the int at +20 and pObj to asg only when ho equals 2. The return value is 3 either
	/// way, so a caller cannot tell from it whether asg ran.
	/// </summary>
	internal unsafe static int EmitCompileResult(CCompileCode* p, CLDObj* pObj)
	{
		if (ho == 2)
		{
			asg(*(int*)((nint)p + 20), pObj);
		}
		return 3;
	}

	/// <summary>
	/// Appends every element of pNewList to the end of p and leaves pNewList's nodes as they are. A
	/// null pNewList goes to AfxThrowInvalidArgException before any node is read.
	/// </summary>
	internal unsafe static void MergeLinkedList(ListHead* p, ListHead* pNewList)
	{
		if (pNewList == null)
		{
			AfxThrowInvalidArgException();
		}
		// Each node's next link is read before the node's element is appended, following the
		// list's own order.
		__POSITION* position = (__POSITION*)(*(int*)((nint)pNewList + 4));
		// An empty source list has a null head at +4 and adds nothing to p.
		if (position != null)
		{
			do
			{
				ListHead.CNode* node = (ListHead.CNode*)position;
				position = (__POSITION*)(*(int*)position);
				// Only the element pointer stored at +8 of the source node is appended; p gets its
				// own node for it through AppendListElement.
				AppendListElement(p, (void*)(*(int*)((nint)node + 8)));
			}
			while (position != null);
		}
	}

	/// <summary>
	/// Empties a list header in place. It zeroes the fields at +4, +8, +12 and +16, frees the block
	/// chain at +20 through FreeBlock and nulls that field. Element data gets no per-item cleanup,
	/// so whoever owns memory that elements point to must release it before this call.
	/// </summary>
	internal unsafe static void ResetListHead(ListHead* p)
	{
		ListHead.CNode* node = (ListHead.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				node = (ListHead.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		// The chain pointer is freed before the field is nulled; nulling first would drop the only
		// reference to the chain.
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the 32-bit value in the slot and casts its target. A zeroed slot
	/// makes the GCHandle conversion throw InvalidOperationException, and a target of another type
	/// makes the cast throw InvalidCastException; the other handle getters below behave the same
	/// way.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ProjectSettings GetProjectSettings(ProjectSettingsHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ProjectSettings)handle.Target;
	}

	/// <summary>
	/// The link pointer is not read; the method only calls AfxTryCleanup.
	/// </summary>
	internal unsafe static void CleanupExceptionLink(AFX_EXCEPTION_LINK* p)
	{
		AfxTryCleanup();
	}

	internal unsafe static void ReleaseBuffer(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// Clears two parts of the structure in order. The part at +4 goes to afr, and the function
	/// block list embedded at +32 goes to ClearFunctionBlockList, which disposes each element's
	/// string before resetting the header.
	/// </summary>
	internal unsafe static void ClearFunctionBlocks(CFunctionBlockList* p)
	{
		afr((ay*)((nint)p + 4));
		ClearFunctionBlockList((FunctionBlockList*)((nint)p + 32));
	}

	/// <summary>
	/// Moves nCount raw 20-byte items to or from the archive; 20 bytes is the size that
	/// CopyFunctionBlockItem handles field by field. The string field at +12 travels as its 4 raw
	/// bytes, not as text.
	/// </summary>
	internal unsafe static void SerializeFunctionBlockItems(CArchive* ar, sFunctionBlockItem* pElements, int nCount)
	{
		// A null array is accepted only with a zero count. Any nonzero count with a null array
		// goes to AfxThrowInvalidArgException.
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// If bit 0 of the int at archive offset +24 is clear, the method writes; if it is set, the
		// reading branch further down runs.
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			sFunctionBlockItem* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					// 107374182 items at 20 bytes each is 2147483640, the largest multiple of 20
					// within int.MaxValue, so the (int) cast used to advance current cannot
					// overflow. With nCount 5 the loop runs once and writes 100 bytes.
					if (remaining >= 107374182u)
					{
						chunkCount = 107374182;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					uint chunkBytes = chunk * 20;
					WriteBytes(ar, current, chunkBytes);
					remaining -= chunk;
					current = (sFunctionBlockItem*)((int)chunkBytes + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		// The read branch walks the same chunk sizes as the write branch, so an archive written in
		// chunks is read back item for item.
		uint remainingToRead = (uint)nCount;
		sFunctionBlockItem* target = pElements;
		// A zero count returns without touching the archive, the same as the write branch.
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 107374182u)
			{
				readCount = 107374182;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 20;
			// A short read raises the archive exception and ends the loop, leaving the rest of the
			// array unread.
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (sFunctionBlockItem*)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Releases the string at +12 and returns the same pointer, so the caller can still free the
	/// item's memory afterwards.
	/// </summary>
	internal unsafe static sFunctionBlockItem* DestructFunctionBlockItem(sFunctionBlockItem* p)
	{
		ReleaseString((ATL.NativeHandle4*)((nint)p + 12));
		return p;
	}

	/// <summary>
	/// Copies a 20-byte item field by field. The ints at 0, 4, 8 and 16 are copied by value and the
	/// string at 12 through CopyString. It returns p so calls can be chained.
	/// </summary>
	internal unsafe static sFunctionBlockItem* CopyFunctionBlockItem(sFunctionBlockItem* p, sFunctionBlockItem* source)
	{
		*(int*)p = *(int*)source;
		*(int*)((nint)p + 4) = *(int*)((nint)source + 4);
		*(int*)((nint)p + 8) = *(int*)((nint)source + 8);
		CopyString((ATL.NativeHandle4*)((nint)p + 12), (ATL.NativeHandle4*)((nint)source + 12));
		*(int*)((nint)p + 16) = *(int*)((nint)source + 16);
		return p;
	}

	/// <summary>
	/// Targets the same string field as DestructFunctionBlockItem, but goes through DisposeString
	/// and returns nothing.
	/// </summary>
	internal unsafe static void DisposeFunctionBlockItem(sFunctionBlockItem* p)
	{
		DisposeString((ATL.NativeHandle4*)((nint)p + 12));
	}

	/// <summary>
	/// Unlike ResetListHead, this disposes the string of every element before it resets the header
	/// and frees the block chain.
	/// </summary>
	internal unsafe static void ClearFunctionBlockList(FunctionBlockList* p)
	{
		FunctionBlockList.CNode* node = (FunctionBlockList.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				// Each node holds its element inline at +8, so the element's string lies at node
				// offset 20 and the next pointer at node offset 0 stays untouched.
				FunctionBlockList.CNode* item = (FunctionBlockList.CNode*)((nint)node + 8);
				DisposeString((ATL.NativeHandle4*)((nint)item + 12));
				node = (FunctionBlockList.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	internal unsafe static void SerializeObject(CObject* p, CArchive* ar)
	{
	}

	/// <summary>
	/// Uses the same chunked transfer as SerializeFunctionBlockItems, for 36-byte groups, which is
	/// the size CopyFunctionBlockGroup covers.
	/// </summary>
	internal unsafe static void SerializeFunctionBlockGroups(CArchive* ar, sFunctionBlockGroup* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			sFunctionBlockGroup* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					// 59652323 groups at 36 bytes each is 2147483628, the largest such product
					// within int.MaxValue.
					if (remaining >= 59652323u)
					{
						chunkCount = 59652323;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					uint chunkBytes = chunk * 36;
					WriteBytes(ar, current, chunkBytes);
					remaining -= chunk;
					current = (sFunctionBlockGroup*)((int)chunkBytes + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		sFunctionBlockGroup* target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 59652323u)
			{
				readCount = 59652323;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 36;
			// Any byte count other than the one requested raises the archive exception and ends
			// the loop.
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (sFunctionBlockGroup*)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Reproduces a 36-byte group: five ints at 0 to 16, two strings at 20 and 24 through
	/// CopyString, single bytes at 28 and 29 and an int at 32. Bytes 30 and 31 are not copied.
	/// </summary>
	internal unsafe static sFunctionBlockGroup* CopyFunctionBlockGroup(sFunctionBlockGroup* p, sFunctionBlockGroup* source)
	{
		*(int*)p = *(int*)source;
		*(int*)((nint)p + 4) = *(int*)((nint)source + 4);
		*(int*)((nint)p + 8) = *(int*)((nint)source + 8);
		*(int*)((nint)p + 12) = *(int*)((nint)source + 12);
		*(int*)((nint)p + 16) = *(int*)((nint)source + 16);
		CopyString((ATL.NativeHandle4*)((nint)p + 20), (ATL.NativeHandle4*)((nint)source + 20));
		CopyString((ATL.NativeHandle4*)((nint)p + 24), (ATL.NativeHandle4*)((nint)source + 24));
		*(byte*)((nint)p + 28) = *(byte*)((nint)source + 28);
		*(byte*)((nint)p + 29) = *(byte*)((nint)source + 29);
		*(int*)((nint)p + 32) = *(int*)((nint)source + 32);
		return p;
	}

	internal unsafe static void ResetObject(CObject* p)
	{
	}

	internal unsafe static void DumpObject(CObject* p, CDumpContext* dc)
	{
	}

	internal unsafe static void AssertValidObject(CObject* p)
	{
	}

	internal unsafe static void BeginAsmSegment(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EndAsmSegment(CGenerateAsmObjCode* p)
	{
	}

	/// <summary>
	/// The six size queries return fixed widths whatever p is: pointer, int and long are 4 bytes,
	/// short and word are 2, and byte is 1.
	/// </summary>
	internal unsafe static int GetAsmPointerSize(CGenerateAsmObjCode* p)
	{
		return 4;
	}

	internal unsafe static int GetAsmIntSize(CGenerateAsmObjCode* p)
	{
		return 4;
	}

	internal unsafe static int GetAsmLongSize(CGenerateAsmObjCode* p)
	{
		return 4;
	}

	internal unsafe static int GetAsmShortSize(CGenerateAsmObjCode* p)
	{
		return 2;
	}

	internal unsafe static int GetAsmWordSize(CGenerateAsmObjCode* p)
	{
		return 2;
	}

	internal unsafe static int GetAsmByteSize(CGenerateAsmObjCode* p)
	{
		return 1;
	}

	/// <summary>
	/// Starts at 0xFFFF and subtracts each 16-bit word of the buffer in native byte order, wrapping
	/// modulo 65536; p is not read. For bytes 01 00 02 00 on a little-endian machine the words are
	/// 1 and 2, which gives 0xFFFC. An empty buffer gives 0xFFFF.
	/// </summary>
	internal unsafe static ushort ComputeChecksum(CGenerateAsmObjCode* p, uint dwLen, byte* ptr)
	{
		ushort checksum = ushort.MaxValue;
		ushort* word = (ushort*)ptr;
		if (0u < dwLen)
		{
			// Rounds the byte length up to whole words. dwLen 5 gives (4 >> 1) + 1 = 3 words, so 6
			// bytes are read, and the buffer must have a readable byte beyond an odd length.
			uint wordCount = (dwLen - 1 >> 1) + 1;
			do
			{
				checksum -= *word;
				word = (ushort*)((nint)word + 2);
				wordCount--;
			}
			while (wordCount > 0);
		}
		return checksum;
	}

	/// <summary>
	/// Stores the token list at +320 and the list's field at +4 at +316, zeroes the ints at +304,
	/// +308 and +312, and returns agt(p). agt runs after these writes, so it sees the new list and
	/// the cleared fields. lFuncVarAttrib is not read.
	/// </summary>
	internal unsafe static int InitAsmFromTokens(CGenerateAsmObjCode* p, CTokenList* pTokenList, int lFuncVarAttrib)
	{
		*(int*)((nint)p + 320) = (int)pTokenList;
		*(int*)((nint)p + 316) = *(int*)((nint)pTokenList + 4);
		*(int*)((nint)p + 312) = 0;
		*(int*)((nint)p + 308) = 0;
		*(int*)((nint)p + 304) = 0;
		return agt(p);
	}

	internal unsafe static int ProcessAsmToken(CGenerateAsmObjCode* p, CToken* pToken)
	{
		return 0;
	}

	internal unsafe static int ProcessAsmTokenWithAttrib(CGenerateAsmObjCode* p, CToken* pToken, int lFuncVarAttrib)
	{
		return 0;
	}

	/// <summary>
	/// Passes the text to ani only when the int at +72 is nonzero, which is the same condition
	/// under which GetAsmOutputStatus returns 0.
	/// </summary>
	internal unsafe static void EmitAsmComment(CGenerateAsmObjCode* p, sbyte* sStr)
	{
		if (*(int*)((nint)p + 72) != 0)
		{
			ani((CGenerateTargetCode*)p, sStr);
		}
	}

	/// <summary>
	/// Returns 0 when the int at +72 is nonzero and 3 when it is zero.
	/// </summary>
	internal unsafe static int GetAsmOutputStatus(CGenerateAsmObjCode* p)
	{
		int result;
		if (*(int*)((nint)p + 72) != 0)
		{
			result = 0;
		}
		else
		{
			result = 3;
		}
		return result;
	}

	internal unsafe static void BeginAsmBlock(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EndAsmBlock(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmRange(CGenerateAsmObjCode* p, uint dwAddr, uint dwLen)
	{
	}

	internal unsafe static void EmitAsmSection(CGenerateAsmObjCode* p, sbyte* sSection)
	{
	}

	/// <summary>
	/// Rounds the counter at +92 up to an even value, so 7 becomes 8 and 8 stays 8. dwVarAttrib
	/// does not affect the result.
	/// </summary>
	internal unsafe static void AlignAsmData(CGenerateAsmObjCode* p, uint dwVarAttrib)
	{
		uint offset = (uint)(*(int*)((nint)p + 92));
		if ((offset & 1) != 0)
		{
			*(int*)((nint)p + 92) = (int)offset + 1;
		}
	}

	internal unsafe static void FlushAsmOutput(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmNewline(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmPadding(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmAlign(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmVarDecl(CGenerateAsmObjCode* p, sbyte* sVar, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmVarName(CGenerateAsmObjCode* p, sbyte* sVar)
	{
	}

	internal unsafe static void EmitAsmByte(CGenerateAsmObjCode* p, byte val)
	{
	}

	internal unsafe static void EmitAsmWord(CGenerateAsmObjCode* p, ushort val)
	{
	}

	internal unsafe static void EmitAsmDword(CGenerateAsmObjCode* p, uint val)
	{
	}

	internal unsafe static void EmitAsmFunctionName(CGenerateAsmObjCode* p, sbyte* sFunc)
	{
	}

	internal unsafe static void EmitAsmAddressLabel(CGenerateAsmObjCode* p, uint dwAddr, sbyte* pName)
	{
	}

	internal unsafe static void EmitAsmDataValue(CGenerateAsmObjCode* p, uint dwVal)
	{
	}

	internal unsafe static void EmitAsmOffset(CGenerateAsmObjCode* p, uint dwVal)
	{
	}

	internal unsafe static void EmitAsmEnd(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmAddressMark(CGenerateAsmObjCode* p, uint dwAddr)
	{
	}

	internal unsafe static void EmitAsmValueRef(CGenerateAsmObjCode* p, uint dwVal)
	{
	}

	internal unsafe static void EmitAsmCloseBlock(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmStringData(CGenerateAsmObjCode* p, sbyte* sStr, uint dwLen)
	{
	}

	internal unsafe static void EmitAsmDataUint(CGenerateAsmObjCode* p, uint dwData)
	{
	}

	internal unsafe static void EmitAsmDataUshort(CGenerateAsmObjCode* p, ushort wData)
	{
	}

	internal unsafe static void EmitAsmDataByte(CGenerateAsmObjCode* p, byte bData)
	{
	}

	internal unsafe static void EmitAsmPointer(CGenerateAsmObjCode* p, sbyte* sPtr)
	{
	}

	internal unsafe static void EmitAsmText(CGenerateAsmObjCode* p, sbyte* sStr)
	{
	}

	internal unsafe static void EmitAsmGlobalDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmExternDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmCommonDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmSizedValue(CGenerateAsmObjCode* p, uint dwVal, ushort wSize)
	{
	}

	internal unsafe static void EmitAsmStaticDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmTypedValue(CGenerateAsmObjCode* p, uint dwVal, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmTypedData(CGenerateAsmObjCode* p, uint dwVal, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmLocalDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmParamDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmResultDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmTempDecl(CGenerateAsmObjCode* p, sbyte* sStr, uint dwVarAttrib)
	{
	}

	internal unsafe static void BeginAsmStruct(CGenerateAsmObjCode* p, uint dwVarAttrib)
	{
	}

	internal unsafe static void EndAsmStruct(CGenerateAsmObjCode* p, uint dwVarAttrib)
	{
	}

	internal unsafe static void EmitAsmTypedRecord(CGenerateAsmObjCode* p, uint dwVarAttrib, uint lVarType)
	{
	}

	internal unsafe static void BeginAsmUnion(CGenerateAsmObjCode* p, uint dwVarAttrib)
	{
	}

	internal unsafe static void EndAsmUnion(CGenerateAsmObjCode* p, uint dwVarAttrib)
	{
	}

	internal unsafe static void FlushAsmLabels(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void ResetAsmLabels(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void CloseAsmSection(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmStructField(CGenerateAsmObjCode* p, sbyte* sStructName, int lStructIndex, sbyte* sVarName, int lVal, uint dwAttrib)
	{
	}

	internal unsafe static void EmitAsmStructPointerField(CGenerateAsmObjCode* p, sbyte* sStructName, int lStructIndex, sbyte* sVarName, sbyte* sVal, int bPointer, uint dwAttrib)
	{
	}

	internal unsafe static void EmitAsmAssign(CGenerateAsmObjCode* p, sbyte* sDestName, sbyte* sSrcName, int lVal, uint dwAttrib)
	{
	}

	internal unsafe static void EmitAsmStore(CGenerateAsmObjCode* p, uint dwDestAddr, uint dwVal, ushort wSize)
	{
	}

	/// <summary>
	/// Walks the label list whose head pointer is at +280 and returns the first label whose name at
	/// offset 0 compares equal to sName, or null. Each node keeps its label pointer at +8, and the
	/// next pointer is taken before the compare.
	/// </summary>
	internal unsafe static LABEL_DEF* FindAsmLabel(CGenerateAsmObjCode* p, sbyte* sName)
	{
		__POSITION* position = (__POSITION*)(*(int*)((nint)p + 280));
		while (position != null)
		{
			__POSITION* current = position;
			position = (__POSITION*)(*(int*)position);
			LABEL_DEF* label = (LABEL_DEF*)(*(int*)((nint)current + 8));
			if (CompareStrings((ATL.NativeHandle4*)label, sName) == 0)
			{
				return label;
			}
		}
		return null;
	}

	/// <summary>
	/// Looks up sName the same way FindAsmLabel does. On a hit it overwrites the label's address at
	/// +4 with dwAddr, so repeated calls leave the latest address. On a miss it builds a 36-byte
	/// label, copies the name, sets the address and appends the label to the list at +276, whose
	/// head pointer is the +280 field searched here.
	/// </summary>
	internal unsafe static LABEL_DEF* GetOrCreateAsmLabel(CGenerateAsmObjCode* p, sbyte* sName, uint dwAddr)
	{
		__POSITION* position = (__POSITION*)(*(int*)((nint)p + 280));
		while (position != null)
		{
			__POSITION* current = position;
			position = (__POSITION*)(*(int*)position);
			LABEL_DEF* existing = (LABEL_DEF*)(*(int*)((nint)current + 8));
			if (CompareStrings((ATL.NativeHandle4*)existing, sName) == 0)
			{
				// A matching node whose label pointer is null breaks out of the search and falls
				// through to creating a fresh label.
				if (existing != null)
				{
					*(int*)((nint)existing + 4) = (int)dwAddr;
					return existing;
				}
				break;
			}
		}
		LABEL_DEF* memory = (LABEL_DEF*)Allocate(36u);
		LABEL_DEF* label;
		// constructed stays false only if aix throws. The finally block then frees the raw block,
		// and the exception keeps propagating.
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				label = aix(memory);
			}
			else
			{
				label = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		CopyCString((ATL.NativeHandle4*)label, sName);
		*(int*)((nint)label + 4) = (int)dwAddr;
		// The label is appended last, so a later lookup finds it only with its name and address
		// already set.
		aka((BtList*)((nint)p + 276), label);
		return label;
	}

	/// <summary>
	/// Returns the address at +4 of the first label named sName. It returns uint.MaxValue when no
	/// label matches or when the matching node's label pointer is null, so a real address of
	/// 0xFFFFFFFF looks the same as a miss.
	/// </summary>
	internal unsafe static uint GetAsmLabelAddress(CGenerateAsmObjCode* p, sbyte* sName)
	{
		__POSITION* position = (__POSITION*)(*(int*)((nint)p + 280));
		while (position != null)
		{
			__POSITION* current = position;
			position = (__POSITION*)(*(int*)position);
			LABEL_DEF* label = (LABEL_DEF*)(*(int*)((nint)current + 8));
			if (CompareStrings((ATL.NativeHandle4*)label, sName) == 0)
			{
				if (label != null)
				{
					return (uint)(*(int*)((nint)label + 4));
				}
				break;
			}
		}
		return uint.MaxValue;
	}

	internal unsafe static void ApplyAsmFixup(CGenerateAsmObjCode* p, uint dwFixupAddr, uint dwLabelAddr)
	{
	}

	internal unsafe static void BeginAsmData(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EndAsmData(CGenerateAsmObjCode* p)
	{
	}

	internal unsafe static void EmitAsmFunctionEntry(CGenerateAsmObjCode* p, sbyte* sFunc)
	{
	}

	internal unsafe static int ValidateModbusRegisters(CGenerateAsmObjCode* p, ModbusRegistersHandle* modbusRegisters)
	{
		return 0;
	}

	internal unsafe static void PatchByte(CGenerateAsmObjCode* p, uint dwRomAddr, byte bData)
	{
	}

	internal unsafe static void PatchWord(CGenerateAsmObjCode* p, uint dwRomAddr, ushort wData)
	{
	}

	internal unsafe static void PatchDword(CGenerateAsmObjCode* p, uint dwRomAddr, uint dwData)
	{
	}

	/// <summary>
	/// Multiplies the int at +328 of the generator by the int at +36 of the table entry; with
	/// values 4 and 10 the result is 40.
	/// </summary>
	internal unsafe static int GetFunctionSize(CGenerateAsmObjCode* p, FUNCTION_TABLE* pFunc)
	{
		return *(int*)((nint)p + 328) * *(int*)((nint)pFunc + 36);
	}

	/// <summary>
	/// Returns 0 when the name is not in the table, and otherwise the same product as
	/// GetFunctionSize.
	/// </summary>
	internal unsafe static int GetFunctionSizeByName(CGenerateAsmObjCode* p, sbyte* FuncName)
	{
		FUNCTION_TABLE* function = FindFunctionByName(p, FuncName);
		if (function != null)
		{
			return *(int*)((nint)p + 328) * *(int*)((nint)function + 36);
		}
		return 0;
	}

	/// <summary>
	/// Scans the table at +332 in 40-byte steps, comparing pFuncName byte by byte with the
	/// NUL-terminated name at the start of each entry. An entry whose first byte is 0 ends the
	/// table. It returns the first exact match or null.
	/// </summary>
	internal unsafe static FUNCTION_TABLE* FindFunctionByName(CGenerateAsmObjCode* p, sbyte* pFuncName)
	{
		FUNCTION_TABLE* entry = (FUNCTION_TABLE*)(*(int*)((nint)p + 332));
		while (*(sbyte*)entry != 0)
		{
			sbyte* entryName = (sbyte*)entry;
			sbyte* wantedName = pFuncName;
			// The inner loop stops at the first differing byte. A match needs both strings to
			// reach their terminator together, so "ADD" does not match an entry named "ADDX".
			while (*wantedName == *entryName)
			{
				if (*wantedName == 0)
				{
					return entry;
				}
				wantedName++;
				entryName++;
			}
			entry = (FUNCTION_TABLE*)((nint)entry + 40);
		}
		return null;
	}

	/// <summary>
	/// Walks the variable list headed at +252 and returns the address at +4 of the first variable
	/// whose name at +12 matches sName, or uint.MaxValue when none does.
	/// </summary>
	internal unsafe static uint FindVarAddress(CGenerateAsmObjCode* p, sbyte* sName)
	{
		__POSITION* position = (__POSITION*)(*(int*)((nint)p + 252));
		while (position != null)
		{
			__POSITION* current = position;
			position = (__POSITION*)(*(int*)position);
			VAR_DEF* variable = (VAR_DEF*)(*(int*)((nint)current + 8));
			if (CompareStrings((ATL.NativeHandle4*)((nint)variable + 12), sName) == 0)
			{
				return (uint)(*(int*)((nint)variable + 4));
			}
		}
		return uint.MaxValue;
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as 32 bits in the slot.
	/// SetHandleTarget fills in the target later, and FreeHandleSlot releases the handle.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ModbusRegistersHandle* AllocateHandleSlot(ModbusRegistersHandle* p)
	{
		System.IntPtr handlePointer = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)p = (int)handlePointer.ToPointer();
		return p;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. A later get, set or free on the same slot then fails
	/// in the GCHandle conversion instead of reaching the freed handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeHandleSlot(ModbusRegistersHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	/// <summary>
	/// Replaces the target of the existing handle instead of allocating a new one, so the value in
	/// the slot stays the same.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ModbusRegistersHandle* SetHandleTarget(ModbusRegistersHandle* p, ModbusRegisters modbusRegisters)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Target = modbusRegisters;
		return p;
	}

	/// <summary>
	/// The slot must hold a live handle whose target is a ModbusRegisterList or null.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ModbusRegisterList GetModbusRegisterList(ModbusRegisterListHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ModbusRegisterList)handle.Target;
	}

	/// <summary>
	/// Applies the ResetListHead reset to a BrList: the header is zeroed, the block chain at +20 is
	/// freed, and elements get no per-item cleanup.
	/// </summary>
	internal unsafe static void ClearBrList(BrList* p)
	{
		BrList.CNode* node = (BrList.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				node = (BrList.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	/// <summary>
	/// Moves 8-byte address records in chunks of at most 268435455 records, which is 2147483640
	/// bytes.
	/// </summary>
	internal unsafe static void SerializeLabelDefAddrs(CArchive* ar, LABEL_DEF_ADDR* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			LABEL_DEF_ADDR* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					// 268435455 is the largest count whose size of count times 8 still fits in an
					// int.
					if (remaining >= 268435455u)
					{
						chunkCount = 268435455;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					WriteBytes(ar, current, chunk * 8);
					remaining -= chunk;
					current = (LABEL_DEF_ADDR*)((int)(chunk * 8) + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		LABEL_DEF_ADDR* target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 268435455u)
			{
				readCount = 268435455;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 8;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (LABEL_DEF_ADDR*)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Same reset as ClearBrList, applied to a BsList.
	/// </summary>
	internal unsafe static void ClearBsList(BsList* p)
	{
		BsList.CNode* node = (BsList.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				node = (BsList.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	/// <summary>
	/// Transfers the pointer values themselves, 4 bytes each, not the VAR_DEF records they point
	/// to. Reading them back therefore gives addresses from the writing process. A chunk holds at
	/// most 536870911 entries, which is 2147483644 bytes.
	/// </summary>
	internal unsafe static void SerializeVarDefPointers(CArchive* ar, VAR_DEF** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			VAR_DEF** current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					if (remaining >= 536870911u)
					{
						chunkCount = 536870911;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					WriteBytes(ar, current, chunk * 4);
					remaining -= chunk;
					current = (VAR_DEF**)((int)(chunk * 4) + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		VAR_DEF** target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 536870911u)
			{
				readCount = 536870911;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 4;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (VAR_DEF**)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// GetOrCreateAsmLabel appends to a BtList at +276. Clearing it this way resets the header, but
	/// it does not release the 36-byte labels that the elements point to.
	/// </summary>
	internal unsafe static void ClearBtList(BtList* p)
	{
		BtList.CNode* node = (BtList.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				node = (BtList.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	/// <summary>
	/// The same 4-byte pointer transfer as SerializeVarDefPointers, for label pointers.
	/// </summary>
	internal unsafe static void SerializeLabelDefPointers(CArchive* ar, LABEL_DEF** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			LABEL_DEF** current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					if (remaining >= 536870911u)
					{
						chunkCount = 536870911;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					WriteBytes(ar, current, chunk * 4);
					remaining -= chunk;
					current = (LABEL_DEF**)((int)(chunk * 4) + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		LABEL_DEF** target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 536870911u)
			{
				readCount = 536870911;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 4;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (LABEL_DEF**)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Two iterators are equal when they hold the same node pointer at offset 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreIteratorsEqual(std.m* p, std.m* _Right)
	{
		return *(int*)p == *(int*)_Right;
	}

	/// <summary>
	/// Stores only the node pointer; the list argument is not kept.
	/// </summary>
	internal unsafe static std.ce* ConstructNodeIterator(std.ce* p, std.cd* _Pnode, std.cc* _Plist)
	{
		*(int*)p = (int)_Pnode;
		return p;
	}

	internal unsafe static uint GetPortCount(CGenerateCCode* p, uint portNum)
	{
		return 0u;
	}

	internal unsafe static void EndCCodeSection(CGenerateCCode* p)
	{
	}

	internal unsafe static int GetCCodeStatus(CGenerateCCode* p)
	{
		return 0;
	}

	/// <summary>
	/// Appends the token's text to the output string at +4, reading the token as a character
	/// buffer, and always returns 3. EmitCCodeOperand does exactly the same.
	/// </summary>
	internal unsafe static int EmitCCodeToken(CGenerateCCode* p, CToken* pToken)
	{
		AppendString((ATL.NativeHandle4*)((nint)p + 4), (ATL.AtlCharBuffer*)pToken);
		return 3;
	}

	internal unsafe static int EmitCCodeOperand(CGenerateCCode* p, CToken* pToken)
	{
		AppendString((ATL.NativeHandle4*)((nint)p + 4), (ATL.AtlCharBuffer*)pToken);
		return 3;
	}

	internal unsafe static void EmitCAssign(CGenerateCCode* p, sbyte* sDestName, sbyte* sSrcName, int lVal, uint dwAttrib)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static ProjectSettings GetProjectSettingsFromHandle(ProjectSettingsHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ProjectSettings)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static STRoot GetStRoot(StRootHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (STRoot)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static STRoot GetStRootFromHandle(StRootHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (STRoot)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static ModbusRegisters GetModbusRegistersFromHandle(ModbusRegistersHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ModbusRegisters)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static ITargetInformation GetTargetInformation(TargetInfoHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ITargetInformation)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeTargetHandle(TargetFreeHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeStateHandle(StateHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeHandleSlotB(HandleSlot* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	internal unsafe static int GetTargetStatus(CGenerateTargetCode* p)
	{
		return 0;
	}

	/// <summary>
	/// Returns the text of the temp name at index lTempNum in the list embedded at +8, or null when
	/// the index is negative or not below the count at +20, which is the list's +12. Index 2 takes
	/// two hops from the head, ending on the third node.
	/// </summary>
	internal unsafe static sbyte* GetTempName(CGenerateTargetCode* p, int lTempNum)
	{
		if (lTempNum < *(int*)((nint)p + 8 + 12) && lTempNum >= 0)
		{
			// This is the head of the embedded list; each hop follows the next pointer at node
			// offset 0, and the element pointer is read from node offset 8.
			BqList.CNode* node = (BqList.CNode*)(*(int*)((nint)p + 8 + 4));
			int remaining = lTempNum;
			if (lTempNum != 0)
			{
				do
				{
					remaining--;
					node = (BqList.CNode*)(*(int*)node);
				}
				while (remaining != 0);
			}
			if (node != null)
			{
				return GetCharBuffer((ATL.AtlCharBuffer*)(*(int*)((nint)node + 8)));
			}
		}
		return null;
	}

	internal unsafe static void BeginTargetCode(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EndTargetCode(CGenerateTargetCode* p)
	{
	}

	/// <summary>
	/// Stores fStart unchanged in the int at +52.
	/// </summary>
	internal unsafe static void SetTargetStart(CGenerateTargetCode* p, int fStart)
	{
		*(int*)((nint)p + 52) = fStart;
	}

	internal unsafe static int ProcessTargetToken(CGenerateTargetCode* p, CToken* pToken)
	{
		return 0;
	}

	internal unsafe static int ProcessTargetTokenAlt(CGenerateTargetCode* p, CToken* pToken)
	{
		return 0;
	}

	internal unsafe static int ProcessTargetTokenAttrib(CGenerateTargetCode* p, CToken* pToken, int lFuncVarAttrib)
	{
		return 0;
	}

	internal unsafe static int ProcessTargetTokenEx(CGenerateTargetCode* p, CToken* pToken)
	{
		return 0;
	}

	internal unsafe static void EmitTargetComment(CGenerateTargetCode* p, sbyte* sComment)
	{
	}

	internal unsafe static void BeginFunctionBlocks(CGenerateTargetCode* p, CFunctionBlockList* m_plsFunctionBlockList)
	{
	}

	internal unsafe static void EndFunctionBlocks(CGenerateTargetCode* p, CFunctionBlockList* m_plsFunctionBlockList)
	{
	}

	internal unsafe static void LinkFunctionBlocks(CGenerateTargetCode* p, CFunctionBlockList* m_plsFunctionBlockList)
	{
	}

	internal unsafe static void FinalizeTarget(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EmitVersionInfo(CGenerateTargetCode* p, sbyte* sFileName, int lVerNum, int lBuildNum)
	{
	}

	internal unsafe static void BeginTargetFile(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EndTargetFile(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void FlushTargetOutput(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void ResolveFunctionBlocks(CGenerateTargetCode* p, CFunctionBlockList* m_plsFunctionBlockList)
	{
	}

	internal unsafe static void ResetTargetState(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void CommitTargetState(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EmitTargetDeclList(CGenerateTargetCode* p, CStringList* pList, sbyte* sType)
	{
	}

	internal unsafe static void EmitTargetDecl(CGenerateTargetCode* p, sbyte* sName, sbyte* sType)
	{
	}

	internal unsafe static void BeginTargetSection(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EndTargetSection(CGenerateTargetCode* p)
	{
	}

	internal unsafe static void EmitTargetAssign(CGenerateTargetCode* p, sbyte* sDestName, sbyte* sSrcName, int lVal, uint dwAttrib)
	{
	}

	/// <summary>
	/// Writes the bitwise complement of each source byte until len bytes are written or a NUL is
	/// reached, then fills the rest with 0xFF, the complement of 0. Source "AB" with len 4 gives BE
	/// BD FF FF. No source byte after the NUL is read, and p is not used.
	/// </summary>
	internal unsafe static void InvertCopyBytes(CGenerateTargetCode* p, sbyte* pSrc, byte* pDst, int len)
	{
		int index = 0;
		while (index < len && pSrc[index] != 0)
		{
			pDst[index] = (byte)~pSrc[index];
			index++;
		}
		// Runs only when the NUL came before len, so exactly len bytes are written for any
		// nonnegative len.
		while (index < len)
		{
			pDst[index] = 0xFF;
			index++;
		}
	}

	internal unsafe static void LinkTargetBlocks(CGenerateTargetCode* p, CFunctionBlockList* m_lsFunctionBlockList)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTargetReady(CGenerateTargetCode* p)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTargetSupported(CGenerateTargetCode* p)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTargetOptimized(CGenerateTargetCode* p)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTargetDebuggable(CGenerateTargetCode* p)
	{
		return true;
	}

	/// <summary>
	/// Uses the same allocate-empty pattern as AllocateHandleSlot. SetTargetHandle attaches the
	/// generator later, and FreeTargetHandleSlot releases it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static TargetHandle* AllocTargetHandle(TargetHandle* p)
	{
		System.IntPtr handlePointer = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)p = (int)handlePointer.ToPointer();
		return p;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeTargetHandleSlot(TargetHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	/// <summary>
	/// Replaces the target in place, so native code holding the slot sees the new generator without
	/// the slot value changing.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static TargetHandle* SetTargetHandle(TargetHandle* p, GenerateTargetCode generateTargetCode)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Target = generateTargetCode;
		return p;
	}

	/// <summary>
	/// Transfers st_TempVar pointer values, 4 bytes each, not the records they point to, in chunks
	/// of at most 536870911 entries.
	/// </summary>
	internal unsafe static void SerializeTempVarPointers(CArchive* ar, st_TempVar** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			st_TempVar** current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					if (remaining >= 536870911u)
					{
						chunkCount = 536870911;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					WriteBytes(ar, current, chunk * 4);
					remaining -= chunk;
					current = (st_TempVar**)((int)(chunk * 4) + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		st_TempVar** target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 536870911u)
			{
				readCount = 536870911;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 4;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (st_TempVar**)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// After this reset the count at +12 is 0, so GetTempName on this list returns null for every
	/// index.
	/// </summary>
	internal unsafe static void ClearBqList(BqList* p)
	{
		BqList.CNode* node = (BqList.CNode*)(*(int*)((nint)p + 4));
		if (node != null)
		{
			do
			{
				node = (BqList.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 4) = 0;
		FreeBlock((CPlex*)(*(int*)((nint)p + 20)));
		*(int*)((nint)p + 20) = 0;
	}

	/// <summary>
	/// Hands the verify app to ExitApp as a CWinApp pointer, so the object has to begin with the
	/// CWinApp layout.
	/// </summary>
	internal unsafe static void ExitVerifyApp(CLDVerifyApp* p)
	{
		ExitApp((CWinApp*)p);
	}

	internal static int GetDllType()
	{
		return 4;
	}

	/// <summary>
	/// Frees the handle in the slot, then deletes the slot's memory only when bit 0 of flags is
	/// set; with flags 0 the caller keeps the memory. It returns p either way.
	/// </summary>
	internal unsafe static void* ReleaseTargetHandle(TargetHandle* p, uint flags)
	{
		FreeTargetHandleSlot(p);
		if ((flags & 1) != 0)
		{
			delete(p);
		}
		return p;
	}

	[SecuritySafeCritical]
	internal unsafe static GenerateTargetCode GetTargetCode(TargetHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (GenerateTargetCode)handle.Target;
	}

	/// <summary>
	/// Returns 5000 for any application object; p is not read.
	/// </summary>
	internal unsafe static uint GetAppTimeout(CWinApp* p)
	{
		return 5000u;
	}

	internal unsafe static void* GetAppHandle(CWinApp* p)
	{
		return null;
	}

	internal unsafe static uint GetAppFlags(CWinApp* p)
	{
		return 0u;
	}

	/// <summary>
	/// Each IsFlag method returns the masked bit of the int at +172, not 0 or 1. With flags 0x24,
	/// IsFlag32Set gives 0x20, IsFlag4Set gives 4 and IsFlag1Set gives 0, so results must be tested
	/// against zero.
	/// </summary>
	internal unsafe static int IsFlag32Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 0x20;
	}

	internal unsafe static int IsFlag16Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 0x10;
	}

	internal unsafe static int IsFlag8Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 8;
	}

	internal unsafe static int IsFlag4Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 4;
	}

	internal unsafe static int IsFlag2Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 2;
	}

	internal unsafe static int IsFlag1Set(CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 1;
	}

	internal unsafe static void delete(void* pointer, void* place)
	{
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Registers aqw with _atexit_m and discards the status it returns.
	/// </summary>
	internal unsafe static void RegisterAtExitHandler()
	{
		_atexit_m(&aqw);
	}

	/// <summary>
	/// Zeroes all eight ints, the full 32 bytes that SerializeElemPosArray moves per element.
	/// </summary>
	internal unsafe static void ResetElemPos(CMarkup.ElemPos* p)
	{
		*(int*)p = 0;
		*(int*)((nint)p + 4) = 0;
		*(int*)((nint)p + 8) = 0;
		*(int*)((nint)p + 12) = 0;
		*(int*)((nint)p + 16) = 0;
		*(int*)((nint)p + 20) = 0;
		*(int*)((nint)p + 24) = 0;
		*(int*)((nint)p + 28) = 0;
	}

	/// <summary>
	/// Deletes the pointer stored in the wrapper's first slot; the wrapper itself is not freed.
	/// </summary>
	internal unsafe static void ReleaseStdWrapper(std.NativeDeleter* p)
	{
		delete((void*)(*(int*)p));
	}

	internal unsafe static void ProcessCommand(CCommand* p)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static LDData GetLdData(LdDataHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (LDData)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static DeviceSettings GetDeviceSettings(DeviceSettingsHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (DeviceSettings)handle.Target;
	}

	/// <summary>
	/// When writing, the count at +8 goes out first. When reading, the count is read and passed to
	/// arx with -1 before the element array is serialized. The array pointer at +4 and the count at
	/// +8 are read after that call, so the reading branch uses whatever arx left in them.
	/// </summary>
	internal unsafe static void SerializeArchiveTarget(ArchiveTarget* p, CArchive* ar)
	{
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			WriteCount(ar, (uint)(*(int*)((nint)p + 8)));
		}
		else
		{
			uint count = ReadCount(ar);
			arx(p, (int)count, -1);
		}
		SerializeElemPosArray(ar, (CMarkup.ElemPos*)(*(int*)((nint)p + 4)), *(int*)((nint)p + 8));
	}

	/// <summary>
	/// Chunks hold at most 67108863 positions, which is 2147483616 bytes at 32 bytes each. A count
	/// of 3 moves 96 bytes in one chunk.
	/// </summary>
	internal unsafe static void SerializeElemPosArray(CArchive* ar, CMarkup.ElemPos* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			CMarkup.ElemPos* current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					if (remaining >= 67108863u)
					{
						chunkCount = 67108863;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					uint chunkBytes = chunk * 32;
					WriteBytes(ar, current, chunkBytes);
					remaining -= chunk;
					current = (CMarkup.ElemPos*)((int)chunkBytes + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		CMarkup.ElemPos* target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 67108863u)
			{
				readCount = 67108863;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 32;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (CMarkup.ElemPos*)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Transfers token pointer values, 4 bytes each, not the tokens they point to.
	/// </summary>
	internal unsafe static void SerializeTokenPointers(CArchive* ar, CToken** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			CToken** current = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					int chunkCount;
					if (remaining >= 536870911u)
					{
						chunkCount = 536870911;
					}
					else
					{
						chunkCount = (int)remaining;
					}
					uint chunk = (uint)chunkCount;
					WriteBytes(ar, current, chunk * 4);
					remaining -= chunk;
					current = (CToken**)((int)(chunk * 4) + (nint)current);
				}
				while (remaining > 0);
			}
			return;
		}
		uint remainingToRead = (uint)nCount;
		CToken** target = pElements;
		if ((uint)nCount <= 0)
		{
			return;
		}
		do
		{
			int readCount;
			if (remainingToRead >= 536870911u)
			{
				readCount = 536870911;
			}
			else
			{
				readCount = (int)remainingToRead;
			}
			uint readChunk = (uint)readCount;
			uint readBytes = readChunk * 4;
			if (ReadBytes(ar, target, readBytes) != readBytes)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			remainingToRead -= readChunk;
			target = (CToken**)((int)readBytes + (nint)target);
		}
		while (remainingToRead > 0);
	}

	/// <summary>
	/// Allocates an empty handle for a register list. It must be followed by
	/// SetModbusRegisterListHandle before GetModbusRegisterListHandle returns anything but null.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ModbusRegisterListHandle* AllocModbusRegisterListHandle(ModbusRegisterListHandle* p)
	{
		System.IntPtr handlePointer = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)p = (int)handlePointer.ToPointer();
		return p;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeModbusRegisterListHandle(ModbusRegisterListHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ModbusRegisterListHandle* SetModbusRegisterListHandle(ModbusRegisterListHandle* p, ModbusRegisterList modbusRegisterList)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Target = modbusRegisterList;
		return p;
	}

	[SecuritySafeCritical]
	internal unsafe static ModbusRegisterList GetModbusRegisterListHandle(ModbusRegisterListHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (ModbusRegisterList)handle.Target;
	}

	/// <summary>
	/// Stores at +0 whether AfxIsModuleDll reported a module DLL and stores the instance handle at
	/// +4. Only in that case does it call InternalDllMain with reason 1, the process-attach reason.
	/// ShutdownPostDllMain checks the same flag, so attach and detach come in pairs.
	/// </summary>
	internal unsafe static PostDllMain* InitPostDllMain(PostDllMain* p)
	{
		*(int*)p = 0;
		*(int*)p = AfxIsModuleDll();
		HINSTANCE__* instance = AfxGetInstanceHandleHelper();
		*(int*)((nint)p + 4) = (int)instance;
		if (*(int*)p != 0)
		{
			InternalDllMain(instance, 1u, null);
		}
		return p;
	}

	/// <summary>
	/// Sends reason 0, the process-detach reason, with the instance saved at +4, and only if
	/// InitPostDllMain found a module DLL.
	/// </summary>
	internal unsafe static void ShutdownPostDllMain(PostDllMain* p)
	{
		if (*(int*)p != 0)
		{
			InternalDllMain((HINSTANCE__*)(*(int*)((nint)p + 4)), 0u, null);
		}
	}

	internal unsafe static PostRawDllMain* InitPostRawDllMain(PostRawDllMain* p)
	{
		RawDllMain(null, 1u, null);
		return p;
	}

	/// <summary>
	/// Attaches through RawDllMain with reason 1, then registers RawShutdown, so the matching
	/// reason 0 call runs from the exit list.
	/// </summary>
	internal unsafe static void RegisterRawShutdown()
	{
		RawDllMain(null, 1u, null);
		_atexit_m(&RawShutdown);
	}

	internal unsafe static void RawShutdown()
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Returns false only while __native_dllmain_reason is 1 or 0, the process attach and detach
	/// reasons. uint.MaxValue and any other value, such as 2 for thread attach, give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainActive()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Wraps both the original load failure and the one raised while cleaning it up; either
	/// argument may be null.
	/// </summary>
	internal static void ThrowNestedLoadError(System.Exception innerException, System.Exception nestedException)
	{
		ModuleSupport.ModuleLoadExceptionHandlerException exception = new ModuleSupport.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
		throw exception;
	}

	internal static void ThrowModuleLoadError(string errorMessage)
	{
		ModuleSupport.ModuleLoadException exception = new ModuleSupport.ModuleLoadException(errorMessage);
		throw exception;
	}

	internal static void ThrowModuleLoadErrorWithInner(string errorMessage, System.Exception innerException)
	{
		ModuleSupport.ModuleLoadException exception = new ModuleSupport.ModuleLoadException(errorMessage, innerException);
		throw exception;
	}

	/// <summary>
	/// Adds the handler to the module uninitializer; RegisterUnloadEvents uses this for
	/// OnUnloadEvent.
	/// </summary>
	internal static void RegisterUninitializer(System.EventHandler handler)
	{
		ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads the native GUID layout, a 32-bit value at 0, 16-bit values at 4 and 6 and eight single
	/// bytes at 8 to 15, in the order the System.Guid constructor takes them.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static System.Guid ConvertGuid(_GUID* guid)
	{
		return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
	}

	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		System.GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunShutdown()
	{
		return (atx() && !acx) || (aty() && !acz && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsShutdownComplete()
	{
		return acy;
	}

	internal static void ResetUnloadEventCount()
	{
		unloadEventCount = 0;
	}

	internal static void ResetUnloadFlag()
	{
		unloadFlag = 0;
	}

	internal static void ClearRegistrationPending()
	{
		registrationPending = false;
	}

	internal static void ResetStartupProgress()
	{
		startupProgress = b.Progress.State.Initialize;
	}

	internal static void ResetUnloadProgress()
	{
		unloadProgress = b.Progress.State.Initialize;
	}

	internal static void ResetRegisterProgress()
	{
		registerProgress = b.Progress.State.Initialize;
	}

	internal static void ResetInitProgress()
	{
		initProgress = b.Progress.State.Initialize;
	}

	/// <summary>
	/// Sets the message text before calling aub, so if aub throws, GetMessageText returns text that
	/// names this step.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void OnDefaultAppDomainLoadFailed(b.LanguageSupport* p)
	{
		SetMessageText((MessageHandle*)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		aub();
	}

	/// <summary>
	/// Sets the failure text first and then registers OnUnloadEvent, so a failure during
	/// registration is reported with this message.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(b.LanguageSupport* p)
	{
		SetMessageText((MessageHandle*)p, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializer(new System.EventHandler(OnUnloadEvent));
	}

	/// <summary>
	/// OnUnloadEvent and DecrementAndUnload both call this between their decrement of ada and their
	/// check for the last reference.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears acx. When ade is set it also runs _cexit, and only after that
	/// marks native startup uninitialized and clears ade. acz is cleared last, and the result is
	/// always 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int OnExitCallback(void* cookie)
	{
		_exit_callback();
		acx = false;
		if (ade)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			ade = false;
		}
		acz = false;
		return 0;
	}

	/// <summary>
	/// Runs at most once per reset of unloadFlag, and only while unloadEventCount is nonzero. ada
	/// is decremented before the app exit callback runs, and aus is called only when that decrement
	/// reached 0; with two holders, the first unload only drops the count to 1.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnUnloadEvent(object source, System.EventArgs arguments)
	{
		if (unloadEventCount != 0 && System.Threading.Interlocked.Exchange(ref unloadFlag, 1) == 0)
		{
			bool lastReference = System.Threading.Interlocked.Decrement(ref ada) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				aus();
			}
		}
	}

	/// <summary>
	/// Performs the same decrement, callback and aus steps as OnUnloadEvent, without the unloadFlag
	/// gate, to roll back a failed load. Anything thrown during the rollback is rethrown through
	/// ThrowNestedLoadError together with innerException.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void DecrementAndUnload(b.LanguageSupport* p, System.Exception innerException)
	{
		try
		{
			bool lastReference = System.Threading.Interlocked.Decrement(ref ada) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				aus();
			}
		}
		catch (System.Exception nestedException)
		{
			ThrowNestedLoadError(innerException, nestedException);
		}
		catch
		{
			// This catch takes throws that are not System.Exception and carry no object, so null
			// is passed as the nested exception.
			ThrowNestedLoadError(innerException, null);
		}
	}

	/// <summary>
	/// Sets up the message handle that LoadNativeModule and the registration steps write their
	/// failure text into.
	/// </summary>
	[SecurityCritical]
	internal unsafe static b.LanguageSupport* AllocLanguageSupport(b.LanguageSupport* p)
	{
		AllocMessageHandle((MessageHandle*)p);
		return p;
	}

	[SecurityCritical]
	internal unsafe static void FreeLanguageSupport(b.LanguageSupport* p)
	{
		FreeMessageHandle((MessageHandle*)p);
	}

	/// <summary>
	/// Sets a generic failure message, increments ada and runs aup. If anything throws, the
	/// increment is undone through DecrementAndUnload only if it happened, and a
	/// ModuleLoadException is thrown with the latest message text, which later steps such as
	/// RegisterUnloadEvents may have replaced.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void LoadNativeModule(b.LanguageSupport* p)
	{
		bool incremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetMessageText((MessageHandle*)p, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The increment sits in the finally of an empty try inside a constrained region,
				// so a thread abort cannot land between the increment and setting incremented; the
				// flag then always matches ada when the rollback runs.
				System.Threading.Interlocked.Increment(ref ada);
				incremented = true;
			}
			aup(p);
		}
		catch (System.Exception innerException)
		{
			if (incremented)
			{
				DecrementAndUnload(p, innerException);
			}
			ThrowModuleLoadErrorWithInner(GetMessageText((MessageHandle*)p), innerException);
		}
		catch
		{
			if (incremented)
			{
				DecrementAndUnload(p, null);
			}
			ThrowModuleLoadErrorWithInner(GetMessageText((MessageHandle*)p), null);
		}
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static MessageHandle* AllocMessageHandle(MessageHandle* p)
	{
		System.IntPtr handlePointer = (System.IntPtr)GCHandle.Alloc(null);
		*(int*)p = (int)handlePointer.ToPointer();
		return p;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeMessageHandle(MessageHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	/// <summary>
	/// Swaps the handle's target to text. The handle must already come from AllocMessageHandle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static MessageHandle* SetMessageText(MessageHandle* p, string text)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Target = text;
		return p;
	}

	/// <summary>
	/// Returns the text set most recently, or null if none has been set since the handle was
	/// allocated.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetMessageText(MessageHandle* p)
	{
		System.IntPtr handlePointer = new System.IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (string)handle.Target;
	}

	/// <summary>
	/// Rebuilds the GCHandle from valueHandle and returns the handle itself boxed as a ValueType,
	/// not its target. Returns null when valueHandle is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static System.ValueType GetValueHandleTarget()
	{
		if (valueHandle != null)
		{
			System.IntPtr handlePointer = new System.IntPtr(valueHandle);
			return (System.ValueType)GCHandle.FromIntPtr(handlePointer);
		}
		return null;
	}

	/// <summary>
	/// Clears valueHandle first, then hands value to avf.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetValueHandle(object value)
	{
		valueHandle = null;
		avf(value);
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasLockObject()
	{
		return avg() != null;
	}

	/// <summary>
	/// Creates a fresh lock object when none exists and restarts the depth at 0, so the first call
	/// leaves lockDepth at 1 and each further call adds 1.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void IncrementLockDepth()
	{
		if (!HasLockObject())
		{
			SetValueHandle(new object());
			lockDepth = 0;
		}
		lockDepth++;
	}

	/// <summary>
	/// Calls avh when the depth drops back to 0. A call at depth 0 leaves it at -1 and skips avh,
	/// so calls must pair with IncrementLockDepth.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void DecrementLockDepth()
	{
		lockDepth--;
		if (lockDepth == 0)
		{
			avh();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		System.Threading.Monitor.Enter(avg());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		System.Threading.Monitor.Exit(avg());
	}

	/// <summary>
	/// Enters the monitor only when a lock object exists and reports whether it did. TryExitLock
	/// mirrors it, and an exit must only follow a successful enter.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (HasLockObject())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (HasLockObject())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Increments the depth first, which creates the lock object if needed, and then reports
	/// whether one exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryAcquireLockDepth()
	{
		IncrementLockDepth();
		return HasLockObject();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockDepth()
	{
		DecrementLockDepth();
	}

	/// <summary>
	/// Appends func to an exit list described by encoded begin and end pointers plus a capacity in
	/// entries, and grows the block when the list is full. Returns 0 after storing func, and -1 for
	/// a null func, when no lock object exists, or when memory runs out. The update runs under the
	/// monitor, and the finally releases the lock on every path.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void> ** __ponexitend_e, delegate*<void> ** __ponexitbegin_e)
	{
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock())
		{
			delegate*<void> registered = null;
			try
			{
				try
				{
					delegate*<void> *begin = (delegate*<void> *)DecodePointer(*__ponexitbegin_e);
					delegate*<void> *end = (delegate*<void> *)DecodePointer(*__ponexitend_e);
					// usedBytes / 4 is the number of registered entries. The list counts as full
					// when capacity minus 1 is below that number, for example capacity 32 with 32
					// entries used.
					int usedBytes = (int)((nint)end - (nint)begin);
					if ((uint)((int)(*__pexit_list_size) - 1) < ((uint)usedBytes >> 2))
					{
						try
						{
							// The block grows by its current byte size, up to 2048 bytes: 32
							// entries (128 bytes) become 256 bytes, and from 512 entries on each
							// growth adds 2048 bytes, which is 512 entries.
							uint currentBytes = *__pexit_list_size * 4;
							uint growBytes;
							if (currentBytes < 2048u)
							{
								growBytes = currentBytes;
							}
							else
							{
								growBytes = 2048u;
							}
							System.IntPtr newSize = new System.IntPtr((int)(currentBytes + growBytes));
							System.IntPtr oldBlock = new System.IntPtr((void*)begin);
							System.IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
							end = (delegate*<void> *)((nint)newBlock.ToPointer() + usedBytes);
							begin = (delegate*<void> *)newBlock.ToPointer();
							// Capacity grows by min(size, 512) entries, the byte growth divided by
							// 4, so 32 becomes 64.
							uint listSize = *__pexit_list_size;
							uint growSize;
							if (512u < listSize)
							{
								growSize = 512u;
							}
							else
							{
								growSize = listSize;
							}
							*__pexit_list_size = listSize + growSize;
						}
						catch (System.OutOfMemoryException)
						{
							// If the large growth throws, a second reallocation asks for just 16
							// more bytes, four entries. If that also throws, the outer catch
							// leaves registered null and the call returns -1.
							System.IntPtr newSize = new System.IntPtr((int)(*__pexit_list_size * 4 + 16));
							System.IntPtr oldBlock = new System.IntPtr((void*)begin);
							System.IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
							// end is rebased onto the new block by its offset from the old begin,
							// because ReAllocHGlobal may move the data.
							end = (delegate*<void> *)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
							begin = (delegate*<void> *)newBlock.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4;
						}
					}
					*end = func;
					// Both pointers are encoded and stored only after func is written, so the
					// saved end never covers an unwritten slot.
					end = end + 1;
					registered = func;
					*__ponexitbegin_e = (delegate*<void> *)EncodePointer(begin);
					*__ponexitend_e = (delegate*<void> *)EncodePointer(end);
				}
				catch (System.OutOfMemoryException)
				{
				}
			}
			finally
			{
				TryExitLock();
			}
			// registered is set only on the success path, so after the lock is released it decides
			// between 0 and -1.
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Creates the exit list with 128 bytes, room for 32 entries, and sets begin and end to the
	/// same encoded pointer so the list starts empty. Returns 1 on success and 0 when no lock
	/// object was obtained.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (TryAcquireLockDepth())
		{
			System.IntPtr block = Marshal.AllocHGlobal(128);
			adj = (delegate*<void> *)EncodePointer(block.ToPointer());
			adk = adj;
			adi = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Does the same setup for the app-domain list fields, but returns 1 even when no lock object
	/// was obtained and nothing was allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		if (TryAcquireLockDepth())
		{
			System.IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void> *)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that defines b.ThisModule; ResolveMethodPointer resolves
	/// tokens against this module.
	/// </summary>
	[DebuggerStepThrough]
	internal static System.ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata method token of this module, resolves it to a
	/// RuntimeMethodHandle and returns that method's native entry pointer. The token must therefore
	/// come from this module's metadata.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void *> ResolveMethodPointer(delegate*<void *> methodToken)
	{
		System.ModuleHandle moduleHandle = GetThisModuleHandle();
		System.RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		System.IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void *>)functionPointer.ToPointer();
	}
}

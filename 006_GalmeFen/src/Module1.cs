/*
 * Declares native entry points and wraps them in helpers that build and tear down native objects,
 * move fields through an archive, manage circular doubly linked lists of 16-byte nodes, and size
 * text buffers inline or on the heap. Native structs reach managed objects through a GCHandle kept
 * as a 32-bit int in the struct's first four bytes. Alloc, Set, Get and Free helpers work on that
 * slot and are used in that order. The rest runs module start-up and shutdown: it counts loads in
 * the shared counter akr, registers unload and exit callbacks, and keeps growable tables of exit
 * functions behind a reference-counted lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static System.Runtime.InteropServices.UnmanagedType;
using ATL;
using std;
using GalmeFen;
using GalmeFen.Windows;
using GalmeFen.Windows.Mqtt;
using Telvotec.EZLadder.LDVerify.Compile;
using Telvotec.EZLadder.ST;

internal partial class Module1
{
	/// <summary>
	/// Every static field here carries FixedAddressValueType, which keeps it at one address for its
	/// whole lifetime, so native code can hold a pointer to it. ResetProgressA returns progressA to
	/// its default.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress progressA;

	/// <summary>
	/// The first OnDomainUnload sets this to 1 through Interlocked.Exchange, so the unload work
	/// runs at most once. ResetUnloadStarted sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;

	[FixedAddressValueType]
	internal static b.Progress progressB;

	/// <summary>
	/// OnDomainUnload does nothing while this is 0. ResetDomainInitialized clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	[FixedAddressValueType]
	internal static b.Progress progressC;

	[FixedAddressValueType]
	internal static bool initializedFlag;

	[FixedAddressValueType]
	internal static b.Progress progressD;

	/// <summary>
	/// Raw GCHandle value read by GetLockHandle, where null means no handle is stored.
	/// SetLockObject clears it before passing a new lock object to bbk.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Counts InitializeLock calls not yet matched by UninitializeLock. AddLockRef restarts it at 0
	/// when it creates a new lock object, and ReleaseLockRef calls bbm when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Encoded pointer one past the last registered app-domain exit function. It equals the begin
	/// pointer while the table is empty and must go through DecodePointer before any use.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Capacity of the app-domain exit table, counted in entries rather than bytes. It starts at
	/// 32, which matches the 128-byte block.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded pointer to the start of the app-domain exit table, whose block comes from
	/// Marshal.AllocHGlobal.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// The exit-table pointers are stored encoded, so a raw value in those fields is not a usable
	/// address until it passes through DecodePointer.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Inverse of DecodePointer. _atexit_helper and the _initatexit methods encode each begin and
	/// end pointer before writing it back to its field.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// The ThisCall imports below take the native object pointer as their first argument, p0, and
	/// bind to the mangled name given in EntryPoint. SetLastError makes the runtime save the native
	/// last-error code after each call, readable through Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?compare@Cfunction_block_item@@IBAHMM@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte GetStringChar(ag* p0, int p1);

	/// <summary>
	/// Cdecl imports leave stack cleanup to the caller and StdCall imports leave it to the callee.
	/// The declared convention must match the native definition, or the stack is left unbalanced on
	/// return.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_destroy", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_copy", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// MethodImplOptions.Unmanaged marks this method as implemented in unmanaged code, and
	/// PreserveSig keeps the signature exactly as declared. CreateListHead and AllocOwnedNode take
	/// their 16-byte nodes from it and release them through the sized delete.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?compare@Cfunction_block_item@@IAAHVCstringx@ATL@@0@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CompareString(u* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?Init_clock_register@@YAXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ProcessText(sbyte* p0);

	/// <summary>
	/// MarshalAs(U1) maps the native one-byte bool. Without it, the marshaler would treat the
	/// return as a four-byte Win32 BOOL.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTargetRegs@Cplconchip@HCS12@Telvotec@@UAA_NPBDPAEPAG@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetPlcOnChipRegisters(CHCS12PlcOnChip* p0, sbyte* p1, byte* p2, ushort* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GenerateObjCode@CGenerateAsmObjCode@@QAAI_K@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GenerateAsmObjCode(CGenerateAsmObjCode* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4_AFX_PDFIO@@QAAAAU0@$$QAU0@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetLdDataString(CLDData* p0, u* p1);

	/// <summary>
	/// Both trailing bool parameters are also passed as one-byte values through MarshalAs(U1).
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDPBD_N1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool MarkupFind(CMarkup* p0, sbyte* p1, sbyte* p2, [MarshalAs(U1)] bool p3, [MarshalAs(U1)] bool p4);

	/// <summary>
	/// ReadMarkupValue is overloaded on the pointer type of its last argument: string, bool, int,
	/// uint, byte, double or short. Each overload binds its own entry point, so C# overload
	/// resolution picks the native variant from the type of the target variable.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAVCstringx@2@_N@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, u* p2);

	/// <summary>
	/// This SerializeLdObj overload works on markup and reports success. The overload taking a
	/// CArchive returns nothing, and both take the file version as a uint.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Serialize@CLDObj@@UAAXAAVCArchive@ATL@@I@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool SerializeLdObj(CLDObj* p0, CDivMarkup* p1, CLDData* p2, uint p3, [MarshalAs(U1)] bool p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetComment@CLDObj@@UAGAAVCstringx@ATL@@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* GetLdObjString(CLDObj* p0, u* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetComment@CLDObj@@UAAXABVCstringx@ATL@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetExtProperties@CFunctionList@@IAA?AUEXTENDEDPROPERTIES@@PAUstObjectInfo@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AddFunctionInfo(CFunctionList* p0, stObjectInfo* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetObjName@CLDObj@@UAAXABVCstringx@ATL@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* AssignString(u* p0, sbyte* p1);

	/// <summary>
	/// Unsized native delete for single objects, which FreeObject forwards to. The 16-byte list
	/// nodes go through the sized overload instead.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?IsValidHcs12@CLDObj@@IAAHXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CheckLdObj(CLDObj* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?OnShowPropertiesDialog@CLDObj@@MAAXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NotifyLdObj(CLDObj* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?OnCreateLDObj@CLDObj@@MBEPAV1@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CLDObj* CloneLdObj(CLDObj* p0);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteArray(void* p0, uint p1);

	/// <summary>
	/// Sized delete, where the size passed must equal the allocated size. That size is 16 for every
	/// list node in this class.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTargetRegs@Charnesschip@HCS12@Telvotec@@UAA_NAAVCHCS12Device@23@AAVHCS12ProcessorFamily@23@AAEPAG@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool LoadDevices(CHCS12Devices* p0, u* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetString@CArchive@ATL@@OAGAAVCstringx@2@$$QAV42@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetStringData(ag* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?get_device@CHCS12Devices@HCS12@Telvotec@@QAA_NABVCstringx@ATL@@AAPAVCHCS12Device@23@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetDevice(CHCS12Devices* p0, sbyte* p1, ae* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?HD@ATL@@YA?AVCstringx@0@PBDABVCstringT@0@Vfalse_type@std@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* AssignString(u* p0, u* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?HD@ATL@@YA?AVCstringx@0@PBDABVCstringT@0@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0, u* p1);

	/// <summary>
	/// String destructor used by every Destroy helper here on a string member at a fixed offset.
	/// The offset is 0 in stLdIO, stFunctionIo and CModbusMasterDataRegister, 12 in
	/// sFunctionBlockItem, and 8 inside a list node.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QAE?AV?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@1@E@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyString(u* p0);

	/// <summary>
	/// Default string constructor. ConstructLdIO and ConstructFunctionIo run it on offset 0 of
	/// their struct, and each such construction needs exactly one matching DestroyString.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?BD@ATL@@YA?AVCstringx@0@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?AddHead@CVarDefList@@QAEPAVCVarDef@@Q1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVarDef* AddVarDef(CVarDefList* p0, CVarDef* p1, u* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?HGD@ATL@@YA?AVCstringx@0@PBGABVCstringT@0@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* AssignString(u* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?addTail@CVarDefList@@QAEPAVCVarDef@@PBV2@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVarDef* FindVarDef(CVarDefList* p0, u* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetHead@?$CList@PBVCVarDef@@ABV2@@ATL@@QBEAABQBVCVarDef@@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CLDObj* FindLdObj(CLDData* p0, uint p1, int* p2, int* p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QAE@PBDPAVIAtlStringMgr@1@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ag* ConstructAnsiString(ag* p0, IAtlStringMgr* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxGetStringManager@@YGPAVIAtlStringMgr@ATL@@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IAtlStringMgr* AfxGetStringManager();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?~?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyAnsiString(ag* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??2@YAPAXI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateMemory(uint p0);

	/// <summary>
	/// Native runtime type cast. For pointer casts it yields null when the object is not of the
	/// requested type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__RTDynamicCast", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AssignAnsiString(ag* p0, ag* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QAEAAV01@PBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AssignAnsiString(ag* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetStringManager@?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@SAPAVIAtlStringMgr@2@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe IAtlStringMgr* GetStringManager(u* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?B$0A@GD@ATL@@YA?AVCstringx@0@PBGXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0, IAtlStringMgr* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0exception@std@@QAE@ABQBDH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormatAnsiString(ag* p0, sbyte* p1, int p2, sbyte* p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetFilterString@CLDObj@@MAAXPAVCLDData@@PAVTFXDataTip@@_N@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FillDataTip(CLDObj* p0, CLDData* p1, TFXDataTip* p2, [MarshalAs(U1)] bool p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?glad_atoi@Cplclogicjumpnode@HCS12@Telvotec@@AAAHPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ParseAnsiInt(ag* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?Getclr_type_for_int@@YAHPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ParseTypeName(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxGetThread@@YGPAVCWinThread@@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWinThread* AfxGetThread();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Init@CGenerateCCode@@QAAKXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitAsmGenerator(CGenerateAsmObjCode* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?glad_get_item@CFunctionList@@QAEPAUstObjectInfo@@I@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe stObjectInfo* GetFunctionInfo(CFunctionList* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0CVarDefList@@QAE@PBVCVarDef@@0ZZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVarDef* AppendVarDef(CVarDefList* p0, CVarDef* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?assign_default_value@?$CVarDefObj@H@@IAGXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ResetVarDef(CVarDef* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0CstringVar@@QAE@ABV0@ABVCstringBoolOperator@ATL@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVarDef* ConstructVarDef(CVarDef* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?AddHead@CVarDefList@@QAEPAVCVarDef@@PBV2@0@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* RenameVarDef(CVarDefList* p0, u* p1, u* p2);

	/// <summary>
	/// MFC message box taking the text, style flags and a help context id. It returns the id of the
	/// button the user chose.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxMessageBox@@YGHPBDII@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxMessageBox(sbyte* p0, uint p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool WriteMarkupValue(CDivMarkup* p0, sbyte* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAA_N@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, bool* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, int* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?WriteOffset@CArchive@@QAEXI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WriteArchiveValue(CArchive* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxThrowArchiveException@@YGXHPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AfxThrowArchiveException(int p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Flush@CArchive@@QAEXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FlushArchive(CArchive* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Serialize@CLDObj@@UAAXAAVCArchive@ATL@@PAVCVarDefList@@I@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SerializeLdObj(CLDObj* p0, CArchive* p1, CVarDefList* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetTextAlign@CDC@@QAEHI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetDcMode(CDC* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetViewportOrg@CDC@@QAE?AVCPoint@@HHPAV2@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPoint* SetDcOrigin(CDC* p0, CPoint* p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?OffsetRect@@YGHPAUtagRECT@@HH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int OffsetRect(tagRECT* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?Rectangle@CDC@@QAEHHHHH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int Rectangle(HDC__* p0, int p1, int p2, int p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?Trace_get_closure@@YAIXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetTraceValue();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetExtProperties@CLDObj@@MAAXPAVCDC@@HHVCPoint@@H@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DrawLdObj(CLDObj* p0, CDC* p1, int p2, int p3, CPoint p4, int p5);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAK@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupInt(CDivMarkup* p0, sbyte* p1, int* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?B$0A@GD@ATL@@YA?AVCstringx@0@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConvertString(u* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?BD@ATL@@YA?AVCstringx@0@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConvertString(u* p0, ag* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetString@CErrorLogString@@IAEXVCstringx@ATL@@_M@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SetDataTipText(TFXDataTip* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetLabel@CGenerateAsmObjCode@@QAEPAUstLabel@@PBDI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe LABEL_DEF* GetAsmLabel(CGenerateAsmObjCode* p0, sbyte* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Init@CGenerateAsmObjCode@@QAAKPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint InitAsmObjCode(CGenerateAsmObjCode* p0, sbyte* p1);

	/// <summary>
	/// Win32 resource access runs in a fixed order: FindResourceA locates the resource,
	/// LoadResource loads it, LockResource yields a pointer to its bytes, and SizeofResource gives
	/// their length.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?SizeofResource@@YGIPAUHINSTANCE__@@PAUHRSRC__@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?LockResource@@YGPAXPAX@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LockResource(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?LoadResource@@YGPAXPAUHINSTANCE__@@PAUHRSRC__@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?FindResourceA@@YGPAUHRSRC__@@PAUHINSTANCE__@@PBD1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTargetRegs@CHCS12Device@Telvotec@@UAA_NAAVHCS12ProcessorFamily@12@AEPAG1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetDeviceRegisters(CHCS12Device* p0, CHCS12ProcessorFamily* p1, u* p2, ushort* p3, ushort* p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getDevice@CHCS12Devices@Telvotec@@QAEPAVCHCS12Device@12@ABVCstringx@ATL@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetDevice(CHCS12Devices* p0, sbyte* p1, CHCS12Device** p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?OnCheckVarList@CLDObj@@MAA_NW4enumCheckVarDefOp@@PBVCVarDef@@1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool CheckLdObjVarList(CLDObj* p0, enumCheckVarDefOp p1, void* p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?FindFileElem@CMarkup@@QAA_NXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool MarkupFindElem(CMarkup* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?IntoElem@CMarkup@@QAA_NXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool MarkupIntoElem(CMarkup* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?FindChildElem@CMarkup@@QAA_NPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool MarkupFindChildElem(CMarkup* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, uint* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CDialog@@UAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyDialog(CDialog* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?ApplyMenu@CHeaderCtrlEx@@QAEXPAVCMenu@@HI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyHeaderCtrl(CHeaderCtrlEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetSafeHandle@CGdiObject@@QBEPAXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetGdiHandle(CGdiObject* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CToolBar@@UAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyToolBar(CToolBar* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CButton@@UAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyButton(CButton* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CListCtrl@@UAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyListCtrl(CListCtrl* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0CVarDlg@GalmeFen@@QAE@PAVCLDData@@PAVCWnd@@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CVarDlg* ConstructVarDialog(CVarDlg* p0, CLDData* p1, CWnd* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAE@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, byte* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAN@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool WriteMarkupValue(CDivMarkup* p0, sbyte* p1, double p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAO@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, double* p2);

	/// <summary>
	/// The search starts after position p2, and a null p2 starts from the head. A null result means
	/// the string was not found.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CList@VCstringx@ATL@@ABV12@@ATL@@QBEPAU__POSITION@@PBDPAU3@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe __POSITION* FindInStringList(CStringList* p0, sbyte* p1, __POSITION* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxThrowInvalidArgException@@YGXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?CompareNoCase@?$CStringT@DV?$StrTraitMFC@DV?$ChTraitsCRT@D@ATL@@V?$SimpleAtlStringMgr@H@@@@@ATL@@QBEHPBD@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CompareStringNoCase(u* p0, sbyte* p1, sbyte* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetString@CArchive@ATL@@QAEKAAVCstringx@2@$$QAV42@@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetStringBuffer(ag* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTargetRegs@CHCS12Device@Telvotec@@UAA_NAAVHCS12ProcessorFamily@12@AEPAEPAG1@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetDeviceRegisterBytes(CHCS12Device* p0, CHCS12ProcessorFamily* p1, u* p2, byte* p3, ushort* p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getTargetRegs@CHCS12PlcOnChip@HCS12@Telvotec@@UAA_NPBDAEPAG@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool GetPlcOnChipRegister(CHCS12PlcOnChip* p0, sbyte* p1, ushort* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?LoadString@CString@@QAEHI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LoadAnsiString(ag* p0, int p1);

	/// <summary>
	/// C runtime conversion where p1 receives the address of the first unparsed character and p2 is
	/// the numeric base. Out-of-range input is reported through the value behind _errno.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strtol", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strtol(sbyte* p0, sbyte** p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Mid@CStringT@ATL@@QBE?AV12@HH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* GetStringBuffer(ag* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??$?B$00GD@ATL@@YA?AVCstringx@0@PBG0@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0, char* p1, int p2);

	/// <summary>
	/// AllocateCharBuffer and AllocateWideBuffer take their heap blocks from malloc, and
	/// FreeCharBuffer and FreeWideBuffer return them through free, never through delete.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_PutChar@CInflateProcessor@?$CDBProcessor@VCInflateProcessor@@@ATL@@AAEXPAV3@G_N@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe u* ConstructString(u* p0, sbyte* p1, int p2);

	/// <summary>
	/// Returns the number of bytes actually transferred. SerializeElemPositions compares it with
	/// the count it asked for to detect a short read.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?WriteString@CArchive@ATL@@QAEKPBG@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ReadArchive(CArchive* p0, void* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxReadStringLength@@YGAAKPAVCArchive@ATL@@PAH0@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint AfxReadStringLength(CArchive* p0, int* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Write@CArchive@@QAEXPBXI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WriteArchive(CArchive* p0, void* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxWriteStringLength@@YGXPAVCArchive@ATL@@KH@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AfxWriteStringLength(CArchive* p0, uint p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?Find@?$CRuleFound@VCLDObj@@@ATL@@QAA_NPBDAAF@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(U1)]
	internal static extern unsafe bool ReadMarkupValue(CDivMarkup* p0, sbyte* p1, short* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxThrowMemoryException@@YGXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxThrowOleException@@YGXJ@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int p0);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CAtlComModule* ConstructComModule(CAtlComModule* p0);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TermComModule(CAtlComModule* p0);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyComModule(CAtlComModule* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CVarDefList@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyVarDefList(CVarDefList* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_TermProc@CDBProcessor@ATL@@IAEXXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyMarkup(CDivMarkup* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CTargetFunctionInfo@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyTargetFunctionInfo(CTargetFunctionInfo* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_errno", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CTargetOptions@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyTargetOptions(CTargetOptions* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CCommandMacro@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyCommandMacro(CCommandMacro* p0);

	/// <summary>
	/// SerializeElements moves the element count through this pair before it moves the element
	/// bytes.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?GetFileVersion@CArchive@@QAEIXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ReadArchiveCount(CArchive* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?SetFileVersion@CArchive@@QAEXI@Z", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WriteArchiveCount(CArchive* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CFunctionList@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyFunctionList(CFunctionList* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CLink@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyLink(CLink* p0);

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteArray(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1CCompileCode@LDVerify@@QAE@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyCompileCode(CCompileCode* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxIsModuleDll@@YGHXZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int AfxIsModuleDll();

	/// <summary>
	/// DllMain-shaped entry taking instance, reason and a reserved pointer. ConstructPostDllMain
	/// calls it with reason 1 and DestructPostDllMain with reason 0.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "?AfxGetInstanceHandleHelper@@YGPAUHINSTANCE__@@XZ", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

	/// <summary>
	/// Called with a null instance by ConstructPostRawDllMain and AttachRawDllMain with reason 1,
	/// and by DetachRawDllMain with reason 0.
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Slots for the exception record and context currently being handled. TerminateFilter writes
	/// both before it calls terminate.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception_context", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// Runs C runtime termination without ending the process. NativeExitCallback calls it only
	/// while aku is set.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", SetLastError = true)]
	[MethodImplAttribute(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImplAttribute(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	internal static unsafe int ShowBinGcEncoderProperties(CBinGcEncoder* e, CLDData* pLdData, uint dwSupVarTypes, int bSelect)
	{
		// Shows the properties form modally. The result is 1 when the user closes it with OK and 0
		// for Cancel or any other result.
		return new GalmeFen.BinGcEncoderPropertiesForm(pLdData, e).ShowDialog() == System.Windows.Forms.DialogResult.OK ? 1 : 0;
	}

	internal static unsafe void DumpObject(CObject* e, CDumpContext* dc)
	{
	}

	internal static unsafe void AssertValidObject(CObject* e)
	{
	}

	internal static unsafe void SerializeObject(CObject* e, CArchive* ar)
	{
	}

	/// <summary>
	/// Constructs the string member at the start of the struct by treating the struct pointer as
	/// the string's address. It returns the same pointer so the caller can use it straight away,
	/// and it must be paired with exactly one DestroyLdIO.
	/// </summary>
	internal static unsafe stLdIO* ConstructLdIO(stLdIO* e)
	{
		ConstructString((u*)e);
		return e;
	}

	internal static unsafe void DestroyLdIO(stLdIO* e)
	{
		DestroyString((u*)e);
	}

	/// <summary>
	/// Same shape as ConstructLdIO: the string at offset 0 is constructed here and torn down by
	/// DestroyFunctionIo.
	/// </summary>
	internal static unsafe stFunctionIo* ConstructFunctionIo(stFunctionIo* e)
	{
		ConstructString((u*)e);
		return e;
	}

	internal static unsafe void DestroyFunctionIo(stFunctionIo* e)
	{
		DestroyString((u*)e);
	}

	/// <summary>
	/// p must come from native new, not from malloc, because this forwards to the unsized delete.
	/// </summary>
	internal static unsafe void FreeObject(void* p)
	{
		delete(p);
	}

	internal static unsafe void delete(void* A_0, void* A_1, d.__clr_placement_new_t A_2)
	{
	}

	/// <summary>
	/// The first four bytes of the native struct hold a GCHandle stored as an int. Converting that
	/// value back to a GCHandle and reading Target yields the managed object. A zero slot, as a
	/// Free helper leaves it, makes the conversion throw InvalidOperationException. A Target of
	/// another type makes the cast throw InvalidCastException, and a null Target comes back as
	/// null.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Telvotec.LDDLL.DeviceSettings GetDeviceSettings(bm* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (Telvotec.LDDLL.DeviceSettings)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe CoAPProperties GetCoapProperties(bw* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (CoAPProperties)gCHandle.Target;
	}

	/// <summary>
	/// Reads the slot exactly as GetCoapProperties does.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe CoAPProperties GetCoapPropertiesValue(bw* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (CoAPProperties)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the object that the existing handle refers to without allocating a handle. The slot
	/// must already hold one from AllocCoapPropertiesHandle, and the method returns e so calls can
	/// be chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe bw* SetCoapProperties(bw* e, CoAPProperties t)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Target = t;
		return e;
	}

	/// <summary>
	/// Frees the handle and then writes 0 into the slot, so the struct no longer carries the
	/// released value. A later Get or Set on it throws at the GCHandle conversion.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeCoapPropertiesHandle(bw* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	/// <summary>
	/// Allocates a normal, strong handle with a null target and stores it in the slot. The expected
	/// sequence is Alloc, then Set to give it an object, Get as often as needed, and finally Free.
	/// Until Free, the handle keeps its target from being collected.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bw* AllocCoapPropertiesHandle(bw* e)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc((object)null);
		*(int*)e = (int)intPtr;
		return e;
	}

	[SecuritySafeCritical]
	internal static unsafe Telvotec.LDDLL.LDData GetLdData(bx* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (Telvotec.LDDLL.LDData)gCHandle.Target;
	}

	/// <summary>
	/// Returns the StringBuilder itself, not a copy, so appends made through the result are seen by
	/// every holder of the handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe StringBuilder GetStringBuilder(bj* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (StringBuilder)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe LDVerify.Compile.GenerateCCode GetGenerateCCode(bk* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (LDVerify.Compile.GenerateCCode)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe LDObjFunctionNode GetFunctionNode(bl* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (LDObjFunctionNode)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig GetPlchipConfig(cc* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig)gCHandle.Target;
	}

	/// <summary>
	/// Member-wise copy from A_0 into e. The five 4-byte fields at offsets 0 through 16 are copied
	/// as raw ints, while the members at offsets 20 and 28 are passed to aod instead of being
	/// copied byte for byte. Returns e, as a C++ copy assignment does.
	/// </summary>
	internal static unsafe CModbusMasterData* CopyModbusMasterData(CModbusMasterData* e, CModbusMasterData* A_0)
	{
		*(int*)e = *(int*)A_0;
		*(int*)((nint)e + 4) = *(int*)((nint)A_0 + 4);
		*(int*)((nint)e + 8) = *(int*)((nint)A_0 + 8);
		*(int*)((nint)e + 12) = *(int*)((nint)A_0 + 12);
		*(int*)((nint)e + 16) = *(int*)((nint)A_0 + 16);
		aod((cf*)((nint)e + 20), (cf*)((nint)A_0 + 20));
		aod((cf*)((nint)e + 28), (cf*)((nint)A_0 + 28));
		return e;
	}

	internal static int GetDllType()
	{
		return 1;
	}

	/// <summary>
	/// Returns the number 5, not text.
	/// </summary>
	internal static int GetDllName()
	{
		return 5;
	}

	/// <summary>
	/// Passes the same function list to nineteen helpers in a fixed sequence. It returns 0 on every
	/// path, and nothing here checks what the helpers did.
	/// </summary>
	internal static unsafe int GetFunctionList(CFunctionList* pFuncList)
	{
		apk(pFuncList);
		awg(pFuncList);
		auq(pFuncList);
		avr(pFuncList);
		arg(pFuncList);
		apz(pFuncList);
		aqk(pFuncList);
		atp(pFuncList);
		avd(pFuncList);
		aru(pFuncList);
		alv(pFuncList);
		ayr(pFuncList);
		aoy(pFuncList);
		anv(pFuncList);
		ayc(pFuncList);
		aub(pFuncList);
		amx(pFuncList);
		aze(pFuncList);
		ass(pFuncList);
		return 0;
	}

	/// <summary>
	/// Tears down a list whose head node pointer sits at offset 0. aoi receives the head first, and
	/// only then is the head's 16-byte node released, so aoi never works from a freed head.
	/// </summary>
	internal static unsafe void DestroyRegisterList(cf* e)
	{
		aoi((ch*)e, *(ci**)e);
		FreeListNode((ch*)e, *(ci**)e);
	}

	/// <summary>
	/// J1939Properties uses the same Alloc, Set, Get and Free sequence on the first-field handle as
	/// the CoAP helpers.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe J1939Properties GetJ1939Properties(cg* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (J1939Properties)gCHandle.Target;
	}

	/// <summary>
	/// Creates an empty circular list: one 16-byte head node whose next link at offset 0 and
	/// previous link at offset 4 both point back at itself. EraseListRange and SpliceList rely on
	/// this layout, so a list is empty exactly when head.next equals head.
	/// </summary>
	internal static unsafe void CreateListHead(cf* e)
	{
		ci* ptr = (ci*)@new(16u);
		*(ci**)ptr = ptr;
		*(ci**)((nint)ptr + 4) = ptr;
		*(ci**)e = ptr;
	}

	internal static unsafe void FreeListNode(ch* _Al, ci* _Ptr)
	{
		delete(_Ptr, 16u);
	}

	/// <summary>
	/// The iterator is just the node pointer stored at its offset 0.
	/// </summary>
	internal static unsafe ce* InitListIterator(ce* e, ci* _Pnode, cj* _Plist)
	{
		*(ci**)e = _Pnode;
		return e;
	}

	/// <summary>
	/// Removes the half-open range [_First, _Last) and returns _Last. Example: with head H and
	/// nodes A, B, C, erasing (A, C) links H.next to C and C.prev to H, frees A and B, and lowers
	/// the count at offset 4 by 2. _Last must be reachable from _First through next links, or the
	/// loop runs past the list.
	/// </summary>
	internal static unsafe ci* EraseListRange(cf* e, ci* _First, ci* _Last)
	{
		if (_First == _Last)
		{
			return _Last;
		}
		// The range is unlinked first. The removed nodes keep their own next links, which the loop
		// below still follows.
		ci* ptr3 = *(ci**)((nint)_First + 4);
		*(ci**)ptr3 = _Last;
		*(ci**)((nint)_Last + 4) = ptr3;
		// Removed nodes are counted so the list size is adjusted once, after the loop.
		uint num = 0u;
		ci* result;
		do
		{
			result = *(ci**)_First;
			// Each node's payload starts at offset 8. Its string is destroyed before the node
			// memory is freed, since the string cannot be reached afterwards.
			CModbusMasterDataRegister* ptr = (CModbusMasterDataRegister*)((nint)_First + 8);
			DestroyString((u*)ptr);
			FreeListNode((ch*)e, _First);
			_First = result;
			num++;
		}
		while (result != _Last);
		*(int*)((nint)e + 4) = *(int*)((nint)e + 4) - (int)num;
		return _Last;
	}

	/// <summary>
	/// Moves every node held by e into the target list just before _Insert_before and returns the
	/// first moved node. The chain's first node comes from offset 12 and its last from offset 8.
	/// Example: splicing X..Y before N, whose previous node is P, sets P.next = X, X.prev = P,
	/// Y.next = N and N.prev = Y. The target count grows by e's count, and e's count drops to 0 so
	/// the nodes are not counted twice.
	/// </summary>
	internal static unsafe ci* SpliceList(ck* e, cj* _List_data, ci* _Insert_before)
	{
		uint num = (uint)(*(int*)((nint)e + 4));
		// With nothing to move, the insertion point is returned unchanged.
		if (num == 0)
		{
			return _Insert_before;
		}
		ci* ptr = *(ci**)((nint)e + 12);
		ci* ptr2 = *(ci**)((nint)e + 8);
		ci* ptr3 = *(ci**)((nint)_Insert_before + 4);
		*(ci**)((nint)ptr + 4) = ptr3;
		*(ci**)ptr3 = ptr;
		*(ci**)ptr2 = _Insert_before;
		*(ci**)((nint)_Insert_before + 4) = ptr2;
		*(int*)((nint)_List_data + 4) = *(int*)((nint)_List_data + 4) + (int)num;
		*(int*)((nint)e + 4) = 0;
		return ptr;
	}

	/// <summary>
	/// Frees the 16-byte node held at offset 4 and skips a null pointer.
	/// </summary>
	internal static unsafe void FreeOwnedNode(cl* e)
	{
		if (*(void**)((nint)e + 4) != null)
		{
			delete(*(void**)((nint)e + 4), 16u);
		}
	}

	internal static unsafe void AllocOwnedNode(cl* e)
	{
		*(int*)((nint)e + 4) = 0;
		*(void**)((nint)e + 4) = @new(16u);
	}

	/// <summary>
	/// The register's string sits at offset 0.
	/// </summary>
	internal static unsafe void DestroyMasterDataRegister(CModbusMasterDataRegister* e)
	{
		DestroyString((u*)e);
	}

	internal static unsafe void delete(void* A_0, void* A_1, c.__clr_placement_new_t A_2)
	{
	}

	/// <summary>
	/// Serializes the base object first, so the base data comes before the three timer fields in
	/// the stream. Bit 0 of the archive flags at offset 24 sets the direction. When the bit is
	/// clear, the values at offsets 108, 112 and 116 are written through aps. When it is set, the
	/// same three are read back through apr in the same order. Both branches must keep that order,
	/// or a stored file loads into the wrong fields.
	/// </summary>
	internal static unsafe void SerializeHwrCntrTimer(CHwrCntrTimer* e, CArchive* ar, CVarDefList* pVarDefList, uint dwFileVersion)
	{
		SerializeLdObj((CLDObj*)e, ar, pVarDefList, dwFileVersion);
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			aps(aps(aps(ar, *(int*)((nint)e + 108)), *(int*)((nint)e + 112)), *(int*)((nint)e + 116));
		}
		else
		{
			apr(apr(apr(ar, (int*)((nint)e + 108)), (int*)((nint)e + 112)), (int*)((nint)e + 116));
		}
	}

	/// <summary>
	/// Only the string at offset 12 is torn down here.
	/// </summary>
	internal static unsafe void DestroyFunctionBlockItem(sFunctionBlockItem* e)
	{
		DestroyString((u*)((nint)e + 12));
	}

	[SecuritySafeCritical]
	internal static unsafe J1939Properties GetJ1939PropertiesValue(cg* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (J1939Properties)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe cg* SetJ1939Properties(cg* e, J1939Properties t)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Target = t;
		return e;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeJ1939PropertiesHandle(cg* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe cg* AllocJ1939PropertiesHandle(cg* e)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc((object)null);
		*(int*)e = (int)intPtr;
		return e;
	}

	/// <summary>
	/// Reads the slot exactly as GetDeviceSettings does.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Telvotec.LDDLL.DeviceSettings GetDeviceSettingsValue(bm* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (Telvotec.LDDLL.DeviceSettings)gCHandle.Target;
	}

	internal static unsafe int ShowKeypadProperties(CKeypadObj* e, CLDData* pLdData, uint dwSupVarTypes, int bSelect)
	{
		return 1;
	}

	[SecuritySafeCritical]
	internal static unsafe VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig GetPlchipConfigValue(cc* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig)gCHandle.Target;
	}

	/// <summary>
	/// Returns true only when the base check and both list checks pass. The base object is checked
	/// first, then the list at offset 144, then the one at 136. Because &amp;&amp; short-circuits,
	/// each later check is skipped once an earlier one fails.
	/// </summary>
	[return: MarshalAs(U1)]
	internal static unsafe bool CheckModbusVarList(CModbusLdObj* e, enumCheckVarDefOp operation, void* pOldVarDef, void* pNewVarDef)
	{
		if (CheckLdObjVarList((CLDObj*)e, operation, pOldVarDef, pNewVarDef))
		{
			if (asb(e, (cf*)((nint)e + 144), operation, pOldVarDef, pNewVarDef) && asb(e, (cf*)((nint)e + 136), operation, pOldVarDef, pNewVarDef))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	internal static unsafe void CheckObject(CObject* e)
	{
	}

	/// <summary>
	/// MQTT counterpart of the CoAP handle helpers, using the same first-field slot and the same
	/// Alloc, Set, Get and Free sequence.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe MqttProperties GetMqttProperties(dn* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (MqttProperties)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe MqttProperties GetMqttPropertiesValue(dn* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (MqttProperties)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe dn* SetMqttProperties(dn* e, MqttProperties t)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Target = t;
		return e;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMqttPropertiesHandle(dn* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe dn* AllocMqttPropertiesHandle(dn* e)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc((object)null);
		*(int*)e = (int)intPtr;
		return e;
	}

	/// <summary>
	/// Zeroing the slot after Free means a later GetDeviceSettings on the same struct throws
	/// instead of reading a released handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDeviceSettingsHandle(bm* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe LDVerify.Compile.GenerateCCode GetGenerateCCodeValue(bk* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (LDVerify.Compile.GenerateCCode)gCHandle.Target;
	}

	/// <summary>
	/// This handle holds the LanguageSupport message. SetText stores each stage's text, and
	/// GetTextValue reads it when the load exception is built.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetText(dt* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (string)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe string GetTextValue(dt* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe dt* SetText(dt* e, string t)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Target = t;
		return e;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTextHandle(dt* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe dt* AllocTextHandle(dt* e)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc((object)null);
		*(int*)e = (int)intPtr;
		return e;
	}

	/// <summary>
	/// The base object goes first, in the same order SerializeHwrCntrTimer uses, so stored and
	/// loaded streams line up.
	/// </summary>
	internal static unsafe void SerializePwm(CPWM* e, CArchive* ar, CVarDefList* pVarDefList, uint dwFileVersion)
	{
		SerializeLdObj((CLDObj*)e, ar, pVarDefList, dwFileVersion);
		// After the base object, a zero is written when storing and the matching value is read
		// back and discarded when loading.
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			aps(ar, 0u);
		}
		else
		{
			int unused = 0;
			apr(ar, &unused);
		}
	}

	internal static unsafe int ShowQuadCounterProperties(CQuadCntrLS7366R* e, CLDData* pLdData, uint dwSupVarTypes, int bSelect)
	{
		// Same modal pattern as ShowBinGcEncoderProperties: 1 for OK, 0 otherwise.
		return new GalmeFen.QuadCntrLS7366RPropertiesForm(pLdData, e).ShowDialog() == System.Windows.Forms.DialogResult.OK ? 1 : 0;
	}

	[return: MarshalAs(U1)]
	internal static unsafe bool GenerateQuadCounterCode(CQuadCntrLS7366R* e, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateCCode* pGenerateCCode)
	{
		return true;
	}

	[return: MarshalAs(U1)]
	internal static unsafe bool GenerateSerialPrintCode(CSerialPrint* e, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateAsmObjCode* pGenerateAsmObjCode)
	{
		return true;
	}

	[return: MarshalAs(U1)]
	internal static unsafe bool GenerateSerialPrintCode(CSerialPrint* e, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateCCode* pGenerateCCode)
	{
		return true;
	}

	[return: MarshalAs(U1)]
	internal static unsafe bool GenerateSerialPrintItem(CSerialPrint* e, sFunctionBlockItem* pFunctionBlockItem, CGenerateCCode* pGenerateCCode)
	{
		return true;
	}

	internal static unsafe int ShowSsiProperties(CSSI* e, CLDData* pLdData, uint dwSupVarTypes, int bSelect)
	{
		// Same modal pattern: 1 for OK, 0 for any other dialog result.
		return new GalmeFen.GrayCodeSSIPropertiesForm(pLdData, e).ShowDialog() == System.Windows.Forms.DialogResult.OK ? 1 : 0;
	}

	/// <summary>
	/// Takes a heap block for a text buffer too large for the inline area. A null from malloc
	/// becomes an out-of-memory exception through ThrowHResult, so the pointer at offset 0 is
	/// written only on success.
	/// </summary>
	internal static unsafe void AllocateCharBuffer(ec* e, uint nBytes)
	{
		void* ptr = malloc(nBytes);
		if (ptr == null)
		{
			ThrowHResult(-2147024882);
		}
		*(void**)e = ptr;
	}

	/// <summary>
	/// Returns storage for nElements bytes. Up to 128 bytes use the inline area that begins at
	/// offset 4 of e, and anything larger comes from malloc. Example: 100 gives the inline area and
	/// 200 gives malloc(200). The pointer is kept at offset 0, which is how ReleaseCharBuffer tells
	/// the two cases apart.
	/// </summary>
	internal static unsafe sbyte* AllocateChars(ec* e, uint nElements)
	{
		int num;
		uint uNewLen = 0u;
		ulong num2 = nElements;
		// The size is checked in 64 bits. A size beyond uint.MaxValue sets a failure code, which
		// ThrowHResult then raises.
		if (num2 > uint.MaxValue)
		{
			num = -2147024362;
		}
		else
		{
			uNewLen = (uint)num2;
			num = 0;
		}
		if (num < 0)
		{
			ThrowHResult(num);
		}
		if (uNewLen > 128)
		{
			AllocateCharBuffer(e, uNewLen);
		}
		else
		{
			*(sbyte**)e = (sbyte*)((nint)e + 4);
		}
		return *(sbyte**)e;
	}

	internal static unsafe void AllocateWideBuffer(eb* e, uint nBytes)
	{
		void* ptr = malloc(nBytes);
		if (ptr == null)
		{
			ThrowHResult(-2147024882);
		}
		*(void**)e = ptr;
	}

	/// <summary>
	/// Wide version of AllocateChars, where the byte size is nElements * 2 computed in 64 bits so
	/// the product cannot wrap. Example: 64 characters need 128 bytes and fit the inline area,
	/// while 65 need 130 and go to malloc. A product above uint.MaxValue raises the failure code
	/// through ThrowHResult.
	/// </summary>
	internal static unsafe char* AllocateWideChars(eb* e, uint nElements)
	{
		int num;
		uint uNewLen = 0u;
		ulong num2 = (ulong)nElements * 2uL;
		if (num2 > uint.MaxValue)
		{
			num = -2147024362;
		}
		else
		{
			uNewLen = (uint)num2;
			num = 0;
		}
		if (num < 0)
		{
			ThrowHResult(num);
		}
		if (uNewLen > 128)
		{
			AllocateWideBuffer(e, uNewLen);
		}
		else
		{
			*(char**)e = (char*)((nint)e + 4);
		}
		return *(char**)e;
	}

	internal static unsafe void FreeWideBuffer(eb* e)
	{
		free(*(void**)e);
	}

	/// <summary>
	/// Frees only a heap buffer. If the stored pointer equals the inline area at offset 4, nothing
	/// was allocated, and passing that address to free would hand it a non-heap pointer.
	/// </summary>
	internal static unsafe void ReleaseWideBuffer(eb* e)
	{
		if (*(void**)e != (void*)((nint)e + 4))
		{
			FreeWideBuffer(e);
		}
	}

	internal static unsafe void FreeCharBuffer(ec* e)
	{
		free(*(void**)e);
	}

	/// <summary>
	/// Same inline-versus-heap test as ReleaseWideBuffer, applied to the narrow buffer.
	/// </summary>
	internal static unsafe void ReleaseCharBuffer(ec* e)
	{
		if (*(void**)e != (void*)((nint)e + 4))
		{
			FreeCharBuffer(e);
		}
	}

	/// <summary>
	/// Turns an HRESULT into a native exception. The out-of-memory code used by the allocators goes
	/// to AfxThrowMemoryException and any other code goes to AfxThrowOleException. Both throw, so
	/// no caller continues after this call.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Hands awz to _atexit_m so it is stored in the same exit table as the other registered
	/// functions.
	/// </summary>
	internal static unsafe void RegisterExitHandler()
	{
		_atexit_m(&awz);
	}

	internal static unsafe void ReleaseCommand(CCommand* e)
	{
	}

	/// <summary>
	/// Writes or reads the element count according to bit 0 of the archive flags, then transfers
	/// the element array. When loading, the count read from the archive goes to axr first. The
	/// array pointer at offset 4 and the count at offset 8 are read only afterwards, so the
	/// transfer uses whatever axr left in those fields.
	/// </summary>
	internal static unsafe void SerializeElements(ed* e, CArchive* A_0)
	{
		if ((*(int*)((nint)A_0 + 24) & 1) == 0)
		{
			WriteArchiveCount(A_0, (uint)(*(int*)((nint)e + 8)));
		}
		else
		{
			uint num = ReadArchiveCount(A_0);
			axr(e, (int)num, -1);
		}
		SerializeElemPositions(A_0, *(CMarkup.ElemPos**)((nint)e + 4), *(int*)((nint)e + 8));
	}

	/// <summary>
	/// Moves nCount ElemPos records of 32 bytes each as raw bytes. A nonzero count with a null
	/// array is rejected first, and a zero count returns without touching the archive.
	/// </summary>
	internal static unsafe void SerializeElemPositions(CArchive* ar, CMarkup.ElemPos* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint num3;
		uint num;
		CMarkup.ElemPos* ptr;
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			uint num2 = (uint)nCount;
			uint num4 = 0u;
			CMarkup.ElemPos* ptr2 = pElements;
			if ((uint)nCount == 0)
			{
				return;
			}
			do
			{
				// Each call moves at most 67108863 elements, so the byte count, 67108863 * 32 =
				// 2147483616, stays below int.MaxValue. Example: 3 elements go out in a single
				// 96-byte write.
				num4 = ((num2 >= 67108863) ? 67108863u : num2);
				WriteArchive(ar, (void*)ptr2, num4 * 32);
				num2 -= num4;
				ptr2 = (CMarkup.ElemPos*)((int)(num4 * 32) + (nint)ptr2);
			}
			while (num2 > 0);
			return;
		}
		num3 = (uint)nCount;
		ptr = pElements;
		if ((uint)nCount == 0)
		{
			return;
		}
		do
		{
			num = ((num3 >= 67108863) ? 67108863u : num3);
			uint num5 = num * 32;
			// A short read means the archive held fewer bytes than the count promised. It raises
			// an archive exception rather than leaving the rest of the array unfilled.
			if (ReadArchive(ar, (void*)ptr, num5) != num5)
			{
				AfxThrowArchiveException(3, null);
				break;
			}
			num3 -= num;
			ptr = (CMarkup.ElemPos*)((int)(num * 32) + (nint)ptr);
		}
		while (num3 > 0);
	}

	/// <summary>
	/// Prefers the pointer at offset 112 and falls back to offset 88 when that one is null.
	/// SetObjectInfo writes only offset 88, so a non-null value at 112 takes precedence over
	/// whatever it sets.
	/// </summary>
	internal static unsafe stObjectInfo* GetObjectInfo(STLdObj* e)
	{
		stObjectInfo* result;
		if (*(stObjectInfo**)((nint)e + 112) != null)
		{
			result = *(stObjectInfo**)((nint)e + 112);
		}
		else
		{
			result = *(stObjectInfo**)((nint)e + 88);
		}
		return result;
	}

	internal static unsafe void SetObjectInfo(STLdObj* e, stObjectInfo* pInfo)
	{
		*(stObjectInfo**)((nint)e + 88) = pInfo;
	}

	[return: MarshalAs(U1)]
	internal static unsafe bool GenerateStCode(STLdObj* e, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateCCode* pGenerateCCode)
	{
		return true;
	}

	/// <summary>
	/// Same handle read as the other Get helpers, returning the STRoot held in the first-field
	/// slot.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe STRoot GetStRoot(en* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (STRoot)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe STRoot GetStRootValue(en* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (STRoot)gCHandle.Target;
	}

	/// <summary>
	/// Webserver counterpart of the CoAP handle helpers, with the same slot layout and call order.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe WebserverProperties GetWebserverProperties(es* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (WebserverProperties)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe WebserverProperties GetWebserverPropertiesValue(es* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		return (WebserverProperties)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe es* SetWebserverProperties(es* e, WebserverProperties t)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Target = t;
		return e;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeWebserverPropertiesHandle(es* e)
	{
		IntPtr obj = (nint)(*(int*)e);
		GCHandle gCHandle = (GCHandle)obj;
		gCHandle.Free();
		*(int*)e = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe es* AllocWebserverPropertiesHandle(es* e)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc((object)null);
		*(int*)e = (int)intPtr;
		return e;
	}

	/// <summary>
	/// Records at offset 0 whether the module is a DLL and at offset 4 its instance handle, then,
	/// for a DLL, runs InternalDllMain with reason 1. DestructPostDllMain uses the saved flag and
	/// handle for the matching reason 0 call, so the pair must act on the same object.
	/// </summary>
	internal static unsafe PostDllMain* ConstructPostDllMain(PostDllMain* e)
	{
		*(int*)e = 0;
		*(int*)e = AfxIsModuleDll();
		HINSTANCE__* ptr = AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((nint)e + 4) = ptr;
		if (*(int*)e != 0)
		{
			InternalDllMain(ptr, 1u, null);
		}
		return e;
	}

	internal static unsafe void DestructPostDllMain(PostDllMain* e)
	{
		if (*(int*)e != 0)
		{
			InternalDllMain(*(HINSTANCE__**)((nint)e + 4), 0u, null);
		}
	}

	/// <summary>
	/// Sends the reason 1 call with a null instance and returns e unchanged.
	/// </summary>
	internal static unsafe PostRawDllMain* ConstructPostRawDllMain(PostRawDllMain* e)
	{
		RawDllMain(null, 1u, null);
		return e;
	}

	/// <summary>
	/// Makes the same attach call as ConstructPostRawDllMain, then registers DetachRawDllMain with
	/// _atexit_m so the reason 0 call happens at exit.
	/// </summary>
	internal static unsafe void AttachRawDllMain()
	{
		RawDllMain(null, 1u, null);
		_atexit_m(&DetachRawDllMain);
	}

	internal static unsafe void DetachRawDllMain()
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Exception filter that reads the exception record from the first field of the pointers. It
	/// returns 0 for any record whose code is not the one it checks for, which lets the search go
	/// on to outer handlers. For a matching record, it publishes the record and the context from
	/// the second field as the current exception, then calls terminate.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal static unsafe int TerminateFilter(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* ptr = *(EHExceptionRecord**)pExPtrs;
		if (*(int*)ptr != -529697949)
		{
			return 0;
		}
		*__current_exception() = ptr;
		void* num = *(void**)((nint)pExPtrs + 4);
		*__current_exception_context() = num;
		terminate();
		return 0;
	}

	/// <summary>
	/// Reports a failure during cleanup after a failed load, carrying both the first exception and
	/// the later one.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleSupport.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleSupport.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleSupport.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to ModuleUninitializer. InitializeUnloadEvents uses it to hook
	/// OnDomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Rebuilds a Guid from the native 16-byte layout: a 4-byte field at 0, 2-byte fields at 4 and
	/// 6, and single bytes at 8 through 15. Each field is read in the machine's byte order.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid ToGuid(_GUID* guid)
	{
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
		return result;
	}

	[return: MarshalAs(U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// Managed code counts as safe except while the native entry point runs for reason 0 or 1,
		// the same detach and attach values InternalDllMain receives above.
		switch (__scrt_native_dllmain_reason)
		{
		default:
			return true;
		case 0u:
		case 1u:
			return false;
		}
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Returns true in two cases: bah() holds and akq is clear, or bai() holds, akx is clear and
	/// the native startup state is still at its default. NativeExitCallback clears akq and akx, and
	/// it also resets that state when aku was set.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(U1)]
	internal static bool ShouldInitializeNative()
	{
		byte b = 0;
		if (bah() && !akq)
		{
			b = 1;
		}
		else if (bai() && !akx && __scrt_current_native_startup_state == default(__scrt_native_startup_state))
		{
			b = 1;
		}
		return b != 0;
	}

	[return: MarshalAs(U1)]
	internal static bool GetProcessFlag()
	{
		return ako;
	}

	/// <summary>
	/// Each Reset method returns one fixed-address field to 0, false or its default, without taking
	/// any lock.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetUnloadStarted()
	{
		unloadStarted = 0;
	}

	internal static void ResetInitializedFlag()
	{
		initializedFlag = false;
	}

	internal static void ResetProgressD()
	{
		progressD = default(b.Progress);
	}

	internal static void ResetProgressC()
	{
		progressC = default(b.Progress);
	}

	internal static void ResetProgressA()
	{
		progressA = default(b.Progress);
	}

	internal static void ResetProgressB()
	{
		progressB = default(b.Progress);
	}

	/// <summary>
	/// Sets the text a failed load will report before calling bal. If bal throws, the text later
	/// read through GetTextValue names this stage.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* e)
	{
		SetText((dt*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		bal();
	}

	/// <summary>
	/// Same pattern as InitializeDefaultAppDomain: the failure text is set first, then
	/// OnDomainUnload is registered.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void InitializeUnloadEvents(b.LanguageSupport* e)
	{
		SetText((dt*)e, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnDomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback, then undoes the native startup flags. akq and akx are cleared, and
	/// when aku is set, _cexit runs, the startup state returns to its default and aku is cleared.
	/// Returns 0 in every case.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int NativeExitCallback(void* cookie)
	{
		_exit_callback();
		akq = false;
		if (aku)
		{
			_cexit();
			__scrt_current_native_startup_state = default(__scrt_native_startup_state);
			aku = false;
		}
		akx = false;
		return 0;
	}

	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object A_0, EventArgs A_1)
	{
		// Runs once, and only after domainInitialized is set. Interlocked.Exchange returns the
		// previous value, so the first caller sees 0 and later callers see 1. akr is decremented
		// before the exit callback runs, and only the caller that brings it to 0 goes on to bbc.
		if (domainInitialized != 0 && Interlocked.Exchange(ref unloadStarted, 1) == 0)
		{
			bool num = Interlocked.Decrement(ref akr) == 0;
			RunAppExitCallback();
			if (num)
			{
				bbc();
			}
		}
	}

	/// <summary>
	/// Undoes the akr increment of a failed InitializeLanguageSupport, in the same order as
	/// OnDomainUnload. An exception thrown while doing so is wrapped together with the original
	/// failure in a nested module-load exception. The bare catch covers anything not caught as
	/// Exception, with no nested exception attached.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void CleanupAfterFailure(b.LanguageSupport* e, Exception innerException)
	{
		try
		{
			bool last = Interlocked.Decrement(ref akr) == 0;
			RunAppExitCallback();
			if (last)
			{
				bbc();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// LanguageSupport keeps its message handle at offset 0. Construction allocates it with a null
	/// target and destruction frees it, so every SetText on the struct must fall between the two.
	/// </summary>
	[SecurityCritical]
	internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* e)
	{
		AllocTextHandle((dt*)e);
		return e;
	}

	[SecurityCritical]
	internal static unsafe void DestructLanguageSupport(b.LanguageSupport* e)
	{
		FreeTextHandle((dt*)e);
	}

	/// <summary>
	/// Runs the load under a generic failure message, then hands the work to baz. The akr increment
	/// sits in a finally block inside a constrained region, so the count and isHelperException
	/// change together and a thread abort cannot split them. On failure, the counter is undone only
	/// if that increment happened. The module-load exception carries whatever message text is
	/// current, which a later stage may have replaced.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void InitializeLanguageSupport(b.LanguageSupport* e)
	{
		bool isHelperException = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetText((dt*)e, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The try is empty on purpose: only its finally block does work.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref akr);
				isHelperException = true;
			}
			baz(e);
		}
		catch (Exception innerException)
		{
			if (isHelperException)
			{
				CleanupAfterFailure(e, innerException);
			}
			ThrowModuleLoadException(GetTextValue((dt*)e), innerException);
		}
		catch
		{
			if (isHelperException)
			{
				CleanupAfterFailure(e, null);
			}
			ThrowModuleLoadException(GetTextValue((dt*)e), null);
		}
	}

	/// <summary>
	/// Returns the stored lock handle as a boxed GCHandle, or null when no handle value is stored.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr intPtr = (nint)lockHandle;
			return (ValueType)GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Clears the stored handle value before passing the new object to bbk.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetLockObject(object value)
	{
		lockHandle = null;
		bbk(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(U1)]
	internal static bool HasLock()
	{
		byte b = (byte)((bbl() == null) ? 0u : 1u);
		return b != 0;
	}

	/// <summary>
	/// The first reference creates a fresh lock object and restarts the count at 0, so the
	/// increment below leaves it at 1. Each later call only adds one.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!HasLock())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount = lockRefCount + 1;
	}

	/// <summary>
	/// Drops one reference, and the call that brings the count to 0 hands over to bbm. Each call
	/// should match an earlier AddLockRef.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockRef()
	{
		lockRefCount = lockRefCount - 1;
		if (lockRefCount == 0)
		{
			bbm();
		}
	}

	/// <summary>
	/// Enters the monitor of the object bbl returns. As Monitor requires, every EnterLock needs a
	/// matching ExitLock on the same thread.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(bbl());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(bbl());
	}

	/// <summary>
	/// Enters the lock only when a lock object exists, and reports whether it did, so callers can
	/// skip their work when no lock has been set up.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(U1)]
	internal static bool TryEnterLock()
	{
		bool flag = false;
		if (HasLock())
		{
			EnterLock();
			flag = true;
		}
		return flag;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(U1)]
	internal static bool TryExitLock()
	{
		bool flag = false;
		if (HasLock())
		{
			ExitLock();
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Adds a reference, creating the lock on first use, and reports whether a lock object now
	/// exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return HasLock();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void UninitializeLock()
	{
		ReleaseLockRef();
	}

	/// <summary>
	/// Appends func to an exit table described by a capacity in entries and encoded begin and end
	/// pointers, growing the table when it is full. Returns 0 when func was stored. Returns -1 when
	/// func is null, when no lock exists, or when even the fallback growth runs out of memory.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock())
		{
			try
			{
				try
				{
					// The stored pointers are encoded, so both are decoded before any arithmetic.
					// used is the byte distance between them.
					delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					int used = (int)((nint)end - (nint)begin);
					// Grows once the table already holds as many entries as its capacity, with
					// used >> 2 giving the entry count for 4-byte slots. Example: capacity 32 with
					// 128 bytes used gives 31 < 32, so the table grows.
					if (*__pexit_list_size - 1 < (uint)used >> 2)
					{
						try
						{
							// Grows by the current byte size, capped at 2048 bytes, and raises the
							// capacity by the same number of entries, capped at 512. Example:
							// capacity 32 is 128 bytes, so the block becomes 256 bytes and the
							// capacity 64. At capacity 1024, the block goes from 4096 to 6144
							// bytes and the capacity to 1536.
							uint bytes = *__pexit_list_size * 4;
							uint growth = (bytes >= 2048u) ? 2048u : bytes;
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(bytes + growth)));
							end = (delegate*<void>*)((nint)block.ToPointer() + used);
							begin = (delegate*<void>*)block.ToPointer();
							uint size = *__pexit_list_size;
							*__pexit_list_size = size + ((512u >= size) ? size : 512u);
						}
						catch (OutOfMemoryException)
						{
							// If the larger growth fails, this retries with room for just four
							// more entries. end keeps the same offset from the start of the moved
							// block.
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)((*__pexit_list_size + 4) * 4)));
							end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
							begin = (delegate*<void>*)block.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4;
						}
					}
					*end = func;
					end++;
					// Marks success for the return below. The new begin and end are then encoded
					// and written back, since ReAllocHGlobal may have moved the block.
					registered = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(end);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				// The lock is released on every path. That includes an OutOfMemoryException
				// swallowed above, which leaves registered null and makes the result -1.
				TryExitLock();
			}
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		// Sets up the table used by _atexit_m: a 128-byte block holds 32 four-byte entries. Begin
		// and end both start at its encoded address to mark it empty, and alk records the
		// capacity. Returns 1 only when the lock could be set up; otherwise nothing is allocated
		// and it returns 0.
		bool result = true;
		int result2 = 0;
		if (InitializeLock() == result)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			alh = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			all = alh;
			alk = 32u;
			result2 = 1;
		}
		return result2;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		// Same setup for the app-domain exit table, except that it returns 1 even when the lock
		// could not be set up and the table stays unallocated.
		bool condition = true;
		if (InitializeLock() == condition)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// The module that declares b.ThisModule. ResolveMethodPointer resolves tokens against this
		// module.
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// Treats the incoming pointer value as a method metadata token in this module, resolves it
		// to a method handle and returns that method's native entry pointer. The value is cast to
		// int, as tokens are 32-bit.
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}

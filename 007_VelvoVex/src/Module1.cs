/*
 * Gathers static state and native entry points for a module that mixes managed and native code.
 * The static fields carry FixedAddressValueType, so native code can keep pointers to them for as
 * long as they exist. The extern methods reach C++ runtime exception helpers, MFC and ATL classes,
 * Win32, the C runtime, and application-native objects for code generation, serial ports, markup,
 * archives, checksums and encryption. Imports declared with thiscall take the native object as
 * their first argument. A caller therefore constructs that object in its own storage, calls
 * members on it, then runs the matching destruct import before releasing the storage.
 */
using ModuleSupport;
using ATL;
using std;
using System;
using System.Resources;
using System.Security;
using LdHelper;
using LDVerify;
using Telvotec;
using System.Data.OleDb;
using System.Windows.Forms;
using LDDLL;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using Telvotec.Communications;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for the field's lifetime. Native code
    /// that is handed its address can then read and write it without the garbage collector moving
    /// it. The same attribute serves the same purpose on every field below.
    /// </summary>
    [FixedAddressValueType]
    internal static int StepCount;

    /// <summary>
    /// Stored by value and pinned, so it can be passed by address into native code. It is the first
    /// of four slots of this type; FirstState, SecondState, ThirdState and FourthState each get
    /// their own stable address.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State FirstState;

    /// <summary>
    /// As a field, a C# bool is one byte wide. Native code that reads it through a pointer must
    /// treat it as a one-byte value, not as a four-byte Win32 BOOL.
    /// </summary>
    [FixedAddressValueType]
    internal static bool IsActive;

    [FixedAddressValueType]
    internal static b.Progress.State SecondState;

    /// <summary>
    /// Declared separately from StepCount. Nothing in this class keeps one within range of the
    /// other, so code that writes both must keep whatever relation it relies on.
    /// </summary>
    [FixedAddressValueType]
    internal static int StepTotal;

    [FixedAddressValueType]
    internal static b.Progress.State ThirdState;

    [FixedAddressValueType]
    internal static b.Progress.State FourthState;

    /// <summary>
    /// Unsigned 32-bit count placed beside the two function-pointer fields below. It cannot go
    /// negative. In unchecked arithmetic, adding 1 to 4,294,967,295 wraps it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Pointer to a slot that holds an unmanaged function pointer taking no arguments and returning
    /// nothing. Together with the end pointer below it can bound a run of such slots. The slot
    /// count is end minus begin: with 4-byte pointers, an end 12 bytes past begin gives 3.
    /// </summary>
    [FixedAddressValueType]
    unsafe internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Pairs with the begin pointer above. Pointer arithmetic between the two counts whole slots,
    /// not bytes, so subtracting them gives a slot count directly.
    /// </summary>
    [FixedAddressValueType]
    unsafe internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Untyped native pointer that carries no size or element type. Code that reads through it must
    /// cast it back to the type it was stored as.
    /// </summary>
    [FixedAddressValueType]
    unsafe internal static void* NativeData;

    /// <summary>
    /// Plain int pinned like the rest, so managed and native code can test and set it at one shared
    /// address. Reads and writes from several threads need their own synchronization around it.
    /// </summary>
    [FixedAddressValueType]
    internal static int InitFlag;

    /// <summary>
    /// char in C# is a 16-bit UTF-16 unit, so this overload passes wide text, unlike the sbyte
    /// overloads that pass 8-bit text. ThisCall makes self the object being worked on; on 32-bit
    /// x86 it travels in ECX rather than on the stack. Returning the same pointer type as self lets
    /// assignments chain.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAssign(ATL.bv *self, char *text);

    /// <summary>
    /// In the C runtime this reports a bad argument through the invalid-parameter handler, whose
    /// default action ends the process. Code placed after a call should not be relied on to run.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Builds an object in caller-supplied storage at self from a null-terminated 8-bit message.
    /// self must point at enough writable memory for the type. The object needs one
    /// StdErrorDestruct call before that memory is reused.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern std.fl *StdErrorConstruct(std.fl *self, sbyte *message);

    /// <summary>
    /// Default form of the three ExceptionConstruct overloads. Like the others, it takes raw
    /// storage at self and returns a typed pointer to the object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern std.exception *ExceptionConstruct(std.exception *self);

    /// <summary>
    /// Takes the address of a pointer to 8-bit text, one level of indirection deeper than the
    /// sbyte* overload of StdErrorConstruct. A caller passes &amp;message, not message.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern std.exception *ExceptionConstruct(std.exception *self, sbyte **message);

    /// <summary>
    /// Copy form: other must already be a constructed object. The copy in self has its own lifetime
    /// and needs its own ExceptionDestruct.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern std.exception *ExceptionConstruct(std.exception *self, std.exception *other);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as a method name. size is a 32-bit uint, so a
    /// request above 4,294,967,295 bytes cannot be expressed. By C++ rules, a block from scalar new
    /// goes back through delete, not DeleteArray or free.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *@new(uint size);

    /// <summary>
    /// Copy overload of StdErrorConstruct. Both the source and the new object need their own
    /// StdErrorDestruct when finished.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern std.fl *StdErrorConstruct(std.fl *self, std.fl *other);

    /// <summary>
    /// An explicit destructor call in C++ ends the object's lifetime but leaves the storage with
    /// its owner. Running it twice on the same object is undefined.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ExceptionDestruct(std.exception *self);

    /// <summary>
    /// Counterpart to both StdErrorConstruct overloads; run it once for each successful construct
    /// on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StdErrorDestruct(std.fl *self);

    /// <summary>
    /// Returns a raw 8-bit text pointer, not a managed string. The C++ standard ties such a pointer
    /// to the object's lifetime, so copy the text, for example with Marshal.PtrToStringAnsi, before
    /// StdErrorDestruct runs.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte *StdErrorWhat(std.fl *self);

    /// <summary>
    /// StdCall, unlike the neighbouring Cdecl helpers. It raises a native C++ exception described
    /// by the throw-info table and does not return to its caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void _CxxThrowException(void *exceptionObject, _s__ThrowInfo *throwInfo);

    /// <summary>
    /// Closes the handling of one exception that was registered with __CxxRegisterExceptionObject.
    /// Each register needs exactly one matching unregister on the same storage. rethrow is passed
    /// as an int, with zero and nonzero as its only distinction.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void __CxxUnregisterExceptionObject(void *exceptionObject, int rethrow);

    /// <summary>
    /// Gives the number of bytes a caller must reserve for the storage argument of
    /// __CxxRegisterExceptionObject. Allocate at least that many bytes before registering.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// Takes the exception pointers seen by a filter and returns an int. In the C++ runtime, a
    /// nonzero result marks a rethrow of an exception already in flight.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int __CxxDetectRethrow(void *exceptionPointers);

    /// <summary>
    /// The storage must be sized by __CxxQueryExceptionSize and must stay alive until
    /// __CxxUnregisterExceptionObject has been called with it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int __CxxRegisterExceptionObject(void *exceptionPointers, void *storage);

    /// <summary>
    /// Filter helper: its int result is the disposition a structured exception filter returns.
    /// type, flags and copyFunction describe the catch clause the exception is tested against.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int __CxxExceptionFilter(void *exceptionPointers, void *type, int flags, void *copyFunction);

    /// <summary>
    /// The result is an int, not a bool, so an equality test compares it with zero instead of
    /// treating it as true or false.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int StringCompare(ATL.bv *self, sbyte *text);

    /// <summary>
    /// Both pointers are passed to native code exactly as given. The object at self and the name
    /// object must already be constructed and must stay alive for the duration of the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int LdDataLookup(CLDData *self, ATL.bv *name);

    /// <summary>
    /// The result is a raw pointer, so the only way it can report absence is null. Test it before
    /// dereferencing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *VarDefListFind(CVarDefList *self, ATL.bv *name);

    /// <summary>
    /// Array counterpart of delete. A block from NewArray must come back here; C++ makes mixing the
    /// array and scalar forms undefined.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void DeleteArray(void *block);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void delete(void *block);

    /// <summary>
    /// Returns 8-bit text as a raw pointer. Copy it into a managed string if it must outlive the
    /// object at self.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte *SimpleStringGetText(ATL.fv *self);

    /// <summary>
    /// Overload that takes another object of the same type instead of text. It assigns into an
    /// object that already exists, so self must be constructed first.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAssign(ATL.bv *self, ATL.bv *other);

    /// <summary>
    /// Copy-construct form: self is raw storage and other must be a live object. The new object
    /// later needs its own StringDestruct.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, ATL.bv *other);

    /// <summary>
    /// Every StringConstruct overload in this class pairs with one StringDestruct on the same
    /// storage. Skipping it leaves whatever the object holds unreleased.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringDestruct(ATL.bv *self);

    /// <summary>
    /// Takes a string-manager pointer, such as the result of AfxGetStringManager or
    /// StringGetManager. The manager must exist before the object is built on it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.fv *SimpleStringConstruct(ATL.fv *self, ATL.IAtlStringMgr *manager);

    /// <summary>
    /// StdCall with no arguments. Its result can feed SimpleStringConstruct and the manager
    /// overload of StringConstruct.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.IAtlStringMgr *AfxGetStringManager();

    /// <summary>
    /// Works on an already constructed object, so it belongs between a construct and a destruct,
    /// never in place of either.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void SimpleStringEmpty(ATL.fv *self);

    /// <summary>
    /// Parameterless constructor form. Seven StringConstruct overloads are declared here, told
    /// apart only by their parameter lists.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self);

    /// <summary>
    /// count should equal the number of ints that options points at: an array of three ints goes
    /// with a count of 3. The pointer is passed as given, with no marshaler copy or length check.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CTargetOptions *TargetOptionsConstruct(CTargetOptions *self, int *options, int count);

    /// <summary>
    /// Pairs with TargetOptionsConstruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void TargetOptionsDestruct(CTargetOptions *self);

    /// <summary>
    /// Takes an int index and returns 8-bit text as a raw pointer. Copy the text before the
    /// generator object is destroyed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte *TargetCodeGetText(CGenerateTargetCode *self, int index);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int AsmGenerate(CGenerateAsmObjCode *self);

    /// <summary>
    /// The name is 8-bit null-terminated text. The result is a raw FUNCTION_TABLE pointer, which
    /// can only signal absence as null.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern FUNCTION_TABLE *AsmFindFunction(CGenerateAsmObjCode *self, sbyte *name);

    /// <summary>
    /// An MFC throw helper with no arguments. It raises an exception and does not return to its
    /// caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowInvalidArgException();

    /// <summary>
    /// The C runtime atoi has no error channel. "12x" gives 12, "abc" gives 0, and a real "0" also
    /// gives 0, so a zero result alone cannot tell failure from zero. strtol, declared further
    /// down, reports where parsing stopped.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int atoi(sbyte *text);

    /// <summary>
    /// Returns a 32-bit unsigned value, which caps it at 4,294,967,295. The name is 8-bit
    /// null-terminated text.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint AsmLookupSymbol(CGenerateAsmObjCode *self, sbyte *name);

    /// <summary>
    /// Another MFC throw helper that takes no arguments and does not return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowUserException();

    /// <summary>
    /// StdCall. The int result is the identifier of the button the user pressed, for example 1 for
    /// OK and 2 for Cancel in Win32. type combines MB_ style flags; a helpId of 0 means no help
    /// context.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int AfxMessageBox(sbyte *text, uint type, uint helpId);

    /// <summary>
    /// MarshalAs U1 reads only one byte of the return value, matching a C++ bool. Without it, the
    /// default marshaling reads a four-byte Win32 BOOL and can see stray upper bytes as true.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool AsmAddSymbol(CGenerateAsmObjCode *self, sbyte *name, uint address, uint size);

    /// <summary>
    /// Same shape as AsmLookupSymbol: 8-bit name in, 32-bit unsigned value out.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint AsmLookupLabel(CGenerateAsmObjCode *self, sbyte *name);

    /// <summary>
    /// In MFC, SetAtGrow enlarges the array when index is at or past its size. On a two-element
    /// array, index 5 gives six elements, with elements 2 to 4 added empty.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ByteArraySetAtGrow(CByteArray *self, int index, byte value);

    /// <summary>
    /// Pairs with AsmObjCodeConstruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void AsmObjCodeDestruct(CGenerateAsmObjCode *self);

    /// <summary>
    /// Takes three separate 8-bit paths and an int of options. No lengths travel with the paths, so
    /// each must end in its own terminator. data must already point at a live object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CGenerateAsmObjCode *AsmObjCodeConstruct(CGenerateAsmObjCode *self, CLDData *data, sbyte *sourcePath, sbyte *objectPath, sbyte *listPath, int options);

    /// <summary>
    /// result is separate storage from self; it receives the produced string and is also the
    /// returned pointer. count is a plain int giving how much of self to take from its start.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringLeft(ATL.bv *self, ATL.bv *result, int count);

    /// <summary>
    /// Cdecl, unlike the thiscall string members: result is an ordinary argument, not the instance.
    /// Each text goes with its own length, for example 2 for "ab" and 3 for "cde", for 5 units in
    /// all.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void SimpleStringConcatenate(ATL.fv *result, sbyte *first, int firstLength, sbyte *second, int secondLength);

    /// <summary>
    /// Builds the string on a given manager, for example one obtained from StringGetManager on an
    /// existing string.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, ATL.IAtlStringMgr *manager);

    /// <summary>
    /// Its result can be passed to the manager overload of StringConstruct, so a new string uses
    /// the same manager as self.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.IAtlStringMgr *StringGetManager(ATL.bv *self);

    /// <summary>
    /// Win32 MoveFileExA returns nonzero on success. On zero, the reason comes from the last-error
    /// value, which SetLastError = true preserves. flags combines MOVEFILE_ bits, for example 1 to
    /// allow replacing an existing target.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int MoveFileExA(sbyte *existingName, sbyte *newName, uint flags);

    /// <summary>
    /// Win32 LocalFree returns null on success and hands the handle back on failure. It releases
    /// buffers that FormatMessageA allocated when called with its allocate-buffer flag.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *LocalFree(void *memory);

    /// <summary>
    /// window may be null to show the box without an owner. The result is the identifier of the
    /// button pressed, or zero on failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int MessageBoxA(HWND__ *window, sbyte *text, sbyte *caption, uint type);

    /// <summary>
    /// Because every DllImport here sets SetLastError = true, the runtime saves the error right
    /// after each call. Marshal.GetLastWin32Error reads that saved value. Calling this import
    /// instead can return a value the runtime itself has overwritten.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetLastError();

    /// <summary>
    /// Win32 FormatMessageA returns the number of characters stored, without the terminator, or 0
    /// on failure. With the allocate-buffer flag, buffer must actually be the address of an sbyte*
    /// cast to sbyte*, and the result is freed with LocalFree.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint FormatMessageA(uint flags, void *source, uint messageId, uint languageId, sbyte *buffer, uint size, sbyte **arguments);

    /// <summary>
    /// result must be a constructed string object; the call writes its output there and returns
    /// nothing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void LdDataGetText(CLDData *self, ATL.bv *result);

    /// <summary>
    /// Takes three string objects and an int of flags, and returns an int. All three strings must
    /// be constructed before the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int LdDataQuery(CLDData *self, ATL.bv *first, ATL.bv *second, ATL.bv *third, int flags);

    /// <summary>
    /// Builds from null-terminated 8-bit text. Use the char* and length overload for UTF-16 text.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, sbyte *text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void LdDataSetText(CLDData *self, ATL.bv *text);

    /// <summary>
    /// Cdecl and given only a pointer, so it can learn the length only by scanning the text. The
    /// text must be readable up to its end.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SafeStringLength(sbyte *text);

    /// <summary>
    /// Assigns from 8-bit text. It has the same name as the UTF-16 overload; C# picks between them
    /// by whether the pointer is sbyte* or char*.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAssign(ATL.bv *self, sbyte *text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SimpleStringGetLength(ATL.fv *self);

    /// <summary>
    /// Win32 GetShortPathNameA returns the length copied, without the terminator. If size is too
    /// small, it returns the size needed including the terminator: a 20-character result with a
    /// size of 10 returns 21. 0 means failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint GetShortPathNameA(sbyte *longPath, sbyte *shortPath, uint size);

    /// <summary>
    /// Takes the data object and two 8-bit paths. No lengths are passed, so each path needs its own
    /// terminator.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CGenerateCCode *CCodeConstruct(CGenerateCCode *self, CLDData *data, sbyte *sourcePath, sbyte *outputPath);

    /// <summary>
    /// Pairs with CCodeConstruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeDestruct(CGenerateCCode *self);

    /// <summary>
    /// Takes a 32-bit unsigned identifier and returns an int. It works on an object already built
    /// with TargetOptionsConstruct.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int TargetOptionsInitialize(CTargetOptions *self, uint templateId);

    /// <summary>
    /// In MFC, creating a dialog from a template this way is modeless and returns nonzero on
    /// success. The template name is 8-bit text, and parent may be null.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int DialogCreate(CDialog *self, sbyte *templateName, CWnd *parent);

    /// <summary>
    /// Win32 EnableWindow returns nonzero if the window was disabled before the call. The result
    /// reports the old state, not success or failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int EnableWindow(HWND__ *window, int enable);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int DialogInitialize(CDialog *self);

    /// <summary>
    /// port is a plain int. The int result is the only success signal this declaration exposes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SerialOpen(CSerial *self, CLDData *data, int port);

    /// <summary>
    /// Win32 Sleep takes milliseconds; 0 gives up the rest of the current time slice without
    /// waiting. It blocks the calling thread, so a call on the UI thread also blocks message
    /// handling.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Takes an int command and returns an int. It works only on a CSerial already set up through
    /// SerialOpen.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SerialCommand(CSerial *self, int command);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int WindowDestroy(CWnd *self);

    /// <summary>
    /// Win32 KillTimer needs the same window and timer id that created the timer. It returns
    /// nonzero on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int KillTimer(HWND__ *window, uint timerId);

    /// <summary>
    /// Returns an HRESULT, with 0 meaning success. date is an OLE date: whole days plus a fraction
    /// for the time of day, so a fraction of 0.5 is noon.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int VarUdateFromDate(double date, uint flags, UDATE *result);

    /// <summary>
    /// In MFC, loading a string resource returns nonzero when the identifier is found. On failure,
    /// self's contents cannot be relied on.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int StringLoad(ATL.bv *self, uint resourceId);

    /// <summary>
    /// In the ATL and MFC string model, a buffer taken here must be followed by
    /// SimpleStringReleaseBuffer before other members run on the same object. minLength is a
    /// character count, not a byte count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte *SimpleStringGetBuffer(ATL.fv *self, int minLength);

    /// <summary>
    /// The C strftime returns the number of characters written, without the terminator, or 0 when
    /// the result does not fit in size. With "%Y" it writes 4 characters.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint strftime(sbyte *buffer, uint size, sbyte *format, tm *time);

    /// <summary>
    /// Ends the buffer access begun with SimpleStringGetBuffer. Passing -1 as newLength has the
    /// length taken from the terminator; otherwise give the exact count of characters written.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void SimpleStringReleaseBuffer(ATL.fv *self, int newLength);

    /// <summary>
    /// The result comes first and the time second, by address. It returns 0 on success or an errno
    /// code such as EINVAL, for example for a negative time value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int _localtime64_s(tm *result, long *time);

    /// <summary>
    /// Win32 returns nonzero on success and 0 on failure. The output is an OLE date: days plus a
    /// fraction for the time, so 0.25 is 6 AM.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SystemTimeToVariantTime(_SYSTEMTIME *systemTime, double *variantTime);

    /// <summary>
    /// Inverse of SystemTimeToVariantTime: it also returns nonzero on success and fills the
    /// structure at systemTime.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int VariantTimeToSystemTime(double variantTime, _SYSTEMTIME *systemTime);

    /// <summary>
    /// Returns the current time as a 64-bit count of seconds. If time is not null it is stored
    /// there as well, so null is a valid argument.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern long _time64(long *time);

    /// <summary>
    /// In MFC, the pointer returned for a child control may be a temporary wrapper. Use it at once
    /// instead of keeping it past the current message.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CWnd *WindowGetItem(CWnd *self, int id);

    /// <summary>
    /// Sets 8-bit text on the window; the window must already exist for the text to be applied.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void WindowSetText(CWnd *self, sbyte *text);

    /// <summary>
    /// Throws an MFC memory exception and does not return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowMemoryException();

    /// <summary>
    /// Takes an HRESULT as a plain int and throws it as an MFC OLE exception; it does not return
    /// normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowOleException(int result);

    /// <summary>
    /// length is passed by address, so the callee can both read it and write it. buffer must hold
    /// at least as many bytes as length allows.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SerialRead(CSerial *self, byte *buffer, int *length);

    /// <summary>
    /// The timeout is in milliseconds; INFINITE, 0xFFFFFFFF in Win32, waits without limit. Each
    /// successful lock needs a matching SingleLockUnlock.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SingleLockLock(CSingleLock *self, uint timeout);

    /// <summary>
    /// Releases a lock taken through SingleLockLock, or through the constructor when initialLock
    /// was nonzero.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SingleLockUnlock(CSingleLock *self);

    /// <summary>
    /// In MFC, a nonzero initialLock acquires the lock during construction. The object passed as
    /// syncObject must outlive the lock object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CSingleLock *SingleLockConstruct(CSingleLock *self, CSyncObject *syncObject, int initialLock);

    /// <summary>
    /// In MFC, DoModal returns the code the dialog ended with, such as 1 for OK or 2 for Cancel. It
    /// returns -1 when the dialog could not be created, and it blocks until the dialog closes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int DialogDoModal(CDialog *self);

    /// <summary>
    /// Pairs with DialogConstruct on the same storage, to be run after DialogDoModal has returned.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void DialogDestruct(CDialog *self);

    /// <summary>
    /// Takes a 32-bit resource identifier for the template and an optional parent. It only builds
    /// the object; nothing is shown until DialogDoModal or DialogCreate runs.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CDialog *DialogConstruct(CDialog *self, uint templateId, CWnd *parent);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CRuntimeClass *GetDialogRuntimeClass();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *NewArray(uint size);

    /// <summary>
    /// Blowfish works on 8-byte blocks, so a length of 20 covers two whole blocks and leaves 4
    /// bytes. The int mode selects the direction of processing, and buffer is worked on in place.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void BlowFishProcess(CBlowFish *self, byte *buffer, uint length, int mode);

    /// <summary>
    /// Blowfish keys run from 4 to 56 bytes, so keyLength should fall in that range. chain points
    /// at a block structure passed as given.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CBlowFish *BlowFishConstruct(CBlowFish *self, byte *key, uint keyLength, SBlock *chain);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void WinAppDestruct(CWinApp *self);

    /// <summary>
    /// The application name is 8-bit text. Pairs with WinAppDestruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CWinApp *WinAppConstruct(CWinApp *self, sbyte *appName);

    /// <summary>
    /// start is an int index into self. The int result reports the match position, so a test for
    /// "not found" compares it against a value instead of treating it as a bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int StringFind(ATL.bv *self, sbyte *text, int start);

    /// <summary>
    /// Reports through a one-byte bool and also writes an int through index. Read index only after
    /// the call returns true.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoResolve(CTargetFunctionInfo *self, CLDData *data, CVarDef *variable, ATL.bv *name, int *index);

    /// <summary>
    /// Returns a raw pointer to an object tied to the data object. It can only signal absence as
    /// null.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CTargetFunctionInfo *LdDataGetFunctionInfo(CLDData *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int TargetCodeAddVariable(CGenerateTargetCode *self, CVarDef *variable);

    /// <summary>
    /// Returns one 8-bit unit as sbyte, so bytes above 127 come out negative: 0xE9 reads as -23.
    /// Cast to byte to get 233.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte SimpleStringGetAt(ATL.fv *self, int index);

    /// <summary>
    /// Character overload of StringFind. The 8-bit character is passed by value instead of as a
    /// pointer to text.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int StringFind(ATL.bv *self, sbyte character, int start);

    /// <summary>
    /// Two-argument form: takes from first to the end of self. The overload below also bounds the
    /// count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringMid(ATL.bv *self, ATL.bv *result, int first);

    /// <summary>
    /// first and count are both ints; result receives the piece and is returned.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringMid(ATL.bv *self, ATL.bv *result, int first, int count);

    /// <summary>
    /// UTF-16 text with an explicit int length. Pair the count with the text it measures, in 16-bit
    /// units, not bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, char *text, int length);

    /// <summary>
    /// The C malloc returns null when it cannot allocate. Its blocks go back through free, not
    /// delete or DeleteArray.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *malloc(uint size);

    /// <summary>
    /// 8-bit text with an explicit length, counted in bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, sbyte *text, int length);

    /// <summary>
    /// cause is an int, and fileName is 8-bit text that may be null. This throws and does not
    /// return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void AfxThrowArchiveException(int cause, sbyte *fileName);

    /// <summary>
    /// In MFC, Read returns the number of bytes actually read, which can be fewer than size at the
    /// end of the archive. Check the result instead of assuming the buffer is full.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint ArchiveRead(CArchive *self, void *buffer, uint size);

    /// <summary>
    /// The C standard makes free(null) do nothing. Only blocks from malloc belong here.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void free(void *block);

    /// <summary>
    /// Writes the character size it finds through charSize and returns the length. Pass that size
    /// on to ArchiveReadString.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint AfxReadStringLength(CArchive *archive, int *charSize);

    /// <summary>
    /// Writes size bytes from buffer. No result is returned, so failures can only surface as
    /// exceptions.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ArchiveWrite(CArchive *self, void *buffer, uint size);

    /// <summary>
    /// unicode is an int flag that accompanies the length. Readers recover it through
    /// AfxReadStringLength.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void AfxWriteStringLength(CArchive *archive, uint length, int unicode);

    /// <summary>
    /// One-byte bool result with two 32-bit unsigned values and a name object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoAdd(CTargetFunctionInfo *self, ATL.bv *name, uint first, uint second);

    /// <summary>
    /// Checks a 32-bit index and answers through a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoHasIndex(CTargetFunctionInfo *self, uint index);

    /// <summary>
    /// Name lookup with a one-byte bool answer. The name object must be constructed before the
    /// call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoFindName(CTargetFunctionInfo *self, ATL.bv *name);

    /// <summary>
    /// Removal by name. The one-byte bool result is the only sign of whether anything matched.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoRemoveName(CTargetFunctionInfo *self, ATL.bv *name);

    /// <summary>
    /// Overload choice matters with MarkupAddValue's double overload. A constant 5 converts to
    /// uint, which C# prefers over double, so it comes here. An int variable has no implicit uint
    /// conversion, so it goes to the double form.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupAddValue(CDivMarkup *self, sbyte *name, uint value);

    /// <summary>
    /// Both bool parameters are marshaled as one byte each, matching C++ bool. The name and data
    /// are 8-bit text.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupAddElement(CMarkup *self, sbyte *name, sbyte *data, [MarshalAs(UnmanagedType.U1)] bool insert, [MarshalAs(UnmanagedType.U1)] bool child);

    /// <summary>
    /// Takes only the markup object and returns a one-byte bool. It moves out of the level entered
    /// with MarkupEnterElement.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupLeaveElement(CMarkup *self);

    /// <summary>
    /// Seven MarkupGetValue overloads are declared, told apart by the pointer type of value: bool,
    /// string object, int, uint, ushort, byte and double. A C# bool* points at one byte.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, bool *value);

    /// <summary>
    /// This overload writes into a string object, so value must already be constructed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, ATL.bv *value);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupEnterElement(CMarkup *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupFindElement(CMarkup *self, sbyte *name);

    /// <summary>
    /// storing, a one-byte bool, picks the direction. The same call both writes and reads, so both
    /// directions must agree on version.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoSerialize(CTargetFunctionInfo *self, CDivMarkup *markup, uint version, [MarshalAs(UnmanagedType.U1)] bool storing);

    /// <summary>
    /// Archive overload of the same name. It returns an int rather than a one-byte bool, so its
    /// result is tested against zero.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int FunctionInfoSerialize(CTargetFunctionInfo *self, CArchive *archive, uint version);

    /// <summary>
    /// Takes the data object and a variable definition and returns an int. Both pointers must refer
    /// to live objects.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int FunctionInfoCheck(CTargetFunctionInfo *self, CLDData *data, CVarDef *variable);

    /// <summary>
    /// Looks a value up by a 32-bit unsigned index. FunctionInfoHasIndex answers whether an index
    /// is present.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint FunctionInfoGetValue(CTargetFunctionInfo *self, uint index);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void FunctionInfoDestruct(CTargetFunctionInfo *self);

    /// <summary>
    /// Takes the data object at construction. Pairs with FunctionInfoDestruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CTargetFunctionInfo *FunctionInfoConstruct(CTargetFunctionInfo *self, CLDData *data);

    /// <summary>
    /// Assigns a single 8-bit character, passed by value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAssign(ATL.bv *self, sbyte character);

    /// <summary>
    /// Returns a raw CVarDef pointer and takes one; the returned pointer need not be the one passed
    /// in.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *VarDefListAdd(CVarDefList *self, CVarDef *variable);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *VarDefListGet(CVarDefList *self, ATL.bv *name);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void VarDefDestruct(CVarDef *self);

    /// <summary>
    /// Builds a default CVarDef in caller storage. Pairs with VarDefDestruct.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *VarDefConstruct(CVarDef *self);

    /// <summary>
    /// Returns an int position for a name. A not-found result has to be told apart from a valid
    /// position by its value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int VarDefListIndexOf(CVarDefList *self, ATL.bv *name);

    /// <summary>
    /// In MFC, a block is allocated for count elements of elementSize bytes plus a header and
    /// linked at *head: 10 elements of 8 bytes need 80 bytes plus the header. head is passed by
    /// address so the new block becomes the front.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CPlex *PlexCreate(CPlex **head, uint count, uint elementSize);

    /// <summary>
    /// Called on the front block, it releases that block and every block linked after it. The head
    /// pointer then needs resetting to null by the caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void PlexFreeChain(CPlex *self);

    /// <summary>
    /// MFC stores counts compactly. A value below 0xFFFF takes 2 bytes; anything larger is written
    /// as 0xFFFF followed by a 4-byte count. This import reads either form.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint ArchiveReadCount(CArchive *self);

    /// <summary>
    /// charSize should be the value AfxReadStringLength reported. text must be a constructed string
    /// object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ArchiveReadString(CArchive *archive, ATL.bv *text, int charSize);

    /// <summary>
    /// Writes a count in the compact form that ArchiveReadCount reads: 100 takes 2 bytes, while
    /// 70,000 takes 6.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ArchiveWriteCount(CArchive *self, uint count);

    /// <summary>
    /// Adds a variable definition to the data object and returns a CVarDef pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *LdDataAddVariable(CLDData *self, CVarDef *variable);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, int *value);

    /// <summary>
    /// Same 8-bit sbyte return as SimpleStringGetAt, so bytes above 127 read as negative values.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern sbyte SimpleStringCharAt(ATL.fv *self, int index);

    /// <summary>
    /// Looks up by 8-bit name and 32-bit address and returns a raw LABEL_DEF pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern LABEL_DEF *AsmFindLabel(CGenerateAsmObjCode *self, sbyte *name, uint address);

    /// <summary>
    /// Takes a verifier object and returns an int status.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int TargetCodeVerify(CGenerateTargetCode *self, CVerify *verify);

    /// <summary>
    /// Like StringCompare, returns an int to compare with zero, not a bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int StringCompareNoCase(ATL.bv *self, sbyte *text);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, uint *value);

    /// <summary>
    /// The C ceil rounds up toward positive infinity: 2.1 gives 3 and -2.1 gives -2. The result
    /// stays a double, so an int cast is still needed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double ceil(double value);

    /// <summary>
    /// Once removed, a position no longer refers to anything; do not pass it back into other list
    /// calls.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringListRemoveAt(CStringList *self, __POSITION *position);

    /// <summary>
    /// double overload of MarkupAddValue. A fractional value such as 2.5 can only land here.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupAddValue(CDivMarkup *self, sbyte *name, double value);

    /// <summary>
    /// Writes a 16-bit unsigned value through the pointer, so the target needs only two bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, ushort *value);

    /// <summary>
    /// Writes a single byte through the pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, byte *value);

    /// <summary>
    /// Writes an 8-byte double through the pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupGetValue(CDivMarkup *self, sbyte *name, double *value);

    /// <summary>
    /// In MFC, a null start searches from the head. A null result means the text was not found
    /// after that point.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern __POSITION *StringListFind(CStringList *self, sbyte *text, __POSITION *start);

    /// <summary>
    /// Returns the position of the added entry, which can be kept for later StringListRemoveAt.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern __POSITION *StringListAddTail(CStringList *self, ATL.bv *text);

    /// <summary>
    /// Empties the list while leaving the list object itself alive for reuse.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringListRemoveAll(CStringList *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringListDestruct(CStringList *self);

    /// <summary>
    /// blockSize sets how many entries each internal allocation holds; MFC uses 10 by default.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CStringList *StringListConstruct(CStringList *self, int blockSize);

    /// <summary>
    /// Takes a definition and a name and returns a raw CVarDef pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CVarDef *VarDefListInsert(CVarDefList *self, CVarDef *variable, ATL.bv *name);

    /// <summary>
    /// Writes one 32-bit unsigned value into the archive.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ArchiveWriteValue(CArchive *self, uint value);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ArchiveClose(CArchive *self);

    /// <summary>
    /// Win32 list controls report success as nonzero. item and subItem are zero-based, with subItem
    /// 0 meaning the item itself.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int ListSetItemText(CListCtrl *self, int item, int subItem, sbyte *text);

    /// <summary>
    /// node is an int selector, and result receives the text and is returned.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *MarkupGetData(CMarkup *self, ATL.bv *result, int node);

    /// <summary>
    /// Child-level counterpart of MarkupFindElement, answering through a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool MarkupFindChildElement(CMarkup *self, sbyte *name);

    /// <summary>
    /// Sends synchronously and waits for the window procedure to finish. wParam and lParam are 32
    /// bits here, which matches pointer width in a 32-bit process.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int SendMessageA(HWND__ *window, uint message, uint wParam, int lParam);

    /// <summary>
    /// mask tells which of the other arguments are valid. In Win32 list controls, the result is the
    /// new item's index or -1 on failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int ListInsertItem(CListCtrl *self, uint mask, int item, sbyte *text, uint state, uint stateMask, int image, int param);

    /// <summary>
    /// The C memcpy_s returns 0 on success. When count exceeds destinationSize it copies nothing,
    /// zeroes the destination and returns ERANGE, so 10 bytes into an 8-byte buffer fails instead
    /// of overrunning it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int memcpy_s(void *destination, uint destinationSize, void *source, uint count);

    /// <summary>
    /// Appends 8-bit text and returns a pointer to self, so appends chain.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAppend(ATL.bv *self, sbyte *text);

    /// <summary>
    /// Unlike atoi, end reports where parsing stopped: "ff" in radix 16 gives 255 with end at the
    /// terminator. Radix 0 takes the base from a prefix such as 0x. Out-of-range input gives the
    /// int limit and sets errno to ERANGE.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int strtol(sbyte *text, sbyte **end, int radix);

    /// <summary>
    /// One of five calls that write output through the same generator object; this one and
    /// CCodeWriteFunctions also take a block list.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeWriteBlocks(CGenerateCCode *self, CFunctionBlockList *blocks);

    /// <summary>
    /// Appends another string object instead of raw text.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringAppend(ATL.bv *self, ATL.fv *text);

    /// <summary>
    /// Pairs with FileConstruct on the same storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void FileDestruct(CFile *self);

    /// <summary>
    /// size bounds how much the callee may put into buffer; the two string objects must be
    /// constructed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int LdDataLoadBlock(CLDData *self, ATL.bv *name, ATL.bv *path, byte *buffer, uint size);

    /// <summary>
    /// Here length is a signed int, while LdDataLoadBlock takes a uint size. Values from one cannot
    /// be passed to the other unchecked.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void LdDataStoreBlock(CLDData *self, uint address, byte *buffer, int length, ATL.bv *name);

    /// <summary>
    /// Checks a buffer of length bytes; the window handle is passed along as given.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint Crc32Calculate(CRC_32 *self, void *buffer, uint length, HWND__ *window);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CRC_32 *Crc32Construct(CRC_32 *self);

    /// <summary>
    /// Returns the number of bytes read, which can be smaller than count at the end of the file.
    /// count is 32-bit, so a single call reads at most 4,294,967,295 bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint FileRead(CFile *self, void *buffer, uint count);

    /// <summary>
    /// Returns a 64-bit length, while FileRead takes a 32-bit count. A length of 5,000,000,000 has
    /// to be read in pieces rather than cast down.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ulong FileGetLength(CFile *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void FileClose(CFile *self);

    /// <summary>
    /// In MFC, constructing a file with a name opens it and throws on failure. openFlags combines
    /// modeRead-style bits.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CFile *FileConstruct(CFile *self, sbyte *fileName, uint openFlags);

    /// <summary>
    /// Writes through the generator built by CCodeConstruct, which must be live for the whole
    /// series of write calls.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeWriteHeader(CGenerateCCode *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeWriteGlobals(CGenerateCCode *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeWriteFooter(CGenerateCCode *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CCodeWriteFunctions(CGenerateCCode *self, CFunctionBlockList *blocks);

    /// <summary>
    /// Builds a string of one 8-bit character repeated: '-' with 3 gives "---".
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *StringConstruct(ATL.bv *self, sbyte character, int repeat);

    /// <summary>
    /// Tests a variable definition and answers through a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern bool FunctionInfoIsUsed(CTargetFunctionInfo *self, CVarDef *variable);

    /// <summary>
    /// Grows the array like ByteArraySetAtGrow: setting index 4 on an empty array makes five
    /// elements.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringArraySetAtGrow(CStringArray *self, int index, ATL.bv *text);

    /// <summary>
    /// result receives the cell text and is returned. item and subItem are zero-based.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern ATL.bv *ListGetItemText(CListCtrl *self, ATL.bv *result, int item, int subItem);

    /// <summary>
    /// In Win32 list controls, the result is the new column's index or -1. width is in pixels.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int ListInsertColumn(CListCtrl *self, int column, sbyte *heading, int format, int width, int subItem);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void StringArrayDestruct(CStringArray *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern CStringArray *StringArrayConstruct(CStringArray *self);

    /// <summary>
    /// Like EnableWindow, the result is the earlier state: nonzero if the window had been disabled.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int WindowEnable(CWnd *self, int enable);

    /// <summary>
    /// index is zero-based, and text must be a constructed string object.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ComboGetItemText(CComboBox *self, int index, ATL.bv *text);

    /// <summary>
    /// Win32 ShowWindow returns nonzero if the window was visible before; command takes SW_ values.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int WindowShow(CWnd *self, int command);

    /// <summary>
    /// Several destruct imports follow with no matching construct in this class. Each must run on
    /// an object built by other means and only once.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void LinkDestruct(CLink *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CompileCodeDestruct(CCompileCode *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void DivMarkupDestruct(CDivMarkup *self);

    /// <summary>
    /// The critical section must not be held or in use by any thread when deleted. It cannot be
    /// entered afterward unless it is initialized again.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION *section);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void FunctionListDestruct(CFunctionList *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void VarDefListDestruct(CVarDefList *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void CommandMacroDestruct(CCommandMacro *self);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void ProjectSettingsDestruct(CProjectSettings *self);

    /// <summary>
    /// Carries no DllImport; its MethodImpl flags mark the body as unmanaged and keep the signature
    /// exactly as written. The arguments follow DllMain: instance, a reason code such as 1 for
    /// process attach, and reserved.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int InternalDllMain(HINSTANCE__ *instance, uint reason, void *reserved);

    /// <summary>
    /// MFC returns nonzero when the running module is a DLL.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxIsModuleDll();

    /// <summary>
    /// Returns the module instance handle as a typed native pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern HINSTANCE__ *AfxGetInstanceHandleHelper();

    /// <summary>
    /// Same DllMain-shaped signature and flags as InternalDllMain. In DllMain, a zero return on
    /// process attach makes the load fail.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int RawDllMain(HINSTANCE__ *instance, uint reason, void *reserved);

    /// <summary>
    /// Unmanaged body with no arguments, returning an untyped pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *_getFiberPtrId();

    /// <summary>
    /// The C runtime uses this to report a fatal runtime error with the given code and end the
    /// process; it does not return.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int code);

    /// <summary>
    /// Sets the buffer-overrun check value. It has to run before any function that verifies that
    /// value returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Takes a managed message and inner exception, so the failure reported during loading keeps
    /// its cause.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message, System.Exception innerException);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message);

    /// <summary>
    /// No arguments and no result, so a problem can only surface as an exception.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ValidateModuleLoad();

    /// <summary>
    /// Takes two exceptions, letting a failure that occurs while handling another keep both.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException);

    /// <summary>
    /// Takes a managed EventHandler that runs when the module is unloaded.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(System.EventHandler handler);

    /// <summary>
    /// The C runtime's _cexit runs exit-time cleanup, such as registered exit functions and stream
    /// flushing, without ending the process.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    /// <summary>
    /// Filter used while unwinding frames. It returns an int disposition computed from the
    /// exception pointers.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS *exceptionPointers);

    /// <summary>
    /// Calls the terminate handler; the default handler aborts the process.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// Encodes a pointer with a per-process secret. Only _decode_pointer turns the result back:
    /// decoding an encoded p gives p again.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *_encode_pointer(void *pointer);

    /// <summary>
    /// Reverses _encode_pointer. Decoding a value that was never encoded gives a meaningless
    /// pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *_decode_pointer(void *pointer);

    /// <summary>
    /// Returns the encoded form of null. Compare stored encoded pointers with this value, not with
    /// null, to tell whether they are empty.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void *_encoded_null();
}

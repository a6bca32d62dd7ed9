/*
 * Connects native frame, dialog, control-bar, document and view objects to helper routines by
 * reading and writing fields at fixed byte offsets of raw pointers, and forwards to external
 * routines such as caa or bzv for base behaviour. Factory methods allocate a fixed-size block with
 * @new, run a constructor routine on it, and free the block if that routine throws. Managed
 * objects are reached from native memory through GCHandle values stored as 32-bit ints in handle
 * structs. The Get… methods resolve those handles, and the Free… methods release them and zero the
 * slot, so a handle must not be read after it is freed. Small byte and wide buffers keep up to 128
 * bytes inline after their pointer field and use malloc above that, and the Release… methods free
 * only heap storage. Control notifications go to the owner window at offset 92, or to the parent
 * window when that field is zero.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    internal static CRuntimeClass* GetRuntimeClass()
    {
        return caa();
    }

    internal static void ActivateFrame(CMDIChildWnd* frame)
    {
        bzv((CFrameWnd*)frame);
    }

    /// <summary>
    /// bzu does the base creation first, and a zero result returns before cs is touched, so the
    /// style override below applies only when base creation succeeds.
    /// </summary>
    internal static int CreateChildFrame(CChildFrame* frame, tagCREATESTRUCTA* cs)
    {
        if (bzu((CMDIChildWnd*)frame, cs) == 0)
        {
            return 0;
        }
        *(int*)((byte*)cs + 32) = 1355776000;
        return 1;
    }

    internal static void MaximizeChildFrame(CChildFrame* frame, int nCmdShow)
    {
        // bzt always receives the constant 3, and nCmdShow is not consulted.
        bzt((CMDIChildWnd*)frame, 3);
    }

    internal static int CanCloseFrame(CMDIChildWnd* frame)
    {
        return 0;
    }

    internal static void DoDataExchange(CWnd* window, CDataExchange* pDX)
    {
    }

    internal static void Dump(CObject* obj, CDumpContext* dc)
    {
    }

    internal static void AssertValid(CObject* obj)
    {
    }

    internal static void Serialize(CObject* obj, CArchive* ar)
    {
    }

    internal static void FreeMemory(void* p)
    {
        // Pairs with AllocateMemory; the factory methods below call it to release a block whose
        // constructor routine threw.
        delete(p);
    }

    internal static void* AllocateMemory(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Fields are left, top, right, bottom at offsets 0, 4, 8 and 12, the same layout that SetRect
    /// and CenterPoint use.
    /// </summary>
    internal static CRect* SetRectEmpty(CRect* rect)
    {
        *(int*)rect = 0;
        *(int*)((byte*)rect + 4) = 0;
        *(int*)((byte*)rect + 8) = 0;
        *(int*)((byte*)rect + 12) = 0;
        return rect;
    }

    internal static AFX_MSGMAP* GetMessageMap(CCrossReferenceBar* bar)
    {
        return axo();
    }

    internal static void EnableControl(CWnd* window)
    {
        // Offset 32 of a CWnd holds the window handle, and every method in this class reads a
        // window's handle from that offset.
        EnableWindow(*(int*)((byte*)window + 32), 1);
    }

    internal static void DisableControl(CWnd* window)
    {
        EnableWindow(*(int*)((byte*)window + 32), 0);
    }

    internal static CRect* SetRect(CRect* rect, int l, int t, int r, int b)
    {
        *(int*)rect = l;
        *(int*)((byte*)rect + 4) = t;
        *(int*)((byte*)rect + 8) = r;
        *(int*)((byte*)rect + 12) = b;
        return rect;
    }

    internal static void NotifyParentClicked(CCustomButton* button)
    {
        // Offset 132 holds the enabled flag that SetButtonEnabled stores, so a disabled button
        // posts nothing.
        if (*(int*)((byte*)button + 132) == 0)
        {
            return;
        }
        int ownerHwnd = *(int*)((byte*)button + 92);
        int buttonHwnd = *(int*)((byte*)button + 32);
        // A nonzero owner handle at offset 92 takes priority, and when it is zero the button's
        // parent window is used instead. The CWnd returned by caj supplies the target handle from
        // its offset 32.
        CWnd* parent = ownerHwnd != 0 ? caj(ownerHwnd) : caj(GetParent(buttonHwnd));
        // Posted rather than sent, so the receiver handles it after this call returns. wParam is
        // 1042 (low word 1042, high word 0), and lParam is the button's own handle.
        PostMessageA(*(int*)((byte*)parent + 32), 273u, 1042u, buttonHwnd);
    }

    internal static int SetButtonEnabled(CCustomButton* button, int bEnable)
    {
        // Repaints only when the stored value differs from bEnable. Passing the same value twice
        // skips the invalidate, but the value is still stored and forwarded to cai.
        if (*(int*)((byte*)button + 132) != bEnable)
        {
            InvalidateRect(*(int*)((byte*)button + 32), 0, 1);
        }
        *(int*)((byte*)button + 132) = bEnable;
        return cai((CWnd*)button, bEnable);
    }

    internal static void InvalidateWindow(CWnd* window, int bErase)
    {
        InvalidateRect(*(int*)((byte*)window + 32), 0, bErase);
    }

    internal static void CheckIntegrity(CObject* obj)
    {
    }

    internal static void NotifyParentSelChange(CCustomComboBox* comboBox)
    {
        int ownerHwnd = *(int*)((byte*)comboBox + 92);
        int comboHwnd = *(int*)((byte*)comboBox + 32);
        CWnd* parent = ownerHwnd != 0 ? caj(ownerHwnd) : caj(GetParent(comboHwnd));
        // 66577 splits into high word 1 and low word 1041 (1 × 65536 + 1041), the code/id pair
        // that the second branch of PreTranslateFunctionListMessage checks for.
        PostMessageA(*(int*)((byte*)parent + 32), 273u, 66577u, comboHwnd);
    }

    internal static CObject* CreateDisplaySettingsPage()
    {
        CDisplaySettingsPropPage* memory = (CDisplaySettingsPropPage*)@new(224u);
        CDisplaySettingsPropPage* page = null;
        // If @new returns null, ayw is skipped and null is returned. If ayw throws, the raw
        // 224-byte block is freed and the exception is rethrown, so failed construction does not
        // leave the block allocated.
        try
        {
            if (memory != null)
            {
                page = ayw(memory);
            }
        }
        catch
        {
            FreeMemory(memory);
            throw;
        }
        return (CObject*)page;
    }

    internal static CRuntimeClass* GetDisplaySettingsRuntimeClass()
    {
        return caz();
    }

    internal static void ExchangeDisplaySettingsData(CDisplaySettingsPropPage* page, CDataExchange* pDX)
    {
        // Each call binds a control id to a page field starting at offset 192. Ids 1066 and 1067
        // map to text fields at 204 and 208, and the other five map to int check flags. pDX
        // decides the direction of transfer.
        DDX_Check(pDX, 1017, (int*)((byte*)page + 192));
        DDX_Check(pDX, 1039, (int*)((byte*)page + 196));
        DDX_Check(pDX, 1051, (int*)((byte*)page + 200));
        DDX_Text(pDX, 1066, (ATL.TextField*)((byte*)page + 204));
        DDX_Text(pDX, 1067, (ATL.TextField*)((byte*)page + 208));
        DDX_Check(pDX, 1072, (int*)((byte*)page + 212));
        DDX_Check(pDX, 1073, (int*)((byte*)page + 216));
    }

    internal static int HandleDisplayCommand(CDisplaySettingsPropPage* page, uint message, uint wParam, int lParam)
    {
        if (message == 273u)
        {
            // The high word of wParam carries the notification code. Codes 0 and 1 make a call to
            // cas with 1 before normal handling, and every other code skips cas.
            ushort notifyCode = (ushort)(wParam >> 16);
            if (notifyCode == 0 || notifyCode == 1)
            {
                cas((CPropertyPage*)page, 1);
            }
        }
        // car runs for every message, including the ones that triggered cas, so default processing
        // always follows.
        return car((CWnd*)page, message, wParam, lParam);
    }

    internal static int CreateFromTemplateId(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
    {
        // The template id is passed as a pointer whose value is the 16-bit id, the
        // integer-resource form. The ushort cast drops any bits above 65535.
        return azf(dialog, (sbyte*)(ushort)nIDTemplate, pParentWnd);
    }

    internal static void ReleaseFirstPtrArray(PtrArrayFirst* array)
    {
        // All four array types are cast to CPtrArray and released by the same cbw routine.
        cbw((CPtrArray*)array);
    }

    internal static void ReleaseSecondPtrArray(PtrArraySecond* array)
    {
        cbw((CPtrArray*)array);
    }

    internal static void ReleaseThirdPtrArray(PtrArrayThird* array)
    {
        cbw((CPtrArray*)array);
    }

    internal static void ReleaseFourthPtrArray(PtrArrayFourth* array)
    {
        cbw((CPtrArray*)array);
    }

    [SecuritySafeCritical]
    internal static Telvotec.EZLadder.Framework.Targets.Target GetTargetFromHandle(TargetHandle* handle)
    {
        // The first 32-bit field of the handle struct holds a GCHandle converted to an int, and
        // this lookup is valid only until the matching Free… call. The cast throws
        // InvalidCastException if the stored object is of another type.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.EZLadder.Framework.Targets.Target)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTargetHandle(TargetHandle* handle)
    {
        // Freeing the GCHandle lets the managed object be collected, and zeroing the slot
        // afterwards marks the handle as released for any later reader.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static Telvotec.LDDLL.LDData GetLDDataFromHandle(LDDataHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.LDDLL.LDData)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static Telvotec.LDDLL.TargetFunctionInfo GetTargetFunctionInfoFromHandle(TargetFunctionInfoHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.LDDLL.TargetFunctionInfo)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket GetPacketFromHandle(PacketHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static Telvotec.LDDLL.ProjectSettings GetProjectSettingsFromHandle(ProjectSettingsHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.LDDLL.ProjectSettings)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static Telvotec.LDDLL.TargetFunctionInfo GetTargetFunctionInfoFromHandleCopy(TargetFunctionInfoHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.LDDLL.TargetFunctionInfo)gcHandle.Target;
    }

    internal static void ExchangeErrorMessageData(CErrorMsgDlg* dialog, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1032, (ATL.TextField*)((byte*)dialog + 168));
        DDX_Text(pDX, 1033, (ATL.TextField*)((byte*)dialog + 172));
    }

    internal static AFX_MSGMAP* GetFunctionListMessageMap(CFunctionListBar* bar)
    {
        return bbe();
    }

    internal static int OnCreateFunctionList(CFunctionListBar* bar, tagCREATESTRUCTA* lpCreateStruct)
    {
        // A -1 result from ccy is passed on as -1, and any other result becomes 0.
        return ccy((CControlBar*)bar, lpCreateStruct) == -1 ? -1 : 0;
    }

    internal static int PreTranslateFunctionListMessage(CFunctionListBar* bar, tagMSG* pMsg)
    {
        // In the MSG struct, offset 4 is the message id. For message 273, the low word of wParam
        // at offset 8 is the control id and its high word at offset 10 is the notification code.
        if (*(int*)((byte*)pMsg + 4) == 273)
        {
            ushort notifyCode = *(ushort*)((byte*)pMsg + 10);
            ushort controlId = (ushort)*(int*)((byte*)pMsg + 8);

            // Matches code 0 from control 1042, the pair that NotifyParentClicked posts.
            if (notifyCode == 0 && controlId == 1042)
            {
                // Acts only when the byte at 472 is clear and the byte at 496 is set. Either way
                // the message is consumed, because 1 is returned.
                if (*((byte*)bar + 472) == 0 && *((byte*)bar + 496) != 0)
                {
                    int pinHwnd = *(int*)((byte*)bar + 376);
                    if (pinHwnd != 0)
                    {
                        *((byte*)bar + 472) = 1;
                        InvalidateRect(pinHwnd, 0, 1);
                    }
                    int comboHwnd = *(int*)((byte*)bar + 248);
                    // Message 327 asks the combo box at 248 for its current selection. A negative
                    // result means there is no selection, and itemData then stays 0.
                    int selection = SendMessageA(comboHwnd, 327u, 0u, 0);
                    uint itemData = 0u;
                    if (selection >= 0)
                    {
                        // Message 336 fetches the data stored with the selected item, and that
                        // value travels as wParam of the posted message.
                        itemData = (uint)SendMessageA(comboHwnd, 336u, (uint)selection, 0);
                    }
                    int ownerHwnd = *(int*)((byte*)bar + 92);
                    CWnd* parent = ownerHwnd != 0 ? caj(ownerHwnd) : caj(GetParent(*(int*)((byte*)bar + 32)));
                    // Posts 1025 with the item data, and passes the bar pointer itself as lParam
                    // so the receiver can identify the sending bar.
                    PostMessageA(*(int*)((byte*)parent + 32), 1025u, itemData, (int)bar);
                }
                return 1;
            }

            // Handles code 1 from control 1041, the pair that NotifyParentSelChange posts. Unlike
            // the first branch, the item data is posted whether or not the 472/496 test passes;
            // only the flag update depends on that test.
            if (notifyCode == 1 && controlId == 1041)
            {
                int pinHwnd = *(int*)((byte*)bar + 376);
                if (*((byte*)bar + 472) == 0 && *((byte*)bar + 496) != 0 && pinHwnd != 0)
                {
                    *((byte*)bar + 472) = 1;
                    InvalidateRect(pinHwnd, 0, 1);
                }
                int comboHwnd = *(int*)((byte*)bar + 248);
                int selection = SendMessageA(comboHwnd, 327u, 0u, 0);
                uint itemData = 0u;
                if (selection >= 0)
                {
                    itemData = (uint)SendMessageA(comboHwnd, 336u, (uint)selection, 0);
                }
                int ownerHwnd = *(int*)((byte*)bar + 92);
                CWnd* parent = ownerHwnd != 0 ? caj(ownerHwnd) : caj(GetParent(*(int*)((byte*)bar + 32)));
                PostMessageA(*(int*)((byte*)parent + 32), 1025u, itemData, (int)bar);
                return 1;
            }
        }
        // Any other message goes to ccu for default pre-translation.
        return ccu((CControlBar*)bar, pMsg);
    }

    internal static int SetPinnedState(CFunctionListBar* bar, [MarshalAs(UnmanagedType.U1)] bool state)
    {
        int pinHwnd = *(int*)((byte*)bar + 376);
        // With no window at 376, nothing changes and 0 is returned, so the caller cannot tell this
        // case apart from a previous state of false.
        if (pinHwnd == 0)
        {
            return 0;
        }
        byte previous = *((byte*)bar + 472);
        *(bool*)((byte*)bar + 472) = state;
        InvalidateRect(pinHwnd, 0, 1);
        return previous;
    }

    internal static int CleanupFunctionListBar(CFunctionListBar* bar)
    {
        // Window handles sit 32 bytes into each embedded window: 216 + 32 = 248 is the combo
        // handle used above, and 344 + 32 = 376 is the handle that SetPinnedState repaints. ccz
        // runs on both embedded windows before cct runs on the bar.
        ccz((CWnd*)((byte*)bar + 216));
        ccz((CWnd*)((byte*)bar + 344));
        return cct((CControlBar*)bar);
    }

    internal static void ResetGotoRungDialog(CGotoRung* dialog)
    {
        cbb((CDialog*)dialog);
    }

    internal static void ExchangeGotoRungData(CGotoRung* dialog, CDataExchange* pDX)
    {
        DDX_Text(pDX, 1070, (int*)((byte*)dialog + 172));
    }

    internal static AFX_MSGMAP* GetAppMessageMap(CLDApp* app)
    {
        return bbv();
    }

    internal static void DestroySettingsStrings(SETTINGS* settings)
    {
        // Only the text field at offset 28 is passed to bys.
        bys((ATL.TextField*)((byte*)settings + 28));
    }

    internal static void ParseCommandLineInfo(CDivCommandLineInfo* info)
    {
        cdo((CCommandLineInfo*)info);
    }

    internal static void ShowPrintSetup(CLDApp* app)
    {
        PrintDialog dialog = new PrintDialog();
        try
        {
            PrinterSettings settings = EZLadder.Reports2.GetPrinterSettings();
            if (settings != null)
            {
                dialog.PrinterSettings = settings;
            }
        }
        catch (Exception)
        {
        }
        try
        {
            // Settings are saved only on OK. A failure while showing the dialog or saving is shown
            // in a message box and not propagated.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                EZLadder.Reports2.SavePrinterSettings(dialog.PrinterSettings);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    internal static void ShowAboutDialog(CLDApp* app)
    {
        EZLadder.AboutForm form = new EZLadder.AboutForm();
        // The dialog is modal, so Dispose runs only after the form closes.
        form.ShowDialog();
        form.Dispose();
    }

    internal static void ShowSplashScreen(CLDApp* app)
    {
        EZLadder.SplashScreen.ShowSplashScreen(268435456u, true);
    }

    internal static uint GetSplashDelay(CWinApp* app)
    {
        return 5000u;
    }

    internal static void* GetNullHandle(CWinApp* app)
    {
        return null;
    }

    internal static uint GetZeroFlag(CWinApp* app)
    {
        return 0u;
    }

    internal static int TestFlag32(CWinApp* app)
    {
        // Offset 172 holds a bit set. Each TestFlag method masks one bit and returns that bit's
        // own value, such as 32 or 0 here, rather than 1 or 0.
        return *(int*)((byte*)app + 172) & 32;
    }

    internal static int TestFlag16(CWinApp* app)
    {
        return *(int*)((byte*)app + 172) & 16;
    }

    internal static int TestFlag8(CWinApp* app)
    {
        return *(int*)((byte*)app + 172) & 8;
    }

    internal static int TestFlag4(CWinApp* app)
    {
        return *(int*)((byte*)app + 172) & 4;
    }

    internal static int TestFlag2(CWinApp* app)
    {
        return *(int*)((byte*)app + 172) & 2;
    }

    internal static int TestFlag1(CWinApp* app)
    {
        return *(int*)((byte*)app + 172) & 1;
    }

    internal static CObject* CreateLDDoc()
    {
        CLDDoc* memory = (CLDDoc*)@new(504u);
        CLDDoc* doc = null;
        // Same allocate, construct, free-on-throw pattern as CreateDisplaySettingsPage, using 504
        // bytes and bdh.
        try
        {
            if (memory != null)
            {
                doc = bdh(memory);
            }
        }
        catch
        {
            FreeMemory(memory);
            throw;
        }
        return (CObject*)doc;
    }

    internal static CRuntimeClass* GetLDDocRuntimeClass()
    {
        return cil();
    }

    internal static void UpdateDocumentViews(CLDDoc* doc, CLDView* pView)
    {
        // bev runs before beb, and both receive the same view.
        bev(doc, pView);
        beb(doc, pView);
    }

    internal static RUNG* GetRungAt(RungList* list, int nIndex)
    {
        // Count at offset 8, array base at offset 4, 40 bytes per RUNG, so index 3 yields base +
        // 120. Negative or too-large indices go to AfxThrowInvalidArgException.
        if (nIndex >= 0 && nIndex < *(int*)((byte*)list + 8))
        {
            return (RUNG*)(nIndex * 40 + *(int*)((byte*)list + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static LINK_RUNG* GetLinkRungAt(LinkRungList* list, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)list + 8))
        {
            // Same check with 36-byte elements, so index 2 yields base + 72.
            return (LINK_RUNG*)(nIndex * 36 + *(int*)((byte*)list + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static TargetHandle* AllocateTargetHandle(TargetHandle* handle, Telvotec.EZLadder.Framework.Targets.Target t)
    {
        // Allocates a normal GCHandle that keeps t alive until FreeTargetHandle runs, and stores
        // its value as a 32-bit int in the first field of the handle, which is where the Get… and
        // Free… methods read it.
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }

    [SecuritySafeCritical]
    internal static Telvotec.LDDLL.LDData ReadLDDataHandle(LDDataHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.LDDLL.LDData)gcHandle.Target;
    }

    internal static void OnNewDocument(CDocument* doc)
    {
    }

    internal static void OnCloseDocument(CDocument* doc)
    {
    }

    internal static void DeleteContents(CDocument* doc)
    {
    }

    internal static void OnSaveDocument(CDocument* doc)
    {
    }

    internal static void OnOpenDocument(CDocument* doc)
    {
    }

    internal static void OnDocumentFinished(CDocument* doc)
    {
    }

    internal static void* GetAdapterTarget(CDocument.CDocumentAdapter* adapter)
    {
        // Returns the pointer stored at offset 8 of the adapter.
        return (void*)*(int*)((byte*)adapter + 8);
    }

    internal static void AllocateHeapByteBuffer(ATL.ByteStringBuffer* buffer, uint nBytes)
    {
        sbyte* memory = (sbyte*)malloc(nBytes);
        // A null result goes to ThrowOleFailure with the code that it turns into a memory
        // exception.
        if (memory == null)
        {
            ThrowOleFailure(-2147024882);
        }
        *(int*)buffer = (int)memory;
    }

    internal static sbyte* AllocateByteBuffer(ATL.ByteStringBuffer* buffer, uint nElements)
    {
        // The size is computed in 64 bits before it is narrowed, and a negative hr goes to
        // ThrowOleFailure.
        ulong requested = nElements;
        uint size = 0u;
        int hr;
        if (requested > uint.MaxValue)
        {
            hr = -2147024362;
        }
        else
        {
            size = (uint)requested;
            hr = 0;
        }
        if (hr < 0)
        {
            ThrowOleFailure(hr);
        }
        // Sizes up to 128 bytes use the inline area that starts 4 bytes into the buffer object,
        // right after the pointer field. Larger sizes are allocated on the heap.
        if (size > 128u)
        {
            AllocateHeapByteBuffer(buffer, size);
        }
        else
        {
            *(int*)buffer = (int)((byte*)buffer + 4);
        }
        return (sbyte*)*(int*)buffer;
    }

    internal static void AllocateHeapWideBuffer(ATL.WideStringBuffer* buffer, uint nBytes)
    {
        char* memory = (char*)malloc(nBytes);
        if (memory == null)
        {
            ThrowOleFailure(-2147024882);
        }
        *(int*)buffer = (int)memory;
    }

    internal static char* AllocateWideBuffer(ATL.WideStringBuffer* buffer, uint nElements)
    {
        // The element count is doubled in 64 bits, so an overflow is caught: 2147483648 chars
        // gives 4294967296 bytes, which exceeds uint.MaxValue and makes hr negative. Likewise 64
        // chars is 128 bytes and stays inline, while 65 chars is 130 bytes and goes to malloc.
        ulong requested = nElements * 2ul;
        uint size = 0u;
        int hr;
        if (requested > uint.MaxValue)
        {
            hr = -2147024362;
        }
        else
        {
            size = (uint)requested;
            hr = 0;
        }
        if (hr < 0)
        {
            ThrowOleFailure(hr);
        }
        if (size > 128u)
        {
            AllocateHeapWideBuffer(buffer, size);
        }
        else
        {
            *(int*)buffer = (int)((byte*)buffer + 4);
        }
        return (char*)*(int*)buffer;
    }

    internal static void FreeHeapWideBuffer(ATL.WideStringBuffer* buffer)
    {
        free((void*)*(int*)buffer);
    }

    internal static void ReleaseWideBuffer(ATL.WideStringBuffer* buffer)
    {
        // Frees only when the pointer field no longer points at the inline area at buffer + 4, so
        // inline storage is never passed to free.
        if ((nint)(*(int*)buffer) != (nint)buffer + 4)
        {
            FreeHeapWideBuffer(buffer);
        }
    }

    internal static void FreeHeapByteBuffer(ATL.ByteStringBuffer* buffer)
    {
        free((void*)*(int*)buffer);
    }

    internal static void ReleaseByteBuffer(ATL.ByteStringBuffer* buffer)
    {
        if ((nint)(*(int*)buffer) != (nint)buffer + 4)
        {
            FreeHeapByteBuffer(buffer);
        }
    }

    internal static int GetModifiedFlag(CDocument* doc)
    {
        // Offset 72 is the same field that SetModifiedFlag writes.
        return *(int*)((byte*)doc + 72);
    }

    internal static std.TreeNode* CreateTreeNodeHead(std.TreeAllocator* _Al)
    {
        // Builds a 24-byte node whose three links at offsets 0, 4 and 8 all point to itself. Bytes
        // 12 and 13 are set to 1, and a nonzero byte 13 is where the node-freeing loops stop.
        void* node = @new(24u);
        *(int*)node = (int)node;
        *(int*)((byte*)node + 4) = (int)node;
        *(int*)((byte*)node + 8) = (int)node;
        *((byte*)node + 12) = 1;
        *((byte*)node + 13) = 1;
        return (std.TreeNode*)node;
    }

    internal static void FreeTreeHead(std.TreeHead* head)
    {
        int node = *(int*)((byte*)head + 4);
        // A zero pointer at offset 4 means there is no node, and nothing is freed.
        if (node != 0)
        {
            delete((void*)node, 24u);
        }
    }

    internal static void ResetTreeHead(std.TreeHead* head)
    {
        *(int*)((byte*)head + 4) = 0;
        // The slot is zeroed before allocating, so if @new throws, the slot holds zero rather than
        // the old pointer.
        void* node = @new(24u);
        *(int*)((byte*)head + 4) = (int)node;
    }

    internal static void DestroyTreeNodes(std.TreeBase* tree, std.TreeAllocator* _Al, std.TreeNode* _Rootnode)
    {
        // Loops until it reaches a node whose byte 13 is nonzero. Each pass first recurses into
        // the link at offset 8, then moves to the link at offset 0 and frees the node it just
        // left, so a node is freed only after its offset-8 subtree has been freed.
        while (*((byte*)_Rootnode + 13) == 0)
        {
            DestroyTreeNodes(tree, _Al, (std.TreeNode*)*(int*)((byte*)_Rootnode + 8));
            std.TreeNode* current = _Rootnode;
            _Rootnode = (std.TreeNode*)*(int*)_Rootnode;
            FreeTreeNode(_Al, current);
        }
    }

    internal static void ClearTree(std.TreeBase.TreeRootLink* link)
    {
        // A zero first field means there is nothing to clear. Otherwise the tree, allocator and
        // root node are read from offsets 0, 4 and 8 of the link.
        if (*(int*)link != 0)
        {
            DestroyTreeNodes(
                (std.TreeBase*)*(int*)link,
                (std.TreeAllocator*)*(int*)((byte*)link + 4),
                (std.TreeNode*)*(int*)((byte*)link + 8));
        }
    }

    internal static void EraseTreeNodes(std.TreeBase* tree, std.TreeAllocator* _Al, std.TreeNode* _Rootnode)
    {
        while (*((byte*)_Rootnode + 13) == 0)
        {
            EraseTreeNodes(tree, _Al, (std.TreeNode*)*(int*)((byte*)_Rootnode + 8));
            std.TreeNode* current = _Rootnode;
            _Rootnode = (std.TreeNode*)*(int*)_Rootnode;
            FreeTreeNode(_Al, current);
        }
    }

    internal static void FreeTreeNode(std.TreeAllocator* _Al, std.TreeNode* _Ptr)
    {
        // The size 24 matches the node size that CreateTreeNodeHead allocates.
        delete((void*)_Ptr, 24u);
    }

    internal static void ReleaseDataObject(COleDataObject* dataObject)
    {
        cek(dataObject);
    }

    internal static CPoint* CenterPoint(CRect* rect, CPoint* result)
    {
        *(int*)result = (*(int*)((byte*)rect + 8) + *(int*)rect) / 2;
        *(int*)((byte*)result + 4) = (*(int*)((byte*)rect + 12) + *(int*)((byte*)rect + 4)) / 2;
        return result;
    }

    internal static CVarDef* CopyVarDefinition(CVarDef* target, CVarDef* source)
    {
        // The first 16 bytes are copied as four raw ints. The six text fields at offsets 16
        // through 36 are each assigned through bze instead of being copied bit for bit. The byte
        // at 40 and the int at 44 follow.
        for (int offset = 0; offset < 16; offset += 4)
        {
            *(int*)((byte*)target + offset) = *(int*)((byte*)source + offset);
        }
        for (int offset = 16; offset <= 36; offset += 4)
        {
            bze((ATL.TextField*)((byte*)target + offset), (ATL.TextField*)((byte*)source + offset));
        }
        *((byte*)target + 40) = *((byte*)source + 40);
        *(int*)((byte*)target + 44) = *(int*)((byte*)source + 44);
        return target;
    }

    internal static CPoint* NegatePoint(CPoint* point, CPoint* result)
    {
        *(int*)result = -*(int*)point;
        *(int*)((byte*)result + 4) = -*(int*)((byte*)point + 4);
        return result;
    }

    internal static CSize* SetSize(CSize* size, int initCX, int initCY)
    {
        *(int*)size = initCX;
        *(int*)((byte*)size + 4) = initCY;
        return size;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetNamedNumber(CDivMarkup* markup, sbyte* szName, int lData)
    {
        // lData is reinterpreted as unsigned, so -1 reaches bho as 4294967295.
        return bho(markup, szName, (uint)lData);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SetNamedString(CDivMarkup* markup, sbyte* szName, sbyte* szData)
    {
        // Both trailing flags passed to cgx are false.
        return cgx((CMarkup*)markup, szName, szData, false, false);
    }

    internal static void SetModifiedFlag(CDocument* doc, int bModified)
    {
        *(int*)((byte*)doc + 72) = bModified;
    }

    internal static CPoint* SetPoint(CPoint* point, int initX, int initY)
    {
        *(int*)point = initX;
        *(int*)((byte*)point + 4) = initY;
        return point;
    }

    internal static void CleanupExceptionLink(AFX_EXCEPTION_LINK* link)
    {
        AfxTryCleanup();
    }

    internal static CSize* SetSizeZero(CSize* size)
    {
        *(int*)size = 0;
        *(int*)((byte*)size + 4) = 0;
        return size;
    }

    internal static void ThrowOleFailure(int hr)
    {
        // Only the out-of-memory code becomes a memory exception, because AfxThrowMemoryException
        // throws; every other code reaches AfxThrowOleException.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static CRuntimeClass* GetEditorViewRuntimeClass()
    {
        return cjb();
    }

    internal static AFX_MSGMAP* GetEditorMessageMap(CLDEditorView* view)
    {
        return bif();
    }

    internal static void ShowLadderDiagramReport(CLDEditorView* view)
    {
        // The document pointer comes from offset 128 of the view. The final false here is the only
        // argument that differs from PrintLadderDiagramReport, which passes true.
        CLDDoc* doc = (CLDDoc*)*(int*)((byte*)view + 128);
        new EZLadder.LdReports2(view, doc, EZLadder.LdReports2.ReportType.LadderDiagram, false).ShowReport();
    }

    internal static void PrintLadderDiagramReport(CLDEditorView* view)
    {
        CLDDoc* doc = (CLDDoc*)*(int*)((byte*)view + 128);
        new EZLadder.LdReports2(view, doc, EZLadder.LdReports2.ReportType.LadderDiagram, true).ShowReport();
    }

    internal static void ShowEditorContextMenu(CLDEditorView* view)
    {
        // The point passed to bmx is copied from offset 220 of the view.
        bmx((CLDView*)view, 0u, *(CPoint*)((byte*)view + 220));
    }

    internal static void ShowVariableDefinitionsReport(CLDEditorView* view)
    {
        try
        {
            // The report draws through a Graphics created from the view's handle at offset 32. Any
            // exception while building or showing the report is shown in a message box.
            IntPtr hwnd = new IntPtr(*(int*)((byte*)view + 32));
            CLDDoc* doc = (CLDDoc*)*(int*)((byte*)view + 128);
            new EZLadder.LdReports2(Graphics.FromHwnd(hwnd), doc, EZLadder.LdReports2.ReportType.VariableDefinitions).ShowReport();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    internal static void ShowCrossReferenceReport(CLDEditorView* view)
    {
        try
        {
            IntPtr hwnd = new IntPtr(*(int*)((byte*)view + 32));
            CLDDoc* doc = (CLDDoc*)*(int*)((byte*)view + 128);
            new EZLadder.LdReports2(Graphics.FromHwnd(hwnd), doc, EZLadder.LdReports2.ReportType.CrossReferenceReport).ShowReport();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    internal static void InvalidateEditorView(CLDEditorView* view)
    {
        // Runs only bev, whereas RefreshAllViews goes through UpdateDocumentViews, which calls bev
        // and then beb.
        bev((CLDDoc*)*(int*)((byte*)view + 128), (CLDView*)view);
    }

    internal static void RefreshAllViews(CLDEditorView* view)
    {
        UpdateDocumentViews((CLDDoc*)*(int*)((byte*)view + 128), (CLDView*)view);
    }

    internal static void OnEditorIdle(CLDEditorView* view)
    {
    }

    internal static void InvalidateEditorViewAgain(CLDEditorView* view)
    {
        bev((CLDDoc*)*(int*)((byte*)view + 128), (CLDView*)view);
    }

    internal static void UpdateAllEditorViews(CLDEditorView* view)
    {
        UpdateDocumentViews((CLDDoc*)*(int*)((byte*)view + 128), (CLDView*)view);
    }

    internal static void ExecuteEditorCommandOne(CLDEditorView* view)
    {
        // Sends command 32809 through azu on the shared gDllObj, then runs bni on the view. The
        // next two methods differ only in their ids, 32810 and 32811.
        azu(gDllObj, 32809u, 0);
        bni((CLDView*)view);
    }

    internal static void ExecuteEditorCommandTwo(CLDEditorView* view)
    {
        azu(gDllObj, 32810u, 0);
        bni((CLDView*)view);
    }

    internal static void ExecuteEditorCommandThree(CLDEditorView* view)
    {
        azu(gDllObj, 32811u, 0);
        bni((CLDView*)view);
    }

    internal static void RefreshEditorLayout(CLDEditorView* view)
    {
        bey((CLDDoc*)*(int*)((byte*)view + 128), (CLDView*)view);
    }

    internal static void ExecuteEditorCommandFour(CLDEditorView* view)
    {
        // bmk runs before command 32771 is sent, followed by bni, as in the other command methods.
        bmk((CLDView*)view);
        azu(gDllObj, 32771u, 0);
        bni((CLDView*)view);
    }

    internal static void ShowObjectInformation(CLDEditorView* view)
    {
        new EZLadder.ObjectInformationForm().ShowDialog();
    }

    internal static CObject* CreateMonitorView()
    {
        CLDMonitorView* memory = (CLDMonitorView*)@new(560u);
        CLDMonitorView* view = null;
        // Same allocate, construct, free-on-throw pattern, using 560 bytes and bjv.
        try
        {
            if (memory != null)
            {
                view = bjv(memory);
            }
        }
        catch
        {
            FreeMemory(memory);
            throw;
        }
        return (CObject*)view;
    }

    internal static CRuntimeClass* GetMonitorViewRuntimeClass()
    {
        return cjb();
    }

    internal static AFX_MSGMAP* GetMonitorMessageMap(CLDMonitorView* view)
    {
        return bjz();
    }

    internal static void OnMonitorSize(CLDMonitorView* view, uint nType, int cx, int cy)
    {
        // Passes the size message straight through to bnv.
        bnv((CLDView*)view, nType, cx, cy);
    }

    internal static void OnMonitorMouseEvent(CLDMonitorView* view, uint nFlags, CPoint point)
    {
    }

    [SecuritySafeCritical]
    internal static Telvotec.EZLadder.Windows.Monitor.WatchListWindow GetWatchListWindowFromHandle(WatchListHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.EZLadder.Windows.Monitor.WatchListWindow)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeWatchListHandle(WatchListHandle* handle)
    {
        // Same release pattern as FreeTargetHandle: free the GCHandle, then zero the slot.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static string GetStringFromHandle(StringHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (string)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreePacketHandle(PacketHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        gcHandle.Free();
        *(int*)handle = 0;
    }

    [SecuritySafeCritical]
    internal static Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket ReadPacketFromHandle(PacketHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Telvotec.Communications.TelvotecEZLadder.TelvotecEZLadderPacket)gcHandle.Target;
    }

    internal static void UnlockSection(CSingleLock* singleLock)
    {
        cjw(singleLock);
    }

    internal static void FreeTreeRoot(std.TreeRootHolder* holder)
    {
        blo(holder);
    }

    internal static void CreateTreeRoot(std.TreeRootHolder* holder)
    {
        // Allocates a 116-byte node, points its first two fields at itself, and stores it in the
        // holder. FreeTreeRootNode releases nodes with the same size.
        void* node = @new(116u);
        *(int*)node = (int)node;
        *(int*)((byte*)node + 4) = (int)node;
        *(int*)holder = (int)node;
    }

    internal static void FreeTreeRootNode(std.TreeAllocatorB* _Al, std.TreeNodeB* _Ptr)
    {
        delete((void*)_Ptr, 116u);
    }
}

/*
 * Gives an MFC/C++ style target plugin its native-side helpers: checked iterators and tree
 * teardown for several standard-library containers, GCHandle slots that tie native structs to
 * managed objects, and the feature table for a PLCHIP PXX target. Containers, iterators and nodes
 * are raw memory at fixed offsets with 4-byte pointers, so each helper depends on the same layout:
 * iterator owner at 0 and node at 4, node links at 0, 4 and 8, and node payload at 12. The feature
 * queries reach the managed PlchipConfig through a handle stored at offset 64 of the target-info
 * struct. The file also holds thin list-control and combo-box wrappers over SendMessageA and the
 * DLL attach and detach hooks.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Compares two iterators by their node pointers at offset 4. It first reports an invalid
    /// parameter if the left iterator has no owner at offset 0 or if the two owners differ, so
    /// iterators from different containers are never silently compared.
    /// </summary>
    internal static bool ejp(std.qu.const_iterator* d, std.qu.const_iterator* _Right)
    {
        int num = (int)(*(uint*)d);
        if ((byte)((num == 0) ? 1u : 0) != 0 || (uint)num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((nint)d + 4) == *(uint*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns the address of byte 20 of the node, one byte before the flag that the teardown loops
    /// test at offset 21.
    /// </summary>
    internal static sbyte* ejq(std.ri._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 20);
    }

    /// <summary>
    /// Returns the address of the node's link field at offset 4.
    /// </summary>
    internal static std.ri._Node** ejr(std.ri._Node* _Pnode)
    {
        return (std.ri._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// Frees only the node's memory; the payload must already be destroyed, as elg does through
    /// els.
    /// </summary>
    internal static void ejz(std.sa* d, std.ri._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static sbyte* eka(std.rj._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 20);
    }

    internal static std.rj._Node** ekb(std.rj._Node* _Pnode)
    {
        return (std.rj._Node**)((nint)_Pnode + 4);
    }

    internal static void ekj(std.sc* d, std.rj._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Builds an iterator in d: clears the owner, stores the node at offset 4, then copies the
    /// container's first word into the owner slot. A null container is reported before that read.
    /// </summary>
    internal static std.qt.const_iterator* ekk(std.qt.const_iterator* d, std.ri._Node* _Pnode, std.qt* _Plist)
    {
        *(int*)d = 0;
        *(int*)((nint)d + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = *(int*)_Plist;
        return d;
    }

    /// <summary>
    /// Dereferences a checked iterator. It reports an invalid parameter when there is no owner, or
    /// when the node equals the pointer found at offset 24 of the block cpy returns. Otherwise it
    /// returns the payload at node + 12.
    /// </summary>
    internal static std.ra* ekl(std.qt.const_iterator* d)
    {
        int num = (*(int*)d != 0) ? 1 : 0;
        if (num == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((nint)d + 4) == *(int*)((nint)cpy((std._Iterator_base_aux*)d) + 24))
        {
            _invalid_parameter_noinfo();
        }
        return (std.ra*)(*(int*)((nint)d + 4) + 12);
    }

    /// <summary>
    /// Same construction as ekk, for the other list's iterator and node types.
    /// </summary>
    internal static std.qu.const_iterator* ekm(std.qu.const_iterator* d, std.rj._Node* _Pnode, std.qu* _Plist)
    {
        *(int*)d = 0;
        *(int*)((nint)d + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = *(int*)_Plist;
        return d;
    }

    /// <summary>
    /// Same checks as ekl; returns the node payload at offset 12 as a std.qy.
    /// </summary>
    internal static std.qy* ekn(std.qu.const_iterator* d)
    {
        int num = (*(int*)d != 0) ? 1 : 0;
        if (num == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((nint)d + 4) == *(int*)((nint)cpy((std._Iterator_base_aux*)d) + 24))
        {
            _invalid_parameter_noinfo();
        }
        return (std.qy*)(*(int*)((nint)d + 4) + 12);
    }

    /// <summary>
    /// Frees a subtree. For each node it recurses into the link at offset 8, moves to the link at
    /// offset 0, destroys the payload (els), then deletes the node. The walk stops at any node
    /// whose byte at offset 21 is nonzero, and such a node is never freed here.
    /// </summary>
    internal static void elc(std.qt* d, std.ri._Node* _Rootnode)
    {
        std.ri._Node* ptr = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 21) == 0)
        {
            do
            {
                elc(d, (std.ri._Node*)(*(int*)((nint)ptr + 8)));
                ptr = *(std.ri._Node**)ptr;
                els(_Rootnode);
                delete(_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((nint)ptr + 21) == 0);
        }
    }

    /// <summary>
    /// Destroys the payload without freeing the node; ejz frees the memory afterwards.
    /// </summary>
    internal static void elg(std.sa* d, std.ri._Node* _Ptr)
    {
        els(_Ptr);
    }

    /// <summary>
    /// Same subtree teardown as elc for std.rj nodes, with elt destroying each payload.
    /// </summary>
    internal static void elh(std.qu* d, std.rj._Node* _Rootnode)
    {
        std.rj._Node* ptr = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 21) == 0)
        {
            do
            {
                elh(d, (std.rj._Node*)(*(int*)((nint)ptr + 8)));
                ptr = *(std.rj._Node**)ptr;
                elt(_Rootnode);
                delete(_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((nint)ptr + 21) == 0);
        }
    }

    internal static void ell(std.sc* d, std.rj._Node* _Ptr)
    {
        elt(_Ptr);
    }

    /// <summary>
    /// Attaches a new one-word proxy block to container d. The block stores d, and d's first word
    /// stores the block, so iterators built by ekk-style helpers can copy it as their owner. If cpz
    /// returns null, d's proxy becomes null. If the write throws, the block is freed and the
    /// exception rethrown. _Al is not read.
    /// </summary>
    internal static std.rr* elm(std.rr* d, std.rk* _Al)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.rr**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    /// <summary>
    /// Same proxy setup as elm for a std.rz container.
    /// </summary>
    internal static std.rz* eln(std.rz* d, std.rs* _Al)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.rz**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    /// <summary>
    /// Destroys the payload at node + 12 by handing it to evq as a string.
    /// </summary>
    internal static void els(std.ri._Node* d)
    {
        std.ra* t = (std.ra*)((nint)d + 12);
        evq((ATL.bv*)t);
    }

    internal static void elt(std.rj._Node* d)
    {
        std.qy* t = (std.qy*)((nint)d + 12);
        evq((ATL.bv*)t);
    }

    /// <summary>
    /// Reads the GCHandle stored in the slot and casts its target to PlchipConfig. The cast throws
    /// if the handle holds another type.
    /// </summary>
    internal static VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig emc(hh* d)
    {
        return (VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig)GCHandle.FromIntPtr(*(nint*)d).Target;
    }

    /// <summary>
    /// Allocates a handle with no target; enc fills it later and enb must free it.
    /// </summary>
    [DebuggerStepThrough]
    internal static hf* ena(hf* d)
    {
        *(nint*)d = (nint)GCHandle.Alloc(null);
        return d;
    }

    /// <summary>
    /// Frees the handle and clears the slot, so the slot must not be read through end or enc
    /// afterwards.
    /// </summary>
    [DebuggerStepThrough]
    internal static void enb(hf* d)
    {
        GCHandle.FromIntPtr(*(nint*)d).Free();
        *(int*)d = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle without allocating a new one.
    /// </summary>
    [DebuggerStepThrough]
    internal static hf* enc(hf* d, VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.DeviceTypeList t)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(nint*)d);
        handle.Target = t;
        return d;
    }

    /// <summary>
    /// Returns the DeviceTypeList held by the handle; this is null if enc was never called after
    /// ena.
    /// </summary>
    internal static VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.DeviceTypeList end(hf* d)
    {
        return (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.DeviceTypeList)GCHandle.FromIntPtr(*(nint*)d).Target;
    }

    internal static Telvotec.LDDLL.DeviceSettings ene(hg* d)
    {
        return (Telvotec.LDDLL.DeviceSettings)GCHandle.FromIntPtr(*(nint*)d).Target;
    }

    /// <summary>
    /// Constant for this target; d is not read. The same holds for enj, enk and enl.
    /// </summary>
    internal static double eni(CPLCHIP_PXX_TargetFunctionInfo* d)
    {
        return 1.0;
    }

    internal static double enj(CPLCHIP_PXX_TargetFunctionInfo* d)
    {
        return 1.0;
    }

    internal static uint enk(CPLCHIP_PXX_TargetFunctionInfo* d)
    {
        return 78u;
    }

    internal static uint enl(CPLCHIP_PXX_TargetFunctionInfo* d)
    {
        return 250u;
    }

    /// <summary>
    /// Answers whether a function id is supported. A nonzero answer from the base eye lookup wins.
    /// Listed fixed ids give 1. Feature ids give 1 if the PlchipConfig found through cvk with the
    /// value at offset 64 has the matching device or class selected, and 4096 if not. Every other
    /// id gives 0, as do feature ids when the plchips list is null or the offset-64 value is zero.
    /// For example, id 945 returns 1 only when class "Rtc" is selected.
    /// </summary>
    internal static uint enu(CPLCHIP_PXX_TargetFunctionInfo* d, uint dwId)
    {
        uint num = eye((CTargetFunctionInfo*)d, dwId);
        if (num != 0)
        {
            return num;
        }
        switch (dwId)
        {
            case 240u:
            case 241u:
            case 260u:
            case 261u:
            case >= 512u and <= 534u:
            case 736u:
            case >= 768u and <= 774u:
            case >= 800u and <= 811u:
            case >= 864u and <= 867u:
            case >= 896u and <= 900u:
            case 928u:
            case 929u:
            case >= 2048u and <= 2055u:
            case >= 4097u and <= 4101u:
            case 131095u:
                return 1u;
            case 2056u:
            // Both EEProm ids share one test; each later feature case repeats this same null and
            // zero guard.
            case 2057u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num3 = (uint)(*(int*)((nint)d + 64));
                    if (num3 != 0)
                    {
                        var plchipConfig = cvk(num3);
                        return plchipConfig.IsDeviceClassNameSelected("EEProm") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 944u:
            case 945u:
            case 946u:
            case 947u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num6 = (uint)(*(int*)((nint)d + 64));
                    if (num6 != 0)
                    {
                        var plchipConfig = cvk(num6);
                        return plchipConfig.IsDeviceClassNameSelected("Rtc") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131078u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num2 = (uint)(*(int*)((nint)d + 64));
                    if (num2 != 0)
                    {
                        var plchipConfig = cvk(num2);
                        return plchipConfig.IsDeviceClassNameSelected("SerialPrint") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131079u:
            case 131080u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num4 = (uint)(*(int*)((nint)d + 64));
                    if (num4 != 0)
                    {
                        // LCD and KEYPAD go through IsDeviceSelected by device name; most other
                        // features use IsDeviceClassNameSelected.
                        var plchipConfig = cvk(num4);
                        return plchipConfig.IsDeviceSelected("LCD") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131081u:
            case 131097u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num7 = (uint)(*(int*)((nint)d + 64));
                    if (num7 != 0)
                    {
                        var plchipConfig = cvk(num7);
                        return plchipConfig.IsDeviceSelected("KEYPAD") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131086u:
            case 131087u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num8 = (uint)(*(int*)((nint)d + 64));
                    if (num8 != 0)
                    {
                        var plchipConfig = cvk(num8);
                        return plchipConfig.IsDeviceClassNameSelected("OptiCAN") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131091u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num9 = (uint)(*(int*)((nint)d + 64));
                    if (num9 != 0)
                    {
                        var plchipConfig = cvk(num9);
                        return plchipConfig.IsDeviceSelected("Modbus Slave") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131092u:
            case 131093u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num5 = (uint)(*(int*)((nint)d + 64));
                    if (num5 != 0)
                    {
                        var plchipConfig = cvk(num5);
                        return plchipConfig.IsDeviceClassNameSelected("PWM") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131094u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num10 = (uint)(*(int*)((nint)d + 64));
                    if (num10 != 0)
                    {
                        var plchipConfig = cvk(num10);
                        return plchipConfig.IsDeviceClassNameSelected("TimerCounter") ? 1u : 4096u;
                    }
                }
                return 0u;
            case 131096u:
                if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
                {
                    uint num11 = (uint)(*(int*)((nint)d + 64));
                    if (num11 != 0)
                    {
                        var plchipConfig = cvk(num11);
                        return plchipConfig.IsDeviceClassNameSelected("ModbusMaster") ? 1u : 4096u;
                    }
                }
                return 0u;
            default:
                return 0u;
        }
    }

    /// <summary>
    /// When the byte at offset 32 is nonzero, only the attribute values 2, 4, 8 and 0x40 are
    /// accepted, and the device selection is ignored. Otherwise the attribute is ignored and the
    /// answer is whether OptiCAN is selected. It is false when the plchips list is null or the
    /// offset-64 value is zero.
    /// </summary>
    internal static bool enw(CPLCHIP_PXX_TargetFunctionInfo* d, uint varAttrib)
    {
        uint num = (uint)(*(byte*)((nint)d + 32));
        if (num != 0)
        {
            return varAttrib == 2u || varAttrib == 4u || varAttrib == 8u || varAttrib == 0x40u;
        }
        if ((object)VelvoVex.PLCHIP_PXX_Hardware._Plchips.plchips != null)
        {
            uint num3 = (uint)(*(int*)((nint)d + 64));
            if (num3 != 0)
            {
                var plchipConfig = cvk(num3);
                return plchipConfig.IsDeviceClassNameSelected("OptiCAN");
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike enw, this has no guards. The slot at offset 64 must point to a live PlchipConfig
    /// handle, because emc dereferences it directly.
    /// </summary>
    internal static bool enz(CPLCHIP_PXX_TargetFunctionInfo* d)
    {
        return emc(*(hh**)((nint)d + 64)).IsDeviceClassNameSelected("OptiCAN");
    }

    /// <summary>
    /// Stores a new handle to t in the slot; eob has no matching free in this file.
    /// </summary>
    internal static hg* eob(hg* d, Telvotec.LDDLL.DeviceSettings t)
    {
        *(nint*)d = (nint)GCHandle.Alloc(t);
        return d;
    }

    /// <summary>
    /// Allocates the handle that emc reads and eod frees.
    /// </summary>
    internal static hh* eoc(hh* d, VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig t)
    {
        *(nint*)d = (nint)GCHandle.Alloc(t);
        return d;
    }

    [DebuggerStepThrough]
    internal static void eod(hh* d)
    {
        GCHandle.FromIntPtr(*(nint*)d).Free();
        *(int*)d = 0;
    }

    [DebuggerStepThrough]
    internal static hh* eoe(hh* d, VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig t)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(nint*)d);
        handle.Target = t;
        return d;
    }

    internal static CRuntimeClass* eof()
    {
        return exf();
    }

    internal static void eol(CPlcOnChipDeviceProperties* d, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* eom(CPlcOnChipDeviceProperties* d)
    {
        return eon();
    }

    /// <summary>
    /// Hands the current element count (offset 8) to ezx as the index for newElement, then returns
    /// that same count.
    /// </summary>
    internal static int eor(CStringArray* d, ATL.bv* newElement)
    {
        int num = (int)(*(uint*)((nint)d + 8));
        ezx(d, num, newElement);
        return num;
    }

    /// <summary>
    /// pos holds an item index plus one. It steps to the next item with flag 2 after the current
    /// one and stores that index plus one back. If pos is 3, item 2 is returned; if no later item
    /// matches, eot gives -1 and pos becomes 0.
    /// </summary>
    internal static int eos(CListCtrl* d, __POSITION** pos)
    {
        uint num = (uint)(*(int*)pos - 1);
        *(int*)pos = eot(d, (int)num, 2) + 1;
        return (int)num;
    }

    /// <summary>
    /// Sends the list control's window (handle at offset 32) a next-item query with nItem as the
    /// starting item and nFlags as the match flags.
    /// </summary>
    internal static int eot(CListCtrl* d, int nItem, int nFlags)
    {
        return (int)SendMessageA(*(HWND__**)((nint)d + 32), 4108u, (uint)nItem, (ushort)nFlags);
    }

    /// <summary>
    /// Starting from -1 finds the first item with flag 2. Adding 1 maps "none found" (-1) to a null
    /// position, the value eos uses to end its loop.
    /// </summary>
    internal static __POSITION* eou(CListCtrl* d)
    {
        return (__POSITION*)(eot(d, -1, 2) + 1);
    }

    /// <summary>
    /// Checks 0 &lt;= nIndex &lt; count (offset 8), then returns data (offset 4) + nIndex * 4. For
    /// example, index 2 yields data + 8. Out-of-range indexes throw through
    /// AfxThrowInvalidArgException, so the null return is not reached when that call throws.
    /// </summary>
    internal static ATL.bv* eov(CStringArray* d, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)d + 8))
        {
            return (ATL.bv*)(*(uint*)((nint)d + 4) + (uint)nIndex * 4u);
        }
        AfxThrowInvalidArgException();
        return null;
    }

    internal static CRuntimeClass* eow()
    {
        return exf();
    }

    internal static void epc(CPlcOnChipTargetFunctionPropertiesDlg* d, CDataExchange* pDX)
    {
    }

    internal static AFX_MSGMAP* epd(CPlcOnChipTargetFunctionPropertiesDlg* d)
    {
        return epe();
    }

    /// <summary>
    /// Searches the combo list for an entry starting with lpszString after index nStartAfter; the
    /// string pointer is passed as a 32-bit value.
    /// </summary>
    internal static int epn(CComboBox* d, int nStartAfter, sbyte* lpszString)
    {
        return (int)SendMessageA(*(HWND__**)((nint)d + 32), 332u, (uint)nStartAfter, (int)lpszString);
    }

    /// <summary>
    /// Sets the current selection to nSelect.
    /// </summary>
    internal static int epo(CComboBox* d, int nSelect)
    {
        return (int)SendMessageA(*(HWND__**)((nint)d + 32), 334u, (uint)nSelect, 0);
    }

    /// <summary>
    /// Returns the index of the current selection.
    /// </summary>
    internal static int epp(CComboBox* d)
    {
        return (int)SendMessageA(*(HWND__**)((nint)d + 32), 327u, 0u, 0);
    }

    /// <summary>
    /// Returns the number of selected items in the list control.
    /// </summary>
    internal static uint epq(CListCtrl* d)
    {
        return (uint)SendMessageA(*(HWND__**)((nint)d + 32), 4146u, 0u, 0);
    }

    /// <summary>
    /// Selects the first matching entry after nStartAfter and returns its index.
    /// </summary>
    internal static int epr(CComboBox* d, int nStartAfter, sbyte* lpszString)
    {
        return (int)SendMessageA(*(HWND__**)((nint)d + 32), 333u, (uint)nStartAfter, (int)lpszString);
    }

    /// <summary>
    /// Runs cleanup through ccj, and frees d only when bit 0 of e is set. That lets the same call
    /// serve both in-place destruction and deleting destruction.
    /// </summary>
    internal static void* eps(std.at* d, uint e)
    {
        std.av* ptr = (std.av*)d;
        ccj(ptr);
        if ((e & 1u) != 0)
        {
            delete(d);
        }
        return d;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Registers epv to run at exit through _atexit_m.
    /// </summary>
    internal static void epu()
    {
        _atexit_m((delegate*<void>)(&epv));
    }

    /// <summary>
    /// Copy chain: epy, epz, eqb and eqc each cast to their base and end in erj, which only
    /// attaches a fresh proxy to d; the contents of e are not read.
    /// </summary>
    internal static std.sr* epy(std.sr* d, std.sr* e)
    {
        std.sq* ptr = (std.sq*)d;
        erj(ptr, (std.sq*)e);
        return d;
    }

    internal static std.hz* epz(std.hz* d, std.hz* e)
    {
        epy((std.sr*)d, (std.sr*)e);
        return d;
    }

    /// <summary>
    /// Frees the block whose pointer is the first word of d; eqd reaches here for std.su.
    /// </summary>
    internal static void eqa(std.hz* d)
    {
        delete((void*)(*(int*)d));
    }

    internal static std.ss* eqb(std.ss* d, std.ss* e)
    {
        epz((std.hz*)d, (std.hz*)e);
        return d;
    }

    internal static std.su* eqc(std.su* d, std.su* e)
    {
        eqb((std.ss*)d, (std.ss*)e);
        return d;
    }

    internal static void eqd(std.su* d)
    {
        eqa((std.hz*)d);
    }

    /// <summary>
    /// Same copy chain as epy for the std.sv family, ending in esf.
    /// </summary>
    internal static std.sw* eqf(std.sw* d, std.sw* e)
    {
        std.sv* ptr = (std.sv*)d;
        esf(ptr, (std.sv*)e);
        return d;
    }

    internal static std.sx* eqg(std.sx* d, std.sx* e)
    {
        eqf((std.sw*)d, (std.sw*)e);
        return d;
    }

    internal static void eqh(std.sx* d)
    {
        delete((void*)(*(int*)d));
    }

    internal static std.sy* eqi(std.sy* d, std.sy* e)
    {
        eqg((std.sx*)d, (std.sx*)e);
        return d;
    }

    internal static std.sz* eqj(std.sz* d, std.sz* e)
    {
        eqi((std.sy*)d, (std.sy*)e);
        return d;
    }

    internal static void eqk(std.sz* d)
    {
        eqh((std.sx*)d);
    }

    internal static void eqq(CCommand* d)
    {
    }

    internal static sbyte* equ(std.hz._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 64);
    }

    /// <summary>
    /// Same subtree teardown as elc, for nodes whose flag byte sits at offset 65 and whose payload
    /// is destroyed by etc.
    /// </summary>
    internal static void erb(std.v* d, std.hz._Node* _Rootnode)
    {
        std.hz._Node* ptr = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 65) == 0)
        {
            do
            {
                erb(d, (std.hz._Node*)(*(int*)((nint)ptr + 8)));
                ptr = *(std.hz._Node**)ptr;
                etc(_Rootnode);
                delete(_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((nint)ptr + 65) == 0);
        }
    }

    /// <summary>
    /// Follows the pointer at offset 24 and returns the address of its field at offset 4.
    /// </summary>
    internal static std.hz._Node** erf(std.v* d)
    {
        return (std.hz._Node**)(*(int*)((nint)d + 24) + 4);
    }

    /// <summary>
    /// Same proxy setup as elm; _Al is not read.
    /// </summary>
    internal static std.sq* erj(std.sq* d, std.ta* _Al)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.sq**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    [SpecialName]
    internal static std.sq* erj(std.sq* d, std.sq* _Right)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.sq**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    /// <summary>
    /// This node type has a 764-byte payload, so its flag bytes sit at 776 and 777; erw tests the
    /// byte at 777.
    /// </summary>
    internal static sbyte* erk(std.sx._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 776);
    }

    internal static sbyte* erl(std.sx._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 777);
    }

    /// <summary>
    /// erm, ern and ero return the three link fields at offsets 0, 4 and 8 that the teardown walk
    /// follows.
    /// </summary>
    internal static std.sx._Node** erm(std.sx._Node* _Pnode)
    {
        return (std.sx._Node**)_Pnode;
    }

    internal static std.sx._Node** ern(std.sx._Node* _Pnode)
    {
        return (std.sx._Node**)((nint)_Pnode + 4);
    }

    internal static std.sx._Node** ero(std.sx._Node* _Pnode)
    {
        return (std.sx._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Same subtree teardown as elc for std.sx nodes, using etd to destroy each payload.
    /// </summary>
    internal static void erw(std.x* d, std.sx._Node* _Rootnode)
    {
        std.sx._Node* ptr = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 777) == 0)
        {
            do
            {
                erw(d, (std.sx._Node*)(*(int*)((nint)ptr + 8)));
                ptr = *(std.sx._Node**)ptr;
                etd(_Rootnode);
                delete(_Rootnode);
                _Rootnode = ptr;
            }
            while (*(sbyte*)((nint)ptr + 777) == 0);
        }
    }

    /// <summary>
    /// Same as erf for the std.x container.
    /// </summary>
    internal static std.sx._Node** esb(std.x* d)
    {
        return (std.sx._Node**)(*(int*)((nint)d + 24) + 4);
    }

    /// <summary>
    /// Same proxy setup as elm; neither _Al nor _Right in the overload below is read.
    /// </summary>
    internal static std.sv* esf(std.sv* d, std.ti* _Al)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.sv**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    [SpecialName]
    internal static std.sv* esf(std.sv* d, std.sv* _Right)
    {
        void* ptr = cpz(1u, 0);
        void* ptr2 = ptr;
        std._Aux_cont* ptr3;
        try
        {
            if (ptr != null)
            {
                *(std.sv**)ptr = d;
                ptr3 = (std._Aux_cont*)ptr;
            }
            else
            {
                ptr3 = null;
            }
        }
        catch
        {
            delete(ptr2, ptr);
            throw;
        }
        *(std._Aux_cont**)d = ptr3;
        return d;
    }

    /// <summary>
    /// Destroys the stObjectInfo stored 4 bytes into the entry.
    /// </summary>
    internal static void esi(std.tj* d)
    {
        esh((stObjectInfo*)((nint)d + 4));
    }

    internal static void esj(stLdIO* d)
    {
        evq((ATL.bv*)d);
    }

    internal static void esk(stFunctionIo* d)
    {
        evq((ATL.bv*)d);
    }

    internal static void esl(std.th* d, std.hz._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void esm(std.th* d, std.hz._Node* _Ptr)
    {
        etc(_Ptr);
    }

    internal static void esn(std.tk* d, std.sx._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static void eso(std.tk* d, std.sx._Node* _Ptr)
    {
        etd(_Ptr);
    }

    /// <summary>
    /// Same iterator construction as ekk, for std.x.
    /// </summary>
    internal static std.x.const_iterator* esq(std.x.const_iterator* d, std.sx._Node* _Pnode, std.x* _Plist)
    {
        *(int*)d = 0;
        *(int*)((nint)d + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = *(int*)_Plist;
        return d;
    }

    /// <summary>
    /// Same owner-checked equality as ejp; ess negates it to give inequality.
    /// </summary>
    internal static bool esr(std.x.const_iterator* d, std.x.const_iterator* _Right)
    {
        int num = (int)(*(uint*)d);
        if ((byte)((num == 0) ? 1u : 0) != 0 || (uint)num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((nint)d + 4) == *(uint*)((nint)_Right + 4);
    }

    internal static bool ess(std.x.const_iterator* d, std.x.const_iterator* _Right)
    {
        return (byte)(!esr(d, _Right) ? 1u : 0) != 0;
    }

    [SpecialName]
    internal static std.tj* esw(std.tj* d, std.tj* e)
    {
        *(int*)d = *(int*)e;
        esv((stObjectInfo*)((nint)d + 4), (stObjectInfo*)((nint)e + 4));
        return d;
    }

    /// <summary>
    /// Destroys the node payload at offset 12; nodes are freed separately by esl or erb.
    /// </summary>
    internal static void etc(std.hz._Node* d)
    {
        esg((std.hy*)((nint)d + 12));
    }

    internal static void etd(std.sx._Node* d)
    {
        esi((std.tj*)((nint)d + 12));
    }

    /// <summary>
    /// Records whether the module is a DLL and its instance handle. When it is a DLL, it runs
    /// InternalDllMain with reason 1 (process attach); etf later uses the same stored values for
    /// the matching detach.
    /// </summary>
    internal static PostDllMain* ete(PostDllMain* d)
    {
        *(int*)d = 0;
        *(int*)d = AfxIsModuleDll();
        HINSTANCE__* hinstance = AfxGetInstanceHandleHelper();
        *(nint*)((nint)d + 4) = (nint)hinstance;
        if (*(int*)d != 0)
        {
            InternalDllMain(hinstance, 1u, null);
        }
        return d;
    }

    /// <summary>
    /// Sends reason 0 (process detach) only if ete recorded a DLL, so attach and detach stay
    /// paired.
    /// </summary>
    internal static void etf(PostDllMain* d)
    {
        if (*(int*)d != 0)
        {
            InternalDllMain((HINSTANCE__*)(*(void**)((nint)d + 4)), 0u, null);
        }
    }

    internal static PostRawDllMain* eti(PostRawDllMain* d)
    {
        RawDllMain(null, 1u, null);
        return d;
    }

    /// <summary>
    /// Attaches immediately and registers etk with _atexit_m so the detach call runs at exit.
    /// </summary>
    internal static void etj()
    {
        RawDllMain(null, 1u, null);
        _atexit_m((delegate*<void>)(&etk));
    }

    internal static void etk()
    {
        RawDllMain(null, 0u, null);
    }

    /// <summary>
    /// Returns true when __native_dllmain_reason is still uint.MaxValue, or when
    /// __native_vcclrit_reason has been set. Otherwise it returns true only if the dllmain reason
    /// is neither 1 nor 0; for example, reason 1 gives false.
    /// </summary>
    internal static bool etl()
    {
        byte b = ((__native_dllmain_reason == uint.MaxValue) ? ((byte)0) : ((byte)1));
        if (b == 0)
        {
            return true;
        }
        byte b2 = ((__native_vcclrit_reason == uint.MaxValue) ? ((byte)0) : ((byte)1));
        if ((byte)((b2 != 0) ? 1 : 0) != 0)
        {
            return true;
        }
        byte b3 = (byte)((__native_dllmain_reason == 1) ? 1 : 0);
        byte b4 = (byte)((__native_dllmain_reason == 0) ? 1 : 0);
        return b3 == 0 && b4 == 0;
    }

    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    internal static int etm(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
}

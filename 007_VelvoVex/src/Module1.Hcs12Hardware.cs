/*
 * Supports an HCS12 target code generator and its tables of devices, ports, processors and
 * families. Tree helpers work on nodes with fixed field offsets: they free subtrees and build and
 * compare two-word iterators that carry an owner word and a node. Release routines run a teardown
 * call on a record and free its memory only when bit 0 of their flag is set, while the copy
 * routines deep-copy nested device lists. Archive helpers move arrays of 32-byte elements in
 * chunks and turn CRT errors and short reads into MFC exceptions. The emitters write opcode,
 * postbyte and data bytes through csm to the generator's byte array at offset 224 and count each
 * byte in the int at offset 92, which relative branches use to compute their offsets.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Tree nodes share one layout across these helpers: the left link at offset 0, the parent at
    /// 4, the right at 8, the stored value from 12, and flag bytes at 20 and 21. This returns the
    /// left-link slot, which is the node address itself.
    /// </summary>
    internal static unsafe std.pm._Node** NodeLeftLink(std.pm._Node* _Pnode)
    {
        return ((std.pm._Node**)_Pnode);
    }

    /// <summary>
    /// Address of the right-link slot, eight bytes into the node; DestroyTree recurses through this
    /// same field.
    /// </summary>
    internal static unsafe std.pm._Node** NodeRightLink(std.pm._Node* _Pnode)
    {
        return ((std.pm._Node**)(((int)_Pnode) + 8));
    }

    /// <summary>
    /// Frees a whole subtree by recursing down each right child and looping down the left chain, so
    /// recursion depth follows right links only. A node acts as a stop marker when its byte at
    /// offset 21 is nonzero, so a root that is already one frees nothing. Each node's value is
    /// destroyed through DestroyNodeValue before the node memory is released.
    /// </summary>
    internal static unsafe void DestroyTree(std.NodeSet* d, std.pm._Node* _Rootnode)
    {
        std.pm._Node* _Pnode = _Rootnode;
        if (*((sbyte*)_Rootnode + 21) == (sbyte)0)
        {
            do
            {
                Module1.DestroyTree(d, *(std.pm._Node**)((int)_Pnode + 8));
                // The left link must be read before the node is deleted, because the next pass
                // starts from it.
                _Pnode = *(std.pm._Node**)_Pnode;
                Module1.DestroyNodeValue(_Rootnode);
                delete((void*)_Rootnode);
                _Rootnode = _Pnode;
            }
            while (*((sbyte*)_Pnode + 21) == (sbyte)0);
        }
    }

    /// <summary>
    /// Reads the node pointer stored at offset 24 of the set and returns the address of that node's
    /// second pointer field, the same slot that NodeParentLink yields.
    /// </summary>
    internal static unsafe std.pm._Node** GetHeadLink(std.NodeSet* d)
    {
        return (*(std.pm._Node***)((int)d + 24) + 1);
    }

    /// <summary>
    /// Fills the iterator in place through InitConstIterator and returns the same pointer, so the
    /// mutable and const iterators share one two-word layout: the owner word at 0 and the node at
    /// 4.
    /// </summary>
    internal static unsafe std.NodeSet.iterator* MakeIterator(std.NodeSet.iterator* d, std.pm._Node* _Pnode, std.NodeSet* _Plist)
    {
        Module1.InitConstIterator((std.NodeSet.const_iterator*)d, _Pnode, _Plist);
        return d;
    }

    /// <summary>
    /// Two iterators are equal when their node words match. Before that comparison, both must carry
    /// the same nonzero owner word; otherwise the CRT invalid-parameter handler is called first.
    /// </summary>
    internal static unsafe bool IteratorsEqual(std.NodeSet.const_iterator* d, std.NodeSet.const_iterator* _Right)
    {
        uint uVar3;
        int iVar1;

        uVar3 = *(uint*)d;
        if (uVar3 == 0)
        {
            iVar1 = 0;
        }
        else
        {
            iVar1 = 1;
        }
        if (iVar1 == 0 || uVar3 != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Only the node word decides the result; the owner check above does not change the return
        // value.
        return *(uint*)((int)d + 4) == *(uint*)((int)_Right + 4);
    }

    internal static unsafe sbyte* NodeIsNilFlag(std.pm._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode) + 20));
    }

    internal static unsafe std.pm._Node** NodeParentLink(std.pm._Node* _Pnode)
    {
        return ((std.pm._Node**)(((int)_Pnode) + 4));
    }

    internal static unsafe void FreeNode(std.NodeAllocator* d, std.pm._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void DestroyNode(std.NodeAllocator* d, std.pm._Node* _Ptr)
    {
        Module1.DestroyNodeValue(_Ptr);
    }

    /// <summary>
    /// Writes the node first with the owner cleared, then copies the first word of the set into the
    /// owner slot. A null set calls the invalid-parameter handler before that read.
    /// </summary>
    internal static unsafe std.NodeSet.const_iterator* InitConstIterator(std.NodeSet.const_iterator* d, std.pm._Node* _Pnode, std.NodeSet* _Plist)
    {
        *(int*)d = 0;
        *(std.pm._Node**)((int)d + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = *(int*)_Plist;
        return d;
    }

    /// <summary>
    /// Returns the address of the value held in the iterator's node, 12 bytes in. It calls the
    /// invalid-parameter handler when the owner word is zero, or when the node equals the word 24
    /// bytes into the record that cpy returns for this iterator.
    /// </summary>
    internal static unsafe std.NodeValue* GetNodeValue(std.NodeSet.const_iterator* d)
    {
        int iVar1;

        if (*(int*)d == 0)
        {
            iVar1 = 0;
        }
        else
        {
            iVar1 = 1;
        }
        if (iVar1 == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((int)d + 4) == *(int*)((int)Module1.cpy((std._Iterator_base_aux*)d) + 24))
        {
            _invalid_parameter_noinfo();
        }
        return (std.NodeValue*)(*(int*)((int)d + 4) + 12);
    }

    /// <summary>
    /// Copies the leading int directly and the key at offset 4 through evp, so a NodeValue is an
    /// int followed by a key.
    /// </summary>
    internal static unsafe std.NodeValue* AssignNodeValue(std.NodeValue* d, std.NodeValue* e)
    {
        *(int*)d = *(int*)e;
        Module1.evp((ATL.Key*)((int)d + 4), (ATL.Key*)((int)e + 4));
        return d;
    }

    /// <summary>
    /// Gets a block from cpz(1, 0), stores the address of d in the block's first word, then stores
    /// the block into d, which links the two both ways. A null block leaves d holding null. The
    /// flag is set on both paths, so the finally clause frees the block only if the body leaves
    /// early.
    /// </summary>
    internal static unsafe std.ContainerAux* AllocateContainerAux(std.ContainerAux* d, std.CopyableRecordA* _Al)
    {
        void* block;
        std._Aux_cont* owner;
        std._Aux_cont* p_Var3;
        bool bVar2;

        block = (void*)Module1.cpz(1u, 0);
        owner = (std._Aux_cont*)block;
        bVar2 = false;
        try
        {
            if (block != null)
            {
                *(int*)block = (int)d;
                p_Var3 = (std._Aux_cont*)block;
                bVar2 = true;
            }
            else
            {
                p_Var3 = null;
                bVar2 = true;
            }
        }
        finally
        {
            if (!bVar2)
            {
                delete((void*)owner, block);
            }
        }
        *(std._Aux_cont**)d = p_Var3;
        return d;
    }

    /// <summary>
    /// Same copy as AssignNodeValue, taken from a source record with the same int-then-key layout.
    /// </summary>
    internal static unsafe std.NodeValue* AssignNodeValueFrom(std.NodeValue* d, std.NodeValueSource* _Right)
    {
        *(int*)d = *(int*)_Right;
        Module1.evp((ATL.Key*)((int)d + 4), (ATL.Key*)((int)_Right + 4));
        return d;
    }

    /// <summary>
    /// The value starts 12 bytes into the node, after the three link fields.
    /// </summary>
    internal static unsafe void DestroyNodeValue(std.pm._Node* d)
    {
        Module1.dxi((std.NodeValue*)((int)d + 0xc));
    }

    /// <summary>
    /// Release routines in this file follow one pattern: run a teardown call on the record, free
    /// its memory only when bit 0 of e is set, and return d either way.
    /// </summary>
    internal static unsafe void* ReleaseDevicePortPins(CHCS12DevicePortPins* d, uint e)
    {
        Module1.evq((ATL.Key*)d);
        if ((e & 1) != 0)
        {
            delete((void*)d);
        }
        return (void*)d;
    }

    /// <summary>
    /// Same pattern as ReleaseDevicePortPins, with byq doing the teardown.
    /// </summary>
    internal static unsafe void* ReleaseDevice(CHCS12Device* d, uint e)
    {
        Module1.byq(d);
        if ((e & 1) != 0)
        {
            delete((void*)d);
        }
        return (void*)d;
    }

    /// <summary>
    /// The copy covers only the container embedded 0x20 bytes into each Devices record.
    /// </summary>
    internal static unsafe void CopyDevices(CHCS12Devices* d, CHCS12Devices* obj)
    {
        Module1.cck((std.ContainerCopyBase*)((int)d + 0x20), (std.ContainerCopyBase*)((int)obj + 0x20));
    }

    internal static unsafe CHCS12DevicePortPins* ResetDevicePortPins(CHCS12DevicePortPins* d)
    {
        Module1.evp((ATL.Key*)d);
        return d;
    }

    internal static unsafe void ClearPortPinBlob(std.PortPinBlob* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    /// <summary>
    /// Passes the iterator storage, the int at offset 0x14 of the map and the map itself to cno,
    /// then returns the iterator pointer.
    /// </summary>
    internal static unsafe std.PairMap.PairMapIterator* InsertPairAt(std.PairMap* d, std.PairMap.PairMapIterator* e)
    {
        Module1.cno((std.PairMap.PairMapNode*)e, *(int*)((int)d + 0x14), d);
        return e;
    }

    /// <summary>
    /// Builds the iterator in place around the node that eam returns for the key.
    /// </summary>
    internal static unsafe std.KeyMap.iterator* FindKeyIterator(std.KeyMap* d, std.KeyMap.iterator* e, int* _Keyval)
    {
        Module1.coe((std.KeyMap.const_iterator*)e, Module1.eam(d, _Keyval), d);
        return e;
    }

    internal static unsafe std.IntMap.iterator* FindIntKeyIterator(std.IntMap* d, std.IntMap.iterator* e, int* _Keyval)
    {
        Module1.InitConstListIterator((std.IntMap.const_iterator*)e, Module1.ean(d, _Keyval), d);
        return e;
    }

    /// <summary>
    /// Same head-node read as GetHeadLink, for the int-keyed map.
    /// </summary>
    internal static unsafe std.IntMapNodes._Node** GetIntMapRootLink(std.IntMap* d)
    {
        return (*(std.IntMapNodes._Node***)((int)d + 0x18) + 1);
    }

    /// <summary>
    /// Sends message 0x1009 with zero parameters to the window handle stored at offset 0x20 of the
    /// control and returns the reply unchanged.
    /// </summary>
    internal static unsafe int GetListItemCount(CListCtrl* d)
    {
        return SendMessageA(*(int*)((int)d + 0x20), 0x1009u, 0u, 0);
    }

    /// <summary>
    /// Zeroes the ints at offsets 32, 36, 40 and 48 of the markup object.
    /// </summary>
    internal static unsafe void ResetMarkupState(CMarkup* d)
    {
        *(int*)((int)d + 32) = 0;
        *(int*)((int)d + 36) = 0;
        *(int*)((int)d + 40) = 0;
        *(int*)((int)d + 48) = 0;
    }

    /// <summary>
    /// Maps a CRT error code to an outcome. 0 and 0x50 pass; 0xc raises a memory exception; 22, 34
    /// and every other value raise an invalid-argument exception. Because the Afx throw helpers
    /// throw, the code is returned only for 0 and 0x50.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 0x50:
                break;
            case 0xc:
                AfxThrowMemoryException();
                break;
            case 22:
            case 34:
                AfxThrowInvalidArgException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
        return error;
    }

    /// <summary>
    /// memcpy_s returns an error code, and the check turns any failure into an MFC exception
    /// instead of returning it.
    /// </summary>
    internal static unsafe void CopyMemorySafe(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        int err;

        err = memcpy_s(_S1, _S1max, _S2, _N);
        AfxCrtErrorCheck(err);
    }

    /// <summary>
    /// Clears all eight ints, the full 32 bytes that SerializeElements treats as one element.
    /// </summary>
    internal static unsafe void ClearElemPos(CMarkup.ElemPos* d)
    {
        *(int*)d = 0;
        *(int*)((int)d + 4) = 0;
        *(int*)((int)d + 8) = 0;
        *(int*)((int)d + 12) = 0;
        *(int*)((int)d + 16) = 0;
        *(int*)((int)d + 20) = 0;
        *(int*)((int)d + 24) = 0;
        *(int*)((int)d + 28) = 0;
    }

    internal static unsafe CMarkup.ElemPos* ResetElemPos(CMarkup.ElemPos* d)
    {
        Module1.ClearElemPos(d);
        return d;
    }

    /// <summary>
    /// Reads through exr and raises an archive exception with cause 3 when fewer than nCount bytes
    /// come back, so callers never continue after a short read.
    /// </summary>
    internal static unsafe void ReadArchiveChecked(CArchive* d, void* lpBuf, uint nCount)
    {
        uint uVar1;

        uVar1 = Module1.exr(d, lpBuf, nCount);
        if (uVar1 != nCount)
        {
            AfxThrowArchiveException(3, (CFile*)0x0);
        }
    }

    /// <summary>
    /// Moves an array of 32-byte elements in either direction. A nonzero count with a null array
    /// raises an invalid-argument exception; a zero count with a null array passes and transfers
    /// nothing.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, CMarkup.ElemPos* pElements, int nCount)
    {
        uint uVar1;
        uint uVar3;
        uint uVar4;
        uint uVar5;
        CMarkup.ElemPos* pCVar6;
        CMarkup.ElemPos* pCVar7;

        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        // Bit 0 of the int at offset 24 of the archive picks the direction: when it is clear the
        // data is written through exs, and when it is set the data is read through
        // ReadArchiveChecked.
        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            uVar4 = (uint)nCount;
            pCVar6 = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    // The work is split into chunks of at most 0x3ffffff elements, so each chunk's
                    // byte count, at most 0x7fffffe0, stays within a signed 32-bit int. For nCount
                    // 3 the loop runs once with 96 bytes; for 0x4000000 it runs twice, with
                    // 0x3ffffff elements and then one.
                    if (uVar4 < 0x3ffffff)
                    {
                        uVar5 = uVar4;
                    }
                    else
                    {
                        uVar5 = 0x3ffffff;
                    }
                    uVar1 = uVar5 * 0x20;
                    Module1.exs(ar, (void*)pCVar6, uVar1);
                    uVar4 = uVar4 - uVar5;
                    pCVar6 = (CMarkup.ElemPos*)((int)pCVar6 + (int)uVar1);
                }
                while (uVar4 != 0);
            }
        }
        else
        {
            uVar4 = (uint)nCount;
            pCVar7 = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    // Same chunking as the write branch, read back with a strict length check.
                    if (uVar4 < 0x3ffffff)
                    {
                        uVar3 = uVar4;
                    }
                    else
                    {
                        uVar3 = 0x3ffffff;
                    }
                    uVar5 = uVar3 * 0x20;
                    Module1.ReadArchiveChecked(ar, (void*)pCVar7, uVar5);
                    uVar4 = uVar4 - uVar3;
                    pCVar7 = (CMarkup.ElemPos*)((int)pCVar7 + (int)uVar5);
                }
                while (uVar4 != 0);
            }
        }
    }

    /// <summary>
    /// Serializes the record's count at offset 8 and then its element array at offset 4, using the
    /// same direction bit as SerializeElements.
    /// </summary>
    internal static unsafe void SerializeArchiveBlob(qa* d, CArchive* e)
    {
        uint uVar1;

        if ((*(int*)((int)e + 24) & 1) == 0)
        {
            Module1.eyp(e, (uint)*(int*)((int)d + 8));
        }
        else
        {
            // On load the count comes from eyn and is handed to ebd with -1. The array pointer and
            // count are read only afterwards, so the element transfer uses the values ebd leaves
            // in the record.
            uVar1 = Module1.eyn(e);
            Module1.ebd(d, (int)uVar1, -1);
        }
        Module1.SerializeElements(e, *(CMarkup.ElemPos**)((int)d + 4), *(int*)((int)d + 8));
    }

    /// <summary>
    /// Same as GetListItemCount but sends message 0x1004.
    /// </summary>
    internal static unsafe int GetListItemCountEx(CListCtrl* d)
    {
        return SendMessageA(*(int*)((int)d + 0x20), 0x1004u, 0u, 0);
    }

    /// <summary>
    /// Forwards to ebk with 1 as its second argument, the item index and text, and zeros for the
    /// rest, returning ebk's result.
    /// </summary>
    internal static unsafe int SetListItemText(CListCtrl* d, int nItem, sbyte* lpszItem)
    {
        int iVar1;

        iVar1 = Module1.ebk(d, 1u, nItem, lpszItem, 0u, 0u, 0, 0);
        return iVar1;
    }

    internal static unsafe CHCS12FunctionTables* ResetFunctionTables(CHCS12FunctionTables* d)
    {
        Module1.can((std.FunctionTableList*)d);
        return d;
    }

    /// <summary>
    /// Same release pattern as ReleaseDevicePortPins.
    /// </summary>
    internal static unsafe void* ReleaseFunctionTable(CHCS12FunctionTable* d, uint e)
    {
        Module1.evq((ATL.Key*)d);
        if ((e & 1) != 0)
        {
            delete((void*)d);
        }
        return (void*)d;
    }

    internal static unsafe CHCS12FunctionTable* ResetFunctionTable(CHCS12FunctionTable* d)
    {
        Module1.evp((ATL.Key*)d);
        return d;
    }

    internal static unsafe void ClearFunctionTableBlob(std.FunctionTableBlob* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    /// <summary>
    /// For any attribute other than 2, rounds the int at offset 88 up to an even value: 0x101
    /// becomes 0x102, and 0x100 stays. Attribute 2 leaves it as it is.
    /// </summary>
    internal static unsafe void UpdateCodeSize(CHCS12GenerateTargetCode* d, uint dwVarAttrib)
    {
        uint uVar1;

        if (dwVarAttrib != 2)
        {
            uVar1 = *(uint*)((int)d + 88);
            if ((uVar1 & 1) != 0)
            {
                *(int*)((int)d + 88) = (int)uVar1 + 1;
            }
        }
    }

    /// <summary>
    /// Every emitter here writes bytes through csm to the byte array at offset 224 and adds one to
    /// the int at offset 92 per byte, so that int tracks the bytes written; EmitRelativeBranch
    /// depends on it. The opcode record holds its first byte at offset 8, and when the byte at
    /// offset 7 equals 2, a second opcode byte from offset 9 follows. The label argument is not
    /// used.
    /// </summary>
    internal static unsafe int EmitOpcodeLabel(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, sbyte* sLabelName)
    {
        CByteArray* pCVar1;

        pCVar1 = (CByteArray*)((int)d + 224);
        Module1.csm(pCVar1, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(pCVar1, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        return 0;
    }

    /// <summary>
    /// After the opcode bytes, writes dwData big-endian, with the width taken from the byte at
    /// offset 10 of the opcode record. Width 2 with 0x1234 gives 12 34, width 4 gives all four
    /// bytes, and width 0 or 1 gives only the low byte.
    /// </summary>
    internal static unsafe int EmitOpcodeWithData(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwData, sbyte* sLabelName)
    {
        CByteArray* pCVar1;

        pCVar1 = (CByteArray*)((int)d + 224);
        Module1.csm(pCVar1, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(pCVar1, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        // The tests cascade: width 4 passes all three and width 3 passes the last two, so higher
        // bytes always precede lower ones.
        if (*(byte*)((int)pOpcode + 10) == 4)
        {
            Module1.csm(pCVar1, (byte)(dwData >> 0x18));
            (*(int*)((int)d + 92))++;
        }
        if (*(byte*)((int)pOpcode + 10) >= 3)
        {
            Module1.csm(pCVar1, (byte)(dwData >> 0x10));
            (*(int*)((int)d + 92))++;
        }
        if (*(byte*)((int)pOpcode + 10) >= 2)
        {
            Module1.csm(pCVar1, (byte)(dwData >> 8));
            (*(int*)((int)d + 92))++;
        }
        Module1.csm(pCVar1, (byte)dwData);
        (*(int*)((int)d + 92))++;
        return 0;
    }

    /// <summary>
    /// Writes the opcode bytes and then a single indexed postbyte built from dwIdxMode, the
    /// register and the low five bits of dwData. Returns -1 when the mode bit is absent from the
    /// mask at offset 12, when that mask lacks the 2 bit, or when the mode is not 8, 0x20 or 0x40.
    /// These checks run after the opcode bytes are already written and counted.
    /// </summary>
    internal static unsafe int EmitIndexedOpcode(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwIdxMode, uint dwReg, uint dwData, sbyte* sLabelName)
    {
        CByteArray* byteArray;
        byte bVar1;
        ushort wVar2;

        byteArray = (CByteArray*)((int)d + 224);
        Module1.csm(byteArray, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(byteArray, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        wVar2 = *(ushort*)((int)pOpcode + 12);
        if ((wVar2 & dwIdxMode) == 0)
        {
            return -1;
        }
        if ((wVar2 & 2) == 0)
        {
            return -1;
        }
        switch (dwIdxMode)
        {
            case 8:
                // Mode 8 puts the register code in bits 7-6 and the low five bits of dwData below
                // it. Register 6 maps to 1, so data 5 gives 0x45.
                Module1.csm(byteArray, (byte)((uint)Module1.MapRegisterCode(d, (byte)dwReg) << 6 | (dwData & 0x1f)));
                (*(int*)((int)d + 92))++;
                return 0;
            case 0x20:
            case 0x40:
                // Modes 0x20 and 0x40 set 0x20 above the register bits, and mode 0x20 also sets
                // 0x10; the low bits hold (dwData & 0x1f) - 1. Mode 0x40 with register 5 and data
                // 3 gives 0x22, and mode 0x20 with register 7 and data 1 gives 0xB0. When dwData &
                // 0x1f is 0, the subtraction wraps and the byte becomes 0xFF.
                bVar1 = (byte)((uint)Module1.MapRegisterCode(d, (byte)dwReg) << 6 | 0x20u);
                if (dwIdxMode == 0x20)
                {
                    bVar1 = (byte)(bVar1 | 0x10u);
                }
                Module1.csm(byteArray, (byte)(((dwData & 0x1f) - 1u) | bVar1));
                (*(int*)((int)d + 92))++;
                return 0;
        }
        return -1;
    }

    /// <summary>
    /// The postbyte carries 0xe0, the register code shifted left by three, and bit 8 of dwData in
    /// bit 0. Register 6 with 0x1F0 gives 0xE9. With width 3 at offset 10, the bytes after the
    /// opcode are E9 01 F0; otherwise they are E9 F0.
    /// </summary>
    internal static unsafe int EmitRegisterOpcode(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwReg, uint dwData, sbyte* sLabelName)
    {
        byte bVar1;
        uint highBit;
        CByteArray* byteArray;

        byteArray = (CByteArray*)((int)d + 224);
        Module1.csm(byteArray, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(byteArray, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        bVar1 = (byte)((uint)Module1.MapRegisterCode(d, (byte)dwReg) << 3);
        highBit = (dwData >> 8) & 1u;
        Module1.csm(byteArray, (byte)(bVar1 | highBit | 0xe0u));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 10) == 3)
        {
            Module1.csm(byteArray, (byte)(dwData >> 8));
            (*(int*)((int)d + 92))++;
        }
        Module1.csm(byteArray, (byte)dwData);
        (*(int*)((int)d + 92))++;
        return 0;
    }

    /// <summary>
    /// Same layout as EmitRegisterOpcode, except that the postbyte's low bits are fixed by 0xe3 and
    /// dwData contributes no bit to it.
    /// </summary>
    internal static unsafe int EmitRegisterOpcodeAlt(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwReg, uint dwData, sbyte* sLabelName)
    {
        CByteArray* byteArray;

        byteArray = (CByteArray*)((int)d + 224);
        Module1.csm(byteArray, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(byteArray, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        Module1.csm(byteArray, (byte)((uint)Module1.MapRegisterCode(d, (byte)dwReg) << 3 | 0xe3u));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 10) == 3)
        {
            Module1.csm(byteArray, (byte)(dwData >> 8));
            (*(int*)((int)d + 92))++;
        }
        Module1.csm(byteArray, (byte)dwData);
        (*(int*)((int)d + 92))++;
        return 0;
    }

    /// <summary>
    /// The offset is dwData minus the byte count at offset 92, minus 3 for the three bytes this
    /// instruction writes. It must lie in -256..255, which is tested as one unsigned compare on
    /// offset + 0x100, and the opcode must be two bytes long; on failure nothing is written and -1
    /// is returned. A negative offset sets 0x10 on the second opcode byte, dwReg is ORed into that
    /// byte, and the offset's low byte follows.
    /// </summary>
    internal static unsafe int EmitRelativeBranch(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwReg, uint dwData, sbyte* sLabelName)
    {
        byte opcode;
        int iVar1;

        // With a count of 100, target 50 gives 50 - 100 - 3 = -53, so the second byte gains 0x10
        // and the last byte is 0xCB. Target 400 gives 297, which is out of range and fails.
        iVar1 = (int)dwData - *(int*)((int)d + 92) - 3;
        if ((uint)(iVar1 + 0x100) <= 0x1ffu)
        {
            if (*(byte*)((int)pOpcode + 7) == 2)
            {
                Module1.csm((CByteArray*)((int)d + 224), *(byte*)((int)pOpcode + 8));
                (*(int*)((int)d + 92))++;
                opcode = *(byte*)((int)pOpcode + 9);
                if (iVar1 < 0)
                {
                    opcode = (byte)(opcode | 0x10u);
                }
                Module1.csm((CByteArray*)((int)d + 224), (byte)(opcode | dwReg));
                (*(int*)((int)d + 92))++;
                Module1.csm((CByteArray*)((int)d + 224), (byte)iVar1);
                (*(int*)((int)d + 92))++;
                return 0;
            }
            return -1;
        }
        return -1;
    }

    /// <summary>
    /// Writes the opcode bytes followed by the low byte of dwData, whatever the width field says.
    /// </summary>
    internal static unsafe int EmitImmediateOpcode(CHCS12GenerateTargetCode* d, HCS12_OPCODE* pOpcode, uint dwData, sbyte* sLabelName)
    {
        CByteArray* byteArray;

        byteArray = (CByteArray*)((int)d + 224);
        Module1.csm(byteArray, *(byte*)((int)pOpcode + 8));
        (*(int*)((int)d + 92))++;
        if (*(byte*)((int)pOpcode + 7) == 2)
        {
            Module1.csm(byteArray, *(byte*)((int)pOpcode + 9));
            (*(int*)((int)d + 92))++;
        }
        Module1.csm(byteArray, (byte)dwData);
        (*(int*)((int)d + 92))++;
        return 0;
    }

    /// <summary>
    /// Register numbers 5 to 8 map to 0 to 3. Any other value gives 0xff, which still leaves set
    /// bits after the callers' shifts, for example 0xC0 in an indexed postbyte and 0xF8 in a
    /// register postbyte.
    /// </summary>
    internal static unsafe byte MapRegisterCode(CHCS12GenerateTargetCode* d, byte reg)
    {
        byte bVar1;

        switch (reg)
        {
            case 5:
                bVar1 = 0;
                break;
            case 6:
                bVar1 = 1;
                break;
            case 7:
                bVar1 = 2;
                break;
            case 8:
                bVar1 = 3;
                break;
            default:
                bVar1 = 0xff;
                break;
        }
        return bVar1;
    }

    /// <summary>
    /// Writes exactly dwLen bytes: up to dwLen - 1 characters, stopping at a NUL, then zeros to
    /// fill, so the last byte is always zero. "ABC" with dwLen 6 gives 41 42 43 00 00 00, and
    /// "ABCD" with dwLen 3 gives 41 42 00. dwLen 0 writes nothing, because the limit becomes -1 and
    /// the pad test fails.
    /// </summary>
    internal static unsafe void EmitStringBytes(CHCS12GenerateTargetCode* d, sbyte* sStr, uint dwLen)
    {
        int iVar1;
        uint padCount;
        CByteArray* byteArray;

        iVar1 = 0;
        while (sStr[iVar1] != 0 && iVar1 < (int)(dwLen - 1u))
        {
            Module1.csm((CByteArray*)((int)d + 224), (byte)sStr[iVar1]);
            (*(int*)((int)d + 92))++;
            iVar1 = iVar1 + 1;
        }
        // padCount is at least 1 here because the copy loop stops one short of dwLen.
        if (iVar1 < (int)dwLen)
        {
            byteArray = (CByteArray*)((int)d + 224);
            padCount = dwLen - (uint)iVar1;
            do
            {
                Module1.csm(byteArray, 0);
                (*(int*)((int)d + 92))++;
                padCount = padCount - 1;
            }
            while (padCount != 0);
        }
    }

    /// <summary>
    /// Writes a single byte, counted like the opcode bytes.
    /// </summary>
    internal static unsafe void EmitByte(CHCS12GenerateTargetCode* d, byte bData)
    {
        Module1.csm((CByteArray*)((int)d + 224), bData);
        (*(int*)((int)d + 92))++;
    }

    /// <summary>
    /// Stores at an index through csl rather than through csm. The index is the address minus the
    /// base at offset 80, and it is accepted only when below the int at offset 232, which lies 8
    /// bytes into the byte array at 224. Base 0x4000 and address 0x4010 give index 0x10, while an
    /// address below the base wraps to a huge unsigned index and is skipped. The byte count at
    /// offset 92 is unchanged.
    /// </summary>
    internal static unsafe void EmitRomByte(CHCS12GenerateTargetCode* d, uint dwRomAddr, byte bData)
    {
        uint uVar1;

        uVar1 = dwRomAddr - *(uint*)((int)d + 80);
        if (uVar1 < *(uint*)((int)d + 232))
        {
            Module1.csl((CByteArray*)((int)d + 224), (int)uVar1, bData);
        }
    }

    /// <summary>
    /// Starts at 0xffff and subtracts each big-endian 16-bit word, wrapping modulo 0x10000. Bytes
    /// 01 02 03 04 give 0xFFFF - 0x0102 - 0x0304 = 0xFBF9, and dwLen 0 returns 0xffff.
    /// </summary>
    internal static unsafe ushort ComputeChecksum(CHCS12GenerateTargetCode* d, uint dwLen, byte* ptr)
    {
        byte* puVar1;
        uint wordCount;
        ushort uVar2;

        uVar2 = 0xffff;
        if (dwLen > 0)
        {
            puVar1 = ptr + 1;
            // The word count rounds up, so for an odd dwLen the final word takes the byte just
            // past dwLen as its low half, and that byte must be readable.
            wordCount = ((dwLen - 1) >> 1) + 1;
            do
            {
                uVar2 = (ushort)(uVar2 - ((uint)puVar1[-1] << 8 | *puVar1));
                puVar1 = puVar1 + 2;
                wordCount = wordCount - 1;
            }
            while (wordCount != 0);
        }
        return uVar2;
    }

    /// <summary>
    /// The first int of the record holds a GCHandle as an IntPtr. The cast back to GCHandle
    /// recovers the handle, and its Target is cast to ModbusRegisters, which throws
    /// InvalidCastException if the target has another type.
    /// </summary>
    internal static unsafe Telvotec.EZLadder.LDVerify.ModbusRegisters GetManagedRegisters(ManagedHandle* d)
    {
        IntPtr handlePtr = new IntPtr(*(int*)d);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (Telvotec.EZLadder.LDVerify.ModbusRegisters)handle.Target;
    }

    /// <summary>
    /// Copies a PLC-on-chip record field by field: three keys through eve, the four ints at offsets
    /// 12 to 24, and then a deep copy of the device list at offset 32.
    /// </summary>
    internal static unsafe void CopyPlcOnChip(CHCS12PlcOnChip* d, CHCS12PlcOnChip* obj)
    {
        CHCS12Devices* pCVar1;
        CHCS12Devices* pCVar2;
        CHCS12Devices* p;
        uint uVar3;
        bool bVar4;

        Module1.eve((ATL.Key*)d, (ATL.Key*)obj);
        Module1.eve((ATL.Key*)((int)d + 4), (ATL.Key*)((int)obj + 4));
        Module1.eve((ATL.Key*)((int)d + 8), (ATL.Key*)((int)obj + 8));
        *(int*)((int)d + 12) = *(int*)((int)obj + 12);
        *(int*)((int)d + 16) = *(int*)((int)obj + 16);
        *(int*)((int)d + 20) = *(int*)((int)obj + 20);
        *(int*)((int)d + 24) = *(int*)((int)obj + 24);

        // The old device list is torn down through dzh and freed before a fresh 0x5c-byte one is
        // built with bzi, and the guard frees the raw block if construction does not complete. The
        // new object, or null if allocation gave null, is stored before CopyDevices fills it from
        // obj's list.
        uVar3 = *(uint*)((int)d + 32);
        if (uVar3 != 0)
        {
            p = (CHCS12Devices*)uVar3;
            Module1.dzh(p);
            delete((void*)p);
        }
        pCVar2 = (CHCS12Devices*)@new(0x5cu);
        bVar4 = false;
        try
        {
            if (pCVar2 != null)
            {
                pCVar1 = Module1.bzi(pCVar2);
                bVar4 = true;
            }
            else
            {
                pCVar1 = null;
                bVar4 = true;
            }
        }
        finally
        {
            if (!bVar4)
            {
                delete((void*)pCVar2);
            }
        }
        *(CHCS12Devices**)((int)d + 32) = pCVar1;
        Module1.CopyDevices(pCVar1, *(CHCS12Devices**)((int)obj + 32));
    }

    /// <summary>
    /// Returns efe's result unchanged.
    /// </summary>
    internal static unsafe bool HasPlcOnChips(CHCS12PlcOnChips* d)
    {
        bool iVar1;

        iVar1 = Module1.efe(d);
        return iVar1;
    }

    internal static unsafe void ReleaseBlobHolder(std.BlobHolder* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    /// <summary>
    /// Sends message 0x143, with the string pointer as its last parameter, to the handle at offset
    /// 0x20 and returns the reply.
    /// </summary>
    internal static unsafe int SetComboText(CComboBox* d, sbyte* lpszString)
    {
        int iVar1;

        iVar1 = SendMessageA(*(int*)((int)d + 0x20), 0x143u, 0u, (int)lpszString);
        return iVar1;
    }

    internal static unsafe CHCS12PortPins* ResetPortPins(CHCS12PortPins* d)
    {
        Module1.egg((std.PortPinSet*)d);
        return d;
    }

    internal static unsafe void ReleasePortPinSet(std.PortPinSet* d)
    {
        Module1.egh((std.IntMap*)d);
    }

    /// <summary>
    /// Same release pattern as ReleaseDevicePortPins.
    /// </summary>
    internal static unsafe void* ReleasePortPin(CHCS12PortPin* d, uint e)
    {
        Module1.evq((ATL.Key*)d);
        if ((e & 1) != 0)
        {
            delete((void*)d);
        }
        return (void*)d;
    }

    internal static unsafe CHCS12Ports* InitPorts(CHCS12Ports* d)
    {
        Module1.bzv((std.PortList*)d);
        return d;
    }

    internal static unsafe void ReleasePortPinBlob(std.PortPinBlob2* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    internal static unsafe void ReleasePortPinMap(std.PortPinMap* d)
    {
        Module1.FreeIntMapHead((std.IntMapNodes*)d);
    }

    /// <summary>
    /// Frees the block whose pointer is the record's first word.
    /// </summary>
    internal static unsafe void FreeIntMapHead(std.IntMapNodes* d)
    {
        delete(*(void**)d);
    }

    /// <summary>
    /// Same offset-20 flag as NodeIsNilFlag, for int-map nodes.
    /// </summary>
    internal static unsafe sbyte* GetIntNodeNilFlag(std.IntMapNodes._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode) + 20));
    }

    internal static unsafe void FreeIntMapNode(std.PortPinNodeAllocator* d, std.IntMapNodes._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Same walk as DestroyTree, but the nodes are freed directly, with no value destroyed first.
    /// </summary>
    internal static unsafe void DestroyIntMapTree(std.IntMap* d, std.IntMapNodes._Node* _Rootnode)
    {
        std.IntMapNodes._Node* _Pnode;

        _Pnode = _Rootnode;
        if (*((sbyte*)_Rootnode + 21) == (sbyte)0)
        {
            do
            {
                Module1.DestroyIntMapTree(d, *(std.IntMapNodes._Node**)((int)_Pnode + 8));
                _Pnode = *(std.IntMapNodes._Node**)_Pnode;
                delete((void*)_Rootnode);
                _Rootnode = _Pnode;
            }
            while (*((sbyte*)_Pnode + 21) == (sbyte)0);
        }
    }

    /// <summary>
    /// Same two-way link as AllocateContainerAux.
    /// </summary>
    internal static unsafe std.ContainerAuxAlloc* AllocateContainerAuxAlloc(std.ContainerAuxAlloc* d, std.CopyableRecordB* _Al)
    {
        void* block;
        std._Aux_cont* owner;
        std._Aux_cont* p_Var3;
        bool bVar2;

        block = (void*)Module1.cpz(1u, 0);
        owner = (std._Aux_cont*)block;
        bVar2 = false;
        try
        {
            if (block != null)
            {
                *(int*)block = (int)d;
                p_Var3 = (std._Aux_cont*)block;
                bVar2 = true;
            }
            else
            {
                p_Var3 = null;
                bVar2 = true;
            }
        }
        finally
        {
            if (!bVar2)
            {
                delete((void*)owner, block);
            }
        }
        *(std._Aux_cont**)d = p_Var3;
        return d;
    }

    /// <summary>
    /// Runs evq on the key 4 bytes into the processor; the first word is left alone.
    /// </summary>
    internal static unsafe void ResetProcessor(CHCS12Processor* d)
    {
        Module1.evq((ATL.Key*)((int)d + 4));
    }

    internal static unsafe CHCS12Processors* InitProcessors(CHCS12Processors* d)
    {
        Module1.eic((std.ProcessorSet*)d);
        return d;
    }

    internal static unsafe void ReleaseProcessorSet(std.ProcessorSet* d)
    {
        Module1.eid((std.ProcessorMap*)d);
    }

    /// <summary>
    /// Release pattern that uses ResetProcessor for the teardown.
    /// </summary>
    internal static unsafe void* ReleaseProcessor(CHCS12Processor* d, uint e)
    {
        Module1.ResetProcessor(d);
        if ((e & 1) != 0)
        {
            delete((void*)d);
        }
        return (void*)d;
    }

    /// <summary>
    /// Builds the family's port list lazily. On the first call, when the pointer at offset 8 is
    /// zero, a 0x20-byte block is allocated and set up by InitPorts, and the guard frees it if
    /// setup does not complete; later calls reuse it. The answer comes from egc, given the ports,
    /// what evo returns for the family, and the caller's buffer.
    /// </summary>
    internal static unsafe bool TryGetFamilyPorts(CHCS12ProcessorFamily* d, sbyte* pBuffer)
    {
        CHCS12Ports* pCVar1;
        bool bVar2;
        CHCS12Ports* p;
        bool bVar3;

        if (*(int*)((int)d + 8) == 0)
        {
            pCVar1 = (CHCS12Ports*)@new(0x20u);
            bVar2 = false;
            try
            {
                if (pCVar1 != null)
                {
                    p = Module1.InitPorts(pCVar1);
                    bVar2 = true;
                }
                else
                {
                    p = null;
                    bVar2 = true;
                }
            }
            finally
            {
                if (!bVar2)
                {
                    delete((void*)pCVar1);
                }
            }
            *(CHCS12Ports**)((int)d + 8) = p;
        }

        bVar3 = Module1.egc(*(CHCS12Ports**)((int)d + 8), Module1.evo((ATL.NativeString*)d), pBuffer);
        return bVar3;
    }

    internal static unsafe CHCS12ProcessorFamilies* InitProcessorFamilies(CHCS12ProcessorFamilies* d)
    {
        Module1.eii((std.FamilySet*)d);
        return d;
    }

    internal static unsafe void ReleaseFamilySet(std.FamilySet* d)
    {
        Module1.eij((std.FamilyMap*)d);
    }

    internal static unsafe void ReleaseTableEntryX(std.TableEntryX* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    internal static unsafe void ReleaseTableEntryY(std.TableEntryY* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    internal static unsafe void ReleaseTableEntryZ(std.TableEntryZ* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    internal static unsafe void ReleaseTableEntryW(std.TableEntryW* d)
    {
        Module1.evq((ATL.Key*)d);
    }

    /// <summary>
    /// Builds an iterator on the node stored at offset 0x18 of the map.
    /// </summary>
    internal static unsafe std.ProcessorMap.iterator* BeginProcessorIterator(std.ProcessorMap* d, std.ProcessorMap.iterator* e)
    {
        Module1.ekk((std.ProcessorMap.const_iterator*)e, *(std.ProcessorNodes._Node**)((int)d + 0x18), d);
        return e;
    }

    internal static unsafe std.FamilyMap.iterator* BeginFamilyIterator(std.FamilyMap* d, std.FamilyMap.iterator* e)
    {
        Module1.ekm((std.FamilyMap.const_iterator*)e, *(std.FamilyNodes._Node**)((int)d + 0x18), d);
        return e;
    }

    /// <summary>
    /// Negation of ProcessorIteratorsEqual, with the same owner checks.
    /// </summary>
    internal static unsafe bool ProcessorIteratorNotEqual(std.ProcessorMap.const_iterator* d, std.ProcessorMap.const_iterator* _Right)
    {
        bool bVar1;

        bVar1 = !Module1.ProcessorIteratorsEqual(d, _Right);
        return bVar1;
    }

    /// <summary>
    /// Negation of ejp's comparison.
    /// </summary>
    internal static unsafe bool FamilyIteratorNotEqual(std.FamilyMap.const_iterator* d, std.FamilyMap.const_iterator* _Right)
    {
        bool bVar1;

        bVar1 = !Module1.ejp(d, _Right);
        return bVar1;
    }

    internal static unsafe void ReleaseRiHolder(std.RiHolder* d)
    {
        Module1.FreeRiNodes((std.ProcessorNodes*)d);
    }

    internal static unsafe void ReleaseRjHolder(std.RjHolder* d)
    {
        Module1.FreeRjNodes((std.FamilyNodes*)d);
    }

    internal static unsafe void FreeRiNodes(std.ProcessorNodes* d)
    {
        delete(*(void**)d);
    }

    internal static unsafe void FreeRjNodes(std.FamilyNodes* d)
    {
        delete(*(void**)d);
    }

    /// <summary>
    /// Processor and family nodes keep the same link layout as the other trees, with this flag byte
    /// at offset 21.
    /// </summary>
    internal static unsafe sbyte* GetRiNodeFlag(std.ProcessorNodes._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode) + 21));
    }

    internal static unsafe std.ProcessorNodes._Node** GetRiLeftLink(std.ProcessorNodes._Node* _Pnode)
    {
        return ((std.ProcessorNodes._Node**)_Pnode);
    }

    internal static unsafe std.ProcessorNodes._Node** GetRiRightLink(std.ProcessorNodes._Node* _Pnode)
    {
        return ((std.ProcessorNodes._Node**)(((int)_Pnode) + 8));
    }

    /// <summary>
    /// Wraps the node that eju returns for the key in an iterator.
    /// </summary>
    internal static unsafe std.ProcessorMap.iterator* FindProcessorIterator(std.ProcessorMap* d, std.ProcessorMap.iterator* e, ATL.Key* _Keyval)
    {
        std.ProcessorNodes._Node* pCVar1;

        pCVar1 = Module1.eju(d, _Keyval);
        Module1.ekk((std.ProcessorMap.const_iterator*)e, pCVar1, d);
        return e;
    }

    internal static unsafe std.ProcessorNodes._Node** GetProcessorRootLink(std.ProcessorMap* d)
    {
        return (*(std.ProcessorNodes._Node***)((int)d + 0x18) + 1);
    }

    internal static unsafe sbyte* GetRjNodeFlag(std.FamilyNodes._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode) + 21));
    }

    internal static unsafe std.FamilyNodes._Node** GetRjLeftLink(std.FamilyNodes._Node* _Pnode)
    {
        return ((std.FamilyNodes._Node**)_Pnode);
    }

    internal static unsafe std.FamilyNodes._Node** GetRjRightLink(std.FamilyNodes._Node* _Pnode)
    {
        return ((std.FamilyNodes._Node**)(((int)_Pnode) + 8));
    }

    /// <summary>
    /// Same as FindProcessorIterator, using eke and ekm.
    /// </summary>
    internal static unsafe std.FamilyMap.iterator* FindFamilyIterator(std.FamilyMap* d, std.FamilyMap.iterator* e, ATL.Key* _Keyval)
    {
        std.FamilyNodes._Node* pCVar1;

        pCVar1 = Module1.eke(d, _Keyval);
        Module1.ekm((std.FamilyMap.const_iterator*)e, pCVar1, d);
        return e;
    }

    internal static unsafe std.FamilyNodes._Node** GetFamilyRootLink(std.FamilyMap* d)
    {
        return (*(std.FamilyNodes._Node***)((int)d + 0x18) + 1);
    }

    internal static unsafe std.ProcessorMap.iterator* MakeProcessorIterator(std.ProcessorMap.iterator* d, std.ProcessorNodes._Node* _Pnode, std.ProcessorMap* _Plist)
    {
        Module1.ekk((std.ProcessorMap.const_iterator*)d, _Pnode, _Plist);
        return d;
    }

    /// <summary>
    /// Same owner check and node comparison as IteratorsEqual.
    /// </summary>
    internal static unsafe bool ProcessorIteratorsEqual(std.ProcessorMap.const_iterator* d, std.ProcessorMap.const_iterator* _Right)
    {
        uint uVar3;
        int iVar1;

        uVar3 = *(uint*)d;
        if (uVar3 == 0)
        {
            iVar1 = 0;
        }
        else
        {
            iVar1 = 1;
        }
        if (iVar1 == 0 || uVar3 != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((int)d + 4) == *(uint*)((int)_Right + 4);
    }

    internal static unsafe std.FamilyMap.iterator* MakeFamilyIterator(std.FamilyMap.iterator* d, std.FamilyNodes._Node* _Pnode, std.FamilyMap* _Plist)
    {
        Module1.ekm((std.FamilyMap.const_iterator*)d, _Pnode, _Plist);
        return d;
    }
}

/*
 * Helpers that work on native objects by raw byte offsets. They cover fixed per-family target
 * constants, option and variable-name lookups, small buffers that live inline or on the heap, a
 * node container with a free list, copy helpers and checked iterators over device lists. Iterators
 * are built by an Init* helper that stores the node at offset 4 and the list's first word at
 * offset 0. The Are*Equal and Get*Device helpers later require that word to be nonzero, and the
 * same in both operands. Buffers from an Allocate* helper are released with the matching
 * Free*IfHeap helper, which skips the inline case.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Builds a checked iterator in place. The container word at offset 0 is cleared first and the
    /// node pointer is stored at offset 4. Only after the null check on _Plist is the list's first
    /// word copied into offset 0, where the comparison and dereference helpers look for it.
    /// </summary>
    internal static unsafe std.v.const_iterator* InitConstIterator(std.v.const_iterator* self, NativeBuffer._Node* _Pnode, std.v* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        // A null list is reported through _invalid_parameter_noinfo before the list's first word
        // is read below.
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    /// <summary>
    /// Reinterprets the node address as a pointer to its first field, so the returned handle
    /// addresses the node's leading word rather than a separate cell.
    /// </summary>
    internal static unsafe NativeBuffer._Node** NodeHandleFromNode(NativeBuffer._Node* _Pnode)
    {
        return (NativeBuffer._Node**)_Pnode;
    }

    /// <summary>
    /// Only the Key at offset 4 is handed to evq; the first four bytes of the options object are
    /// not touched here.
    /// </summary>
    internal static unsafe void ResetBabyBearOptions(BabyBear2004Options* self)
    {
        evq((Key*)((long)self + 4L));
    }

    /// <summary>
    /// The result ignores self. The HEC 1000, HEC 2000, MicroBear, PCS and PlcOnChip family-id
    /// getters below return the same 78.
    /// </summary>
    internal static unsafe uint GetBabyBearFamilyId(CHCS12_BabyBear2004TargetFunctionInfo* self)
    {
        return 78U;
    }

    /// <summary>
    /// The same 2.5 is returned by the HEC 1000, HEC 2000, PCS and PlcOnChip getters; MicroBear
    /// returns 2.56 instead.
    /// </summary>
    internal static unsafe double GetBabyBearMaxVoltage(CHCS12_BabyBear2004TargetFunctionInfo* self)
    {
        return 2.5D;
    }

    /// <summary>
    /// The same 0.1 is returned by the HEC 1000, HEC 2000, PCS and PlcOnChip step-size getters.
    /// </summary>
    internal static unsafe double GetBabyBearStepSize(CHCS12_BabyBear2004TargetFunctionInfo* self)
    {
        return 0.1D;
    }

    internal static unsafe byte* GetBabyBearDataPointer(CHCS12_BabyBear2004TargetFunctionInfo* self)
    {
        // The table base is read from offset 64 and the index from offset 68, with entries 24
        // bytes wide and data at byte 8 of each entry. With base 0x1000 and index 2 the result is
        // 0x1000 + 48 + 8 = 0x1038.
        return (byte*)(*(int*)((long)self + 64L) + *(int*)((long)self + 68L) * 24L + 8L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetBabyBearVariableName(CHCS12_BabyBear2004TargetFunctionInfo* self, Key* str)
    {
        // The index at offset 68 is the same one GetBabyBearDataPointer uses, so a name and its
        // data come from the same 24-byte entry.
        int index = *(int*)((long)self + 68L);
        bool result;
        // Any negative index, not only -1, skips the table and uses the fallback below.
        if (index >= 0)
        {
            // eve copies the Key at byte 4 of the selected entry into str. With index 2 that Key
            // sits at base + 48 + 4.
            eve(str, (Key*)(*(int*)((long)self + 64L) + index * 24L + 4L));
            result = true;
        }
        else
        {
            // With no table entry, the name comes from exv called on the base-class view of the
            // same object, and its result is returned unchanged.
            result = exv((CTargetFunctionInfo*)self, str);
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanBabyBearAccessVariable(CHCS12_BabyBear2004TargetFunctionInfo* self, uint varAttrib)
    {
        bool result;
        // A nonzero byte at offset 78 grants access for every varAttrib. Only when it is zero is
        // the attribute passed on to exu.
        if (*(byte*)((long)self + 78L) != 0)
        {
            result = true;
        }
        else
        {
            result = exu((CTargetFunctionInfo*)self, varAttrib);
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBabyBearFlagSet(CHCS12_BabyBear2004TargetFunctionInfo* self)
    {
        // Reads the same offset-78 byte that CanBabyBearAccessVariable treats as an override.
        return *(byte*)((long)self + 78L) != 0;
    }

    internal static unsafe CArchive* SerializeString(CArchive* self, Key* str)
    {
        // The length goes out before the characters, so a reader can size its buffer before
        // reading them. The final 0 is MFC's Unicode flag, so the prefix marks the string as not
        // Unicode.
        AfxWriteStringLength(self, (uint)ewl((NativeString*)str), 0U);
        // The raw bytes come from evo, and their count is the same ewl value written as the
        // prefix. Prefix and payload therefore agree in length.
        exs(self, (void*)evo((NativeString*)str), (uint)ewl((NativeString*)str));
        return self;
    }

    internal static unsafe void AllocateLongStringBuffer(ATL.ie* self, uint nBytes)
    {
        // Heap path used only by AllocateStringBuffer for requests above 128 bytes. The pointer is
        // stored in the first word of self, where the free helpers look for it.
        char* ptr = (char*)malloc(nBytes);
        if (ptr == null)
        {
            // A null result from malloc is reported through cug with a fixed error code.
            cug(-2147024882);
        }
        *(int*)self = (int)ptr;
    }

    internal static unsafe char* AllocateStringBuffer(ATL.ie* self, uint nBytes)
    {
        char* result;
        // Requests of up to 128 bytes use inline storage that begins at offset 4 of self. For
        // example, 128 bytes stays inline while 129 goes to malloc. Either way the first word of
        // self ends up holding the buffer address that is returned.
        if (nBytes > 128U)
        {
            AllocateLongStringBuffer(self, nBytes);
            result = (char*)(*(int*)self);
        }
        else
        {
            *(int*)self = (int)((long)self + 4L);
            result = (char*)(*(int*)self);
        }
        return result;
    }

    internal static unsafe char* AllocateCharElements(ATL.ie* self, uint nElements)
    {
        // nElements and the 2-byte char size are passed to cxy, and the byte total it returns
        // decides inline versus heap in AllocateStringBuffer.
        return AllocateStringBuffer(self, cxy(nElements, 2U));
    }

    internal static unsafe void AllocateLongByteBuffer(ATL.id* self, uint nBytes)
    {
        // Byte-buffer counterpart of AllocateLongStringBuffer, with the same storage of the
        // pointer in the first word of self.
        sbyte* ptr = (sbyte*)malloc(nBytes);
        if (ptr == null)
        {
            cug(-2147024882);
        }
        *(int*)self = (int)ptr;
    }

    internal static unsafe sbyte* AllocateByteBuffer(ATL.id* self, uint nBytes)
    {
        sbyte* result;
        // Same 128-byte threshold and offset-4 inline area as AllocateStringBuffer.
        if (nBytes > 128U)
        {
            AllocateLongByteBuffer(self, nBytes);
            result = (sbyte*)(*(int*)self);
        }
        else
        {
            *(int*)self = (int)((long)self + 4L);
            result = (sbyte*)(*(int*)self);
        }
        return result;
    }

    internal static unsafe int TryMultiplyUnsigned(uint* piResult, uint iLeft, uint iRight)
    {
        // Widening both operands to 64 bits keeps the product from wrapping before it is compared
        // with the 32-bit limit.
        ulong num = (ulong)iLeft * (ulong)iRight;
        int result;
        // For example, 70000 × 2 = 140000 fits, so it is stored and 0 is returned. 65536 × 65536 =
        // 4294967296 exceeds 4294967295, so the error path is taken.
        if (num > 4294967295UL)
        {
            // On overflow *piResult is left unchanged and a negative code is returned, so callers
            // must test the return value before using the output.
            result = -2147024809;
        }
        else
        {
            *piResult = (uint)num;
            result = 0;
        }
        return result;
    }

    internal static unsafe sbyte* AllocateByteElements(ATL.id* self, uint nElements)
    {
        // Element size 1 makes the byte total follow nElements as returned by cxy.
        return AllocateByteBuffer(self, cxy(nElements, 1U));
    }

    internal static unsafe void FreeLongStringBuffer(ATL.ie* self)
    {
        // Frees whatever address is in the first word, with no inline check. The IfHeap wrapper
        // below supplies that check.
        free((void*)(*(int*)self));
    }

    internal static unsafe void FreeLongStringBufferIfHeap(ATL.ie* self)
    {
        // The buffer is inline exactly when the stored address equals self + 4, the address the
        // Allocate helpers store for requests of 128 bytes or less. Only heap addresses reach
        // free.
        bool isInline = *(int*)self == (int)((long)self + 4L);
        if (!isInline)
        {
            FreeLongStringBuffer(self);
        }
    }

    internal static unsafe void FreeByteBuffer(ATL.id* self)
    {
        free((void*)(*(int*)self));
    }

    internal static unsafe void FreeByteBufferIfHeap(ATL.id* self)
    {
        // Same inline test for the byte buffer: when the stored address equals self + 4, nothing
        // is freed.
        bool isInline = *(int*)self == (int)((long)self + 4L);
        if (!isInline)
        {
            FreeByteBuffer(self);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WriteMarkupAttribute(CDivMarkup* self, sbyte* szName, sbyte* szData)
    {
        // Forwards to exx on the CMarkup view, with both trailing flags fixed to false.
        return exx((CMarkup*)self, szName, szData, false, false);
    }

    internal static unsafe void DisposeHec1000Generator(CHCS12_HEC_1000_GenerateTargetCode* self)
    {
        // Disposal is delegated to eed on the shared CHCS12GenerateTargetCode view; the HEC 2000
        // generator does the same.
        eed((CHCS12GenerateTargetCode*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHec1000GeneratorReady(CHCS12_HEC_1000_GenerateTargetCode* self)
    {
        return true;
    }

    internal static unsafe uint GetHec1000FamilyId(CHCS12_HEC_1000_TargetFunctionInfo* self)
    {
        return 78U;
    }

    internal static unsafe double GetHec1000MaxVoltage(CHCS12_HEC_1000_TargetFunctionInfo* self)
    {
        return 2.5D;
    }

    internal static unsafe double GetHec1000StepSize(CHCS12_HEC_1000_TargetFunctionInfo* self)
    {
        return 0.1D;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanHec1000AccessVariable(CHCS12_HEC_1000_TargetFunctionInfo* self, uint varAttrib)
    {
        bool result;
        // HEC 1000 keeps its override byte at offset 69, not at 78 as BabyBear does. A nonzero
        // value grants access without calling exu.
        if (*(byte*)((long)self + 69L) != 0)
        {
            result = true;
        }
        else
        {
            result = exu((CTargetFunctionInfo*)self, varAttrib);
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHec1000FlagSet(CHCS12_HEC_1000_TargetFunctionInfo* self)
    {
        return *(byte*)((long)self + 69L) != 0;
    }

    internal static unsafe void ResetHec1500Options(HEC_1500_Options* self)
    {
        // The Key handed to evq starts at offset 0 of these options, unlike the offset-4 Key in
        // the BabyBear and PCS options.
        evq((Key*)self);
    }

    internal static unsafe void RefreshHec1500ListView(CHCS12_HEC_1500_TargetFunctionInfo* self, ListViewControl* listView)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreStringsEqual(Key* str1, Key* str2)
    {
        // evo turns str2 into a character pointer, and evk compares str1 against it. Only a result
        // of exactly 0 counts as equal.
        int num = evk(str1, evo((NativeString*)str2));
        bool result;
        if (num == 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal static unsafe void DisposeHec2000Generator(CHCS12_HEC_2000_GenerateTargetCode* self)
    {
        eed((CHCS12GenerateTargetCode*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHec2000GeneratorReady(CHCS12_HEC_2000_GenerateTargetCode* self)
    {
        return true;
    }

    internal static unsafe uint GetHec2000FamilyId(CHCS12_HEC_2000_TargetFunctionInfo* self)
    {
        return 78U;
    }

    internal static unsafe double GetHec2000MaxVoltage(CHCS12_HEC_2000_TargetFunctionInfo* self)
    {
        return 2.5D;
    }

    internal static unsafe double GetHec2000StepSize(CHCS12_HEC_2000_TargetFunctionInfo* self)
    {
        return 0.1D;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanHec2000AccessVariable(CHCS12_HEC_2000_TargetFunctionInfo* self, uint varAttrib)
    {
        bool result;
        // Same offset-69 override byte as HEC 1000; a nonzero value bypasses exu.
        if (*(byte*)((long)self + 69L) != 0)
        {
            result = true;
        }
        else
        {
            result = exu((CTargetFunctionInfo*)self, varAttrib);
        }
        return result;
    }

    internal static unsafe void ResetHec4000Options(HEC_4000_Options* self)
    {
        evq((Key*)self);
    }

    internal static unsafe void RefreshHec4000ListView(CHCS12_HEC_4000_TargetFunctionInfo* self, ListViewControl* listView)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLinkedListEmpty(std.ja* self)
    {
        // The element count at offset 24 is zero exactly when the list holds nothing; the list
        // itself is not otherwise inspected.
        return *(int*)((long)self + 24L) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAltLinkedListEmpty(std.jb* self)
    {
        return *(int*)((long)self + 24L) == 0;
    }

    internal static unsafe int GetContainerSize(NodeContainer* self)
    {
        // Reads the count at offset 12, which ReleaseNodeToFreeList decrements and ClearNodeList
        // zeroes.
        return *(int*)((long)self + 12L);
    }

    internal static unsafe Key* GetFrontElement(NodeContainer* self)
    {
        // The node pointer at offset 8 is zero when there is nothing to return, and that case
        // throws through MFC's AfxThrowInvalidArgException.
        uint num = (uint)(*(int*)((long)self + 8L));
        if (num == 0U)
        {
            AfxThrowInvalidArgException();
        }
        // The element lives 8 bytes into the node, after two link words.
        return (Key*)(num + 8U);
    }

    internal static unsafe void ClearNodeList(NodeContainer* self)
    {
        // The walk starts at the node pointer stored at offset 4 and follows each node's first
        // word until a null link ends it.
        NodeContainer.CNode* ptr = (NodeContainer.CNode*)(*(int*)((long)self + 4L));
        if (ptr != null)
        {
            do
            {
                // Flags 0 runs evq on each value without deleting it, because the node memory is
                // released as a block by eym below.
                DestroyNodeValue((Key*)((long)ptr + 8L), 0U);
                ptr = (NodeContainer.CNode*)(*(int*)ptr);
            }
            while (ptr != null);
        }
        *(int*)((long)self + 12L) = 0;
        *(int*)((long)self + 16L) = 0;
        *(int*)((long)self + 8L) = 0;
        *(int*)((long)self + 4L) = 0;
        // The block pointer at offset 20 goes to eym and is then zeroed, so a later clear does not
        // pass the same block again.
        eym(*(int*)((long)self + 20L));
        *(int*)((long)self + 20L) = 0;
    }

    internal static unsafe void ReleaseNodeToFreeList(NodeContainer* self, NodeContainer.CNode* node)
    {
        // The value is destroyed first. The node is then pushed onto the free list: its first word
        // takes the old free-list head from offset 16, and the node becomes the new head.
        DestroyNodeValue((Key*)((long)node + 8L), 0U);
        *(int*)node = (int)(*(int*)((long)self + 16L));
        *(int*)((long)self + 16L) = (int)node;
        *(int*)((long)self + 12L) = *(int*)((long)self + 12L) + -1;
        // Releasing the last element, for example when the count drops from 1 to 0, resets the
        // whole container through ClearNodeList. That also drops the free list just built.
        bool isEmpty = *(int*)((long)self + 12L) == 0;
        if (isEmpty)
        {
            ClearNodeList(self);
        }
    }

    internal static unsafe void* DestroyNodeValue(Key* self, uint flags)
    {
        // evq always runs. Only when bit 0 of flags is set is the Key's own memory deleted as
        // well, so flags 0, as ClearNodeList passes, leaves the storage in place.
        evq(self);
        bool shouldDelete = (flags & 1U) != 0U;
        if (shouldDelete)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe void ResetHecHmiOptions(HEC_HMI_Options* self)
    {
        evq((Key*)self);
    }

    internal static unsafe void RefreshHecHmiListView(CHCS12_HEC_HMI_TargetFunctionInfo* self, ListViewControl* listView)
    {
    }

    internal static unsafe std.jq.js* CreateBeginIterator(std.jq* self, std.jq.js* result)
    {
        // The start node is the word at offset 20 of the list. The iterator records the list
        // through InitListIterator.
        InitListIterator((std.jq.jr*)result, (std.jw._Node*)(*(int*)((long)self + 20L)), self);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(std.jq* self)
    {
        // Tests the count word at offset 24, the same layout position the other containers in this
        // group use.
        return *(int*)((long)self + 24L) == 0;
    }

    internal static unsafe std.jt.jv* CreateEndIterator(std.jt* self, std.jt.jv* result)
    {
        // Built from the word at offset 20. GetMax31855Device rejects an iterator whose node
        // equals the offset-20 word of cpy's result, so dereferencing this iterator is reported as
        // invalid.
        InitMapIterator((std.jt.ju*)result, (std.jx._Node*)(*(int*)((long)self + 20L)), self);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsTreeEmpty(std.jt* self)
    {
        return *(int*)((long)self + 24L) == 0;
    }

    /// <summary>
    /// Same three-step construction as InitConstIterator: clear the container word, store the node,
    /// then copy the list's first word after the null check.
    /// </summary>
    internal static unsafe std.jq.jr* InitListIterator(std.jq.jr* self, std.jw._Node* _Pnode, std.jq* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe std.jt.ju* InitMapIterator(std.jt.ju* self, std.jx._Node* _Pnode, std.jt* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe void FreeListNode(std.kd* self, std.jw._Node* _Ptr, uint __unnamed001)
    {
        // The count argument is ignored, so each call deletes exactly one node.
        delete((void*)_Ptr);
    }

    internal static unsafe void FreeMapNode(std.kj* self, std.jx._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void CopyDac7612Device(stDac7612Device* _Ptr, stDac7612Device* _Val)
    {
        // ptr and _Ptr hold the same address. The finally block uses both as the arguments to
        // delete.
        stDac7612Device* ptr = null;
        bool flag = false;
        try
        {
            ptr = _Ptr;
            // A null target skips the copy entirely and counts as success, so the cleanup in
            // finally does not run.
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                // dej fills the storage at _Ptr from _Val. flag is set only after dej returns
                // normally.
                dej(_Ptr, _Val);
                flag = true;
            }
        }
        finally
        {
            // If dej throws, flag is still false, and the finally block hands the same address
            // twice to delete before the exception continues.
            if (!flag)
            {
                void* place = (void*)_Ptr;
                delete(ptr, place);
            }
        }
    }

    internal static unsafe void CopyMax31855Device(stMAX31855Device* _Ptr, stMAX31855Device* _Val)
    {
        stMAX31855Device* ptr = null;
        bool flag = false;
        try
        {
            ptr = _Ptr;
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                // Same guarded copy as CopyDac7612Device, with dek doing the copy.
                dek(_Ptr, _Val);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                void* place = (void*)_Ptr;
                delete(ptr, place);
            }
        }
    }

    internal static unsafe std.km.ko* CreateBeginMapIterator(std.km* self, std.km.ko* result)
    {
        // The iterator's start node is read from offset 20 of the deque object.
        InitMapIteratorNode((std.km.kn*)result, (std.kp._Node*)(*(int*)((long)self + 20L)), self);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDequeEmpty(std.km* self)
    {
        return *(int*)((long)self + 24L) == 0;
    }

    internal static unsafe stLS7366RDevice* GetDeviceFromIterator(std.km.kn* self)
    {
        int hasContainer;
        // A zero container word means the iterator was never bound to a list. That is reported
        // before the node is examined.
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        // A node equal to the offset-20 word of cpy's result cannot be dereferenced and is
        // reported through _invalid_parameter_noinfo.
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 20L))
        {
            _invalid_parameter_noinfo();
        }
        // The device record starts 8 bytes into the node, after its two link words.
        return (stLS7366RDevice*)(*(int*)((long)self + 4L) + 8L);
    }

    internal static unsafe std.km.kn* InitMapIteratorNode(std.km.kn* self, std.kp._Node* _Pnode, std.km* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe void FreeDequeNode(std.kv* self, std.kp._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void CopyLs7366RDevice(stLS7366RDevice* _Ptr, stLS7366RDevice* _Val)
    {
        stLS7366RDevice* ptr = null;
        bool flag = false;
        try
        {
            ptr = _Ptr;
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                // Same guarded copy pattern as CopyDac7612Device, using del.
                del(_Ptr, _Val);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                void* place = (void*)_Ptr;
                delete(ptr, place);
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowLowPowerModeDialog(CHCS12_LowPowerModeProperties* self, CHCS12_PlcOnChip_TargetFunctionInfo* pTargetFunctionInfo)
    {
        // The form is shown modally. Only an OK result returns true; any other result, such as
        // Cancel, returns false.
        return new VelvoVex.HCS12_LowPowerModePropertiesForm(pTargetFunctionInfo).ShowDialog() == DialogResult.OK;
    }

    internal static unsafe uint GetMicroBearFamilyId(CHCS12_MicroBear_TargetFunctionInfo* self)
    {
        return 78U;
    }

    internal static unsafe double GetMicroBearMaxVoltage(CHCS12_MicroBear_TargetFunctionInfo* self)
    {
        // MicroBear differs from the other families here, returning 2.56 rather than 2.5.
        return 2.56D;
    }

    internal static unsafe double GetMicroBearMinVoltage(CHCS12_MicroBear_TargetFunctionInfo* self)
    {
        return 2.56D;
    }

    internal static unsafe void ResetPcsOptions(PCS_Options* self)
    {
        // As with BabyBear, only the Key at offset 4 is released through evq.
        evq((Key*)((long)self + 4L));
    }

    internal static unsafe uint GetPcsFamilyId(CHCS12_PCS_TargetFunctionInfo* self)
    {
        return 78U;
    }

    internal static unsafe double GetPcsMaxVoltage(CHCS12_PCS_TargetFunctionInfo* self)
    {
        return 2.5D;
    }

    internal static unsafe double GetPcsStepSize(CHCS12_PCS_TargetFunctionInfo* self)
    {
        return 0.1D;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetPcsVariableName(CHCS12_PCS_TargetFunctionInfo* self, Key* str)
    {
        // The index at offset 8692 picks an entry in the table whose base is at offset 8688.
        int index = *(int*)((long)self + 8692L);
        bool result;
        // Only -1 selects the fallback here, whereas the BabyBear version falls back on any
        // negative index.
        if (index != -1)
        {
            // PCS entries are 28 bytes wide with the Key at byte 4. Index 3 therefore reads base +
            // 84 + 4 = base + 88.
            eve(str, (Key*)(index * 28L + *(int*)((long)self + 8688L) + 4L));
            result = true;
        }
        else
        {
            // The fallback calls exw on the base view, not the exv that BabyBear uses.
            result = exw((CTargetFunctionInfo*)self, str);
        }
        return result;
    }

    internal static unsafe byte* GetPcsDataPointer(CHCS12_PCS_TargetFunctionInfo* self)
    {
        // Same 28-byte entry layout, with the data at byte 8. Index 3 gives base + 92.
        return (byte*)(*(int*)((long)self + 8688L) + *(int*)((long)self + 8692L) * 28L + 8L);
    }

    internal static unsafe void* DeletePcsFunctionTables(CHCS12FunctionTables* self, uint flags)
    {
        // ebl runs first in every case. Bit 0 of flags then decides whether the object's memory is
        // also deleted, and self is returned either way.
        ebl(self);
        bool shouldDelete = (flags & 1U) != 0U;
        if (shouldDelete)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreStringsEqualAnsi(Key* str1, sbyte* psz2)
    {
        // psz2 goes to evk directly, without the evo conversion AreStringsEqual applies to its
        // second Key.
        int num = evk(str1, psz2);
        int result;
        if (num == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    internal static unsafe IntMap.iterator* CreateListBeginIterator(IntMap* self, IntMap.iterator* result)
    {
        // IntMap keeps its start node at offset 24, not at 20 as the device lists do.
        // GetListIteratorValue tests the node against the same offset, applied to cpy's result.
        InitConstListIterator((IntMap.const_iterator*)result, (IntMapNodes._Node*)(*(int*)((long)self + 24L)), self);
        return result;
    }

    internal static unsafe std.ja.li* CreateAltBeginIterator(std.ja* self, std.ja.li* result)
    {
        // The start node for this list is the word at offset 20.
        InitSetIterator((std.ja.lh*)result, (std.ln._Node*)(*(int*)((long)self + 20L)), self);
        return result;
    }

    internal static unsafe std.jb.lk* CreateThirdBeginIterator(std.jb* self, std.jb.lk* result)
    {
        // The same offset-20 start node is used for the third list type.
        InitDequeIterator((std.jb.lj*)result, (std.lo._Node*)(*(int*)((long)self + 20L)), self);
        return result;
    }

    internal static unsafe std.ck* ConvertToConstIterator(ContainerCopyBase.iterator* self)
    {
        // The conversion is delegated to cnl on the const_iterator view of the same memory.
        return cnl((ContainerCopyBase.const_iterator*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualListIterator(IntMap.const_iterator* self, IntMap.const_iterator* _Right)
    {
        // Negates AreListIteratorsEqual, so iterators that are unbound or from different lists are
        // still reported before any result is produced.
        return !AreListIteratorsEqual(self, _Right);
    }

    internal static unsafe std.fg* GetAuIteratorValue(KeyMap.iterator* self)
    {
        // The mutable iterator is reinterpreted as const and dereferenced through the checked
        // accessor below.
        return GetAuIteratorValueRef((KeyMap.const_iterator*)self);
    }

    internal static unsafe stDac7612Device* GetDac7612FromIterator(std.jq.js* self)
    {
        // Forwards to GetDac7612Device, which checks the iterator before returning the record at
        // node + 8.
        return GetDac7612Device((std.jq.jr*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualDequeIterator(std.jq.jr* self, std.jq.jr* _Right)
    {
        return !AreDequeIteratorsEqual(self, _Right);
    }

    internal static unsafe stAds7841Device* GetAds7841FromIterator(std.ja.li* self)
    {
        // Forwards to GetAds7841Device, which applies the same bound and end checks.
        return GetAds7841Device((std.ja.lh*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualAltIterator(std.ja.lh* self, std.ja.lh* _Right)
    {
        return !AreAltIteratorsEqual(self, _Right);
    }

    internal static unsafe stAds8341Device* GetAds8341FromIterator(std.jb.lk* self)
    {
        // Forwards to GetAds8341Device after reinterpreting the iterator as its base type.
        return GetAds8341Device((std.jb.lj*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualMapIterator(std.jb.lj* self, std.jb.lj* _Right)
    {
        return !AreMapIteratorsEqual(self, _Right);
    }

    internal static unsafe stMAX31855Device* GetMax31855FromIterator(std.jt.jv* self)
    {
        // Forwards to GetMax31855Device after reinterpreting the iterator as its base type.
        return GetMax31855Device((std.jt.ju*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTreeIterator(std.jt.ju* self, std.jt.ju* _Right)
    {
        return !AreTreeIteratorsEqual(self, _Right);
    }

    internal static unsafe IntMap.iterator* InitListIteratorWithNode(IntMap.iterator* self, IntMapNodes._Node* _Pnode, IntMap* _Plist)
    {
        // Construction is delegated to InitConstListIterator, so the mutable and const iterators
        // share one layout.
        InitConstListIterator((IntMap.const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreListIteratorsEqual(IntMap.const_iterator* self, IntMap.const_iterator* _Right)
    {
        // The container word at offset 0 is read once and reused for both checks.
        uint num = (uint)(*(int*)self);
        int hasContainer;
        if (num == 0U)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        // The comparison is valid only when self is bound and both iterators carry the same
        // container word. Otherwise _invalid_parameter_noinfo is called.
        if (valid == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Equality means the same node address at offset 4.
        return *(int*)((long)self + 4L) == *(int*)((long)_Right + 4L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreDequeIteratorsEqual(std.jq.jr* self, std.jq.jr* _Right)
    {
        // Same validation as AreListIteratorsEqual, applied to this iterator type.
        uint num = (uint)(*(int*)self);
        int hasContainer;
        if (num == 0U)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((long)self + 4L) == *(int*)((long)_Right + 4L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreAltIteratorsEqual(std.ja.lh* self, std.ja.lh* _Right)
    {
        uint num = (uint)(*(int*)self);
        int hasContainer;
        if (num == 0U)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((long)self + 4L) == *(int*)((long)_Right + 4L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreMapIteratorsEqual(std.jb.lj* self, std.jb.lj* _Right)
    {
        // Identical checks again. Only the pointer types differ among these equality helpers.
        uint num = (uint)(*(int*)self);
        int hasContainer;
        if (num == 0U)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((long)self + 4L) == *(int*)((long)_Right + 4L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreTreeIteratorsEqual(std.jt.ju* self, std.jt.ju* _Right)
    {
        uint num = (uint)(*(int*)self);
        int hasContainer;
        if (num == 0U)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((long)self + 4L) == *(int*)((long)_Right + 4L);
    }

    internal static unsafe IntMapNodes._Node** GetNodeHandle(IntMapNodes._Node* _Pnode)
    {
        return (IntMapNodes._Node**)_Pnode;
    }

    internal static unsafe IntMap.const_iterator* InitConstListIterator(IntMap.const_iterator* self, IntMapNodes._Node* _Pnode, IntMap* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe std.ll* GetListIteratorValue(IntMap.const_iterator* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        // IntMap iterators are tested against the word at offset 24 of cpy's result, and their
        // value sits at node + 12.
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 24L))
        {
            _invalid_parameter_noinfo();
        }
        return (std.ll*)(*(int*)((long)self + 4L) + 12L);
    }

    internal static unsafe std.fg* GetAuIteratorValueRef(KeyMap.const_iterator* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        // KeyMap iterators use the same 24/12 layout as IntMap.
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 24L))
        {
            _invalid_parameter_noinfo();
        }
        return (std.fg*)(*(int*)((long)self + 4L) + 12L);
    }

    internal static unsafe stDac7612Device* GetDac7612Device(std.jq.jr* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        // Device-list iterators are tested against offset 20 of cpy's result, and their record
        // sits at node + 8.
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 20L))
        {
            _invalid_parameter_noinfo();
        }
        return (stDac7612Device*)(*(int*)((long)self + 4L) + 8L);
    }

    internal static unsafe std.ja.lh* InitSetIterator(std.ja.lh* self, std.ln._Node* _Pnode, std.ja* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe stAds7841Device* GetAds7841Device(std.ja.lh* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 20L))
        {
            _invalid_parameter_noinfo();
        }
        return (stAds7841Device*)(*(int*)((long)self + 4L) + 8L);
    }

    internal static unsafe std.jb.lj* InitDequeIterator(std.jb.lj* self, std.lo._Node* _Pnode, std.jb* _Plist)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Plist;
        return self;
    }

    internal static unsafe stAds8341Device* GetAds8341Device(std.jb.lj* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 20L))
        {
            _invalid_parameter_noinfo();
        }
        return (stAds8341Device*)(*(int*)((long)self + 4L) + 8L);
    }

    internal static unsafe stMAX31855Device* GetMax31855Device(std.jt.ju* self)
    {
        int hasContainer;
        if (*(int*)self == 0)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        byte valid = (byte)hasContainer;
        if (valid == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (*(int*)((long)self + 4L) == *(int*)((long)cpy((std._Iterator_base_aux*)self) + 20L))
        {
            _invalid_parameter_noinfo();
        }
        return (stMAX31855Device*)(*(int*)((long)self + 4L) + 8L);
    }

    internal static unsafe sbyte* GetNodeValueBuffer(IntMapNodes._Node* _Pnode)
    {
        // The value bytes begin 21 bytes into the node.
        return (sbyte*)((long)_Pnode + 21L);
    }

    internal static unsafe IntMapNodes._Node** GetNodeLeftLink(IntMapNodes._Node* _Pnode)
    {
        // The link word at offset 4 of the node.
        return (IntMapNodes._Node**)((long)_Pnode + 4L);
    }

    internal static unsafe IntMapNodes._Node** GetNodeRightLink(IntMapNodes._Node* _Pnode)
    {
        // The link word at offset 8 of the node.
        return (IntMapNodes._Node**)((long)_Pnode + 8L);
    }

    internal static unsafe sFunctionBlockItem* CopyFunctionBlockItem(sFunctionBlockItem* target, sFunctionBlockItem* source)
    {
        *(int*)target = (int)(*(int*)source);
        *(int*)((long)target + 4L) = (int)(*(int*)((long)source + 4L));
        *(int*)((long)target + 8L) = (int)(*(int*)((long)source + 8L));
        // The Key at offset 12 is copied through eve rather than by word, so the target gets its
        // own copy of the string. The remaining fields are copied as plain words.
        eve((Key*)((long)target + 12L), (Key*)((long)source + 12L));
        *(int*)((long)target + 16L) = (int)(*(int*)((long)source + 16L));
        return target;
    }

    internal static unsafe sFunctionBlockGroup* CopyFunctionBlockGroup(sFunctionBlockGroup* target, sFunctionBlockGroup* source)
    {
        *(int*)target = (int)(*(int*)source);
        *(int*)((long)target + 4L) = (int)(*(int*)((long)source + 4L));
        *(int*)((long)target + 8L) = (int)(*(int*)((long)source + 8L));
        *(int*)((long)target + 12L) = (int)(*(int*)((long)source + 12L));
        *(int*)((long)target + 16L) = (int)(*(int*)((long)source + 16L));
        // Both Keys, at 20 and 24, go through eve. The two flag bytes at 28 and 29 and the word at
        // 32 are copied directly.
        eve((Key*)((long)target + 20L), (Key*)((long)source + 20L));
        eve((Key*)((long)target + 24L), (Key*)((long)source + 24L));
        *(byte*)((long)target + 28L) = *(byte*)((long)source + 28L);
        *(byte*)((long)target + 29L) = *(byte*)((long)source + 29L);
        *(int*)((long)target + 32L) = (int)(*(int*)((long)source + 32L));
        return target;
    }

    internal static unsafe void ReleaseFunctionBlockItem(sFunctionBlockItem* self)
    {
        // Releases only the Key at offset 12 through evq. The other fields of the item are left as
        // they are.
        evq((Key*)((long)self + 12L));
    }

    internal static unsafe sFunctionBlockItem* ResetFunctionBlockItem(sFunctionBlockItem* self)
    {
        // Calls evp on the Key at offset 12 and returns the same item, so the call can be chained.
        evp((Key*)((long)self + 12L));
        return self;
    }

    internal static unsafe void ClearMax31855Properties(CHCS12_TargetSpi_MAX31855_Properties* self)
    {
        // The properties object is treated as a std.jt and passed to dkz.
        dkz((std.jt*)self);
    }

    internal static unsafe double GetPlcOnChipMaxVoltage(CHCS12_PlcOnChip_TargetFunctionInfo* self)
    {
        return 2.5D;
    }

    internal static unsafe double GetPlcOnChipStepSize(CHCS12_PlcOnChip_TargetFunctionInfo* self)
    {
        return 0.1D;
    }

    internal static unsafe uint GetPlcOnChipFamilyId(CHCS12_PlcOnChip_TargetFunctionInfo* self)
    {
        return 78U;
    }

    internal static unsafe uint GetPlcOnChipMaxSpeed(CHCS12_PlcOnChip_TargetFunctionInfo* self)
    {
        // A fixed 250, independent of self.
        return 250U;
    }

    internal static unsafe void ResetPlcSpiProperties(CHCS12_PlcOnChip_TargetFunctionInfo* self)
    {
        // The five SPI property blocks sit 28 bytes apart, at 8508, 8536, 8564, 8592 and 8620.
        // Each reset receives the same int from offset 8 of the target info.
        drs((CHCS12_TargetSpi_ADS7841_Properties*)((long)self + 8508L), *(int*)((long)self + 8L));
        dsw((CHCS12_TargetSpi_ADS8341_Properties*)((long)self + 8536L), *(int*)((long)self + 8L));
        dvg((CHCS12_TargetSpi_DAC7612_Properties*)((long)self + 8564L), *(int*)((long)self + 8L));
        dvy((CHCS12_TargetSpi_LS7366R_Properties*)((long)self + 8592L), *(int*)((long)self + 8L));
        dtz((CHCS12_TargetSpi_BinGcEncoder_Properties*)((long)self + 8620L), *(int*)((long)self + 8L));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLtContainerEmpty(std.lt* self)
    {
        // Empty means the count word at offset 24 is zero.
        return *(int*)((long)self + 24L) == 0;
    }

    internal static unsafe void ClearLuContainer(std.lu* self)
    {
        // The container is viewed as std.lv and cleared through dlb.
        dlb((std.lv*)self);
    }
}

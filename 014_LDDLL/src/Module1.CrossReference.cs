partial class Module1
{
  /// <summary>
  /// Copies c into b through bcs, viewing both as std.dj, and returns b so the call can be chained
  /// like an assignment.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.dk* CopyNarrowPair(std.dk* b, std.dk* c) { bcs((std.dj*)b, (std.dj*)c); return b; }
  /// <summary>
  /// Only forwards to bcq; nothing here frees the storage that b points to.
  /// </summary>
  internal static unsafe void DestroyNarrowPair(std.dk* b) { bcq((std.di*)b); }
  /// <summary>
  /// Returns b unchanged and ignores c.
  /// </summary>
  internal static unsafe std.dk* NarrowPairSelf(std.dk* b, std.dk* c) { return b; }
  /// <summary>
  /// Copies through beo, the same routine ConstructWidePair uses, and returns b.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.dl* CopyWidePair(std.dl* b, std.dl* c) { beo((std.dd*)b, (std.dd*)c); return b; }
  internal static unsafe void DestroyWidePair(std.dl* b) { bep((std.dd*)b); }
  /// <summary>
  /// Assigns through beq, the routine CopyCrossReferenceMap also uses for its map part, whereas
  /// CopyWidePair goes through beo.
  /// </summary>
  internal static unsafe std.dl* AssignWidePair(std.dl* b, std.dl* c) { beq((std.dd*)b, (std.dd*)c); return b; }
  /// <summary>
  /// A cross-reference map is a map part followed by one int at offset 32. The map part is assigned
  /// with beq and the int copied raw, giving a 36-byte record, which is the stride
  /// CopyCrossReferenceData uses.
  /// </summary>
  internal static unsafe CCrossReferenceMap* CopyCrossReferenceMap(CCrossReferenceMap* b, CCrossReferenceMap* c) { beq((std.dd*)b, (std.dd*)c); *(int*)((nint)b + 32) = *(int*)((nint)c + 32); return b; }
  /// <summary>
  /// Copies five consecutive 36-byte maps at offsets 0, 36, 72, 108 and 144, then the int that
  /// follows them at offset 180.
  /// </summary>
  internal static unsafe CCrossReferenceData* CopyCrossReferenceData(CCrossReferenceData* b, CCrossReferenceData* c) { CopyCrossReferenceMap((CCrossReferenceMap*)b, (CCrossReferenceMap*)c); CopyCrossReferenceMap((CCrossReferenceMap*)((nint)b + 36), (CCrossReferenceMap*)((nint)c + 36)); CopyCrossReferenceMap((CCrossReferenceMap*)((nint)b + 72), (CCrossReferenceMap*)((nint)c + 72)); CopyCrossReferenceMap((CCrossReferenceMap*)((nint)b + 108), (CCrossReferenceMap*)((nint)c + 108)); CopyCrossReferenceMap((CCrossReferenceMap*)((nint)b + 144), (CCrossReferenceMap*)((nint)c + 144)); *(int*)((nint)b + 180) = *(int*)((nint)c + 180); return b; }
  /// <summary>
  /// Destroys the map part through bep, the same call DestroyWidePair makes.
  /// </summary>
  internal static unsafe void DestroyCrossReferenceMap(CCrossReferenceMap* b) { bep((std.dd*)b); }
  /// <summary>
  /// Always runs bdf first, then frees the memory only when bit 0 of c is set. For example, c = 1
  /// runs bdf and frees, while c = 0 only runs bdf. The pointer is returned either way, so it must
  /// not be used after a freeing call.
  /// </summary>
  internal static unsafe void* DeleteCrossReference(CCrossReference* b, uint c) { bdf(b); if ((c & 1u) != 0u) { delete((void*)b); } return (void*)b; }
  /// <summary>
  /// Runs bdr on each of the five maps in the same order as the copy, passing the whole data block
  /// along with each map.
  /// </summary>
  internal static unsafe void RenameInCrossReferenceData(CCrossReferenceData* b, ATL.ac* sOldName, ATL.ac* sNewName) { bdr(b, (CCrossReferenceMap*)b, sOldName, sNewName); bdr(b, (CCrossReferenceMap*)((nint)b + 36), sOldName, sNewName); bdr(b, (CCrossReferenceMap*)((nint)b + 72), sOldName, sNewName); bdr(b, (CCrossReferenceMap*)((nint)b + 108), sOldName, sNewName); bdr(b, (CCrossReferenceMap*)((nint)b + 144), sOldName, sNewName); }
  /// <summary>
  /// cri yields 0 for equal strings, so equality is a zero test; the U1 marshalling returns the
  /// bool as a single byte.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool StringEquals(ATL.ac* str1, sbyte* psz2) { return cri(str1, psz2) == 0; }
  /// <summary>
  /// The end position is an iterator on the head node whose address sits at offset 24 of the set;
  /// dereference checks compare against that same head.
  /// </summary>
  internal static unsafe std.db.iterator* ItemSetEnd(std.db* b, std.db.iterator* c) { ItemConstIteratorInit((std.db.const_iterator*)c, (std.eb._Node*)*(int*)((nint)b + 24), b); return c; }
  internal static unsafe std.dl* ConstructWidePair(std.dl* b, std.r* _Pred, std.dq* _Al) { beo((std.dd*)b, _Pred, _Al); return b; }
  /// <summary>
  /// Map nodes hold left, parent and right links at offsets 0, 4 and 8, the stored pair from offset
  /// 12, a color byte at 56 and the nil flag at 57.
  /// </summary>
  internal static unsafe sbyte* NodeColor(std.di._Node* _Pnode) { return (sbyte*)((nint)_Pnode + 56); }
  internal static unsafe sbyte* NodeIsNil(std.di._Node* _Pnode) { return (sbyte*)((nint)_Pnode + 57); }
  internal static unsafe ATL.ac* NodeKey(std.di._Node* _Pnode) { return (ATL.ac*)((nint)_Pnode + 12); }
  internal static unsafe std.di._Node** NodeLeft(std.di._Node* _Pnode) { return (std.di._Node**)_Pnode; }
  internal static unsafe std.di._Node** NodeParent(std.di._Node* _Pnode) { return (std.di._Node**)((nint)_Pnode + 4); }
  internal static unsafe std.di._Node** NodeRight(std.di._Node* _Pnode) { return (std.di._Node**)((nint)_Pnode + 8); }
  /// <summary>
  /// The value and its key start at the same address because the key is the pair's first member, as
  /// PairKey also relies on.
  /// </summary>
  internal static unsafe std.dn* NodeValue(std.di._Node* _Pnode) { return (std.dn*)((nint)_Pnode + 12); }
  /// <summary>
  /// Like ItemSetEnd, wraps the head node read from offset 24 of the map.
  /// </summary>
  internal static unsafe std.dd.iterator* MapEnd(std.dd* b, std.dd.iterator* c) { MapConstIteratorInit((std.dd.const_iterator*)c, (std.di._Node*)*(int*)((nint)b + 24), b); return c; }
  internal static unsafe std.dd.const_iterator* MapEnd(std.dd* b, std.dd.const_iterator* c) { MapConstIteratorInit(c, (std.di._Node*)*(int*)((nint)b + 24), b); return c; }
  /// <summary>
  /// The element count lives at offset 28; MapEmpty reads the same field.
  /// </summary>
  internal static unsafe uint MapSize(std.dd* b) { return (uint)(*(int*)((nint)b + 28)); }
  /// <summary>
  /// Returns a fixed constant whatever the state of b.
  /// </summary>
  internal static unsafe uint MapMaxSize(std.dd* b) { return 97612893u; }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MapEmpty(std.dd* b) { return *(int*)((nint)b + 28) == 0; }
  /// <summary>
  /// These three accessors write nothing and return the caller's c unchanged; b is not read.
  /// </summary>
  internal static unsafe std.dq* MapGetAllocator(std.dd* b, std.dq* c) { return c; }
  internal static unsafe std.r* MapKeyComp(std.dd* b, std.r* c) { return c; }
  internal static unsafe std.dh.value_compare* MapValueComp(std.dd* b, std.dh.value_compare* c) { return c; }

  /// <summary>
  /// Erases every key in [_First, _Last) by calling bfd on each, stepping 4 bytes per ATL.ac. An
  /// empty range does nothing, and three keys take 12 bytes of stepping. _Last must be reachable by
  /// 4-byte steps from _First.
  /// </summary>
  internal static unsafe void EraseKeys(std.dd* b, ATL.ac* _First, ATL.ac* _Last)
  {
    if ((nint)_First != (nint)_Last)
    {
      do
      {
        bfd(b, _First);
        _First = (ATL.ac*)((nint)_First + 4);
      } while ((nint)_First != (nint)_Last);
    }
  }

  /// <summary>
  /// bfq finds the node and the result is wrapped in an iterator owned by b; the const overload
  /// below does the same.
  /// </summary>
  internal static unsafe std.dd.iterator* MapLowerBound(std.dd* b, std.dd.iterator* c, ATL.ac* _Keyval) { std.di._Node* node = bfq(b, _Keyval); MapConstIteratorInit((std.dd.const_iterator*)c, node, b); return c; }
  internal static unsafe std.dd.const_iterator* MapLowerBound(std.dd* b, std.dd.const_iterator* c, ATL.ac* _Keyval) { MapConstIteratorInit(c, bfq(b, _Keyval), b); return c; }
  /// <summary>
  /// Upper-bound counterpart built on bfy.
  /// </summary>
  internal static unsafe std.dd.iterator* MapUpperBound(std.dd* b, std.dd.iterator* c, ATL.ac* _Keyval) { std.di._Node* node = bfy(b, _Keyval); MapConstIteratorInit((std.dd.const_iterator*)c, node, b); return c; }
  internal static unsafe std.dd.const_iterator* MapUpperBound(std.dd* b, std.dd.const_iterator* c, ATL.ac* _Keyval) { MapConstIteratorInit(c, bfy(b, _Keyval), b); return c; }
  /// <summary>
  /// bfm fills the caller's pair c with both ends of the range for _Keyval.
  /// </summary>
  internal static unsafe std.du* MapEqualRange(std.dd* b, std.du* c, ATL.ac* _Keyval) { bfm(b, c, _Keyval); return c; }
  internal static unsafe std.dv* MapEqualRange(std.dd* b, std.dv* c, ATL.ac* _Keyval) { bfm(b, c, _Keyval); return c; }

  /// <summary>
  /// Swapping a map with itself does nothing. Otherwise the owner proxies are exchanged through bix
  /// first, then the head pointer at offset 24 and the count at offset 28. The swap takes constant
  /// time and moves no node.
  /// </summary>
  internal static unsafe void MapSwap(std.dd* b, std.dd* _Right)
  {
    if ((nint)b != (nint)_Right)
    {
      bix((std._Container_base_aux*)b, (std._Container_base_aux*)_Right);
      std.di._Node** rightHead = (std.di._Node**)((nint)_Right + 24);
      std.di._Node** leftHead = (std.di._Node**)((nint)b + 24);
      if ((nint)leftHead != (nint)rightHead)
      {
        int head = *(int*)leftHead;
        *(int*)leftHead = *(int*)rightHead;
        *(int*)rightHead = head;
      }
      uint* rightSize = (uint*)((nint)_Right + 28);
      uint* leftSize = (uint*)((nint)b + 28);
      if ((nint)leftSize != (nint)rightSize)
      {
        uint size = (uint)(*(int*)leftSize);
        *(int*)leftSize = *(int*)rightSize;
        *(int*)rightSize = (int)size;
      }
    }
  }

  /// <summary>
  /// Frees a whole subtree. The right child is handled by recursion and the left spine by
  /// iteration, so recursion depth follows right links. The walk stops at any node whose nil flag
  /// at offset 57 is set, and each node's value is destroyed before the node is freed.
  /// </summary>
  internal static unsafe void MapEraseSubtree(std.dd* b, std.di._Node* _Rootnode)
  {
    std.di._Node* next = _Rootnode;
    if (*(sbyte*)((nint)_Rootnode + 57) == 0)
    {
      do
      {
        // next equals _Rootnode at this point, so its left link is read on the next line before
        // that node is freed.
        MapEraseSubtree(b, (std.di._Node*)*(int*)((nint)next + 8));
        next = (std.di._Node*)*(int*)next;
        DestroyNodeValue(_Rootnode);
        delete((void*)_Rootnode);
        _Rootnode = next;
      } while (*(sbyte*)((nint)next + 57) == 0);
    }
  }

  /// <summary>
  /// MapHead returns the head node's address itself, MapRoot the head's parent slot and
  /// MapRightmost the head's right slot, following the link offsets of a node.
  /// </summary>
  internal static unsafe std.di._Node** MapHead(std.dd* b) { return (std.di._Node**)*(int*)((nint)b + 24); }
  internal static unsafe std.di._Node** MapRightmost(std.dd* b) { return (std.di._Node**)(*(int*)((nint)b + 24) + 8); }
  internal static unsafe std.di._Node** MapRoot(std.dd* b) { return (std.di._Node**)(*(int*)((nint)b + 24) + 4); }
  /// <summary>
  /// The key is the first member of the pair, so the pair's address is the key's address.
  /// </summary>
  internal static unsafe ATL.ac* PairKey(std.dn* _Val) { return (ATL.ac*)_Val; }

  /// <summary>
  /// Allocates a one-element proxy block with biq, stores a back pointer to b inside it, then
  /// stores the block in b's first word. A null block leaves the proxy null. On failure the finally
  /// cleanup calls the two-argument delete, whose body is empty.
  /// </summary>
  internal static unsafe std.dg* MapProxyInit(std.dg* b, std.dq* _Al)
  {
    void* block = (void*)biq(1u, 0);
    std._Aux_cont* proxy;
    std._Aux_cont* allocated = (std._Aux_cont*)block;
    bool constructed = false;
    try
    {
      if (block != null)
      {
        *(int*)block = (int)b;
        proxy = (std._Aux_cont*)block;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*)allocated, block);
      }
    }
    *(int*)b = (int)proxy;
    return b;
  }

  /// <summary>
  /// This overload ignores _Right and builds a fresh proxy pointing at b, so a copy never shares
  /// the source's proxy block.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.dg* MapProxyInit(std.dg* b, std.dg* _Right)
  {
    void* block = (void*)biq(1u, 0);
    std._Aux_cont* proxy;
    std._Aux_cont* allocated = (std._Aux_cont*)block;
    bool constructed = false;
    try
    {
      if (block != null)
      {
        *(int*)block = (int)b;
        proxy = (std._Aux_cont*)block;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*)allocated, block);
      }
    }
    *(int*)b = (int)proxy;
    return b;
  }

  internal static unsafe std.dg* MapProxySelf(std.dg* b, std.dg* c) { return b; }
  /// <summary>
  /// Frees the proxy block held in b's first word, the block MapProxyInit stored there.
  /// </summary>
  internal static unsafe void MapProxyFree(std.dg* b) { delete((void*)*(int*)b); }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ItemIteratorNotEqual(std.db.const_iterator* b, std.db.const_iterator* _Right) { return !ItemIteratorEquals(b, _Right); }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MapIteratorNotEqual(std.dd.const_iterator* b, std.dd.const_iterator* _Right) { return !MapIteratorEquals(b, _Right); }
  /// <summary>
  /// Forwards to ItemSetProxyFree, which frees the block held in the first word.
  /// </summary>
  internal static unsafe void ItemAllocatorFree(std.dz* b) { ItemSetProxyFree((std.eb*)b); }
  internal static unsafe void ItemSetProxyFree(std.eb* b) { delete((void*)*(int*)b); }
  /// <summary>
  /// Item-set nodes share the first three link offsets, hold the value at 12, and keep the color
  /// and nil bytes at 20 and 21.
  /// </summary>
  internal static unsafe sbyte* ItemNodeColor(std.eb._Node* _Pnode) { return (sbyte*)((nint)_Pnode + 20); }
  internal static unsafe sbyte* ItemNodeIsNil(std.eb._Node* _Pnode) { return (sbyte*)((nint)_Pnode + 21); }
  internal static unsafe std.eb._Node** ItemNodeLeft(std.eb._Node* _Pnode) { return (std.eb._Node**)_Pnode; }
  internal static unsafe std.eb._Node** ItemNodeParent(std.eb._Node* _Pnode) { return (std.eb._Node**)((nint)_Pnode + 4); }
  internal static unsafe std.eb._Node** ItemNodeRight(std.eb._Node* _Pnode) { return (std.eb._Node**)((nint)_Pnode + 8); }
  /// <summary>
  /// Wraps whatever node bht returns for _Keyval in an iterator owned by b.
  /// </summary>
  internal static unsafe std.db.iterator* ItemSetLookup(std.db* b, std.db.iterator* c, CCrossReferenceItem* _Keyval) { std.eb._Node* node = bht(b, _Keyval); ItemConstIteratorInit((std.db.const_iterator*)c, node, b); return c; }
  /// <summary>
  /// The root is read from the head node's parent slot.
  /// </summary>
  internal static unsafe std.eb._Node** ItemSetRoot(std.db* b) { return (std.eb._Node**)(*(int*)((nint)b + 24) + 4); }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ItemLess(std.de* b, CCrossReferenceItem* _Left, CCrossReferenceItem* _Right) { return bcg(_Left, _Right); }
  /// <summary>
  /// The element count argument is ignored; each node is freed on its own.
  /// </summary>
  internal static unsafe void ItemNodeDeallocate(std.ed* b, std.eb._Node* _Ptr, uint __unnamed001) { delete((void*)_Ptr); }
  internal static unsafe void MapNodeDeallocate(std.dx* b, std.di._Node* _Ptr, uint __unnamed001) { delete((void*)_Ptr); }
  /// <summary>
  /// Only destroys the stored value; the node's memory is released separately by MapNodeDeallocate.
  /// </summary>
  internal static unsafe void MapNodeDestroy(std.dx* b, std.di._Node* _Ptr) { DestroyNodeValue(_Ptr); }
  internal static unsafe std.db.iterator* ItemIteratorInit(std.db.iterator* b, std.eb._Node* _Pnode, std.db* _Plist) { ItemConstIteratorInit((std.db.const_iterator*)b, _Pnode, _Plist); return b; }

  /// <summary>
  /// Reports through _invalid_parameter_noinfo if the iterator has no owner in its first word, or
  /// if it sits on the owning set's head node, whose address bip's result holds at offset 24. The
  /// item is at node + 12.
  /// </summary>
  internal static unsafe CCrossReferenceItem* ItemIteratorDeref(std.db.const_iterator* b)
  {
    if (*(int*)b == 0)
    {
      _invalid_parameter_noinfo();
    }
    if (*(int*)((nint)b + 4) == *(int*)((nint)bip((std._Iterator_base_aux*)b) + 24))
    {
      _invalid_parameter_noinfo();
    }
    return (CCrossReferenceItem*)(*(int*)((nint)b + 4) + 12);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ItemIteratorEquals(std.db.const_iterator* b, std.db.const_iterator* _Right)
  {
    uint owner = (uint)(*(int*)b);
    if (owner == 0u || (int)owner != *(int*)_Right)
    {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)b + 4) == *(int*)((nint)_Right + 4);
  }

  internal static unsafe std.dd.iterator* MapIteratorInit(std.dd.iterator* b, std.di._Node* _Pnode, std.dd* _Plist) { MapConstIteratorInit((std.dd.const_iterator*)b, _Pnode, _Plist); return b; }

  /// <summary>
  /// Clears the owner, records the node, then copies the owner from _Plist's first word, which
  /// holds the proxy block. An iterator is thus tied to a container through that proxy.
  /// </summary>
  internal static unsafe std.dd.const_iterator* MapConstIteratorInit(std.dd.const_iterator* b, std.di._Node* _Pnode, std.dd* _Plist)
  {
    *(int*)b = 0;
    *(int*)((nint)b + 4) = (int)_Pnode;
    if (_Plist == null)
    {
      _invalid_parameter_noinfo();
    }
    *(int*)b = *(int*)_Plist;
    return b;
  }

  /// <summary>
  /// Both steps mutate b in place through bia or bhz and return it, like prefix ++ and --.
  /// </summary>
  internal static unsafe std.dd.const_iterator* MapIteratorIncrement(std.dd.const_iterator* b) { bia(b); return b; }
  internal static unsafe std.dd.const_iterator* MapIteratorDecrement(std.dd.const_iterator* b) { bhz(b); return b; }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MapIteratorEquals(std.dd.const_iterator* b, std.dd.const_iterator* _Right)
  {
    uint owner = (uint)(*(int*)b);
    if (owner == 0u || (int)owner != *(int*)_Right)
    {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)b + 4) == *(int*)((nint)_Right + 4);
  }

  /// <summary>
  /// Returns the raw node with none of the owner or end checks that dereferencing applies.
  /// </summary>
  internal static unsafe std.di._Node* MapIteratorNode(std.dd.const_iterator* b) { return (std.di._Node*)*(int*)((nint)b + 4); }

  /// <summary>
  /// Same owner and node setup as MapConstIteratorInit, for item-set iterators.
  /// </summary>
  internal static unsafe std.db.const_iterator* ItemConstIteratorInit(std.db.const_iterator* b, std.eb._Node* _Pnode, std.db* _Plist)
  {
    *(int*)b = 0;
    *(int*)((nint)b + 4) = (int)_Pnode;
    if (_Plist == null)
    {
      _invalid_parameter_noinfo();
    }
    *(int*)b = *(int*)_Plist;
    return b;
  }

  /// <summary>
  /// Applies the same two checks as ItemIteratorDeref before returning the pair stored at node +
  /// 12.
  /// </summary>
  internal static unsafe std.dn* MapIteratorDeref(std.dd.const_iterator* b)
  {
    if (*(int*)b == 0)
    {
      _invalid_parameter_noinfo();
    }
    if (*(int*)((nint)b + 4) == *(int*)((nint)bip((std._Iterator_base_aux*)b) + 24))
    {
      _invalid_parameter_noinfo();
    }
    return (std.dn*)(*(int*)((nint)b + 4) + 12);
  }

  /// <summary>
  /// Same traversal as MapEraseSubtree but with the nil flag at offset 21. Nodes are freed without
  /// running any value destructor.
  /// </summary>
  internal static unsafe void ItemSetEraseSubtree(std.db* b, std.eb._Node* _Rootnode)
  {
    std.eb._Node* next = _Rootnode;
    if (*(sbyte*)((nint)_Rootnode + 21) == 0)
    {
      do
      {
        ItemSetEraseSubtree(b, (std.eb._Node*)*(int*)((nint)next + 8));
        next = (std.eb._Node*)*(int*)next;
        delete((void*)_Rootnode);
        _Rootnode = next;
      } while (*(sbyte*)((nint)next + 21) == 0);
    }
  }

  /// <summary>
  /// Same proxy allocation pattern as MapProxyInit, for the item set.
  /// </summary>
  internal static unsafe std.ec* ItemSetProxyInit(std.ec* b, std.dy* _Al)
  {
    void* block = (void*)biq(1u, 0);
    std._Aux_cont* proxy;
    std._Aux_cont* allocated = (std._Aux_cont*)block;
    bool constructed = false;
    try
    {
      if (block != null)
      {
        *(int*)block = (int)b;
        proxy = (std._Aux_cont*)block;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*)allocated, block);
      }
    }
    *(int*)b = (int)proxy;
    return b;
  }

  /// <summary>
  /// Counts with the bidirectional tag, so bin steps one node at a time; the result goes through
  /// _Off.
  /// </summary>
  internal static unsafe void MapIteratorDistance(std.dd.iterator _First, std.dd.iterator _Last, uint* _Off) { bin(_First, _Last, _Off, default(std.bidirectional_iterator_tag)); }
  internal static unsafe void MapConstIteratorDistance(std.dd.const_iterator _First, std.dd.const_iterator _Last, uint* _Off) { bio(_First, _Last, _Off, default(std.bidirectional_iterator_tag)); }
  /// <summary>
  /// Destroys the pair stored at node + 12 through bdn without freeing the node.
  /// </summary>
  internal static unsafe void DestroyNodeValue(std.di._Node* b) { bdn((std.dn*)((nint)b + 12)); }
  /// <summary>
  /// Empty two-argument delete, used by the proxy cleanup paths; it frees nothing.
  /// </summary>
  internal static unsafe void delete(void* b, void* c) { }
  /// <summary>
  /// Orders strings by cri against str2's character buffer from crj; a result below 0 means str1
  /// sorts first. MapKeyLess uses this as the key ordering.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool StringLess(ATL.ac* str1, ATL.ac* str2) { return cri(str1, crj((ATL.bb*)str2)) < 0; }
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MapKeyLess(std.r* b, ATL.ac* _Left, ATL.ac* _Right) { return StringLess(_Left, _Right); }
  /// <summary>
  /// Skips the swap when both pointers are the same address.
  /// </summary>
  internal static unsafe void SwapChars(sbyte* _Left, sbyte* _Right) { if ((nint)_Left != (nint)_Right) { sbyte value = *_Left; *_Left = *_Right; *_Right = value; } }
  /// <summary>
  /// The message text is read from the object at offset 12.
  /// </summary>
  internal static unsafe sbyte* LogicErrorWhat(std.logic_error* b) { return ctj((std.eh*)((nint)b + 12)); }
  /// <summary>
  /// The Tree helpers send to the window handle stored at offset 32 of the control and return
  /// SendMessageA's result.
  /// </summary>
  internal static unsafe int TreeDeleteItem(CTreeCtrl* b, _TREEITEM* hItem) { return SendMessageA(*(int*)((nint)b + 32), 4353u, 0u, hItem); }
  internal static unsafe int TreeExpand(CTreeCtrl* b, _TREEITEM* hItem, uint nCode) { return SendMessageA(*(int*)((nint)b + 32), 4354u, nCode, hItem); }
  /// <summary>
  /// bjn is given mask 1 and zeros for image, state and parameter, so only the text, parent and
  /// insert position matter.
  /// </summary>
  internal static unsafe _TREEITEM* TreeInsertItem(CTreeCtrl* b, sbyte* lpszItem, _TREEITEM* hParent, _TREEITEM* hInsertAfter) { return bjn(b, 1u, lpszItem, 0, 0, 0u, 0u, 0, hParent, hInsertAfter); }
  internal static unsafe AFX_MSGMAP* GetCrossReferenceMessageMap(CCrossReferenceTreeCtrl* b) { return bjs(); }
  /// <summary>
  /// Records the item handle from offset 60 of the notification into field 104 and reports 0.
  /// </summary>
  internal static unsafe void OnCrossReferenceSelChanged(CCrossReferenceTreeCtrl* b, tagNMHDR* pNMHDR, int* pResult) { *(int*)((nint)b + 104) = *(int*)((nint)pNMHDR + 60); *pResult = 0; }

  /// <summary>
  /// Acts only when the notified item is one of the five handles stored at offsets 84 through 100.
  /// It expands every direct child with code 2, walking siblings with code 1, then scrolls the item
  /// into view. A category with three children gets three expand calls.
  /// </summary>
  internal static unsafe void OnCategoryItemNotify(CCrossReferenceTreeCtrl* b, tagNMHDR* pNMHDR, int* pResult)
  {
    uint hItem = (uint)(*(int*)((nint)pNMHDR + 60));
    if ((int)hItem == *(int*)((nint)b + 84) || (int)hItem == *(int*)((nint)b + 88) || (int)hItem == *(int*)((nint)b + 92) || (int)hItem == *(int*)((nint)b + 96) || (int)hItem == *(int*)((nint)b + 100))
    {
      _TREEITEM* child = TreeGetChildItem((CTreeCtrl*)b, (_TREEITEM*)hItem);
      if (child != null)
      {
        do
        {
          TreeExpand((CTreeCtrl*)b, child, 2u);
          child = TreeGetNextItem((CTreeCtrl*)b, child, 1u);
        } while (child != null);
      }
      TreeEnsureVisible((CTreeCtrl*)b, (_TREEITEM*)*(int*)((nint)pNMHDR + 60));
    }
    *pResult = 0;
  }

  /// <summary>
  /// Handles four custom message numbers, reading wParam at offset 8 and lParam at offset 12. All
  /// four return 1, meaning handled, even when nothing is done; every other message goes to ctp.
  /// </summary>
  internal static unsafe int PreTranslateCrossReferenceMessage(CCrossReferenceTreeCtrl* b, tagMSG* pMsg)
  {
    uint message = (uint)(*(int*)((nint)pMsg + 4));
    switch (message)
    {
      case 32768:
        // 32768, 32769 and 32771 do nothing unless a data pointer is stored at offset 108.
        if (*(int*)((nint)b + 108) == 0)
        {
          return 1;
        }
        bjt(b, *(int*)((nint)pMsg + 8));
        return 1;
      case 32769:
        if (*(int*)((nint)b + 108) == 0)
        {
          return 1;
        }
        bju(b, *(int*)((nint)pMsg + 8));
        return 1;
      case 32770:
        // Not guarded, because this path is what stores the data pointer.
        UpdateCrossReferenceTree(b, (CCrossReferenceData*)*(int*)((nint)pMsg + 8), (CDocument*)*(int*)((nint)pMsg + 12));
        return 1;
      case 32771:
        if (*(int*)((nint)b + 108) == 0)
        {
          return 1;
        }
        // Ownership of both string objects passes to RenameCrossReference.
        RenameCrossReference(b, (ATL.ac*)*(int*)((nint)pMsg + 8), (ATL.ac*)*(int*)((nint)pMsg + 12));
        return 1;
    }
    return ctp((CWnd*)b, pMsg);
  }

  /// <summary>
  /// Stores the data pointer at 108, even when it is null, then calls bjv. Only when the window is
  /// visible and both data and document are non-null does it run the five passes in the order bds,
  /// bdt, bdu, bdw, bdv.
  /// </summary>
  internal static unsafe void UpdateCrossReferenceTree(CCrossReferenceTreeCtrl* b, CCrossReferenceData* pCrossRefData, CDocument* pDoc)
  {
    if (b != null)
    {
      *(int*)((nint)b + 108) = (int)pCrossRefData;
      bjv(b, pCrossRefData, pDoc);
      if (IsWindowVisible(*(int*)((nint)b + 32)) != 0)
      {
        int data = *(int*)((nint)b + 108);
        if (data != 0 && pDoc != null)
        {
          bds((CCrossReferenceData*)data);
          bdt((CCrossReferenceData*)*(int*)((nint)b + 108));
          bdu((CCrossReferenceData*)*(int*)((nint)b + 108));
          bdw((CCrossReferenceData*)*(int*)((nint)b + 108));
          bdv((CCrossReferenceData*)*(int*)((nint)b + 108));
        }
      }
    }
  }

  /// <summary>
  /// Owns both strings: every non-null string is destroyed with crr and freed, whether or not a
  /// rename happened. Renaming and refreshing with the document at offset 112 happen only when both
  /// are non-null. For example, oldName set with newName null renames nothing and frees only
  /// oldName.
  /// </summary>
  internal static unsafe void RenameCrossReference(CCrossReferenceTreeCtrl* b, ATL.ac* oldName, ATL.ac* newName)
  {
    if (oldName != null)
    {
      if (newName != null)
      {
        RenameInCrossReferenceData((CCrossReferenceData*)*(int*)((nint)b + 108), oldName, newName);
        UpdateCrossReferenceTree(b, (CCrossReferenceData*)*(int*)((nint)b + 108), (CDocument*)*(int*)((nint)b + 112));
      }
      crr(oldName);
      delete((void*)oldName);
    }
    if (newName != null)
    {
      crr(newName);
      delete((void*)newName);
    }
  }

  internal static unsafe int TreeEnsureVisible(CTreeCtrl* b, _TREEITEM* hItem)
  {
    return SendMessageA(*(int*)((nint)b + 32), 4372u, 0u, hItem);
  }

  /// <summary>
  /// nCode picks the relation; TreeGetChildItem is the same call with code 4.
  /// </summary>
  internal static unsafe _TREEITEM* TreeGetNextItem(CTreeCtrl* b, _TREEITEM* hItem, uint nCode)
  {
    return (_TREEITEM*)SendMessageA(*(int*)((nint)b + 32), 4362u, nCode, hItem);
  }

  internal static unsafe _TREEITEM* TreeGetChildItem(CTreeCtrl* b, _TREEITEM* hItem)
  {
    return (_TREEITEM*)SendMessageA(*(int*)((nint)b + 32), 4362u, 4u, hItem);
  }

  /// <summary>
  /// Uses the same message as TreeDeleteItem, with -65536 as the item argument in place of a
  /// handle.
  /// </summary>
  internal static unsafe int TreeDeleteAllItems(CTreeCtrl* b)
  {
    return SendMessageA(*(int*)((nint)b + 32), 4353u, 0u, -65536);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MarkupSetAttribInt(CDivMarkup* b, sbyte* szName, int lData)
  {
    return bkl(b, szName, (uint)lData);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool MarkupSetAttribString(CDivMarkup* b, sbyte* szName, sbyte* szData)
  {
    // Same bxp call as SetMarkupAttrib with both flags false, after viewing the CDivMarkup as a
    // CMarkup.
    return bxp((CMarkup*)b, szName, szData, false, false);
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool SetMarkupAttrib(CMarkup* b, sbyte* szName, sbyte* szData)
  {
    return bxp(b, szName, szData, false, false);
  }

  /// <summary>
  /// Zeroes eight ints, 32 bytes, matching the per-element stride SerializeElements uses.
  /// </summary>
  internal static unsafe void ClearElemPos(CMarkup.ElemPos* b)
  {
    *(int*)b = 0;
    *(int*)((nint)b + 4) = 0;
    *(int*)((nint)b + 8) = 0;
    *(int*)((nint)b + 12) = 0;
    *(int*)((nint)b + 16) = 0;
    *(int*)((nint)b + 20) = 0;
    *(int*)((nint)b + 24) = 0;
    *(int*)((nint)b + 28) = 0;
  }

  internal static unsafe CMarkup.ElemPos* Initialize(CMarkup.ElemPos* b)
  {
    ClearElemPos(b);
    return b;
  }

  /// <summary>
  /// Throws when a non-zero count comes with a null array. Bit 0 of the archive flags at offset 24
  /// chooses the routine: clear uses csi, set uses auh. Elements are moved in chunks of at most
  /// 67108863, so a chunk is at most 2147483616 bytes and fits the int used to advance the pointer.
  /// nCount = 3 gives one 96-byte chunk; 0 moves nothing.
  /// </summary>
  internal static unsafe void SerializeElements(CArchive* ar, CMarkup.ElemPos* pElements, int nCount)
  {
    if (nCount != 0 && pElements == null)
    {
      AfxThrowInvalidArgException();
    }
    if ((*(int*)((nint)ar + 24) & 1) == 0)
    {
      uint remaining = (uint)nCount;
      CMarkup.ElemPos* current = pElements;
      while (remaining > 0u)
      {
        uint chunk = remaining < 67108863u ? remaining : 67108863u;
        uint bytes = chunk * 32u;
        csi(ar, (void*)current, bytes);
        remaining = remaining - chunk;
        current = (CMarkup.ElemPos*)((int)bytes + (nint)current);
      }
    }
    else
    {
      uint remaining = (uint)nCount;
      CMarkup.ElemPos* current = pElements;
      while (remaining > 0u)
      {
        uint chunk = remaining < 67108863u ? remaining : 67108863u;
        uint bytes = chunk * 32u;
        auh(ar, (void*)current, bytes);
        remaining = remaining - chunk;
        current = (CMarkup.ElemPos*)((int)bytes + (nint)current);
      }
    }
  }

  /// <summary>
  /// With the flag bit clear, the count at offset 8 is written by csg; with it set, a count is read
  /// by csh and the array resized by bkv. The elements are serialized after that step, so the
  /// pointer at 4 and count at 8 reflect any resize.
  /// </summary>
  internal static unsafe void SerializeElementArray(ep* b, CArchive* c)
  {
    if ((*(int*)((nint)c + 24) & 1) == 0)
    {
      csg(c, (uint)(*(int*)((nint)b + 8)));
    }
    else
    {
      uint nCount = csh(c);
      bkv(b, (int)nCount, -1);
    }
    SerializeElements(c, (CMarkup.ElemPos*)*(int*)((nint)b + 4), *(int*)((nint)b + 8));
  }

  /// <summary>
  /// An object entry is a uint key at 0 followed by stObjectInfo at 4; only the info needs
  /// destroying.
  /// </summary>
  internal static unsafe void DestroyObjectEntry(std.er* b) { bau((stObjectInfo*)((nint)b + 4)); }
  /// <summary>
  /// Copies the key, then copy-constructs the info through baz; CopyObjectEntry and
  /// CopyConstObjectEntry follow the same two steps.
  /// </summary>
  internal static unsafe std.er* ConstructObjectEntry(std.er* b, uint* _Val1, stObjectInfo* _Val2) { *(int*)b = *(int*)_Val1; baz((stObjectInfo*)((nint)b + 4), _Val2); return b; }
  internal static unsafe std.es* CopyObjectEntry(std.es* b, std.er* _Right) { *(int*)b = *(int*)_Right; baz((stObjectInfo*)((nint)b + 4), (stObjectInfo*)((nint)_Right + 4)); return b; }

  /// <summary>
  /// Same owner and end checks as the other dereference helpers; the entry is at node + 12.
  /// </summary>
  internal static unsafe std.es* ObjectIteratorDeref(std.u.const_iterator* b)
  {
    if (*(int*)b == 0)
    {
      _invalid_parameter_noinfo();
    }
    if (*(int*)((nint)b + 4) == *(int*)((nint)bip((std._Iterator_base_aux*)b) + 24))
    {
      _invalid_parameter_noinfo();
    }
    return (std.es*)(*(int*)((nint)b + 4) + 12);
  }

  internal static unsafe std.u.const_iterator* ObjectIteratorIncrement(std.u.const_iterator* b) { blk(b); return b; }
  /// <summary>
  /// Returns a fixed constant whatever the state of b.
  /// </summary>
  internal static unsafe uint ObjectMapMaxSize(std.u* b) { return 5621684u; }
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe std.es* CopyConstObjectEntry(std.es* b, std.es* c) { *(int*)b = *(int*)c; baz((stObjectInfo*)((nint)b + 4), (stObjectInfo*)((nint)c + 4)); return b; }
  /// <summary>
  /// Wraps the node found by bls in an iterator through bnj.
  /// </summary>
  internal static unsafe std.u.iterator* ObjectMapLookup(std.u* b, std.u.iterator* c, uint* _Keyval) { bnj((std.u.const_iterator*)c, bls(b, _Keyval), b); return c; }
  /// <summary>
  /// Compares as unsigned, so 4294967295 sorts after 1.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool UIntLess(std.v* b, uint* _Left, uint* _Right) { return (uint)(*(int*)_Left) < (uint)(*(int*)_Right); }
  internal static unsafe uint* ObjectEntryKey(std.es* _Val) { return (uint*)_Val; }

  internal static unsafe std.es* ObjectNodeValue(std.ev._Node* _Pnode)
  {
    return (std.es*)((nint)_Pnode + 12);
  }

  /// <summary>
  /// The key sits at node + 12, the same address as the entry because the key is its first member.
  /// </summary>
  internal static unsafe uint* ObjectNodeKey(std.ev._Node* _Pnode)
  {
    return (uint*)((nint)_Pnode + 12);
  }

  internal static unsafe void DestroyObjectMap(std.fg* b) { bns((std.u*)b); }

  /// <summary>
  /// Same proxy allocation pattern as MapProxyInit, for the object map.
  /// </summary>
  internal static unsafe std.fh* ObjectMapProxyInit(std.fh* b, std.eu* _Al)
  {
    void* block = (void*)biq(1u, 0);
    std._Aux_cont* proxy;
    std._Aux_cont* allocated = (std._Aux_cont*)block;
    bool constructed = false;
    try
    {
      if (block != null)
      {
        *(int*)block = (int)b;
        proxy = (std._Aux_cont*)block;
      }
      else
      {
        proxy = null;
      }
      constructed = true;
    }
    finally
    {
      if (!constructed)
      {
        delete((void*)allocated, block);
      }
    }
    *(int*)b = (int)proxy;
    return b;
  }

  /// <summary>
  /// Each of these frees the block held in the first word of its argument; the last two forward to
  /// ObjectNodeProxyFree.
  /// </summary>
  internal static unsafe void ObjectMapProxyFree(std.fh* b) { delete((void*)*(int*)b); }
  internal static unsafe void ObjectAllocatorFree(std.ew* b) { delete((void*)*(int*)b); }
  internal static unsafe void ObjectNodeProxyFree(std.ev* b) { delete((void*)*(int*)b); }
  internal static unsafe void ReleaseObjectProxy(std.fj* b) { ObjectNodeProxyFree((std.ev*)b); }
  internal static unsafe void ReleaseConstObjectProxy(std.fk* b) { ObjectNodeProxyFree((std.ev*)b); }

  /// <summary>
  /// Same traversal as MapEraseSubtree, testing the byte at offset 777 as the stop flag. Each
  /// node's entry is destroyed by bna before the node is freed.
  /// </summary>
  internal static unsafe void ObjectMapEraseSubtree(std.u* b, std.ev._Node* _Rootnode)
  {
    std.ev._Node* next = _Rootnode;
    if (*(sbyte*)((nint)_Rootnode + 777) == 0)
    {
      do
      {
        ObjectMapEraseSubtree(b, (std.ev._Node*)*(int*)((nint)next + 8));
        next = (std.ev._Node*)*(int*)next;
        bna(_Rootnode);
        delete((void*)_Rootnode);
        _Rootnode = next;
      } while (*(sbyte*)((nint)next + 777) == 0);
    }
  }

  /// <summary>
  /// Requires a shared non-zero owner, then compares the node pointers at offset 4.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  internal static unsafe bool ObjectIteratorEquals(std.u.const_iterator* b, std.u.const_iterator* _Right)
  {
    uint owner = (uint)(*(int*)b);
    if (owner == 0u || (int)owner != *(int*)_Right)
    {
      _invalid_parameter_noinfo();
    }
    return *(int*)((nint)b + 4) == *(int*)((nint)_Right + 4);
  }
}

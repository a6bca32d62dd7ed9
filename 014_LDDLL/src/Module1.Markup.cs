/*
 * Helpers for a markup document parser, fixed-buffer allocation, CArchive serialization, a
 * progress dialog, a managed output buffer and MFC-style linked lists, all working on raw pointers
 * and fixed byte offsets. The markup code keeps the document text at offset 4 and an array of
 * 32-byte element records at offset 12. The element index fields at 32, 36 and 40 hold the parent,
 * current and child positions, and bwo, bwq, bwr, bwt and bwu move those positions through the
 * tree. The allocation pairs (bvg/bvo and bvj/bvq) and the GCHandle helpers (byz, bzb, bzc, bza)
 * depend on being called in matching order.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Turns the int from cri into a bool, so any nonzero result gives true and zero gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ata(ATL.ac* str1, sbyte* psz2)
    {
        int num;
        if (cri(str1, psz2) != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Writes the length before the bytes because a reader needs the count first. The 0 passed to
    /// AfxWriteStringLength marks the string as not Unicode. The raw characters then come from
    /// crj's buffer, using the same csx length.
    /// </summary>
    internal static CArchive* bvc(CArchive* archive, ATL.ac* str)
    {
        AfxWriteStringLength(archive, (uint)csx((ATL.bb*)str), (uint)0u);
        csi(archive, (void*)crj((ATL.bb*)str), (uint)csx((ATL.bb*)str));
        return archive;
    }

    /// <summary>
    /// Puts the heap block's address in the first pointer slot of self. If malloc fails, bvy
    /// throws, so the store is never reached with a null pointer.
    /// </summary>
    internal static void bvf(ATL.gq* self, uint nBytes)
    {
        char* point = (char*)malloc(nBytes);
        if (point == (char*)0)
        {
            bvy(-2147024882);
        }
        *(char**)self = point;
    }

    /// <summary>
    /// Requests of up to 128 bytes use the inline buffer that sits right after the pointer field
    /// (self + 4), so no heap memory is used. Larger requests go through bvf to malloc. For
    /// example, 100 bytes stays inline and 200 bytes calls malloc(200).
    /// </summary>
    internal static char* bvg(ATL.gq* self, uint nBytes)
    {
        if (nBytes > 128u)
        {
            bvf(self, nBytes);
        }
        else
        {
            *(int*)self = (int)((int*)self + 1);
        }
        return *(char**)self;
    }

    /// <summary>
    /// Turns an element count into a byte size with bvl, using 2 as the per-element factor, and
    /// hands it to bvg.
    /// </summary>
    internal static char* bvh(ATL.gq* self, uint nElements)
    {
        return bvg(self, bvl(nElements, 2u));
    }

    /// <summary>
    /// Works like bvf for the sbyte buffer type: mallocs the block, sends a failure to bvy, and
    /// stores the pointer in the first slot.
    /// </summary>
    internal static void bvi(ATL.gp* self, uint nBytes)
    {
        sbyte* point = (sbyte*)malloc(nBytes);
        if (point == (sbyte*)0)
        {
            bvy(-2147024882);
        }
        *(sbyte**)self = point;
    }

    /// <summary>
    /// Uses the same 128-byte cutoff as bvg. Small requests point at the inline storage at self +
    /// 4, and larger ones are heap-allocated through bvi.
    /// </summary>
    internal static sbyte* bvj(ATL.gp* self, uint nBytes)
    {
        if (nBytes > 128u)
        {
            bvi(self, nBytes);
        }
        else
        {
            *(int*)self = (int)((int*)self + 1);
        }
        return *(sbyte**)self;
    }

    /// <summary>
    /// Multiplies in 64 bits so the overflow can be detected. When the product is above the uint
    /// maximum, it returns an error HRESULT and leaves *piResult unchanged. For example, 65536 ×
    /// 65536 = 2^32 fails, while 65535 × 65536 = 4294901760 is stored and 0 is returned.
    /// </summary>
    internal static int bvk(uint* piResult, uint iLeft, uint iRight)
    {
        ulong product = (ulong)iLeft * (ulong)iRight;
        if (product > 4294967295ul)
        {
            return -2147024809;
        }
        *(uint*)piResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// Element count to byte count with a factor of 1, then on to bvj.
    /// </summary>
    internal static sbyte* bvm(ATL.gp* self, uint nElements)
    {
        return bvj(self, bvl(nElements, 1u));
    }

    internal static void bvn(ATL.gq* self)
    {
        free((void*)*(nint*)self);
    }

    /// <summary>
    /// Frees only when the pointer differs from the inline buffer address self + 4, which matches
    /// the small-request path of bvg. The inline storage is never passed to free.
    /// </summary>
    internal static void bvo(ATL.gq* self)
    {
        if (*(int*)self != (int)((nint)self + 4))
        {
            bvn(self);
        }
    }

    internal static void bvp(ATL.gp* self)
    {
        free((void*)*(nint*)self);
    }

    /// <summary>
    /// Same release rule as bvo, for the sbyte buffer type.
    /// </summary>
    internal static void bvq(ATL.gp* self)
    {
        if (*(int*)self != (int)((nint)self + 4))
        {
            bvp(self);
        }
    }

    /// <summary>
    /// Widens the ushort to uint and hands off to the uint overload of bkl.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bkl(CDivMarkup* self, sbyte* szName, ushort wData)
    {
        return bkl(self, szName, (uint)wData);
    }

    /// <summary>
    /// Hands the point's 8 bytes (two ints) to auh as a single block, then returns the archive so
    /// calls can be chained.
    /// </summary>
    internal static CArchive* bvs(CArchive* ar, tagPOINT* point)
    {
        auh(ar, (void*)point, 8u);
        return ar;
    }

    /// <summary>
    /// Passes the int at offset 4 of the CDC as the device context handle to GDI Rectangle.
    /// </summary>
    internal static int bbd(CDC* self, int x1, int y1, int x2, int y2)
    {
        return Rectangle(*(int*)((nint)self + 4), x1, y1, x2, y2);
    }

    internal static void bvx(CLDObjData* self)
    {
        crr((ATL.ac*)((nint)self + 8));
    }

    /// <summary>
    /// The out-of-memory code that bvf and bvi pass in becomes an MFC memory exception. Any other
    /// code becomes an OLE exception. Both Afx throw calls do not return, so only one of them ever
    /// runs.
    /// </summary>
    internal static void bvy(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Runs crk on the string member at offset 8 and returns self.
    /// </summary>
    internal static CLDObjData* bvz(CLDObjData* self)
    {
        crk((ATL.ac*)((nint)self + 8));
        return self;
    }

    /// <summary>
    /// Builds a rectangle from the four ints at offsets 104 to 116, grown by 5 on every side. For
    /// example, (10,20,30,40) becomes (5,15,35,45).
    /// </summary>
    internal static CRect* bwk(CLink* self, CRect* rect)
    {
        *(int*)rect = *(int*)((nint)self + 104) - 5;
        *(int*)((nint)rect + 4) = *(int*)((nint)self + 108) - 5;
        *(int*)((nint)rect + 8) = *(int*)((nint)self + 112) + 5;
        *(int*)((nint)rect + 12) = *(int*)((nint)self + 116) + 5;
        return rect;
    }

    /// <summary>
    /// Copies the five state ints at offsets 32 to 48, then empties this element array before
    /// appending the source's records. Emptying first is what makes the result an exact copy rather
    /// than a concatenation. The document string is copied last.
    /// </summary>
    internal static void bwn(CMarkup* self, CMarkup* markup)
    {
        *(int*)((nint)self + 32) = *(int*)((nint)markup + 32);
        *(int*)((nint)self + 36) = *(int*)((nint)markup + 36);
        *(int*)((nint)self + 40) = *(int*)((nint)markup + 40);
        *(int*)((nint)self + 44) = *(int*)((nint)markup + 44);
        *(int*)((nint)self + 48) = *(int*)((nint)markup + 48);
        ep* elems = (ep*)((nint)self + 12);
        bkv(elems, 0, -1);
        bxq(elems, (ep*)((nint)markup + 12));
        crp((ATL.ac*)((nint)self + 4), (ATL.ac*)((nint)markup + 4));
    }

    /// <summary>
    /// Resets navigation and sets the next free element index at 44 to 1, which keeps record 0 as
    /// the root. It stores the text (or clears it when null), then parses it with bwy from the
    /// root.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwo(CMarkup* self, sbyte* szDoc)
    {
        *(int*)((nint)self + 44) = 1;
        *(int*)((nint)self + 32) = 0;
        *(int*)((nint)self + 36) = 0;
        *(int*)((nint)self + 40) = 0;
        *(int*)((nint)self + 48) = 0;
        ATL.ac* doc;
        if (szDoc != (sbyte*)0)
        {
            doc = (ATL.ac*)((nint)self + 4);
            crp(doc, szDoc);
        }
        else
        {
            doc = (ATL.ac*)((nint)self + 4);
            cuz((ATL.bb*)doc);
        }
        // Sizes the element array at roughly one record per 64 characters plus 8, growing it only
        // when too small. For example, a 640-character document needs 18 records.
        int required = csx((ATL.bb*)doc) / 64 + 8;
        if (*(int*)((nint)self + 20) < required)
        {
            bkv((ep*)((nint)self + 12), required, -1);
        }
        bool result = false;
        // An empty document skips parsing and always leaves result false.
        if (csx((ATL.bb*)doc) != 0)
        {
            ep* elems = (ep*)((nint)self + 12);
            bkt(bxt(elems, 0));
            int firstChild = bwy(self, 0);
            // The root record's field at offset 24 holds the first top-level element index. It is
            // set only when bwy returned a positive index.
            if (firstChild > 0)
            {
                *(int*)((nint)bxt(elems, 0) + 24) = firstChild;
                result = true;
            }
        }
        // On failure the root is cleared again and the next free index goes back to 1, so no
        // partial parse remains.
        if (!result)
        {
            bkt(bxt((ep*)((nint)self + 12), 0));
            *(int*)((nint)self + 44) = 1;
        }
        *(int*)((nint)self + 32) = 0;
        *(int*)((nint)self + 36) = 0;
        *(int*)((nint)self + 40) = 0;
        *(int*)((nint)self + 48) = 0;
        return result;
    }

    /// <summary>
    /// True only when the element array is not empty and the root has a first child, that is, after
    /// a successful bwo.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwp(CMarkup* self)
    {
        if (*(int*)((nint)self + 20) != 0 && *(int*)((nint)bxt((ep*)((nint)self + 12), 0) + 24) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Searches with the current parent and current position as the starting point. On a hit, the
    /// found record becomes current, its parent field (offset 20) becomes the parent, the child is
    /// cleared and the flag at 48 is set to 1. On a miss, or with an empty array, the state is left
    /// unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwq(CMarkup* self, sbyte* szName)
    {
        if (*(int*)((nint)self + 20) != 0)
        {
            int found = bxd(self, *(int*)((nint)self + 32), *(int*)((nint)self + 36), szName);
            if (found != 0)
            {
                CMarkup.ElemPos* pos = bxt((ep*)((nint)self + 12), found);
                *(int*)((nint)self + 32) = *(int*)((nint)pos + 20);
                *(int*)((nint)self + 36) = found;
                *(int*)((nint)self + 40) = 0;
                *(int*)((nint)self + 48) = 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With no current element, it first moves to one by calling bwq with a null name and ignores
    /// that result. A found child becomes the child position, its parent becomes current, and that
    /// parent's own parent becomes the parent position.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwr(CMarkup* self, sbyte* szName)
    {
        if (*(int*)((nint)self + 36) == 0)
        {
            bwq(self, (sbyte*)0);
        }
        int found = bxd(self, *(int*)((nint)self + 36), *(int*)((nint)self + 40), szName);
        if (found != 0)
        {
            ep* elems = (ep*)((nint)self + 12);
            int parent = *(int*)((nint)bxt(elems, found) + 20);
            CMarkup.ElemPos* pos = bxt(elems, parent);
            *(int*)((nint)self + 32) = *(int*)((nint)pos + 20);
            *(int*)((nint)self + 36) = parent;
            *(int*)((nint)self + 40) = found;
            *(int*)((nint)self + 48) = parent != 0 ? 1 : 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps down one level and needs both a current element and the flag at 48 equal to 1. For
    /// example, (parent, current, child) = (1,3,5) becomes (3,5,0), and the flag becomes 1 because
    /// child 5 was nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwt(CMarkup* self)
    {
        int current = *(int*)((nint)self + 36);
        if (current != 0 && *(int*)((nint)self + 48) == 1)
        {
            int child = *(int*)((nint)self + 40);
            *(int*)((nint)self + 32) = current;
            *(int*)((nint)self + 36) = child;
            *(int*)((nint)self + 40) = 0;
            *(int*)((nint)self + 48) = child != 0 ? 1 : 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps up one level and needs a nonzero parent. For example, (1,3,0), where record 1's parent
    /// is 0, becomes (0,1,3). The old current becomes the child, so bwt can step back down to it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwu(CMarkup* self)
    {
        int parent = *(int*)((nint)self + 32);
        if (parent != 0)
        {
            CMarkup.ElemPos* pos = bxt((ep*)((nint)self + 12), parent);
            int current = *(int*)((nint)self + 36);
            int newCurrent = *(int*)((nint)self + 32);
            *(int*)((nint)self + 32) = *(int*)((nint)pos + 20);
            *(int*)((nint)self + 36) = newCurrent;
            *(int*)((nint)self + 40) = current;
            *(int*)((nint)self + 48) = newCurrent != 0 ? 1 : 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hands out the next free record index from offset 44. When that index equals the array size,
    /// the array grows by half, for example from 8 to 12. The index is returned before the
    /// increment.
    /// </summary>
    internal static int bwv(CMarkup* self)
    {
        int used = *(int*)((nint)self + 44);
        if (used == *(int*)((nint)self + 20))
        {
            bkv((ep*)((nint)self + 12), used / 2 + used, -1);
        }
        *(int*)((nint)self + 44) = *(int*)((nint)self + 44) + 1;
        return *(int*)((nint)self + 44) - 1;
    }

    /// <summary>
    /// Gives back the most recently issued index by decrementing offset 44, and returns 0.
    /// </summary>
    internal static int bww(CMarkup* self)
    {
        *(int*)((nint)self + 44) = *(int*)((nint)self + 44) + -1;
        return 0;
    }

    /// <summary>
    /// Stores the error text at offset 8, combined with the name through cro when a name is given.
    /// It also gives back one record index, and returns -1 so callers can pass the failure on.
    /// </summary>
    internal static int bwx(CMarkup* self, sbyte* szError, sbyte* szName)
    {
        if (szName != (sbyte*)0)
        {
            cro((ATL.ac*)((nint)self + 8), szError, szName);
        }
        else
        {
            crp((ATL.ac*)((nint)self + 8), szError);
        }
        *(int*)((nint)self + 44) = *(int*)((nint)self + 44) + -1;
        return -1;
    }

    /// <summary>
    /// Scans from offset nChar[0] for c, stepping by _mbclen so that a multibyte character is
    /// skipped whole and its trail byte is never matched. The offset of the match or of the
    /// terminator is written back. For example, "ab=c" searched for '=' from 0 sets 2 and returns
    /// true, while no match returns false at the terminator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwz(sbyte* szDoc, int* nChar, sbyte c)
    {
        sbyte* ptr = nChar[0] + szDoc;
        sbyte ch;
        if ((ch = *ptr) != 0)
        {
            while (ch != c)
            {
                ptr = (int)_mbclen((byte*)ptr) + ptr;
                if ((ch = *ptr) == 0)
                {
                    break;
                }
            }
        }
        nChar[0] = (int)(ptr - szDoc);
        int num;
        if (*ptr != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    /// <summary>
    /// Walks a tag's tokens with bxb. Token 0 is the tag name, and an unquoted '&gt;', '/' or '?'
    /// ends the search with false. An empty szAttrib matches the first unquoted name that is not
    /// '='. Otherwise a name matched by bxw is recorded, and a quoted token two positions later
    /// returns true. For example, &lt;a x="1"&gt; gives a(0), x(1), =(2), "1"(3).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bxg(CMarkup* self, CMarkup.TokenPos* token, sbyte* szAttrib)
    {
        int attribIndex = 0;
        int tokenIndex = 0;
        if (bxb(token))
        {
            byte* quoted = (byte*)((nint)token + 16);
            do
            {
                if (*quoted == 0)
                {
                    sbyte ch = cuy((ATL.bb*)((nint)self + 4), *(int*)token);
                    if (ch == 62 || ch == 47 || ch == 63)
                    {
                        return false;
                    }
                    if (ch != 61 && attribIndex == 0 && tokenIndex != 0)
                    {
                        if (szAttrib == (sbyte*)0 || *szAttrib == 0)
                        {
                            return true;
                        }
                        if (bxw(token, szAttrib))
                        {
                            attribIndex = tokenIndex;
                        }
                    }
                }
                else if (attribIndex != 0 && tokenIndex == attribIndex + 2)
                {
                    return true;
                }
                tokenIndex++;
            }
            while (bxb(token));
        }
        return false;
    }

    /// <summary>
    /// Adds nShift to the offsets of the records that follow iPos, walking in document order
    /// through the first child (offset 24), next sibling (28) and parent (20) links until index 0.
    /// Records after the change get all four fields shifted. Ancestors, reached when climbing stops
    /// at parentPos, get only the fields at 8 and 12. bAfterPos skips iPos's own children on the
    /// first step.
    /// </summary>
    internal static void bxn(CMarkup* self, int iPos, int nShift, [MarshalAs(UnmanagedType.U1)] bool bAfterPos)
    {
        ep* elems = (ep*)((nint)self + 12);
        CMarkup.ElemPos* pos;
        int parentPos = *(int*)((nint)bxt(elems, iPos) + 20);
        bool afterPos = bAfterPos;
        if (iPos != 0)
        {
            do
            {
                bool descended = false;
                if (iPos == parentPos)
                {
                    parentPos = *(int*)((nint)bxt(elems, iPos) + 20);
                }
                else if (!afterPos && *(int*)((nint)bxt(elems, iPos) + 24) != 0)
                {
                    iPos = *(int*)((nint)bxt(elems, iPos) + 24);
                    descended = true;
                }
                if (!descended)
                {
                    if (*(int*)((nint)bxt(elems, iPos) + 28) != 0)
                    {
                        iPos = *(int*)((nint)bxt(elems, iPos) + 28);
                    }
                    else
                    {
                        iPos = *(int*)((nint)bxt(elems, iPos) + 20);
                        while (iPos != 0 && iPos != parentPos)
                        {
                            int next = *(int*)((nint)bxt(elems, iPos) + 28);
                            if (next != 0)
                            {
                                iPos = next;
                                break;
                            }
                            iPos = *(int*)((nint)bxt(elems, iPos) + 20);
                        }
                    }
                }
                afterPos = false;
                if (iPos != parentPos)
                {
                    pos = bxr(elems, iPos);
                    *(int*)pos = *(int*)pos + nShift;
                    *(int*)((nint)pos + 4) = *(int*)((nint)pos + 4) + nShift;
                }
                pos = bxr(elems, iPos);
                *(int*)((nint)pos + 8) = *(int*)((nint)pos + 8) + nShift;
                *(int*)((nint)pos + 12) = *(int*)((nint)pos + 12) + nShift;
            }
            while (iPos != 0);
        }
    }

    /// <summary>
    /// Refuses to append an array to itself. It grows to old size plus source size, then copies the
    /// source's 32-byte records after the old end with bxu. The return value is the index of the
    /// first appended record, so 5 + 3 records gives size 8 and returns 5.
    /// </summary>
    internal static int bxq(ep* self, ep* src)
    {
        if (self == src)
        {
            AfxThrowInvalidArgException();
        }
        int oldSize = *(int*)((nint)self + 8);
        bkv(self, oldSize + *(int*)((nint)src + 8), -1);
        bxu((CMarkup.ElemPos*)(oldSize * 32 + *(int*)((nint)self + 4)), (CMarkup.ElemPos*)*(int*)((nint)src + 4), *(int*)((nint)src + 8));
        return oldSize;
    }

    internal static CMarkup.ElemPos* bxr(ep* self, int nIndex)
    {
        return bxt(self, nIndex);
    }

    internal static CMarkup.ElemPos* czl(ep* self, int nIndex)
    {
        return bxs(self, nIndex);
    }

    /// <summary>
    /// Checks the index against the size at offset 8 and returns data pointer + index × 32. An
    /// out-of-range index throws, so the null return is never reached.
    /// </summary>
    internal static CMarkup.ElemPos* bxs(ep* self, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
        {
            return (CMarkup.ElemPos*)(nIndex * 32 + *(int*)((nint)self + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    /// <summary>
    /// Same checked lookup as bxs, and the one most callers here use.
    /// </summary>
    internal static CMarkup.ElemPos* bxt(ep* self, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
        {
            return (CMarkup.ElemPos*)(nIndex * 32 + *(int*)((nint)self + 4));
        }
        AfxThrowInvalidArgException();
        return null;
    }

    /// <summary>
    /// These _tc helpers map to the CRT multibyte functions, so characters are handled as whole
    /// lead/trail byte sequences. _mbsnbcmp compares n bytes, not n characters.
    /// </summary>
    internal static void _tccpy(sbyte* _Destination, sbyte* _Source)
    {
        _mbccpy((byte*)_Destination, (byte*)_Source);
    }

    internal static sbyte* _tcschr(sbyte* _S, uint _C)
    {
        return (sbyte*)_mbschr((byte*)_S, _C);
    }

    internal static int _tcsncmp(sbyte* _s1, sbyte* _s2, uint _n)
    {
        return _mbsnbcmp((byte*)_s1, (byte*)_s2, _n);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bxv(CMarkup.ElemPos* self)
    {
        return *(int*)((nint)self + 4) == *(int*)((nint)self + 8) + 1;
    }

    /// <summary>
    /// Starts a token cursor on document sz: position 0, the field at 4 set to -1, the field at 8
    /// set to 0, and the quoted flag at 16 cleared.
    /// </summary>
    internal static CMarkup.TokenPos* bxx(CMarkup.TokenPos* self, sbyte* sz)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = -1;
        *(int*)((nint)self + 8) = 0;
        *(sbyte*)((nint)self + 16) = 0;
        *(int*)((nint)self + 12) = (int)sz;
        return self;
    }

    /// <summary>
    /// Writes parent, current and child to ints 8 to 10 (byte offsets 32 to 40) and sets int 12
    /// (offset 48) to 1 only for a nonzero iPos. Int 11, the next free record index, is not
    /// touched.
    /// </summary>
    internal static void bxy(CMarkup* self, int iPosParent, int iPos, int iPosChild)
    {
        *(int*)((int*)self + 8) = iPosParent;
        *(int*)((int*)self + 8 + 1) = iPos;
        *(int*)((int*)self + 8 + 1 + 1) = iPosChild;
        int num;
        if (iPos != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        *(int*)((int*)self + 8 + 1 + 1 + 1 + 1) = num;
    }

    /// <summary>
    /// Clears the same four navigation ints as bxy, again leaving the record counter at offset 44
    /// as it is.
    /// </summary>
    internal static void bxz(CMarkup* self)
    {
        *(int*)((int*)self + 8) = 0;
        *(int*)((int*)self + 8 + 1) = 0;
        *(int*)((int*)self + 8 + 1 + 1) = 0;
        *(int*)((int*)self + 8 + 1 + 1 + 1 + 1) = 0;
    }

    /// <summary>
    /// Initializes the list with a block size of 10 through bye.
    /// </summary>
    internal static CAllocList* bya(CAllocList* self)
    {
        bye((gw*)self, (uint)10u);
        return self;
    }

    /// <summary>
    /// Resets the list to empty: count, free list, tail and head are zeroed. The node blocks
    /// chained at int 5 are released with csl and that link is cleared.
    /// </summary>
    internal static void byn(gw* self)
    {
        gw.CNode* node = *(gw.CNode**)((int*)self + 1);
        while (node != (gw.CNode*)0)
        {
            node = *(gw.CNode**)node;
        }
        *(int*)((int*)self + 3) = 0;
        *(int*)((int*)self + 4) = 0;
        *(int*)((int*)self + 2) = 0;
        *(int*)((int*)self + 1) = 0;
        csl(*(gw.CNode**)((int*)self + 5));
        *(int*)((int*)self + 5) = 0;
    }

    /// <summary>
    /// Pushes the node onto the free list at int 4 and decrements the count at int 3. When the
    /// count reaches 0, byn releases all the blocks, which invalidates every node including this
    /// one.
    /// </summary>
    internal static void byp(gw* self, gw.CNode* node)
    {
        *(gw.CNode**)node = *(gw.CNode**)((int*)self + 4);
        *(gw.CNode**)((int*)self + 4) = node;
        *(int*)((int*)self + 3) = *(int*)((int*)self + 3) + -1;
        if (*(int*)((int*)self + 3) == 0)
        {
            byn(self);
        }
    }

    /// <summary>
    /// Throws on a null argument. Otherwise it returns 1 when both slots hold the same pointer, so
    /// equality means identity, not equal contents.
    /// </summary>
    internal static int byq(ALLOC_INFO** pElement1, ALLOC_INFO** pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }
        return (pElement1[0] == pElement2[0]) ? 1 : 0;
    }

    /// <summary>
    /// A count of 0 with a null array is allowed. Bit 0 of the int at offset 24 of the archive
    /// chooses csi or auh. Chunks are capped at 536870911 pointers so that chunk × 4 (at most
    /// 2147483644 bytes) stays within an int for the pointer advance.
    /// </summary>
    internal static void byr(CArchive* ar, ALLOC_INFO** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            ALLOC_INFO** ptr = pElements;
            if ((uint)nCount > 0u)
            {
                uint chunk;
                do
                {
                    if (remaining < 536870911u)
                    {
                        chunk = remaining;
                    }
                    else
                    {
                        chunk = 536870911u;
                    }
                    csi(ar, (void*)ptr, chunk * 4u);
                    remaining -= chunk;
                    ptr = (ALLOC_INFO**)((byte*)ptr + (long)(int)(chunk * 4u));
                }
                while (remaining > 0u);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            ALLOC_INFO** ptr2 = pElements;
            if ((uint)nCount > 0u)
            {
                uint chunk;
                do
                {
                    if (remaining < 536870911u)
                    {
                        chunk = remaining;
                    }
                    else
                    {
                        chunk = 536870911u;
                    }
                    uint byteCount = chunk * 4u;
                    auh(ar, (void*)ptr2, byteCount);
                    remaining -= chunk;
                    ptr2 = (ALLOC_INFO**)((byte*)ptr2 + (long)(int)byteCount);
                }
                while (remaining > 0u);
            }
        }
    }

    /// <summary>
    /// Scales the grid cell at offsets 20 and 24 by the grid width and adds fixed offsets. For
    /// example, cell (2,3) with width 10 gives (60,77).
    /// </summary>
    internal static CPoint* byu(CPowerRail* self, CPoint* point, int pos, uint dwGridWidth)
    {
        *(int*)point = *(int*)((nint)self + 20) * (int)dwGridWidth + 40;
        *(int*)((nint)point + 4) = *(int*)((nint)self + 24) * (int)dwGridWidth + 47;
        return point;
    }

    /// <summary>
    /// Returns the same point as byu for the same inputs.
    /// </summary>
    internal static CPoint* byv(CPowerRail* self, CPoint* point, int pos, uint dwGridWidth)
    {
        *(int*)point = *(int*)((nint)self + 20) * (int)dwGridWidth + 40;
        *(int*)((nint)point + 4) = *(int*)((nint)self + 24) * (int)dwGridWidth + 47;
        return point;
    }

    internal static void byx(CPowerRail* self, CDC* pDC, int fObjTypeName, int fMonitoring, CPoint ptPos, int bDrawFocusRect)
    {
    }

    /// <summary>
    /// Appends each non-empty output line plus a newline to the StringBuilder held through the
    /// handle in ags. The null Data that the event sends at end of stream is skipped.
    /// </summary>
    internal static void byy(object sendingProcess, System.Diagnostics.DataReceivedEventArgs outLine)
    {
        if (!string.IsNullOrEmpty(outLine.Data))
        {
            bzc(ags).AppendFormat("{0}\n", (object)outLine.Data);
        }
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores it as an int in the first field. bzb sets the
    /// target, bzc reads it, and bza must run last to free the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static cs* byz(cs* self)
    {
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the field, so bzb or bzc must not be called afterward without a
    /// new byz.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void bza(cs* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Points the existing handle at t. byz must have run first, because the handle comes from the
    /// stored field.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static cs* bzb(cs* self, System.Text.StringBuilder t)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Reads the handle's target back as a StringBuilder. It is null until bzb has set one.
    /// </summary>
    internal static System.Text.StringBuilder bzc(cs* self)
    {
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)self);
        return (System.Text.StringBuilder)gCHandle.Target;
    }

    internal static void bzd(CProgressDlg* self)
    {
    }

    internal static void bze(CProgressDlg* self)
    {
        bzg(self, 0u);
    }

    /// <summary>
    /// Undoes bzk's change to the parent window through bzj before cvf runs on the dialog window.
    /// </summary>
    internal static int bzi(CProgressDlg* self)
    {
        bzj(self);
        return cvf((CWnd*)self);
    }

    /// <summary>
    /// Acts only when the flag at 220 shows that bzk called cvd with 0 on the saved window at 104,
    /// and then calls cvd with 1 on it. The flag is cleared either way, so a second call does
    /// nothing.
    /// </summary>
    internal static void bzj(CProgressDlg* self)
    {
        if (*(int*)((nint)self + 220) != 0)
        {
            uint hWnd = (uint)(*(int*)((nint)self + 104));
            if (hWnd != 0)
            {
                cvd(hWnd, 1);
            }
        }
        *(int*)((nint)self + 220) = 0;
    }

    /// <summary>
    /// Saves the window from cvc at offset 104. If cvb reports nonzero for it, cvd is called with 0
    /// and the flag at 220 records that. If creating dialog template 102 fails, bzj reverses that
    /// step and 0 is returned.
    /// </summary>
    internal static int bzk(CProgressDlg* self, CWnd* pParent)
    {
        CWnd* pWnd = cvc(pParent, 0);
        *(int*)((nint)self + 104) = (int)pWnd;
        if (pWnd != (CWnd*)0 && cvb(pWnd) != 0)
        {
            cvd(*(uint*)((nint)self + 104), 0);
            *(int*)((nint)self + 220) = 1;
        }
        if (atb((CDialog*)self, 102, pParent) == 0)
        {
            bzj(self);
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Binds dialog control 1003 to the progress control embedded at offset 116.
    /// </summary>
    internal static void bzl(CProgressDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1003, (CWnd*)((nint)self + 116));
    }

    internal static AFX_MSGMAP* bzm(CProgressDlg* self)
    {
        return bzn();
    }

    /// <summary>
    /// Sets the text of dialog control 1005 through crm.
    /// </summary>
    internal static void bzo(CProgressDlg* self, sbyte* lpszMessage)
    {
        crm(ctf((CWnd*)self, 1005), lpszMessage);
    }

    /// <summary>
    /// Sets the flag at 216. bzw returns it once and then clears it.
    /// </summary>
    internal static void bzp(CProgressDlg* self)
    {
        *(int*)((nint)self + 216) = 1;
    }

    /// <summary>
    /// Keeps the range at 204 and 208 so that bzy can apply it again at dialog initialization. The
    /// control receives the values cut to short.
    /// </summary>
    internal static void bzq(CProgressDlg* self, int nLower, int nUpper)
    {
        *(int*)((nint)self + 204) = nLower;
        *(int*)((nint)self + 208) = nUpper;
        cad((CProgressCtrl*)((nint)self + 116), (short)nLower, (short)nUpper);
    }

    /// <summary>
    /// Calls bzv, sets the absolute position and passes the new position to bzx. The previous
    /// position is returned.
    /// </summary>
    internal static int bzr(CProgressDlg* self, int nPos)
    {
        bzv(self);
        int previous = cac((CProgressCtrl*)((nint)self + 116), nPos);
        bzx(self, nPos);
        return previous;
    }

    internal static int bzs(CProgressDlg* self, int nStep)
    {
        *(int*)((nint)self + 212) = nStep;
        return cab((CProgressCtrl*)((nint)self + 116), nStep);
    }

    /// <summary>
    /// Moves by an offset. bzx gets previous + nPos, so a previous position of 30 with an offset of
    /// 5 gives 35.
    /// </summary>
    internal static int bzt(CProgressDlg* self, int nPos)
    {
        bzv(self);
        int previous = caa((CProgressCtrl*)((nint)self + 116), nPos);
        bzx(self, previous + nPos);
        return previous;
    }

    /// <summary>
    /// Steps by the stored increment at 212, and bzx gets previous + step as the new position.
    /// </summary>
    internal static int bzu(CProgressDlg* self)
    {
        bzv(self);
        int previous = bzz((CProgressCtrl*)((nint)self + 116));
        bzx(self, *(int*)((nint)self + 212) + previous);
        return previous;
    }

    /// <summary>
    /// Calls bzv, then returns the flag at 216 and clears it, so each setting from bzp is reported
    /// only once.
    /// </summary>
    internal static int bzw(CProgressDlg* self)
    {
        bzv(self);
        int result = *(int*)((nint)self + 216);
        *(int*)((nint)self + 216) = 0;
        return result;
    }

    /// <summary>
    /// After base initialization (crq), it applies the stored range, step and lower bound as the
    /// starting position, because the control only exists from this point on.
    /// </summary>
    internal static int bzy(CProgressDlg* self)
    {
        crq((CDialog*)self);
        CProgressCtrl* progress = (CProgressCtrl*)((nint)self + 116);
        cad(progress, (short)*(int*)((nint)self + 204), (short)*(int*)((nint)self + 208));
        cab(progress, *(int*)((nint)self + 212));
        cac(progress, *(int*)((nint)self + 204));
        return 1;
    }

    /// <summary>
    /// Each progress helper sends its message to the control's window handle stored at offset 32.
    /// </summary>
    internal static int bzz(CProgressCtrl* self)
    {
        return SendMessageA(*(uint*)((nint)self + 32), 1029u, 0u, 0);
    }

    internal static int caa(CProgressCtrl* self, int nPos)
    {
        return SendMessageA(*(uint*)((nint)self + 32), 1027u, (uint)nPos, 0);
    }

    internal static int cab(CProgressCtrl* self, int nStep)
    {
        return SendMessageA(*(uint*)((nint)self + 32), 1028u, (uint)nStep, 0);
    }

    internal static int cac(CProgressCtrl* self, int nPos)
    {
        return SendMessageA(*(uint*)((nint)self + 32), 1026u, (uint)nPos, 0);
    }

    /// <summary>
    /// Packs the range into lParam with the lower bound in the low word and the upper bound in the
    /// high word. For example, 0 and 100 give 100 &lt;&lt; 16 = 6553600. The ushort casts keep a
    /// negative lower bound inside the low word.
    /// </summary>
    internal static void cad(CProgressCtrl* self, short nLower, short nUpper)
    {
        SendMessageA(*(uint*)((nint)self + 32), 1025u, 0u, unchecked((uint)((ushort)nUpper << 16) | (ushort)nLower));
    }

    /// <summary>
    /// Copies ints 1 to 4 from the source and leaves int 0 of self untouched.
    /// </summary>
    internal static CTargetOptions* cah(CTargetOptions* self, CTargetOptions* source)
    {
        *(int*)((int*)self + 1) = *(int*)((int*)source + 1);
        *(int*)((int*)self + 2) = *(int*)((int*)source + 2);
        *(int*)((int*)self + 3) = *(int*)((int*)source + 3);
        *(int*)((int*)self + 4) = *(int*)((int*)source + 4);
        return self;
    }

    /// <summary>
    /// Maps the bool to 1 or 0 and hands off to the uint overload.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bkl(CDivMarkup* self, sbyte* szName, [MarshalAs(UnmanagedType.U1)] bool fData)
    {
        return bkl(self, szName, (uint)(fData ? 1 : 0));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool czi(CDivMarkup* self, sbyte* szName, int nData)
    {
        return bkl(self, szName, (uint)nData);
    }

    internal static CArchive* czj(CArchive* self, int* i)
    {
        return bvr(self, i);
    }

    internal static CArchive* czk(CArchive* self, int i)
    {
        return bvt(self, i);
    }

    internal static void cam(AFX_EXCEPTION_LINK* self)
    {
        AfxTryCleanup();
    }

    internal static CRuntimeClass* cao()
    {
        return csm();
    }

    internal static CObject* cas()
    {
        CRefObList* pRefObList = (CRefObList*)@new(28u);
        bool constructed = false;
        CRefObList* result;
        try
        {
            if (pRefObList != (CRefObList*)0)
            {
                result = cax(pRefObList, 10);
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&aup), (void*)pRefObList);
            }
        }
        return (CObject*)result;
    }

    internal static CRuntimeClass* cat()
    {
        return csm();
    }

    /// <summary>
    /// Passes each stored object (node int 2) to car while following the next links from the head.
    /// Then it zeroes the list fields and releases the node blocks with csl.
    /// </summary>
    internal static void cay(CRefObList* self)
    {
        __POSITION* position = *(__POSITION**)((int*)self + 1);
        while (position != (__POSITION*)0)
        {
            __POSITION* current = position;
            position = *(__POSITION**)position;
            car(*(CObject**)((int*)current + 2));
        }
        *(int*)((int*)self + 3) = 0;
        *(int*)((int*)self + 4) = 0;
        *(int*)((int*)self + 2) = 0;
        *(int*)((int*)self + 1) = 0;
        csl(*(CRefObList.CNode**)((int*)self + 5));
        *(int*)((int*)self + 5) = 0;
    }

    /// <summary>
    /// Same free-list push as byp. When the count reaches zero, cay releases every stored object
    /// and all blocks.
    /// </summary>
    internal static void cbb(CRefObList* self, CRefObList.CNode* node)
    {
        *(CRefObList.CNode**)node = *(CRefObList.CNode**)((int*)self + 4);
        *(CRefObList.CNode**)((int*)self + 4) = node;
        *(int*)((int*)self + 3) = *(int*)((int*)self + 3) + -1;
        if (*(int*)((int*)self + 3) == 0)
        {
            cay(self);
        }
    }

    /// <summary>
    /// Starts at the other list's tail (offset 8) and follows each node's link at offset 4, so the
    /// objects reach the per-object cbc overload from last to first.
    /// </summary>
    internal static void cbc(CRefObList* self, CRefObList* pNewList)
    {
        __POSITION* position = *(__POSITION**)((nint)pNewList + 8);
        while (position != (__POSITION*)0)
        {
            CRefObList.CNode* node = (CRefObList.CNode*)(void*)position;
            position = *(__POSITION**)((nint)node + 4);
            cbc(self, *(CRefObject**)((nint)node + 8));
        }
    }

    /// <summary>
    /// Starts at the head (offset 4) and follows the link at offset 0, so objects are handled in
    /// list order.
    /// </summary>
    internal static void cbd(CRefObList* self, CRefObList* pNewList)
    {
        __POSITION* position = *(__POSITION**)((nint)pNewList + 4);
        while (position != (__POSITION*)0)
        {
            CRefObList.CNode* node = (CRefObList.CNode*)(void*)position;
            position = *(__POSITION**)node;
            cbd(self, *(CRefObject**)((nint)node + 8));
        }
    }

    /// <summary>
    /// Returns null when nIndex is not below the count at int 3. Otherwise it follows next links
    /// nIndex times from the head, so index 2 gives the third node.
    /// </summary>
    internal static __POSITION* cbj(CRefObList* self, int nIndex)
    {
        if (nIndex >= *(int*)((int*)self + 3))
        {
            return null;
        }
        CRefObList.CNode* node = *(CRefObList.CNode**)((int*)self + 1);
        int remaining = nIndex;
        if (remaining != 0)
        {
            do
            {
                remaining--;
                node = *(CRefObList.CNode**)node;
            } while (remaining != 0);
        }
        return (__POSITION*)node;
    }

    /// <summary>
    /// Starts at the node after startAfter, or at the head when it is null, and compares stored
    /// pointers by identity. It returns the first matching node, or null if there is none.
    /// </summary>
    internal static __POSITION* cbk(CRefObList* self, CRefObject* pFindComp, __POSITION* startAfter)
    {
        CRefObList.CNode* node = (startAfter != (__POSITION*)0) ? *(CRefObList.CNode**)startAfter : *(CRefObList.CNode**)((int*)self + 1);
        while (node != (CRefObList.CNode*)0)
        {
            if (*(CRefObject**)((nint)node + 8) == pFindComp)
            {
                return (__POSITION*)node;
            }
            node = *(CRefObList.CNode**)node;
        }
        return null;
    }
}

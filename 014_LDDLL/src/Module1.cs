/*
 * Supplies raw-pointer helpers for dialogs, window and drawing calls, a block cipher with its byte
 * packing, a CRC-32 table, a command list and undo history, array removal and container
 * assignment. Every method takes its object as a pointer and reaches fields by fixed byte offsets,
 * so each offset must match the layout of the type it is used on. Commands build their own inverse
 * through CreateUndo and CreateRedo, and the history keeps ring positions modulo the size at
 * offset 28. For encryption, BytesToBlock packs eight bytes, BlowFishEncryptBlock or
 * BlowFishDecryptBlock transforms them, and BlockToBytes unpacks them. Crc32Construct must fill
 * the table before Crc32Update reads it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

unsafe internal partial class Module1
{
	internal unsafe static CRuntimeClass* AddStringGetRuntimeClass()
	{
		return crz();
	}

	/// <summary>
	/// Binds the dialog's controls and string fields to their resource IDs in one pass, in the
	/// direction pDX selects. The embedded controls sit at offsets 136 and 220, and the strings sit
	/// four bytes apart from 304 to 320. ID 7016 is bound twice: once as the control at 136 and
	/// once as the text field at 320.
	/// </summary>
	internal unsafe static void AddStringDoDataExchange(CAddString* self, CDataExchange* pDX)
	{
		DDX_Control(pDX, 7016, (CWnd*)((byte*)self + 136));
		DDX_Control(pDX, 7017, (CWnd*)((byte*)self + 220));
		DDX_Text(pDX, 1008, (ATL.ac*)((byte*)self + 304));
		DDX_Text(pDX, 7000, (ATL.ac*)((byte*)self + 308));
		DDX_Text(pDX, 7002, (ATL.ac*)((byte*)self + 312));
		DDX_Text(pDX, 7003, (ATL.ac*)((byte*)self + 316));
		DDX_Text(pDX, 7016, (ATL.ac*)((byte*)self + 320));
	}

	internal unsafe static AFX_MSGMAP* AddStringGetMessageMap(CAddString* self)
	{
		return asv();
	}

	/// <summary>
	/// Converts str2 through crj and compares it with str1 through cri. The strings count as equal
	/// only when cri returns zero, and StringNotEquals below is the exact negation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEquals(ATL.ac* str1, ATL.ac* str2)
	{
		return cri(str1, crj((ATL.bb*)str2)) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringNotEquals(ATL.ac* str1, ATL.ac* str2)
	{
		return cri(str1, crj((ATL.bb*)str2)) != 0;
	}

	/// <summary>
	/// Only the low 16 bits of nIDTemplate reach atb, so template IDs above 65535 wrap.
	/// </summary>
	internal unsafe static int DialogCreate(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
	{
		return atb(self, (ushort)nIDTemplate, pParentWnd);
	}

	internal unsafe static void ObjectSerialize(CObject* self, CArchive* ar)
	{
		return;
	}

	internal unsafe static void ObjectAssertValid(CObject* self)
	{
		return;
	}

	internal unsafe static void ObjectDump(CObject* self, CDumpContext* dc)
	{
		return;
	}

	internal unsafe static void WndDoDataExchange(CWnd* self, CDataExchange* pDX)
	{
		return;
	}

	/// <summary>
	/// WndDisable and WndEnable pass 0 or 1 to EnableWindow for the window handle stored at offset
	/// 32. WndPostMessage, WndInvalidateRect and the spin methods use the same handle.
	/// </summary>
	internal unsafe static void WndDisable(CWnd* self)
	{
		EnableWindow(*(int*)((byte*)self + 32), 0);
	}

	internal unsafe static void WndEnable(CWnd* self)
	{
		EnableWindow(*(int*)((byte*)self + 32), 1);
	}

	/// <summary>
	/// Round function. It splits ui into four bytes and uses each byte as an index into one of four
	/// 256-entry tables of 4-byte values, starting at offsets 88, 1112, 2136 and 3160, 1024 bytes
	/// apart. The result is ((T88[top] + T1112[second]) XOR T2136[third]) + T3160[low], with every
	/// addition wrapping at 32 bits. For example, a top byte of 3 reads the value at offset 88 + 12
	/// = 100.
	/// </summary>
	internal unsafe static uint BlowFishF(CBlowFish* self, uint ui)
	{
		return (uint)((*(int*)((byte)(ui >> 16) * 4 + (byte*)self + 1112) + *(int*)((byte)(ui >> 24) * 4 + (byte*)self + 88) ^ *(int*)((byte)(ui >> 8) * 4 + (byte*)self + 2136)) + *(int*)((byte)ui * 4 + (byte*)self + 3160));
	}

	/// <summary>
	/// Encrypts one 8-byte block in place with sixteen Feistel rounds keyed by eighteen 4-byte
	/// values at offsets 16 through 84. Offset 16 is XORed into the left half first, offsets 20 to
	/// 80 feed the rounds in ascending order, and offset 84 is XORed into the right half at the
	/// end. The halves are written back swapped, right half first.
	/// </summary>
	internal unsafe static void BlowFishEncryptBlock(CBlowFish* self, SBlock* block)
	{
		uint left = (uint)(*(int*)((byte*)self + 16) ^ *(int*)block);
		// Each line updates the half not changed by the line before and feeds the freshly changed
		// half to BlowFishF, so the lines cannot be reordered.
		uint right = BlowFishF(self, left) ^ *(uint*)((byte*)self + 20) ^ *(uint*)((byte*)block + 4);
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 24));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 28));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 32));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 36));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 40));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 44));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 48));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 52));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 56));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 60));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 64));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 68));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 72));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 76));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 80));
		*(int*)block = (int)(*(uint*)((byte*)self + 84) ^ right);
		*(int*)((byte*)block + 4) = (int)left;
	}

	/// <summary>
	/// Inverse of BlowFishEncryptBlock: the same round structure with the key values taken in
	/// reverse, offset 84 first and offset 16 last. Decrypting an encrypted block with the same
	/// tables and keys restores the original two words.
	/// </summary>
	internal unsafe static void BlowFishDecryptBlock(CBlowFish* self, SBlock* block)
	{
		uint left = (uint)(*(int*)((byte*)self + 84) ^ *(int*)block);
		uint right = BlowFishF(self, left) ^ *(uint*)((byte*)self + 80) ^ *(uint*)((byte*)block + 4);
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 76));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 72));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 68));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 64));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 60));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 56));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 52));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 48));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 44));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 40));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 36));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 32));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 28));
		right = right ^ (BlowFishF(self, left) ^ *(uint*)((byte*)self + 24));
		left = left ^ (BlowFishF(self, right) ^ *(uint*)((byte*)self + 20));
		*(int*)block = (int)(*(uint*)((byte*)self + 16) ^ right);
		*(int*)((byte*)block + 4) = (int)left;
	}

	/// <summary>
	/// Packs eight bytes from p into the block's two 32-bit words, most significant byte first:
	/// bytes 0 to 3 form the first word and bytes 4 to 7 the second. For bytes 01 02 03 04 05 06 07
	/// 08 the words become 0x01020304 and 0x05060708. p must point to at least eight readable
	/// bytes.
	/// </summary>
	internal unsafe static void BytesToBlock(byte* p, SBlock* b)
	{
		*(int*)b = 0;
		*(int*)b |= (int)*p << 24;
		p++;
		*(int*)b |= (int)*p << 16;
		p++;
		*(int*)b |= (int)*p << 8;
		p++;
		*(int*)b |= (int)*p;
		p++;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 4) |= (int)*p << 24;
		p++;
		*(int*)((byte*)b + 4) |= (int)*p << 16;
		p++;
		// The last two bytes are merged through locals, giving the same OR of shifted bytes as the
		// steps above.
		uint high = (uint)(*(int*)((byte*)b + 4));
		uint combined = (uint)(*p << 8) | high;
		p++;
		*(int*)((byte*)b + 4) = (int)combined;
		*(int*)((byte*)b + 4) = (int)(*p | combined);
	}

	/// <summary>
	/// Writes the block into the eight bytes just before p, so p must point one past the end of the
	/// destination. Walking backward, it writes the second word's bytes in storage order and then
	/// the first word's. On a little-endian host this leaves each word most significant byte first,
	/// the layout BytesToBlock reads.
	/// </summary>
	internal unsafe static void BlockToBytes(SBlock* b, byte* p)
	{
		p--;
		*p = *(byte*)((byte*)b + 4);
		p--;
		*p = *(byte*)((byte*)b + 4 + 1);
		p--;
		*p = *(byte*)((byte*)b + 4 + 2);
		p--;
		*p = *(byte*)((byte*)b + 4 + 3);
		p--;
		*p = *(byte*)b;
		p--;
		*p = *(byte*)((byte*)b + 1);
		p--;
		*p = *(byte*)((byte*)b + 2);
		*(p - 1) = *(byte*)((byte*)b + 3);
	}

	internal unsafe static CRuntimeClass* CommandGetRuntimeClass()
	{
		return csm();
	}

	/// <summary>
	/// Returns a node to the free chain: the node's first field takes the current chain head at
	/// offset 16, and the node becomes the new head. The count at offset 12 then drops by one. At
	/// zero, CommandListRemoveAll resets the list and hands its block pointer to csl, so the node
	/// must not be used afterwards.
	/// </summary>
	internal unsafe static void CommandListFreeNode(bw* self, bw.CNode* node)
	{
		*(int*)node = *(int*)((byte*)self + 16);
		*(int*)((byte*)self + 16) = (int)node;
		*(int*)((byte*)self + 12) = *(int*)((byte*)self + 12) + -1;
		if (*(int*)((byte*)self + 12) == 0)
		{
			CommandListRemoveAll(self);
			return;
		}
		return;
	}

	/// <summary>
	/// Reads through csj and raises an archive exception with code 3 whenever fewer than nCount
	/// bytes come back, so no caller continues with a partly filled buffer.
	/// </summary>
	internal unsafe static void ArchiveEnsureRead(CArchive* self, void* lpBuf, uint nCount)
	{
		if (csj(self, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, 0);
		}
	}

	/// <summary>
	/// Moves nCount pointer-sized elements between the archive and pElements. The lowest bit of the
	/// archive field at offset 24 picks the path: if clear, the bytes go to csi; if set, they are
	/// read through ArchiveEnsureRead. A null array is rejected unless nCount is zero, and a zero
	/// count does nothing.
	/// </summary>
	internal unsafe static void SerializeCommandElements(CArchive* ar, CCommand** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			CCommand** current = pElements;
			if (remaining != 0U)
			{
				do
				{
					uint chunk;
					// Chunks are capped at 536870911 elements so that chunk * 4 stays within 32
					// bits (536870911 * 4 = 2147483644). A count of 3 goes in one chunk of 12
					// bytes.
					if (remaining < 536870911U)
					{
						chunk = remaining;
					}
					else
					{
						chunk = 536870911U;
					}
					csi(ar, (void*)current, chunk * 4U);
					remaining -= chunk;
					// Advances by the bytes just handled so the next chunk starts where this one
					// ended.
					current = (CCommand**)((int)(chunk * 4U) + (byte*)current);
				}
				while (remaining != 0U);
				return;
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			CCommand** current = pElements;
			if (remaining != 0U)
			{
				do
				{
					uint chunk;
					if (remaining < 536870911U)
					{
						chunk = remaining;
					}
					else
					{
						chunk = 536870911U;
					}
					uint byteCount = chunk * 4U;
					ArchiveEnsureRead(ar, (void*)current, byteCount);
					remaining -= chunk;
					current = (CCommand**)((int)byteCount + (byte*)current);
				}
				while (remaining != 0U);
				return;
			}
		}
	}

	/// <summary>
	/// Walks the node chain from the head at offset 4, then zeroes the count (12), the free chain
	/// (16), the tail (8) and the head (4). It passes the block pointer at offset 20 to csl before
	/// clearing that pointer too, so any node address taken from the list earlier stops being
	/// valid.
	/// </summary>
	internal unsafe static void CommandListRemoveAll(bw* self)
	{
		bw.CNode* node = (bw.CNode*)(*(int*)((byte*)self + 4));
		if (node != null)
		{
			do
			{
				node = (bw.CNode*)(*(int*)node);
			}
			while (node != null);
		}
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 4) = 0;
		csl(*(int*)((byte*)self + 20));
		*(int*)((byte*)self + 20) = 0;
	}

	internal unsafe static void CommandDestroy(CCommand* self)
	{
		return;
	}

	/// <summary>
	/// Deleter handed to ___CxxCallUnwindDelDtor by the CreateUndo and CreateRedo methods below.
	/// </summary>
	internal unsafe static void DeleteMemory(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// Reports a value with every bit set, distinct from the small type codes the other commands
	/// return.
	/// </summary>
	internal unsafe static uint CommandMacroGetType(CCommandMacro* self)
	{
		return 4294967295U;
	}

	internal unsafe static void TypedPtrArrayDestroy(cd* self)
	{
		cso((CPtrArray*)self);
	}

	/// <summary>
	/// Bounds-checked access. nIndex must run from 0 to the size at offset 8 minus one, and the
	/// result is the data pointer at offset 4 plus nIndex * 4, so index 2 yields data + 8. Negative
	/// or too-large indexes raise an invalid-argument exception.
	/// </summary>
	internal unsafe static void** PtrArrayElementAt(CPtrArray* self, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8))
		{
			return (void**)(nIndex * 4 + *(int*)((byte*)self + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static void CommandHistoryOnCommand(ICommandHistory* self, CCommand* pCmd)
	{
		return;
	}

	/// <summary>
	/// Returns 1 when the field at offset 12 is nonzero, else 0. CommandHistoryCanUndo below tests
	/// offset 8 the same way.
	/// </summary>
	internal unsafe static int CommandHistoryCanRedo(ICommandHistory* self)
	{
		int result;
		if (*(int*)((byte*)self + 12) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static int CommandHistoryCanUndo(ICommandHistory* self)
	{
		int result;
		if (*(int*)((byte*)self + 8) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Steps back one slot in a ring whose size is at offset 28. Adding size before the modulo
	/// keeps the result non-negative: with size 10, position 0 becomes 9. The size must be nonzero.
	/// </summary>
	internal unsafe static int CommandHistoryPreviousPosition(ICommandHistory* self, int iPos)
	{
		int size = *(int*)((byte*)self + 28);
		return (iPos + size - 1) % size;
	}

	/// <summary>
	/// Lowers the count at offset 16 by one but never below -1 - size, using the size at offset 28.
	/// With size 10 the count stops at -11.
	/// </summary>
	internal unsafe static void CommandHistoryDecrementCount(ICommandHistory* self)
	{
		int lowest = -1 - *(int*)((byte*)self + 28);
		int decremented = *(int*)((byte*)self + 16) - 1;
		int count;
		if (decremented > lowest)
		{
			count = decremented;
		}
		else
		{
			count = lowest;
		}
		*(int*)((byte*)self + 16) = count;
	}

	/// <summary>
	/// Works on a caller-held counter and uses a floor of -size instead: with size 10, a counter at
	/// -10 stays at -10.
	/// </summary>
	internal unsafe static void CommandHistoryDecrementCount(ICommandHistory* self, int* rCount)
	{
		int lowest = -*(int*)((byte*)self + 28);
		int decremented = *rCount - 1;
		int count;
		if (decremented > lowest)
		{
			count = decremented;
		}
		else
		{
			count = lowest;
		}
		*rCount = count;
	}

	internal unsafe static void CommandHistoryUpdate(ICommandHistory* self)
	{
		return;
	}

	/// <summary>
	/// Raises the count at offset 16 by one, up to at most size + 1. With size 10 the count stops
	/// at 11.
	/// </summary>
	internal unsafe static void CommandHistoryIncrementCount(ICommandHistory* self)
	{
		int highest = *(int*)((byte*)self + 28) + 1;
		int incremented = *(int*)((byte*)self + 16) + 1;
		int count;
		if (incremented < highest)
		{
			count = incremented;
		}
		else
		{
			count = highest;
		}
		*(int*)((byte*)self + 16) = count;
	}

	/// <summary>
	/// Works on a caller-held counter and uses a ceiling of size: with size 10, 9 becomes 10 and 10
	/// stays 10.
	/// </summary>
	internal unsafe static void CommandHistoryIncrementCount(ICommandHistory* self, int* rCount)
	{
		int incremented = *rCount + 1;
		int highest = *(int*)((byte*)self + 28);
		int count;
		if (incremented < highest)
		{
			count = incremented;
		}
		else
		{
			count = highest;
		}
		*rCount = count;
	}

	/// <summary>
	/// Forward step in the same ring as CommandHistoryPreviousPosition: with size 10, position 9
	/// wraps to 0. The size must be nonzero.
	/// </summary>
	internal unsafe static int CommandHistoryNextPosition(ICommandHistory* self, int iPos)
	{
		return (iPos + 1) % *(int*)((byte*)self + 28);
	}

	/// <summary>
	/// Resizes the pointer array embedded at offset 20 through csq, with -1 as the growth argument.
	/// That array's size field lands at offset 28, the value the position and count methods read as
	/// the ring size.
	/// </summary>
	internal unsafe static void CommandHistorySetSize(ICommandHistory* self, int nHistorySize)
	{
		csq((CPtrArray*)((byte*)self + 20), nHistorySize, -1);
	}

	internal unsafe static void CommandLdObjListDestroy(CCommandLdObjList* self)
	{
		aua((CCommandMacro*)self);
	}

	/// <summary>
	/// Type codes are AddObj 1, DeleteObj 2, MoveObj 5, ResizeLink 5, InsertRung 8 and DeleteRung
	/// 7. MoveObj and ResizeLink share 5, so the type alone does not tell them apart.
	/// </summary>
	internal unsafe static uint CommandAddObjGetType(CCommandAddObj* self)
	{
		return 1U;
	}

	/// <summary>
	/// This destroy method and the five like it pass the object to avu as its CCommandLdObj base.
	/// </summary>
	internal unsafe static void CommandAddObjDestroy(CCommandAddObj* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static uint CommandDeleteObjGetType(CCommandDeleteObj* self)
	{
		return 2U;
	}

	internal unsafe static void CommandDeleteObjDestroy(CCommandDeleteObj* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static uint CommandMoveObjGetType(CCommandMoveObj* self)
	{
		return 5U;
	}

	internal unsafe static void CommandMoveObjDestroy(CCommandMoveObj* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static uint CommandResizeLinkGetType(CCommandResizeLink* self)
	{
		return 5U;
	}

	internal unsafe static void CommandResizeLinkDestroy(CCommandResizeLink* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static uint CommandInsertRungGetType(CCommandInsertRung* self)
	{
		return 8U;
	}

	internal unsafe static void CommandInsertRungDestroy(CCommandInsertRung* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static uint CommandDeleteRungGetType(CCommandDeleteRung* self)
	{
		return 7U;
	}

	internal unsafe static void CommandDeleteRungDestroy(CCommandDeleteRung* self)
	{
		avu((CCommandLdObj*)self);
	}

	internal unsafe static CPowerRail* PowerRailAssign(CPowerRail* self, CPowerRail* other)
	{
		btv((CLDObj*)self, (CLDObj*)other);
		return self;
	}

	internal unsafe static CRuntimeClass* PowerRailGetRuntimeClass()
	{
		return atv();
	}

	internal unsafe static CRuntimeClass* PowerRailGetBaseRuntimeClass()
	{
		return aty();
	}

	/// <summary>
	/// Builds the inverse command: a 16-byte CCommandDeleteObj constructed by awg from this
	/// command's fields at offsets 8, 12 and 4, in that argument order. If allocation returns null,
	/// the result is null. If construction throws, constructed is still false, so the finally block
	/// frees the raw memory through DeleteMemory.
	/// </summary>
	internal unsafe static CCommand* CommandAddObjCreateUndo(CCommandAddObj* self)
	{
		CCommandDeleteObj* ptr = (CCommandDeleteObj*)@new(16U);
		bool constructed = false;
		CCommandDeleteObj* result;
		try
		{
			if (ptr != null)
			{
				result = awg(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Builds a new add command through awb with the same three fields, so executing it repeats the
	/// original add.
	/// </summary>
	internal unsafe static CCommand* CommandAddObjCreateRedo(CCommandAddObj* self)
	{
		CCommandAddObj* ptr = (CCommandAddObj*)@new(16U);
		bool constructed = false;
		CCommandAddObj* result;
		try
		{
			if (ptr != null)
			{
				result = awb(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Mirror of CommandAddObjCreateUndo: undoing a delete yields an add built from the same three
	/// fields, guarded the same way.
	/// </summary>
	internal unsafe static CCommand* CommandDeleteObjCreateUndo(CCommandDeleteObj* self)
	{
		CCommandAddObj* ptr = (CCommandAddObj*)@new(16U);
		bool constructed = false;
		CCommandAddObj* result;
		try
		{
			if (ptr != null)
			{
				result = awb(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Redo of a delete is a fresh delete built by awg from the same fields.
	/// </summary>
	internal unsafe static CCommand* CommandDeleteObjCreateRedo(CCommandDeleteObj* self)
	{
		CCommandDeleteObj* ptr = (CCommandDeleteObj*)@new(16U);
		bool constructed = false;
		CCommandDeleteObj* result;
		try
		{
			if (ptr != null)
			{
				result = awg(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Passes the fields at offsets 8, 12 and 4 to bqo and turns its bool result into 1 or 0.
	/// </summary>
	internal unsafe static int CommandDeleteObjExecute(CCommandDeleteObj* self)
	{
		return bqo(*(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4)) ? 1 : 0;
	}

	/// <summary>
	/// Rung commands are 20 bytes and carry a fourth field at offset 16, passed last. Undoing an
	/// insert builds a delete through awy, with the same null and exception handling as the object
	/// commands.
	/// </summary>
	internal unsafe static CCommand* CommandInsertRungCreateUndo(CCommandInsertRung* self)
	{
		CCommandDeleteRung* ptr = (CCommandDeleteRung*)@new(20U);
		bool constructed = false;
		CCommandDeleteRung* result;
		try
		{
			if (ptr != null)
			{
				result = awy(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4), *(int*)((byte*)self + 16));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Redo rebuilds an insert through awt from the same four fields.
	/// </summary>
	internal unsafe static CCommand* CommandInsertRungCreateRedo(CCommandInsertRung* self)
	{
		CCommandInsertRung* ptr = (CCommandInsertRung*)@new(20U);
		bool constructed = false;
		CCommandInsertRung* result;
		try
		{
			if (ptr != null)
			{
				result = awt(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4), *(int*)((byte*)self + 16));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Undoing a rung delete builds an insert through awt from the same four fields.
	/// </summary>
	internal unsafe static CCommand* CommandDeleteRungCreateUndo(CCommandDeleteRung* self)
	{
		CCommandInsertRung* ptr = (CCommandInsertRung*)@new(20U);
		bool constructed = false;
		CCommandInsertRung* result;
		try
		{
			if (ptr != null)
			{
				result = awt(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4), *(int*)((byte*)self + 16));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Redo of a rung delete builds a fresh delete through awy.
	/// </summary>
	internal unsafe static CCommand* CommandDeleteRungCreateRedo(CCommandDeleteRung* self)
	{
		CCommandDeleteRung* ptr = (CCommandDeleteRung*)@new(20U);
		bool constructed = false;
		CCommandDeleteRung* result;
		try
		{
			if (ptr != null)
			{
				result = awy(ptr, *(int*)((byte*)self + 8), *(int*)((byte*)self + 12), *(int*)((byte*)self + 4), *(int*)((byte*)self + 16));
				constructed = true;
			}
			else
			{
				result = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(DeleteMemory, ptr);
			}
		}
		return (CCommand*)result;
	}

	/// <summary>
	/// Returns the address 8 bytes into the head node at offset 4, where the element is stored. An
	/// empty list raises an invalid-argument exception. CommandListGetTail below does the same with
	/// the tail at offset 8.
	/// </summary>
	internal unsafe static CCommand** CommandListGetHead(bw* self)
	{
		uint node = (uint)(*(int*)((byte*)self + 4));
		if (node == 0U)
		{
			AfxThrowInvalidArgException();
		}
		return (CCommand**)(node + 8U);
	}

	internal unsafe static CCommand** CommandListGetTail(bw* self)
	{
		uint node = (uint)(*(int*)((byte*)self + 8));
		if (node == 0U)
		{
			AfxThrowInvalidArgException();
		}
		return (CCommand**)(node + 8U);
	}

	/// <summary>
	/// Removes nCount 40-byte elements starting at nIndex by sliding the trailing elements down
	/// with SafeMemMove, then lowering the size at offset 8. The end &gt;= nIndex and end &gt;=
	/// nCount checks catch an nIndex + nCount that overflowed. For example, size 5, nIndex 1 and
	/// nCount 2 give end 3 and moveCount 2, so 80 bytes move from data + 120 to data + 40 and the
	/// size becomes 3. Removed elements get no per-element cleanup.
	/// </summary>
	internal unsafe static void ArrayRemoveAt(cj* self, int nIndex, int nCount)
	{
		int end = nIndex + nCount;
		if (nIndex >= 0 && nCount >= 0)
		{
			int size = *(int*)((byte*)self + 8);
			if (end <= size && end >= nIndex && end >= nCount)
			{
				int moveCount = size - end;
				if (moveCount != 0)
				{
					uint byteCount = (uint)(moveCount * 40);
					int data = *(int*)((byte*)self + 4);
					SafeMemMove((void*)(nIndex * 40 + data), byteCount, (void*)(end * 40 + data), byteCount);
				}
				*(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) - nCount;
				return;
			}
		}
		AfxThrowInvalidArgException();
	}

	/// <summary>
	/// Same steps as the 40-byte overload, with 36-byte elements.
	/// </summary>
	internal unsafe static void ArrayRemoveAt(ck* self, int nIndex, int nCount)
	{
		int end = nIndex + nCount;
		if (nIndex >= 0 && nCount >= 0)
		{
			int size = *(int*)((byte*)self + 8);
			if (end <= size && end >= nIndex && end >= nCount)
			{
				int moveCount = size - end;
				if (moveCount != 0)
				{
					uint byteCount = (uint)(moveCount * 36);
					int data = *(int*)((byte*)self + 4);
					SafeMemMove((void*)(nIndex * 36 + data), byteCount, (void*)(end * 36 + data), byteCount);
				}
				*(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) - nCount;
				return;
			}
		}
		AfxThrowInvalidArgException();
	}

	/// <summary>
	/// This method and the three code-generation methods after it return false without touching
	/// their arguments.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LdObjGenerateFunctionBlockCCode(CLDObj* self, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateCCode* pGenerateCCode)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LdObjGenerateAsmItemList(CLDObj* self, cr* pItemList, CGenerateAsmObjCode* pGenerateAsmObjCode, int* lRamOffset)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LdObjGenerateFunctionCCode(CLDObj* self, cu* gcldObjFuncNode, ct* gcGenerateCCode, cs* gcCodeLine, int numInputs)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LdObjGenerateFunctionBlockAsm(CLDObj* self, sFunctionBlockGroup* pFunctionBlockGroup, sFunctionBlockItem* pFunctionBlockItem, CGenerateAsmObjCode* pGenerateAsmObjCode)
	{
		return false;
	}

	/// <summary>
	/// Routes the memmove_s result through AfxCrtErrorCheck, so a count larger than _S1max becomes
	/// an exception instead of a write past the destination.
	/// </summary>
	internal unsafe static void SafeMemMove(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		AfxCrtErrorCheck(memmove_s(_S1, _S1max, _S2, _N));
	}

	/// <summary>
	/// Maps a CRT error code to exceptions. 0 and 80 are returned unchanged, 12 raises a memory
	/// exception, and 22, 34 and every other value raise an invalid-argument exception.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error)
	{
		switch (error)
		{
			case 0:
			case 80:
				return error;
			case 12:
				AfxThrowMemoryException();
				return error;
			case 22:
			case 34:
				break;
			default:
				AfxThrowInvalidArgException();
				break;
		}
		AfxThrowInvalidArgException();
		AfxThrowMemoryException();
		return error;
	}

	/// <summary>
	/// Same checking as SafeMemMove, but built on memcpy_s, which expects the source and
	/// destination not to overlap.
	/// </summary>
	internal unsafe static void SafeMemCopy(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
	}

	internal unsafe static int WndPostMessage(CWnd* self, uint message, uint wParam, int lParam)
	{
		return PostMessageA(*(int*)((byte*)self + 32), message, wParam, lParam);
	}

	internal unsafe static void WndInvalidateRect(CWnd* self, tagRECT* lpRect, int bErase)
	{
		InvalidateRect(*(int*)((byte*)self + 32), lpRect, bErase);
	}

	internal unsafe static CPoint* PointConstruct(CPoint* self, int initX, int initY)
	{
		*(int*)self = initX;
		*(int*)((byte*)self + 4) = initY;
		return self;
	}

	/// <summary>
	/// Writes the negated coordinates into result and returns it. self stays unchanged unless both
	/// pointers name the same point.
	/// </summary>
	internal unsafe static CPoint* PointNegate(CPoint* self, CPoint* result)
	{
		*(int*)result = -*(int*)self;
		*(int*)((byte*)result + 4) = -*(int*)((byte*)self + 4);
		return result;
	}

	internal unsafe static void* OperatorNew(uint nSize)
	{
		return @new(nSize);
	}

	/// <summary>
	/// Increments the count at offset 4 and returns the new value, so the first call on a zero
	/// count returns 1.
	/// </summary>
	internal unsafe static uint RefObjectAddRef(CRefObject* self)
	{
		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 1;
		return (uint)(*(int*)((byte*)self + 4));
	}

	internal unsafe static int CommandIsUndoable(CCommand* self)
	{
		return 1;
	}

	internal unsafe static CCommentObj* CommentObjAssign(CCommentObj* self, CCommentObj* other)
	{
		btv((CLDObj*)self, (CLDObj*)other);
		return self;
	}

	internal unsafe static void CommentObjSetDefault(CCommentObj* self)
	{
		bad(self, 242);
	}

	/// <summary>
	/// Width is the 16-bit field at offset 28. Height, in CommentObjGetHeight, is the low 16 bits
	/// of the 32-bit field at offset 52.
	/// </summary>
	internal unsafe static ushort CommentObjGetWidth(CCommentObj* self)
	{
		return *(ushort*)((byte*)self + 28);
	}

	internal unsafe static ushort CommentObjGetHeight(CCommentObj* self)
	{
		return (ushort)(*(int*)((byte*)self + 52));
	}

	/// <summary>
	/// stLdIO and stFunctionIo are treated as a string at offset 0: construction calls crk on it,
	/// and destruction calls crr.
	/// </summary>
	internal unsafe static stLdIO* LdIOConstruct(stLdIO* self)
	{
		crk((ATL.ac*)self);
		return self;
	}

	internal unsafe static void LdIODestroy(stLdIO* self)
	{
		crr((ATL.ac*)self);
	}

	internal unsafe static stFunctionIo* FunctionIoConstruct(stFunctionIo* self)
	{
		crk((ATL.ac*)self);
		return self;
	}

	internal unsafe static void FunctionIoDestroy(stFunctionIo* self)
	{
		crr((ATL.ac*)self);
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	internal unsafe static int DCDrawText(CDC* self, ATL.ac* str, tagRECT* lpRect, uint nFormat)
	{
		return bbb(self, str, lpRect, nFormat);
	}

	/// <summary>
	/// Calls Win32 Rectangle with the device-context handle at offset 4 and the rectangle's four
	/// ints in left, top, right, bottom order.
	/// </summary>
	internal unsafe static int DCRectangle(CDC* self, tagRECT* lpRect)
	{
		return Rectangle(*(int*)((byte*)self + 4), *(int*)lpRect, *(int*)((byte*)lpRect + 4), *(int*)((byte*)lpRect + 8), *(int*)((byte*)lpRect + 12));
	}

	/// <summary>
	/// Binds the two embedded controls at offsets 184 and 268 and the string at 352 to their
	/// resource IDs, in the direction pDX selects.
	/// </summary>
	internal unsafe static void CommentObjPropertiesDoDataExchange(CCommentObjProperties* self, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1055, (CWnd*)((byte*)self + 184));
		DDX_Control(pDX, 1058, (CWnd*)((byte*)self + 268));
		DDX_Text(pDX, 1053, (ATL.ac*)((byte*)self + 352));
	}

	internal unsafe static AFX_MSGMAP* CommentObjPropertiesGetMessageMap(CCommentObjProperties* self)
	{
		return bbm();
	}

	/// <summary>
	/// Each spin method sends one message to the control's window handle at offset 32 and passes
	/// zero where no argument is needed.
	/// </summary>
	internal unsafe static uint SpinGetRange(CSpinButtonCtrl* self)
	{
		return (uint)SendMessageA(*(int*)((byte*)self + 32), 1126U, 0U, 0);
	}

	internal unsafe static int SpinGetPos(CSpinButtonCtrl* self)
	{
		return SendMessageA(*(int*)((byte*)self + 32), 1128U, 0U, 0);
	}

	/// <summary>
	/// Only the low 16 bits of nPos go into lParam, and the reply is sign-extended from 16 bits, so
	/// positions outside the short range do not round-trip.
	/// </summary>
	internal unsafe static int SpinSetPos(CSpinButtonCtrl* self, int nPos)
	{
		return (short)SendMessageA(*(int*)((byte*)self + 32), 1127U, 0U, (ushort)nPos);
	}

	/// <summary>
	/// Packs nLower into the high word of lParam and nUpper into the low word: lower 1 and upper 10
	/// give 65546.
	/// </summary>
	internal unsafe static void SpinSetRange(CSpinButtonCtrl* self, short nLower, short nUpper)
	{
		SendMessageA(*(int*)((byte*)self + 32), 1125U, 0U, (ushort)nLower << 16 | (ushort)nUpper);
	}

	/// <summary>
	/// Fills a 256-entry table of 4-byte values at self, one entry per byte value. For each entry,
	/// the index is bit-reversed over 8 bits and moved to the top byte. It is then shifted left
	/// eight times, with the constant XORed in whenever the top bit is set, and the 32-bit result
	/// is bit-reversed again. The last store overwrites the two earlier ones.
	/// </summary>
	internal unsafe static CRC_32* Crc32Construct(CRC_32* self)
	{
		uint value;
		CRC_32* entry = self;
		int index = 0;
		do
		{
			uint reflected = Crc32Reflect(self, (uint)index, 8) << 24;
			*(int*)entry = (int)reflected;
			value = reflected;
			uint bitsLeft = 8U;
			do
			{
				uint mask = (value & 2147483648U) == 0U ? 0U : 79764919U;
				value = (value << 1 ^ mask);
				bitsLeft--;
			}
			while (bitsLeft > 0U);
			*(int*)entry = (int)value;
			*(int*)entry = (int)Crc32Reflect(self, value, 32);
			index++;
			entry = (CRC_32*)((byte*)entry + 4);
		}
		while (index <= 255);
		return self;
	}

	internal unsafe static uint Crc32Reflect(CRC_32* self, uint @ref, sbyte ch)
	{
		uint result = 0U;
		int limit = (int)(ch + 1);
		if (1 < limit)
		{
			int bit = (int)(ch - 1);
			uint remaining = (uint)(limit - 1);
			do
			{
				if ((@ref & 1U) != 0U)
				{
					result |= 1U << bit;
				}
				@ref >>= 1;
				bit--;
				remaining--;
			}
			while (remaining > 0U);
		}
		return result;
	}

	/// <summary>
	/// Folds size bytes into *crc with one table lookup each: the low byte of the running value XOR
	/// the input byte selects an entry, which is XORed with the value shifted right by 8. No
	/// initial or final inversion happens here, so the caller sets the starting value and any
	/// finishing step.
	/// </summary>
	internal unsafe static void Crc32Update(CRC_32* self, byte* buffer, uint size, uint* crc)
	{
		byte* current = buffer;
		if (size != 0U)
		{
			do
			{
				size--;
				int value = (int)(*crc);
				*crc = *(uint*)(((value & 255) ^ *current) * 4 + (byte*)self) ^ ((uint)value >> 8);
				current = current + 1;
			}
			while (size != 0U);
		}
	}

	internal unsafe static CCrossReferenceItem* CrossReferenceItemConstruct(CCrossReferenceItem* self)
	{
		return self;
	}

	/// <summary>
	/// Stores pObj in the first field and clears the second field at offset 4.
	/// </summary>
	internal unsafe static CCrossReferenceItem* CrossReferenceItemConstruct(CCrossReferenceItem* self, CLDObj* pObj)
	{
		*(int*)self = (int)pObj;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal unsafe static void CrossReferenceItemDestroy(CCrossReferenceItem* self)
	{
		return;
	}

	/// <summary>
	/// Copies member by member: the string at offset 0 through crp, the container at offset 4
	/// through bea, then the int at offset 36.
	/// </summary>
	internal unsafe static CCrossReference* CrossReferenceAssign(CCrossReference* self, CCrossReference* other)
	{
		crp((ATL.ac*)self, (ATL.ac*)other);
		bea((std.db*)((byte*)self + 4), (std.db*)((byte*)other + 4));
		*(int*)((byte*)self + 36) = *(int*)((byte*)other + 36);
		return self;
	}

	[SpecialName]
	internal unsafe static std.df* ContainerAssign(std.df* self, std.df* other)
	{
		bdy((std.db*)self, (std.db*)other);
		return self;
	}

	internal unsafe static void ContainerDestroy(std.df* self)
	{
		bdz((std.db*)self);
	}

	/// <summary>
	/// The dh, di and dj overloads form a chain: assigning a dj assigns it as a di, which assigns
	/// it as a dh through bge.
	/// </summary>
	[SpecialName]
	internal unsafe static std.dh* ContainerAssign(std.dh* self, std.dh* other)
	{
		bge((std.dg*)self, (std.dg*)other);
		return self;
	}

	/// <summary>
	/// Frees the block whose address is stored in the first field. The di overload does the same,
	/// and the dj overload delegates to it.
	/// </summary>
	internal unsafe static void ContainerDestroy(std.dh* self)
	{
		delete((void*)*(int*)self);
	}

	internal unsafe static std.dh* ContainerConstruct(std.dh* self, std.dh* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static std.di* ContainerAssign(std.di* self, std.di* other)
	{
		ContainerAssign((std.dh*)self, (std.dh*)other);
		return self;
	}

	internal unsafe static void ContainerDestroy(std.di* self)
	{
		delete((void*)*(int*)self);
	}

	internal unsafe static std.di* ContainerConstruct(std.di* self, std.di* other)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static std.dj* ContainerAssign(std.dj* self, std.dj* other)
	{
		ContainerAssign((std.di*)self, (std.di*)other);
		return self;
	}

	internal unsafe static void ContainerDestroy(std.dj* self)
	{
		ContainerDestroy((std.di*)self);
	}

	internal unsafe static std.dj* ContainerConstruct(std.dj* self, std.dj* other)
	{
		return self;
	}
}

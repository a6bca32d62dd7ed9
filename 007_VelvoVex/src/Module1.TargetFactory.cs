/*
 * Provides the byte-level encoder, object factories and small native/managed helpers used by a
 * code-generation program. A named opcode is looked up, its 16-bit instruction word and any
 * immediate or displacement bytes are appended most significant byte first to the output byte
 * array, and the output section's address counter is advanced by one for each byte. That counter
 * doubles as the current instruction address, so every write must go through the same
 * append-then-increment pairs or later relative displacements come out wrong. A second group reads
 * numeric target ids and type flags from fixed offsets of a raw data block and allocates the
 * matching target-info or code-generator object, freeing the raw allocation if its constructor
 * throws. The remaining helpers wrap GCHandles stored as raw pointers, forward window and date
 * calls, and check list iterators.
 */
using System;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    /// <summary>
    /// Copies only the four ID fields (function, target type, compiler type, CPU type) from e into
    /// d and returns d so calls can be chained; any other fields of d keep their old values.
    /// </summary>
    internal static CTargetOptions* crb(CTargetOptions* d, CTargetOptions* e)
    {
        d->m_dwTargetFunctionID = e->m_dwTargetFunctionID;
        d->m_dwTargetTypeID = e->m_dwTargetTypeID;
        d->m_dwCompilerTypeID = e->m_dwCompilerTypeID;
        d->m_dwCpuTypeID = e->m_dwCpuTypeID;
        return d;
    }

    /// <summary>
    /// Every crh overload follows the same pattern: find the opcode entry for pName with cri, then
    /// hand it to the crj overload with the same operand list. The result is -1 when the name is
    /// unknown or crj returns non-zero, and 0 on success.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wSrcMod, ushort wSrcReg, ushort wDstMod, ushort wDstReg, uint dwData, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        // Starts at -1 (all bits set); the bitwise complement turns it into 0, so 0 means success
        // and -1 means failure.
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wSrcMod, wSrcReg, wDstMod, wDstReg, dwData, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern as the overload above, without the dwData operand.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wSrcMod, ushort wSrcReg, ushort wDstMod, ushort wDstReg, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wSrcMod, wSrcReg, wDstMod, wDstReg, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern; here the source operand is a single byte, bData, placed
    /// before the destination mode and register.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, byte bData, ushort wDstMod, ushort wDstReg, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, bData, wDstMod, wDstReg, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern for an instruction with only a destination mode and
    /// register.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wDstMod, ushort wDstReg, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wDstMod, wDstReg, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern; the order here is source mode, source register, dwData,
    /// then destination register, which picks a crj overload with that exact parameter order.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wSrcMod, ushort wSrcReg, uint dwData, ushort wDstReg, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wSrcMod, wSrcReg, dwData, wDstReg, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern with destination mode and register followed by dwData;
    /// overload choice depends on parameter order, so swapping argument types would pick a
    /// different encoder.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wDstMod, ushort wDstReg, uint dwData, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wDstMod, wDstReg, dwData, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern for a register operand plus data; the call reaches the crj
    /// overload below that ORs the register into the opcode word.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, ushort wDstReg, uint dwData, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, wDstReg, dwData, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern for an instruction whose only operand is a target address;
    /// it reaches the crj overload below that works out a relative displacement.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, uint dwData, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, dwData, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Same lookup-then-encode pattern for an instruction with no operands; it reaches the crj
    /// overload that writes the bare opcode word.
    /// </summary>
    internal static int crh(CColdfire_GenerateAsmObjCode* d, sbyte* pName, sbyte* sLabelName)
    {
        COLDFIRE_OPCODE* pOpcode_failed = cri(d, pName);
        if (pOpcode_failed == null)
        {
            return -1; //失败
        }
        int nRtn = -1;
        if (crj(d, pOpcode_failed, sLabelName) == 0)
        {
            nRtn = ~nRtn;  //成功	
        }
        return nRtn;
    }

    /// <summary>
    /// Encodes an opcode with a register field and an optional immediate. The register number is
    /// ORed into the opcode word, the word is written high byte first, then bInstNum decides how
    /// many data bytes follow: 4 writes all of dwData, 2 writes its low 16 bits, any other value
    /// writes none. Example: wInst 0x1200, wDstReg 3, bInstNum 4, dwData 0x00ABCDEF gives bytes 12
    /// 03 00 AB CD EF and dwInsAddr grows by 6. The result is always 0.
    /// </summary>
    internal static int crj(CColdfire_GenerateAsmObjCode* d, COLDFIRE_OPCODE* pOpcode, ushort wDstReg, uint dwData, sbyte* sLabelName)
    {
        uint nData;
        byte bIndex;
        ushort wInstruction;
        // The OR assumes the register bits of wInst are clear; any bits already set there stay set
        // in the encoded word.
        wInstruction = (ushort)(pOpcode->wInst | wDstReg);
        // High byte goes first, so the output is most significant byte first; each append is
        // paired with an increment so dwInsAddr keeps matching the number of bytes written.
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction >> 8));
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction & 0xFF));
        d->OutputSection.dwInsAddr += 1;
        bIndex = pOpcode->bInstNum;
        // With 4 data bytes the upper half of dwData is split off first so that all four bytes
        // come out most significant first.
        if (bIndex == 4)
        {
            nData = dwData >> 16;
            csm(&d->OutputSection.OutputBuffer, (byte)(nData >> 8));
            d->OutputSection.dwInsAddr += 1;
            csm(&d->OutputSection.OutputBuffer, (byte)nData);
            d->OutputSection.dwInsAddr += 1;
            csm(&d->OutputSection.OutputBuffer, (byte)(dwData >> 8));
            d->OutputSection.dwInsAddr += 1;
            csm(&d->OutputSection.OutputBuffer, (byte)dwData);
            d->OutputSection.dwInsAddr += 1;
        }
        else if (bIndex == 2)
        {
            // With 2 data bytes only the low 16 bits of dwData are written; anything above bit 15
            // is dropped.
            csm(&d->OutputSection.OutputBuffer, (byte)(dwData >> 8));
            d->OutputSection.dwInsAddr += 1;
            csm(&d->OutputSection.OutputBuffer, (byte)dwData);
            d->OutputSection.dwInsAddr += 1;
        }
        return 0; //成功
    }

    /// <summary>
    /// Encodes a relative jump to the absolute address dwData. The displacement is measured from
    /// the address just past the 2-byte opcode word. If it fits a signed byte it goes into the
    /// opcode's low byte; otherwise a separate 16-bit word follows the opcode. Always returns 0.
    /// </summary>
    internal static int crj(CColdfire_GenerateAsmObjCode* d, COLDFIRE_OPCODE* pOpcode, uint dwData, sbyte* sLabelName)
    {
        int nOffset;
        ushort wInstruction = pOpcode->wInst;
        // Example: dwInsAddr 0x100 and target 0x110 give 0x110 - 0x100 - 2 = 0x0E, which fits in a
        // byte. Target 0x300 gives 0x1FE, which needs the word form.
        nOffset = (int)dwData - d->OutputSection.dwInsAddr - 2;
        // The short form only allows -128..127; outside that range the displacement is written as
        // a separate word.
        bool bWordDisp = nOffset > 0x7F || nOffset < -128;
        if (bWordDisp)
        {
            // In the word form 2 is added back, so the stored value is the target minus the
            // opcode's own address, not minus the address after it. In the 0x300 example the
            // stored word becomes 0x200.
            nOffset += 2;
        }
        if (!bWordDisp)
        {
            // The signed offset is cut to 8 bits and ORed into the low byte, so -4 becomes 0xFC.
            // This relies on the low byte of wInst being zero.
            wInstruction |= (byte)nOffset;
        }
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction >> 8));
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction & 0xFF));
        d->OutputSection.dwInsAddr += 1;
        if (bWordDisp)
        {
            // The extension word is written high byte first after the opcode, so dwInsAddr ends 4
            // past its start instead of 2.
            csm(&d->OutputSection.OutputBuffer, (byte)(nOffset >> 8));
            d->OutputSection.dwInsAddr += 1;
            csm(&d->OutputSection.OutputBuffer, (byte)nOffset);
            d->OutputSection.dwInsAddr += 1;
        }
        return 0; //成功		
    }

    /// <summary>
    /// Writes only the 16-bit opcode word, high byte first, and advances dwInsAddr by 2; always
    /// returns 0.
    /// </summary>
    internal static int crj(CColdfire_GenerateAsmObjCode* d, COLDFIRE_OPCODE* pOpcode, sbyte* sLabelName)
    {
        ushort wInstruction = pOpcode->wInst;
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction >> 8));
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)(wInstruction & 0xFF));
        d->OutputSection.dwInsAddr += 1;
        return 0; //成功
    }

    /// <summary>
    /// Empty body; calling it does not change the output section.
    /// </summary>
    internal static void cro(CColdfire_GenerateAsmObjCode* d)
    {

    }

    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    internal static void crq(CColdfire_GenerateAsmObjCode* d)
    {

    }

    /// <summary>
    /// Writes exactly dwLen bytes from sStr. The pointer stops moving at the first zero byte, so
    /// once the string ends that zero is written again for the rest of the length. Example: "AB"
    /// with dwLen 4 writes 'A', 'B', 0, 0. Each byte also moves dwInsAddr on by one. dwLen 0 writes
    /// nothing.
    /// </summary>
    internal static void crr(CColdfire_GenerateAsmObjCode* d, sbyte* sStr, uint dwLen)
    {
        sbyte* buffer = sStr;
        uint i;
        // Counts down from dwLen, so the loop ends when i reaches 0 and the unsigned counter never
        // wraps.
        for (i = dwLen; i > 0; i--)
        {
            csm(&d->OutputSection.OutputBuffer, (byte)(*(sbyte*)buffer));
            d->OutputSection.dwInsAddr += 1;
            if (*(sbyte*)buffer != '\0')
            {
                buffer++;
            }
        }
    }

    /// <summary>
    /// Appends a 32-bit value as four bytes, most significant first, and advances dwInsAddr by 4.
    /// Example: 0x12345678 is written as 12 34 56 78.
    /// </summary>
    internal static void crs(CColdfire_GenerateAsmObjCode* d, uint dwData)
    {
        uint nData = dwData >> 16;
        csm(&d->OutputSection.OutputBuffer, (byte)(nData >> 8));
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)nData);
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)(dwData >> 8));
        d->OutputSection.dwInsAddr += 1;
        csm(&d->OutputSection.OutputBuffer, (byte)dwData);
        d->OutputSection.dwInsAddr += 1;
    }

    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    internal static void cru(CColdfire_GenerateAsmObjCode* d)
    {

    }

    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    internal static void crx(CColdfire_GenerateAsmObjCode* d)
    {

    }

    /// <summary>
    /// Overwrites an already written byte, given its absolute address, by subtracting the section
    /// base dwODAddress. Addresses below the base wrap to very large unsigned values, so they fail
    /// the size check just like addresses past the end, and those calls write nothing.
    /// </summary>
    internal static void cse(CColdfire_GenerateAsmObjCode* d, uint dwRomAddr, byte bData)
    {
        uint dwInsAddr = dwRomAddr - (uint)(d->dwODAddress);
        // Only positions inside the bytes already written are changed; this call never extends the
        // buffer.
        if (dwInsAddr < (uint)(d->OutputSection.OutputBuffer.m_nSize))
        {
            csl(&d->OutputSection.OutputBuffer, (int)dwInsAddr, bData);
        }
    }
		
    /// <summary>
    /// Returns the stored m_pPosition field cast to a position pointer, without checking it.
    /// </summary>
    internal static __POSITION* csk(fz* d)
    {
        return (__POSITION*)d->m_pPosition;
    }

    /// <summary>
    /// Appends one byte by passing the current size as the index to ewb, so the byte lands just
    /// past the last element. Returns the index it was stored at; the encoders above ignore it and
    /// track addresses with dwInsAddr instead.
    /// </summary>
    internal static int csm(CByteArray* d, byte newElement)
    {
        int nIndex = d->m_nSize;
        ewb(d, nIndex, newElement);
        return nIndex;
    }

    /// <summary>
    /// Id 2048 is handled here: it is stored directly as the compiler type and returned. Every
    /// other id is passed to ewo with the object treated as its base options type, and ewo's result
    /// is returned.
    /// </summary>
    internal static int csw(CColdfire_TargetOptions* d, uint dwId)
    {
        if (dwId != 2048u)
        {
            return ewo((CTargetOptions*)d, dwId);
        }
        else
        {
            d->m_dwCompilerTypeID = 2048;
            return 2048;
        }
    }

    /// <summary>
    /// Forwards to exf and returns its runtime-class pointer unchanged.
    /// </summary>
    internal static CRuntimeClass* csy()
    {
        return exf();
    }

    /// <summary>
    /// Empty body, so no controls are exchanged with member data.
    /// </summary>
    internal static void ctd(CDeviceProperties* d, CDataExchange* pDX)
    {

    }

    /// <summary>
    /// Forwards to ctf and returns its message-map pointer.
    /// </summary>
    internal static AFX_MSGMAP* cte(CDeviceProperties* d)
    {
        return ctf();
    }

    /// <summary>
    /// Calls exc on the object as a dialog, then starts a Win32 timer with id 0 and a 500 ms period
    /// on the window handle, so the window gets timer messages about twice a second. Always returns
    /// 1.
    /// </summary>
    internal static int ctg(CDeviceProperties* d)
    {
        exc((CDialog*)d);
        // The timer id is 0 and no callback is given, so the ticks arrive as window messages for
        // this handle.
        SetTimer(d->m_hWnd, 0, 500, null);
        return 1;
    }

    /// <summary>
    /// Narrows the template id to 16 bits and calls the ushort overload; bits above 15 are dropped,
    /// so 0x10065 becomes 0x0065.
    /// </summary>
    internal static int ctl(CDialog* d, uint nIDTemplate, CWnd* pParentWnd)
    {
        return ctl(d, (ushort)nIDTemplate, pParentWnd);
    }

    /// <summary>
    /// Enables the window through the Win32 EnableWindow call on its handle.
    /// </summary>
    internal static void ctm(CWnd* d)
    {
        EnableWindow(d->m_hWnd, 1);
    }

    /// <summary>
    /// Disables the window, so it stops taking mouse and keyboard input until enabled again.
    /// </summary>
    internal static void ctn(CWnd* d)
    {
        EnableWindow(d->m_hWnd, 0);
    }

    /// <summary>
    /// Empty body; nothing is written to the dump context.
    /// </summary>
    internal static void cto(CObject* d, CDumpContext* dc)
    {

    }

    /// <summary>
    /// Empty body; no checks are made on the object.
    /// </summary>
    internal static void ctp(CObject* d)
    {

    }

    /// <summary>
    /// Empty body; nothing is loaded or stored through the archive.
    /// </summary>
    internal static void ctq(CObject* d, CArchive* ar)
    {

    }

    /// <summary>
    /// Converts the date value to a SYSTEMTIME only when its status is valid. The result is true
    /// only if the status check and VariantTimeToSystemTime both succeed; otherwise false, and
    /// sysTime may be left unchanged.
    /// </summary>
    internal static bool ctx(ATL.COleDateTime* d, _SYSTEMTIME* sysTime)
    {
        int nRetVal;
        // The && stops early, so an invalid date never reaches VariantTimeToSystemTime.
        if (d->m_disstatus == ATL.COleDateTime._Status.valid && VariantTimeToSystemTime(d->m_dt, sysTime) != 0)
        {
            nRetVal = 1;
        }
        else
        {
            nRetVal = 0;
        }
        return (byte)nRetVal != 0;
    }

    /// <summary>
    /// Sets the date object to the current time: _time64(null) returns the current time without
    /// storing it anywhere, cue loads that value into d, and d is returned for chaining.
    /// </summary>
    internal static ATL.COleDateTime* cuf(ATL.COleDateTime* d)
    {
        cue(d, _time64(null));
        return d;
    }

    /// <summary>
    /// Turns an HRESULT into an exception. E_OUTOFMEMORY raises a memory exception; every other
    /// code, including success codes, raises an OLE exception that carries hr.
    /// </summary>
    internal static void cug(int hr)
    {
        if (hr == unchecked((int)0x8007000E)) // E_OUTOFMEMORY
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Forwards to exa on the lock object.
    /// </summary>
    internal static void cuh(CSingleLock* d)
    {
        exa(d);
    }

    /// <summary>
    /// Stores the unsigned bounds in the signed l and r fields and returns d for chaining.
    /// </summary>
    internal static SBlock* cui(SBlock* d, uint l, uint r)
    {
        d->l = (int)l;
        d->r = (int)r;
        return d;
    }

    /// <summary>
    /// Always returns 2, whatever the generator's state.
    /// </summary>
    internal static int cuj(CHCS12GenerateTargetCode* d)
    {
        return 2;
    }

    /// <summary>
    /// Forwards to cus and returns its message map.
    /// </summary>
    internal static AFX_MSGMAP* cur(CTelvotecApp* d)
    {
        return cus();
    }

    /// <summary>
    /// Releases the managed handle held in d through cvg. If bit 0 of e is set, the native block is
    /// also deleted. Returns d either way, so after a delete the returned pointer must not be used.
    /// </summary>
    internal static void* cuw(hd* d, uint e)
    {
        cvg(d);
        if ((e & 0x1) != 0)
        {
            delete(d);
        }
        return d;
    }

    /// <summary>
    /// Allocates a 4-byte native holder and fills it with an empty GCHandle through cvf, then
    /// stores it in m_pSortedList. cuy releases it later. Returns 1.
    /// </summary>
    internal static int cux(CTelvotecApp* d)
    {
        hd* pGcHandle = (hd*)@new(4);
        // The flag becomes true only after construction finishes, so the finally block frees the
        // raw 4 bytes only when cvf threw.
        bool exceptionCaught = false;
        hd* pHd;
        try
        {
            if (pGcHandle != null)
            {
                pHd = cvf(pGcHandle);
                exceptionCaught = true;
            }
            else
            {
                pHd = null;
                exceptionCaught = true;
            }
        }
        finally
        {
             if (!exceptionCaught)
            {
                delete(pGcHandle);
            }
        }
        // If the allocation returned null, m_pSortedList is set to null and the method still
        // returns 1.
        d->m_pSortedList = pHd;
        return 1;
    }

    /// <summary>
    /// Releases the holder made by cux: cuw frees the GCHandle and, because flag 1 is passed, the
    /// native block too, and the field is cleared so a second call does nothing. Any exception is
    /// swallowed and the result is always 1.
    /// </summary>
    internal static int cuy(CTelvotecApp* d)
    {
        try
        {
            hd* a = (hd*)d->m_pSortedList;
            if (a != null)
            {
                cuw(a, 0x1);
                d->m_pSortedList = null;
            }
        }
        catch (Exception)
        {
        }
        return 1;
    }

    /// <summary>
    /// Always reports type 3.
    /// </summary>
    internal static int GetDllType()
    {
        return 3;
    }

    /// <summary>
    /// Chooses and builds a target-info object from the numeric id lTarget. Ids 8208, 8209 and 8210
    /// are handled before any flag checks. For every other id the flag word at offset 44 of pLdData
    /// is read, and if bit 28 or bit 31 is set the method returns null. Otherwise a second switch
    /// picks the object. Each branch allocates raw memory of that type's size, constructs it, and
    /// frees the memory if the constructor throws. Unknown ids and failed allocations give null.
    /// </summary>
    internal static CTargetFunctionInfo* DllGetTargetFunctionInfo(CLDData* pLdData, uint lTarget)
    {
        switch (lTarget)
        {
            case 8208:
            case 8209:
                {
                    // The byte count passed to @new must match the size of the type built here;
                    // each branch uses its own size (72, 80, 8360, 8688 or 8704).
                    CHCS12_SolvesIt_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_SolvesIt_TargetFunctionInfo*)@new(80);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    // Set to true only after construction returns, so the finally block deletes
                    // the raw block only when the constructor threw; the exception still
                    // propagates.
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)dll(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 8210:
                {
                    CHCS12_MicroBear_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_MicroBear_TargetFunctionInfo*)@new(80);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)dfl(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }
        }
        uint wTarTypeId;
        // Flag word read at a fixed offset 44 inside the data block; it is read only after the
        // first switch has handled its three ids.
        wTarTypeId = *(uint*)((byte*)pLdData + 44);
        // Either flag bit alone is enough to reject every id in the second switch.
        if ((wTarTypeId & 0x10000000u) != 0)
        {
            return null;
        }
        else if ((wTarTypeId & 0x80000000u) != 0)
        {
            return null;
        }
        switch (lTarget)
        {
            case 12290:
                {
                    CHCS12_HEC_2000_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_HEC_2000_TargetFunctionInfo*)@new(72);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)das(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 257:
                {
                    CHCS12_PlcOnChip_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_PlcOnChip_TargetFunctionInfo*)@new(8688);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)djx(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 261:
            case 262:
                {
                    CHCS12_PCS_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_PCS_TargetFunctionInfo*)@new(8704);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            // This constructor is the only one also given lTarget, so ids 261 and
                            // 262 share one type but can be told apart inside it.
                            pTargetFunctionInfo = (CTargetFunctionInfo*)dgk(pTargetFunctionInfo_failed, pLdData, lTarget);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 8192:
            case 8193:
                {
                    CHCS12_BabyBear2004TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_BabyBear2004TargetFunctionInfo*)@new(8360);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)cwu(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 12288:
                {
                    CHCS12_HEC_1000_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_HEC_1000_TargetFunctionInfo*)@new(72);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)cyq(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 12293:
                {
                    CHCS12_HEC_4000_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_HEC_4000_TargetFunctionInfo*)@new(8704);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)dbs(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 12294:
                {
                    CHCS12_HEC_HMI_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_HEC_HMI_TargetFunctionInfo*)@new(8704);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)dcx(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 12295:
                {
                    CHCS12_HEC_1500_TargetFunctionInfo* pTargetFunctionInfo_failed = (CHCS12_HEC_1500_TargetFunctionInfo*)@new(8704);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)czs(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }

            case 14336:
                {
                    CPLCHIP_PXX_TargetFunctionInfo* pTargetFunctionInfo_failed = (CPLCHIP_PXX_TargetFunctionInfo*)@new(72);
                    CTargetFunctionInfo* pTargetFunctionInfo;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetFunctionInfo_failed != null)
                        {
                            pTargetFunctionInfo = (CTargetFunctionInfo*)enf(pTargetFunctionInfo_failed, pLdData);
                        }
                        else
                        {
                            pTargetFunctionInfo = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetFunctionInfo_failed);
                        }
                    }
                    return pTargetFunctionInfo;
                }
        }
        // Reached for any id not listed in either switch.
        return null;
    }

    /// <summary>
    /// Chooses and builds a code generator. Unlike DllGetTargetFunctionInfo, it reads the target id
    /// from offset 80 of pLdData instead of taking it as a parameter. Bit 31 of the flag word at
    /// offset 44 is tested before any id. Ids 8208 and 8210 are handled next; only then does bit 28
    /// reject the rest. Unmatched ids give null.
    /// </summary>
    internal static CGenerateTargetCode* GetCompileCode(CLDData* pLdData)
    {
        int wTargetID;
        uint wTarTypeId;
        wTarTypeId = *(uint*)((byte*)pLdData + 44);
        // When bit 31 is set, every id is rejected, including the two in the first switch.
        if ((wTarTypeId & 0x80000000u) != 0)
        {
            return null;
        }
        wTargetID = *(int*)((byte*)pLdData + 80);
        switch (wTargetID)
        {
            case 8208:
                {
                    CHCS12_SolvesIt_GenerateTargetCode* pTargetCode_failed = (CHCS12_SolvesIt_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)dlf(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }

            case 8210:
                {
                    CHCS12_MicroBear_GenerateTargetCode* pTargetCode_failed = (CHCS12_MicroBear_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)dff(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }
        }
        // Bit 28 only blocks the ids in the second switch, because 8208 and 8210 have already
        // returned.
        if ((wTarTypeId & 0x10000000u) != 0)
        {
            return null;
        }
        // Ids 8192 and 8193 each get their own generator type; 8209 appears in neither switch
        // here, so it leads to null.
        switch (wTargetID)
        {
            case 8193:
                {
                    CHCS12_BabyBear2004_256k_GenerateTargetCode* pTargetCode_failed = (CHCS12_BabyBear2004_256k_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)cvp(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }

            case 8192:
                {
                    CHCS12_BabyBear2004_128k_GenerateTargetCode* pTargetCode_failed = (CHCS12_BabyBear2004_128k_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)cvm(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }

            case 12288:
                {
                    CHCS12_HEC_1000_GenerateTargetCode* pTargetCode_failed = (CHCS12_HEC_1000_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)cyf(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }

            case 12290:
                {
                    CHCS12_HEC_2000_GenerateTargetCode* pTargetCode_failed = (CHCS12_HEC_2000_GenerateTargetCode*)@new(344);
                    CGenerateTargetCode* pTargetCode;
                    bool exceptionCaught = false;
                    try
                    {
                        if (pTargetCode_failed != null)
                        {
                            pTargetCode = (CGenerateTargetCode*)dah(pTargetCode_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode = null;
                        }
                        exceptionCaught = true;
                    }
                    finally
                    {
                        if (!exceptionCaught)
                        {
                            delete(pTargetCode_failed);
                        }
                    }
                    return pTargetCode;
                }

            // Six ids share one generator type of 348 bytes, 4 more than the other generators. Its
            // constructor does not receive the id, so it has to tell them apart from pLdData.
            case 257:
            case 261:
            case 262:
            case 12293:
            case 12294:
            case 12295:
                {
                    CHCS12_PlcOnChip_GenerateTargetCode* pTargetCode2_failed = (CHCS12_PlcOnChip_GenerateTargetCode*)@new(348);
                    CGenerateTargetCode* pTargetCode2;
                    bool exceptionCaught2 = false;
                    try
                    {
                        if (pTargetCode2_failed != null)
                        {
                            pTargetCode2 = (CGenerateTargetCode*)dhe(pTargetCode2_failed, pLdData);
                        }
                        else
                        {
                            pTargetCode2 = null;
                        }
                        exceptionCaught2 = true;
                    }
                    finally
                    {
                        if (!exceptionCaught2)
                        {
                            delete(pTargetCode2_failed);
                        }
                    }
                    return pTargetCode2;
                }
        }
        return null;
    }

    /// <summary>
    /// cvd, cve and cvk each read a GCHandle stored as a raw pointer in __A0 and return its target
    /// cast to a managed type. The cast throws if the target has another type; a null target
    /// returns null.
    /// </summary>
    internal static VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.DeviceTypeList cvd(hf* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        return (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.DeviceTypeList)h.Target;
    }

    /// <summary>
    /// Same handle-to-object recovery as cvd, for a device settings object.
    /// </summary>
    internal static Telvotec.LDDLL.DeviceSettings cve(hg* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        return (Telvotec.LDDLL.DeviceSettings)h.Target;
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and stores it as a raw pointer in __A0. cvh sets
    /// the target later, and cvg must free the handle, or it is never released.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static hd* cvf(hd* d)
    {
        System.IntPtr pThis = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        d->__A0 = pThis.ToPointer();
        return d;
    }

    /// <summary>
    /// Frees the handle in __A0 and clears the field. Calling it again on the cleared field
    /// converts a zero pointer back to a handle, which GCHandle rejects with an exception.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void cvg(hd* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        h.Free();
        d->__A0 = null;
    }

    /// <summary>
    /// Replaces the handle's target with the sorted list t and keeps the same handle, so the holder
    /// keeps the list reachable until cvg frees the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static hd* cvh(hd* d, System.Collections.Generic.SortedList<string, DivFileAr> t)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        h.Target = t;
        return d;
    }

    /// <summary>
    /// Returns the sorted list held by the handle; before cvh has been called this is null.
    /// </summary>
    internal static System.Collections.Generic.SortedList<string, DivFileAr> cvi(hd* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        return (System.Collections.Generic.SortedList<string, DivFileAr>)h.Target;
    }

    /// <summary>
    /// Same as cvi: returns the list held by the handle, or null if none has been set.
    /// </summary>
    internal static System.Collections.Generic.SortedList<string, DivFileAr> cvj(hd* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        return (System.Collections.Generic.SortedList<string, DivFileAr>)h.Target;
    }

    /// <summary>
    /// Same handle-to-object recovery as cvd, for a config object.
    /// </summary>
    internal static VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig cvk(hh* d)
    {
        System.IntPtr nThis = new System.IntPtr(d->__A0);
        System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)nThis;
        return (VelvoVex.PLCHIP_PXX_Hardware.PlchipConfig)h.Target;
    }

    /// <summary>
    /// Allocates a new GCHandle for t and stores it in __A0; any handle already in the field is
    /// overwritten, not freed.
    /// </summary>
    internal static he* cvl(he* d, LDVerify.Compile.GenerateTargetCode t)
    {
        System.IntPtr pThis = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        d->__A0 = pThis.ToPointer();
        return d;
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    internal static bool cvu(CHCS12_BabyBear2004_256k_GenerateTargetCode* d)
    {
        return true;
    }

    /// <summary>
    /// True when evk, given the string object and the C string, returns 0, which here is taken to
    /// mean the two are equal.
    /// </summary>
    internal static bool cwc(ATL.bv* str1, sbyte* psz2)
    {
        return evk(str1, psz2) == 0;
    }

    /// <summary>
    /// Reuses the const-iterator dereference in cwk by treating the iterator as a const iterator.
    /// </summary>
    internal static std.hy* cwd(std.v.iterator* d)
    {
        return cwk((std.v.const_iterator*)d);
    }

    /// <summary>
    /// Returns the address of the node's _Isnil field typed as a signed byte pointer, so callers
    /// can read or set the flag in place.
    /// </summary>
    internal static sbyte* cwg(std.hz._Node* _Pnode)
    {
        return (sbyte*)(&_Pnode->_Isnil);
    }

    /// <summary>
    /// Returns the address of the node's parent link, so a caller can relink the node through the
    /// returned pointer.
    /// </summary>
    internal static std.hz._Node** cwh(std.hz._Node* _Pnode)
    {
        return &_Pnode->_Parent;
    }

    /// <summary>
    /// Returns the address of the node's right-child link, used the same way as cwh.
    /// </summary>
    internal static std.hz._Node** cwi(std.hz._Node* _Pnode)
    {
        return &_Pnode->_Right;
    }

    /// <summary>
    /// Dereferences a checked iterator. It calls the runtime's invalid-parameter handler if the
    /// iterator has no container, or if its node is the container's m_first node. If the handler
    /// returns, the code goes on and returns the data 12 bytes past the start of the node.
    /// </summary>
    internal static std.hy* cwk(std.v.const_iterator* d)
    {
        int retValue;
        if (d->m_container == null)
        {
            retValue = 0;
        }
        else
        {
            retValue = 1;
        }
        if ((byte)retValue == 0)
        {
            _invalid_parameter_noinfo();
        }
        if (d->m_node == cpy((std._Iterator_base_aux*)d)->m_first)
        {
            _invalid_parameter_noinfo();
        }
        return (std.hy*)((byte*)d->m_node + 12);
    }

    /// <summary>
    /// Fills iterator e through cwo from the container's m_first node and the container itself,
    /// then returns e so it can be used at once.
    /// </summary>
    internal static std.v.iterator* cwl(std.v* d, std.v.iterator* e)
    {
        cwo((std.v.const_iterator*)e, d->m_first, d);
        return e;
    }

    /// <summary>
    /// Compares two checked iterators by node. Both must belong to the same container, and that
    /// container must be non-null, or the invalid-parameter handler is called first; equal nodes
    /// mean equal iterators.
    /// </summary>
    internal static bool cwm(std.v.const_iterator* d, std.v.const_iterator* _Right)
    {
        int container = (int)d->m_container;
        int retValue;
        if (container == 0)
        {
            retValue = 0;
        }
        else
        {
            retValue = 1;
        }
        if ((byte)retValue == 0 || (byte)(container == (int)_Right->m_container ? 1 : 0) == 0)
        {
            _invalid_parameter_noinfo();
        }
        return d->m_node == _Right->m_node;
    }

    /// <summary>
    /// Inequality is the negation of cwm, so it runs the same container checks.
    /// </summary>
    internal static bool cwn(std.v.const_iterator* d, std.v.const_iterator* _Right)
    {
        return !cwm(d, _Right);
    }

}

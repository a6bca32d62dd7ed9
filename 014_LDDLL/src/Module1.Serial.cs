/*
 * Exposes native-layout objects to managed code by reading and writing their fields at fixed byte
 * offsets. The object-list helpers walk nodes whose first word links forward, whose second word
 * links backward and whose third word holds the object pointer. Every CSerial wrapper reads the hj
 * pointer at offset 4, gets the packet object through cdc, makes one call and turns the
 * enumPacketError result into an int, uint or bool. cda must run before any of these wrappers,
 * since it stores the GCHandle they read, and cdb must run once at the end to free it. The
 * remaining members forward copy, destroy and accessor calls to helpers on the same layouts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATL;
using Telvotec.Communications.TelvotecBootloader;
using Telvotec.Communications.TelvotecEZLadder;
using Telvotec.Communications.TargetCommunications;
using Telvotec.Controls;
using Telvotec.Util.ProgressForms;
using std;

internal partial class Module1
{
	/// <summary>
	/// Replaces the object stored in the node at pos. The old pointer is handed to car first. The
	/// reference word at offset 4 of the new object, the same word cev reports, is then raised by
	/// one.
	/// </summary>
	internal static unsafe void cbl(CRefObList* b, __POSITION* pos, CRefObject* pNewOb)
	{
		var pOldOb = *(CRefObject**)((byte*)pos + 8);
		car(pOldOb);
		*(CRefObject**)((byte*)pos + 8) = pNewOb;
		*(int*)((byte*)pNewOb + 4) += 1;
	}

	/// <summary>
	/// When bit 0 of the archive word at offset 24 is clear, writes the list count, then each
	/// object from head to tail. For three objects that is one csg call with 3 and three cvh calls.
	/// Otherwise reads a count and appends that many objects through cbd, so a count of 0 adds
	/// nothing.
	/// </summary>
	internal static unsafe void cbn(CRefObList* b, CArchive* c)
	{
		if ((*(int*)((byte*)c + 24) & 0x0001) == 0)
		{
			csg(c, (uint)*(int*)((byte*)b + 12));
			// Starts at the head word at offset 4 and follows each node's first word until it
			// reaches null.
			for (var i = *(CRefObList.CNode**)((byte*)b + 4); i != null; i = *(CRefObList.CNode**)i)
				cvh(c, *(CRefObject**)((byte*)i + 8));
		}
		else
		{
			var nCount = csh(c);
			while (nCount-- > 0)
			{
				var newObject = (CRefObject*)cvi(c, 0);
				cbd(b, newObject);
			}
		}
	}

	/// <summary>
	/// Returns the head node as a position, or null for an empty list; cbs and czn can walk forward
	/// from it.
	/// </summary>
	internal static unsafe __POSITION* cbp(CRefObList* b)
	{
		return *(__POSITION**)((byte*)b + 4);
	}

	/// <summary>
	/// Returns the address of the object slot at the current position and moves the position along
	/// the node's second link, toward the head. The position must not be null.
	/// </summary>
	internal static unsafe CRefObject** cbq(CRefObList* b, __POSITION** rPosition)
	{
		var node = *(CRefObList.CNode**)rPosition;
		*rPosition = *(__POSITION**)((byte*)node + 4);
		return (CRefObject**)((byte*)node + 8);
	}

	/// <summary>
	/// Returns the tail node from offset 8, the starting point for stepping with cbq or czm.
	/// </summary>
	internal static unsafe __POSITION* cbr(CRefObList* b)
	{
		return *(__POSITION**)((byte*)b + 8);
	}

	/// <summary>
	/// Same as cbq, but it steps along the node's first link, the one cbn's walk uses. When it
	/// reaches the last node the position becomes null.
	/// </summary>
	internal static unsafe CRefObject** cbs(CRefObList* b, __POSITION** rPosition)
	{
		var node = *(CRefObList.CNode**)rPosition;
		*rPosition = *(__POSITION**)node;
		return (CRefObject**)((byte*)node + 8);
	}

	/// <summary>
	/// Reports false when no holder is attached. Otherwise it reports the packet's IsOpen state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbt(CSerial* b)
	{
		var holder = *(hj**)((byte*)b + 4);
		if (holder == null)
			return false;
		return cdd(holder).IsOpen;
	}

	/// <summary>
	/// Forwards fixed arguments to cbw.
	/// </summary>
	internal static unsafe void cbu(CSerial* b)
	{
		cbw(b, 2, 9600);
	}

	/// <summary>
	/// Returns true at once if the serial port is already open. With a serial channel present, it
	/// opens with the int at offset 12 of the CSerial. Otherwise it calls the packet's
	/// parameterless Open.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cby(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target.serialComms != null && target.serialComms.serialPort.IsOpen)
			return true;

		if (target.serialComms != null)
			return target.Open(*(int*)((byte*)b + 12));

		return target.Open();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbz(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
			target.Close();

		return true;
	}

	/// <summary>
	/// Returns the target id, or 0 on any failure, so a real id of 0 cannot be told apart from a
	/// failure. The error dialog is skipped when showError is false or the target reports an
	/// unsupported command.
	/// </summary>
	internal static unsafe uint cca(CSerial* b, [MarshalAs(UnmanagedType.U1)] Boolean showError)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			var error = target.GetTargetId(out uint id);
			if (error == enumPacketError.kNone)
				return id;
			if (showError && error != enumPacketError.kUnsupportedCommand)
				ErrorMessageBox.ShowDialog(target.PacketErrorDescription);
		}

		return 0;
	}

	/// <summary>
	/// Returns the status as an int, or -1 when there is no packet or the request fails.
	/// </summary>
	internal static unsafe int ccb(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null && target.GetTargetStatus(out var status) == enumPacketError.kNone)
			return (int)status;

		return -1;
	}

	/// <summary>
	/// Asks for integer value 23 and returns it, or -1 on failure.
	/// </summary>
	internal static unsafe int ccd(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));
		var value = 0;

		if (target != null && target.GetIntegerValue(23, ref value) == enumPacketError.kNone)
			return value;

		return -1;
	}

	/// <summary>
	/// Reads into the caller's buffer at pVal. The caller must size that buffer for the variable
	/// being read. Returns 0 on success and -1 otherwise.
	/// </summary>
	internal static unsafe int cce(CSerial* b, uint Attrib, uint Offset, byte* pVal)
	{
		var target = cdc(*(hj**)((byte*)b + 4));
		if (target != null && target.ReadVariable(Attrib, Offset, new IntPtr(pVal)) == enumPacketError.kNone)
			return 0;

		return -1;
	}

	/// <summary>
	/// Sends lLen bytes from pVal. Returns 0 on success and -1 otherwise.
	/// </summary>
	internal static unsafe int ccf(CSerial* b, uint lType, uint Offset, int lLen, byte* pVal)
	{
		var target = cdc(*(hj**)((byte*)b + 4));
		if (target != null && target.WriteVariable(lType, Offset, new IntPtr(pVal), lLen) == enumPacketError.kNone)
			return 0;

		return -1;
	}

	/// <summary>
	/// Sends command 8. Returns 0 on success, the numeric packet error after a message box, or -1
	/// with no packet.
	/// </summary>
	internal static unsafe int ccg(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			var error = target.SendCommand(8);
			if (error == enumPacketError.kNone)
				return 0;
			if (error == enumPacketError.kUnknownRequestedProgram)
				MessageBox.Show("Error starting program.\nProgram doesn't exist.");
			else
				MessageBox.Show("Error starting program.");
			return (int)error;
		}

		return -1;
	}

	/// <summary>
	/// Sends command 9 and returns its packet error as an int, or -1 with no packet.
	/// </summary>
	internal static unsafe int cch(CSerial* b, int nComTimeout)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
			return (int)target.SendCommand(9);

		return -1;
	}

	/// <summary>
	/// Uses pData both for input and output: *len gives the bytes to send and also caps the reply.
	/// With *len 8, a 5-byte reply is copied back and *len becomes 5. A 10-byte reply returns -1
	/// and leaves the buffer and *len unchanged. A null reply returns 0 with *len untouched.
	/// </summary>
	internal static unsafe int cci(CSerial* b, Byte* pData, int* len)
	{
		byte[] outputData = null;

		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			var bytes = new Byte[*len];
			Marshal.Copy(new IntPtr(pData), bytes, 0, *len);
			if (target.TargetSpecific(bytes, out outputData) == enumPacketError.kNone)
			{
				if (outputData != null)
				{
					if (outputData.Length > bytes.Length)
						return -1;
					Marshal.Copy(outputData, 0, new IntPtr(pData), outputData.Length);
					*len = outputData.Length;
				}
				return 0;
			}

			MessageBox.Show(target.PacketErrorDescription);
		}

		return -1;
	}

	/// <summary>
	/// Returns -1 for every sector.
	/// </summary>
	internal static unsafe int ccj(CSerial* b, short sSector)
	{
		return -1;
	}

	/// <summary>
	/// Zeroes the first 24 bytes, as three 8-byte words, and returns the same pointer.
	/// </summary>
	internal static unsafe CFileStatus* ccl(CFileStatus* b)
	{
		*(long*)b = 0;
		*(long*)((byte*)b + 8) = 0;
		*(long*)((byte*)b + 16) = 0;
		return b;
	}

	/// <summary>
	/// On success returns the checksum from StartDownload. Otherwise it returns the packet error
	/// code, or -1 with no packet.
	/// </summary>
	internal static unsafe int ccm(CSerial* b, CLDData* pLdData, int nComTimeout)
	{
		var target = cdc(*(hj**)((byte*)b + 4));
		if (target != null)
		{
			var checkSum = -1;
			var error = target.StartDownload(out checkSum);
			if (error == enumPacketError.kNone)
				return checkSum;
			return (int)error;
		}

		return -1;
	}

	/// <summary>
	/// Converts the string through crj to a managed string and sends it as one hex record. Returns
	/// the packet error as an int.
	/// </summary>
	internal static unsafe int ccn(CSerial* b, ATL.ac* data)
	{
		var target = cdc(*(hj**)((byte*)b + 4));
		if (target != null)
			return (int)target.DownloadHexRecord(new string(crj((ATL.bb*)data)));

		return -1;
	}

	/// <summary>
	/// Copies the whole chosen array into pTargetVersion, so the caller must supply room for its
	/// full length. Platform codes are used only when no message came back. Otherwise application
	/// codes are used if present.
	/// </summary>
	internal static unsafe int cco(CSerial* b, uint* pTargetVersion)
	{
		byte[] platformCodes = null;
		byte[] applicationCodes = null;
		string message = null;

		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null && target.GetTargetVersion(ref platformCodes, ref applicationCodes, ref message) == enumPacketError.kNone)
		{
			if (platformCodes != null && message == null)
			{
				Marshal.Copy(platformCodes, 0, new IntPtr(pTargetVersion), platformCodes.Length);
				return 0;
			}

			if (applicationCodes != null)
			{
				Marshal.Copy(applicationCodes, 0, new IntPtr(pTargetVersion), applicationCodes.Length);
				return 0;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns 0 on failure after showing the error text, so a serial number of 0 looks the same as
	/// a failure.
	/// </summary>
	internal static unsafe uint ccr(CSerial* b)
	{
		var packet = cdc(*(hj**)((byte*)b + 4));
		if (packet != null)
		{
			if (packet.GetSerialNumber(out var lSerialNumber) == enumPacketError.kNone)
				return lSerialNumber;

			MessageBox.Show(packet.PacketErrorDescription);
		}

		return 0;
	}

	/// <summary>
	/// Unlike the other overload, reports failure through the result and shows no message.
	/// *serialNumber is written only on success.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ccr(CSerial* b, uint* serialNumber)
	{
		var packet = cdc(*(hj**)((byte*)b + 4));
		if (packet != null && packet.GetSerialNumber(out var number) == enumPacketError.kNone)
		{
			*serialNumber = number;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Calls EnterBootloader(true) and returns its packet error as an int, or -1 with no packet.
	/// </summary>
	internal static unsafe int cct(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
			return (int)target.EnterBootloader(true);

		return -1;
	}

	/// <summary>
	/// Same as the other overload, but passes the caller's timeout to EnterBootloader.
	/// </summary>
	internal static unsafe int cct(CSerial* b, int nComTimeout)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
			return (int)target.EnterBootloader(nComTimeout);

		return -1;
	}

	/// <summary>
	/// Returns the RestartTarget result as an int, or -1 with no packet.
	/// </summary>
	internal static unsafe int ccu(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
			return (int)target.RestartTarget();

		return -1;
	}

	/// <summary>
	/// Sends command 31. Returns 0 on success and -1 otherwise, after showing the error text.
	/// </summary>
	internal static unsafe int ccv(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			if (target.SendCommand(31) != enumPacketError.kNone)
				MessageBox.Show(string.Format("Error erasing EEPROM.\n{0}", target.PacketErrorDescription));
			else
				return 0;
		}

		return -1;
	}

	/// <summary>
	/// Same pattern as ccv, but with command 32.
	/// </summary>
	internal static unsafe int ccw(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			if (target.SendCommand(32) != enumPacketError.kNone)
				MessageBox.Show(string.Format("Error erasing EEPROM.\n{0}", target.PacketErrorDescription));
			else
				return 0;
		}

		return -1;
	}

	/// <summary>
	/// Shows the bootloader form modally. It is given the packet and a Kernel folder beside the
	/// executable.
	/// </summary>
	internal static unsafe void ccx(CSerial* b)
	{
		var form = new TelvotecBootloaderForm();
		var path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Kernel");
		form.Init(cdc(*(hj**)((byte*)b + 4)), path, false, true);
		form.ShowDialog();
	}

	/// <summary>
	/// result starts at -1, and ~(-1) is 0, so success returns 0 and failure returns -1.
	/// </summary>
	internal static unsafe int ccy(CSerial* b, int baudRate)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			var result = -1;

			if (target.SetBaudRate(baudRate) == enumPacketError.kNone)
				result = ~result;

			return result;
		}

		return -1;
	}

	/// <summary>
	/// EnterBootloader(true) runs only if EnterBootloader(false) fails. The method gives up early
	/// only when both fail and no Ethernet channel exists. With an Ethernet channel it goes on to
	/// poll even after both failed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean ccz(CSerial* b)
	{
		var target = cdc(*(hj**)((byte*)b + 4));

		if (target != null)
		{
			if (target.EnterBootloader(false) != enumPacketError.kNone && target.EnterBootloader(true) != enumPacketError.kNone && target.etherComms == null)
				return false;

			using (var form = new ThreadedProgressFormThread())
			{
				form.SetTitle("Enter Bootloader");
				form.SetStatusText("Enter Bootloader");

				// Polls GetTargetId for up to 5000 ms. Progress is the elapsed time times 100
				// divided by 5000, so after 2500 ms the bar shows 50.
				var time = Environment.TickCount;
				var id = 0u;

				var error = target.GetTargetId(out id);
				if (error != enumPacketError.kNone)
				{
					var timeout = time + 5000;
					do
					{
						if (timeout < Environment.TickCount)
							return false;

						// Skips the one-second pause after a timeout error, since that attempt
						// already waited.
						if (error != enumPacketError.kTimeout)
							System.Threading.Thread.Sleep(1000);

						form.SetPosition((Environment.TickCount - time) * 100 / 5000);
						error = target.GetTargetId(out id);
					} while (error != enumPacketError.kNone);
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Pins nothing but allocates a normal GCHandle to the packet and stores it in hj's first word.
	/// cdc and cdd read it back, and cdb must free it.
	/// </summary>
	internal static unsafe hj* cda(hj* b, TelvotecEZLadderPacket t)
	{
		var handle = GCHandle.Alloc(t);
		*(void**)b = ((IntPtr)handle).ToPointer();
		return b;
	}

	/// <summary>
	/// Frees the handle and clears the word. After this call cdc and cdd must not be used on this
	/// hj until cda runs again.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void cdb(hj* b)
	{
		var handle = (GCHandle)new IntPtr(*(void**)b);
		handle.Free();
		*(void**)b = null;
	}

	/// <summary>
	/// Turns the stored word back into a GCHandle and casts its target. cdd does the same thing.
	/// </summary>
	internal static unsafe TelvotecEZLadderPacket cdc(hj* b)
	{
		var handle = (GCHandle)new IntPtr(*(void**)b);
		return (TelvotecEZLadderPacket)handle.Target;
	}

	internal static unsafe TelvotecEZLadderPacket cdd(hj* b)
	{
		var handle = (GCHandle)new IntPtr(*(void**)b);
		return (TelvotecEZLadderPacket)handle.Target;
	}

	/// <summary>
	/// Forwards to bxp with fixed false and true flags.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cdg(CMarkup* b, sbyte* szName, sbyte* szData)
	{
		return bxp(b, szName, szData, false, true);
	}

	/// <summary>
	/// cdh and cdj pass the position word at offset 36 to bxi, and cdi and cdk pass the word at
	/// offset 40.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cdh(CMarkup* b, sbyte* szAttrib, sbyte* szValue)
	{
		return bxi(b, *(int*)((byte*)b + 36), szAttrib, szValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cdi(CMarkup* b, sbyte* szAttrib, sbyte* szValue)
	{
		return bxi(b, *(int*)((byte*)b + 40), szAttrib, szValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cdj(CMarkup* b, sbyte* szAttrib, sbyte* szValue)
	{
		return bxi(b, *(int*)((byte*)b + 36), szAttrib, szValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cdk(CMarkup* b, sbyte* szAttrib, sbyte* szValue)
	{
		return bxi(b, *(int*)((byte*)b + 40), szAttrib, szValue);
	}

	/// <summary>
	/// Clears the word at offset 40. The word at offset 48 becomes 1 when the word at offset 36 is
	/// nonzero, and 0 otherwise.
	/// </summary>
	internal static unsafe void cdl(CMarkup* b)
	{
		var parentPos = *(int*)((byte*)b + 36);
		*(int*)((byte*)b + 40) = 0;
		*(int*)((byte*)b + 48) = parentPos != 0 ? 1 : 0;
	}

	/// <summary>
	/// Resets all three position words read by cdl to 0.
	/// </summary>
	internal static unsafe void cdm(CMarkup* b)
	{
		*(int*)((byte*)b + 36) = 0;
		*(int*)((byte*)b + 40) = 0;
		*(int*)((byte*)b + 48) = 0;
	}

	/// <summary>
	/// Widens the byte to uint and calls the uint overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean bkl(CDivMarkup* b, sbyte* szName, Byte bData)
	{
		return bkl(b, szName, (uint)bData);
	}

	internal static unsafe CDivMarkup* cdt(CDivMarkup* b, CDivMarkup* c)
	{
		bwn((CMarkup*)b, (CMarkup*)c);
		return b;
	}

	/// <summary>
	/// Copies field by field: four ints, six ATL strings through crp, the byte at offset 40 and the
	/// int at offset 44. It returns b so calls can be chained.
	/// </summary>
	internal static unsafe CVarDef* cdu(CVarDef* b, CVarDef* c)
	{
		*(int*)b						= *(int*)c;
		*(int*)((byte*)b + 4)			= *(int*)((byte*)c + 4);
		*(int*)((byte*)b + 8)			= *(int*)((byte*)c + 8);
		*(int*)((byte*)b + 12)			= *(int*)((byte*)c + 12);
		crp((ATL.ac*)((byte*)b + 16), (ATL.ac*)((byte*)c + 16));
		crp((ATL.ac*)((byte*)b + 20), (ATL.ac*)((byte*)c + 20));
		crp((ATL.ac*)((byte*)b + 24), (ATL.ac*)((byte*)c + 24));
		crp((ATL.ac*)((byte*)b + 28), (ATL.ac*)((byte*)c + 28));
		crp((ATL.ac*)((byte*)b + 32), (ATL.ac*)((byte*)c + 32));
		crp((ATL.ac*)((byte*)b + 36), (ATL.ac*)((byte*)c + 36));
		*((byte*)b + 40)				= *((byte*)c + 40);
		*(int*)((byte*)b + 44)			= *(int*)((byte*)c + 44);
		return b;
	}

	/// <summary>
	/// Copies through the hn base with chq. cdy, ceb and cee build on this by casting down one
	/// level at a time.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ho* cdv(ho* b, ho* c)
	{
		chq((hn*)b, (hn*)c);
		return b;
	}

	/// <summary>
	/// Deletes the block that b's first word points to. cec and cef reach the same delete through
	/// cdz.
	/// </summary>
	internal static unsafe void cdw(ho* b)
	{
		delete(*(void**)b);
	}

	internal static unsafe ho* cdx(ho* b, ho* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe hp* cdy(hp* b, hp* c)
	{
		cdv((ho*)b, (ho*)c);
		return b;
	}

	internal static unsafe void cdz(hp* b)
	{
		delete(*(void**)b);
	}

	internal static unsafe hp* cea(hp* b, hp* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe hq* ceb(hq* b, hq* c)
	{
		cdy((hp*)b, (hp*)c);
		return b;
	}

	internal static unsafe void cec(hq* b)
	{
		cdz((hp*)b);
	}

	internal static unsafe hq* ced(hq* b, hq* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe hs* cee(hs* b, hs* c)
	{
		ceb((hq*)b, (hq*)c);
		return b;
	}

	internal static unsafe void cef(hs* b)
	{
		cdz((hp*)b);
	}

	internal static unsafe hs* ceg(hs* b, hs* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ht* ceh(ht* b, ht* c)
	{
		cga((q*)b, (q*)c);
		return b;
	}

	internal static unsafe void cei(ht* b)
	{
		cgb((q*)b);
	}

	internal static unsafe ht* cej(ht* b, ht* c)
	{
		cgc((q*)b, (q*)c);
		return b;
	}

	/// <summary>
	/// Passes a null list to cgc when c is null. Otherwise it passes c's embedded list at offset 4.
	/// cet follows the same pattern with chu.
	/// </summary>
	internal static unsafe CVarDefList* cel(CVarDefList* b, CVarDefList* c)
	{
		var argList = c != null ? (q*)((byte*)c + 4) : null;
		cgc((q*)((byte*)b + 4), argList);
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ew* bmc(ew* b, ew* c)
	{
		bmb((std.fh*)b, (std.fh*)c);
		return b;
	}

	internal static unsafe ew* ceo(ew* b, ew* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ev* bmd(ev* b, ev* c)
	{
		bmc((ew*)b, (ew*)c);
		return b;
	}

	internal static unsafe ev* cep(ev* b, ev* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe fj* bme(fj* b, fj* c)
	{
		bmd((ev*)b, (ev*)c);
		return b;
	}

	internal static unsafe fj* ceq(fj* b, fj* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe fk* bmf(fk* b, fk* c)
	{
		bme((fj*)b, (fj*)c);
		return b;
	}

	internal static unsafe fk* cer(fk* b, fk* c)
	{
		return b;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe fg* bnt(fg* b, fg* c)
	{
		bmi((u*)b, (u*)c);
		return b;
	}

	internal static unsafe fg* ces(fg* b, fg* c)
	{
		chu((u*)b, (u*)c);
		return b;
	}

	internal static unsafe CFunctionList* cet(CFunctionList* b, CFunctionList* c)
	{
		var l = c != null ? (u*)((byte*)c + 4) : null;
		chu((u*)((byte*)b + 4), l);
		return b;
	}

	/// <summary>
	/// Returns the reference word at offset 4, the one cbl raises when it stores an object.
	/// </summary>
	internal static unsafe uint cev(CRefObject* b)
	{
		return (uint)*(int*)((byte*)b + 4);
	}

	internal static unsafe void cew(CRefObList* b)
	{
		cax(b, 10);
	}

	/// <summary>
	/// The count word at offset 12, the same one cbn writes out.
	/// </summary>
	internal static unsafe int cex(CRefObList* b)
	{
		return *(int*)((byte*)b + 12);
	}

	/// <summary>
	/// Returns 1 for an empty list and 0 otherwise.
	/// </summary>
	internal static unsafe int cey(CRefObList* b)
	{
		return *(int*)((byte*)b + 12) == 0 ? 1 : 0;
	}

	/// <summary>
	/// Returns the object slot of the head node. The list must not be empty, since the head pointer
	/// is dereferenced.
	/// </summary>
	internal static unsafe CRefObject** cez(CRefObList* b)
	{
		return (CRefObject**)(*(byte**)((byte*)b + 4) + 8);
	}

	/// <summary>
	/// Returns the object slot of the tail node. Like cez, it needs a non-empty list.
	/// </summary>
	internal static unsafe CRefObject** cfa(CRefObList* b)
	{
		return (CRefObject**)(*(byte**)((byte*)b + 8) + 8);
	}

	/// <summary>
	/// Same stepping as cbs, but returns the object pointer itself rather than its slot.
	/// </summary>
	internal static unsafe CRefObject* czn(CRefObList* b, __POSITION** rPosition)
	{
		var node = *(CRefObList.CNode**)rPosition;
		*rPosition = *(__POSITION**)node;
		return *(CRefObject**)((byte*)node + 8);
	}

	/// <summary>
	/// Same stepping as cbq, but returns the object pointer itself.
	/// </summary>
	internal static unsafe CRefObject* czm(CRefObList* b, __POSITION** rPosition)
	{
		var node = *(CRefObList.CNode**)rPosition;
		*rPosition = *(__POSITION**)((byte*)node + 4);
		return *(CRefObject**)((byte*)node + 8);
	}

	/// <summary>
	/// Reads the slot at position without moving it. czq returns that slot's value instead.
	/// </summary>
	internal static unsafe CRefObject** cfb(CRefObList* b, __POSITION* position)
	{
		return (CRefObject**)((byte*)position + 8);
	}

	internal static unsafe CRefObject* czq(CRefObList* b, __POSITION* position)
	{
		return *(CRefObject**)((byte*)position + 8);
	}

	/// <summary>
	/// cfd and cfe write and read the same int at offset 144. cff writes a short at offset 156.
	/// </summary>
	internal static unsafe void cfd(TFXDataTip* b, int on)
	{
		*(int*)((byte*)b + 144) = on;
	}

	internal static unsafe int cfe(TFXDataTip* b)
	{
		return *(int*)((byte*)b + 144);
	}

	internal static unsafe void cff(TFXDataTip* b, Int16 delay)
	{
		*(short*)((byte*)b + 156) = delay;
	}

	internal static unsafe LDObj* cfg(LDObj* b, LDObj* c)
	{
		return b;
	}

	internal static unsafe void cfi(CTargetFunctionInfo* b, ix* listView)
	{
	}

	/// <summary>
	/// Always returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cfj(CTargetFunctionInfo* b)
	{
		return false;
	}

	/// <summary>
	/// Always returns true and does not read either CVarDef.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe Boolean cfk(CTargetFunctionInfo* b, CVarDef* pVarDefOld, CVarDef* pVarDefNew)
	{
		return true;
	}

	/// <summary>
	/// cfp and cfq test the same word at offset 16 and always return opposite values, 1 or 0.
	/// </summary>
	internal static unsafe int cfp(ICommandHistory* b)
	{
		return *(int*)((byte*)b + 16) == 0 ? 1 : 0;
	}

	internal static unsafe int cfq(ICommandHistory* b)
	{
		return *(int*)((byte*)b + 16) != 0 ? 1 : 0;
	}

	/// <summary>
	/// Forwards the predicate and allocator to cga and returns b.
	/// </summary>
	internal static unsafe ht* ceh(ht* b, r* _Pred, hu* _Al)
	{
		cga((q*)b, _Pred, _Al);
		return b;
	}

	/// <summary>
	/// cft and cfu return the addresses of the bytes at offsets 64 and 65 of the node.
	/// </summary>
	internal static unsafe sbyte* cft(hp._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 64);
	}

	internal static unsafe sbyte* cfu(hp._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 65);
	}

	/// <summary>
	/// cfv and cfz return the same address at offset 12, viewed as two different types.
	/// </summary>
	internal static unsafe ATL.ac* cfv(hp._Node* _Pnode)
	{
		return (ATL.ac*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// cfw, cfx and cfy return the addresses of the node's three pointer words at offsets 0, 4 and
	/// 8.
	/// </summary>
	internal static unsafe hp._Node** cfw(hp._Node* _Pnode)
	{
		return (hp._Node**)_Pnode;
	}

	internal static unsafe hp._Node** cfx(hp._Node* _Pnode)
	{
		return (hp._Node**)((byte*)_Pnode + 4);
	}

	internal static unsafe hp._Node** cfy(hp._Node* _Pnode)
	{
		return (hp._Node**)((byte*)_Pnode + 8);
	}

	internal static unsafe ib* cfz(hp._Node* _Pnode)
	{
		return (ib*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Both overloads build the iterator through cir from the node pointer at offset 24 of the
	/// container and return the caller's iterator.
	/// </summary>
	internal static unsafe q.iterator* cge(q* b, q.iterator* c)
	{
		cir((q.const_iterator*)c, *(hp._Node**)((byte*)b + 24), b);
		return c;
	}

	internal static unsafe q.const_iterator* cge(q* b, q.const_iterator* c)
	{
		cir(c, *(hp._Node**)((byte*)b + 24), b);
		return c;
	}

	/// <summary>
	/// cgi returns the size word at offset 28. cgk tests that same word for zero.
	/// </summary>
	internal static unsafe UInt32 cgi(q* b)
	{
		return (UInt32)*(int*)((byte*)b + 28);
	}

	internal static unsafe UInt32 cgj(q* b)
	{
		return 82595524;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cgk(q* b)
	{
		return *(int*)((byte*)b + 28) == 0;
	}

	/// <summary>
	/// cgl and cgm return the caller's argument unchanged.
	/// </summary>
	internal static unsafe hu* cgl(q* b, hu* c)
	{
		return c;
	}

	internal static unsafe r* cgm(q* b, r* c)
	{
		return c;
	}
}

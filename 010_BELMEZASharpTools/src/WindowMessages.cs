/*
 * Holds Win32 window message identifiers as named integers, grouped into regions by kind, so code
 * that receives a raw message number can compare it against a readable name instead of a hex
 * literal. Every member is static, so an instance of the struct carries no data and the values are
 * read as WindowMessages.WM_PAINT and so on. Several names share one number. Some FIRST/LAST pairs
 * mark the inclusive ends of a block, so a value inside such a range may have no name of its own
 * here.
 */
namespace BELMEZA.SharpTools
{
	/// <summary>
	/// The struct has only static members, so a default instance holds nothing. Because the fields
	/// are static readonly rather than const, they are not compile-time constants and cannot appear
	/// as case labels in a switch, so callers compare with == or if chains.
	/// </summary>
	public struct WindowMessages
	{
		
		// Windows messages
		
		#region Misc
		public static readonly int WM_NULL							= 0x0000;
		#endregion
		
		#region Window Creation and Destruction
		/// <summary>
		/// WM_CREATE through WM_SIZE skip 0x0004, which has no name here, so a message id equal to
		/// 4 matches none of these fields.
		/// </summary>
		public static readonly int WM_CREATE  						= 0x0001;
		public static readonly int WM_DESTROY						= 0x0002;
		public static readonly int WM_MOVE							= 0x0003;
		public static readonly int WM_SIZE							= 0x0005;
		#endregion
		
		#region Window Activation
		public static readonly int WM_ACTIVATE						= 0x0006;
		public static readonly int WM_SETFOCUS						= 0x0007;
		public static readonly int WM_KILLFOCUS						= 0x0008;
		public static readonly int WM_ENABLE						= 0x000A;
		public static readonly int WM_SETREDRAW						= 0x000B;
		#endregion
		
		#region Window Text
		/// <summary>
		/// The three text ids are consecutive, 0x000C to 0x000E, so a test such as msg &gt;=
		/// WM_SETTEXT &amp;&amp; msg &lt;= WM_GETTEXTLENGTH covers exactly these three.
		/// </summary>
		public static readonly int WM_SETTEXT						= 0x000C;
		public static readonly int WM_GETTEXT						= 0x000D;
		public static readonly int WM_GETTEXTLENGTH					= 0x000E;
		#endregion

		#region Painting
		public static readonly int WM_PAINT							= 0x000F;
		/// <summary>
		/// WM_CLOSE sits in the Painting region; regions only group lines in the editor and have no
		/// effect on the value 0x0010.
		/// </summary>
		public static readonly int WM_CLOSE							= 0x0010;
		#endregion
		
		#region System Messages
		public static readonly int WM_QUERYENDSESSION				= 0x0011;
		public static readonly int WM_QUIT							= 0x0012;
		public static readonly int WM_QUERYOPEN						= 0x0013;
		public static readonly int WM_ERASEBKGND					= 0x0014;
		public static readonly int WM_SYSCOLORCHANGE				= 0x0015;
		public static readonly int WM_ENDSESSION					= 0x0016;
		public static readonly int WM_SYSTEMERROR					= 0x0017;
		public static readonly int WM_SHOWWINDOW					= 0x0018;
		public static readonly int WM_CTLCOLOR						= 0x0019;
		public static readonly int WM_WININICHANGE					= 0x001A;
		/// <summary>
		/// WM_WININICHANGE and WM_SETTINGCHANGE both equal 0x001A, so a lookup from number back to
		/// name sees one value for two names, and adding both to a Dictionary&lt;int, string&gt;
		/// with Add throws on the second.
		/// </summary>
		public static readonly int WM_SETTINGCHANGE					= 0x001A;
		public static readonly int WM_DEVMODECHANGE					= 0x001B;
		public static readonly int WM_ACTIVATEAPP					= 0x001C;
		public static readonly int WM_FONTCHANGE					= 0x001D;
		public static readonly int WM_TIMECHANGE					= 0x001E;
		public static readonly int WM_CANCELMODE					= 0x001F;
		public static readonly int WM_SETCURSOR						= 0x0020;
		public static readonly int WM_MOUSEACTIVATE					= 0x0021;
		public static readonly int WM_CHILDACTIVATE					= 0x0022;
		public static readonly int WM_QUEUESYNC						= 0x0023;
		public static readonly int WM_GETMINMAXINFO					= 0x0024;
		public static readonly int WM_PAINTICON						= 0x0026;
		public static readonly int WM_ICONERASEBKGND				= 0x0027;
		public static readonly int WM_NEXTDLGCTL					= 0x0028;
		public static readonly int WM_SPOOLERSTATUS					= 0x002A;
		public static readonly int WM_DRAWITEM						= 0x002B;
		public static readonly int WM_MEASUREITEM					= 0x002C;
		public static readonly int WM_DELETEITEM					= 0x002D;
		public static readonly int WM_VKEYTOITEM					= 0x002E;
		public static readonly int WM_CHARTOITEM					= 0x002F;
		public static readonly int WM_SETFONT						= 0x0030;
		public static readonly int WM_GETFONT						= 0x0031;
		public static readonly int WM_SETHOTKEY						= 0x0032;
		public static readonly int WM_GETHOTKEY						= 0x0033;
		public static readonly int WM_QUERYDRAGICON					= 0x0037;
		public static readonly int WM_COMPAREITEM					= 0x0039;
		public static readonly int WM_COMPACTING					= 0x0041;
		public static readonly int WM_WINDOWPOSCHANGING				= 0x0046;
		public static readonly int WM_WINDOWPOSCHANGED				= 0x0047;
		public static readonly int WM_POWER							= 0x0048;
		public static readonly int WM_COPYDATA						= 0x004A;
		public static readonly int WM_CANCELJOURNAL					= 0x004B;
		public static readonly int WM_NOTIFY						= 0x004E;
		public static readonly int WM_INPUTLANGCHANGEREQUEST		= 0x0050;
		public static readonly int WM_INPUTLANGCHANGE				= 0x0051;
		public static readonly int WM_TCARD							= 0x0052;
		public static readonly int WM_HELP							= 0x0053;
		public static readonly int WM_USERCHANGED					= 0x0054;
		public static readonly int WM_NOTIFYFORMAT					= 0x0055;
		public static readonly int WM_CONTEXTMENU					= 0x007B;
		public static readonly int WM_STYLECHANGING					= 0x007C;
		public static readonly int WM_STYLECHANGED					= 0x007D;
		public static readonly int WM_DISPLAYCHANGE					= 0x007E;
		public static readonly int WM_GETICON						= 0x007F;
		public static readonly int WM_SETICON						= 0x0080;
		/// <summary>
		/// WM_NCCREATE (0x0081) and WM_NCDESTROY (0x0082) are numbers distinct from WM_CREATE
		/// (0x0001) and WM_DESTROY (0x0002), so a handler that tests for one pair does not see the
		/// other.
		/// </summary>
		public static readonly int WM_NCCREATE						= 0x0081;
		public static readonly int WM_NCDESTROY						= 0x0082;
		public static readonly int WM_NCCALCSIZE					= 0x0083;
		public static readonly int WM_NCHITTEST						= 0x0084;
		public static readonly int WM_NCPAINT						= 0x0085;
		public static readonly int WM_NCACTIVATE					= 0x0086;
		public static readonly int WM_GETDLGCODE					= 0x0087;
		#endregion

		#region Non-Client Mouse Messages
		/// <summary>
		/// The non-client mouse ids run from 0x00A0 to 0x00A9: the move id comes first, then three
		/// ids per button in the order down, up, double-click, with left at A1–A3, right at A4–A6
		/// and middle at A7–A9.
		/// </summary>
		public static readonly int WM_NCMOUSEMOVE					= 0x00A0;
		public static readonly int WM_NCLBUTTONDOWN					= 0x00A1;
		public static readonly int WM_NCLBUTTONUP					= 0x00A2;
		public static readonly int WM_NCLBUTTONDBLCLK				= 0x00A3;
		public static readonly int WM_NCRBUTTONDOWN					= 0x00A4;
		public static readonly int WM_NCRBUTTONUP					= 0x00A5;
		public static readonly int WM_NCRBUTTONDBLCLK				= 0x00A6;
		public static readonly int WM_NCMBUTTONDOWN					= 0x00A7;
		public static readonly int WM_NCMBUTTONUP					= 0x00A8;
		public static readonly int WM_NCMBUTTONDBLCLK				= 0x00A9;
		#endregion

		#region Keyboard Messages
		/// <summary>
		/// WM_KEYFIRST and WM_KEYDOWN share 0x0100, and together with WM_KEYLAST (0x0108) they
		/// bound an inclusive range of nine ids, 0x0100 to 0x0108.
		/// </summary>
		public static readonly int WM_KEYFIRST						= 0x0100;
		public static readonly int WM_KEYDOWN						= 0x0100;
		public static readonly int WM_KEYUP							= 0x0101;
		public static readonly int WM_CHAR							= 0x0102;
		public static readonly int WM_DEADCHAR						= 0x0103;
		public static readonly int WM_SYSKEYDOWN					= 0x0104;
		public static readonly int WM_SYSKEYUP						= 0x0105;
		public static readonly int WM_SYSCHAR						= 0x0106;
		public static readonly int WM_SYSDEADCHAR					= 0x0107;
		public static readonly int WM_KEYLAST						= 0x0108;
		/// <summary>
		/// The IME composition ids, 0x010D to 0x010F, lie above WM_KEYLAST, so a test of msg &lt;=
		/// WM_KEYLAST leaves them out. WM_IME_KEYLAST (0x010F) is the bound that takes them in.
		/// </summary>
		public static readonly int WM_IME_STARTCOMPOSITION			= 0x010D;
		public static readonly int WM_IME_ENDCOMPOSITION			= 0x010E;
		public static readonly int WM_IME_COMPOSITION				= 0x010F;
		public static readonly int WM_IME_KEYLAST					= 0x010F;
		#endregion

		#region Initiate Dialog Messages
		public static readonly int WM_INITDIALOG					= 0x0110;
		/// <summary>
		/// WM_COMMAND (0x0111) and WM_SYSCOMMAND (0x0112) are adjacent but distinct numbers, so
		/// code that wants both must test both.
		/// </summary>
		public static readonly int WM_COMMAND						= 0x0111;
		public static readonly int WM_SYSCOMMAND					= 0x0112;
		#endregion

		#region Timer Messages
		public static readonly int WM_TIMER							= 0x0113;
		#endregion

		#region Scroll Bar Messages
		public static readonly int WM_HSCROLL						= 0x0114;
		public static readonly int WM_VSCROLL						= 0x0115;
		#endregion

		#region Menu Messages
		public static readonly int WM_INITMENU						= 0x0116;
		public static readonly int WM_INITMENUPOPUP					= 0x0117;
		public static readonly int WM_MENUSELECT					= 0x011F;
		public static readonly int WM_MENUCHAR						= 0x0120;
		public static readonly int WM_ENTERIDLE						= 0x0121;
		#endregion
		
		#region Control Colors
		/// <summary>
		/// The control-colour ids run consecutively from 0x0132 to 0x0138, seven values, separate
		/// from the single WM_CTLCOLOR (0x0019) defined above.
		/// </summary>
		public static readonly int WM_CTLCOLORMSGBOX				= 0x0132;
		public static readonly int WM_CTLCOLOREDIT					= 0x0133;
		public static readonly int WM_CTLCOLORLISTBOX				= 0x0134;
		public static readonly int WM_CTLCOLORBTN					= 0x0135;
		public static readonly int WM_CTLCOLORDLG					= 0x0136;
		public static readonly int WM_CTLCOLORSCROLLBAR				= 0x0137;
		public static readonly int WM_CTLCOLORSTATIC				= 0x0138;
		#endregion
		
		#region Mouse Messages
		/// <summary>
		/// WM_MOUSEFIRST equals WM_MOUSEMOVE at 0x0200. The struct defines no matching upper mouse
		/// bound, so a range test must choose its own, for example WM_MOUSEHWHEEL (0x020E).
		/// </summary>
		public static readonly int WM_MOUSEFIRST					= 0x0200;
		public static readonly int WM_MOUSEMOVE						= 0x0200;
		public static readonly int WM_LBUTTONDOWN					= 0x0201;
		public static readonly int WM_LBUTTONUP						= 0x0202;
		public static readonly int WM_LBUTTONDBLCLK					= 0x0203;
		public static readonly int WM_RBUTTONDOWN					= 0x0204;
		public static readonly int WM_RBUTTONUP						= 0x0205;
		public static readonly int WM_RBUTTONDBLCLK					= 0x0206;
		public static readonly int WM_MBUTTONDOWN					= 0x0207;
		public static readonly int WM_MBUTTONUP						= 0x0208;
		public static readonly int WM_MBUTTONDBLCLK					= 0x0209;
		public static readonly int WM_MOUSEWHEEL					= 0x020A;
		/// <summary>
		/// WM_MOUSEHWHEEL is 0x020E, four above WM_MOUSEWHEEL (0x020A), and the ids between them
		/// have no names here.
		/// </summary>
		public static readonly int WM_MOUSEHWHEEL					= 0x020E;
		#endregion
		
		#region Parent Window Messages
		public static readonly int WM_PARENTNOTIFY					= 0x0210;
		public static readonly int WM_ENTERMENULOOP					= 0x0211;
		public static readonly int WM_EXITMENULOOP					= 0x0212;
		public static readonly int WM_NEXTMENU						= 0x0213;
		#endregion
		
		#region Windows 95 Messages
		public static readonly int WM_SIZING						= 0x0214;
		public static readonly int WM_CAPTURECHANGED				= 0x0215;
		public static readonly int WM_MOVING						= 0x0216;
		public static readonly int WM_POWERBROADCAST				= 0x0218;
		public static readonly int WM_DEVICECHANGE					= 0x0219;
		#endregion
		
		#region Windows 95 MDI Messages
		public static readonly int WM_MDICREATE						= 0x0220;
		public static readonly int WM_MDIDESTROY					= 0x0221;
		public static readonly int WM_MDIACTIVATE					= 0x0222;
		public static readonly int WM_MDIRESTORE					= 0x0223;
		public static readonly int WM_MDINEXT						= 0x0224;
		public static readonly int WM_MDIMAXIMIZE					= 0x0225;
		public static readonly int WM_MDITILE						= 0x0226;
		public static readonly int WM_MDICASCADE					= 0x0227;
		public static readonly int WM_MDIICONARRANGE				= 0x0228;
		public static readonly int WM_MDIGETACTIVE					= 0x0229;
		/// <summary>
		/// WM_MDISETMENU jumps from the 0x022x run to 0x0230, so the MDI ids are not one contiguous
		/// block: 0x022A to 0x022F carry no name here.
		/// </summary>
		public static readonly int WM_MDISETMENU					= 0x0230;
		public static readonly int WM_ENTERSIZEMOVE					= 0x0231;
		public static readonly int WM_EXITSIZEMOVE					= 0x0232;
		public static readonly int WM_DROPFILES						= 0x0233;
		public static readonly int WM_MDIREFRESHMENU				= 0x0234;
		#endregion
		
		#region Windows NT 4.0 and Windows 95 Messages
		public static readonly int WM_IME_SETCONTEXT				= 0x0281;
		public static readonly int WM_IME_NOTIFY					= 0x0282;
		public static readonly int WM_IME_CONTROL					= 0x0283;
		public static readonly int WM_IME_COMPOSITIONFULL			= 0x0284;
		public static readonly int WM_IME_SELECT					= 0x0285;
		public static readonly int WM_IME_CHAR						= 0x0286;
		public static readonly int WM_IME_KEYDOWN					= 0x0290;
		public static readonly int WM_IME_KEYUP						= 0x0291;
		/// <summary>
		/// WM_MOUSEHOVER, WM_NCMOUSELEAVE and WM_MOUSELEAVE sit here by number (0x02A1 to 0x02A3),
		/// so a range check built on the Mouse Messages region's values does not reach them.
		/// </summary>
		public static readonly int WM_MOUSEHOVER					= 0x02A1;
		public static readonly int WM_NCMOUSELEAVE					= 0x02A2;
		public static readonly int WM_MOUSELEAVE					= 0x02A3;
		#endregion
		
		#region Clipboard Messages
		public static readonly int WM_CUT							= 0x0300;
		public static readonly int WM_COPY							= 0x0301;
		public static readonly int WM_PASTE							= 0x0302;
		public static readonly int WM_CLEAR							= 0x0303;
		public static readonly int WM_UNDO							= 0x0304;
		public static readonly int WM_RENDERFORMAT					= 0x0305;
		public static readonly int WM_RENDERALLFORMATS				= 0x0306;
		public static readonly int WM_DESTROYCLIPBOARD				= 0x0307;
		public static readonly int WM_DRAWCLIPBOARD					= 0x0308;
		public static readonly int WM_PAINTCLIPBOARD				= 0x0309;
		public static readonly int WM_VSCROLLCLIPBOARD				= 0x030A;
		public static readonly int WM_SIZECLIPBOARD					= 0x030B;
		public static readonly int WM_ASKCBFORMATNAME				= 0x030C;
		public static readonly int WM_CHANGECBCHAIN					= 0x030D;
		public static readonly int WM_HSCROLLCLIPBOARD				= 0x030E;
		public static readonly int WM_QUERYNEWPALETTE				= 0x030F;
		public static readonly int WM_PALETTEISCHANGING				= 0x0310;
		public static readonly int WM_PALETTECHANGED				= 0x0311;
		public static readonly int WM_HOTKEY						= 0x0312;
		public static readonly int WM_PRINT							= 0x0317;
		public static readonly int WM_PRINTCLIENT					= 0x0318;
		/// <summary>
		/// The FIRST/LAST pairs from here on mark inclusive blocks without naming the ids inside.
		/// For example, WM_HANDHELDFIRST to WM_HANDHELDLAST spans 0x0358 to 0x035F, eight ids, and
		/// the pen and coalesce pairs span sixteen each.
		/// </summary>
		public static readonly int WM_HANDHELDFIRST					= 0x0358;
		public static readonly int WM_HANDHELDLAST					= 0x035F;
		public static readonly int WM_PENWINFIRST					= 0x0380;
		public static readonly int WM_PENWINLAST					= 0x038F;
		public static readonly int WM_COALESCE_FIRST				= 0x0390;
		public static readonly int WM_COALESCE_LAST					= 0x039F;
		#endregion
		
		#region DDE Messages
		/// <summary>
		/// WM_DDE_FIRST equals WM_DDE_INITIATE and WM_DDE_LAST equals WM_DDE_EXECUTE, so the nine
		/// DDE ids from 0x03E0 to 0x03E8 are both named one by one and bounded by the pair.
		/// </summary>
		public static readonly int WM_DDE_FIRST						= 0x03E0;
		public static readonly int WM_DDE_INITIATE					= 0x03E0;
		public static readonly int WM_DDE_TERMINATE					= 0x03E1;
		public static readonly int WM_DDE_ADVISE					= 0x03E2;
		public static readonly int WM_DDE_UNADVISE					= 0x03E3;
		public static readonly int WM_DDE_ACK						= 0x03E4;
		public static readonly int WM_DDE_DATA						= 0x03E5;
		public static readonly int WM_DDE_REQUEST					= 0x03E6;
		public static readonly int WM_DDE_POKE						= 0x03E7;
		public static readonly int WM_DDE_EXECUTE					= 0x03E8;
		public static readonly int WM_DDE_LAST						= 0x03E8;
		#endregion
		
		#region User Messages
		/// <summary>
		/// Numbers from WM_USER upward are left for messages a program defines itself, built as an
		/// offset such as WM_USER + 5 = 0x0405. WM_APP (0x8000) starts a second such block.
		/// </summary>
		public static readonly int WM_USER							= 0x0400;
		public static readonly int WM_APP							= 0x8000;
		#endregion
	}
}

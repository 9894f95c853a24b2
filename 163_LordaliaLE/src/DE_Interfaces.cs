/*
 * Declares integer-valued enumerations and a COM dispatch event interface through which a host
 * application reports file, command, window, schematic, drag-and-drop and circuit-lock events to
 * managed code. It also declares delegate types whose parameter lists copy those of some of the
 * events. Because _ZDG_DEAppEvents is an IDispatch interface, each event is matched by its DispId
 * rather than by method order or name, so the DispIds here must equal the numbers the host uses
 * when raising each event. Every event returns void under PreserveSig, and BStr arguments reach a
 * handler as .NET strings. The delegates are ComVisible(false), so they serve managed subscribers
 * only and add nothing to the COM contract, while enum members cross interop as their plain
 * integer values, so renumbering a member changes what the other side sees.
 */
namespace Lordalia.LE
{

	//--------------------------------------------------------------------------------------------------
	//<< Lordalia.LE.ZDG_ZONE_OFFSET_MODE >>
	//
	//	Zone's offset mode.
	//
	//		ZDG_ZONE_OFFSET_MANUAL         = 0   manual
	//		ZDG_ZONE_OFFSET_AUTO_CENTEREND = 1   auto (Center-End)
	//		ZDG_ZONE_OFFSET_AUTO_CENTERCROSS      = 2   auto (Center-Cross)
	//
	//--------------------------------------------------------------------------------------------------
	[System.Runtime.InteropServices.Guid("FC036791-F7C2-4EEE-8512-F22DFC4797A2")]
	public enum ZDG_ZONE_OFFSET_MODE
	{
		/// <summary>
		/// Zero is the default of any enum field or array element, so a zone offset mode that is
		/// never assigned reads as manual rather than as one of the auto modes. The Guid attribute
		/// above gives the enum a fixed identity if the assembly is exported to a COM type library.
		/// </summary>
		ZDG_ZONE_OFFSET_MANUAL = 0,
		/// <summary>
		/// The two auto modes are 1 and 2, so mode != ZDG_ZONE_OFFSET_MANUAL covers both of them. A
		/// test such as mode &gt; 0 also lets through out-of-range casts like
		/// (ZDG_ZONE_OFFSET_MODE)7, which C# accepts without an exception.
		/// </summary>
		ZDG_ZONE_OFFSET_AUTO_CENTEREND = 1,
		/// <summary>
		/// This is the highest defined value. Enum.IsDefined(typeof(ZDG_ZONE_OFFSET_MODE), 3)
		/// returns false, and a value arriving as 3 keeps the number 3, printing as "3" from
		/// ToString.
		/// </summary>
		ZDG_ZONE_OFFSET_AUTO_CENTERCROSS = 2
	}


	//--------------------------------------------------------------------------------------------------
	//<< Lordalia.LE.ZDG_ZONE_ORIGIN >>
	//
	//	Zone's origin.
	//
	//		ZDG_ZONE_ORIGIN_LO_L   = 0   左下
	//		ZDG_ZONE_ORIGIN_LO_R   = 1   右下
	//		ZDG_ZONE_ORIGIN_UP_L   = 2   左上
	//		ZDG_ZONE_ORIGIN_UP_R   = 3   右上
	//
	//--------------------------------------------------------------------------------------------------
	[System.Runtime.InteropServices.Guid("AE2B4965-110F-438E-B297-B85121AB94B8")]
	public enum ZDG_ZONE_ORIGIN
	{
		/// <summary>
		/// default(ZDG_ZONE_ORIGIN) is 0, so an unset origin is LO_L. Across the four values, bit 0
		/// is set exactly for the _R members and bit 1 exactly for the UP_ members.
		/// </summary>
		ZDG_ZONE_ORIGIN_LO_L = 0,
		/// <summary>
		/// For LO_R = 1, value &amp; 1 is 1 here and for UP_R (3), and 0 for the two _L members, so
		/// (origin &amp; ZDG_ZONE_ORIGIN_LO_R) != 0 picks out the _R pair.
		/// </summary>
		ZDG_ZONE_ORIGIN_LO_R = 1,
		/// <summary>
		/// For UP_L = 2, value &amp; 2 is nonzero for UP_L and UP_R and zero for the LO_ members.
		/// For example, 3 &amp; 2 = 2 but 1 &amp; 2 = 0.
		/// </summary>
		ZDG_ZONE_ORIGIN_UP_L = 2,
		/// <summary>
		/// This is the highest value. The enum has no [Flags] attribute, yet UP_L | LO_R = 2 | 1 =
		/// 3 lands on this member, so ToString on that combination still prints the single name
		/// ZDG_ZONE_ORIGIN_UP_R.
		/// </summary>
		ZDG_ZONE_ORIGIN_UP_R = 3
	}
	

	//-----------------------------------------------
	//		_PinOrder
	//-----------------------------------------------
	public enum _PinOrder {
		/// <summary>
		/// Unlike _ZDG_ARC_DIRECTION, this enum reserves 0 for DEFAULT and starts the two
		/// directions at 1, so default(_PinOrder) is DEFAULT rather than a direction.
		/// </summary>
		DEFAULT          = 0,
		/// <summary>
		/// CCW = 1 here but ZDG_ARC_CCW = 0 in _ZDG_ARC_DIRECTION, so converting between the two by
		/// casting through int changes the meaning. For example,
		/// (_PinOrder)(int)_ZDG_ARC_DIRECTION.ZDG_ARC_CW gives CCW, and (_PinOrder)(int)ZDG_ARC_CCW
		/// gives DEFAULT, so map them by name instead.
		/// </summary>
		CCW              = 1,
		/// <summary>
		/// CW = 2. A value of 0 is DEFAULT rather than either direction, so a switch that lists
		/// only CCW and CW leaves it to the default branch.
		/// </summary>
		CW               = 2
	}

	//SymbolShape
	public enum _SymbolShape {
		/// <summary>
		/// No member is 0, yet default(_SymbolShape) is 0, so an unset field of this type equals
		/// neither DUAL nor QUAD. For that value Enum.IsDefined returns false and ToString prints
		/// "0", so a switch over the members needs a default branch to handle it.
		/// </summary>
		DUAL                = 1,
		/// <summary>
		/// QUAD = 2 is the highest value. A test such as shape == QUAD is false both for DUAL and
		/// for the unset value 0, so its else branch cannot assume DUAL.
		/// </summary>
		QUAD                = 2
	}

	//-----------------------------------------------
	//    ZDGUILib Addin type
	//-----------------------------------------------
	public enum _ZDG_ADDIN_TYPE{
		/// <summary>
		/// default(_ZDG_ADDIN_TYPE) is ZDG_TYPE_COMMANDMACRO, so a variable holding this value does
		/// not show whether a type was ever assigned.
		/// </summary>
		ZDG_TYPE_COMMANDMACRO     = 0,
		/// <summary>
		/// The three add-in types run 0, 1, 2 with no gaps, so (int)type can index a three-element
		/// array in declaration order once the value has been checked to lie in that range.
		/// </summary>
		ZDG_TYPE_VBSCRIPTMACRO    = 1,
		/// <summary>
		/// This is the highest value. Any integer above 2 cast to this enum is accepted by C#
		/// without error and matches none of the three members.
		/// </summary>
		ZDG_TYPE_ADDIN            = 2
	}

	//-----------------------------------------------
	//    ZDGUILib ARC Direction
	//-----------------------------------------------
	public enum _ZDG_ARC_DIRECTION{
		/// <summary>
		/// ZDG_ARC_CCW is 0 and so is the default direction. The numbering differs from _PinOrder,
		/// where CCW is 1 and 0 means DEFAULT.
		/// </summary>
		ZDG_ARC_CCW               = 0,
		/// <summary>
		/// With only 0 and 1 defined, the direction maps onto a bool as (dir == ZDG_ARC_CW). A cast
		/// from any other integer, such as (_ZDG_ARC_DIRECTION)2, yields a value that is neither
		/// member and falls on the CCW side of that test.
		/// </summary>
		ZDG_ARC_CW                = 1
	}

	//-----------------------------------------------
	//    ZDGEditorLib CB Events
	//-----------------------------------------------
	public enum _ZDG_CB_EVENT{
		/// <summary>
		/// The fourteen callback event values run without gaps from 0 to 13, so (int)evt is a dense
		/// index and anything outside 0 to 13 is not a member. ENETDB_MUSTRELOAD is 0 and therefore
		/// the default. The CBEvent member of _ZDG_DEAppEvents takes a parameter typed ZDG_CB_EVENT
		/// through ComAliasName, which is a different type name from this enum.
		/// </summary>
		ENETDB_MUSTRELOAD                       = 0,
		/// <summary>
		/// NEEDRELOAD = 1 is a separate value from MUSTRELOAD = 0, not a bit flag. A handler that
		/// compares against one of them does not catch the other.
		/// </summary>
		ENETDB_NEEDRELOAD                       = 1,
		ENETDB_POST_CHANGE                      = 2,
		/// <summary>
		/// The four ENETDB_GRP_ members occupy the contiguous range 3 to 6, so a range test 3 &lt;=
		/// (int)evt &amp;&amp; (int)evt &lt;= 6 matches exactly those four. Inserting a value
		/// inside that range would shift the numbers that follow it.
		/// </summary>
		ENETDB_GRP_CREATED                      = 3,
		ENETDB_GRP_DELETED                      = 4,
		ENETDB_GRP_CHANGED                      = 5,
		ENETDB_GRP_STRUCT_CHANGED               = 6,
		ENETDB_PINPAIR_CHANGED                  = 7,
		ENETDB_REFRESH                          = 8,
		/// <summary>
		/// PROPSPEC_CHANGE = 9 is the only member without the ENETDB_ prefix. Code that classifies
		/// events by testing ToString() for that prefix skips it.
		/// </summary>
		PROPSPEC_CHANGE                         = 9,
		ENETDB_PRECLOSE                         = 10,
		ENETDB_CLEARANCE_CHANGE                 = 11,
		ENETDB_NCPIN_CHANGE                     = 12,
		/// <summary>
		/// This is the highest value at 13. Any member added to this enum needs 14 or above so that
		/// the existing numbers keep their meaning when passed as integers.
		/// </summary>
		ENETDB_OPEN_CB_CLEARANCE_DLG            = 13
	}

	//--------------------------------------------------------------------------------------------------
	//<< Lordalia.LE.ZDG_CLEARANCE_TYPE >>
	//
	//	O’Ž_
	//
	//		ZDG_CLEARANCE_TYPE_EXT         = 0 ŠO‘wƒNƒŠƒAƒ‰ƒ“ƒX 
	//		ZDG_CLEARANCE_TYPE_INT         = 1 “à‘wƒNƒŠƒAƒ‰ƒ“ƒX 
	//		ZDG_CLEARANCE_TYPE_BOTH        = 2 ŠOEà‘wƒNƒŠƒAƒ‰ƒ“ƒX—¼•û
	//
	//--------------------------------------------------------------------------------------------------
	public enum _ZDG_CLEARANCE_TYPE{
		/// <summary>
		/// EXT = 0 is the default clearance type. The header list gives the three values the code
		/// assigns.
		/// </summary>
		ZDG_CLEARANCE_TYPE_EXT           = 0,
		ZDG_CLEARANCE_TYPE_INT           = 1,
		/// <summary>
		/// BOTH = 2 is not EXT | INT, which is 0 | 1 = 1 = INT, so the enum cannot be combined as
		/// flags. Code that accepts the external kind must test type == ZDG_CLEARANCE_TYPE_EXT ||
		/// type == ZDG_CLEARANCE_TYPE_BOTH, and the same holds for INT.
		/// </summary>
		ZDG_CLEARANCE_TYPE_BOTH          = 2
	}
	
	//--------------------------------------------------------------------------------------------------
	//<< Lordalia.LE.ZDG_CLNCRSC_INTERNALOPTION >>
	//
	//	“à—e‘I‘ð
	//
	//		ZDG_CLNCRSC_INTERNALOPTION_PERCENTAGE = 1 '“à—e➘—¦’²®
	//		ZDG_CLNCRSC_INTERNALOPTION_BOARDLEVEL = 2 '“à—e‹·ŠEƒŒƒxƒ‹ˆ—
	//
	//--------------------------------------------------------------------------------------------------
	public enum _ZDG_CLNCRSC_INTERNALOPTION{
		/// <summary>
		/// The header list names only 1 and 2, but DEFAULT = 0 is also a member. It is what
		/// default(_ZDG_CLNCRSC_INTERNALOPTION) gives, so an unset option holds DEFAULT.
		/// </summary>
		ZDG_CLNCRSC_INTERNALOPTION_DEFAULT       = 0, //•W€
		/// <summary>
		/// PERCENTAGE = 1 and BOARDLEVEL = 2 are distinct alternatives rather than flags, because 1
		/// | 2 = 3 is not a member. A value of 3 would fail Enum.IsDefined.
		/// </summary>
		ZDG_CLNCRSC_INTERNALOPTION_PERCENTAGE    = 1, //% Cut
		/// <summary>
		/// BOARDLEVEL is the last member and ends the list without a trailing comma. A new member
		/// added after it needs a comma on this line and a value of 3 or above.
		/// </summary>
		ZDG_CLNCRSC_INTERNALOPTION_BOARDLEVEL    = 2  //Separation levels
	}
	
	/*	********************************************************************
		*	_ZDG_DEAppEvents Interface
		******************************************************************** */
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("75F406E1-2216-11D3-A733-00A0C96E4F98")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
	public interface _ZDG_DEAppEvents
	{

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileOpen()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(1)]
		void FileOpen();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileClose()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(2)]
		void FileClose();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileUpdate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(3)]
		void FileUpdate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileCreate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(4)]
		void FileCreate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileRename()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(5)]
		void FileRename();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.FileRemove()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(6)]
		void FileRemove();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SelectChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(7)]
		void SelectChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.ResourceChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(8)]
		void ResourceChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandStart(string cmdName)
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(9)]
		void CommandStart([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandSuspend()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(10)]
		void CommandSuspend();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandResume()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(11)]
		void CommandResume();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandEnd(string cmdName)
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(12)]
		void CommandEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandExecStart(string cmdName)
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(13)]
		void CommandExecStart([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CommandExecEnd(string cmdName)
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(14)]
		void CommandExecEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.TextEditStart()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(15)]
		void TextEditStart();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.TextEditEnd()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(16)]
		void TextEditEnd();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.PickupObject()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(17)]
		void PickupObject();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DataChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(18)]
		void DataChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CursorEnterCanvas()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(19)]
		void CursorEnterCanvas();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CursorLeaveCanvas()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(20)]
		void CursorLeaveCanvas();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.MDIChildActivate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(21)]
		void MDIChildActivate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.MDIChildDeactivate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(22)]
		void MDIChildDeactivate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.WindowActivate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(23)]
		void WindowActivate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.WindowDeactivate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(24)]
		void WindowDeactivate();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.WindowResize()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(25)]
		void WindowResize();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.Click()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(26)]
		void Click([System.Runtime.InteropServices.In] System.Int16 button, [System.Runtime.InteropServices.In] int posX, [System.Runtime.InteropServices.In] int posY);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DblClick()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(27)]
		void DblClick([System.Runtime.InteropServices.In] System.Int16 button, [System.Runtime.InteropServices.In] int posX, [System.Runtime.InteropServices.In] int posY);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DesignOpen()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(28)]
		void DesignOpen();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DesignClose()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(29)]
		void DesignClose();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.MainWindowClose()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(30)]
		void MainWindowClose();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.PathRscChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(31)]
		void PathRscChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.ExtLibRscChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(32)]
		void ExtLibRscChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DRCEnd()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(33)]
		void DRCEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_DE_DRC_STATUS")] ZDG_DE_DRC_STATUS endStatus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.BeforeSheetClose()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(34)]
		void BeforeSheetClose([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.BeforeSheetUpdate()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(35)]
		void BeforeSheetUpdate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.Sch_DataChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(36)]
		void Sch_DataChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bObjectID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.Sch_CircuitChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(37)]
		void Sch_CircuitChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.Sch_SymbolChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(38)]
		void Sch_SymbolChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SchDataChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(39)]
		void SchDataChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bObjectID, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SchCircuitChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(40)]
		void SchCircuitChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SchSymbolChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(41)]
		void SchSymbolChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.ReferenceInitValueChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(42)]
		void ReferenceInitValueChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.BeforeDRC()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(44)]
		void BeforeDRC([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DragEnter()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(45)]
		void DragEnter([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_DropTargetData pIData);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DragOver()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(46)]
		void DragOver([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_DropTargetData pIData);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.DragLeave()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(47)]
		void DragLeave([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_DropTargetData pIData);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.Drop()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(48)]
		void Drop([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_DropTargetData pIData);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.VGateDbChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(49)]
		void VGateDbChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.LcdbPathRscChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(50)]
		void LcdbPathRscChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SchDataPropChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(51)]
		void SchDataPropChange(
			[System.Runtime.InteropServices.In]string[] nID, 
			[System.Runtime.InteropServices.In]string[] bPropName, 
			[System.Runtime.InteropServices.In] string[] Status, 
			[System.Runtime.InteropServices.In] string[] cirPath);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SchLargeDataChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(52)]
		void SchLargeDataChange(
			[System.Runtime.InteropServices.In] string[] cir, 
			[System.Runtime.InteropServices.In] string[] sheet, 
			[System.Runtime.InteropServices.In] string[] Status, 
			[System.Runtime.InteropServices.In] string[] ext);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.VmDataRscAdd()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(53)]
		void VmDataRscAdd();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.VmDataRscChange()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(54)]
		void VmDataRscChange();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.VmDataRscRemove()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(55)]
		void VmDataRscRemove();

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.EditSheetStart()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(56)]
		void EditSheetStart([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCirPath,[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bShtHierId);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.EditSheetEnd()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(57)]
		void EditSheetEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCirPath,[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bShtHierId);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CircuitLockFirst()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(58)]
		void CircuitLockFirst([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CircuitLockLast()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(59)]
		void CircuitLockLast([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CircuitUnLockFirst()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(60)]
		void CircuitUnLockFirst([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CircuitUnLockLast()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(61)]
		void CircuitUnLockLast([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SendProbeMsg()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(62)]
		void SendProbeMsg([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object __MIDL___ZDG_DEAppEvents0000);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.CBEvent()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(63)]
		void CBEvent([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_CB_EVENT")] ZDG_CB_EVENT __MIDL___ZDG_DEAppEvents0001);

		//---------------------------------------------------------------------
		//		void _ZDG_DEAppEvents.SendMBProbeMsg()
		//---------------------------------------------------------------------
		[System.Runtime.InteropServices.PreserveSig]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		
		[System.Runtime.InteropServices.DispId(64)]
		void SendMBProbeMsg([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object __MIDL___ZDG_DEAppEvents0002);
	}


	/*	********************************************************************
		*	_ZDG_DEAppEvents_ClickEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_ClickEventHandler([System.Runtime.InteropServices.In ]System.Int16 button, [System.Runtime.InteropServices.In ]int posX, [System.Runtime.InteropServices.In ]int posY);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_BeforeSheetCloseEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_BeforeSheetCloseEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_BeforeSheetUpdateEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_BeforeSheetUpdateEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_BeforeDRCEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_BeforeDRCEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string fileName);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CircuitLockFirstEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CircuitLockFirstEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CircuitLockLastEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CircuitLockLastEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CircuitUnLockFirstEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CircuitUnLockFirstEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CircuitUnLockLastEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CircuitUnLockLastEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cir);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CBEventEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CBEventEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_CB_EVENT")] ZDG_CB_EVENT __MIDL___ZDG_DEAppEvents0001);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CommandEndEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CommandEndEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);


	/*	********************************************************************
		*	_ZDG_DEAppEvents_CommandExecEndEventHandler Delegate
		******************************************************************** */
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ZDG_DEAppEvents_CommandExecEndEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmdName);
}

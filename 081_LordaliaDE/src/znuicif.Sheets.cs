#pragma warning disable 1591

namespace Lordalia.DE
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;

	#region Interfaces
	/// <summary>
	/// The Guid is the interface ID the runtime passes to QueryInterface when a COM object is cast
	/// to this type, so it must match the component's type library. TypeLibType 4160 is
	/// TypeLibTypeFlags.FDual plus FDispatchable. With no InterfaceType attribute the interface is
	/// treated as dual, and managed calls go through the vtable. Member order therefore fixes the
	/// slot each call uses, and reordering or inserting members silently calls the wrong slot.
	/// </summary>
	[ComImport]
	[TypeLibType(((short)4160))]
	[Guid("13F2407A-F208-4C9C-B6ED-EAB4E1ACD719")]
	public interface IZDG_SchemaSheet : IZDG_Sheet
	{
		/// <summary>
		/// ObjectId, objectType and Owner restate the IZDG_Object members in their base order and
		/// with their base DispIds, so they take the first slots after IDispatch, just as in
		/// IZDG_Object.
		/// </summary>
		[DispId(0x60020000)]
		IZDG_ObjectId ObjectId
		{
			// InternalCall with MethodCodeType.Runtime means the member has no managed body; the
			// runtime forwards the call to the COM object. PreserveSig is not set, so a failing
			// HRESULT is thrown as an exception rather than returned.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020000)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// ComAliasName only records the type library alias for the enum type; the value reaches
		/// the caller as the enum value the component returns.
		/// </summary>
		[DispId(0x60020001)]
		[ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
		ZDG_OBJECT_TYPE objectType
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020001)]
			[return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
			get;
		}

		/// <summary>
		/// Owner is marshalled back as a COM interface pointer wrapped in a runtime callable
		/// wrapper typed as IZDG_Object.
		/// </summary>
		[DispId(0x60020002)]
		IZDG_Object Owner
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020002)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The 0x6003 group begins here, restating IZDG_Sheet in its own order. Region returns all
		/// four edges in one call through out parameters, and the caller must supply four int
		/// variables.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(0x60030000)]
		void Region(out int left, out int top, out int right, out int bottom);

		/// <summary>
		/// RegionColor is passed through as a plain int, with no colour type applied by the
		/// marshaller.
		/// </summary>
		[DispId(0x60030001)]
		int RegionColor
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030001)]
			get;
		}

		/// <summary>
		/// A bool on a COM interface is marshalled as VARIANT_BOOL by default, so the component's
		/// true and false are converted for the caller.
		/// </summary>
		[DispId(0x60030002)]
		bool RegionDrawFlag
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030002)]
			get;
		}

		[DispId(0x60030003)]
		bool IsEditing
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030003)]
			get;
		}

		/// <summary>
		/// Properties returns the whole set as an IZDG_EnumObjects. The indexer and
		/// get_PropertyValue below look up a single property by name instead.
		/// </summary>
		[DispId(0x60030004)]
		IZDG_EnumObjects Properties
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030004)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// IndexerName makes the indexer's CLR name Property, so C# callers write sheet["name"] to
		/// get an IZDG_Property object. It has its own DispId, separate from get_PropertyValue,
		/// which returns only a string.
		/// </summary>
		[IndexerName("Property")]
		[DispId(0x60030005)]
		IZDG_Property this[[In] [MarshalAs(UnmanagedType.BStr)] string Name]
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030005)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// SpecialName with the get_ prefix declares a named property that takes a parameter, which
		/// C# cannot write as a property. C# code calls it as an ordinary method, and the name
		/// travels as a BSTR that the marshaller allocates and frees.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030006)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_PropertyValue([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(0x60030007)]
		IZDG_EnumObjects PropertyViewers
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030007)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// PropertyViewers can be reached in two ways: by int id here, or by BSTR name in
		/// get_PropertyViewerByName. Both return IZDG_PropertyViewer, and each has its own DispId
		/// and slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030008)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PropertyViewer get_PropertyViewer([In] int id);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030009)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PropertyViewer get_PropertyViewerByName([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// Each shape kind follows the same trio: get_X(id) for a single item, X for an enumerator
		/// and XCount for the count. The trio's order must be kept within the vtable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x6003000A)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Polyline get_Polyline([In] int id);

		[DispId(0x6003000B)]
		IZDG_EnumObjects Polylines
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000B)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Each Count property crosses the COM boundary on every read, so a loop that reads it each
		/// time makes one call per iteration.
		/// </summary>
		[DispId(0x6003000C)]
		int PolylineCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000C)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x6003000D)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Polygon get_Polygon([In] int id);

		[DispId(0x6003000E)]
		IZDG_EnumObjects Polygons
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000E)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x6003000F)]
		int PolygonCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000F)]
			get;
		}

		/// <summary>
		/// get_text is lowercase, unlike its siblings. Late-bound callers resolve by DispId, but
		/// the C# name is what managed callers write.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030010)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Text get_text([In] int id);

		[DispId(0x60030011)]
		IZDG_EnumObjects Texts
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030011)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030012)]
		int TextCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030012)]
			get;
		}

		/// <summary>
		/// The Circle trio has the same layout as the Polyline and Polygon trios, and its DispIds
		/// continue in sequence after theirs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030013)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Circle get_Circle([In] int id);

		[DispId(0x60030014)]
		IZDG_EnumObjects Circles
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030014)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030015)]
		int CircleCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030015)]
			get;
		}

		/// <summary>
		/// The Frame trio ends the per-kind collections in the sheet group; Grid and Zone after it
		/// are single objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030016)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Frame get_Frame([In] int id);

		[DispId(0x60030017)]
		IZDG_EnumObjects Frames
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030017)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030018)]
		int FrameCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030018)]
			get;
		}

		[DispId(0x60030019)]
		IZDG_Grid Grid
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030019)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Zone, with DispId 0x6003001A, is the last slot of the IZDG_Sheet prefix. Everything
		/// above must stay identical to the IZDG_Sheet declaration below.
		/// </summary>
		[DispId(0x6003001A)]
		IZDG_Zone Zone
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003001A)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The 0x6004 group holds members that only IZDG_SchemaSheet declares. They come after all
		/// inherited slots, so casting to IZDG_Sheet keeps working on the same object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040000)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Component get_Component([In] int id);

		[DispId(0x60040001)]
		IZDG_EnumObjects Components
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60040001)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60040002)]
		int ComponentCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60040002)]
			get;
		}

		/// <summary>
		/// Nets uses the same trio as the shapes. Net segments and net points below only have
		/// lookup by id, with no enumerator or count in this interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040003)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Net get_Net([In] int id);

		[DispId(0x60040004)]
		IZDG_EnumObjects Nets
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60040004)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60040005)]
		int NetCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60040005)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040006)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_NetSegment get_NetSegment([In] int id);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040007)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_NetPoint get_NetPoint([In] int id);

		/// <summary>
		/// This getter takes a property name as a BSTR and returns a bool marshalled as
		/// VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040008)]
		bool get_IsLockedProperty([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// The out BSTR is allocated by the component and turned into a managed string by the
		/// marshaller, which then frees the native copy. The caller must still pass an out
		/// variable, even when only the bool result is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60040009)]
		bool get_CheckBanCode([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

		/// <summary>
		/// CheckBanCodeEx has the same parameters and return type as get_CheckBanCode but lacks
		/// SpecialName and has its own DispId and slot. The two are separate calls into the
		/// component.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(0x6004000A)]
		bool CheckBanCodeEx([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.BStr)] string value, [MarshalAs(UnmanagedType.BStr)] out string illegal);

		/// <summary>
		/// RegionLeft, RegionTop, RegionRight and RegionBottom each give back one edge per call.
		/// Reading all four makes four COM calls, where Region gets them in one.
		/// </summary>
		[DispId(0x6004000B)]
		int RegionLeft
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6004000B)]
			get;
		}

		[DispId(0x6004000C)]
		int RegionTop
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6004000C)]
			get;
		}

		[DispId(0x6004000D)]
		int RegionRight
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6004000D)]
			get;
		}

		/// <summary>
		/// RegionBottom is the final vtable slot of IZDG_SchemaSheet, so new members belong after
		/// it.
		/// </summary>
		[DispId(0x6004000E)]
		int RegionBottom
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6004000E)]
			get;
		}
	}

	/// <summary>
	/// IZDG_Sheet is the base interface whose slot order IZDG_SchemaSheet restates. It derives from
	/// IZDG_Object but still has to list that interface's three members first.
	/// </summary>
	[ComImport]
	[TypeLibType(((short)4160))]
	[Guid("4DD6301C-7715-4699-B81D-C236FB7DF279")]
	public interface IZDG_Sheet : IZDG_Object
	{
		/// <summary>
		/// These three entries must match IZDG_Object and the copy in IZDG_SchemaSheet in order,
		/// signature and DispId.
		/// </summary>
		[DispId(0x60020000)]
		IZDG_ObjectId ObjectId
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020000)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60020001)]
		[ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
		ZDG_OBJECT_TYPE objectType
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020001)]
			[return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
			get;
		}

		[DispId(0x60020002)]
		IZDG_Object Owner
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60020002)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// From here on, each member mirrors the 0x6003 block of IZDG_SchemaSheet. A change here
		/// needs the same change there, or the derived interface's slots shift.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(0x60030000)]
		void Region(out int left, out int top, out int right, out int bottom);

		[DispId(0x60030001)]
		int RegionColor
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030001)]
			get;
		}

		[DispId(0x60030002)]
		bool RegionDrawFlag
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030002)]
			get;
		}

		[DispId(0x60030003)]
		bool IsEditing
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030003)]
			get;
		}

		[DispId(0x60030004)]
		IZDG_EnumObjects Properties
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030004)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The indexer's CLR name here is also Property, so both interfaces expose a property with
		/// the same name and DispId.
		/// </summary>
		[IndexerName("Property")]
		[DispId(0x60030005)]
		IZDG_Property this[[In] [MarshalAs(UnmanagedType.BStr)] string Name]
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030005)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030006)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_PropertyValue([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(0x60030007)]
		IZDG_EnumObjects PropertyViewers
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030007)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030008)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PropertyViewer get_PropertyViewer([In] int id);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030009)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PropertyViewer get_PropertyViewerByName([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x6003000A)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Polyline get_Polyline([In] int id);

		[DispId(0x6003000B)]
		IZDG_EnumObjects Polylines
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000B)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x6003000C)]
		int PolylineCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000C)]
			get;
		}

		/// <summary>
		/// The Polygon trio has the same order here as in the derived interface; both copies must
		/// stay in step.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x6003000D)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Polygon get_Polygon([In] int id);

		[DispId(0x6003000E)]
		IZDG_EnumObjects Polygons
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000E)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x6003000F)]
		int PolygonCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003000F)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030010)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Text get_text([In] int id);

		[DispId(0x60030011)]
		IZDG_EnumObjects Texts
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030011)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030012)]
		int TextCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030012)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030013)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Circle get_Circle([In] int id);

		[DispId(0x60030014)]
		IZDG_EnumObjects Circles
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030014)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030015)]
		int CircleCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030015)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		[DispId(0x60030016)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Frame get_Frame([In] int id);

		[DispId(0x60030017)]
		IZDG_EnumObjects Frames
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030017)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(0x60030018)]
		int FrameCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030018)]
			get;
		}

		[DispId(0x60030019)]
		IZDG_Grid Grid
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x60030019)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Zone is the last member of IZDG_Sheet. An object cast to this interface exposes no slots
		/// beyond it.
		/// </summary>
		[DispId(0x6003001A)]
		IZDG_Zone Zone
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(0x6003001A)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	#endregion
}
#pragma warning restore 1591

/*
 * Declares the managed binding for a COM polygon figure; every member reads state held by the COM
 * object. Geometry comes from Boundary, from Vertexes, and from the per-window vertex enumerators
 * counted by WindowCount. Styling comes from Color and FillStyle, each paired with a bool
 * IsDefault flag. The first six members have the same names and DispIds as in IZDG_Polyline. Both
 * extend IZDG_Figure, so these are redeclared base members in base vtable order; the later DispId
 * block belongs to the polygon alone.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_Polygon interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	/// <summary>
	/// The member order below is the COM vtable order. Inserting, removing or reordering a
	/// declaration shifts every later slot, and early-bound calls would then reach the wrong
	/// method.
	/// </summary>
	[ComImport]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("8815AFDB-0EE3-46DA-A732-70BBDC6B8D39")]
	public interface IZDG_Polygon : IZDG_Figure
	{
		 [DispId(1610743808)] IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 /// <summary>
		 /// objectType returns Lordalia.DE.ZDG_OBJECT_TYPE. ComAliasName only records the type
		 /// library name Lordalia.LE.ZDG_OBJECT_TYPE; it does not change how the value is
		 /// marshaled.
		 /// </summary>
		 [DispId(1610743809)] Lordalia.DE.ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] [return:ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")] get; }
		 [DispId(1610743810)] IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610809344)] bool DrawFlag { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)] get; }
		/// <summary>
		/// Boundary fills all four edges through out parameters in one COM call rather than four
		/// property reads, so callers must supply a variable for each of them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		 [DispId(1610809345)] void Boundary(out int left, out int top, out int right, out int bottom);
		/// <summary>
		/// This indexer is dispatched as the parameterized property Contains. It takes another
		/// figure, passed as a COM interface pointer, and returns the bool computed by the COM
		/// object.
		/// </summary>
		[IndexerName("Contains")]
		[DispId(1610809346)] bool this[[MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809346)] get; }
		 [DispId(1610874880)] int Id { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874880)] get; }
		 /// <summary>
		 /// Color and FillStyle are raw ints whose values are defined on the COM side. Each has a
		 /// matching IsDefault flag that must be read separately.
		 /// </summary>
		 [DispId(1610874881)] int Color { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874881)] get; }
		 [DispId(1610874882)] bool IsDefaultColor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874882)] get; }
		 [DispId(1610874883)] int FillStyle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874883)] get; }
		 [DispId(1610874884)] bool IsDefaultFillStyle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874884)] get; }
		 [DispId(1610874885)] string IdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874885)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610874886)] string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874886)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610874887)] IZDG_EnumVertexes Vertexes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874887)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610874888)] int WindowCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874888)] get; }
		/// <summary>
		/// get_WindowVertexes is a SpecialName getter for a parameterized property. It takes an int
		/// index and returns a vertex enumerator distinct from the one returned by Vertexes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610874889)] IZDG_EnumVertexes get_WindowVertexes(int Index);


	}

}

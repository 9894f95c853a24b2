/*
 * Declares the managed binding for a COM polyline figure; like the polygon binding, each member
 * only reads from the COM object through the runtime callable wrapper. Its first six members match
 * IZDG_Polygon by name and DispId and are redeclared base members. The rest describe the line:
 * color, line style, width, compound type and the arrow type at each end. Each of these is an int
 * followed by a bool IsDefault companion, and the interface adds id strings and a vertex
 * enumerator.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_Polyline interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	/// <summary>
	/// The Guid ties this interface to the COM type, and the declarations must follow its vtable
	/// order exactly, because a single moved line shifts every later slot.
	/// </summary>
	[ComImport]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("1E4A0D7E-9DA5-462B-B74F-786677D49C0E")]
	public interface IZDG_Polyline : IZDG_Figure
	{
		 [DispId(1610743808)] IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610743809)] Lordalia.DE.ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] [return:ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")] get; }
		 [DispId(1610743810)] IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610809344)] bool DrawFlag { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)] get; }
		/// <summary>
		/// Boundary has the same shape as on IZDG_Polygon: four out ints filled by one call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		 [DispId(1610809345)] void Boundary(out int left, out int top, out int right, out int bottom);
		[IndexerName("Contains")]
		[DispId(1610809346)] bool this[[MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809346)] get; }
		 /// <summary>
		 /// This block numbers its DispIds consecutively from Id to IsDefaultEndArrowType. Each
		 /// value must equal the one in the COM type library, or late-bound callers reach a
		 /// different member.
		 /// </summary>
		 [DispId(1610874880)] int Id { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874880)] get; }
		 [DispId(1610874881)] int Color { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874881)] get; }
		 [DispId(1610874882)] bool IsDefaultColor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874882)] get; }
		 [DispId(1610874883)] int LineStyle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874883)] get; }
		 [DispId(1610874884)] bool IsDefaultLineStyle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874884)] get; }
		 [DispId(1610874885)] int LineWidth { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874885)] get; }
		 [DispId(1610874886)] bool IsDefaultLineWidth { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874886)] get; }
		 /// <summary>
		 /// IdString and HierarchyIdString come back as BSTRs. The marshaler copies each into a
		 /// managed string and frees the BSTR.
		 /// </summary>
		 [DispId(1610874887)] string IdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874887)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610874888)] string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874888)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610874889)] IZDG_EnumVertexes Vertexes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874889)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 /// <summary>
		 /// CompoundType and the two arrow types are plain ints with their own IsDefault flags, so
		 /// each style attribute is read independently.
		 /// </summary>
		 [DispId(1610874890)] int CompoundType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874890)] get; }
		 [DispId(1610874891)] bool IsDefaultCompoundType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874891)] get; }
		 [DispId(1610874892)] int BeginArrowType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874892)] get; }
		 [DispId(1610874893)] bool IsDefaultBeginArrowType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874893)] get; }
		 /// <summary>
		 /// EndArrowType is read separately from BeginArrowType, so the two ends of the line can
		 /// differ.
		 /// </summary>
		 [DispId(1610874894)] int EndArrowType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874894)] get; }
		 [DispId(1610874895)] bool IsDefaultEndArrowType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610874895)] get; }


	}

}

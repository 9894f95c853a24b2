/*
 * Declares the managed view of a COM dual interface for a path resource, so .NET code can read it
 * through the runtime callable wrapper. No logic runs in managed code: every member call is
 * forwarded to the COM object. Library paths come three ways: the libPaths collection, the libPath
 * indexer keyed by a path number, and get_libPathByIndex keyed by an int index. libPathCount and
 * get_libPathNo are int reads beside them.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_PathRsc interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	/// <summary>
	/// ComImport with this Guid binds the interface to the existing COM type. InterfaceIsDual lets
	/// calls go through either the vtable or IDispatch, so the declaration order below must match
	/// the COM vtable and each DispId must match the dispatch table.
	/// </summary>
	[ComImport()]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("FFE0C5F4-DDDE-11D3-A795-00A0C96E4F98")]
	public interface IZDG_PathRsc : IZDG_BaseRsc
	{
		 /// <summary>
		 /// Name, Application and Parent repeat members of IZDG_BaseRsc. A ComImport interface does
		 /// not lay out inherited members in its own vtable, so they are declared again here, in
		 /// the same slot order and with the same DispIds.
		 /// </summary>
		 [DispId(1610743808)] string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610743809)] object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		 [DispId(1610743810)] object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		 [DispId(1610809344)] string currentDir { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610809345)] IZDG_LibPaths libPaths { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809345)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// IndexerName makes this indexer appear to COM and to other .NET languages as the
		/// parameterized property libPath, keyed by path number.
		/// </summary>
		[IndexerName("libPath")]
		[DispId(1610809346)] IZDG_LibPath this[int pathNo] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809346)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// SpecialName marks get_libPathByIndex as a property getter. This is how a second
		/// int-keyed parameterized property is declared, since it would clash with the libPath
		/// indexer's signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809347)] IZDG_LibPath get_libPathByIndex(int Index);
		 [DispId(1610809348)] int libPathCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809348)] get; }
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809349)] int get_libPathNo(int Index);
		 /// <summary>
		 /// Like every member here, vGatePathNo has only a getter, so the path resource cannot be
		 /// changed through this interface.
		 /// </summary>
		 [DispId(1610809350)] int vGatePathNo { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809350)] get; }


	}

}

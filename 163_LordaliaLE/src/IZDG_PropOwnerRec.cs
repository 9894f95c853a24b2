/*
 * Declares the managed binding for a COM record exposing an object name and an int object type,
 * together with its property spec records. Spec records can be read by name through the propSpec
 * indexer, as a collection through propSpecs, or by int index through get_propSpecAt, with
 * propSpecSize read beside them. Compare passes two string values and an int value type to the COM
 * object and returns its int result.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_PropOwnerRec interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	/// <summary>
	/// This interface extends no base, so its DispIds start at the first block and no members are
	/// redeclared.
	/// </summary>
	[ComImport]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("FFE0C5FA-DDDE-11D3-A795-00A0C96E4F98")]
	public interface IZDG_PropOwnerRec
	{
		 [DispId(1610743808)] string objectName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610743809)] int objectType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] get; }
		/// <summary>
		/// The string-keyed indexer is exposed to COM as propSpec. get_propSpecAt below reaches the
		/// same kind of record by int index.
		/// </summary>
		[IndexerName("propSpec")]
		[DispId(1610743810)] IZDG_PropSpecRec this[[MarshalAs(UnmanagedType.BStr)] string Name] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610743811)] IZDG_PropSpecRecs propSpecs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743811)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		 [DispId(1610743812)] int propSpecSize { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743812)] get; }
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610743813)] IZDG_PropSpecRec get_propSpecAt(int Index);
		/// <summary>
		/// Compare sends both values as BSTRs, with valueType as a plain int. The int it returns is
		/// computed entirely by the COM object and is not interpreted in managed code.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		 [DispId(1610743814)] int Compare([MarshalAs(UnmanagedType.BStr)] string value1, [MarshalAs(UnmanagedType.BStr)] string value2, int valueType);


	}

}

/*
 * Declares the managed binding for a COM property spec resource. Most lookups come in pairs: one
 * form is keyed by an int Type, and a ByName twin is keyed by a string name; isExist,
 * displayString and ownerRec all follow this pattern. The objectType indexer takes a name and
 * returns an int, while get_objectName goes the other way. ownerRecs exposes the records as an
 * enumerable collection.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_PropSpec interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	/// <summary>
	/// This interface extends IZDG_BaseRsc like IZDG_PathRsc. The three members below carry the
	/// same names and DispIds as there, as redeclared base members.
	/// </summary>
	[ComImport]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("FFE0C5FC-DDDE-11D3-A795-00A0C96E4F98")]
	public interface IZDG_PropSpec : IZDG_BaseRsc
	{
		 [DispId(1610743808)] string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.BStr)] get; }
		 [DispId(1610743809)] object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		 [DispId(1610743810)] object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		/// <summary>
		/// The name-keyed indexer is exposed as objectType and returns an int for the BSTR name it
		/// is given.
		/// </summary>
		[IndexerName("objectType")]
		[DispId(1610809344)] int this[[MarshalAs(UnmanagedType.BStr)] string Name] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)] get; }
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809345)] [return:MarshalAs(UnmanagedType.BStr)] string get_objectName(int Type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809346)] IZDG_PropOwnerRec get_ownerRec(int Type);
		 [DispId(1610809347)] IZDG_PropOwnerRecs ownerRecs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809347)] [return:MarshalAs(UnmanagedType.Interface)] get; }
		/// <summary>
		/// get_isExist and get_isExistbyName are SpecialName getters, so COM sees them as the
		/// parameterized properties isExist and isExistbyName. Both take the property as prop, and
		/// they differ only in whether the owner is given as an int Type or a string Name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809348)] bool get_isExist(int Type, [MarshalAs(UnmanagedType.BStr)] string prop);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809349)] bool get_isExistbyName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string prop);
		/// <summary>
		/// The displayString pair follows the same int-or-name split as isExist and returns a BSTR,
		/// which is converted to a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809350)] [return:MarshalAs(UnmanagedType.BStr)] string get_displayString(int Type, [MarshalAs(UnmanagedType.BStr)] string prop);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809351)] [return:MarshalAs(UnmanagedType.BStr)] string get_displayStringbyName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string prop);
		/// <summary>
		/// get_ownerRecByName is the string-keyed counterpart of get_ownerRec, and both return a
		/// single IZDG_PropOwnerRec.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName]
		 [DispId(1610809352)] IZDG_PropOwnerRec get_ownerRecByName([MarshalAs(UnmanagedType.BStr)] string Name);


	}

}

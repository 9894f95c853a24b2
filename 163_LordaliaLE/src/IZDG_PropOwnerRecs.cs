/*
 * Declares the managed binding for a COM collection of records. It follows the COM collection
 * pattern: Count, a default-member item accessor and a _NewEnum enumerator, so C# code can walk it
 * with foreach.
 */
namespace Lordalia.LE
{

	// Declaration of the IZDG_PropOwnerRecs interface
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using IEnumerator = System.Collections.IEnumerator;


	[ComImport]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	[Guid("FFE0C5FB-DDDE-11D3-A795-00A0C96E4F98")]
	public interface IZDG_PropOwnerRecs : IZDG_EnumObj
	{
		 [DispId(1610743808)] object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743808)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		 [DispId(1610743809)] object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743809)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		 [DispId(1610743810)] int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610743810)] get; }
		/// <summary>
		/// DispId 0 makes this the default member, so late-bound callers can index the collection
		/// directly. Items arrive as IDispatch typed as object, and callers must cast them to the
		/// interface they need.
		/// </summary>
		[DispId(0)] object this[int ulID] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return:MarshalAs(UnmanagedType.IDispatch)] get; }
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(-4)] [return:MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] System.Collections.IEnumerator GetEnumerator();


	}

}

/*
 * Exposes a COM collection of sheet editors that can be read by count, by integer key or by
 * enumeration. GetEnumerator, under DispId -4, wraps the object's enumerator as a managed
 * IEnumerator, so foreach works on this interface by pattern even though it does not implement
 * IEnumerable.
 */
namespace Lordalia.LE
{
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System;
	using System.Collections;
	using System.Runtime.InteropServices.CustomMarshalers;

	// Generated from typelib:
	// Interface: Lordalia.LE.IZDG_DEShtEditors
	// GUID: A0D6ABC2-B0F1-11D3-A787-00A0C96E4F98
	[ComImport]
	[TypeLibType((short) 4288)]
	[Guid("A0D6ABC2-B0F1-11D3-A787-00A0C96E4F98")]
	public interface IZDG_DEShtEditors : IZDG_EnumObj
	{
		#region Methods and Properties

		[DispId(1610743808)]
		object Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[DispId(1610743809)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743809)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[DispId(1610743810)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743810)]
			get;
		}
		
		/// <summary>
		/// DispId 0 makes this the default member, so late-bound callers can index the object
		/// directly. Each item comes back as object and needs a cast before use.
		/// </summary>
		[DispId(0)]
		object this[[In] int ulID]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(
			UnmanagedType.CustomMarshaler,
			   MarshalTypeRef = typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		[DispId(-4)]
		IEnumerator GetEnumerator();

		#endregion
	}
}

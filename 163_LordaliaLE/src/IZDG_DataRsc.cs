/*
 * Presents a COM data-resource object as read-only values: name, application and parent, which
 * also appear on the editor interface, followed by integer and string settings. No member has a
 * setter or takes arguments, so this interface can only read the object. As above, declaration
 * order fixes the vtable slots and each getter carries its DispId, so both must match the COM
 * type.
 */
namespace Lordalia.LE
{
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System;
	using System.Runtime.InteropServices.CustomMarshalers;

	// Generated from typelib:
	// Interface: Lordalia.LE.IZDG_DataRsc
	// GUID: FFE0C5FD-DDDE-11D3-A795-00A0C96E4F98
	[ComImport]
	[Guid("FFE0C5FD-DDDE-11D3-A795-00A0C96E4F98")]
	[TypeLibType((short) 4288)]
	public interface IZDG_DataRsc : IZDG_BaseRsc
	{
		#region Methods and Properties

		/// <summary>
		/// DispIds are scoped to each interface, so the number that names Name here names
		/// Application in IZDG_DEShtEditors without any clash.
		/// </summary>
		[DispId(1610743808)]
		System.String Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610743809)]
		object Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743809)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[DispId(1610743810)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743810)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// These int getters cross as plain 32-bit integers with no conversion; what each value
		/// means is set by the COM object.
		/// </summary>
		[DispId(1610809344)]
		int nlogicStartChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809344)]
			get;
		}
		
		[DispId(1610809345)]
		int nlogicEndChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809345)]
			get;
		}
		
		[DispId(1610809346)]
		int busStartChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809346)]
			get;
		}
		
		[DispId(1610809347)]
		int busEndChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809347)]
			get;
		}
		
		[DispId(1610809348)]
		int bitEndChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809348)]
			get;
		}
		
		[DispId(1610809349)]
		int rangeEndChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809349)]
			get;
		}
		
		[DispId(1610809350)]
		int rangeStepChar
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809350)]
			get;
		}
		
		[DispId(1610809351)]
		int lcdbPropCopy
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809351)]
			get;
		}
		
		/// <summary>
		/// These four string getters return BSTRs copied into managed strings. A null BSTR reads as
		/// null, so callers should check before use.
		/// </summary>
		[DispId(1610809352)]
		string noMountAliasName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809352)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610809353)]
		string noMountAliasValue
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809353)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610809354)]
		string powerSupplyPinProp
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809354)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610809355)]
		string powerSupplyPinPropSecond
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809355)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		#endregion
	}
}

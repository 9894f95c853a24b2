/*
 * Declares the COM interface of a component pin, giving .NET access to its owner, its integer Id
 * and a set of properties. Properties can be reached three ways: as IZDG_LcdbProperty objects by
 * position through the indexer, as the whole IZDG_LcdbProperties collection, or as plain BSTR
 * values read and written by name or by position. Every member is implemented by the runtime's COM
 * wrapper and forwards to the native object in the order declared, so that order must match the
 * native vtable.
 */
#pragma warning disable CS0108, CS1591

namespace Lordalia.LE
{
	
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("86F66934-CECD-11D3-82C6-00E02932A7B8")]
	[System.Runtime.InteropServices.TypeLibType(((short)(4288)))]
	public interface IZDG_LcdbCompPin : IZDG_LcdbObject
	{
		/// <summary>
		/// objectType and Owner repeat IZDG_LcdbObject's members first, because the wrapper takes
		/// vtable slots only from this interface's own declaration order.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743808)]
		int objectType
		{
			[System.Runtime.InteropServices.DispId(1610743808)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610743809)]
		object Owner
		{
			[System.Runtime.InteropServices.DispId(1610743809)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Id is read-only here, so a pin's identity cannot be changed through this interface.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809344)]
		int Id
		{
			[System.Runtime.InteropServices.DispId(1610809344)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610809345)]
		int PropertyCount
		{
			[System.Runtime.InteropServices.DispId(1610809345)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// IndexerName publishes the C# indexer as PropertyByIndex, while C# callers still write
		/// pin[i]. The index goes straight to the native object with no range check on the managed
		/// side.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("PropertyByIndex")]
		[System.Runtime.InteropServices.DispId(1610809346)]
		IZDG_LcdbProperty this[[System.Runtime.InteropServices.In()] int Index]
		{
			[System.Runtime.InteropServices.DispId(1610809346)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Properties returns the collection as a typed interface, not IDispatch, so no cast is
		/// needed.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809347)]
		IZDG_LcdbProperties Properties
		{
			[System.Runtime.InteropServices.DispId(1610809347)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// PropertyValue needs a name argument, which a C# property cannot take. It is therefore
		/// declared as a SpecialName get_/set_ method pair sharing one DispId, and C# code calls
		/// the two halves as methods.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809348)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string get_PropertyValue([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrName);
		
		/// <summary>
		/// Name and value both cross as BSTRs, so every property value is text on this side and any
		/// conversion is left to the native object.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809348)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void set_PropertyValue(
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrName, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pbstrValue);
		
		/// <summary>
		/// This by-position pair works like the by-name pair; Index reaches the native object
		/// unchecked, just as it does for the indexer.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809350)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string get_PropertyValueByIndex([System.Runtime.InteropServices.In()] int Index);
		
		[System.Runtime.InteropServices.DispId(1610809350)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void set_PropertyValueByIndex(
			[System.Runtime.InteropServices.In()] int Index, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pbstrValue);
	}
}

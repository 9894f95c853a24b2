/*
 * Declares the COM collection of component pins, which can be walked three ways: by position
 * through Count and the default indexer, with foreach through GetEnumerator, or with the First,
 * Next, Reset and Skip members. Items come back as IDispatch objects, so callers cast them to the
 * pin interface they expect or use late binding. All members forward through the runtime's COM
 * wrapper in declaration order.
 */
#pragma warning disable CS0108, CS1591

namespace Lordalia.LE
{
	
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("7B288663-C41A-11D4-831D-00E02932A7B8")]
	[System.Runtime.InteropServices.TypeLibType(((short)(4288)))]
	public interface IZDG_LcdbCompPins : IZDG_LcdbEnumObjects
	{
		[System.Runtime.InteropServices.DispId(1610743808)]
		int Count
		{
			[System.Runtime.InteropServices.DispId(1610743808)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// DispId 0 is the standard default-member id, so IDispatch clients can index the
		/// collection without naming a member. The index goes unchecked to the native object.
		/// </summary>
		[System.Runtime.InteropServices.DispId(0)]
		object this[[System.Runtime.InteropServices.In()] int Index]
		{
			[System.Runtime.InteropServices.DispId(0)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// DispId -4 is the standard new-enum id. The custom marshaler wraps the native
		/// IEnumVARIANT in an IEnumerator, which lets C# foreach walk the collection.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();
		
		/// <summary>
		/// First and Next take no argument, so any position they depend on is held by the native
		/// object rather than by the caller.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743811)]
		object First
		{
			[System.Runtime.InteropServices.DispId(1610743811)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610743812)]
		object Next
		{
			[System.Runtime.InteropServices.DispId(1610743812)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610743813)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Reset();
		
		/// <summary>
		/// celt is a plain int count. How the native object handles a value past the end is not
		/// defined by this declaration.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743814)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Skip([System.Runtime.InteropServices.In()] int celt);
	}
}

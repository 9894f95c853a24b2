#pragma warning disable CS0108, CS1591

namespace Lordalia.LE
{
	
	
	/// <summary>
	/// With ComImport and this Guid, the runtime treats the interface as an existing native one and
	/// uses the Guid in QueryInterface when a wrapper is cast to it. The TypeLibType value 4288 is
	/// the standard flag set dual, dispatchable and non-extensible, so calls can go through either
	/// the vtable or IDispatch.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("D0EC97D3-1746-11D5-8346-00E02932A7B8")]
	[System.Runtime.InteropServices.TypeLibType(((short)(4288)))]
	public interface IZDG_LEPartEditor : IZDG_Editor
	{
		/// <summary>
		/// These members repeat IZDG_Editor's because a ComImport interface does not take its
		/// base's vtable slots. Declaration order here is the slot order, so inserting, removing or
		/// reordering a member would send every later call to the wrong native method.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743808)]
		string Name
		{
			// The accessor repeats the property's DispId so that early-bound and late-bound
			// callers reach the same member. InternalCall leaves the body to the runtime's COM
			// wrapper.
			[System.Runtime.InteropServices.DispId(1610743808)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}
		[System.Runtime.InteropServices.DispId(1610743809)]
		string Caption
		{
			[System.Runtime.InteropServices.DispId(1610743809)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Application and Parent come back as untyped objects marshaled from IDispatch, so callers
		/// must cast them to an interface they expect or use late binding.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743810)]
		object Application
		{
			[System.Runtime.InteropServices.DispId(1610743810)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610743811)]
		object Parent
		{
			[System.Runtime.InteropServices.DispId(1610743811)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Visible is the only writable property in this interface. Its getter and setter share one
		/// DispId, so IDispatch clients see a single read-write property.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743812)]
		bool Visible
		{
			[System.Runtime.InteropServices.DispId(1610743812)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
			[System.Runtime.InteropServices.DispId(1610743812)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}

		/// <summary>
		/// Type is returned as a raw int, and no managed enumeration maps its values.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809344)]
		int Type
		{
			[System.Runtime.InteropServices.DispId(1610809344)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610809345)]
		bool IsActive
		{
			[System.Runtime.InteropServices.DispId(1610809345)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610809346)]
		bool IsOpen
		{
			[System.Runtime.InteropServices.DispId(1610809346)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610809347)]
		object Object
		{
			[System.Runtime.InteropServices.DispId(1610809347)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Any failing HRESULT from these method calls is raised to the caller as a COMException,
		/// because none is declared with PreserveSig.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809348)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Activate();
		
		/// <summary>
		/// opMode is passed by value as an int. Which values are accepted is decided by the native
		/// object, not checked by this declaration.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809349)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Open([System.Runtime.InteropServices.In()] int opMode);
		
		[System.Runtime.InteropServices.DispId(1610809350)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close();
		
		/// <summary>
		/// Save takes no arguments, so where and how data is written is left entirely to the native
		/// object.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809351)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();
	}
}

/*
 * Exposes a native COM part-list editor to .NET with the same members as the part editor, in the
 * same order, plus a Selections property that returns an IZDG_LcdbProperties collection. The
 * runtime implements every member through its COM wrapper. Names and captions arrive as BSTR
 * strings; Application, Parent and Object arrive as IDispatch references; Selections arrives as a
 * typed interface pointer. Casting a wrapper to either editor interface issues a QueryInterface
 * for that interface's Guid, so matching member lists alone do not make the two interchangeable.
 */
#pragma warning disable CS0108, CS1591

namespace Lordalia.LE
{
	
	
	/// <summary>
	/// The Guid is the interface identifier used in QueryInterface when a wrapper is cast to this
	/// type. Reusing another interface's Guid here would bind these declarations to a different
	/// vtable.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("D0EC97D1-1746-11D5-8346-00E02932A7B8")]
	[System.Runtime.InteropServices.TypeLibType(((short)(4288)))]
	public interface IZDG_LEPartListEditor : IZDG_Editor
	{
		/// <summary>
		/// The block up to Save mirrors IZDG_Editor slot for slot, because the vtable is built from
		/// this order. Selections must therefore stay after Save.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743808)]
		string Name
		{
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
		/// Application comes back as an IDispatch reference, so its concrete interface is not known
		/// here.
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
		/// Getter and setter share DispId 1610743812, which lets IDispatch clients treat Visible as
		/// one read-write property.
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

		/// <summary>
		/// Object is marshaled as IDispatch, so callers must cast it or use late binding to reach
		/// its members.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809347)]
		object Object
		{
			[System.Runtime.InteropServices.DispId(1610809347)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610809348)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Activate();
		
		/// <summary>
		/// opMode crosses as a plain int that this declaration does not validate. A failing HRESULT
		/// from Open or any other method here surfaces as a COMException.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809349)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Open([System.Runtime.InteropServices.In()] int opMode);
		
		[System.Runtime.InteropServices.DispId(1610809350)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Close();
		
		[System.Runtime.InteropServices.DispId(1610809351)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void Save();

		/// <summary>
		/// Selections is the only member not shared with the part editor and uses its own DispId
		/// range after the editor members. It is returned as a typed IZDG_LcdbProperties instead of
		/// IDispatch, so callers get early-bound access without a cast.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610874880)]
		IZDG_LcdbProperties Selections
		{
			[System.Runtime.InteropServices.DispId(1610874880)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
	}
}

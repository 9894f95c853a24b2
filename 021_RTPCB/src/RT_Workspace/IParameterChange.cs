/*
 * Declares the COM contract for one recorded parameter edit. It links to an IParameter and pairs
 * original and new name, value and existence fields, each with a getter and a setter, then adds
 * boolean queries about the edit. Strings cross the boundary as BSTRs and flags as one-byte
 * integers, so the native side must use the same widths.
 */
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// InterfaceIsIUnknown means callers bind by vtable slot, so the declaration order below is the
    /// binary layout. Inserting, removing or reordering a method shifts every later slot.
    /// </summary>
    [GuidAttribute("1E5E0C28-9D01-4B58-BFDD-4003A4A809D5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
    public interface IParameterChange
    {
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter GetParameter();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOrigName();
		void SetOrigName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// Booleans are marshalled as I1, a single byte, not as the default four-byte Win32 BOOL.
		/// Dropping the attribute would misread the native result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetOrigExists();
		void SetOrigExists([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
        string GetOrigValue();
        void SetOrigValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsSystem();
		void SetIsSystem([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
        string GetNewName();
        void SetNewName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetNewExists();
		void SetNewExists([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
        string GetNewValue();
        void SetNewValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetVisibleOnAdd();
		void SetVisibleOnAdd([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetEnabled();
		void SetEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		void Revert();
		[return: MarshalAs(UnmanagedType.BStr)]
        string Value();
		[return: MarshalAs(UnmanagedType.I1)]
		bool Exists();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsAdd();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsRemove();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsValueChange();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsRename();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDisabledAdd();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDisabledRemove();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDisabledValueChange();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsNull();
    }
}

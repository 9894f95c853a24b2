/*
 * Declares the COM contract for a collection of parameter edits. AddChange records one edit from
 * its fields, ChangesCount and GetChange enumerate by index, ChangeForOrigName looks one up, and
 * Clear empties the set.
 */
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [GuidAttribute("BD5B9CDC-5EFC-49A3-BAA6-391741EF470F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
    public interface IParameterChanges
    {
		void Clear();
		void AddChange([In, MarshalAs(UnmanagedType.BStr)] string argOrigName,
			[In, MarshalAs(UnmanagedType.BStr)] string argNewName,
			[In, MarshalAs(UnmanagedType.BStr)] string argNewValue,
			[MarshalAs(UnmanagedType.I1)] bool argNewExists,
			[MarshalAs(UnmanagedType.I1)] bool argEnabled,
			[MarshalAs(UnmanagedType.I1)] bool argVisibleOnAdd);
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameterChange ChangeForOrigName([In, MarshalAs(UnmanagedType.BStr)] string argOrigName);
		/// <summary>
		/// Plain int results and arguments marshal as 32-bit signed integers without attributes.
		/// </summary>
		int ChangesCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameterChange GetChange(int argIndex);
		int NonNullChangesCount();
    }
}

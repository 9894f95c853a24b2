/*
 * Declares a COM-visible IUnknown interface over an indexed list of BSTR strings: count, read by
 * index, append, clear, copy from another list via Assign, and export of the whole list as one
 * string.
 */
using System.Runtime.InteropServices;

namespace RT_SchDataModel
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("55420845-6567-4EFC-9768-9F8E2890D1BF")]
	public interface ISchDataImplementationDesignatorList
    {
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetValue(int argIndex);
		int GetCount();
		void Assign([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataImplementationDesignatorList argSource);
		void Add([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		void Clear();
		[return: MarshalAs(UnmanagedType.BStr)]
		string ExportToString();
	};
}

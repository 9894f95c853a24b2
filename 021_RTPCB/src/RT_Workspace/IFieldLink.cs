/*
 * Declares a COM-visible set of getters that native or managed clients use to read one link's key
 * type, data type, field and parameter names, add/remove/update modes, visibility on add, lookup
 * value, and default and system flags.
 */
namespace RT_Workspace
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("2DA766C8-EFCB-4E1E-87A2-64788C738F34")]
	public interface IFieldLink
	{
		TFieldKeyType GetFieldType();

		rt_basic.TFieldType GetDataType();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetFieldName();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetParameterName();

		TParameterAddMode GetAddMode();

		TParameterRemoveMode GetRemoveMode();

		TParameterUpdateMode GetUpdateMode();

		/// <summary>
		/// I1 marshals the bool as a single byte instead of the default four-byte Win32 BOOL, so
		/// the native side must read a one-byte value.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetVisibleOnAdd();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetLookupValue();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsDefault();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsSystemParameter();
	}
}

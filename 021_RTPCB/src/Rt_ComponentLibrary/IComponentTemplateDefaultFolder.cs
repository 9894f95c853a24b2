/*
 * Holds a template's default-folder setting as a GUID string together with an AllowOverride flag.
 * Both can be read and written over COM, and the flag travels as a single byte.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("16CCBCC2-20D5-413C-8EAC-5961AE5BEEF1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateDefaultFolder : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDefaultFolderGUID();
		void SetDefaultFolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowOverride();
		void SetAllowOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}

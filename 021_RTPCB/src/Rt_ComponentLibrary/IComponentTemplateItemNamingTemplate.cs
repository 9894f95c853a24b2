/*
 * Carries a template's item naming template string and an AllowOverride flag. They are exposed
 * over COM as paired getters and setters, with the string as a BSTR and the flag as one byte.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("76B2CB78-4FE3-4C66-B19E-B4CEFF95EDE1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateItemNamingTemplate : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemNamingTemplate();
		void SetItemNamingTemplate([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowOverride();
		void SetAllowOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}

/*
 * Holds a template's revision naming scheme as a GUID string plus an AllowOverride flag. Both are
 * exposed through COM getters and setters, and the flag is marshalled as one byte.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("D0B6318C-CD17-486C-AB10-AB9D758C1767")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateRevisionNamingScheme : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRevisionNamingSchemeGUID();
		void SetRevisionNamingSchemeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowOverride();
		void SetAllowOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}

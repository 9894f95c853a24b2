/*
 * Pairs a component-type GUID string with a component-template revision GUID string. This
 * interface extends no base and has no I_ObjectAddress slot, so its vtable begins with
 * GetComponentTypeGUID right after the IUnknown methods. Both setters pass their string in only.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("0D5A752C-9AB2-4FF0-847A-D50CB65F8DDD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]

	public interface IComponentTypeComponentTemplatePair
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentTypeGUID();
		void SetComponentTypeGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentTemplateRevisionGUID();
		void SetComponentTemplateRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

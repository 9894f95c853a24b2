/*
 * Wraps one parameter value that is read and written only as a BSTR string, through GetAsString
 * and SetAsString. These two slots follow the pointer-sized I_ObjectAddress slot.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("8E0F079D-B017-48C3-9FAB-C527FC2084A7")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateParameterValue : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAsString();
		void SetAsString([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

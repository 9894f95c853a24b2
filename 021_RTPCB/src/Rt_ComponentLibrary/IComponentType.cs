/*
 * Holds a value string and a default-value string, each with its own getter and setter passed as a
 * BSTR over COM. IGroup returns this type from its ComponentTypes call.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("DA2AE10B-399A-450B-9F0F-73E774CCE601")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentType : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetValue();
		void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDefaultValue();
		void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

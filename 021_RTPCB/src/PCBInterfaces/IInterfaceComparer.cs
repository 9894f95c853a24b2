/*
 * Declares a COM comparison callback; both arguments arrive as interface pointers typed object,
 * and the result is a plain int.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("FA31904D-90A4-4220-B0B1-200D6452E5D5")]
	public interface IInterfaceComparer
	{
		int InterfaceCompare([MarshalAs(UnmanagedType.Interface)] object argItem1, [MarshalAs(UnmanagedType.Interface)] object argItem2);
	}
}

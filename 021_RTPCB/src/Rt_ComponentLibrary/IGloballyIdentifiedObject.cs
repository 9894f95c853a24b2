/*
 * Gives an object a GUID string that callers read and replace over COM. IGroup lists this
 * interface among its bases and declares its GetGUID and SetGUID again.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("848B7F27-E48A-4053-8967-164C5DD072EC")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IGloballyIdentifiedObject : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();
		void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

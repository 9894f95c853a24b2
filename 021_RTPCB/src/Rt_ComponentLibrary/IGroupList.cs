/*
 * Indexed COM list of groups. Count gives the number of entries, Get returns one group by a 32-bit
 * index, and Add takes a group and returns an int.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("0C7C228B-5CAC-449F-8145-893D166CFC46")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IGroupList : IAbstractObjectList, IAbstractObject
	{
		IntPtr I_ObjectAddress();
		int Count();
		int Add([MarshalAs(UnmanagedType.Interface)] IGroup argItem);
		[return: MarshalAs(UnmanagedType.Interface)]
		IGroup Get(int argI);
	}
}

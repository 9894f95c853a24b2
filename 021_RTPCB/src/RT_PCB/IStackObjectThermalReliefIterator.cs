/*
 * Iterates thermal relief items: Current takes no argument, so the position set by First and Next
 * lives in the native iterator.
 */
using Melnotro;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("615B4B6E-3B52-42A8-8D64-C91A99BAB9B4")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStackObjectThermalReliefIterator
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool First();

		[return: MarshalAs(UnmanagedType.I1)]
		bool Next();

		TPadViaThermalReliefItem Current();
	}
}

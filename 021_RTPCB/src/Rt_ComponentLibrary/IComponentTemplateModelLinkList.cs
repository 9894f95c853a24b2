/*
 * Holds model-link entries over COM. Add, Remove and Clear change the membership, and Contains
 * checks for an entry by interface reference. Get takes a 32-bit index and GetCount returns the
 * size as an int.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("E9982099-5753-47F5-82CA-D5823D053790")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateModelLinkList : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		void Add([MarshalAs(UnmanagedType.Interface)] IComponentTemplateModelLink argModelLink);
		void Remove([MarshalAs(UnmanagedType.Interface)] IComponentTemplateModelLink argModelLink);
		void Clear();
		[return: MarshalAs(UnmanagedType.I1)]
		bool Contains([MarshalAs(UnmanagedType.Interface)] IComponentTemplateModelLink argModelLink);
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateModelLink Get(int argI);
		int GetCount();
	}
}

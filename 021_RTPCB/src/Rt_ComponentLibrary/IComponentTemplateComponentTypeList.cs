/*
 * Holds component-type entries behind a COM interface. Add, Remove and Clear change the
 * membership, and Contains tests for a given entry by interface reference. Get and GetCount give
 * indexed access, and both the index and the count are 32-bit ints.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("E9982099-5753-47F5-82CA-D5823D053790")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateComponentTypeList : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		void Add([MarshalAs(UnmanagedType.Interface)] IComponentTemplateComponentType argComponentType);
		void Remove([MarshalAs(UnmanagedType.Interface)] IComponentTemplateComponentType argComponentType);
		void Clear();
		[return: MarshalAs(UnmanagedType.I1)]
		bool Contains([MarshalAs(UnmanagedType.Interface)] IComponentTemplateComponentType argComponentType);
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateComponentType Get(int argI);
		int GetCount();
	}
}

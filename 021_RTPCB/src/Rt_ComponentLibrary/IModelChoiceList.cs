/*
 * Declares the COM list interface over IModelChoice items: Count, Add, Delete and Get by integer
 * index. Items cross as COM interface pointers, and slot order follows declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	[Guid("B7DA9E7D-BC23-4757-AEE6-7763B6B4C3AA")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IModelChoiceList : IAbstractObjectList, IAbstractObject 
	{
		IntPtr I_ObjectAddress();

		int Count();

		int Add([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IModelChoice argItem);

		void Delete(int argI);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IModelChoice Get(int argI);
	}
}

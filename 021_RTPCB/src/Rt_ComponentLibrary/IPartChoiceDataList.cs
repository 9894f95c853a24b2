/*
 * Declares the COM list interface over IPartChoiceData items, with Count, Add, Delete and indexed
 * Get, plus a second count method, Count_IPartChoiceDataList.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	[Guid("5030AD19-E0A5-40FD-BA8F-8FEA05C9AB93")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartChoiceDataList : IAbstractObjectList, IAbstractObject
	{
		IntPtr I_ObjectAddress();

		int Count();

		int Add([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IPartChoiceData argItem);

		void Delete(int argI);

		/// <summary>
		/// This method sits between Delete and Get, so its slot sets Get's vtable position.
		/// </summary>
		int Count_IPartChoiceDataList();

		[return: MarshalAs(UnmanagedType.Interface)]
        Rt_ComponentLibrary.IPartChoiceData Get(int argI);
	}
}

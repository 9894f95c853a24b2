/*
 * Declares the COM list interface over IPartChoiceListChoice items: Count, Add, Delete and indexed
 * Get. Each item crosses as a COM interface pointer, in vtable slots ordered as declared.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	[Guid("49440A41-20F6-4F6E-947F-B6A9EB141FAC")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IPartChoiceListChoiceList : IAbstractObjectList, IAbstractObject 
	{
		IntPtr I_ObjectAddress();

		int Count();

		int Add([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IPartChoiceListChoice argItem);

		void Delete(int argI);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IPartChoiceListChoice Get(int argI);
	}
}

/*
 * Declares the COM list interface over IParameter items. Besides Count, Add, Delete and indexed
 * Get, it offers a FindByName lookup whose name argument is passed in only, as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	[Guid("B7DA9E7D-BC23-4757-AEE6-7763B6B4C3AA")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IParameterList : IAbstractObjectList, IAbstractObject
	{
		IntPtr I_ObjectAddress();

		int Count();

		int Add([MarshalAs(UnmanagedType.Interface)] IParameter argItem);

		void Delete(int argI);

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter Get(int argI);

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter FindByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
	}


}

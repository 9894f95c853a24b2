/*
 * Declares a COM interface that carries one value, a catalog GUID held as a BSTR string, with a
 * getter and a setter.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	[Guid("5D6F4776-7C92-4991-8AF8-6877F705F804")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPartChoice : IAbstractObject
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCatalogGuid();

		void SetCatalogGuid([MarshalAs(UnmanagedType.BStr)] string argValue);


	}


}

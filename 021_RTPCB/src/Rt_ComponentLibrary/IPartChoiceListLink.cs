/*
 * Declares a COM interface that holds IPartChoice items, with Count, indexed Get, Add and Delete,
 * and a FindByCatalogGUID lookup that takes the GUID as a BSTR.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{

	[Guid("5AE1CC25-BF5A-4595-8393-933145C08657")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPartChoiceListLink : IAbstractObject
	{
		IntPtr I_ObjectAddress();

		int Count();

		/// <summary>
		/// Get comes before Add here, unlike in the sibling list interfaces, and callers rely on
		/// this slot order.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPartChoice Get(int argIndex);

		int Add([MarshalAs(UnmanagedType.Interface)] IPartChoice argItem);

		void Delete(int argI);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPartChoice FindByCatalogGUID([MarshalAs(UnmanagedType.BStr)] string argCatalogGUID);
	}


}

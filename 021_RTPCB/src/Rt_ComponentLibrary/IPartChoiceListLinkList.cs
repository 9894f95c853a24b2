/*
 * Declares the COM list interface over IPartChoiceListLink items. It also carries an item naming
 * scheme string and a parent IAbstractGroup as getter and setter pairs, and has a second count
 * method alongside Count.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("E897B6DA-A1F2-48DA-8558-3EFE6B81DFDA")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IPartChoiceListLinkList : IAbstractObjectList, IAbstractObject 
	{
		IntPtr I_ObjectAddress();

		int Count();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemNamingScheme();

		void SetItemNamingScheme([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		IAbstractGroup GetParentGroup();

		void SetParentGroup([MarshalAs(UnmanagedType.Interface)] IAbstractGroup argValue);


		int Add([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IPartChoiceListLink argItem);

		void Delete(int argI);

		/// <summary>
		/// This second count sits after Delete and before Get, so Get's vtable position depends on
		/// it staying here.
		/// </summary>
		int Count_IPartChoiceListLinkList();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IPartChoiceListLink Get(int argI);
	}
}

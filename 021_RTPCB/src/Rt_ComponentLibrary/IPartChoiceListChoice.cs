/*
 * Declares a COM interface that holds one IPartChoiceListLink, exposed through a getter and setter
 * that pass the link as a COM interface pointer. These come after the I_ObjectAddress pointer
 * slot.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("7A7FC748-60FD-454A-A590-7868C8E7A2F7")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPartChoiceListChoice : IAbstractObject
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IPartChoiceListLink GetPartChoiceListLink();

		void SetPartChoiceListLink([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IPartChoiceListLink argValue);


	}
}

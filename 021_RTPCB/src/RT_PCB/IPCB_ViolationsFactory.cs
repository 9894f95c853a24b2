/*
 * Creates waived-violation and author records on the native side through an IUnknown vtable;
 * DoNotUse_CreateAuthorInfo_2 still holds its slot, so removing it would shift
 * CreateCurrentAuthorInfo.
 */
using Melnotro;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("6FCB181A-9294-4BA6-B00D-6894B655AC9D")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_ViolationsFactory
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_WaivedViolationInfo CreateWaivedViolationInfo();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_WaivedViolationInfo CreateDefaultWaivedViolationInfo();

		void DoNotUse_CreateAuthorInfo_2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_AuthorInfo CreateCurrentAuthorInfo();
	}
}

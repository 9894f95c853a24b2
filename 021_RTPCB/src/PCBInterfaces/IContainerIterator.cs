/*
 * Declares the COM iterator that IContainer.CreateIterator returns, yielding IPCB_Primitive items
 * through First and Next, with an area filter taking two corner points and a per-item delete.
 */
using RT_PCB;
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("C17E2CF2-14C1-4763-ADAC-731AACAEE53E")]
	public interface IContainerIterator
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive First();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Next();

		void SetState_FilterArea(int argx1, int argy1, int argx2, int argy2);

		void Delete([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
	}
}

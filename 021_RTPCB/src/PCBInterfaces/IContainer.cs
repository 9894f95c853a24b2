/*
 * Declares a COM-visible, IUnknown-based collection contract over IPCB_Primitive items, with
 * indexed access, lookup, maintenance calls and an iterator factory. Native callers bind to an
 * IUnknown interface through its vtable in declaration order, so members must not be reordered,
 * and no member may be inserted between existing ones.
 */
using RT_PCB;
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("05752C25-23B1-4A2E-A689-FD74495FA11D")]
	public interface IContainer
	{
		void Insert([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		void Delete([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		void DeleteAll();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive At(int argI);

		void AtPut(int argI, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		void AtInsert(int argI, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		int IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

		int Count();

		void Rebuild();

		[return: MarshalAs(UnmanagedType.I1)]
		bool RequiresRebuild();

		int MemoryUsed();

		void Pack();

		void FreeAll();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive KeyOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argItem);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Search([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argKey, ref int argIndex);

		void AcceptDuplicates([MarshalAs(UnmanagedType.I1)] bool argB);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Exists([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argItem);

		[return: MarshalAs(UnmanagedType.Interface)]
		IContainerIterator CreateIterator();
	}
}

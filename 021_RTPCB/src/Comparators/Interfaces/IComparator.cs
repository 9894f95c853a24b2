/*
 * Declares three COM-visible interfaces with IUnknown-based vtables for running comparisons, each
 * returning its result as a one-byte boolean. The component-linker interface adds access to
 * matched component pairs and a designator-matching run.
 */
using System;
using System.Runtime.InteropServices;
namespace Comparators.Interfaces {
	[Guid("41B28293-4E6B-4048-81E4-B63336D51F90"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocumentComparator : Comparators.Interfaces.IComparator
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool RunExt();
	}

	[Guid("EDEFCA8E-C4C9-43BD-AF9C-DF89357E9019"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocumentComparator_ComponentLinker : Comparators.Interfaces.IDocumentComparator, Comparators.Interfaces.IComparator
	{
		/// <summary>
		/// An IUnknown interface's COM vtable holds only the methods declared in that interface.
		/// RunExt is therefore declared again here to occupy its first slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool RunExt();
		[return: MarshalAs(UnmanagedType.Interface)]
		Comparators.Interfaces.IListPair GetListPairs_Components();
		[return: MarshalAs(UnmanagedType.I1)]
		bool RunAskUserMatchByDesignators();
	}

	[Guid("B1F32DC6-413C-4600-BACD-BAD42D8ACF96"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IComparator
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool RunExt();
	}
}

/*
 * Declares a COM interface that bundles an old revision GUID string, a new IULB_ItemRevision and
 * an rt_basic.IInterfaceList of items, each as a getter and setter pair. Unlike its siblings, it
 * neither inherits IAbstractObject nor declares I_ObjectAddress, so GetOldRevisionGUID is its
 * first slot after IUnknown.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("CC98FFD6-3ECA-4A50-AC3E-819A6FEC6378")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IReplaceComponentRevisionLinkInfo 
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOldRevisionGUID();

		void SetOldRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetNewRevision();

		void SetNewRevision([In, MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		rt_basic.IInterfaceList GetItems();

		void SetItems([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
	}
}

/*
 * Declares a COM-visible interface for one DItem object. It combines the base object fields (GUID,
 * owner GUID, last-modified and last-refreshed values) with the DItem's own ID, owned-by link,
 * owner workspace, production price estimate and currency code.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("683EACC0-516B-4027-A553-5444AA0D8B5E")]
	public interface IULB_DItem : IPRT_Object, IPortalObject
	{
		/// <summary>
		/// The base members are repeated first because a managed interface's COM vtable holds only
		/// the members it declares itself, so their order is fixed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();
		void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
		IntPtr ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();
		/// <summary>
		/// These values cross the boundary as plain eight-byte doubles with no MarshalAs, so both
		/// sides must agree on how a date is encoded in them.
		/// </summary>
		void SetLastModifiedDate(Double argValue);
		void SetLastRefreshed(Double argValue);
		void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
		Double GetLastModifiedDate();
		Double GetLastRefreshed();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();
		void SetDItemId([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
		/// <summary>
		/// The price is a bare double, and its currency travels separately through SetCurrencyCode,
		/// so a reader needs both values to interpret it.
		/// </summary>
		void SetEstimatedPrice_Production(Double argValue);
		void SetCurrencyCode([MarshalAs(UnmanagedType.BStr)]string argValue);
		void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDItemId();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnedByGUID();
		Double GetEstimatedPrice_Production();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCurrencyCode();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerWorkspaceGUID();
	}
}

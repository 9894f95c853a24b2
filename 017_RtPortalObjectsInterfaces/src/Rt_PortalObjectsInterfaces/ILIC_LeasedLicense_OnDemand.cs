/*
 * Extends the leased license contract with a license assignment GUID and a seat-count-exceeded
 * flag. Its first fourteen members repeat ILIC_LeasedLicense in exactly the same order, so those
 * vtable slots line up with the base layout. The two new setter and getter pairs are appended
 * after them.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("BB68874C-7701-4102-80B6-AB02963187A8")]
	public interface ILIC_LeasedLicense_OnDemand:ILIC_LeasedLicense,IPRT_Result,IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessage();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSuccess();

		void SetEncryptedData([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseFilename([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLeaseSerialNumber([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetEncryptedData();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseFilename();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLeaseSerialNumber();

		/// <summary>
		/// New members may go only after the repeated block; placing one earlier would shift the
		/// fourteen slots that must match ILIC_LeasedLicense.
		/// </summary>
		void SetLicenseAssignmentGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetSeatCountExceeded([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseAssignmentGUID();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSeatCountExceeded();
	}
}

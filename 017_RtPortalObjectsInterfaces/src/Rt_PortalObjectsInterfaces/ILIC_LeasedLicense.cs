/*
 * Declares the COM contract for a single leased license result. It starts with the eight members
 * shared by result interfaces, including a success flag and a message. These are followed by
 * encrypted data, license filename and lease serial number, each passed as a BSTR string.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("9E0B53F6-257B-4040-967D-DC7BFF8B0FCD")]
	public interface ILIC_LeasedLicense:IPRT_Result,IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// UnmanagedType.I1 sends the flag as one byte instead of the default four-byte BOOL, so
		/// the native side must declare a one-byte type for it.
		/// </summary>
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
	}
}

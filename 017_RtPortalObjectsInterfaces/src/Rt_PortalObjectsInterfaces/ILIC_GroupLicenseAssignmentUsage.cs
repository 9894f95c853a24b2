/*
 * Declares the COM contract for usage figures of a group license assignment: the assignment's ID
 * plus two certificate counts, each written and read through a matching pair. It derives from
 * IPortalObject alone, so only four shared members come before these fields.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("9EA887D7-C9C0-490B-8B09-50047FA050FB")]
	public interface ILIC_GroupLicenseAssignmentUsage:IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGroupLicenseAssignmentID();

		int GetCertificatesCount();

		int GetCertificatesAvailable();
        
		void SetGroupLicenseAssignmentID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetCertificatesCount(int argValue);

		void SetCertificatesAvailable(int argValue);
	}
}

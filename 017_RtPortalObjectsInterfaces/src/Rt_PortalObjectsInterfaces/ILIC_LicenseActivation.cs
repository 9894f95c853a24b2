/*
 * Declares the COM contract for a license activation record. After the twelve shared object
 * members, it lists twenty-one setters and then twenty-one getters in the same field order. The
 * fields include usage name, activation parameters, build number, IP address, target email, serial
 * number, license file name and contents, and the GUIDs linking contact, license, type, usage,
 * owner account and permission set. Times, dates and counts all pass as doubles.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("080DA902-A8B8-4AEF-8A1C-29DF5651BF3E")]
	public interface ILIC_LicenseActivation:IPRT_Object,IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

		IntPtr ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetClassName();

		void SetLastModifiedDate(double argValue);

		void SetLastRefreshed(double argValue);

		void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		double GetLastModifiedDate();

		double GetLastRefreshed();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerGUID();

		/// <summary>
		/// This block follows the shared members; moving any member here changes the vtable index
		/// that native code was compiled against.
		/// </summary>
		void SetUsageName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetActivationParameters([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetActivationTime(double argValue);

		void SetActivation_Method(double argValue);

		void SetBuild_Number([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// DurationDays and UserCount are doubles here, but ILIC_License carries them as ints, so
		/// copying between the two needs a conversion: an int 30 becomes 30.0, and a double such as
		/// 30.5 must be rounded or truncated on the way back.
		/// </summary>
		void SetDurationDays(double argValue);

		void SetEndDate(double argValue);
        
		void SetIDMelnotroOne(double argValue);
        
		void SetIP_Address([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseFileContents([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseFilename([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		void SetLicenseUsageGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetOwnerAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetPermissionSetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetSerialNumber([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetStartDate(double argValue);

		void SetTargetEmail([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetUserCount(double argValue);
        
		/// <summary>
		/// The getters repeat the setters' field order exactly, so comparing the two halves shows
		/// any pair that is missing or out of place.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUsageName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetActivationParameters();

		double GetActivationTime();

		double GetActivation_Method();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetBuild_Number();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContactGUID();

		double GetDurationDays();

		double GetEndDate();

		double GetIDMelnotroOne();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetIP_Address();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseFileContents();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseFilename();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseTypeGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseUsageGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerAccountGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPermissionSetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSerialNumber();

		double GetStartDate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTargetEmail();

		double GetUserCount();
	}
}

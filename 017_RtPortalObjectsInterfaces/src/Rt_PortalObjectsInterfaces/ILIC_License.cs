/*
 * Declares the COM contract for a full license record, the widest of these interfaces. After the
 * twelve members shared with the other object records, it lists every setter and then every getter
 * in the same field order. The fields cover contact, license type and usage, permission set,
 * ownership, geographic scope, platform, campaign, counts, dates and related GUIDs. Strings pass
 * as BSTR, counts and sequences as 32-bit ints, dates as doubles and the enabled flag as one byte.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("E5BAC409-ECD9-41D0-8CE5-F9C58FFE7DF6")]
	public interface ILIC_License:IPRT_Object,IPortalObject
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPortalObject Replicate();

		/// <summary>
		/// Without PreserveSig, every member is exposed natively as an HRESULT-returning method,
		/// with any declared return value moved to a trailing out-parameter and errors mapped
		/// between HRESULTs and exceptions.
		/// </summary>
		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

		/// <summary>
		/// The IntPtr is returned without marshaling; the interop layer neither converts it nor
		/// manages any lifetime behind it.
		/// </summary>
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

		void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetActivationCode([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetContactFirstName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetContactLastName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseTypeName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		void SetLicenseUsageName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetPermissionSetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		void SetPermissionSetFamilyName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetPermissionSetFamilySequence(int argValue);

		void SetPermissionSetCapabilitySequence(int argValue);

		void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseKindGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseUsageGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetPermissionSetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetOwnerAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetOwnershipCertificateGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetSummer08PermissionSetEntitlementGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetGeographicScopeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetGeographicScopeName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetPlatformOS([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetCampaignCode([MarshalAs(UnmanagedType.BStr)] string argValue);

		/// <summary>
		/// UserCount and DurationDays are 32-bit ints here, while the activation interface carries
		/// fields with the same names as doubles.
		/// </summary>
		void SetUserCount(int argValue);

		void SetDurationDays(int argValue);

		/// <summary>
		/// Dates travel as plain doubles and the contract fixes no epoch or unit, so both sides
		/// must agree on one.
		/// </summary>
		void SetStartDate(double argValue);

		void SetEndDate(double argValue);

		void SetLicenseEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetRightToUpgradeExpiryDate(double argValue);

		void SetProductLineGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetDesignCapabilityGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
		/// <summary>
		/// For a BSTR return, the marshaler copies the native string into a managed one and frees
		/// the BSTR; a null BSTR arrives as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAutoName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetActivationCode();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContactFirstName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContactLastName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseTypeName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseUsageName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPermissionSetName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPermissionSetFamilyName();

		int GetPermissionSetFamilySequence();

		int GetPermissionSetCapabilitySequence();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetContactGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseKindGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseUsageGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPermissionSetGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnerAccountGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetOwnershipCertificateGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSummer08PermissionSetEntitlementGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGeographicScopeGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGeographicScopeName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPlatformOS();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCampaignCode();

		int GetUserCount();

		int GetDurationDays();

		double GetStartDate();

		double GetEndDate();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetLicenseEnabled();

		double GetRightToUpgradeExpiryDate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetProductLineGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDesignCapabilityGUID();
	}
}

/*
 * Declares the COM contract for a result that carries a list of license records. Like the leased
 * license list, it is read by count and index and changed with clear, add and delete calls.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("ED85340E-4359-416E-AA74-ADBDCEFC5D84")]
	public interface ILIC_LicenseDetails:IPRT_Result,IPortalObject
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

		int GetLicensesCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ILIC_License GetLicenses(int argIndex);

		void ClearLicenses();

		void AddLicenses([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

		void DeleteLicenses(int argIndex);

		/// <summary>
		/// Takes another ILIC_LicenseDetails as an interface pointer; the contract does not say
		/// what is done with that object's contents.
		/// </summary>
		void AddLicenseDetails([MarshalAs(UnmanagedType.Interface)] ILIC_LicenseDetails argvailableLicenseDetails);
	}
}

/*
 * Declares the COM contract for a result that holds a list of leased licenses. Callers read the
 * list by count and index, and change it with clear, add and delete calls.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("37588247-9E99-43F1-8799-3681D6A253F1")]
	public interface ILIC_LeasedLicenses:IPRT_Result,IPortalObject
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

		int GetLeasedLicensesCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ILIC_LeasedLicense GetLeasedLicenses(int argIndex);

		void ClearLeasedLicenses();

		/// <summary>
		/// The parameter is typed as the general IPortalObject, while GetLeasedLicenses hands items
		/// back as ILIC_LeasedLicense.
		/// </summary>
		void AddLeasedLicenses([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

		void DeleteLeasedLicenses(int argIndex);
	}
}

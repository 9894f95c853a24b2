/*
 * Declares a COM-visible, IUnknown-only contract for a group license assignment record, which
 * callers use through its vtable rather than by name. Twelve members shared with the other object
 * records come first. After them come setters and then getters for the assignment's own fields, in
 * the same field order, so a caller fills an instance through setters and reads it back through
 * getters.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_PortalObjectsInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("1A9D8D55-6CDC-40FF-9034-E921405823EB")]
	public interface ILIC_GroupLicenseAssignment:IPRT_Object,IPortalObject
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

		void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetGroupGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetGroupGUID__c([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetMaxUserCount(int argValue);

		void SetMaxBorrowDuration(int argValue);

		void SetAllowBorrow([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetActive([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetAutoLease([MarshalAs(UnmanagedType.I1)] bool argValue);
        
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAutoName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGroupGUID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGroupGUID__c();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLicenseGUID();

		int GetMaxUserCount();

		int GetMaxBorrowDuration();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowBorrow();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetActive();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAutoLease();
	}
}

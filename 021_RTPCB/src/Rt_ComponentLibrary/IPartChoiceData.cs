/*
 * Declares a COM interface that describes one part choice through getter and setter pairs. It
 * holds the part source GUID and name, part ID, MPN, manufacturer name, description and GUID as
 * BSTR strings, a choice type and a rank as 32-bit ints, and a link to an IRequiredPartChoice.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	[Guid("964DDA7D-F8B7-4F2C-A4A6-E8964CEB3743")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPartChoiceData : IAbstractObject
	{

		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPartSourceGUID();

		void SetPartSourceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPartID();

		void SetPartID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMPN();

		void SetMPN([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetManufacturerName();

		void SetManufacturerName([MarshalAs(UnmanagedType.BStr)] string argValue);


		/// <summary>
		/// The choice type crosses as a raw int rather than an enum, so both sides must agree on
		/// what each value means.
		/// </summary>
		int GetPartChoiceType();

		void SetPartChoiceType(int argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		IRequiredPartChoice GetRequiredPartChoice();

		void SetRequiredPartChoice([MarshalAs(UnmanagedType.Interface)] IRequiredPartChoice argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();

		void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPartSourceName();

		void SetPartSourceName([MarshalAs(UnmanagedType.BStr)] string argValue);


		int GetRank();

		void SetRank(int argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();

		void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

	}


}

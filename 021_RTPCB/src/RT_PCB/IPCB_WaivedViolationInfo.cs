/*
 * Holds a violation waiver's author, comment and creation value through getter and setter pairs
 * over COM, with CanChangeAuthor as a one-byte flag. Clone returns an IPCB_WaivedViolationInfo,
 * while CopyTo instead takes a destination the caller already holds.
 */
using Melnotro;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("5E6658DC-84D4-4888-A45C-DF4595EEE628")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_WaivedViolationInfo
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool CanChangeAuthor();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_AuthorInfo GetAuthor();

		double GetCreatedAt();

		string GetComment();

		void SetAuthor([In] [MarshalAs(UnmanagedType.Interface)] IPCB_AuthorInfo argValue);

		void SetComment([In] string argValue);

		void SetCreatedAt(double argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_WaivedViolationInfo Clone();

		void CopyTo([In] [MarshalAs(UnmanagedType.Interface)] IPCB_WaivedViolationInfo argDest);
	}
}

/*
 * An IUnknown-based COM interface for publishing files to a WebDAV server. Configure takes the URL
 * and credentials, after which ConnectionParamsOK, Login, ConfirmOverwrite and UploadFile each
 * report their outcome as a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
	/// <summary>
	/// Summary description for IWebDAVPublisher.
	/// </summary>
	[ComVisible(true), Guid("33625789-0181-44D4-9FBA-60A6814EC17F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWebDAVPublisher
	{
		void  Configure([MarshalAs(UnmanagedType.BStr)] string argUrl , [MarshalAs(UnmanagedType.BStr)] string argUsername , [MarshalAs(UnmanagedType.BStr)] string argPasswd);

		[return: MarshalAs(UnmanagedType.I1)]
		bool  ConnectionParamsOK();

		[return: MarshalAs(UnmanagedType.I1)]
		bool  UploadFile([MarshalAs(UnmanagedType.BStr)] string argFileName);

		[return: MarshalAs(UnmanagedType.I1)]
		bool  Login();

		/// <summary>
		/// ConfirmOverwrite takes a single string for several file names, and this interface does
		/// not fix how they are separated.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool  ConfirmOverwrite([MarshalAs(UnmanagedType.BStr)] string argFileNames);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetIndexURL();
		/// <summary>
		/// When one of the bool calls returns false, this is where the caller gets the reason as
		/// text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLastErrorMessage();

	}

}

/*
 * Declares a COM interface for a part-choice requirement: a name string and visible, modified,
 * read-only and internal-ID flags, each with a getter and setter. The booleans are marshaled as
 * one byte and the name as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	/// <summary>
	/// IPartChoiceData's GetRequiredPartChoice and SetRequiredPartChoice return and accept this
	/// interface.
	/// </summary>
	[Guid("81C3A0BB-6B6F-45FD-87EB-DEBF87688364")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IRequiredPartChoice : IAbstractObject 
	{

		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetName();

		void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetVisible();

		void SetVisible([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsModified();

		void SetIsModified([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();

		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsInternalID();

		void SetIsInternalID([MarshalAs(UnmanagedType.I1)] bool argValue);

	}
}

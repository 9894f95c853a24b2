/*
 * Declares a COM interface for a parameter requirement. It holds the name, unit, type and default
 * value as BSTR strings, and visible, required, read-only and from-template flags as one-byte
 * booleans, each with a getter and setter, plus a getter-only IsSystemParameter flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	[Guid("65CA4634-8CEA-4C7F-8FFE-BFEE309ADD4C")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IRequiredParameter : IAbstractObject 
	{

		IntPtr I_ObjectAddress();


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterName();

		void SetParameterName([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterUnit();

		void SetParameterUnit([MarshalAs(UnmanagedType.BStr)] string argValue);


		/// <summary>
		/// The parameter type crosses as a string, not an enum, so its exact text is what both
		/// sides compare.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterType();

		void SetParameterType([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetVisible();

		void SetVisible([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsRequired();

		void SetIsRequired([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();

		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDefaultValue();

		void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetFromTemplate();

		void SetFromTemplate([MarshalAs(UnmanagedType.I1)] bool argValue);


		/// <summary>
		/// IParameter also declares IsSystemParameter. Here it holds the last vtable slot, so new
		/// members must go after it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSystemParameter();

	}


}

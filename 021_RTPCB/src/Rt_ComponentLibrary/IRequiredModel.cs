/*
 * Declares a COM interface for a model requirement: model kind and ID strings, required, read-only
 * and from-template flags, and a default IModelLink, each with a getter and setter, plus a
 * getter-only system-model flag. Booleans cross as one byte (I1), strings as BSTRs and the link as
 * a COM interface pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	[Guid("1F585CA3-869B-42C0-B377-A9DFE5B6A03A")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IRequiredModel : IAbstractObject 
	{

		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelKind();

		void SetModelKind([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetID();

		void SetID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsRequired();

		void SetIsRequired([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();

		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		IModelLink GetDefaultModelLink();

		void SetDefaultModelLink([MarshalAs(UnmanagedType.Interface)] IModelLink argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetFromTemplate();

		void SetFromTemplate([MarshalAs(UnmanagedType.I1)] bool argValue);


		/// <summary>
		/// This flag has no setter across the interface and holds the last vtable slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsSystemModel();
	}


}

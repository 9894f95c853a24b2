/*
 * Declares a COM interface of paired string accessors for a model reference: the model's name and
 * kind, vault, item, revision and folder GUID strings, a revision id and an alternate path. Every
 * value crosses as a BSTR, so the GUIDs travel as text rather than as System.Guid values.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	/// <summary>
	/// Vtable order is fixed by declaration order after IUnknown, so new accessor pairs belong at
	/// the end.
	/// </summary>
	[Guid("25000CED-67D7-438B-A753-31642C5005F0")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IModelLink : IAbstractObject 
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelName();

		void SetModelName([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelKind();

		void SetModelKind([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVaultGUID();

		void SetVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemGUID();

		void SetItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRevisionGUID();

		void SetRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRevisionId();

		void SetRevisionId([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAltPath();

		void SetAltPath([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFolderGUID();

		void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

	}


}

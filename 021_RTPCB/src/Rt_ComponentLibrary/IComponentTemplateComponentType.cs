/*
 * Describes one component-type entry of a template over COM. Name, data type, default value and
 * description are BSTR strings, and the read-only, hidden and required flags are one-byte
 * booleans. Each Get sits just before its Set, so the vtable alternates reader and writer slots in
 * the order shown. Moving one member shifts every later slot and sends native calls to the wrong
 * method.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("DAD5B22B-8FF1-4A4D-AD00-15A17ECCCB17")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateComponentType : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetName();
		void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDataType();
		void SetDataType([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();
		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsHidden();
		void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsRequired();
		void SetIsRequired([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDefaultValue();
		void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();
		void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

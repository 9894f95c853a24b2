/*
 * Describes one template parameter over COM. Name, data type, parameter type and description are
 * BSTR strings, and read-only, hidden and required are one-byte flags. The default value is a
 * separate parameter-value object rather than a string. As with the other entries, each Get
 * precedes its Set and the vtable follows that order.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("9A0CD849-6DBB-4B1A-8E02-97EE6740C123")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateParameter : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetName();
		void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDataType();
		void SetDataType([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParamType();
		void SetParamType([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();
		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsHidden();
		void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsRequired();
		void SetIsRequired([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The default on component-type and model-link entries is a string, but here it is an
		/// interface reference. A caller reads its text through that object's GetAsString.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateParameterValue GetDefaultValue();
		void SetDefaultValue([MarshalAs(UnmanagedType.Interface)] IComponentTemplateParameterValue argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();
		void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}

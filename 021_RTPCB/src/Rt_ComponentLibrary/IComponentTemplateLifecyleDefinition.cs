/*
 * Holds a template's lifecycle definition as a GUID string plus an AllowOverride flag. Each has a
 * getter and setter over COM, and the flag is marshalled as a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("1B319ED9-9401-4DE3-9727-0D0BA0E5824E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateLifecyleDefinition : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLifecycleDefinitionGUID();
		void SetLifecycleDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowOverride();
		void SetAllowOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}

/*
 * Holds a template's target vault as a GUID string and an AllowOverride flag. Both are read and
 * replaced over COM, with the flag passed as a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("C91A6140-E578-4729-B7F7-371D6B675D52")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplateVault : IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVaultGUID();
		void SetVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetAllowOverride();
		void SetAllowOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}

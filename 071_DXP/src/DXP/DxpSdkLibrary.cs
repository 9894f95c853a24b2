/*
 * Interop delegates: one resolves an interface by GUID from an instance pointer into an out
 * pointer and returns an int.
 */
using System;
using System.Runtime.InteropServices;

namespace DXP
{
	public delegate int GetHardInterfaceByDispatchMethod([In] [MarshalAs(UnmanagedType.LPStruct)] Guid guid, IntPtr instance, out IntPtr result);

	internal delegate int InterfaceEntry(out IntPtr ptr);
}

/*
 * An IUnknown-based COM interface that attaches text with a color value as a virtual parameter to
 * a component, net or pin, each named by a physical-name string. ClearVirtualParameters drops them
 * all at once.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
	/// <summary>
	/// Summary description for IVirtualParametersManager.
	/// </summary>
	[ComVisible(true), Guid("7EB5DC5D-B10A-4293-ADAF-E2891E9C0737"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IVirtualParametersManager
	{
		/// <summary>
		/// The color is a bare 32-bit unsigned value whose channel layout this interface does not
		/// fix.
		/// </summary>
		void	AddComponentVirtualParameter([MarshalAs(UnmanagedType.BStr)] string argPhysicalName , [MarshalAs(UnmanagedType.BStr)] string argText , UInt32 argColor);
		void	AddNetVirtualParameter      ([MarshalAs(UnmanagedType.BStr)] string argPhysicalName , [MarshalAs(UnmanagedType.BStr)] string argText , UInt32 argColor);
		void	AddPinVirtualParameter      ([MarshalAs(UnmanagedType.BStr)] string argPhysicalName , [MarshalAs(UnmanagedType.BStr)] string argText , UInt32 argColor);
		void	ClearVirtualParameters();
	}
}

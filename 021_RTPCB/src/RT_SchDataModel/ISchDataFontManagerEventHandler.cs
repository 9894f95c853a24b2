/*
 * A COM callback interface through which native font objects are created and destroyed as raw
 * handles.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SchDataModel
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A39F3E9D-F9A3-4244-9A2A-03BD668EF234")]
	public interface ISchDataFontManagerEventHandler
	{
		/// <summary>
		/// Each creating callback hands back a pointer through an out parameter, and a matching
		/// destroying callback receives that same pointer. HandleFontSizeNormalizing returns an int
		/// from an int.
		/// </summary>
		void HandleFontCreating([MarshalAs(UnmanagedType.BStr), In] string argName, [Out] out IntPtr argGPFontFamily);
		void HandleFontDestroying(IntPtr argGPFontFamily);
		void HandleIndirectFontCreating([MarshalAs(UnmanagedType.Interface), In] ISchDataFontInfo argFontInfo, [Out] out IntPtr argHandle);
		void HandleIndirectFontDestroying(IntPtr argHandle);
		int HandleFontSizeNormalizing(int argSize);
	}
}
